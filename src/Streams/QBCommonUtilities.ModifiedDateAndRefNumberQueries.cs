/*
 * Builds query requests that filter records by modification time or transaction date and by
 * reference-number range. It sends each request through a request processor held by the
 * CommonUtilities singleton and returns the raw response text. Each of the four methods follows
 * the same path: it builds an XmlDocument, chooses or opens a session ticket depending on the
 * importer's selected mode, and calls ProcessRequest. It then saves the request and response under
 * the log directory and appends status messages to the singleton's shared StringBuilder. In
 * desktop or POS mode a call ends the stored QBSessionTicket and stores the ticket it opens in its
 * place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TransactionImporter;
using DataProcessingBlocks;
using Interop.QBXMLRP2Lib;
using System.Xml;
using  Streams ;

namespace Streams
{
   public partial class QBCommonUtilities
   {
       /// <summary>
       /// Fetches data from desktop-QB according to selection choice
       /// </summary>
       public static string ModifiedGetListFromQuickBook(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
       {
           // The request document is built from the top down: the XML declaration, a qbxml
           // processing instruction with the version from SuportedVersion, the QBXML root, one
           // QBXMLMsgsRq with onError set to stopOnError, and a single query element named by
           // TransTypeReq with requestID 1. TransTypeReq is used as the element name as given, so
           // it must be a valid XML name such as InvoiceQueryRq, or CreateElement throws an
           // XmlException before anything is sent.
           XmlDocument inputXmlDoc = new XmlDocument();
           inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
           inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
           XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
           inputXmlDoc.AppendChild(qbXML);

           XmlElement msgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
           qbXML.AppendChild(msgsRq);
           msgsRq.SetAttribute("onError", "stopOnError");

           XmlElement transactionTypeRequest = inputXmlDoc.CreateElement(TransTypeReq);
           msgsRq.AppendChild(transactionTypeRequest );
           transactionTypeRequest.SetAttribute("requestID", "1");

           // The modified-date filter and the reference-number filter are both appended for every
           // request type here, so each query is narrowed by both criteria at once.
           XmlElement SearchFilter = inputXmlDoc.CreateElement("ModifiedDateRangeFilter");
           transactionTypeRequest.AppendChild(SearchFilter);

           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range
           TimeZone thisTimeZone = TimeZone.CurrentTimeZone;
           // The offset text comes from TimeSpan.ToString, which gives hh:mm:ss with a leading
           // minus only for negative offsets. Cutting the last three characters removes the
           // seconds. An offset of 5 h 30 min gives 05:30:00 and then +05:30, minus 5 h gives
           // -05:00:00 and then -05:00, and zero gives 00:00:00 and then +00:00. GetUtcOffset is
           // asked about FromDate itself, so it returns the offset in effect at that instant.
           TimeSpan tsFmonth = thisTimeZone.GetUtcOffset(FromDate);
           string CurrentFTimeZone = string.Empty;
           if (!tsFmonth.ToString().Contains("-") && !tsFmonth.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           else if (tsFmonth.ToString().Contains("-"))
               CurrentFTimeZone = tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           else if (tsFmonth.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           XmlElement FromDateFilter = inputXmlDoc.CreateElement("FromModifiedDate");
           // The local wall-clock time of FromDate is written with the offset appended, which
           // gives text in the form yyyy-MM-ddTHH:mm:ss+05:30. The T in the format string is
           // copied through literally.
           SearchFilter.AppendChild(FromDateFilter).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + CurrentFTimeZone.ToString();
       
           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range                    
           TimeZone CurrentTimeZone1 = TimeZone.CurrentTimeZone;
           // The end offset is computed on its own from ToDate. A range that spans a
           // daylight-saving change can therefore send different offsets on its two bounds, for
           // example +01:00 on FromModifiedDate and +02:00 on ToModifiedDate.
           TimeSpan tsTmonth = CurrentTimeZone1.GetUtcOffset(ToDate);
           string TCurrenttimeZone = string.Empty;
           if (!tsTmonth.ToString().Contains("-") && !tsTmonth.ToString().Contains("+"))
               TCurrenttimeZone = "+" + tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           else if (tsTmonth.ToString().Contains("-"))
               TCurrenttimeZone = tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           else if (tsTmonth.ToString().Contains("+"))
               TCurrenttimeZone = "+" + tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           XmlElement ToDateFilter = inputXmlDoc.CreateElement("ToModifiedDate");
           SearchFilter.AppendChild(ToDateFilter).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + TCurrenttimeZone.ToString();
          
           // FromRefNum and ToRefNum are placed in the request as given. Empty strings still
           // produce empty FromRefNumber and ToRefNumber elements; the filter is not left out.
           XmlElement RefNumRangeFilter = inputXmlDoc.CreateElement("RefNumberRangeFilter");
           transactionTypeRequest.AppendChild(RefNumRangeFilter);

           XmlElement fromRefNumberFilter = inputXmlDoc.CreateElement("FromRefNumber");
           RefNumRangeFilter.AppendChild(fromRefNumberFilter).InnerText = FromRefNum;
      
           XmlElement toRefNumberFilter = inputXmlDoc.CreateElement("ToRefNumber");
           RefNumRangeFilter.AppendChild(toRefNumberFilter).InnerText = ToRefNum;


           // Every type except TimeTrackingQueryRq asks for line items. The optional children
           // below are appended in the order IncludeLineItems, IncludeLinkedTxns, OwnerID, and the
           // document keeps that append order.
           if (TransTypeReq !="TimeTrackingQueryRq")
           {
               XmlElement includeLineItemsRequest = inputXmlDoc.CreateElement("IncludeLineItems");
               transactionTypeRequest.AppendChild(includeLineItemsRequest).InnerText = "1";
           }

           // OwnerID 0 is added here for the three item query types and, further down, for the
           // listed transaction types, bills, invoices and item receipts. These sets of
           // TransTypeReq values do not overlap, so at most one OwnerID element is appended to a
           // request.
           if (TransTypeReq == "ItemInventoryQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           if (TransTypeReq == "ItemNonInventoryQueryRq")
           {
                XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           if (TransTypeReq == "ItemServiceQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           // Nine transaction query types share this branch. Each gets OwnerID 0 after
           // IncludeLineItems but no IncludeLinkedTxns.
           if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "CreditMemoQueryRq" || TransTypeReq == "BillPaymentCreditCardQueryRq" || TransTypeReq == "CreditCardChargeQueryRq"
               || TransTypeReq == "CreditCardCreditQueryRq" || TransTypeReq == "CheckQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "EstimateQueryRq"
               || TransTypeReq == "SalesReceiptQueryRq")
            {
              XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
              transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }

           // Bill and invoice queries also ask for linked transactions, and IncludeLinkedTxns is
           // placed before OwnerID.
           if (TransTypeReq=="BillQueryRq" || TransTypeReq == "InvoiceQueryRq")
           {
               XmlElement LinkTxn = inputXmlDoc.CreateElement("IncludeLinkedTxns");
               transactionTypeRequest.AppendChild(LinkTxn).InnerText = "1";
                XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }

           if (TransTypeReq == "ItemReceiptQueryRq")
           {
               XmlElement LinkTxn = inputXmlDoc.CreateElement("IncludeLinkedTxns");
               transactionTypeRequest.AppendChild(LinkTxn).InnerText = "1";
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }

           // Vendor credits get IncludeLinkedTxns but no OwnerID element.
           if (TransTypeReq == "VendorCreditQueryRq")
           { 
               XmlElement LinkTxn = inputXmlDoc.CreateElement("IncludeLinkedTxns");
               transactionTypeRequest.AppendChild(LinkTxn).InnerText = "1";
           }
      
           // OuterXml turns the whole document, declaration and processing instruction included,
           // into the string that is passed to ProcessRequest.
           string requestInput = inputXmlDoc.OuterXml ;
           string ticket = string.Empty;
           string resultStr= string.Empty;
           // In desktop mode the stored session is ended and a new one is opened on QBFileName in
           // any open mode. A stored ticket that can no longer be ended is ignored; a failure to
           // open the file reaches the caller. In any other mode the ticket already held by
           // CommonUtilities is reused.
           if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
           {

               try
               {
                   CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
               }
               catch { }
               ticket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(QBFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
               // The new ticket is stored on the singleton so that the next call in this mode can
               // end it before it opens its own.
               CommonUtilities.GetInstance().QBSessionTicket = ticket;
          }
          else
              ticket = CommonUtilities.GetInstance().ticketvalue;
          // ProcessRequest sits outside the try below. A failure while sending reaches the caller,
          // and nothing is logged for that call.
          resultStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, requestInput);

           //Response
           try
           {
               // Logging and status parsing share one try. If saving ExportRequest.xml throws, the
               // response is neither saved nor checked, yet resultStr is still returned. Both log
               // files use fixed names and are overwritten on each call, so they hold only the
               // latest exchange.
               string logdirectorypath = CommonUtilities.GetInstance().logDirectoryPath;

               string xmlRequest = logdirectorypath + "\\ExportRequest.xml";
               inputXmlDoc.Save(xmlRequest);
               // An empty response skips the response log and the status parsing, because LoadXml
               // throws on empty input.
               if (resultStr != string.Empty)
               {
                   XmlDocument outputXmlDoc = new XmlDocument();
                   outputXmlDoc.LoadXml(resultStr);
                   string xmlRespones = logdirectorypath + "\\ExportResponse.xml";
                   outputXmlDoc.Save(xmlRespones);
               }
               string ErrorMessage = string.Empty;
               if (resultStr != string.Empty)
               {
                   XmlDocument Errdoc = new XmlDocument();
                   Errdoc.LoadXml(resultStr);
                   // The response element name is derived from the request name. For example,
                   // InvoiceQueryRq becomes InvoiceQueryRs, which gives the XPath
                   // /QBXML/QBXMLMsgsRs/InvoiceQueryRs. If nothing matches, no status line is
                   // appended.
                   XmlNodeList Lists = Errdoc.SelectNodes("/QBXML/QBXMLMsgsRs/"+TransTypeReq.Replace("Rq","Rs"));
                   foreach (XmlNode node in Lists)
                   {
                       // If statusSeverity is absent, the exception raised here is caught by the
                       // outer handler, and no further status lines are appended for this call.
                       String statsSeverity = node.Attributes["statusSeverity"].Value.ToString();
                       // Only the severities Info, Error and Warn are reported. A node with any
                       // other severity appends nothing.
                       if (statsSeverity == "Info" || statsSeverity == "Error" || statsSeverity == "Warn")
                       {

                           try
                           {
                               string reqID = node.Attributes["requestID"].Value.ToString();

                           }
                           catch { }
                           ErrorMessage = node.Attributes["statusMessage"].Value.ToString();
                           // A message that contains Status OK appends an empty line to the shared
                           // StringBuilder. Any other message appends a newline, the prefix The
                           // Export Error is : , another newline, a space and then the message.
                           if (!ErrorMessage.Contains("Status OK"))
                           {
                               ErrorMessage = "\nThe Export Error is : ";
                               ErrorMessage += "\n ";
                               ErrorMessage += node.Attributes["statusMessage"].Value.ToString();
                           }
                           else
                           {
                               ErrorMessage = string.Empty;
                           }
                           CommonUtilities.GetInstance().sb.AppendLine(ErrorMessage.ToString());
                       }
                   }
               }
           }
           catch
           {

           }
           // The raw response is returned whatever happened while logging or parsing status, so
           // callers must do their own parsing of resultStr.
           return resultStr;
          
       }

       /// <summary>
       /// Fetches data from QB POS according to selection choice 
       /// </summary>
       public static string ModifiedGetListFromQuickBookPOS(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum)
       {
           // Same structure as ModifiedGetListFromQuickBook, but under a qbposxml processing
           // instruction, a QBPOSXML root and QBPOSXMLMsgsRq. The version still comes from
           // SuportedVersion.
           XmlDocument inputXmlDoc = new XmlDocument();
           inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
           inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
           XmlElement qbXML = inputXmlDoc.CreateElement("QBPOSXML");
           inputXmlDoc.AppendChild(qbXML);

           XmlElement msgsRq = inputXmlDoc.CreateElement("QBPOSXMLMsgsRq");
           qbXML.AppendChild(msgsRq);
           msgsRq.SetAttribute("onError", "stopOnError");

           XmlElement transactionTypeRequest = inputXmlDoc.CreateElement(TransTypeReq);
           msgsRq.AppendChild(transactionTypeRequest);
           transactionTypeRequest.SetAttribute("requestID","1");
         
           // The POS filter is TimeModifiedRangeFilter, with FromTimeModified and ToTimeModified
           // children. Their offsets are formatted the same way as in the desktop method, for
           // example minus 7 h becomes -07:00.
           XmlElement SearchFilter = inputXmlDoc.CreateElement("TimeModifiedRangeFilter");
           transactionTypeRequest.AppendChild(SearchFilter);

           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range
           TimeZone thisTimeZone = TimeZone.CurrentTimeZone;
           TimeSpan tsFmonth = thisTimeZone.GetUtcOffset(FromDate);
           string CurrentFTimeZone = string.Empty;
           if (!tsFmonth.ToString().Contains("-") && !tsFmonth.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           else if (tsFmonth.ToString().Contains("-"))
               CurrentFTimeZone = tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           else if (tsFmonth.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsFmonth.ToString().Substring(0, tsFmonth.ToString().Length - 3);
           XmlElement FromDateFilter = inputXmlDoc.CreateElement("FromTimeModified");
           SearchFilter.AppendChild(FromDateFilter).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + CurrentFTimeZone.ToString();

           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range    
           TimeZone CurrentTimeZone1 = TimeZone.CurrentTimeZone;
           // The offset for ToDate is taken separately, so the two bounds can carry different
           // offsets when daylight saving changes between them.
           TimeSpan tsTmonth = CurrentTimeZone1.GetUtcOffset(ToDate);
           string TCurrenttimeZone = string.Empty;
           if (!tsTmonth.ToString().Contains("-") && !tsTmonth.ToString().Contains("+"))
               TCurrenttimeZone = "+" + tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           else if (tsTmonth.ToString().Contains("-"))
               TCurrenttimeZone = tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           else if (tsTmonth.ToString().Contains("+"))
               TCurrenttimeZone = "+" + tsTmonth.ToString().Substring(0, tsTmonth.ToString().Length - 3);
           XmlElement ToDateFilter = inputXmlDoc.CreateElement("ToTimeModified");
           SearchFilter.AppendChild(ToDateFilter).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + TCurrenttimeZone.ToString();

           // Reference numbers are used only for sales orders and purchase orders, each mapped to
           // its own number-range filter. For every other type, FromRefNum and ToRefNum are
           // ignored.
           if (TransTypeReq == "SalesOrderQueryRq")
           {
               XmlElement SORefNumRangeFilter = inputXmlDoc.CreateElement("SalesOrderNumberRangeFilter");
               transactionTypeRequest.AppendChild(SORefNumRangeFilter);
               XmlElement SOfromRefNumberFilter = inputXmlDoc.CreateElement("FromSalesOrderNumber");
               SORefNumRangeFilter.AppendChild(SOfromRefNumberFilter).InnerText = FromRefNum;

               XmlElement SOtoRefNumberFilter = inputXmlDoc.CreateElement("ToSalesOrderNumber");
               SORefNumRangeFilter.AppendChild(SOtoRefNumberFilter).InnerText = ToRefNum;
           }

           if (TransTypeReq == "PurchaseOrderQueryRq")
           {
               XmlElement POrefNumRangeFilter = inputXmlDoc.CreateElement("PurchaseOrderNumberRangeFilter");
               transactionTypeRequest.AppendChild(POrefNumRangeFilter);
               XmlElement POfromRefNumberFilter = inputXmlDoc.CreateElement("FromPurchaseOrderNumber");
               POrefNumRangeFilter.AppendChild(POfromRefNumberFilter).InnerText = FromRefNum;

               XmlElement POtoRefNumberFilter = inputXmlDoc.CreateElement("ToPurchaseOrderNumber");
               POrefNumRangeFilter.AppendChild(POtoRefNumberFilter).InnerText = ToRefNum;
           }
                     
           // OwnerID 0 is appended after any number-range filter. For sales and purchase orders it
           // therefore follows that filter in the request, and sales receipts get it directly
           // after the time filter.
           if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "PurchaseOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
           {
                XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }

           string requestInput = inputXmlDoc.OuterXml;
           string ticket = string.Empty;
           string resultStr= string.Empty;
           // In POS mode the stored session is ended and a new one is opened on QBFileName; a
           // stored ticket that can no longer be ended is ignored. Otherwise the stored ticket is
           // reused.
           if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
           {
               try
               {
                   CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
               }
               catch { }
               // This BeginSession takes only the file name, while the desktop call also passes an
               // open mode. The ticket is written back to the same QBSessionTicket field that the
               // desktop path uses.
               ticket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
               CommonUtilities.GetInstance().QBSessionTicket = ticket;
           }
           else
               ticket = CommonUtilities.GetInstance().ticketvalue;
          // As in the desktop method, a failure in ProcessRequest propagates to the caller, while
          // everything after it runs inside a try that swallows errors.
          resultStr = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestInput);
        
           //Response
           try
           {
               string logdirectorypath = CommonUtilities.GetInstance().logDirectoryPath;
               string xmlRequest = logdirectorypath + "\\ExportRequest.xml";
               inputXmlDoc.Save(xmlRequest);
               if (resultStr != string.Empty)
               {
                   XmlDocument outputXmlDoc = new XmlDocument();
                   outputXmlDoc.LoadXml(resultStr);
                   string xmlRespones = logdirectorypath + "\\ExportResponse.xml";
                   outputXmlDoc.Save(xmlRespones);
               }
               string ErrorMessage = string.Empty;
               if (resultStr != string.Empty)
               {
                   XmlDocument Errdoc = new XmlDocument();
                   Errdoc.LoadXml(resultStr);
                   // Response nodes are looked up under /QBPOSXML/QBPOSXMLMsgsRs. For example,
                   // SalesOrderQueryRq maps to SalesOrderQueryRs.
                   XmlNodeList Lists = Errdoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                   foreach (XmlNode node in Lists)
                   {
                       String statsSeverity = node.Attributes["statusSeverity"].Value.ToString();
                       if (statsSeverity == "Info" || statsSeverity == "Error" || statsSeverity == "Warn")
                       {

                           try
                           {
                               string reqID = node.Attributes["requestID"].Value.ToString();

                           }
                           catch { }
                           ErrorMessage = node.Attributes["statusMessage"].Value.ToString();
                           if (!ErrorMessage.Contains("Status OK"))
                           {
                               ErrorMessage = "\nThe Export Error is : ";
                               ErrorMessage += "\n ";
                               ErrorMessage += node.Attributes["statusMessage"].Value.ToString();
                           }
                           else
                           {
                               ErrorMessage = string.Empty;
                           }
                           CommonUtilities.GetInstance().sb.AppendLine(ErrorMessage.ToString());
                       }
                   }
               }
           }
           catch
           {
           }
           // The response is returned unchanged. It is empty only when ProcessRequest itself
           // returned an empty string.
           return resultStr;           
       }


       /// <summary>
       /// Fetches List data from QB POS
       /// </summary>
       public static string ModifiedListFromQuickBookPOS(string TransTypeReq, string QBFileName, DateTime FromDate,
                   DateTime ToDate, List<string> companyName, string FromRefNum, string ToRefNum)
       {

           // Builds a POS request filtered by modification time. For sales orders and sales
           // receipts it can also filter by customer, and for sales orders by number range.
           XmlDocument inputXmlDoc = new XmlDocument();
           inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
           inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
           XmlElement qbXML = inputXmlDoc.CreateElement("QBPOSXML");
           inputXmlDoc.AppendChild(qbXML);

           XmlElement msgsRq = inputXmlDoc.CreateElement("QBPOSXMLMsgsRq");
           qbXML.AppendChild(msgsRq);
           msgsRq.SetAttribute("onError", "stopOnError");

           XmlElement transactionTypeRequest = inputXmlDoc.CreateElement(TransTypeReq);
           msgsRq.AppendChild(transactionTypeRequest);
           transactionTypeRequest.SetAttribute("requestID","1");

           // OwnerID is appended before the time filter here, so for these two types it comes
           // ahead of TimeModifiedRangeFilter in the request. In ModifiedGetListFromQuickBookPOS
           // it comes after the filters.
           if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }

           /// Select by TimeModified
           XmlElement filteredByTimeModified1 = inputXmlDoc.CreateElement("TimeModifiedRangeFilter");
           transactionTypeRequest.AppendChild(filteredByTimeModified1);

           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range... Qbpos stores the time modified in UTC Tiime zone.. In Export scenario 
           /// Modified time of the same is used as filter directly without any conversion..
           TimeZone thisTimeZone = TimeZone.CurrentTimeZone;
           // The offset is formatted as in the other methods: minus 8 h gives -08:00:00, which
           // becomes -08:00, and zero gives +00:00.
           TimeSpan tsF = thisTimeZone.GetUtcOffset(FromDate);
           string CurrentFTimeZone = string.Empty;
           if (!tsF.ToString().Contains("-") && !tsF.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsF.ToString().Substring(0, tsF.ToString().Length - 3);
           else if (tsF.ToString().Contains("-"))
               CurrentFTimeZone = tsF.ToString().Substring(0, tsF.ToString().Length - 3);
           else if (tsF.ToString().Contains("+"))
               CurrentFTimeZone = "+" + tsF.ToString().Substring(0, tsF.ToString().Length - 3);
           XmlElement from = inputXmlDoc.CreateElement("FromTimeModified");
           filteredByTimeModified1.AppendChild(from).InnerText = FromDate.ToString("yyyy-MM-ddTHH:mm:ss") + CurrentFTimeZone.ToString();
       
           /// Sending the input in same time zone as that of the user is important Otherwise it will return data 
           /// even outside the entered date range... Qbpos stores the time modified in UTC Time zone.. In Export scenario 
           /// Modified time of the same is used as filter directly without any conversion..   
           TimeZone thisTimeZone1 = TimeZone.CurrentTimeZone;
           TimeSpan ts = thisTimeZone1.GetUtcOffset(ToDate);
           string CurrentTimeZone = string.Empty;
           if (!ts.ToString().Contains("-") && !ts.ToString().Contains("+"))
               CurrentTimeZone = "+" + ts.ToString().Substring(0, ts.ToString().Length - 3);
           else if (ts.ToString().Contains("-"))
               CurrentTimeZone = ts.ToString().Substring(0, ts.ToString().Length - 3);
           else if (ts.ToString().Contains("+"))
               CurrentTimeZone = "+" + ts.ToString().Substring(0, ts.ToString().Length - 3);
           XmlElement to = inputXmlDoc.CreateElement("ToTimeModified");
           filteredByTimeModified1.AppendChild(to).InnerText = ToDate.ToString("yyyy-MM-ddTHH:mm:ss") + CurrentTimeZone.ToString();

           // A selection that contains All anywhere means no customer filter. The list is cleared
           // and the loop stops, so A, All, B gives an empty list, while A, B keeps both names.
           List<string> companyTypeList = new List<string>();
           foreach (string typeName in companyName)
           {
               if (typeName.ToString() == "All")
               {
                   companyTypeList.Clear();
                   break;
               }
               companyTypeList.Add(typeName);
           }

           // Customer filtering applies only to sales orders and sales receipts. For any other
           // type the selected names are ignored.
           if (companyTypeList.Count > 0)
           {
               if (TransTypeReq == "SalesOrderQueryRq" || TransTypeReq == "SalesReceiptQueryRq")
               {
                   foreach (string custTypeName in companyTypeList)
                   {
                       // Only the first selected name is resolved. Its customer ListIDs are each
                       // added as a CustomerListID element, and then the outer loop stops. If that
                       // name has no IDs, nothing is sent and no sales are returned.
                       List<string> custIdLists = GetCustomerListIdFromQBPOS(QBFileName, TransTypeReq, custTypeName.ToString());
                       // This early return happens before any session handling or logging. The
                       // stored ticket is left as it was, no log file is written, and the caller
                       // gets the same empty string that an empty response would give.
                       if (custIdLists.Count <= 0)
                           return string.Empty;

                       foreach (string name in custIdLists)
                       {

                           // Each ListID becomes its own CustomerListID element directly under the
                           // query element, after the time filter and before any number filter.
                           // Two IDs give two sibling elements.
                           XmlElement fillby = inputXmlDoc.CreateElement("CustomerListID");
                           fillby.InnerText = name;
                           transactionTypeRequest.AppendChild(fillby);


                       }
                       break;
                   }
               }
           }

           
           // Only sales orders use FromRefNum and ToRefNum in this method. For every other type
           // they are ignored.
           if (TransTypeReq == "SalesOrderQueryRq")
           {
               XmlElement SORefNumRangeFilter = inputXmlDoc.CreateElement("SalesOrderNumberRangeFilter");
               transactionTypeRequest.AppendChild(SORefNumRangeFilter);
               XmlElement SOfromRefNumberFilter = inputXmlDoc.CreateElement("FromSalesOrderNumber");
               SORefNumRangeFilter.AppendChild(SOfromRefNumberFilter).InnerText = FromRefNum;

               XmlElement SOtoRefNumberFilter = inputXmlDoc.CreateElement("ToSalesOrderNumber");
               SORefNumRangeFilter.AppendChild(SOtoRefNumberFilter).InnerText = ToRefNum;
           }


           string requestInput = inputXmlDoc.OuterXml ;
           string ticket = string.Empty;
           string resultStr = string.Empty;
           // Session handling matches ModifiedGetListFromQuickBookPOS. In POS mode the stored
           // ticket is ended, with errors ignored, and a new one is opened on QBFileName and
           // stored. Otherwise ticketvalue is used.
           if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
           {
               try
               {
                   CommonUtilities.GetInstance().QBPOSRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
               }
               catch { }
               ticket = CommonUtilities.GetInstance().QBPOSRequestProcessor.BeginSession(QBFileName);
               CommonUtilities.GetInstance().QBSessionTicket = ticket;
           }
               
           else
               ticket = CommonUtilities.GetInstance().ticketvalue;
           // ProcessRequest runs outside the try, so its failures reach the caller and nothing is
           // logged.
           resultStr = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(ticket, requestInput);
           try
           {
               // Logging and status reporting match the other methods. The same two file names are
               // used, so a later call from any of these methods overwrites this call's logs.
               string logdirectorypath = CommonUtilities.GetInstance().logDirectoryPath;
               string xmlRequest = logdirectorypath + "\\ExportRequest.xml";
               inputXmlDoc.Save(xmlRequest);
               if (resultStr != string.Empty)
               {
                   XmlDocument outputXmlDoc = new XmlDocument();
                   outputXmlDoc.LoadXml(resultStr);
                   string xmlRespones = logdirectorypath + "\\ExportResponse.xml";
                   outputXmlDoc.Save(xmlRespones);
               }
               string ErrorMessage = string.Empty;
               if (resultStr != string.Empty)
               {
                   XmlDocument Errdoc = new XmlDocument();
                   Errdoc.LoadXml(resultStr);
                   XmlNodeList Lists = Errdoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                   foreach (XmlNode node in Lists)
                   {
                       String statsSeverity = node.Attributes["statusSeverity"].Value.ToString();
                       if (statsSeverity == "Info" || statsSeverity == "Error" || statsSeverity == "Warn")
                       {

                           try
                           {
                               string reqID = node.Attributes["requestID"].Value.ToString();

                           }
                           catch { }
                           ErrorMessage = node.Attributes["statusMessage"].Value.ToString();
                           if (!ErrorMessage.Contains("Status OK"))
                           {
                               ErrorMessage = "\nThe Export Error is : ";
                               ErrorMessage += "\n ";
                               ErrorMessage += node.Attributes["statusMessage"].Value.ToString();
                           }
                           else
                           {
                               ErrorMessage = string.Empty;
                           }
                           CommonUtilities.GetInstance().sb.AppendLine(ErrorMessage.ToString());
                       }
                   }
               }
           }
           catch
           {
           }
           // The response is returned whatever happened during logging. The early return above is
           // the only other path out.
           return resultStr;
           
       }



       /// <summary>
       /// to fatch data from desktop-QB according to transaction date
       /// </summary>
       public static string GetListFromQuickBookTxnDate(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefNum, string ToRefNum, string entityFilter)
       {
           // Builds a desktop request filtered by transaction date rather than modification time.
           // It can also filter by entity name, and it always filters by reference-number range.
           XmlDocument inputXmlDoc = new XmlDocument();
           inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
           inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
           XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
           inputXmlDoc.AppendChild(qbXML);

           XmlElement msgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
           qbXML.AppendChild(msgsRq);
           msgsRq.SetAttribute("onError", "stopOnError");

           XmlElement transactionTypeRequest = inputXmlDoc.CreateElement(TransTypeReq);
           msgsRq.AppendChild(transactionTypeRequest);
           transactionTypeRequest.SetAttribute("requestID","1");

           // Transaction dates are sent as yyyy-MM-dd only, with no time or offset. The time parts
           // of FromDate and ToDate and the local time zone do not affect this filter.
           XmlElement SearchFilter = inputXmlDoc.CreateElement("TxnDateRangeFilter");
           transactionTypeRequest.AppendChild(SearchFilter);

           XmlElement FromDateFilter = inputXmlDoc.CreateElement("FromTxnDate");
           SearchFilter.AppendChild(FromDateFilter).InnerText = FromDate.ToString("yyyy-MM-dd");
                   
           XmlElement ToDateFilter = inputXmlDoc.CreateElement("ToTxnDate");
           SearchFilter.AppendChild(ToDateFilter).InnerText = ToDate.ToString("yyyy-MM-dd");
            
           // Only the exact text All, compared case-sensitively, skips the entity filter. Any
           // other value is sent as EntityFilter with a FullName child, placed before the
           // reference-number filter.
           if (entityFilter != "All")
           {
               var entityFilterRequest = inputXmlDoc.CreateElement("EntityFilter");
               transactionTypeRequest.AppendChild(entityFilterRequest);
               var fullNameFilter = inputXmlDoc.CreateElement("FullName");
               entityFilterRequest.AppendChild(fullNameFilter).InnerText = entityFilter;
           }

           // Unlike the entity filter, the reference-number range is always added, even when both
           // bounds are empty.
           var RefNumRangeFilter = inputXmlDoc.CreateElement("RefNumberRangeFilter");
           transactionTypeRequest.AppendChild(RefNumRangeFilter);

           var fromRefNumberFilter = inputXmlDoc.CreateElement("FromRefNumber");
           RefNumRangeFilter.AppendChild(fromRefNumberFilter).InnerText = FromRefNum;

           var toRefNumberFilter = inputXmlDoc.CreateElement("ToRefNumber");
           RefNumRangeFilter.AppendChild(toRefNumberFilter).InnerText = ToRefNum;
          

           // IncludeLineItems is handled as in the modified-date method, but the type-specific
           // options differ. Only the three item types and item receipts get OwnerID, and only
           // item receipts and vendor credits get IncludeLinkedTxns.
           if (TransTypeReq != "TimeTrackingQueryRq")
           {
               XmlElement includeLineItemsRequest = inputXmlDoc.CreateElement("IncludeLineItems");
               transactionTypeRequest.AppendChild(includeLineItemsRequest).InnerText = "1";
           }

           if (TransTypeReq == "ItemInventoryQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           if (TransTypeReq == "ItemNonInventoryQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           if (TransTypeReq == "ItemServiceQueryRq")
           {
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           // For item receipts, IncludeLinkedTxns goes before OwnerID, as in the modified-date
           // method.
           if (TransTypeReq == "ItemReceiptQueryRq")
           {
               XmlElement LinkTxn = inputXmlDoc.CreateElement("IncludeLinkedTxns");
               transactionTypeRequest.AppendChild(LinkTxn).InnerText = "1";
               XmlElement ownerRequest = inputXmlDoc.CreateElement("OwnerID");
               transactionTypeRequest.AppendChild(ownerRequest).InnerText = "0";
           }
           if (TransTypeReq == "VendorCreditQueryRq")
           {
               XmlElement LinkTxn = inputXmlDoc.CreateElement("IncludeLinkedTxns");
               transactionTypeRequest.AppendChild(LinkTxn).InnerText = "1";
           }
           string requestInput = inputXmlDoc.OuterXml;
           string ticket = string.Empty;
           string resultStr = string.Empty;
           // The session in desktop mode is reopened with the same handling as the modified-date
           // query.
           if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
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
              ticket = CommonUtilities.GetInstance().ticketvalue;
          // The request goes through the same desktop processor as ModifiedGetListFromQuickBook,
          // and failures here propagate to the caller.
          resultStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, requestInput);
           //Response
           try
           {
               string logdirectorypath = CommonUtilities.GetInstance().logDirectoryPath;
               
               string xmlRequest = logdirectorypath + "\\ExportRequest.xml";
               // The request log is written before the response is parsed. A failure here skips
               // the response log and the status check, but resultStr is still returned.
               inputXmlDoc.Save(xmlRequest);
               if (resultStr != string.Empty)
               {
                   XmlDocument outputXmlDoc = new XmlDocument();
                   outputXmlDoc.LoadXml(resultStr);
                   string xmlRespones = logdirectorypath + "\\ExportResponse.xml";
                   outputXmlDoc.Save(xmlRespones);
               }
               string ErrorMessage = string.Empty;
               if (resultStr != string.Empty)
               {
                   XmlDocument Errdoc = new XmlDocument();
                   Errdoc.LoadXml(resultStr);
                   // Status is read from the desktop response path. For example, CheckQueryRq maps
                   // to /QBXML/QBXMLMsgsRs/CheckQueryRs.
                   XmlNodeList Lists = Errdoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
                   foreach (XmlNode node in Lists)
                   {
                       String statsSeverity = node.Attributes["statusSeverity"].Value.ToString();
                       if (statsSeverity == "Info" || statsSeverity == "Error" || statsSeverity == "Warn")
                       {

                           try
                           {
                               string reqID = node.Attributes["requestID"].Value.ToString();

                           }
                           catch { }
                           ErrorMessage = node.Attributes["statusMessage"].Value.ToString();
                           if (!ErrorMessage.Contains("Status OK"))
                           {
                               ErrorMessage = "\nThe Export Error is : ";
                               ErrorMessage += "\n ";
                               ErrorMessage += node.Attributes["statusMessage"].Value.ToString();
                           }
                           else
                           {
                               ErrorMessage = string.Empty;
                           }
                           // Each reported node adds one line to the shared StringBuilder: an
                           // empty line for Status OK, or the prefixed error text otherwise.
                           CommonUtilities.GetInstance().sb.AppendLine(ErrorMessage.ToString());
                       }
                   }
               }
           }
           catch
           {
           }
           // The raw response string is returned unchanged for the caller to parse.
           return resultStr;

       }
      
     }
}
