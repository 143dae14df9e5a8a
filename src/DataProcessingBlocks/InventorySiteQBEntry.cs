/*
 * Sends one inventory site to QuickBooks as a qbXML add or modify request and turns the reply into
 * a status message and a success flag. Each send method serializes the object to a temporary file,
 * reads back the element body, and wraps it in a QBXML/QBXMLMsgsRq envelope. It then sends the
 * request through the shared CommonUtilities session, either on a fresh desktop session or on a
 * stored ticket. From the reply it appends error text to statusMessage, and stores the returned
 * ListID in CommonUtilities.TxnId. It also adds site/parent pairs to shared lists there.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// This is a entity class.contains Inventory Site Detail
    /// </summary>
    public class InventorySiteQBEntry
    {
        /// <summary>
        /// All fields are written by XmlSerializer in declaration order, and that order becomes the
        /// child element order of the request body.
        /// </summary>
        private string m_ListID;
        private string m_Name;
        private string m_IsActive;
        private ParentSiteRef m_ParentSiteRef;
        private string m_SiteDesc;
        private string m_Contact;
        private string m_Phone;
        private string m_Fax;
        private string m_Email;
        /// <summary>
        /// Starts as an empty collection so the serializer and callers can add addresses without a
        /// null check.
        /// </summary>
        private Collection<SiteAddress> m_SiteAddress = new Collection<SiteAddress>();

        public String ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public String Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public String IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public ParentSiteRef ParentSiteRef
        {
            get { return m_ParentSiteRef; }
            set { m_ParentSiteRef = value; }
        }
        public String SiteDesc
        {
            get { return m_SiteDesc; }
            set { m_SiteDesc = value; }
        }
        public String Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }
        public String Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }
        public String Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }
        public String Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }
        /// <summary>
        /// The SiteAddressREM wrapper element is stripped from the request text later, which leaves
        /// the SiteAddress elements as direct children of the request element.
        /// </summary>
        [XmlArray("SiteAddressREM")]
        public Collection<SiteAddress> SiteAddress
        {
            get { return m_SiteAddress; }
            set { m_SiteAddress = value; }
        }
        /// <summary>
        /// Builds and sends an InventorySiteAddRq. It returns false if serialization fails, if no
        /// response arrives, or if the response contains any Error severity, and true otherwise.
        /// The rowcount parameter is not read.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string szFilePath = Application.StartupPath;

            string szRequestFilePath;
            // The temporary file name is the current tick count, so it is unique for each call
            // made at a different tick, e.g. C:\Program Files (x86)\App\638000000000000000.xml.
            szRequestFilePath = szFilePath + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The x86 form is checked first because "Program Files" is a prefix of it;
                // replacing the shorter text first would turn C:\Program Files (x86)\App into
                // C:\ProgramData (x86)\App.
                if (szRequestFilePath.Contains("Program Files (x86)"))
                {
                    szRequestFilePath = szRequestFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    szRequestFilePath = szRequestFilePath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // If serialization throws, the method stops before any request is built and adds a
                // mapping message to statusMessage.
                ObjectXMLSerializer<InventorySiteQBEntry>.Save(this, szRequestFilePath);
            }

            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }



            XmlDocument inventorySiteAdd = new XmlDocument();
            inventorySiteAdd.Load(szRequestFilePath);
            // InnerXml of the root keeps only the serialized child elements and drops the root
            // element itself, so the fields can be placed under the qbXML request element.
            string strrequest = inventorySiteAdd.DocumentElement.InnerXml;
            inventorySiteAdd = null;
            try
            {
                // The temporary file is only needed to obtain the XML text, so a failed delete is
                // ignored.
                File.Delete(szRequestFilePath);
            }
            catch (Exception)
            { }
            inventorySiteAdd = new System.Xml.XmlDocument();
            inventorySiteAdd.AppendChild(inventorySiteAdd.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbXML version in the processing instruction comes from
            // CommonUtilities.SuportedVersion.
            inventorySiteAdd.AppendChild(inventorySiteAdd.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outer = inventorySiteAdd.CreateElement("QBXML");
            inventorySiteAdd.AppendChild(outer);
            System.Xml.XmlElement inner = inventorySiteAdd.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            // With stopOnError, QuickBooks stops processing the message set at the first failing
            // request.
            inner.SetAttribute("onError", "stopOnError");

            XmlElement subInner = inventorySiteAdd.CreateElement("InventorySiteAddRq");
            inner.AppendChild(subInner);
            XmlElement subInner1 = inventorySiteAdd.CreateElement("InventorySiteAdd");
            subInner.AppendChild(subInner1);

            // This removes the wrapper tags around the addresses, in both open/close and
            // self-closing form. It also removes empty ListID and Name elements, so unset values
            // are not sent as empty tags.
            strrequest = strrequest.Replace("<SiteAddressREM>", string.Empty);
            strrequest = strrequest.Replace("</SiteAddressREM>", string.Empty);
            strrequest = strrequest.Replace("<SiteAddressREM />", string.Empty);
            strrequest = strrequest.Replace("<ListID />", string.Empty);
            strrequest = strrequest.Replace("<Name />", string.Empty);
            subInner1.InnerXml = strrequest;

            string resp = string.Empty;
            // requestText receives the full request, envelope included, for the caller to show or
            // log.
            requestText = inventorySiteAdd.OuterXml;
            string strFilePath = string.Empty;
            try
            {
                strFilePath = CommonUtilities.GetInstance().SaveRequestFile(inventorySiteAdd);
                // In desktop mode the current session is ended and a new one begun for AppName.
                // The new ticket is stored back in CommonUtilities.QBSessionTicket, where later
                // requests will find it.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inventorySiteAdd.OuterXml);
                }
                else
                {
                    // Otherwise the request goes out on the ticket already held in
                    // CommonUtilities.ticketvalue.
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inventorySiteAdd.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged; resp stays empty and the check after the finally
                // block returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                // The finally block runs whether or not sending threw, but it only parses the
                // reply when some response text arrived.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDoc = new System.Xml.XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteAddRs"))
                    {
                        // The statusSeverity attribute is read directly here, unlike in the modify
                        // method, which guards the read.
                        if (childrenNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string szRequestID = string.Empty;
                            try
                            {
                                szRequestID = childrenNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // The message is split on periods and each non-empty piece is
                            // re-terminated with a newline. E.g. "Name is missing. Check input."
                            // gives "Name is missing.\n Check input.\n", and the trailing empty
                            // piece adds nothing.
                            string[] sArray = childrenNode.Attributes["statusMessage"].Value.ToString().Split('.');


                            foreach (string data in sArray)
                            {
                                if (data != "")
                                {
                                    statusMessage = statusMessage + data + ".\n";
                                }
                                if (data == "")
                                {
                                    statusMessage = statusMessage + data;
                                }
                            }
                            // The requestID attribute, when present, is appended so the message
                            // points to the failing request.
                            if ((szRequestID != string.Empty))
                            {
                                statusMessage = statusMessage + "The Error location is " + szRequestID;
                            }

                        }
                    }
                    string szListID = "";
                    string szFullName = "";
                    string szTitle = "";

                    // szTitle receives the returned ListID and szListID the returned Name. If
                    // several InventorySiteRet nodes exist, the last one wins.
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteAddRs/InventorySiteRet"))
                    {
                        szTitle = childrenNode["ListID"].InnerText;
                        szListID = childrenNode["Name"].InnerText;

                        // The new site's ListID becomes CommonUtilities.TxnId, which is shared
                        // state the rest of the program can read.
                        CommonUtilities.GetInstance().TxnId = szTitle;
                    }

                    // szFullName stays empty when the returned site has no ParentSiteRef.
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteAddRs/InventorySiteRet/ParentSiteRef"))
                    {
                        szFullName = childrenNode["FullName"].InnerText;
                    }
                    // The tuples are added even when no InventorySiteRet came back, in which case
                    // their fields are empty strings.
                    CommonUtilities.GetInstance().listParentClass.Add(new Tuple<string, string>(szTitle, szFullName));
                    CommonUtilities.GetInstance().listParentWithChild.Add(new Tuple<string, string, string>(szTitle, szListID, szFullName));

                    // The response is saved next to the request file path returned by
                    // SaveRequestFile.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, strFilePath);
                }
            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Success is decided by a plain text search of the raw response, so only an Error
            // severity anywhere fails it and warnings still return true.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Builds and sends an InventorySiteModRq in the same way as the add method, but it puts
        /// listID and editSequence at the front of the InventorySiteMod element. It returns false
        /// on serialization failure, when no response arrives, or on any Error severity.
        /// </summary>
        public bool UpdateInventorySiteInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string szFilePath = Application.StartupPath;

            string szRequestFilePath;
            szRequestFilePath = szFilePath + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (szRequestFilePath.Contains("Program Files (x86)"))
                {
                    szRequestFilePath = szRequestFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    szRequestFilePath = szRequestFilePath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            try
            {
                ObjectXMLSerializer<InventorySiteQBEntry>.Save(this, szRequestFilePath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }



            // The serialize, read-back and delete steps match the add method, including the
            // ProgramData path substitution.
            XmlDocument inventorySiteMod = new XmlDocument();
            inventorySiteMod.Load(szRequestFilePath);
            string strrequest = inventorySiteMod.DocumentElement.InnerXml;
            inventorySiteMod = null;
            try
            {
                File.Delete(szRequestFilePath);
            }
            catch (Exception)
            { }

            inventorySiteMod = new System.Xml.XmlDocument();
            inventorySiteMod.AppendChild(inventorySiteMod.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inventorySiteMod.AppendChild(inventorySiteMod.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outer = inventorySiteMod.CreateElement("QBXML");
            inventorySiteMod.AppendChild(outer);
            System.Xml.XmlElement inner = inventorySiteMod.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");

            XmlElement subInner = inventorySiteMod.CreateElement("InventorySiteModRq");
            inner.AppendChild(subInner);
            XmlElement subInner1 = inventorySiteMod.CreateElement("InventorySiteMod");
            subInner.AppendChild(subInner1);

            strrequest = strrequest.Replace("<SiteAddressREM>", string.Empty);
            strrequest = strrequest.Replace("</SiteAddressREM>", string.Empty);
            strrequest = strrequest.Replace("<SiteAddressREM />", string.Empty);
            strrequest = strrequest.Replace("<ListID />", string.Empty);
            // An empty serialized ListID is removed here, because the ListID used to identify the
            // site is inserted from the listID parameter below.
            strrequest = strrequest.Replace("<Name />", string.Empty);

            subInner1.InnerXml = strrequest;

            // requestText is taken before ListID and EditSequence are inserted, so the text given
            // to the caller lacks them while the request actually sent includes them.
            requestText = inventorySiteMod.OuterXml;

            // When the body is empty, firstSubNode is null, and InsertBefore then appends ListID
            // as the only child.
            XmlNode firstSubNode = inventorySiteMod.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventorySiteModRq/InventorySiteMod").FirstChild;
            
            
            XmlElement ListID = inventorySiteMod.CreateElement("ListID");
            inventorySiteMod.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventorySiteModRq/InventorySiteMod").InsertBefore(ListID, firstSubNode).InnerText = listID;
            XmlElement EditSequence = inventorySiteMod.CreateElement("EditSequence");
            // EditSequence goes directly after ListID, so the order is ListID, EditSequence, then
            // the serialized fields.
            inventorySiteMod.SelectSingleNode("/QBXML/QBXMLMsgsRq/InventorySiteModRq/InventorySiteMod").InsertAfter(EditSequence, ListID).InnerText = editSequence;


            string strFilePath = string.Empty;
            string resp1 = string.Empty;
            try
            {
                strFilePath = CommonUtilities.GetInstance().SaveRequestFile(inventorySiteMod);

                // The session handling matches the add method: a fresh session in desktop mode,
                // otherwise the stored ticket.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inventorySiteMod.OuterXml);
                }
                else
                {

                    resp1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inventorySiteMod.OuterXml);
                }

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                if (resp1 != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDoc = new System.Xml.XmlDocument();
                    outputXMLDoc.LoadXml(resp1);
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteModRs"))
                    {
                        string respstatus = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute leaves respstatus empty, so that
                            // node is not treated as an error.
                            respstatus = childrenNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (respstatus == "Error")
                        {
                            string szRequestID = string.Empty;
                            try
                            {
                                szRequestID = childrenNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // The same period-split message formatting as in the add method
                            // applies to the modify error text.
                            string[] sArray = childrenNode.Attributes["statusMessage"].Value.ToString().Split('.');


                            foreach (string data in sArray)
                            {
                                if (data != "")
                                {
                                    statusMessage = statusMessage + data + ".\n";
                                }
                                if (data == "")
                                {
                                    statusMessage = statusMessage + data;
                                }
                            }
                            if ((szRequestID != string.Empty))
                            {
                                statusMessage = statusMessage + "The Error location is " + szRequestID;
                            }

                        }
                    }
                    string szListID = "";
                    string szFullName = "";
                    string szTitle = "";

                    // The returned ListID and Name are recorded the same way as after an add, and
                    // TxnId takes the last ListID found.
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteModRs/InventorySiteRet"))
                    {
                        szTitle = childrenNode["ListID"].InnerText;
                        szListID = childrenNode["Name"].InnerText;

                        CommonUtilities.GetInstance().TxnId = szTitle;
                    }
                    foreach (System.Xml.XmlNode childrenNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/InventorySiteModRs/InventorySiteRet/ParentSiteRef"))
                    {
                        szFullName = childrenNode["FullName"].InnerText;
                    }
                    CommonUtilities.GetInstance().listParentClass.Add(new Tuple<string, string>(szTitle, szFullName));
                    CommonUtilities.GetInstance().listParentWithChild.Add(new Tuple<string, string, string>(szTitle, szListID, szFullName));
                    CommonUtilities.GetInstance().SaveResponseFile(resp1, strFilePath);
                }
            }
            if (resp1 == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // With no response, the message from CommonUtilities.ValidMessageofInventorySite
                // for this entry is appended between blank lines.
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInventorySite(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // As with the add method, success depends only on whether the raw response text
            // contains an Error severity.
            if (resp1.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
