/*
 * Turns one inventory adjustment, filled in by the caller, into qbXML requests and sends them
 * through the QuickBooks request processor held by the shared CommonUtilities instance. Each send
 * method serializes the whole object with ObjectXMLSerializer to a temporary file and reads the
 * body back as a string. It then renames tags and strips wrapper elements by string replacement,
 * and wraps the result in a QBXML envelope. ExportToQuickBooks sends an add,
 * UpdateInventoryAdjustmentInQuickBooks reorders the lines and sends a modify, and
 * AppendInventoryAdjustmentInQuickBooks keeps the existing lines by TxnLineID and adds the mapped
 * lines as new ones. CheckAndGetRefNoExistsInQuickBooks queries by reference number, and the two
 * modify methods need a TxnID and EditSequence from the caller. The send methods append to the
 * caller's statusMessage, save request and response files, and write any returned TxnID into
 * CommonUtilities.
 */
#region "Imports Directves"
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;
#endregion

namespace DataProcessingBlocks
{
	/// <summary>
	/// The root element named here never reaches QuickBooks: each send method keeps only the root's
	/// inner XML and places it inside its own request element.
	/// </summary>
	[XmlRoot("InventoryAdjustmentEntry", Namespace = "", IsNullable = false)]
	public class InventoryAdjustmentEntry
	{
		#region Private Members
		/// <summary>
		///Represents to AccountRef member .
		/// </summary>
		private QuickBookEntities.AccountRef m_Accountref;

		/// <summary>
		///Represents to TxnDate member .
		/// </summary>
		private string m_TxnDate;

		/// <summary>
		///Represents to RefNumber member .
		/// </summary>
		private string m_RefNumber;

		/// <summary>
		///Represents to SerialNumber member .
		/// </summary>
		private string m_SerialNumber;

		/// <summary>
		///Represents to LotNumber member .
		/// </summary>
		private string m_LotNumber;

		/// <summary>
		///Represents to InventorySiteRef member .
		/// </summary>
		private QuickBookEntities.InventorySiteRef m_InventorySiteRef;

		/// <summary>
		///Represents to InventorySiteLocationRef member .
		/// </summary>
		private QuickBookEntities.InventorySiteLocationRef m_InventorySiteLocationRef;

		/// <summary>
		///Represents to CustomerRef member .
		/// </summary>
		private QuickBookEntities.CustomerRef m_CustomerRef;

		/// <summary>
		///Represents to ClassRef member .
		/// </summary>
		private QuickBookEntities.ClassRef m_ClassRef;

		/// <summary>
		///Represents to Memo member .
		/// </summary>
		private string m_Memo;

		/// <summary>
		///Represents to InventoryAdjustmentLine member .
		/// </summary>
		private Collection<InventoryAdjustmentLineAdd> m_InventoryAdjustmentLine = new Collection<InventoryAdjustmentLineAdd>();
		#endregion

		#region Constructors
		/// <summary>
		/// initializes new instance of InventoryAdjustmentEntry
		/// </summary>
		public InventoryAdjustmentEntry()
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Properties are serialized in the order they are declared here, and that order becomes
		/// the order of the child elements in the request, so moving a property changes the request
		/// layout.
		/// </summary>
		[XmlElement("AccountRef")]
		/// <summary>
		/// Represents to AccountRef property.
		/// </summary>
		public QuickBookEntities.AccountRef AccountRef
		{
			get
			{
				return m_Accountref;
			}
			set
			{
				m_Accountref = value;
			}

		}
		[XmlElement("TxnDate", DataType = "string")]
		/// <summary>
		/// Represents to TxnDate property.
		/// </summary>
		public string TxnDate
		{
			// Returns null when the stored text is null or cannot be parsed, so the serializer
			// leaves TxnDate out of the request. Convert.ToDateTime turns null into
			// DateTime.MinValue, which the first check catches, and unparseable text throws into
			// the catch. A parseable value is returned as the original text, not reformatted.
			get
			{
				try
				{
					if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
						return null;
					else
						return System.Convert.ToString(m_TxnDate);
				}
				catch 
				{
					return null;
				}

			}
			set
			{
				// Stored without any check; parsing only happens when the getter runs during
				// serialization.
				m_TxnDate = value;
			}

		}
		[XmlElement("RefNumber")]
		/// <summary>
		/// Represents to RefNumber property.
		/// </summary>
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
		[XmlElement("SerialNumber")]
		/// <summary>
		/// Represents to SerialNumber property.
		/// </summary>
		public string SerialNumber
		{
			get
			{
				return m_SerialNumber;
			}
			set
			{
				m_SerialNumber = value;
			}

		}
		[XmlElement("LotNumber")]
		/// <summary>
		/// Represents to LotNumber property.
		/// </summary>
		public string LotNumber
		{
			get
			{
				return m_LotNumber;
			}
			set
			{
				m_LotNumber = value;
			}

		}
		[XmlElement("InventorySiteRef")]
		/// <summary>
		/// Represents to InventorySiteRef property.
		/// </summary>
		public QuickBookEntities.InventorySiteRef InventorySiteRef
		{
			get
			{
				return m_InventorySiteRef;
			}
			set
			{
				m_InventorySiteRef = value;
			}

		}
		[XmlElement("InventorySiteLocationRef")]
		/// <summary>
		/// Represents to InventorySiteLocationRef property.
		/// </summary>
		public QuickBookEntities.InventorySiteLocationRef InventorySiteLocationRef
		{
			get
			{
				return m_InventorySiteLocationRef;
			}
			set
			{
				m_InventorySiteLocationRef = value;
			}

		}
		[XmlElement("CustomerRef")]
		/// <summary>
		/// Represents to CustomerRef property.
		/// </summary>
		public QuickBookEntities.CustomerRef CustomerRef
		{
			get
			{
				return m_CustomerRef;
			}
			set
			{
				m_CustomerRef = value;
			}

		}
		[XmlElement("ClassRef")]
		/// <summary>
		/// Represents to ClassRef property.
		/// </summary>
		public QuickBookEntities.ClassRef ClassRef
		{
			get
			{
				return m_ClassRef;
			}
			set
			{
				m_ClassRef = value;
			}

		}
		[XmlElement("Memo")]
		/// <summary>
		/// Represents to Memo property.
		/// </summary>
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
		/// The send methods remove this wrapper name by string replacement, which leaves each line
		/// element directly under the add or modify element. Renaming the wrapper here without
		/// changing those replacements would leave it in the request.
		/// </summary>
		[XmlArray("InventoryAdjustmentLineREM")]
		/// <summary>
		/// Represents to InventoryAdjustmentLine property.
		/// </summary>
		public Collection<InventoryAdjustmentLineAdd> InventoryAdjustmentLineAdd
		{
			// Returns the live collection, so lines added by callers change this entry directly;
			// UpdateInventoryAdjustmentInQuickBooks replaces it through the setter with a
			// reordered collection.
			get
			{
				return m_InventoryAdjustmentLine;
			}
			set
			{
				m_InventoryAdjustmentLine = value;
			}

		}

		#endregion
		#region Public Methods

		/// <summary>
		/// Exports the InventoryAdjustment from DataTable to QuickBooks
		/// </summary>
		/// <param name="statusMessage">Returns error message, if any, </param>
		/// <param name="requestText">Returns request text file</param>

		public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
			#region Local Fields
			string startupPath = Application.StartupPath;
			string filepath = null;
			XmlDocument doc = null;
			string strData;

			XmlElement qbXML = null;
			XmlElement qbXMLMsgsRq = null;
			XmlElement invAdjustAddRq = null;
			XmlElement invAdjustAdd = null;
			#endregion
			// The tick count gives each call its own temporary file name; the file lives only
			// until the serialized text has been read back.
			filepath = startupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
			try
			{
				// When the program runs from under Program Files, the path is moved to the same
				// relative place under ProgramData. The x86 form is tested first because replacing
				// plain "Program Files" inside it would leave " (x86)" in the path.
				if (filepath.Contains("Program Files (x86)"))
				{
					filepath = filepath.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					filepath = filepath.Replace("Program Files", "ProgramData");
				}
			}
			catch (Exception ex)
			{

			}

			try
			{
				// If the serializer cannot write a mapped value, the call ends here with a mapping
				// message and false, before anything is sent.
				ObjectXMLSerializer<InventoryAdjustmentEntry>.Save(this, filepath);
			}
			catch
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				return false;
			}
			doc = new XmlDocument();
			doc.Load(filepath);
			// Only the inner XML is kept. This drops the InventoryAdjustmentEntry root and leaves
			// the property elements as a string for editing.
			strData = doc.DocumentElement.InnerXml;
			doc = new XmlDocument();
			// The temporary file is deleted right after loading, and doc is reused to build the
			// request envelope.
			File.Delete(filepath);
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			// The qbXML version comes from CommonUtilities, so every request built in this class
			// declares the same version.
			doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			qbXML = doc.CreateElement("QBXML");
			doc.AppendChild(qbXML);
			qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			// stopOnError makes QuickBooks stop processing the message set at the first failing
			// request.
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			invAdjustAddRq = doc.CreateElement("InventoryAdjustmentAddRq");
			qbXMLMsgsRq.AppendChild(invAdjustAddRq);

			invAdjustAdd = doc.CreateElement("InventoryAdjustmentAdd");
			invAdjustAddRq.AppendChild(invAdjustAdd);

			// Removing the wrapper tags lifts the line elements so they sit directly under
			// InventoryAdjustmentAdd; the self-closing form covers an entry with no lines.
			strData = strData.Replace("<InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentLineREM />", string.Empty);

			// Empty TxnLineID elements are removed, so the add request carries a line ID only
			// where a value was set.
			strData = strData.Replace("<TxnLineID />", "");

			// Assigning InnerXml parses the edited string; text that is not well formed throws
			// here, and the exception leaves the method.
			invAdjustAdd.InnerXml = strData;
			string refnumber = string.Empty;
			// There is a single InventoryAdjustmentAdd, so this loop reads at most one RefNumber.
			foreach (XmlNode childnode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentAddRq/InventoryAdjustmentAdd"))
			{
				if (childnode.SelectSingleNode("RefNumber") != null)
				{
					refnumber = childnode.SelectSingleNode("RefNumber").InnerText.ToString();
				}
			}

			if (refnumber != string.Empty)
			{
				// The requestID comes back in the response and names the source row. For RefNumber
				// R7 and rowcount 12 it reads "RefNumber :R7Row Number (By RefNumber) : 12".
				invAdjustAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + "Row Number (By RefNumber) : " + rowcount.ToString());
			}
			else
			{
				invAdjustAddRq.SetAttribute("requestID", "Row Number :" + rowcount.ToString());
			}

			// requestText returns the full request exactly as it is sent.
			requestText = doc.OuterXml;
			string requestFile = string.Empty;
			string outputXMLString = string.Empty;
			try
			{
				requestFile = CommonUtilities.GetInstance().SaveRequestFile(doc);
				// In desktop mode the current session is ended and a new one begun under AppName
				// before every request. Otherwise the request goes out on the stored ticketvalue.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
				}
				else
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
			}
			catch (Exception ex)
			{
				// A failed send is only logged here; outputXMLString stays empty and is handled
				// just below.
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}

			// An empty response, whether from a failed send or an empty reply, returns false with
			// a message that CommonUtilities builds from this entry.
			if (outputXMLString == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInventoryAdjustment(this);
				statusMessage = statusMessage + "\n ";
				return false;
			}
			XmlDocument outputXMLDoc = new XmlDocument();
			outputXMLDoc.LoadXml(outputXMLString);
			// Each error response adds its message to statusMessage one sentence per line,
			// followed by the requestID that names the row.
			foreach (XmlNode childnodes in outputXMLDoc.SelectNodes("QBXML/QBXMLMsgsRs/InventoryAdjustmentAddRs"))
			{
				if (childnodes.Attributes["statusSeverity"].Value.ToString() == "Error")
				{
					string message = string.Empty;
					try
					{
						message = childnodes.Attributes["requestID"].Value.ToString();
					}
					catch { }
					// Splitting on periods puts each sentence on its own line. For "Bad item. Try
					// again." the parts are "Bad item", " Try again" and "", which gives "Bad
					// item.\n Try again.\n"; the empty last part adds nothing.
					foreach (var tempstatusMessage in childnodes.Attributes["statusMessage"].Value.ToString().Split('.'))
					{
						if (tempstatusMessage != "")
                        {
							statusMessage = statusMessage + tempstatusMessage + ".\n";
						}

						if (tempstatusMessage == "")
						{
							statusMessage = statusMessage + tempstatusMessage;
						}
					}
					// message stays empty when the response has no requestID attribute, because
					// that lookup failure is swallowed.
					statusMessage = statusMessage + "The Error location is " + message;
				}

			}
			foreach (XmlNode childnodes1 in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventoryAdjustmentAddRs/InventoryAdjustmentRet"))
			{
				// The TxnID of the created adjustment is stored in the shared CommonUtilities
				// instance and overwrites any earlier value; if there are several returns, the
				// last one wins.
				CommonUtilities.GetInstance().TxnId = childnodes1["TxnID"].InnerText;
			}
			// The response is saved under the request file name returned earlier, and this also
			// happens when it reports an error.
			CommonUtilities.GetInstance().SaveResponseFile(outputXMLString, requestFile);
			// The result comes from a plain text search, so an Error severity anywhere in the
			// response makes the call return false.
			if (outputXMLString.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Checks the QuickBooks company file to see if a given RefNumber exists.
		/// </summary>
		/// <param name="RefNo"></param>
		/// <returns></returns>
		public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
		{
			#region local Variables
			// Builds an InventoryAdjustmentQueryRq in the same envelope as the send methods,
			// filtered by RefNo.
			XmlDocument inputXMLDoc = new XmlDocument();
			inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
			inputXMLDoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			XmlElement invAdjustQueryRq = inputXMLDoc.CreateElement("InventoryAdjustmentQueryRq");
			qbXMLMsgsRq.AppendChild(invAdjustQueryRq);

			XmlElement refNumElem = inputXMLDoc.CreateElement("RefNumber");
			refNumElem.InnerText = RefNo;
			invAdjustQueryRq.AppendChild(refNumElem);

			// IncludeRetElement limits each returned adjustment to its TxnID, so the response
			// carries little beyond the IDs.
			XmlElement listID = inputXMLDoc.CreateElement("IncludeRetElement");
			listID.InnerText = "TxnID";
			invAdjustQueryRq.AppendChild(listID);
			string resp = string.Empty;
			try
			{
				// Uses the same session handling as the send methods: a fresh session in desktop
				// mode, otherwise the stored ticket.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc.OuterXml);
				}
				else
					resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc.OuterXml);
			}
			catch (Exception ex)
			{
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
				// Any send failure is logged and reported as an empty string, which is the same
				// result as no match.
				return string.Empty;
			}
			if (resp == string.Empty)
				return string.Empty;
			// Only a response with neither Error nor Warn severity is returned, as the raw
			// response XML; every other case yields an empty string.
			if (resp.Contains("statusSeverity=\"Error\""))
			{
				return string.Empty;
			}
			else if (resp.Contains("statusSeverity=\"Warn\""))
			{
				return string.Empty;
			}
			else
				return resp;
			#endregion
		}
		/// <summary>
		/// Updates an existing QuickBooks inventory adjustment.
		/// </summary>
		/// <param name="statusMessage">Status Message for each record appended with adter each records status gets recorded</param>
		/// <param name="requestText">request xml to be saved in this string for debugging puposes</param>
		/// <param name="rowcount">Row count in source from which records are being fetched</param>
		/// <param name="AppName">Name of the Quickbooks application name added in  your Intuit app. It should be same</param>
		/// <param name="listID">TxnId attribute of the record to update in Quickbooks</param>
		/// <param name="editSequence">EditSequence attribute of the record to update in Quickbooks</param>
		/// <param name="lineTxnIdList">Pairs of item full name and TxnLineID of the existing lines. Lines whose item is not found get TxnLineID -1 and are added as new lines.</param>
		/// <returns></returns>
		public bool UpdateInventoryAdjustmentInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<Tuple<string, string>> lineTxnIdList = null)
		{
			#region Local Fields
			string startupPath = Application.StartupPath;
			string filepath = null;
			XmlDocument doc = null;
			string strData;

			XmlElement qbXML = null;
			XmlElement qbXMLMsgsRq = null;
			XmlElement invAdjustModRq = null;
			XmlElement invAdjustMod = null;
			#endregion
			filepath = startupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
			try
			{
				if (filepath.Contains("Program Files (x86)"))
				{
					filepath = filepath.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					filepath = filepath.Replace("Program Files", "ProgramData");
				}
				// The current lines are set aside and the collection is rebuilt, so the request
				// lists matched existing lines first and new lines last.
				var InventoryAdjustmentLineTemp = this.InventoryAdjustmentLineAdd;
				this.InventoryAdjustmentLineAdd = new Collection<InventoryAdjustmentLineAdd>();
				// With no pairs given, both matching passes do nothing, and the last loop turns
				// every line into a new line with TxnLineID -1.
				if (lineTxnIdList == null)
					lineTxnIdList = new List<Tuple<string, string>>();
				// For each (item full name, TxnLineID) pair, the first line whose ItemRef.FullName
				// equals the name takes that TxnLineID. Lines checked before it that still have no
				// ID are marked -1. For pairs [("Bolt","5-1")] and lines [Nut, Bolt], Nut becomes
				// -1 and Bolt becomes 5-1.
				lineTxnIdList.ForEach(item1 =>
				{
					foreach (InventoryAdjustmentLineAdd item2 in InventoryAdjustmentLineTemp)
					{
                        if (item2.ItemRef != null && item2.ItemRef.FullName != null && item2.ItemRef.FullName == item1.Item1.ToString())
                        {
							item2.TxnLineID = item1.Item2.ToString();
							break;
						}
						else
                        {
							// A line that already holds an ID or -1 keeps it here, but a later
							// pair whose name matches can still overwrite it.
							if (item2.TxnLineID == null)
							{
								item2.TxnLineID = "-1";
							}
						}
					}
				});
				// The second pass adds the lines that received a real TxnLineID, in the order of
				// the pairs rather than the original line order.
				lineTxnIdList.ForEach(item1 =>
				{
					foreach (InventoryAdjustmentLineAdd item2 in InventoryAdjustmentLineTemp)
					{
                        if (item2.ItemRef != null && item2.ItemRef.FullName != null && item2.TxnLineID != "-1" && item2.TxnLineID != null && item2.ItemRef.FullName == item1.Item1.ToString())
                        {
                            this.InventoryAdjustmentLineAdd.Add(item2);
                            break;
						}					
					}
				});
				//Adding the lines that need to be added to the module.
				foreach (InventoryAdjustmentLineAdd item1 in InventoryAdjustmentLineTemp)
				{
					// Finally, each line still at -1 or null is appended as a new line with -1. In
					// the Bolt example the collection ends as [Bolt 5-1, Nut -1].
					if (item1.TxnLineID == "-1" || item1.TxnLineID == null)
					{
						item1.TxnLineID = "-1";
						this.InventoryAdjustmentLineAdd.Add(item1);
					}
				}
			}
			catch
			{

			}
			try
			{
				// Serializes the rebuilt collection; a failure here returns false before anything
				// is sent.
				ObjectXMLSerializer<InventoryAdjustmentEntry>.Save(this, filepath);
			}
			catch
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				return false;
			}
			doc = new XmlDocument();
			doc.Load(filepath);
			strData = doc.DocumentElement.InnerXml;
			doc = new XmlDocument();
			File.Delete(filepath);
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			qbXML = doc.CreateElement("QBXML");
			doc.AppendChild(qbXML);
			qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			invAdjustModRq = doc.CreateElement("InventoryAdjustmentModRq");
			qbXMLMsgsRq.AppendChild(invAdjustModRq);

			invAdjustMod = doc.CreateElement("InventoryAdjustmentMod");
			invAdjustModRq.AppendChild(invAdjustMod);
			// The modify request needs Mod element names, so the Add tags are renamed and the
			// wrappers removed by text replacement. Each line becomes an
			// InventoryAdjustmentLineMod that carries its TxnLineID.
			strData = strData.Replace("<InventoryAdjustmentPerItemREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentPerItemREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentLineREM />", string.Empty);
			strData = strData.Replace("<TxnLineID />", "");
			strData = strData.Replace("<ItemLineAdd>", "<ItemLineMod>");
			strData = strData.Replace("</ItemLineAdd>", "</ItemLineMod>");
			strData = strData.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
			strData = strData.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
			strData = strData.Replace("<InventoryAdjustmentLineAdd>", "<InventoryAdjustmentLineMod>");
			strData = strData.Replace("</InventoryAdjustmentLineAdd>", "</InventoryAdjustmentLineMod>");
			invAdjustMod.InnerXml = strData;


			foreach (XmlNode childnode in doc.SelectNodes("/QBXML/QBXMLMsgsRq//InventoryAdjustmentAddRq/InventoryAdjustmentAdd"))
			{
				if (childnode.SelectSingleNode("InventorySiteLocationRef") != null)
				{
					var node = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq//InventoryAdjustmentAddRq/InventoryAdjustmentAdd/InventorySiteLocationRef");
					node.ParentNode.RemoveChild(node);
					XmlNode node1 = node;
					node1.RemoveAll();
				}
			}
			string refnumber = string.Empty;
			foreach (XmlNode childnode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod"))
			{
				if (childnode.SelectSingleNode("RefNumber") != null)
				{
					refnumber = childnode.SelectSingleNode("RefNumber").InnerText.ToString();
				}
			}
			// Inside modified lines, NewQuantity is removed from QuantityAdjustment, and both
			// NewQuantity and NewValue are removed from ValueAdjustment, before those wrappers are
			// flattened.
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/QuantityAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewQuantity") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/QuantityAdjustment/NewQuantity");
					childnode1.RemoveChild(node1);
				}
			}
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewQuantity") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment/NewQuantity");
					childnode1.RemoveChild(node1);
				}
			}
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewValue") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment/NewValue");
					childnode1.RemoveChild(node1);
				}
			}
			// Removing the QuantityAdjustment and ValueAdjustment tags as text moves their
			// remaining children up into the line element. Each assignment reparses the whole
			// document.
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment>", string.Empty).Replace("</QuantityAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment>", string.Empty).Replace("</ValueAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment />", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment />", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment></QuantityAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment></ValueAdjustment>", string.Empty);
			// Assigning doc.InnerXml rebuilds every node, so the request element is looked up
			// again instead of reusing the earlier reference.
			invAdjustModRq = (XmlElement)doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq");
			if (refnumber != string.Empty)
			{
				// For RefNumber R7 and rowcount 12 this gives "RefNumber :R7 RowNumber (By
				// InventoryAdjustmentRefNumber) : 12".
				invAdjustModRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By InventoryAdjustmentRefNumber) : " + rowcount.ToString());
			}
			else
			{
				invAdjustModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
			}

			invAdjustMod.InnerXml = strData;
			// requestText is taken before TxnID and EditSequence are added, so it is not the exact
			// text that is sent.
			requestText = doc.OuterXml;
			XmlNode firstChildNode = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").FirstChild;
			XmlElement txnIDEle = doc.CreateElement("TxnID");
			// TxnID, taken from listID, goes in as the first child of InventoryAdjustmentMod, and
			// EditSequence goes directly after it, so both come before every other field.
			doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertBefore(txnIDEle, firstChildNode).InnerText = listID;
			XmlElement editSequenceEle = doc.CreateElement("EditSequence");
			doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertAfter(editSequenceEle, txnIDEle).InnerText = editSequence;
			string requestFile = string.Empty;
			string outputXMLString = string.Empty;
			try
			{
				requestFile = CommonUtilities.GetInstance().SaveRequestFile(doc);
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
				}
				else
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
			}
			catch (Exception ex)
			{
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}
			finally
			{
				// Response parsing sits in finally so it also runs after a send failure, but only
				// when some response text was received.
				if (outputXMLString != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(outputXMLString);
					foreach (XmlNode childnodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventoryAdjustmentModRs"))
					{
						string creditmemoModrseementStatus = string.Empty;
						try
						{
							// A missing statusSeverity attribute leaves the status empty, so that
							// response is not treated as an error when the messages are built.
							creditmemoModrseementStatus = childnodes.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}
						if (creditmemoModrseementStatus == "Error")
						{
							string message = string.Empty;
							try
							{
								message = childnodes.Attributes["requestID"].Value.ToString();
							}
							catch { }
							foreach (var tempstatusMessage in childnodes.Attributes["statusMessage"].Value.ToString().Split('.'))
							{
								if (tempstatusMessage != "")
								{
									statusMessage = statusMessage + tempstatusMessage + ".\n";
								}

								if (tempstatusMessage == "")
								{
									statusMessage = statusMessage + tempstatusMessage;
								}
							}
							statusMessage = statusMessage + "The Error location is " + message;
						}

					}
					foreach (XmlNode childnodes1 in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventoryAdjustmentModRs/InventoryAdjustmentRet"))
					{
						// As with the add, the last returned TxnID overwrites the shared value in
						// CommonUtilities.
						CommonUtilities.GetInstance().TxnId = childnodes1["TxnID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(outputXMLString, requestFile);
				}
			}
			// An empty response returns false with the validation message that CommonUtilities
			// builds from this entry.
			if (outputXMLString == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInventoryAdjustment(this);
				statusMessage = statusMessage + "\n ";
				return false;
			}
			// The same text search as in ExportToQuickBooks decides the result, so a response may
			// have built no message and still return false.
			if (outputXMLString.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Appends lines to an existing QuickBooks inventory adjustment.
		/// </summary>
		public bool AppendInventoryAdjustmentInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
		{

			#region Local Fields
			string startupPath = Application.StartupPath;
			string filepath = null;
			XmlDocument doc = null;
			string strData;

			XmlElement qbXML = null;
			XmlElement qbXMLMsgsRq = null;
			XmlElement invAdjustModRq = null;
			XmlElement invAdjustMod = null;
			#endregion
			filepath = startupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
			try
			{
				if (filepath.Contains("Program Files (x86)"))
				{
					filepath = filepath.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					filepath = filepath.Replace("Program Files", "ProgramData");
				}
			}
			catch (Exception ex)
			{

			}
			try
			{
				// Serializes this entry; its lines become the new lines appended to the existing
				// adjustment.
				ObjectXMLSerializer<InventoryAdjustmentEntry>.Save(this, filepath);
			}
			catch
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				return false;
			}
			doc = new XmlDocument();
			doc.Load(filepath);
			strData = doc.DocumentElement.InnerXml;
			doc = new XmlDocument();
			File.Delete(filepath);
			doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			qbXML = doc.CreateElement("QBXML");
			doc.AppendChild(qbXML);
			qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			invAdjustModRq = doc.CreateElement("InventoryAdjustmentModRq");
			qbXMLMsgsRq.AppendChild(invAdjustModRq);

			invAdjustMod = doc.CreateElement("InventoryAdjustmentMod");
			invAdjustModRq.AppendChild(invAdjustMod);


			var countOfValidTxnLineIDsInQBD = 0;

			foreach (var txnLineIDFromArr in txnLineIDList)
			{
				if (txnLineIDFromArr != null)
				{
					countOfValidTxnLineIDsInQBD++;
				}
			}

			var strDataToInsertAfterTxnID = "";

			// Each existing TxnLineID becomes its own InventoryAdjustmentLineMod that holds only
			// that ID. For IDs A, B, C: iteration 0 inserts A at the start (ChildNodes[0] is null
			// on the empty element), iteration 1 inserts B after child 0, and iteration 2 inserts
			// C after child 1, giving A, B, C in list order.
			for (int iter = 0; iter < txnLineIDList.Count; iter++)
			{
				strDataToInsertAfterTxnID += "<TxnLineID>" + txnLineIDList[iter] + "</TxnLineID></InventoryAdjustmentLineMod><InventoryAdjustmentLineMod>";
				XmlNode InvAdjustHeaderTemp = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod");
				XmlElement TxnLineIDEle = doc.CreateElement("InventoryAdjustmentLineMod");
				XmlElement AddEleInForLineTemp = doc.CreateElement("TxnLineID");
				AddEleInForLineTemp.InnerText = txnLineIDList[iter];
				TxnLineIDEle.AppendChild(AddEleInForLineTemp);
				doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertAfter(TxnLineIDEle, InvAdjustHeaderTemp.ChildNodes[iter == 0 ? iter : iter - 1]);
			}
			// Reference to the Mod element, used below to place the new lines after its last
			// child.
			XmlNode InvAdjustHeaderBak = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod");
			// Removes any TxnID element equal to listID from the serialized data, so the TxnID
			// inserted later is the only one with that value.
			strData = strData.Replace("<TxnID>" + listID + "</TxnID>", "");
			strData = strData.Replace("<InventoryAdjustmentLineAdd />", "");
			strData = strData.Replace("<InventoryAdjustmentLineAddREM />", "");
			strData = strData.Replace("<InventoryAdjustmentLineAddREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentLineAddREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentAdd>", "<InventoryAdjustmentMod>");
			strData = strData.Replace("</InventoryAdjustmentAdd>", "</InventoryAdjustmentMod>");
			// Each serialized line opens as InventoryAdjustmentLineMod with TxnLineID -1 placed
			// first, which marks it as a new line. The later replacement of the same tag finds
			// none left.
			strData = strData.Replace("<InventoryAdjustmentLineAdd>", "<InventoryAdjustmentLineMod><TxnLineID>-1</TxnLineID>");
			strData = strData.Replace("</InventoryAdjustmentLineAdd>", "</InventoryAdjustmentLineMod>");
			strData = strData.Replace("<InventoryAdjustmentPerItemREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentPerItemREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("</InventoryAdjustmentLineREM>", string.Empty);
			strData = strData.Replace("<InventoryAdjustmentLineREM />", string.Empty);
			strData = strData.Replace("<ItemLineAdd>", "<ItemLineMod>");
			strData = strData.Replace("</ItemLineAdd>", "</ItemLineMod>");
			strData = strData.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
			strData = strData.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
			strData = strData.Replace("<InventoryAdjustmentLineAdd>", "<InventoryAdjustmentLineMod>");
			strData = strData.Replace("</InventoryAdjustmentLineAdd>", "</InventoryAdjustmentLineMod>");

			// Split the string into smaller substrings.
			var arr1 = strData.Split(new string[] { "<InventoryAdjustmentLineMod>" }, StringSplitOptions.None);
			if (arr1.Length != 0)
			{
				XmlDocumentFragment xfrag = doc.CreateDocumentFragment();
				xfrag.InnerXml = arr1[0];
				XmlNode invAdjustModChildFirstNode1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").FirstChild;
				doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertBefore(xfrag, invAdjustModChildFirstNode1);
				// Removing the header text leaves only the new line elements in strData.
				strData = strData.Replace(arr1[0], string.Empty);
			}
			var doc2 = doc.CreateDocumentFragment();
			doc2.InnerXml = strData;

			// The new lines go after the last child, behind the existing-line elements, so the
			// order is header, existing lines, new lines.
			doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertAfter(doc2, InvAdjustHeaderBak.LastChild);
			// requestText is taken before the quantity and value cleanup and before TxnID and
			// EditSequence are added.
			requestText = doc.OuterXml;

			// Applies the same NewQuantity and NewValue removal and wrapper flattening as the
			// update method.
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/QuantityAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewQuantity") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/QuantityAdjustment/NewQuantity");
					childnode1.RemoveChild(node1);
				}
			}
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewQuantity") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment/NewQuantity");
					childnode1.RemoveChild(node1);
				}
			}
			foreach (XmlNode childnode1 in doc.SelectNodes("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment"))
			{
				if (childnode1.SelectSingleNode("NewValue") != null)
				{
					XmlNode node1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod/InventoryAdjustmentLineMod/ValueAdjustment/NewValue");
					childnode1.RemoveChild(node1);
				}
			}
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment>", string.Empty).Replace("</QuantityAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment>", string.Empty).Replace("</ValueAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment />", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment />", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<QuantityAdjustment></QuantityAdjustment>", string.Empty);
			doc.InnerXml = doc.InnerXml.Replace("<ValueAdjustment></ValueAdjustment>", string.Empty);
			XmlNode firstChildNode = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").FirstChild;
			XmlElement txnIDEle = doc.CreateElement("TxnID");
			// TxnID and EditSequence become the first two children, ahead of the header fields.
			doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertBefore(txnIDEle, firstChildNode).InnerText = listID;
			XmlElement editSequenceEle = doc.CreateElement("EditSequence");
			doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventoryAdjustmentModRq/InventoryAdjustmentMod").InsertAfter(editSequenceEle, txnIDEle).InnerText = editSequence;
			string requestFile = string.Empty;
			string outputXMLString = string.Empty;
			try
			{
				requestFile = CommonUtilities.GetInstance().SaveRequestFile(doc);
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
				}
				else
					outputXMLString = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
			}
			catch (Exception ex)
			{
			}
			finally
			{
				// Parses the response even after a send failure, as long as some text came back,
				// and saves it with the request file name.
				if (outputXMLString != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(outputXMLString);
					foreach (XmlNode childnodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventoryAdjustmentModRs"))
					{
						string creditmemoModrseementStatus = string.Empty;
						try
						{
							creditmemoModrseementStatus = childnodes.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}
						if (creditmemoModrseementStatus == "Error")
						{
							string message = string.Empty;
							try
							{
								message = childnodes.Attributes["requestID"].Value.ToString();
							}
							catch { }
							foreach (var tempstatusMessage in childnodes.Attributes["statusMessage"].Value.ToString().Split('.'))
							{
								if (tempstatusMessage != "")
								{
									statusMessage = statusMessage + tempstatusMessage + ".\n";
								}

								if (tempstatusMessage == "")
								{
									statusMessage = statusMessage + tempstatusMessage;
								}
							}
							statusMessage = statusMessage + "The Error location is " + message;
						}

					}
					foreach (XmlNode childnodes1 in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventoryAdjustmentModRs/InventoryAdjustmentRet"))
					{
						CommonUtilities.GetInstance().TxnId = childnodes1["TxnID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(outputXMLString, requestFile);
				}
			}
			// An empty response returns false with the validation message. This includes one left
			// by a failed send, which this method does not log.
			if (outputXMLString == string.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInventoryAdjustment(this);
				statusMessage = statusMessage + "\n ";
				return false;
			}
			// Any Error severity in the response text makes the append return false.
			if (outputXMLString.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}
			return true;
		}

		#endregion


	}


}
