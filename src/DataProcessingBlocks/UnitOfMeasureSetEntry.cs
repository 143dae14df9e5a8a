/*
 * Builds a QuickBooks request that adds a unit-of-measure set, sends it, and reads back the
 * result. UnitOfMeasureSetEntry holds the set's name, active flag, type and three lists of base,
 * related and default units. ExportToQuickBooks serializes the whole entry to a temporary XML file
 * and reads its inner XML back. It then removes the list wrapper tags, places the XML in a qbXML
 * envelope and sends it through the shared CommonUtilities request processor. From the response it
 * appends error messages to statusMessage and stores the returned ListID in CommonUtilities. The
 * collection class finds entries by name, and the unit classes are plain serializable holders.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace DataProcessingBlocks
{
	/// <summary>
	/// Summary description for UnitOfMeasureSetEntry
	/// </summary>
	[XmlRootAttribute("UnitOfMeasureSetEntry", Namespace = "", IsNullable = false)]
	public class UnitOfMeasureSetEntry
	{
		#region Private Members

		private string m_Name;
		private string m_IsActive;
		private string m_UnitOfMeasureType;

		/// <summary>
		/// These lists start empty, so units can be added without first assigning a collection.
		/// </summary>
		private Collection<BaseUnit> m_BaseUnit = new Collection<BaseUnit>();
		private Collection<RelatedUnit> m_RelatedUnit = new Collection<RelatedUnit>();
		private Collection<DefaultUnit> m_DefaultUnit = new Collection<DefaultUnit>();

		#endregion

		#region Public Methods

		public UnitOfMeasureSetEntry()
		{
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public string IsActive
		{
			get
			{
				return m_IsActive;
			}
			set
			{
				m_IsActive = value;
			}
		}

		public string UnitOfMeasureType
		{
			get
			{
				return m_UnitOfMeasureType;
			}
			set
			{
				m_UnitOfMeasureType = value;
			}
		}

		/// <summary>
		/// The list is wrapped in a BaseUnitREM element that ExportToQuickBooks removes by text
		/// replacement; renaming any of the three REM wrappers requires changing those Replace
		/// calls too.
		/// </summary>
		[XmlArray("BaseUnitREM")]
		public Collection<BaseUnit> BaseUnit
		{
			get
			{
				return m_BaseUnit;
			}
			set
			{
				m_BaseUnit = value;
			}
		}

		[XmlArray("RelatedUnitREM")]
		public Collection<RelatedUnit> RelatedUnit
		{
			get
			{
				return m_RelatedUnit;
			}
			set
			{
				m_RelatedUnit = value;
			}
		}

		[XmlArray("DefaultUnitREM")]
		public Collection<DefaultUnit> DefaultUnit
		{
			get
			{
				return m_DefaultUnit;
			}
			set
			{
				m_DefaultUnit = value;
			}
		}

		/// <summary>
		/// Returns true only when QuickBooks sent a non-empty response containing no
		/// statusSeverity="Error". Messages are appended to statusMessage, requestText receives the
		/// request XML, and rowcount only labels the request ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoOptimization)]
		public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
			string StartupDirectory = Application.StartupPath;
			char chr = Path.DirectorySeparatorChar;
			string strchr = chr.ToString();
			string tempFilePath;
			// The file name comes from the current tick count, so each call writes a new file in
			// the startup folder, for example 638000000000000000.xml.
			tempFilePath = StartupDirectory + strchr + DateTime.Now.Ticks.ToString() + ".xml";
			try
			{
				// "Program Files (x86)" is checked first because "Program Files" is its prefix;
				// replacing only that prefix would give "ProgramData (x86)".
				if (tempFilePath.Contains("Program Files (x86)"))
				{
					tempFilePath = tempFilePath.Replace("Program Files (x86)", "ProgramData");
				}
				else
				{
					tempFilePath = tempFilePath.Replace("Program Files", "ProgramData");
				}
			}
			catch
			{

			}

			try
			{
				// If serialization fails, the method reports invalid mapping data and returns
				// false before any request is built.
				ObjectXMLSerializer<UnitOfMeasureSetEntry>.Save(this, tempFilePath);
			}
			catch
			{
				statusMessage += "\n ";
				statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
				return false;
			}
			XmlDocument tempDoc = new XmlDocument();

			tempDoc.Load(tempFilePath);
			// InnerXml drops the UnitOfMeasureSetEntry root and keeps its child elements;
			// properties that are null are not written by the serializer.
			string xml = tempDoc.DocumentElement.InnerXml;
			// The same variable is reused for a fresh request document.
			tempDoc = new XmlDocument();

			try
			{
				// A failed delete is ignored and leaves the temporary file in place.
				File.Delete(tempFilePath);
			}
			catch (Exception)
			{

			}
			////Create header
			tempDoc.AppendChild(tempDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			tempDoc.AppendChild(tempDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

			XmlElement qbXML = tempDoc.CreateElement("QBXML");
			tempDoc.AppendChild(qbXML);

			XmlElement qbXMLMsgsRq = tempDoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			// stopOnError tells QuickBooks to stop processing the remaining requests after the
			// first error.
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

			XmlElement unitOfMeasureSetAddRq = tempDoc.CreateElement("UnitOfMeasureSetAddRq");
			qbXMLMsgsRq.AppendChild(unitOfMeasureSetAddRq);

			XmlElement unitOfMeasureSetAddRqType = tempDoc.CreateElement("UnitOfMeasureSetAdd");
			unitOfMeasureSetAddRq.AppendChild(unitOfMeasureSetAddRqType);

			// Each wrapper is removed in its open, close and both self-closing forms, so the unit
			// elements sit directly under UnitOfMeasureSetAdd. For example,
			// <BaseUnitREM><BaseUnit>…</BaseUnit></BaseUnitREM> becomes <BaseUnit>…</BaseUnit>.
			xml = xml.Replace("<BaseUnitREM>", string.Empty);
			xml = xml.Replace("</BaseUnitREM>", string.Empty);
			xml = xml.Replace("<BaseUnitREM />", string.Empty);
			xml = xml.Replace("<BaseUnitREM/>", string.Empty);
			xml = xml.Replace("<RelatedUnitREM>", string.Empty);
			xml = xml.Replace("</RelatedUnitREM>", string.Empty);
			xml = xml.Replace("<RelatedUnitREM />", string.Empty);
			xml = xml.Replace("<RelatedUnitREM/>", string.Empty);
			xml = xml.Replace("<DefaultUnitREM>", string.Empty);
			xml = xml.Replace("</DefaultUnitREM>", string.Empty);
			xml = xml.Replace("<DefaultUnitREM />", string.Empty);
			xml = xml.Replace("<DefaultUnitREM/>", string.Empty);

			unitOfMeasureSetAddRqType.InnerXml = xml;
			string uofmName = string.Empty;

			// The document holds one UnitOfMeasureSetAdd, so this loop reads at most one Name.
			foreach (XmlNode xNode in tempDoc.SelectNodes("/QBXML/QBXMLMsgsRq/UnitOfMeasureSetAddRq/UnitOfMeasureSetAdd"))
			{
				if (xNode.SelectSingleNode("Name") != null)
				{
					uofmName = xNode.SelectSingleNode("Name").InnerText.ToString();
				}
			}

			// QuickBooks echoes the requestID back, and it is later shown as the error location.
			// For example, Name Weight at row 5 gives "Name :Weight RowNumber (By BillingRateName)
			// : 5".
			if (uofmName != string.Empty)
			{
				unitOfMeasureSetAddRq.SetAttribute("requestID", "Name :" + uofmName + " RowNumber (By BillingRateName) : " + rowcount.ToString());
			}
			else
			{
				unitOfMeasureSetAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
			}


			//Get the response from QuickBooks
			requestText = tempDoc.OuterXml;

			string resp = string.Empty;
			string reqXML = string.Empty;

			try
			{
				// The value returned here is passed to SaveResponseFile so the saved response can
				// be paired with this request.
				reqXML = CommonUtilities.GetInstance().SaveRequestFile(tempDoc);
				// In desktop mode, the current session is ended and a new one is begun for AppName
				// before processing; otherwise the stored ticketvalue is used.
				if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
				{
					CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
					CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
					resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, tempDoc.OuterXml);
				}
				else
				{
					resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, tempDoc.OuterXml);
				}
			}
			catch (Exception ex)
			{
				CommonUtilities.WriteErrorLog(ex.Message);
				CommonUtilities.WriteErrorLog(ex.StackTrace);
			}
			finally
			{
				// The response is parsed only when one arrived.
				if (resp != string.Empty)
				{
					XmlDocument outputXMLDoc = new XmlDocument();
					outputXMLDoc.LoadXml(resp);

					foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/UnitOfMeasureSetAddRs"))
					{
						string strstatusSeverity = string.Empty;

						try
						{
							// If the attribute is missing, the severity stays empty and is treated
							// as not an error.
							strstatusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}

						if (strstatusSeverity == "Error")
						{
							string strrequestID = string.Empty;

							try
							{
								strrequestID = oNode.Attributes["requestID"].Value.ToString();
							}
							catch
							{

							}

							// The message is split on periods and each non-empty piece is re-ended
							// with ".\n". For example, "Name in use. Try again." becomes "Name in
							// use.\n Try again.\n", and the trailing empty piece adds nothing.
							string[] strcollection = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
							foreach (string msg in strcollection)
							{
								if (msg != "")
								{
									statusMessage += msg + ".\n";
								}
								if (msg == "")
								{
									statusMessage += msg;
								}

							}
							statusMessage += "The Error location is " + strrequestID;
						}
					}

					foreach (XmlNode unitOfMeasureSetAddRs in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/UnitOfMeasureSetAddRs/UnitOfMeasureSetRet"))
					{
						// The ListID of the created set is stored in TxnId; if there were several,
						// the last one would win.
						CommonUtilities.GetInstance().TxnId = unitOfMeasureSetAddRs["ListID"].InnerText;
					}

					CommonUtilities.GetInstance().SaveResponseFile(resp, reqXML);
				}
			}

			// An empty response means nothing came back from QuickBooks, so the message describes
			// the entry's data via ValidMessageofUnitOfMeasure.
			if (resp == string.Empty)
			{
				statusMessage += "\n ";
				statusMessage += CommonUtilities.GetInstance().ValidMessageofUnitOfMeasure(this);
				statusMessage += "\n ";
				return false;
			}
			else if (resp.Contains("statusSeverity=\"Error\""))
			{
				return false;
			}
			return true;
		}
		#endregion
	}

	public class UnitOfMeasureSetEntryCollection : Collection<UnitOfMeasureSetEntry>
	{
		/// <summary>
		/// Returns the first entry whose Name matches exactly by ordinal string equality, or null
		/// if none matches.
		/// </summary>
		public UnitOfMeasureSetEntry FindUnitOfMeasureSetEntry(string name)
		{
			foreach (UnitOfMeasureSetEntry unitOfMeasureSetEntry in this)
			{
				if (unitOfMeasureSetEntry.Name == name)
				{
					return unitOfMeasureSetEntry;
				}
			}
			return null;
		}
	}
	#region Unit Of Measure Set
	/// <summary>
	/// Summary description for BaseUnit
	/// </summary>
	[XmlRootAttribute("BaseUnit", Namespace = "", IsNullable = false)]
	public class BaseUnit
	{
		#region Private Members
		private string m_Name;
		private string m_Abbreviation;
		#endregion

		#region Public Methods

		public BaseUnit()
		{
		}

		/// <summary>
		/// An empty argument leaves the field null, so the serializer omits the element instead of
		/// writing an empty one.
		/// </summary>
		public BaseUnit(string Name)
		{
			if (Name != string.Empty)
				m_Name = Name;
		}

		public BaseUnit(string Name, string Abbreviation)
		{
			if (Name != string.Empty)
				m_Name = Name;

			if (Abbreviation != string.Empty)
				m_Abbreviation = Abbreviation;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public string Abbreviation
		{
			get
			{
				return m_Abbreviation;
			}
			set
			{
				m_Abbreviation = value;
			}
		}

		#endregion
	}
	/// <summary>
	/// Summary description for RelatedUnit
	/// </summary>
	[XmlRootAttribute("RelatedUnit", Namespace = "", IsNullable = false)]
	public class RelatedUnit
	{
		#region Private Members
		private string m_Name;
		private string m_Abbreviation;
		/// <summary>
		/// The ratio is kept as text and serialized unchanged, with no numeric check here.
		/// </summary>
		private string m_ConversionRatio;
		#endregion

		#region Public Methods

		public RelatedUnit()
		{
		}

		public RelatedUnit(string Name)
		{
			if (Name != string.Empty)
				m_Name = Name;
		}

		public RelatedUnit(string Name, string Abbreviation)
		{
			if (Name != string.Empty)
				m_Name = Name;

			if (Abbreviation != string.Empty)
				m_Abbreviation = Abbreviation;
		}

		public RelatedUnit(string Name, string Abbreviation, string ConversionRatio)
		{
			if (Name != string.Empty)
				m_Name = Name;

			if (Abbreviation != string.Empty)
				m_Abbreviation = Abbreviation;

			if (ConversionRatio != string.Empty)
				m_ConversionRatio = ConversionRatio;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public string Abbreviation
		{
			get
			{
				return m_Abbreviation;
			}
			set
			{
				m_Abbreviation = value;
			}
		}

		public string ConversionRatio
		{
			get
			{
				return m_ConversionRatio;
			}
			set
			{
				m_ConversionRatio = value;
			}
		}

		#endregion
	}
	/// <summary>
	/// Summary description for DefaultUnit
	/// </summary>
	[XmlRootAttribute("DefaultUnit", Namespace = "", IsNullable = false)]
	public class DefaultUnit
	{
		#region Private Members
		private string m_UnitUsedFor;
		private string m_Unit;
		#endregion

		#region Public Methods

		public DefaultUnit()
		{
		}

		/// <summary>
		/// As in the other unit classes, empty arguments leave the fields null, so those elements
		/// are omitted from the request.
		/// </summary>
		public DefaultUnit(string UnitUsedFor)
		{
			if (UnitUsedFor != string.Empty)
				m_UnitUsedFor = UnitUsedFor;
		}

		public DefaultUnit(string UnitUsedFor, string Unit)
		{
			if (UnitUsedFor != string.Empty)
				m_UnitUsedFor = UnitUsedFor;

			if (Unit != string.Empty)
				m_Unit = Unit;
		}

		public string UnitUsedFor
		{
			get
			{
				return m_UnitUsedFor;
			}
			set
			{
				m_UnitUsedFor = value;
			}
		}

		public string Unit
		{
			get
			{
				return m_Unit;
			}
			set
			{
				m_Unit = value;
			}
		}
		#endregion
	}
	#endregion
}
