/*
 * Builds qbXML query requests that select records by reference-number range and paid status, sends
 * them, and returns the raw response text. The requests can also be narrowed by transaction date
 * range and by entity names. Each of the four methods builds an XmlDocument around one query
 * element named by TransTypeReq. Each then gets a session ticket from the shared CommonUtilities
 * instance: in desktop mode it opens a new session on QBFileName, otherwise it reuses the stored
 * ticket. It passes the request to that instance's QBRequestProcessor. Afterwards it writes
 * request and response to the log directory and appends response status lines to the shared sb
 * builder.
 */
using DataProcessingBlocks;
using EDI.Constant;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using QuickBookEntities;
using Streams;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TransactionImporter;

namespace Streams
{
	public partial class QBCommonUtilities
	{
        /// <summary>
        /// Query by reference-number range and paid status, narrowed by an optional list of entity
        /// full names. The result is whatever ProcessRequest returned, possibly an empty string.
        /// Status text from the response goes only to the shared sb builder, not to the return
        /// value.
        /// </summary>
        public static string GetListFromQuickBookRefPaid(string TransTypeReq, string QBFileName, string FromRefnum, string ToRefnum, string paidStatus, List<string> entityFilter)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
			xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = xmldoc.CreateElement("QBXML");
			xmldoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			// TransTypeReq is used verbatim as the element name, so it must be a legal XML name or
			// CreateElement throws. It is also used later to find the matching response element.
			XmlElement TransTypeRq = xmldoc.CreateElement(TransTypeReq);
			qbXMLMsgsRq.AppendChild(TransTypeRq);
			TransTypeRq.SetAttribute("requestID", "1");
			// The entity filter is written only when the list is non-empty and holds no "All"
			// entry. An empty list, or a list holding "All" next to real names, sends no
			// EntityFilter at all. A null list throws on Count.
			if (entityFilter.Count != 0 && !entityFilter.Contains("All"))
			{
				XmlElement EntityFilter = xmldoc.CreateElement("EntityFilter");
				TransTypeRq.AppendChild(EntityFilter);
				foreach (var item in entityFilter)
				{
					var Records = xmldoc.CreateElement("FullName");
					// Strips that exact suffix from each entry, so "Name     :     Employee" is
					// sent as "Name"; entries without it pass unchanged. One FullName element is
					// written per list entry, duplicates included.
					EntityFilter.AppendChild(Records).InnerText = item.Replace("     :     Employee", string.Empty);
				}
			}
			// The reference range is always written, with FromRefnum and ToRefnum placed as text
			// exactly as given.
			var RefnumbRangeFilter = xmldoc.CreateElement("RefNumberRangeFilter");
			TransTypeRq.AppendChild(RefnumbRangeFilter);
			var FRefnum = xmldoc.CreateElement("FromRefNumber");
			RefnumbRangeFilter.AppendChild(FRefnum).InnerText = FromRefnum;
			var ToRefNum = xmldoc.CreateElement("ToRefNumber");
			RefnumbRangeFilter.AppendChild(ToRefNum).InnerText = ToRefnum;
			// paidStatus is written as given, with no check against allowed values.
			var PaidStatus = xmldoc.CreateElement("PaidStatus");
			TransTypeRq.AppendChild(PaidStatus).InnerText = paidStatus;
			// Every query type except TimeTrackingQueryRq asks for line items.
			if (TransTypeReq != AppEnums.TxnstatusStatus.TimeTrackingQueryRq.ToString())
			{
				var LineItems = xmldoc.CreateElement("IncludeLineItems");
				TransTypeRq.AppendChild(LineItems).InnerText = "1";
			}
			// Elements land in the request in the order they are appended, so IncludeLineItems
			// always comes before IncludeLinkedTxns, which comes before OwnerID. Moving an append
			// changes that order.
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemNonInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemServiceQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			// Invoice, bill and item-receipt queries get both linked transactions and OwnerID "0".
			// Vendor credit queries below get only linked transactions.
			if (TransTypeReq == AppEnums.TxnstatusStatus.InvoiceQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.BillQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemReceiptQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.VendorCreditQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
			}
			// OuterXml includes the XML declaration and the qbxml processing instruction, so the
			// sent text starts with both before the QBXML root.
			var strExportRequest = xmldoc.OuterXml;
			string ticket = string.Empty;
			string Response = string.Empty;
			// In desktop mode, any session under the stored ticket is ended and a new one is
			// opened on QBFileName. The new ticket is stored as QBSessionTicket.
			// A stored ticket that can no longer be ended is ignored; a failure to open the file
			// reaches the caller. Otherwise the ticket kept in ticketvalue is reused.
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
			// Sits outside the try block below, so a failure while processing the request reaches
			// the caller. Failures in the logging and status parsing that follow do not.
			Response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strExportRequest);
			// Everything in this block is best-effort: any exception, such as an unwritable log
			// path or a response that is not XML, is swallowed, and Response is still returned.
			try
			{
				string logpath = CommonUtilities.GetInstance().logDirectoryPath;
				// A fixed file name is used, so each call overwrites the previous request log.
				xmldoc.Save(logpath + "\\ExportRequest.xml");
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					// An empty response writes no response log, so ExportResponse.xml keeps the
					// content from an earlier call.
					outXmlDoc.LoadXml(Response);
					outXmlDoc.Save(logpath + "\\ExportResponse.xml");
				}
				string Status = string.Empty;
				string RequestId = string.Empty;
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					// Derives the response element name by replacing every "Rq" in the request
					// name, so "InvoiceQueryRq" looks for "InvoiceQueryRs". A name with "Rq"
					// elsewhere in it would change in both places.
					XmlNodeList Nodelist = outXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
					foreach (XmlNode oNode in Nodelist)
					{
						// If a node lacks statusSeverity or statusMessage, the attribute lookup
						// yields null and .Value throws. The outer catch then ends the loop, so
						// later nodes are skipped.
						string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
						// Nodes with any other severity value append nothing to sb.
						if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
						{
							RequestId = string.Empty;
							try
							{
								RequestId = oNode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							Status = oNode.Attributes["statusMessage"].Value.ToString();
							if (!Status.Contains("Status OK"))
							{
								// A non-OK message such as "X" becomes a newline, "The Export
								// Error is : ", a newline, a space and "X". It is then followed by
								// AppendLine's own line break.
								Status = "\nThe Export Error is : ";
								Status += "\n ";
								Status += oNode.Attributes["statusMessage"].Value.ToString();
							}
							else
							{
								// An OK status still reaches AppendLine below as an empty string,
								// so sb gains a blank line for each successful node.
								Status = string.Empty;
							}
							CommonUtilities.GetInstance().sb.AppendLine(Status.ToString());
						}
					}
				}
			}
			catch { }
			// Returned regardless of what status the response carried; callers must inspect the
			// XML themselves to detect errors.
			return Response;
		}

		/// <summary>
		/// Same request as the entity-filtered overload except that no EntityFilter element is ever
		/// written. Session handling, logging and status reporting are identical.
		/// </summary>
		public static string GetListFromQuickBookRefPaid(string TransTypeReq, string QBFileName, string FromRefnum, string ToRefnum, string paidStatus)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
			xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = xmldoc.CreateElement("QBXML");
			xmldoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			XmlElement TransTypeRq = xmldoc.CreateElement(TransTypeReq);
			qbXMLMsgsRq.AppendChild(TransTypeRq);
			TransTypeRq.SetAttribute("requestID", "1");
			// The reference range follows directly after the requestID attribute here, as no
			// entity names are sent.
			var RefnumbRangeFilter = xmldoc.CreateElement("RefNumberRangeFilter");
			TransTypeRq.AppendChild(RefnumbRangeFilter);
			var FRefnum = xmldoc.CreateElement("FromRefNumber");
			RefnumbRangeFilter.AppendChild(FRefnum).InnerText = FromRefnum;
			var ToRefNum = xmldoc.CreateElement("ToRefNumber");
			RefnumbRangeFilter.AppendChild(ToRefNum).InnerText = ToRefnum;
			var PaidStatus = xmldoc.CreateElement("PaidStatus");
			TransTypeRq.AppendChild(PaidStatus).InnerText = paidStatus;
			if (TransTypeReq != AppEnums.TxnstatusStatus.TimeTrackingQueryRq.ToString())
			{
				var LineItems = xmldoc.CreateElement("IncludeLineItems");
				TransTypeRq.AppendChild(LineItems).InnerText = "1";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemNonInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemServiceQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.InvoiceQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.BillQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemReceiptQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.VendorCreditQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
			}
			var strExportRequest = xmldoc.OuterXml;
			string ticket = string.Empty;
			string Response = string.Empty;
			// In desktop mode every call replaces the shared QBSessionTicket with a newly opened
			// session. Any other code holding the previous ticket is left with a session that has
			// been ended.
			if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
			{
				try
				{
					// A stored ticket that can no longer be ended is ignored; a failure to open
					// the file reaches the caller.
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
			// Unlike the logging below, an exception here propagates to the caller.
			Response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strExportRequest);
			try
			{
				string logpath = CommonUtilities.GetInstance().logDirectoryPath;
				xmldoc.Save(logpath + "\\ExportRequest.xml");
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					outXmlDoc.Save(logpath + "\\ExportResponse.xml");
				}
				string Status = string.Empty;
				string RequestId = string.Empty;
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					// Only response elements directly under QBXMLMsgsRs named after the request
					// are read; an empty NodeList appends nothing.
					XmlNodeList Nodelist = outXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
					foreach (XmlNode oNode in Nodelist)
					{
						string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
						if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
						{
							RequestId = string.Empty;
							try
							{
								RequestId = oNode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							Status = oNode.Attributes["statusMessage"].Value.ToString();
							if (!Status.Contains("Status OK"))
							{
								Status = "\nThe Export Error is : ";
								Status += "\n ";
								Status += oNode.Attributes["statusMessage"].Value.ToString();
							}
							else
							{
								// A blank line is still appended to sb for OK statuses.
								Status = string.Empty;
							}
							CommonUtilities.GetInstance().sb.AppendLine(Status.ToString());
						}
					}
				}
			}
			catch { }
			return Response;
		}

		/// <summary>
		/// Query by transaction date range as well as reference range and paid status, with the
		/// same optional entity-name filter. The TxnDateRangeFilter comes first, then EntityFilter,
		/// then RefNumberRangeFilter and PaidStatus.
		/// </summary>
		public static string GetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string paidStatus, List<string> entityFilter)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
			xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = xmldoc.CreateElement("QBXML");
			xmldoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			XmlElement TransTypeRq = xmldoc.CreateElement(TransTypeReq);
			qbXMLMsgsRq.AppendChild(TransTypeRq);
			TransTypeRq.SetAttribute("requestID", "1");
			var TxnDateRange = xmldoc.CreateElement("TxnDateRangeFilter");
			TransTypeRq.AppendChild(TxnDateRange);
			var FromDa = xmldoc.CreateElement("FromTxnDate");
			// Dates are formatted as four-digit year, two-digit month and two-digit day joined by
			// hyphens. Any time-of-day part of FromDate or ToDate is dropped.
			TxnDateRange.AppendChild(FromDa).InnerText = FromDate.ToString("yyyy-MM-dd");
			var ToDa = xmldoc.CreateElement("ToTxnDate");
			TxnDateRange.AppendChild(ToDa).InnerText = ToDate.ToString("yyyy-MM-dd");
			// As in the first overload: no filter for an empty list or one containing "All", and a
			// null list throws.
			if (entityFilter.Count != 0 && !entityFilter.Contains("All"))
			{
				XmlElement EntityFilter = xmldoc.CreateElement("EntityFilter");
				TransTypeRq.AppendChild(EntityFilter);
				foreach (var item in entityFilter)
				{
					var Records = xmldoc.CreateElement("FullName");
					EntityFilter.AppendChild(Records).InnerText = item.Replace("     :     Employee", string.Empty);
				}
			}
			var RefnumbRangeFilter = xmldoc.CreateElement("RefNumberRangeFilter");
			TransTypeRq.AppendChild(RefnumbRangeFilter);
			var FRefnum = xmldoc.CreateElement("FromRefNumber");
			RefnumbRangeFilter.AppendChild(FRefnum).InnerText = FromRefnum;
			var ToRefNum = xmldoc.CreateElement("ToRefNumber");
			RefnumbRangeFilter.AppendChild(ToRefNum).InnerText = ToRefnum;
			var PaidStatus = xmldoc.CreateElement("PaidStatus");
			TransTypeRq.AppendChild(PaidStatus).InnerText = paidStatus;
			if (TransTypeReq != AppEnums.TxnstatusStatus.TimeTrackingQueryRq.ToString())
			{
				var LineItems = xmldoc.CreateElement("IncludeLineItems");
				TransTypeRq.AppendChild(LineItems).InnerText = "1";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemNonInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemServiceQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.InvoiceQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.BillQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemReceiptQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.VendorCreditQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
			}
			var strExportRequest = xmldoc.OuterXml;
			string ticket = string.Empty;
			string Response = string.Empty;
			// Same session rule as the other overloads: desktop mode always opens a fresh session
			// on QBFileName and stores it, other modes reuse ticketvalue unchanged.
			if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
			{
				try
				{
					// A stored ticket that can no longer be ended is ignored; a failure to open
					// the file reaches the caller.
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
			// The raw response string is both returned and, below, parsed a second time for status
			// reporting.
			Response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strExportRequest);
			try
			{
				string logpath = CommonUtilities.GetInstance().logDirectoryPath;
				xmldoc.Save(logpath + "\\ExportRequest.xml");
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					outXmlDoc.Save(logpath + "\\ExportResponse.xml");
				}
				string Status = string.Empty;
				string RequestId = string.Empty;
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					// For example, "BillQueryRq" is matched against "BillQueryRs" elements.
					XmlNodeList Nodelist = outXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
					foreach (XmlNode oNode in Nodelist)
					{
						string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
						if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
						{
							RequestId = string.Empty;
							try
							{
								RequestId = oNode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							Status = oNode.Attributes["statusMessage"].Value.ToString();
							if (!Status.Contains("Status OK"))
							{
								Status = "\nThe Export Error is : ";
								Status += "\n ";
								Status += oNode.Attributes["statusMessage"].Value.ToString();
							}
							else
							{
								Status = string.Empty;
							}
							// Appends one line per matching node: a blank line for OK statuses, or
							// the prefixed message otherwise.
							CommonUtilities.GetInstance().sb.AppendLine(Status.ToString());
						}
					}
				}
			}
			catch { }
			return Response;
		}

		/// <summary>
		/// Date range, reference range and paid status, without any entity-name filter. Apart from
		/// the missing EntityFilter, the request has the same structure as the entity-filtered date
		/// overload.
		/// </summary>
		public static string GetListFromQuickBookPaidStatus(string TransTypeReq, string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, string paidStatus)
		{
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", null, null));
			xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = xmldoc.CreateElement("QBXML");
			xmldoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = xmldoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			XmlElement TransTypeRq = xmldoc.CreateElement(TransTypeReq);
			qbXMLMsgsRq.AppendChild(TransTypeRq);
			TransTypeRq.SetAttribute("requestID", "1");
			var TxnDateRange = xmldoc.CreateElement("TxnDateRangeFilter");
			TransTypeRq.AppendChild(TxnDateRange);
			var FromDa = xmldoc.CreateElement("FromTxnDate");
			// Same yyyy-MM-dd text as the other date overload; the two bounds are sent exactly as
			// formatted.
			TxnDateRange.AppendChild(FromDa).InnerText = FromDate.ToString("yyyy-MM-dd");
			var ToDa = xmldoc.CreateElement("ToTxnDate");
			TxnDateRange.AppendChild(ToDa).InnerText = ToDate.ToString("yyyy-MM-dd");
			var RefnumbRangeFilter = xmldoc.CreateElement("RefNumberRangeFilter");
			TransTypeRq.AppendChild(RefnumbRangeFilter);
			var FRefnum = xmldoc.CreateElement("FromRefNumber");
			RefnumbRangeFilter.AppendChild(FRefnum).InnerText = FromRefnum;
			var ToRefNum = xmldoc.CreateElement("ToRefNumber");
			RefnumbRangeFilter.AppendChild(ToRefNum).InnerText = ToRefnum;
			var PaidStatus = xmldoc.CreateElement("PaidStatus");
			TransTypeRq.AppendChild(PaidStatus).InnerText = paidStatus;
			if (TransTypeReq != AppEnums.TxnstatusStatus.TimeTrackingQueryRq.ToString())
			{
				var LineItems = xmldoc.CreateElement("IncludeLineItems");
				TransTypeRq.AppendChild(LineItems).InnerText = "1";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemNonInventoryQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemServiceQueryRq.ToString())
			{
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.InvoiceQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.BillQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.ItemReceiptQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
				var Owner = xmldoc.CreateElement("OwnerID");
				TransTypeRq.AppendChild(Owner).InnerText = "0";
			}
			if (TransTypeReq == AppEnums.TxnstatusStatus.VendorCreditQueryRq.ToString())
			{
				var IncludeLinkedTxns = xmldoc.CreateElement("IncludeLinkedTxns");
				TransTypeRq.AppendChild(IncludeLinkedTxns).InnerText = "1";
			}
			var strExportRequest = xmldoc.OuterXml;
			string ticket = string.Empty;
			string Response = string.Empty;
			// Desktop mode ends the previous stored session, ignoring any failure, and stores the
			// newly opened ticket. Other modes read ticketvalue without changing it.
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
			// Any exception from sending the request is not caught here.
			Response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(ticket, strExportRequest);
			try
			{
				string logpath = CommonUtilities.GetInstance().logDirectoryPath;
				xmldoc.Save(logpath + "\\ExportRequest.xml");
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					outXmlDoc.Save(logpath + "\\ExportResponse.xml");
				}
				string Status = string.Empty;
				string RequestId = string.Empty;
				if (Response != string.Empty)
				{
					XmlDocument outXmlDoc = new XmlDocument();
					outXmlDoc.LoadXml(Response);
					// Response elements are located by the request name with "Rq" replaced by
					// "Rs".
					XmlNodeList Nodelist = outXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + TransTypeReq.Replace("Rq", "Rs"));
					foreach (XmlNode oNode in Nodelist)
					{
						string statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
						if ((statusSeverity == "Info") || (statusSeverity == "Error") || (statusSeverity == "Warn"))
						{
							RequestId = string.Empty;
							try
							{
								RequestId = oNode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							Status = oNode.Attributes["statusMessage"].Value.ToString();
							// "Status OK" is matched as a substring, so any message containing it
							// counts as success.
							if (!Status.Contains("Status OK"))
							{
								Status = "\nThe Export Error is : ";
								Status += "\n ";
								Status += oNode.Attributes["statusMessage"].Value.ToString();
							}
							else
							{
								Status = string.Empty;
							}
							CommonUtilities.GetInstance().sb.AppendLine(Status.ToString());
						}
					}
				}
			}
			catch { }
			// Returns the unparsed response text, which may be empty; errors found above appear
			// only in sb.
			return Response;
		}
	}
}
