/*
 * Holds a fixed-asset item's fields as XML-serializable properties and sends them to QuickBooks as
 * a qbXML add or modify request. Each send method serializes the object to a temporary file, reads
 * back the root element's inner XML, deletes the file, and wraps that XML in a QBXML envelope. It
 * then sends the request through the shared CommonUtilities request processor, logs the request
 * and response files, collects error text and the returned ListID, and returns whether a response
 * arrived without an error severity. Status text is appended to the caller's ref string.
 */
using System;
using DataProcessingBlocks;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Windows;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;
using EDI.Constant;

namespace DataProcessingBlocks
{
	/// <summary>
	/// The export methods discard this root element and keep only its inner XML as the request
	/// body, so the elements sent are whatever the serializer writes for the public properties
	/// below.
	/// </summary>
	[XmlRoot("ItemFixedAssetQBEntry", Namespace = "", IsNullable = false)]
	public class ItemFixedAssetQBEntry
	{
        #region Private Members

        /// <summary>
        /// Values, including amounts and dates, are held as text exactly as set; only the two date
        /// getters inspect their contents.
        /// </summary>
        private string m_Name;
        private BarCode m_BarCode;
        private string m_IsActive;
        private ClassRef m_ClassRef;
        private string m_AcquiredAs;
        private string m_PurchaseDesc;
        private string m_PurchaseDate;
        private string m_PurchaseCost;
        private string m_VendorOrPayeeName;
        private AssetAccountRef m_AssetAccountRef;
        private string m_AssetDesc;
        private string m_Location;
        private string m_PONumber;
        private string m_SerialNumber;
        private string m_WarrantyExpDate;
        private string m_Notes;
        private string m_AssetNumber;
        private string m_CostBasis;
        private string m_YearEndAccumulatedDepreciation;
        private string m_YearEndBookValue;
        /// <summary>
        /// Starts as an empty collection, so the serializer writes an empty FixedAssetSalesInfoREM
        /// wrapper; the send methods strip that wrapper text before building the request.
        /// </summary>
        private Collection<FixedAssetSalesInfo> m_FixedAssetSalesInfo = new Collection<FixedAssetSalesInfo>();

        #endregion

		public ItemFixedAssetQBEntry()
		{
		}

		public string Name
		{
			get {return m_Name;}
			set {m_Name = value;}
		}

		public BarCode BarCode
		{
			get {return m_BarCode;}
			set {m_BarCode = value;}
		}

		public string IsActive
		{
			get {return m_IsActive;}
			set {m_IsActive = value;}
		}

		public ClassRef ClassRef
		{
			get{ return m_ClassRef;}
			set{ m_ClassRef = value;}
		}

        public string AcquiredAs
        {
            get { return m_AcquiredAs; }
            set { m_AcquiredAs = value; }
        }

        public string PurchaseDesc
        {
            get { return m_PurchaseDesc; }
            set { m_PurchaseDesc = value; }
        }

        /// <summary>
        /// The getter returns null when the stored text cannot be converted to a date or converts
        /// to DateTime.MinValue, so the serializer omits the element. A null field converts to
        /// MinValue and a value like "n/a" throws, so both give null. Otherwise the original text
        /// is returned unchanged, not reformatted.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string PurchaseDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_PurchaseDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_PurchaseDate);
                }
                catch
                {
                    return null;
                }
            }
            set { m_PurchaseDate = value; }
        }

        public string PurchaseCost
        {
            get { return m_PurchaseCost; }
            set { m_PurchaseCost = value; }
        }

        public string VendorOrPayeeName
        {
            get { return m_VendorOrPayeeName; }
            set { m_VendorOrPayeeName = value; }
        }

        public AssetAccountRef AssetAccountRef
        {
            get { return m_AssetAccountRef; }
            set { m_AssetAccountRef = value; }
        }

        /// <summary>
        /// Serialized inside a FixedAssetSalesInfoREM wrapper element; the send methods remove the
        /// wrapper tags by text replacement, so the FixedAssetSalesInfo elements end up directly
        /// under the add or mod element.
        /// </summary>
        [XmlArray("FixedAssetSalesInfoREM")]
        public Collection<FixedAssetSalesInfo> FixedAssetSalesInfo
        {
            get { return m_FixedAssetSalesInfo; }
            set { m_FixedAssetSalesInfo = value; }
        }

        public string AssetDesc
        {
            get { return m_AssetDesc; }
            set { m_AssetDesc = value; }
        }

        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        public string PONumber
        {
            get { return m_PONumber; }
            set { m_PONumber = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        /// <summary>
        /// Same rule as PurchaseDate: unparseable, null or minimum dates give null and are left out
        /// of the request.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string WarrantyExpDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_WarrantyExpDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_WarrantyExpDate);
                }
                catch
                {
                    return null;
                }
            }
            set { m_WarrantyExpDate = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string AssetNumber
        {
            get { return m_AssetNumber; }
            set { m_AssetNumber = value; }
        }

        public string CostBasis
        {
            get { return m_CostBasis; }
            set { m_CostBasis = value; }
        }

        public string YearEndAccumulatedDepreciation
        {
            get { return m_YearEndAccumulatedDepreciation; }
            set { m_YearEndAccumulatedDepreciation = value; }
        }

        public string YearEndBookValue
        {
            get { return m_YearEndBookValue; }
            set { m_YearEndBookValue = value; }
        }

        /// <summary>
        /// Builds an ItemFixedAssetAddRq from this object, sends it, and returns true only when a
        /// non-empty response contains no statusSeverity="Error". Error details and validation text
        /// are appended to statusMessage, and requestText receives the full request XML.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
		{
            // The temporary file name is the startup path plus the current tick count plus ".xml",
            // e.g. "C:\Program Files (x86)\App\<ticks>.xml", which becomes
            // "C:\ProgramData\App\<ticks>.xml" after the replacement below.
            string strFilename = System.Windows.Forms.Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;
            strFilename = strFilename + c.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The "(x86)" form is tested first because replacing plain "Program Files" would
                // turn "Program Files (x86)" into "ProgramData (x86)".
                if (strFilename.Contains("Program Files (x86)"))
                {
                    strFilename = strFilename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strFilename = strFilename.Replace("Program Files", "ProgramData");
                }
            }
            catch
            { }

            try
            {
                // If serialization throws, for example from a property getter, the method stops
                // here and nothing is sent to QuickBooks.
                ObjectXMLSerializer<ItemFixedAssetQBEntry>.Save(this, strFilename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // The file is loaded back only to take the root's inner XML; the document variable is
            // then reused as a fresh document for the request.
            XmlDocument doc = new XmlDocument();
            doc.Load(strFilename);
            string strInner = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();

            // A failed delete is ignored and the temporary file stays on disk.
            try
            {
                // Delete file
                System.IO.File.Delete(strFilename);
            }
            catch (Exception)
            {
            }

            XmlDeclaration xmldecl;
            // Envelope: an ISO-8859-1 declaration, a qbxml processing instruction carrying the
            // version from CommonUtilities, then QBXML/QBXMLMsgsRq with onError="stopOnError".
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmldecl.Encoding = "ISO-8859-1";
            doc.AppendChild(xmldecl);
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");

            XmlElement ItemFixedAssetAddRq = doc.CreateElement("ItemFixedAssetAddRq");
            inner.AppendChild(ItemFixedAssetAddRq);

            XmlElement ItemFixedAssetAdd = doc.CreateElement("ItemFixedAssetAdd");
            ItemFixedAssetAddRq.AppendChild(ItemFixedAssetAdd);

            // These exact-text replacements drop the collection wrapper and empty sales-info
            // elements, leaving any non-empty FixedAssetSalesInfo elements as direct children of
            // ItemFixedAssetAdd.
            strInner = strInner.Replace("<FixedAssetSalesInfoREM />", string.Empty);
            strInner = strInner.Replace("<FixedAssetSalesInfoREM>", string.Empty);
            strInner = strInner.Replace("</FixedAssetSalesInfoREM>", string.Empty);
            strInner = strInner.Replace("<FixedAssetSalesInfo />", string.Empty);
            strInner = strInner.Replace("<FixedAssetSalesInfo></FixedAssetSalesInfo>", string.Empty);

            ItemFixedAssetAdd.InnerXml = strInner;
            // requestText is set before sending, so the caller has the request text even when
            // sending fails.
            requestText = doc.OuterXml;


            string filename = string.Empty;
            string resp = string.Empty;
            try
            {
                // The name returned here is later passed to SaveResponseFile, which pairs the
                // stored response with this request.
                filename = CommonUtilities.GetInstance().SaveRequestFile(doc);

                // In desktop mode the current session is ended and a new one begun under AppName,
                // and the new ticket is stored back in CommonUtilities. Otherwise the stored
                // ticketvalue is used without reopening a session.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Send errors are logged and not rethrown, so resp stays empty and the method
                // reports the validation message below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The finally block runs whether or not sending threw; the response is parsed only
                // when some text came back.
                if (resp != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(resp);

                    // For each add response whose statusSeverity is "Error", the statusMessage
                    // attribute is split on periods and each non-empty piece is appended with
                    // ".\n". For example, "Name is missing. Try again." becomes "Name is
                    // missing.\n Try again.\n", and the trailing empty piece adds nothing. The
                    // requestID is then appended as the error location.
                    XmlNodeList nodeList = doc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemFixedAssetAddRs");
                    foreach (XmlNode node in nodeList)
                    {
                        string stat1 = string.Empty;
                        try
                        {
                            // A missing severity attribute leaves stat1 empty, so that response
                            // node is treated as a non-error.
                            stat1 = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (stat1 == "Error")
                        {
                            string ReqValue = string.Empty;
                            try
                            {
                                ReqValue = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }

                            string  stre = node.Attributes["statusMessage"].Value.ToString();
                            string[] sentences = stre.Split('.');
                            foreach (string temp in sentences)
                            {
                                if (temp != "")
                                    statusMessage = statusMessage + temp + ".\n";
                                if (temp == "")
                                    statusMessage = statusMessage + temp;
                            }

                            statusMessage = statusMessage + "The Error location is " + ReqValue;
                        }
                    }

                    // Each returned item's ListID is written to the shared TxnId; if there are
                    // several, the last one wins.
                    nodeList = doc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemFixedAssetAddRs/ItemFixedAssetRet");

                    foreach (XmlNode node in nodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filename);
                }
                
                   
            }
            // With no response, the text from ValidMessageofItemFixedAsset for this entry is
            // appended. Otherwise success is decided by searching the raw response text for an
            // error severity, independent of the node parsing above.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemFixedAsset(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
                if (resp.Contains("statusSeverity=\"Error\""))
                    return false;
                else
                    return true;
        }

        /// <summary>
        /// Follows the same pipeline as ExportToQuickBooks but builds an ItemFixedAssetModRq.
        /// Sales-info elements are renamed to FixedAssetSalesInfoMod, and the given listID and
        /// editSequence are placed first in the mod element.
        /// </summary>
        public bool UpdateItemFixedAssetInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string strFilename = System.Windows.Forms.Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;
            strFilename = strFilename + c.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (strFilename.Contains("Program Files (x86)"))
                {
                    strFilename = strFilename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strFilename = strFilename.Replace("Program Files", "ProgramData");
                }
            }
            catch
            { }

            try
            {
                ObjectXMLSerializer<ItemFixedAssetQBEntry>.Save(this, strFilename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(strFilename);
            string strInner = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();

            // Delete file
            System.IO.File.Delete(strFilename);

            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmldecl.Encoding = "ISO-8859-1";
            doc.AppendChild(xmldecl);
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");

            XmlElement ItemFixedAssetAddRq = doc.CreateElement("ItemFixedAssetModRq");
            inner.AppendChild(ItemFixedAssetAddRq);

            XmlElement ItemFixedAssetAdd = doc.CreateElement("ItemFixedAssetMod");
            ItemFixedAssetAddRq.AppendChild(ItemFixedAssetAdd);

            strInner = strInner.Replace("<FixedAssetSalesInfoREM />", string.Empty);
            strInner = strInner.Replace("<FixedAssetSalesInfoREM>", string.Empty);
            strInner = strInner.Replace("</FixedAssetSalesInfoREM>", string.Empty);
            // Renames the open and close sales-info tags to the mod element name that the modify
            // request uses; the wrapper tags are removed first, just as in the add path.
            strInner = strInner.Replace("<FixedAssetSalesInfo>", "<FixedAssetSalesInfoMod>");
            strInner = strInner.Replace("</FixedAssetSalesInfo>", "</FixedAssetSalesInfoMod>");

            ItemFixedAssetAdd.InnerXml = strInner;
            // requestText is captured before ListID and EditSequence are inserted below, so it
            // holds the body without those two elements.
            requestText = doc.OuterXml;

            // FirstChild is the first serialized property element. ListID goes before it and
            // EditSequence directly after ListID, so the two lead the mod body. If the body is
            // empty, FirstChild is null and InsertBefore appends ListID as the only child.
            XmlNode FirstChildItemFixedAssets = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemFixedAssetModRq/ItemFixedAssetMod").FirstChild;

            XmlElement ListID = null;
            ListID = doc.CreateElement("ListID");
            ListID.InnerText = listID;
            XmlNode parentChildItemFixedAssets = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemFixedAssetModRq/ItemFixedAssetMod");
            parentChildItemFixedAssets.InsertBefore(ListID, FirstChildItemFixedAssets);

            XmlElement EditSequence = null;
            EditSequence = doc.CreateElement("EditSequence");
            EditSequence.InnerText = editSequence;
            XmlNode iPhoneChildItemFixedAssets = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemFixedAssetModRq/ItemFixedAssetMod");
            iPhoneChildItemFixedAssets.InsertAfter(EditSequence, ListID);


            string filename = string.Empty;
            string resp = string.Empty;
            try
            {
                filename = CommonUtilities.GetInstance().SaveRequestFile(doc);

                // Session handling matches the add path: desktop mode restarts the session, and
                // other modes reuse ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(resp);

                    // Error extraction is the same as in the add path, but it reads
                    // ItemFixedAssetModRs nodes.
                    XmlNodeList nodeList = doc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemFixedAssetModRs");
                    foreach (XmlNode node in nodeList)
                    {
                        string stat1 = string.Empty;
                        try
                        {
                            stat1 = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (stat1 == "Error")
                        {
                            string ReqValue = string.Empty;
                            try
                            {
                                ReqValue = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }

                            string stre = node.Attributes["statusMessage"].Value.ToString();
                            string[] sentences = stre.Split('.');
                            foreach (string temp in sentences)
                            {
                                if(temp!="")
                                    statusMessage = statusMessage + temp + ".\n";
                                if (temp == "")
                                    statusMessage = statusMessage + temp;
                            }

                            statusMessage = statusMessage + "The Error location is " + ReqValue;
                        }
                    }

                    // The ListID of the modified item is stored in TxnId, as in the add path.
                    nodeList = doc1.SelectNodes("/QBXML/QBXMLMsgsRs/ItemFixedAssetModRs/ItemFixedAssetRet");

                    foreach (XmlNode node in nodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filename);
                }
            }
            // The return rule matches ExportToQuickBooks: no response, or any error severity in
            // the response text, gives false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemFixedAsset(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
                if (resp.Contains("statusSeverity=\"Error\""))
                    return false;
                else
                    return true;
        
        }
        
    }
}
