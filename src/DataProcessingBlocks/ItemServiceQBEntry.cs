/*
 * Serializes one service item's fields to XML, wraps them in a QBXML ItemServiceAddRq or
 * ItemServiceModRq message, sends it through the shared QBRequestProcessor held by
 * CommonUtilities, and turns the response into a success flag plus appended status text. Both
 * export methods follow the same path: write this object to a temporary file, reload it to get the
 * root's inner XML, delete the file, build the message, save the request, send, then parse errors
 * and record the returned ListID in CommonUtilities.TxnId. They rely on CommonUtilities for the
 * qbXML version, the session tickets and the request and response files, and on
 * TransactionImporter.rdbdesktopbutton to choose how the session ticket is obtained.
 */
using Interop.QBXMLRP2Lib;
using Intuit.Ipp.Data;
using QuickBookEntities;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TransactionImporter;

namespace DataProcessingBlocks
{
	/// <summary>
	/// Serialization shape for an item sent to QuickBooks; the root element named here is stripped
	/// again before sending, so only the child elements become the request body.
	/// </summary>
	[XmlRoot("ItemServiceQBEntry", Namespace = "", IsNullable = false)]
	public class ItemServiceQBEntry
	{
		private string m_Name;

		private BarCode m_BarCode;

		/// <summary>
		/// Kept as a string, so the text is written into the request exactly as given rather than
		/// as a parsed boolean.
		/// </summary>
		private string m_IsActive;

		private ParentRef m_ParentRef;

		private UnitOfMeasureSetRef m_UnitOfMeasureSetRef;

		private string m_IsTaxIncluded;

		private SalesTaxCodeRef m_SalesTaxCodeRef;

		private ClassRef m_ClassRef;

		/// <summary>
		/// Created empty so the property is not null at first; an empty collection still serializes
		/// as an empty SalesOrPurchaseREM element, which the export methods strip out.
		/// </summary>
		private Collection<SalesOrPurchase> m_SalesOrPurchase = new Collection<SalesOrPurchase>();

		private Collection<SalesAndPurchase> m_SalesAndPurchase = new Collection<SalesAndPurchase>();

		public string Name
		{
			get
			{
				return this.m_Name;
			}
			set
			{
				this.m_Name = value;
			}
		}

		public BarCode BarCode
		{
			get
			{
				return this.m_BarCode;
			}
			set
			{
				this.m_BarCode = value;
			}
		}

		public string IsActive
		{
			get
			{
				return this.m_IsActive;
			}
			set
			{
				this.m_IsActive = value;
			}
		}

		public ClassRef ClassRef
		{
			get
			{
				return this.m_ClassRef;
			}
			set
			{
				this.m_ClassRef = value;
			}
		}

		public ParentRef ParentRef
		{
			get
			{
				return this.m_ParentRef;
			}
			set
			{
				this.m_ParentRef = value;
			}
		}

		public UnitOfMeasureSetRef UnitOfMeasureSetRef
		{
			get
			{
				return this.m_UnitOfMeasureSetRef;
			}
			set
			{
				this.m_UnitOfMeasureSetRef = value;
			}
		}

		public string IsTaxIncluded
		{
			get
			{
				return this.m_IsTaxIncluded;
			}
			set
			{
				this.m_IsTaxIncluded = value;
			}
		}

		public SalesTaxCodeRef SalesTaxCodeRef
		{
			get
			{
				return this.m_SalesTaxCodeRef;
			}
			set
			{
				this.m_SalesTaxCodeRef = value;
			}
		}

		/// <summary>
		/// The REM wrapper name marks the array element that the export methods delete, leaving
		/// each item as a direct child of the add or mod element.
		/// </summary>
		[XmlArray("SalesOrPurchaseREM")]
		public Collection<SalesOrPurchase> SalesOrPurchase
		{
			get
			{
				return this.m_SalesOrPurchase;
			}
			set
			{
				this.m_SalesOrPurchase = value;
			}
		}

		[XmlArray("SalesAndPurchaseREM")]
		public Collection<SalesAndPurchase> SalesAndPurchase
		{
			get
			{
				return this.m_SalesAndPurchase;
			}
			set
			{
				this.m_SalesAndPurchase = value;
			}
		}

		public ItemServiceQBEntry()
		{
		}

		/// <summary>
		/// Sends this item as an ItemServiceAdd request. Returns false when serialization fails,
		/// when no response arrives (also appending the ValidMessageofItemService text), or when
		/// the response contains statusSeverity="Error"; otherwise true, so a warning response
		/// counts as success. statusMessage is only appended to, never cleared.
		/// </summary>
		public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
			string startupPath = Application.StartupPath;
			char directorySeparatorChar = Path.DirectorySeparatorChar;
			// Temporary file name built from the startup folder and the current tick count, as
			// <startup>\<ticks>.xml, so separate calls get separate files.
			string str = string.Concat(startupPath, directorySeparatorChar.ToString(), DateTime.Now.Ticks.ToString(), ".xml");
			try
			{
				// The longer "Program Files (x86)" is tested first because replacing plain
				// "Program Files" inside it would leave "ProgramData (x86)"; either way the file
				// is placed under ProgramData instead of the install folder.
				if (str.Contains("Program Files (x86)"))
				{
					str = str.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					str = str.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{
			}
			try
			{
				// Any serialization failure is reported as invalid mapping data, and the method
				// returns before anything is sent.
				ObjectXMLSerializer<ItemServiceQBEntry>.Save(this, str);
			}
			catch
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				bool flag = false;
				return flag;
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(str);
			// Only the root's inner XML is kept, dropping the ItemServiceQBEntry wrapper so the
			// fields can sit directly inside ItemServiceAdd.
			string innerXml = xmlDocument.DocumentElement.InnerXml;
			xmlDocument = new XmlDocument();
			try
			{
				// The temporary file is only needed for the serialize-and-reload round trip; a
				// failed delete is ignored and does not stop the export.
				File.Delete(str);
			}
			catch (Exception)
			{
			}
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			// The qbxml processing instruction carries the version string held by
			// CommonUtilities.SuportedVersion.
			xmlDocument.AppendChild(xmlDocument.CreateProcessingInstruction("qbxml", string.Concat("version=\"", CommonUtilities.GetInstance().SuportedVersion, "\"")));
			XmlElement xmlElement = xmlDocument.CreateElement("QBXML");
			xmlDocument.AppendChild(xmlElement);
			XmlElement xmlElement1 = xmlDocument.CreateElement("QBXMLMsgsRq");
			xmlElement.AppendChild(xmlElement1);
			// stopOnError asks QuickBooks to stop processing the message at the first failed
			// request.
			xmlElement1.SetAttribute("onError", "stopOnError");
			XmlElement xmlElement2 = xmlDocument.CreateElement("ItemServiceAddRq");
			xmlElement1.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement("ItemServiceAdd");
			xmlElement2.AppendChild(xmlElement3);
			// Removes the REM wrappers in both forms:
			// <SalesOrPurchaseREM><SalesOrPurchase>…</SalesOrPurchase></SalesOrPurchaseREM>
			// becomes <SalesOrPurchase>…</SalesOrPurchase>, and an empty collection's
			// <SalesOrPurchaseREM /> disappears entirely.
			innerXml = innerXml.Replace("<SalesOrPurchaseREM />", string.Empty);
			innerXml = innerXml.Replace("<SalesOrPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("</SalesOrPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("<SalesAndPurchaseREM />", string.Empty);
			innerXml = innerXml.Replace("<SalesAndPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("</SalesAndPurchaseREM>", string.Empty);
			xmlElement3.InnerXml = innerXml;
			string empty = string.Empty;
			requestText = xmlDocument.OuterXml;
			string str1 = string.Empty;
			string empty1 = string.Empty;
			bool flag1;
			try
			{
				// The value returned by SaveRequestFile is kept so that the matching response can
				// later be saved with it through SaveResponseFile.
				str1 = CommonUtilities.GetInstance().SaveRequestFile(xmlDocument);
				// When rdbdesktopbutton is set, the current session is ended and a new one begun
				// under AppName with qbFileOpenDoNotCare, and the new ticket replaces
				// QBSessionTicket before sending; otherwise the stored ticketvalue is used as is.
				if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
				{
					empty1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmlDocument.OuterXml);
				}
				else
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					empty1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDocument.OuterXml);
				}
			}
			catch (Exception exception1)
			{
				// Send failures are logged and swallowed; the response stays empty, which the
				// result check below turns into false.
				Exception exception2 = exception1;
				CommonUtilities.WriteErrorLog(exception2.Message);
				CommonUtilities.WriteErrorLog(exception2.StackTrace);
			}
			finally
			{
				// Handled in finally so any response text received is parsed and saved whether or
				// not the sending block threw.
				if (empty1 != string.Empty)
				{
					XmlDocument xmlDocument1 = new XmlDocument();
					xmlDocument1.LoadXml(empty1);
					foreach (XmlNode xmlNodes in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs"))
					{
						string innerText = string.Empty;
						try
						{
							// A missing statusSeverity attribute leaves the severity empty, so
							// that response node is not treated as an error.
							innerText = xmlNodes.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{
						}
						if (innerText == "Error")
						{
							string str2 = string.Empty;
							try
							{
								str2 = xmlNodes.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							// The QuickBooks message is split on periods and each non-empty piece
							// gets its period back plus a newline: "Name is missing. Check data."
							// yields "Name is missing.\n Check data.\n", then the request ID is
							// appended as the error location. Empty pieces add nothing.
							string[] strArrays = xmlNodes.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
							for (int i = 0; i < strArrays.Length; i++)
							{
								string str3 = strArrays[i];
								if (str3 != "")
								{
									statusMessage = statusMessage + str3 + ".\n";
								}
								if (str3 == "")
								{
									statusMessage = statusMessage + str3;
								}
							}
							statusMessage = string.Concat(statusMessage, "The Error location is ", str2);
						}
					}
					foreach (XmlNode xmlNodes1 in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceAddRs/ItemServiceRet"))
					{
						// The ListID of the created item is stored in CommonUtilities.TxnId; with
						// several ItemServiceRet nodes the last one wins.
						CommonUtilities.GetInstance().TxnId = xmlNodes1["ListID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(empty1, str1);
				}
			}
			// Success requires a non-empty response with no statusSeverity="Error" text anywhere
			// in it.
			if (empty1 == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemService(this);
				statusMessage = statusMessage + "\n ";
				flag1 = false;
			}
			else if (!empty1.Contains("statusSeverity=\"Error\""))
			{
				flag1 = true;
			}
			else
			{
				flag1 = false;
			}
			return flag1;
		}

		/// <summary>
		/// Sends this item as an ItemServiceMod request for the existing item identified by listID,
		/// with editSequence as its current edit sequence. The temporary file, session and result
		/// handling match ExportToQuickBooks; only the Mod element names and the inserted ListID
		/// and EditSequence differ.
		/// </summary>
		public bool UpdateItemServiceInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
		{
			string startupPath = Application.StartupPath;
			char directorySeparatorChar = Path.DirectorySeparatorChar;
			string str = string.Concat(startupPath, directorySeparatorChar.ToString(), DateTime.Now.Ticks.ToString(), ".xml");
			try
			{
				if (str.Contains("Program Files (x86)"))
				{
					str = str.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					str = str.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{
			}
			try
			{
				ObjectXMLSerializer<ItemServiceQBEntry>.Save(this, str);
			}
			catch
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				bool flag = false;
				return flag;
			}
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.Load(str);
			string innerXml = xmlDocument.DocumentElement.InnerXml;
			xmlDocument = new XmlDocument();
			try
			{
				File.Delete(str);
			}
			catch (Exception)
			{
			}
			xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			xmlDocument.AppendChild(xmlDocument.CreateProcessingInstruction("qbxml", string.Concat("version=\"", CommonUtilities.GetInstance().SuportedVersion, "\"")));
			XmlElement xmlElement = xmlDocument.CreateElement("QBXML");
			xmlDocument.AppendChild(xmlElement);
			XmlElement xmlElement1 = xmlDocument.CreateElement("QBXMLMsgsRq");
			xmlElement.AppendChild(xmlElement1);
			xmlElement1.SetAttribute("onError", "stopOnError");
			XmlElement xmlElement2 = xmlDocument.CreateElement("ItemServiceModRq");
			xmlElement1.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement("ItemServiceMod");
			xmlElement2.AppendChild(xmlElement3);
			innerXml = innerXml.Replace("<SalesOrPurchaseREM />", string.Empty);
			innerXml = innerXml.Replace("<SalesOrPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("</SalesOrPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("<SalesAndPurchaseREM />", string.Empty);
			innerXml = innerXml.Replace("<SalesAndPurchaseREM>", string.Empty);
			innerXml = innerXml.Replace("</SalesAndPurchaseREM>", string.Empty);
			// After the REM wrappers are gone, item elements are renamed to their Mod forms, so
			// <SalesOrPurchase>…</SalesOrPurchase> becomes
			// <SalesOrPurchaseMod>…</SalesOrPurchaseMod>.
			innerXml = innerXml.Replace("<SalesAndPurchase>", "<SalesAndPurchaseMod>");
			innerXml = innerXml.Replace("</SalesAndPurchase>", "</SalesAndPurchaseMod>");
			innerXml = innerXml.Replace("<SalesAndPurchase></SalesAndPurchase>", string.Empty);
			innerXml = innerXml.Replace("<SalesOrPurchase>", "<SalesOrPurchaseMod>");
			innerXml = innerXml.Replace("</SalesOrPurchase>", "</SalesOrPurchaseMod>");
			innerXml = innerXml.Replace("<SalesOrPurchase></SalesOrPurchase>", string.Empty);
			xmlElement3.InnerXml = innerXml;
			string empty = string.Empty;
			requestText = xmlDocument.OuterXml;
			// ListID goes before the first serialized field and EditSequence right after it,
			// giving ListID, EditSequence, then the item fields; with no fields FirstChild is null
			// and InsertBefore appends ListID as the only child.
			XmlNode item = xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemServiceModRq/ItemServiceMod").FirstChild;
			XmlElement xmlElement4 = xmlDocument.CreateElement("ListID");
			xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemServiceModRq/ItemServiceMod").InsertBefore(xmlElement4, item).InnerText = listID;
			XmlElement xmlElement5 = xmlDocument.CreateElement("EditSequence");
			xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemServiceModRq/ItemServiceMod").InsertAfter(xmlElement5, xmlElement4).InnerText = editSequence;
			string str1 = string.Empty;
			string empty1 = string.Empty;
			bool flag1;
			try
			{
				str1 = CommonUtilities.GetInstance().SaveRequestFile(xmlDocument);
				if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
				{
					empty1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmlDocument.OuterXml);
				}
				else
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					empty1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDocument.OuterXml);
				}
			}
			catch (Exception exception1)
			{
				Exception exception2 = exception1;
				CommonUtilities.WriteErrorLog(exception2.Message);
				CommonUtilities.WriteErrorLog(exception2.StackTrace);
			}
			finally
			{
				// Parsed like the add response but reading ItemServiceModRs nodes; the ListID of
				// the modified item again lands in TxnId.
				if (empty1 != string.Empty)
				{
					XmlDocument xmlDocument1 = new XmlDocument();
					xmlDocument1.LoadXml(empty1);
					foreach (XmlNode xmlNodes in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceModRs"))
					{
						string innerText = string.Empty;
						try
						{
							innerText = xmlNodes.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{
						}
						if (innerText == "Error")
						{
							string str2 = string.Empty;
							try
							{
								str2 = xmlNodes.Attributes["requestID"].Value.ToString();
							}
							catch
							{
							}
							string[] strArrays = xmlNodes.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
							for (int i = 0; i < strArrays.Length; i++)
							{
								string str3 = strArrays[i];
								if (str3 != "")
								{
									statusMessage = statusMessage + str3 + ".\n";
								}
								if (str3 == "")
								{
									statusMessage = statusMessage + str3;
								}
							}
							statusMessage = string.Concat(statusMessage, "The Error location is ", str2);
						}
					}
					foreach (XmlNode xmlNodes1 in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemServiceModRs/ItemServiceRet"))
					{
						CommonUtilities.GetInstance().TxnId = xmlNodes1["ListID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(empty1, str1);
				}
			}
			// Same outcome rules as the add method: no response, or any statusSeverity="Error",
			// gives false.
			if (empty1 == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemService(this);
				statusMessage = statusMessage + "\n ";
				flag1 = false;
			}
			else if (!empty1.Contains("statusSeverity=\"Error\""))
			{
				flag1 = true;
			}
			else
			{
				flag1 = false;
			}
			return flag1;
		}
	}
}
