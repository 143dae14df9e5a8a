/*
 * Serializes a subtotal item's name, active flag and description to XML and sends it to QuickBooks
 * as an ItemSubtotalAddRq or ItemSubtotalModRq message through the shared request processor in
 * CommonUtilities. Each method writes the object to a temporary file under ProgramData, reloads it
 * to take the root's inner XML, deletes the file, wraps that XML in a QBXML envelope, saves the
 * request, sends it, then appends any error text to statusMessage and records the returned ListID
 * in CommonUtilities.TxnId. TransactionImporter.rdbdesktopbutton decides whether a fresh session
 * is begun before sending.
 */
using Interop.QBXMLRP2Lib;
using Intuit.Ipp.Data;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TransactionImporter;

namespace DataProcessingBlocks
{
	/// <summary>
	/// Serialization shape whose root element is discarded before sending; only the Name, IsActive
	/// and ItemDesc elements become the request body.
	/// </summary>
	[XmlRoot("ItemSubtotalQBEntry", Namespace = "", IsNullable = false)]
	public class ItemSubtotalQBEntry
	{
		private string m_Name;

		private string m_IsActive;

		private string m_ItemDesc;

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

		public string ItemDesc
		{
			get
			{
				return this.m_ItemDesc;
			}
			set
			{
				this.m_ItemDesc = value;
			}
		}

		public ItemSubtotalQBEntry()
		{
		}

		/// <summary>
		/// Adds this subtotal item in QuickBooks. Returns false when serialization fails, when no
		/// response arrives, or when the response holds statusSeverity="Error"; any other response,
		/// including a warning, returns true. Messages are appended to statusMessage.
		/// </summary>
		public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
			string startupPath = Application.StartupPath;
			char directorySeparatorChar = Path.DirectorySeparatorChar;
			// Tick-based file name in the startup folder; "Program Files (x86)" is checked before
			// "Program Files" so the x86 folder maps to ProgramData whole rather than to
			// "ProgramData (x86)".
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
				// On serialization failure nothing is sent and an invalid-mapping message is
				// appended.
				ObjectXMLSerializer<ItemSubtotalQBEntry>.Save(this, str);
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
			// Keeps just the child elements, dropping the ItemSubtotalQBEntry wrapper.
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
			XmlElement xmlElement2 = xmlDocument.CreateElement("ItemSubtotalAddRq");
			xmlElement1.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement("ItemSubtotalAdd");
			xmlElement2.AppendChild(xmlElement3);
			// No wrapper removal is needed because this class has no array properties; the fields
			// go straight inside ItemSubtotalAdd.
			xmlElement3.InnerXml = innerXml;
			string empty = string.Empty;
			requestText = xmlDocument.OuterXml;
			string str1 = string.Empty;
			string empty1 = string.Empty;
			bool flag1;
			try
			{
				// The saved request reference is reused when the response is written out.
				str1 = CommonUtilities.GetInstance().SaveRequestFile(xmlDocument);
				// With rdbdesktopbutton set, the old session is ended and a new one begun under
				// AppName before sending; otherwise the stored ticketvalue is used.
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
				// Errors are logged and swallowed, leaving the response empty so the method
				// returns false.
				Exception exception2 = exception1;
				CommonUtilities.WriteErrorLog(exception2.Message);
				CommonUtilities.WriteErrorLog(exception2.StackTrace);
			}
			finally
			{
				if (empty1 != string.Empty)
				{
					XmlDocument xmlDocument1 = new XmlDocument();
					xmlDocument1.LoadXml(empty1);
					foreach (XmlNode xmlNodes in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemSubtotalAddRs"))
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
							// Each period-separated part of the QuickBooks message becomes its own
							// line: "Bad name. Retry." gives "Bad name.\n Retry.\n", followed by
							// the request ID as the error location.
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
					foreach (XmlNode xmlNodes1 in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemSubtotalAddRs/ItemSubtotalRet"))
					{
						// TxnId ends up holding the ListID from the last ItemSubtotalRet node.
						CommonUtilities.GetInstance().TxnId = xmlNodes1["ListID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(empty1, str1);
				}
			}
			// An empty response adds the ValidMessageofItemSubtotal text for this item between
			// newlines.
			if (empty1 == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemSubtotal(this);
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
		/// Modifies the existing subtotal item given by listID, with editSequence as its current
		/// edit sequence; the flow and return rules match ExportToQuickBooks apart from the Mod
		/// element names and the inserted identifiers.
		/// </summary>
		public bool UpdateItemSubtotalInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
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
				ObjectXMLSerializer<ItemSubtotalQBEntry>.Save(this, str);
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
			XmlElement xmlElement2 = xmlDocument.CreateElement("ItemSubtotalModRq");
			xmlElement1.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement("ItemSubtotalMod");
			xmlElement2.AppendChild(xmlElement3);
			xmlElement3.InnerXml = innerXml;
			string empty = string.Empty;
			requestText = xmlDocument.OuterXml;
			// ListID is inserted before the first field and EditSequence right after it; if there
			// are no fields, InsertBefore with a null reference appends ListID at the end.
			XmlNode item = xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemSubtotalModRq/ItemSubtotalMod").FirstChild;
			XmlElement xmlElement4 = xmlDocument.CreateElement("ListID");
			xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemSubtotalModRq/ItemSubtotalMod").InsertBefore(xmlElement4, item).InnerText = listID;
			XmlElement xmlElement5 = xmlDocument.CreateElement("EditSequence");
			xmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemSubtotalModRq/ItemSubtotalMod").InsertAfter(xmlElement5, xmlElement4).InnerText = editSequence;
			string str1 = string.Empty;
			string empty1 = string.Empty;
			bool flag1;
			try
			{
				// Sending, session handling and logging follow the add method.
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
				if (empty1 != string.Empty)
				{
					XmlDocument xmlDocument1 = new XmlDocument();
					xmlDocument1.LoadXml(empty1);
					// Parses ItemSubtotalModRs nodes the same way; a missing statusSeverity or
					// requestID attribute falls back to empty text.
					foreach (XmlNode xmlNodes in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemSubtotalModRs"))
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
					foreach (XmlNode xmlNodes1 in xmlDocument1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemSubtotalModRs/ItemSubtotalRet"))
					{
						CommonUtilities.GetInstance().TxnId = xmlNodes1["ListID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(empty1, str1);
				}
			}
			// False when there is no response or it contains statusSeverity="Error"; true
			// otherwise.
			if (empty1 == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemSubtotal(this);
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
