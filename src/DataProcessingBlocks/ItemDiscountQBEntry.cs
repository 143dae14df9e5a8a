/*
 * Represents a discount item and sends it to QuickBooks as a qbXML add or modify request. Both
 * send methods serialize this object to a temporary file and keep the children of its root. They
 * wrap those children in a QBXML envelope and send it through the shared CommonUtilities request
 * processor. They then read the response to extend statusMessage and record the returned ListID.
 * The static TransactionImporter.rdbdesktopbutton flag chooses the session handling, and a call
 * succeeds only when a non-empty response has no statusSeverity="Error" text.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using QuickBookEntities;

namespace DataProcessingBlocks
{

    /// <summary>
    /// The send methods keep only the children of the saved root element, so this root name never
    /// reaches QuickBooks.
    /// </summary>
    [XmlRoot("ItemDiscountQBEntry", Namespace = "", IsNullable = false)]
    public class ItemDiscountQBEntry
    {

        private string m_Name;
        private BarCode m_BarCode;
        private string m_IsActive;
        private ParentRef m_ParentRef;
        private string m_ItemDesc;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_DiscountRate;
        private string m_DiscountRatePercent;
        private AccountRef m_AccountRef;
        private ClassRef m_ClassRef;
        #region "Constructor"
        public ItemDiscountQBEntry()
        {
        }

        #endregion

        #region Public Properties
 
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

        public BarCode BarCode
        {
            get
            {
                return m_BarCode;
            }
            set
            {
                m_BarCode = value;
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

        public ClassRef ClassRef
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

        public ParentRef ParentRef
        {
            get
            {
                return m_ParentRef;
            }
            set
            {
                m_ParentRef = value;
            }
        }

        public string ItemDesc
        {
            get
            {
                return m_ItemDesc;
            }
            set
            {
                m_ItemDesc = value;
            }
        }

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

        public string DiscountRate
        {
            get
            {
     
                   return m_DiscountRate;
            }
            set
            {
                    m_DiscountRate = value;
            }
        }

        public string DiscountRatePercent
        {
            get
            {
   
                return m_DiscountRatePercent;
            }
            set
            {
                m_DiscountRatePercent = value;
            }
        }

        public AccountRef AccountRef
        {
            get
            {
                return m_AccountRef;
            }
            set
            {
                m_AccountRef = value;
            }
        }

        #endregion
        /// <summary>
        /// Builds and sends an ItemDiscountAddRq. statusMessage is only appended to, never cleared,
        /// and requestText receives the full request XML. Returns false when serialization fails,
        /// when no response comes back, or when the response reports an error.
        /// </summary>
        public Boolean ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string proDir = System.Windows.Forms.Application.StartupPath;
            string resFile = proDir + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // Redirects a path under a Program Files folder to the same relative path under
                // ProgramData. For example, C:\Program Files (x86)\App\1.xml becomes
                // C:\ProgramData\App\1.xml. The (x86) form is tested first because replacing plain
                // "Program Files" inside it would leave " (x86)" behind.
                if (resFile.Contains("Program Files (x86)"))
                {
                    resFile = resFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    resFile = resFile.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // Any failure to save is reported as invalid mapping data and ends the call before
                // anything is sent.
                DataProcessingBlocks.ObjectXMLSerializer<DataProcessingBlocks.ItemDiscountQBEntry>.Save(this, resFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument xdoc = new XmlDocument();
            xdoc.Load(resFile);
            // Only the inner XML of the saved root is kept, so the serialized fields can be placed
            // directly under ItemDiscountAdd below.
            string resXmlFile = xdoc.DocumentElement.InnerXml;
            xdoc = new XmlDocument();
            try
            {
                // Delete failures are ignored, since the XML is already held in memory.
                System.IO.File.Delete(resFile);
            }
            catch (Exception)
            {
            }

            // Builds the envelope: XML declaration, a qbxml processing instruction with the
            // version from CommonUtilities.SuportedVersion, then
            // QBXML/QBXMLMsgsRq/ItemDiscountAddRq/ItemDiscountAdd. The stopOnError attribute tells
            // QuickBooks to stop at the first failing request.
            xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xdoc.AppendChild(xdoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = xdoc.CreateElement("QBXML");
            xdoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = xdoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement ItemDiscountAddRq = xdoc.CreateElement("ItemDiscountAddRq");
            qbXMLMsgsRq.AppendChild(ItemDiscountAddRq);
            System.Xml.XmlElement ItemDiscountAdd = xdoc.CreateElement("ItemDiscountAdd");
            ItemDiscountAddRq.AppendChild(ItemDiscountAdd);
            // Setting InnerXml parses the serialized fields into this document as children of
            // ItemDiscountAdd.
            ItemDiscountAdd.InnerXml = resXmlFile;
            string strcreateqb = string.Empty;
            requestText = xdoc.OuterXml;
            string reqResponseFileName = string.Empty;
            string str = string.Empty;
            try
            {
                // Saves the request first and reuses the returned name later to save the matching
                // response.
                reqResponseFileName = CommonUtilities.GetInstance().SaveRequestFile(xdoc);
                // In desktop mode, the current session is ended and a new one begun before every
                // request, with the new ticket stored back in CommonUtilities. Otherwise the
                // existing ticketvalue is used as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    str = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xdoc.OuterXml);
                }
                else
                {
                    str = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xdoc.OuterXml);
                }

            }
            catch (Exception exception)
            {
                // Failures while saving or sending are only logged. str then stays empty, and the
                // empty-response branch below reports the failure.
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
            }
            finally
            {
                // Runs even after an exception, but parses the response only when some text came
                // back.
                if (str != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(str);
                    XmlNodeList oNodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemDiscountAddRs");
                    foreach (XmlNode oNode in oNodeList)
                    {
                        string strStatus = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute leaves strStatus empty, so that
                            // node is not treated as an error.
                            strStatus = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (strStatus == "Error")
                        {
                            string strError = string.Empty;
                            try
                            {
                                strError = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Splits the message on '.' and adds each non-empty piece back with
                            // ".\n". For example, "Name is missing. Check data." splits into "Name
                            // is missing", " Check data" and "", which gives "Name is missing.\n
                            // Check data.\n". Empty pieces add nothing.
                            string[] strarray = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string item in strarray)
                            {
                                if (item != "")
                                {
                                    statusMessage = statusMessage + item + ".\n";
                                }
                                if (item == "")
                                {
                                    statusMessage = statusMessage + item;
                                }
                            }
                            // The requestID, or an empty string if that attribute is absent, is
                            // appended as the error location.
                            statusMessage = statusMessage + "The Error location is " + strError;
                        }
                    }
                    XmlNodeList NodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemDiscountAddRs/ItemDiscountRet");
                    // If several ItemDiscountRet nodes come back, TxnId keeps the ListID of the
                    // last one.
                    foreach (XmlNode oNode in NodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;
                    }
                    // Stores the response under the name returned when the request was saved.
                    CommonUtilities.GetInstance().SaveResponseFile(str, reqResponseFileName);

                }

            }
            // An empty response means nothing came back. The message then gets the text from
            // ValidMessageofItemDiscount for this entry, set between newline-space separators.
            if (str == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemDiscount(this);

                statusMessage = statusMessage + "\n ";

                return false;

            }
            // A plain text search fails the call on any error severity anywhere in the response,
            // including ones already added to statusMessage above.
            if (str.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Follows the same flow as ExportToQuickBooks but sends an ItemDiscountModRq. The item to
        /// change is identified by listID and editSequence, which become the first two children of
        /// ItemDiscountMod.
        /// </summary>
        public Boolean UpdateItemDiscountInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string proDir = System.Windows.Forms.Application.StartupPath;
            string resFile = proDir + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (resFile.Contains("Program Files (x86)"))
                {
                    resFile = resFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    resFile = resFile.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // As in the add path, a failure to save ends the call with the invalid-mapping
                // message.
                DataProcessingBlocks.ObjectXMLSerializer<DataProcessingBlocks.ItemDiscountQBEntry>.Save(this, resFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument xdoc = new XmlDocument();
            xdoc.Load(resFile);
            string resXmlFile = xdoc.DocumentElement.InnerXml;
            xdoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(resFile);
            }
            catch (Exception)
            {
            }

            xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xdoc.AppendChild(xdoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = xdoc.CreateElement("QBXML");
            xdoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = xdoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement ItemDiscountModRq = xdoc.CreateElement("ItemDiscountModRq");
            qbXMLMsgsRq.AppendChild(ItemDiscountModRq);
            System.Xml.XmlElement ItemDiscountMod = xdoc.CreateElement("ItemDiscountMod");
            ItemDiscountModRq.AppendChild(ItemDiscountMod);
            ItemDiscountMod.InnerXml = resXmlFile;
            string strcreateqb = string.Empty;
            // requestText is captured here, before ListID and EditSequence are inserted below, so
            // it holds the request without those two elements.
            requestText = xdoc.OuterXml;

            // FirstChild is the first serialized field. If there are none, it is null and
            // InsertBefore appends ListID, which still leaves it first.
            XmlNode outterXml = xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemDiscountModRq/ItemDiscountMod").FirstChild;
            XmlElement ListID = xdoc.CreateElement("ListID");
            XmlNode nodelist = xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemDiscountModRq/ItemDiscountMod");
            nodelist.InsertBefore(ListID, outterXml).InnerText = listID;

            XmlElement EditSequence = xdoc.CreateElement("EditSequence");
            XmlNode nodeEditList = xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemDiscountModRq/ItemDiscountMod");

            // EditSequence goes directly after ListID, so the order is ListID, EditSequence, then
            // the serialized fields.
            nodeEditList.InsertAfter(EditSequence, ListID).InnerText = editSequence;
            string reqResponseFileName = string.Empty;
            string str = string.Empty;
            try
            {

                reqResponseFileName = CommonUtilities.GetInstance().SaveRequestFile(xdoc);
                // Uses the same session handling as the add path: a fresh desktop session per
                // request, or the stored ticketvalue otherwise.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    str = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xdoc.OuterXml);
                }
                else
                {
                    str = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xdoc.OuterXml);
                }

            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
            }
            finally
            {
                if (str != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(str);
                    // Error nodes are read from ItemDiscountModRs and turned into message text the
                    // same way as in the add path.
                    XmlNodeList oNodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemDiscountModRs");
                    foreach (XmlNode oNode in oNodeList)
                    {
                        string strStatus = string.Empty;
                        try
                        {
                            strStatus = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (strStatus == "Error")
                        {
                            string strError = string.Empty;
                            try
                            {
                                strError = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            string[] strarray = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string item in strarray)
                            {
                                if (item != "")
                                {
                                    statusMessage = statusMessage + item + ".\n";
                                }
                                if (item == "")
                                {
                                    statusMessage = statusMessage + item;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strError;
                        }
                    }
                    // Reads ItemDiscountRet from the modify response, so TxnId is set to the
                    // modified item's ListID.
                    XmlNodeList NodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemDiscountModRs/ItemDiscountRet");
                    foreach (XmlNode oNode in NodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(str, reqResponseFileName);

                }

            }
            // With no response, the same validation text as in the add path is appended, and the
            // call fails.
            if (str == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemDiscount(this);

                statusMessage = statusMessage + "\n ";

                return false;

            }
            // As in the add path, any error severity text in the response fails the call.
            if (str.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Plain collection of discount entries that adds no members to Collection&lt;T&gt;.
    /// </summary>
    public class ItemDiscountQBEntryCollection : System.Collections.ObjectModel.Collection<ItemDiscountQBEntry>
    {
    }
}
