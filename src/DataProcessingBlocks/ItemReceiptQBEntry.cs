/*
 * Turns one item receipt entry, held as properties and three line collections, into a qbXML
 * request and sends it through the shared request processor. Each of the three send methods
 * serializes this object to a temporary XML file, reads the root's inner XML back, deletes the
 * file, and rewrites element names by string replacement before wrapping the result in a QBXML
 * envelope. ExportToQuickBooks builds an add request. UpdateItemReceiptInQuickBooks and
 * AppendItemReceiptInQuickBooks build a modify request headed by the given transaction ID and edit
 * sequence, and the append variant also repeats the existing line IDs ahead of the new lines. All
 * three share the CommonUtilities singleton for the session ticket, the request and response files
 * and the last returned TxnId, and the collection class looks up an entry by reference number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using EDI.Constant;
using QuickBookEntities;
using TransactionImporter;

namespace DataProcessingBlocks
{
	#region ITEM RECEIPT QB ENTRY

	/// <summary>
	/// Item receipt in quickbooks.
	/// </summary>

	[XmlRootAttribute("ItemReceiptQBEntry", Namespace = "", IsNullable = false)]
	public class ItemReceiptQBEntry
	{
		#region PRIVATE MEMBERS

		private VendorRef m_VendorRef;
		private APAccountRef m_APAccountRef;
		/// <summary>
		/// Holds the raw text exactly as it was set; the TxnDate getter decides on each read
		/// whether it is serialized at all.
		/// </summary>
		private string m_TxnDate;
		private string m_RefNumber;
		private string m_Memo;
		/// <summary>
		/// Only written when the desktop option is selected; see the SerialNumber and LotNumber
		/// setters.
		/// </summary>
		private string m_SerialNumber;
		private string m_LotNumber;
		private string m_IsTaxIncluded;
		private SalesTaxCodeRef m_SalesTaxCodeRef;
		private string m_ExchangeRate;
		private string m_LinkToTxnID;
		private SalesRepRef m_SalesRepRef;

		/// <summary>
		/// Serialized as DataExt1 and DataExt2, and every send method renames both to DataExt, so
		/// the two extensions go out as repeated DataExt elements.
		/// </summary>
		private DataExt m_DataExt1;
		private DataExt m_DataExt2;

		/// <summary>
		/// The three collections start empty, never null, so the serializer always writes their
		/// wrapper elements, empty ones included, and the send methods strip those wrappers by
		/// string replacement.
		/// </summary>
		private Collection<ExpenseLineAdd> m_ExpenseLineAdd = new Collection<ExpenseLineAdd>();
		private Collection<ItemLineAdd> m_ItemLineAdd = new Collection<ItemLineAdd>();
		private Collection<ItemGroupLineAdd> m_ItemGroupLineAdd = new Collection<ItemGroupLineAdd>();

		#endregion

		#region PUBLIC METHODS

		/// <summary>
		/// Gets or sets VendorRef.
		/// Required.
		/// </summary>
		/// <value>vendorRef.</value>
		public VendorRef VendorRef
		{
			get
			{
				return m_VendorRef;
			}
			set
			{
				m_VendorRef = value;
			}
		}

		/// <summary>
		/// Gets or sets the APAccountRef
		/// Optional.
		/// </summary>
		/// <value>Account reference.</value>
		public APAccountRef APAccountRef
		{
			get
			{
				return m_APAccountRef;
			}
			set
			{
				m_APAccountRef = value;
			}
		}

		/// <summary>
		/// Gets or sets Transaction Date.
		/// </summary>
		/// <value>Transaction date.</value>
		[XmlElement(DataType = "string")]
		public string TxnDate
		{
			get
			{
				try
				{
					// Convert.ToDateTime returns DateTime.MinValue for a null string, so an unset
					// date reads as null and the element is left out of the serialized XML. Text
					// that is not a date throws and also reads as null. A parseable value is
					// returned as the original text, not reformatted.
					if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
						return null;
					else
						return Convert.ToString(m_TxnDate);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				m_TxnDate = value;
			}
		}

		/// <summary>
		/// Gets or sets SalesRepRef
		/// Optional.
		/// </summary>
		/// <value>Sales Rep reference.</value>
		public SalesRepRef SalesRepRef
		{
			get
			{
				return m_SalesRepRef;
			}
			set
			{
				m_SalesRepRef = value;
			}
		}
		/// <summary>
		/// Gets or sets DataExt1
		/// </summary>
		/// <value>Data Extension.</value>
		public DataExt DataExt1
		{
			get
			{
				return m_DataExt1;
			}
			set
			{
				m_DataExt1 = value;
			}
		}

		/// <summary>
		/// Gets or sets DataExt2
		/// </summary>
		/// <value>Data Extension.</value>
		public DataExt DataExt2
		{
			get
			{
				return m_DataExt2;
			}
			set
			{
				m_DataExt2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the RefNumber.
		/// Mandatory.
		/// </summary>
		/// <value>Reference number.</value>
		public string RefNumber
		{
			get
			{
				return m_RefNumber;
			}
			set
			{
				m_RefNumber = value;
			}
		}
		/// <summary>
		/// Gets or sets Memo
		/// Optional.
		/// </summary>
		/// <value>Memo.</value>
		public string Memo
		{
			get
			{
				return m_Memo;
			}
			set
			{
				m_Memo = value;
			}
		}

		/// <summary>
		/// Gets or sets SerialNumber.
		/// </summary>
		/// <value>Serial number.</value>
		public string SerialNumber
		{
			get
			{
				return m_SerialNumber;
			}
			set
			{
				// The value is kept only while the desktop connection option is selected;
				// otherwise the assignment is dropped and the field keeps its earlier value, null
				// on a new entry, so nothing is serialized for it.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					m_SerialNumber = value;
				}
			}

		}

		/// <summary>
		/// Gets or sets LotNumber.
		/// </summary>
		/// <value>Lot number.</value>
		public string LotNumber
		{
			get
			{
				return m_LotNumber;
			}
			set
			{
				// Same rule as SerialNumber: the lot number is stored only when the desktop option
				// is selected.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
				{
					m_LotNumber = value;
				}
			}

		}
		/// <summary>
		/// Gets or sets whether tax is included
		/// optional. Applicable to Canada Only
		/// </summary>
		/// <value>Is the tax included?</value>
		public string IsTaxIncluded
		{
			get
			{
				return m_IsTaxIncluded;
			}
			set
			{
				m_IsTaxIncluded = value;
			}
		}
		/// <summary>
		/// Gets or sets the SalesTaxCodeRef
		/// optional. Applicable to Canada Only
		/// </summary>
		/// <value>Sales tax code reference.</value>
		public SalesTaxCodeRef SalesTaxCodeRef
		{
			get
			{
				return m_SalesTaxCodeRef;
			}
			set
			{
				m_SalesTaxCodeRef = value;
			}
		}

		/// <summary>
		/// Gets or sets the ExchangeRate.
		/// optional.
		/// </summary>
		/// <value>Exchange rate.</value>
		public string ExchangeRate
		{
			get
			{
				return m_ExchangeRate;
			}
			set
			{
				m_ExchangeRate = value;
			}
		}
		/// <summary>
		/// Gets or sets LinkToTxnId.
		/// </summary>
		/// <value>Link transaction ID.</value>
		public string LinkToTxnID
		{
			get
			{
				return m_LinkToTxnID;
			}
			set
			{
				m_LinkToTxnID = value;
			}
		}
		#endregion

		#region COLLECTIONS

		/// <summary>
		/// Represents the collection of Expenses.
		/// </summary>
		/// <value>Expense class.</value>
		[XmlArray("ExpenseLineREM")]
		public Collection<ExpenseLineAdd> ExpenseLineAdd
		{
			// The wrapper name ending in REM is a marker: every send method deletes its opening,
			// closing and empty forms, leaving the line elements directly under the request
			// element.
			get
			{
				return m_ExpenseLineAdd;
			}
			set
			{
				m_ExpenseLineAdd = value;
			}
		}

		/// <summary>
		/// Represents the collection of Item lines.
		/// </summary>
		/// <value>ItemLine class</value>
		[XmlArray("ItemLineREM")]
		public Collection<ItemLineAdd> ItemLineAdd
		{
			get
			{
				return m_ItemLineAdd;
			}
			set
			{
				m_ItemLineAdd = value;
			}
		}

		/// <summary>
		/// Represents the collection of ItemGroup lines.
		/// </summary>
		/// <value>ItemGroupLine class</value>
		[XmlArray("ItemGroupREM")]
		public Collection<ItemGroupLineAdd> ItemGroupLineAdd
		{
			get
			{
				return m_ItemGroupLineAdd;
			}
			set
			{
				m_ItemGroupLineAdd = value;
			}
		}

		#endregion

		#region METHODS
		/// <summary>
		/// Method to Export ItemRecipt to Quickbooks.
		/// </summary>
		/// <param name="statusMessage">Status message.</param>
		/// <param name="requestText">Request text.</param>
		public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
			// The temporary file name is the startup folder plus the current tick count and .xml,
			// so calls made in different ticks write different files.
			string appLocation = Application.StartupPath;
			char ch = Path.DirectorySeparatorChar;
			string Temp_Xml_file = appLocation + ch.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
			try
			{
				// The x86 form is tested first, because replacing plain Program Files first would
				// turn a Program Files (x86) path into ProgramData (x86). A startup folder under
				// Program Files (x86)\App therefore writes to ProgramData\App, and a path
				// containing neither text is left unchanged.
				if (Temp_Xml_file.Contains("Program Files (x86)"))
				{
					Temp_Xml_file = Temp_Xml_file.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					Temp_Xml_file = Temp_Xml_file.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{
			}
			try
			{
				// If serialization throws, the method stops here with false and a fixed mapping
				// message; nothing is sent and requestText is left untouched.
				ObjectXMLSerializer<ItemReceiptQBEntry>.Save(this, Temp_Xml_file);

			}
			catch
			{
				statusMessage += "\n ";

				statusMessage += "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
				return false;
			}



			// Only the inner XML of the root is kept, so the ItemReceiptQBEntry root element is
			// dropped and its children become the body of ItemReceiptAdd. The same variable is
			// then reused for the outgoing request document.
			XmlDocument x = new XmlDocument();
			x.Load(Temp_Xml_file);
			string Xml_Content = x.DocumentElement.InnerXml;
			x = new XmlDocument();

			try
			{
				// A failed delete is ignored; the file is not read again after this point.
				System.IO.File.Delete(Temp_Xml_file);
			}
			catch (Exception)
			{
			}

			// The envelope is built in this order: declaration, the qbxml processing instruction
			// carrying the supported version from CommonUtilities, QBXML, QBXMLMsgsRq with onError
			// set to stopOnError, ItemReceiptAddRq and finally ItemReceiptAdd, which receives the
			// rewritten content.
			x.AppendChild(x.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			x.AppendChild(x.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement XQBXML = x.CreateElement("QBXML");
			x.AppendChild(XQBXML);
			XmlElement XQBXMLMsgsRq = x.CreateElement("QBXMLMsgsRq");
			XQBXML.AppendChild(XQBXMLMsgsRq);
			XQBXMLMsgsRq.SetAttribute("onError", "stopOnError");

			XmlElement XItemReceiptAddRq = x.CreateElement("ItemReceiptAddRq");
			XQBXMLMsgsRq.AppendChild(XItemReceiptAddRq);


			XmlElement XItemReceiptAdd = x.CreateElement("ItemReceiptAdd");
			XItemReceiptAddRq.AppendChild(XItemReceiptAdd);

			// Wrapper tags are removed in all three forms, so each ExpenseLineAdd, ItemLineAdd or
			// ItemGroupLineAdd sits directly under ItemReceiptAdd; empty expense and item line
			// elements are removed as well.
			Xml_Content = Xml_Content.Replace("<ExpenseLineREM />", string.Empty);
			Xml_Content = Xml_Content.Replace("<ExpenseLineREM>", string.Empty);
			Xml_Content = Xml_Content.Replace("</ExpenseLineREM>", string.Empty);

			Xml_Content = Xml_Content.Replace("<ItemLineREM />", string.Empty);
			Xml_Content = Xml_Content.Replace("<ItemLineREM>", string.Empty);
			Xml_Content = Xml_Content.Replace("</ItemLineREM>", string.Empty);

			Xml_Content = Xml_Content.Replace("<ItemLineAdd />", string.Empty);
			Xml_Content = Xml_Content.Replace("<ExpenseLineAdd />", string.Empty);

			Xml_Content = Xml_Content.Replace("<ItemGroupREM />", string.Empty);
			Xml_Content = Xml_Content.Replace("<ItemGroupREM>", string.Empty);
			Xml_Content = Xml_Content.Replace("</ItemGroupREM>", string.Empty);

			// Both extension slots are renamed to the single DataExt element name used in the
			// request.
			Xml_Content = Xml_Content.Replace("<DataExt1>", "<DataExt>");
			Xml_Content = Xml_Content.Replace("</DataExt1>", "</DataExt>");
			Xml_Content = Xml_Content.Replace("<DataExt2>", "<DataExt>");
			Xml_Content = Xml_Content.Replace("</DataExt2>", "</DataExt>");
			Xml_Content = Xml_Content.Replace("<DataExt />", string.Empty);



			// Setting InnerXml parses the rewritten string; if it is not well-formed the exception
			// is thrown here, outside any try block, and leaves the method.
			XItemReceiptAdd.InnerXml = Xml_Content;

			// Hands back to the caller the exact text of the request that is about to be sent.
			requestText = x.OuterXml;
			string content = string.Empty;
			string responseText = string.Empty;

			try
			{
				// The value returned by SaveRequestFile is kept and passed back, together with the
				// response, to SaveResponseFile.
				content = CommonUtilities.GetInstance().SaveRequestFile(x);

				// With the desktop option, the current session is ended and a new one begun under
				// AppName before the request, and the new ticket is stored on the singleton for
				// later calls; otherwise the stored ticketvalue is used and no session is opened
				// here.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);


					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, x.OuterXml);
				}
				else
				{
					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, x.OuterXml);

				}
			}
			catch (Exception ex)
			{
				// A failure in saving or sending is only logged; responseText then stays empty,
				// which the checks after the finally block turn into a false result with a
				// validation message.
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}
			finally
			{
				// Runs whether or not sending failed, but parses only when some response came
				// back. LoadXml throws on a response that is not well-formed XML, and that
				// exception is not caught here.
				if (responseText != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(responseText);
					XmlNodeList outputxmlnodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptAddRs");

					foreach (XmlNode outputnode in outputxmlnodelist)
					{
						string statuscode = string.Empty;
						try
						{
							// A missing statusSeverity attribute throws on null and is swallowed,
							// leaving the code empty, so that response node is not treated as an
							// error.
							statuscode = outputnode.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{



						}

						if (statuscode == "Error")
						{

							string code = string.Empty;
							try
							{
								code = outputnode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							// The status message is split on periods and each non-empty piece is
							// closed again with a period and a newline. For example "Bad ref. Try
							// again." gives "Bad ref.\n", " Try again.\n" and an empty last piece
							// that adds nothing. The requestID attribute, or an empty string when
							// it is absent, follows.
							string[] Messagesarray = outputnode.Attributes["statusMessage"].Value.ToString().Split('.');

							foreach (string Message in Messagesarray)
							{
								if (Message != "")
									statusMessage += Message + ".\n";

								if (Message == "")
									statusMessage += Message;
							}
							statusMessage += "The Error location is " + code;

						}
					}

					XmlNodeList nodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptAddRs/ItemReceiptRet");
					foreach (XmlNode Item in nodelist)
					{
						// When several receipts are returned, the singleton ends up holding the
						// TxnID of the last one.
						CommonUtilities.GetInstance().TxnId = Item["TxnID"].InnerText;
					}



					CommonUtilities.GetInstance().SaveResponseFile(responseText, content);
				}
			}

			// An empty response means nothing came back, for instance when sending threw, so the
			// message that ValidMessageofItemReceipt builds for this entry is added between line
			// breaks.
			if (responseText == string.Empty)
			{
				statusMessage += "\n ";

				statusMessage += CommonUtilities.GetInstance().ValidMessageofItemReceipt(this);
				statusMessage += "\n ";
				return false;
			}
			else if (responseText.Contains("statusSeverity=\"Error\""))
			{
				// Any Error severity anywhere in the raw text gives false; responses with only
				// other severities return true.
				return false;
			}
			return true;
		}
		/// <summary>
		/// Method to update ItemReceipt in Quickbooks.
		/// </summary>
		/// <param name="statusMessage">Status message.</param>
		/// <param name="requestText">Request text.</param>
		/// <returns>True/false.</returns>
		public bool UpdateItemReceiptInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
		{
			// Uses the same temporary-file round trip as ExportToQuickBooks; only the envelope and
			// the rewriting of the content differ.
			string appLocation = Application.StartupPath;
			char ch = Path.DirectorySeparatorChar;
			string xmlFile = appLocation + ch + DateTime.Now.Ticks + ".xml";
			try
			{
				if (xmlFile.Contains("Program Files (x86)"))
				{
					xmlFile = xmlFile.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					xmlFile = xmlFile.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{
			}
			try
			{
				ObjectXMLSerializer<ItemReceiptQBEntry>.Save(this, xmlFile);

			}
			catch
			{
				statusMessage += "\n ";

				statusMessage += "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
				return false;
			}

			XmlDocument XMLDocInpXML = new XmlDocument();
			XMLDocInpXML.Load(xmlFile);
			string Input_Xml_Content = XMLDocInpXML.DocumentElement.InnerXml;
			XMLDocInpXML = new XmlDocument();

			try
			{
				System.IO.File.Delete(xmlFile);
			}
			catch (Exception)
			{
			}

			XMLDocInpXML.AppendChild(XMLDocInpXML.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			XMLDocInpXML.AppendChild(XMLDocInpXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement XMLInpElemOuterMostXML = XMLDocInpXML.CreateElement("QBXML");
			XMLDocInpXML.AppendChild(XMLInpElemOuterMostXML);
			XmlElement XMLInpElemQBXMLMsgRq = XMLDocInpXML.CreateElement("QBXMLMsgsRq");
			XMLInpElemOuterMostXML.AppendChild(XMLInpElemQBXMLMsgRq);
			XMLInpElemQBXMLMsgRq.SetAttribute("onError", "stopOnError");
			// The request pair is ItemReceiptModRq and ItemReceiptMod instead of the add elements;
			// the rest of the envelope matches the add request.
			XmlElement XMLInpElemRootElemAction = XMLDocInpXML.CreateElement("ItemReceiptModRq");
			XMLInpElemQBXMLMsgRq.AppendChild(XMLInpElemRootElemAction);
			XmlElement XMLInpElemOuterMostQBXMLElement = XMLDocInpXML.CreateElement("ItemReceiptMod");
			XMLInpElemRootElemAction.AppendChild(XMLInpElemOuterMostQBXMLElement);



			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ExpenseLineREM>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemLineREM>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemGroupREM>", string.Empty);


			// Each Add line element is renamed to its Mod form and empty Add elements are dropped,
			// so the entry's lines go out as modify lines.
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd></ExpenseLineAdd>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd>", "<ItemLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemLineAdd>", "</ItemLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd></ItemLineAdd>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd>", "<ItemGroupLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemGroupLineAdd>", "</ItemGroupLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd></ItemGroupLineAdd>", string.Empty);

			// Runs after the renaming so it matches every line element, giving each one TxnLineID
			// -1 as its first child, the qbXML value for a line that does not exist yet. A receipt
			// with two item lines thus sends two ItemLineMod elements, each starting with that -1
			// line ID.
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineMod>", "<ItemLineMod><TxnLineID>-1</TxnLineID>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineMod>", "<ItemGroupLineMod><TxnLineID>-1</TxnLineID>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt1>", "<DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("</DataExt1>", "</DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt2>", "<DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("</DataExt2>", "</DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt />", string.Empty);

			XMLInpElemOuterMostQBXMLElement.InnerXml = Input_Xml_Content;
			// requestText is taken here, before LinkToTxnID is removed and before TxnID and
			// EditSequence are inserted, so it does not show those final edits.
			requestText = XMLDocInpXML.OuterXml;

			// The request holds a single ItemReceiptMod, so this removes at most the first
			// LinkToTxnID from the modify body.
			foreach (XmlElement item in XMLDocInpXML.SelectNodes("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod"))
			{
				if (item.SelectSingleNode("LinkToTxnID") != null)
				{
					XmlNode ele = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod/LinkToTxnID");
					ele.ParentNode.RemoveChild(ele);
					ele.RemoveAll();

				}
			}


			// TxnID, set from listID, is inserted before the first child and EditSequence directly
			// after it, so both lead the Mod body. On an empty body FirstChild is null and
			// InsertBefore appends instead.
			XmlNode parent = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").FirstChild;

			XmlElement child = XMLDocInpXML.CreateElement("TxnID");

			XmlNode txnID = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertBefore(child, parent);
			txnID.InnerText = listID;



			XmlElement eventSequence = XMLDocInpXML.CreateElement("EditSequence");
			XmlNode edit = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertAfter(eventSequence, child);
			edit.InnerText = editSequence;


			string content = string.Empty;
			string responseText = string.Empty;

			try
			{
				content = CommonUtilities.GetInstance().SaveRequestFile(XMLDocInpXML);
				// Same session handling as the add request: desktop mode restarts the session,
				// other modes reuse ticketvalue.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocInpXML.OuterXml);
				}
				else
				{
					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocInpXML.OuterXml);
				}
			}
			catch (Exception ex)
			{
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}
			finally
			{
				if (responseText != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(responseText);
					// Response handling matches the add path, except that it reads
					// ItemReceiptModRs nodes and their ItemReceiptRet children.
					XmlNodeList outputxmlnodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptModRs");

					foreach (XmlNode outputnode in outputxmlnodelist)
					{
						string statuscode = string.Empty;
						try
						{
							statuscode = outputnode.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}

						if (statuscode == "Error")
						{

							string code = string.Empty;
							try
							{
								code = outputnode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							string[] Messagesarray = outputnode.Attributes["statusMessage"].Value.ToString().Split('.');

							foreach (string Message in Messagesarray)
							{
								if (Message != "")
									statusMessage += Message + ".\n";

								if (Message == "")
									statusMessage += Message;
							}
							statusMessage += "The Error location is " + code;

						}
					}

					XmlNodeList nodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptModRs/ItemReceiptRet");
					foreach (XmlNode Item in nodelist)
					{
						CommonUtilities.GetInstance().TxnId = Item["TxnID"].InnerText;
					}


					CommonUtilities.GetInstance().SaveResponseFile(responseText, content);
				}
			}
			// Same outcome rules as the add request: empty response gives false with the
			// validation message, any Error severity gives false.
			if (responseText == string.Empty)
			{
				statusMessage += "\n ";

				statusMessage += CommonUtilities.GetInstance().ValidMessageofItemReceipt(this);
				statusMessage += "\n ";
				return false;
			}
			else if (responseText.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}


			return true;



		}

		/// <summary>
		/// Method to append ItemReceipt to Quickbooks.
		/// </summary>
		/// <param name="statusMessage">Status message.</param>
		/// <param name="requestText">Request text.</param>
		/// <returns>True/false.</returns>
		public bool AppendItemReceiptInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
		{
			// Serialization, temp-file cleanup and the envelope follow the other two methods; what
			// differs is that existing lines are listed before the new ones.
			string appLocation = Application.StartupPath;
			char ch = Path.DirectorySeparatorChar;
			string xmlFile = appLocation + ch + DateTime.Now.Ticks + ".xml";
			try
			{
				if (xmlFile.Contains("Program Files (x86)"))
				{
					xmlFile = xmlFile.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					xmlFile = xmlFile.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{
			}

			try
			{
				ObjectXMLSerializer<ItemReceiptQBEntry>.Save(this, xmlFile);

			}
			catch
			{
				statusMessage += "\n ";

				statusMessage += "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
				return false;
			}

			XmlDocument XMLDocInpXML = new XmlDocument();
			XMLDocInpXML.Load(xmlFile);
			string Input_Xml_Content = XMLDocInpXML.DocumentElement.InnerXml;
			XMLDocInpXML = new XmlDocument();

			try
			{
				System.IO.File.Delete(xmlFile);
			}
			catch (Exception)
			{
			}

			XMLDocInpXML.AppendChild(XMLDocInpXML.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			XMLDocInpXML.AppendChild(XMLDocInpXML.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement XMLInpElemOuterMostXML = XMLDocInpXML.CreateElement("QBXML");
			XMLDocInpXML.AppendChild(XMLInpElemOuterMostXML);
			XmlElement XMLInpElemQBXMLMsgRq = XMLDocInpXML.CreateElement("QBXMLMsgsRq");
			XMLInpElemOuterMostXML.AppendChild(XMLInpElemQBXMLMsgRq);
			XMLInpElemQBXMLMsgRq.SetAttribute("onError", "stopOnError");
			XmlElement XMLInpElemRootElemAction = XMLDocInpXML.CreateElement("ItemReceiptModRq");
			XMLInpElemQBXMLMsgRq.AppendChild(XMLInpElemRootElemAction);
			XmlElement XMLInpElemOuterMostQBXMLElement = XMLDocInpXML.CreateElement("ItemReceiptMod");
			XMLInpElemRootElemAction.AppendChild(XMLInpElemOuterMostQBXMLElement);


			int count = 0;
			foreach (string lineID in txnLineIDList)
			{
				if (lineID != null)
				{
					count = count + 1;
				}
			}

			List<string> groupIndexList = new List<string>();



			string[] srrayString = Input_Xml_Content.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
			string txnList = "";



			// Each ID in txnLineIDList becomes a line element holding only its TxnLineID; IDs
			// prefixed GroupTxnLineID_ give ItemGroupLineMod with the prefix stripped, all others
			// ItemLineMod. The body is empty at first, so for i = 0 ChildNodes[0] is null and
			// InsertAfter puts the node at the start; each later node goes after index i - 1,
			// keeping list order. For ["A", "GroupTxnLineID_B"] the body becomes ItemLineMod(A),
			// then ItemGroupLineMod(B). Each ID must be non-null.
			for (int i = 0; i < txnLineIDList.Count; i++)
			{

				if (!txnLineIDList[i].Contains("GroupTxnLineID_"))
				{
					txnList = txnList + "<TxnLineID>" + txnLineIDList[i] + "</TxnLineID></ItemLineMod><ItemLineMod>";
					XmlNode root = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod");
					XmlElement appendParentNode = XMLDocInpXML.CreateElement("ItemLineMod");
					XmlElement childElement = XMLDocInpXML.CreateElement("TxnLineID");
					childElement.InnerText = txnLineIDList[i];
					appendParentNode.AppendChild(childElement);
					XmlNode TxnLineID = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertAfter(appendParentNode, root.ChildNodes[i == 0 ? i : i - 1]);
				}
				else
				{

					var txnLineID = txnLineIDList[i].Replace("GroupTxnLineID_", string.Empty);
					groupIndexList.Add(txnLineIDList[i].Replace("GroupTxnLineID_", string.Empty));
					XmlNode root = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod");
					XmlElement appendParentNode = XMLDocInpXML.CreateElement("ItemGroupLineMod");
					XmlElement childElement = XMLDocInpXML.CreateElement("TxnLineID");
					childElement.InnerText = txnLineID;
					appendParentNode.AppendChild(childElement);
					XmlNode TxnLineID = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertAfter(appendParentNode, root.ChildNodes[i == 0 ? i : i - 1]);
				}

			}



			// lastNode is the ItemReceiptMod element itself; its LastChild, read further down, is
			// the last element in the body at that point.
			XmlNode lastNode = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod");
			XmlNode itemreceiptMod = XMLDocInpXML.CreateElement("ItemLineMod");

			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ExpenseLineREM>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemLineREM>", string.Empty);


			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupREM />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupREM>", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemGroupREM>", string.Empty);


			// Same Add-to-Mod renaming as in the update method, applied only to the lines from
			// this entry.
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd></ExpenseLineAdd>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd>", "<ItemLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemLineAdd>", "</ItemLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd></ItemLineAdd>", string.Empty);

			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd>", "<ItemGroupLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("</ItemGroupLineAdd>", "</ItemGroupLineMod>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupLineAdd></ItemGroupLineAdd>", string.Empty);

			// Expense lines get TxnLineID -1 right after their opening tag, while item and group
			// lines get it just before their ItemRef or ItemGroupRef, so a line serialized without
			// that reference carries no TxnLineID.
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ExpenseLineAdd />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt1>", "<DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("</DataExt1>", "</DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt2>", "<DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("</DataExt2>", "</DataExt>");
			Input_Xml_Content = Input_Xml_Content.Replace("<DataExt />", string.Empty);
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
			Input_Xml_Content = Input_Xml_Content.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");




			// Both tags are searched for; only when the group tag is found past position 0 and the
			// line tag comes after it is the content split at ItemGroupLineMod, otherwise at
			// ItemLineMod.
			int ItemReceptLineModIndex = Input_Xml_Content.IndexOf("<ItemReceiptLineMod>");
			int ItemReceptLineGroupModIndex = Input_Xml_Content.IndexOf("<ItemReceiptLineGroupMod>");
			string[] srrayStringNew;

			if (ItemReceptLineGroupModIndex > 0 && ItemReceptLineModIndex > ItemReceptLineGroupModIndex)
			{
				srrayStringNew = Input_Xml_Content.Split(new string[] { "<ItemGroupLineMod>" }, StringSplitOptions.None);
			}
			else
			{
				srrayStringNew = Input_Xml_Content.Split(new string[] { "<ItemLineMod>" }, StringSplitOptions.None);
			}

			// Split always returns at least one piece. The first piece, everything before the
			// first split tag, holds the receipt-level fields and goes to the very start of the
			// body, ahead of the existing-line elements; Replace then removes that text from the
			// content.
			if (srrayStringNew.Length > 0)
			{
				XmlDocumentFragment xmldoc = XMLDocInpXML.CreateDocumentFragment();
				xmldoc.InnerXml = srrayStringNew[0];
				XmlNode firstNode = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").FirstChild;
				XmlNode TxnLineID = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertBefore(xmldoc, firstNode);

				Input_Xml_Content = Input_Xml_Content.Replace(srrayStringNew[0], string.Empty);
			}

			// The remainder, the new lines, goes after the last element now in the body, giving
			// the order: header fields, existing lines, new lines. With an empty txnLineIDList
			// that last element is the header's last node.
			XmlDocumentFragment xmldoc1 = XMLDocInpXML.CreateDocumentFragment();

			xmldoc1.InnerXml = Input_Xml_Content;
			XmlNode TxnLineID1 = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertAfter(xmldoc1, lastNode.LastChild);


			foreach (XmlElement item in XMLDocInpXML.SelectNodes("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod"))
			{
				if (item.SelectSingleNode("LinkToTxnID") != null)
				{
					XmlNode ele = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod/LinkToTxnID");
					ele.ParentNode.RemoveChild(ele);
					ele.RemoveAll();

				}
			}
			// Taken after LinkToTxnID removal but before TxnID and EditSequence are inserted
			// below, so the returned text lacks those two elements.
			requestText = XMLDocInpXML.OuterXml;




			// TxnID and EditSequence are placed at the very front of the Mod body, ahead of the
			// header fragment inserted above.
			XmlNode parent = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").FirstChild;

			XmlElement child = XMLDocInpXML.CreateElement("TxnID");

			XmlNode txnID = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertBefore(child, parent);
			txnID.InnerText = listID;



			XmlElement eventSequence = XMLDocInpXML.CreateElement("EditSequence");
			XmlNode edit = XMLDocInpXML.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemReceiptModRq/ItemReceiptMod").InsertAfter(eventSequence, child);
			edit.InnerText = editSequence;



			string content = string.Empty;
			string responseText = string.Empty;

			try
			{
				content = CommonUtilities.GetInstance().SaveRequestFile(XMLDocInpXML);
				// Same session handling as the other two requests.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocInpXML.OuterXml);
				}
				else
				{
					responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocInpXML.OuterXml);
				}
			}
			catch (Exception ex)
			{
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}
			finally
			{
				if (responseText != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(responseText);
					// Response handling matches the update method, reading ItemReceiptModRs and
					// storing the last returned TxnID.
					XmlNodeList outputxmlnodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptModRs");

					foreach (XmlNode outputnode in outputxmlnodelist)
					{
						string statuscode = string.Empty;
						try
						{
							statuscode = outputnode.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}

						if (statuscode == "Error")
						{

							string code = string.Empty;
							try
							{
								code = outputnode.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							string[] Messagesarray = outputnode.Attributes["statusMessage"].Value.ToString().Split('.');

							foreach (string Message in Messagesarray)
							{
								if (Message != "")
									statusMessage += Message + ".\n";

								if (Message == "")
									statusMessage += Message;
							}
							statusMessage += "The Error location is " + code;

						}
					}

					XmlNodeList nodelist = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemReceiptModRs/ItemReceiptRet");
					foreach (XmlNode Item in nodelist)
					{
						CommonUtilities.GetInstance().TxnId = Item["TxnID"].InnerText;
					}


					CommonUtilities.GetInstance().SaveResponseFile(responseText, content);
				}
			}
			// Same outcome rules as the other requests: no response gives false with the
			// validation message, any Error severity gives false.
			if (responseText == string.Empty)
			{
				statusMessage += "\n ";

				statusMessage += CommonUtilities.GetInstance().ValidMessageofItemReceipt(this);
				statusMessage += "\n ";
				return false;
			}
			else if (responseText.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}


			return true;



		}

		#endregion
	}
	#endregion

	#region ITEM RECEIPT QB ENTRY COLLECTION
	/// <summary>
	/// Represents a collection of items.
	/// </summary>
	public class ItemReceiptQBEntryCollection : Collection<ItemReceiptQBEntry>
	{

		/// <summary>
		/// Method to find ItemRecipt.
		/// </summary>
		/// <param name="refNumber">Reference number.</param>
		/// <returns>Item receipt.</returns>
		public ItemReceiptQBEntry FindItemReceiptEntry(string refNumber)
		{
			// Linear scan that returns the first entry whose RefNumber equals refNumber by ordinal
			// string comparison, or null when none does; a null refNumber matches an entry whose
			// RefNumber is also null.
			foreach (ItemReceiptQBEntry itemReceipt in this)
			{
				if (itemReceipt.RefNumber == refNumber)
				{
					return itemReceipt;
				}
			}
			return null;
		}
	}
	#endregion
}
