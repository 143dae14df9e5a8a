/*
 * Models a QuickBooks payment item and sends it as a qbXML ItemPaymentAdd or ItemPaymentMod
 * request. Both send methods serialize the entry to a temporary XML file, take the root's inner
 * XML as the request body, wrap it in a QBXML envelope with stopOnError, and pass it to the
 * CommonUtilities request processor under a new or existing session ticket. There are no line
 * collections, so the body is used without text rewriting, and the modify path only puts ListID
 * and EditSequence first. Response errors are appended to statusMessage, a returned ListID is
 * stored in TxnId, and the result is true only for a non-empty response without an Error severity.
 */
using System;
using QuickBookEntities;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Every member holds a single value; null properties are left out by the XML serializer, so
    /// only the fields that were set appear in the request body.
    /// </summary>
    [XmlRoot("ItemPaymentQBEntry", Namespace = "", IsNullable = false)]
    public class ItemPaymentQBEntry
    {
        string m_Name;
        BarCode m_BarCode;
        string m_IsActive;
        string m_ItemDesc;
        DepositToAccountRef m_DepositToAccountRef;
        PaymentMethodRef m_PaymentMethodRef;
        ClassRef m_ClassRef;

        public ItemPaymentQBEntry()
        {
        }
        

        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        public BarCode BarCode
        {
            get { return this.m_BarCode; }
            set { this.m_BarCode = value; }
        }
        public string IsActive
        {
            get { return this.m_IsActive; }
            set { this.m_IsActive = value; }
        }

        public ClassRef ClassRef
        {
            get { return this.m_ClassRef; }
            set { this.m_ClassRef = value; }
        }

        public string ItemDesc
        {
            get { return this.m_ItemDesc; }
            set { this.m_ItemDesc = value; }
        }

        public DepositToAccountRef DepositToAccountRef
        {
            get { return this.m_DepositToAccountRef; }
            set { this.m_DepositToAccountRef = value; }
        }

        public PaymentMethodRef PaymentMethodRef
        {
            get { return this.m_PaymentMethodRef; }
            set { this.m_PaymentMethodRef = value; }
        }

        /// <summary>
        /// Builds and sends an ItemPaymentAdd request for this entry. statusMessage is only
        /// appended to, and requestText receives the full request; false comes back on
        /// serialization failure, on an empty response, or when the response text contains an Error
        /// severity.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string tempFolder = Application.StartupPath;
            char seperator = Path.DirectorySeparatorChar;
            //Create a new request xml file.
            string tempFilePath = tempFolder + seperator + DateTime.Now.Ticks + ".xml";
            // A path under Program Files (x86) or Program Files is moved under ProgramData; the
            // (x86) form is tested first so that segment is replaced whole rather than leaving
            // ProgramData (x86).
            try
            {
                if (tempFilePath.Contains("Program Files (x86)"))
                {
                    tempFilePath = tempFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {

                    tempFilePath = tempFilePath.Replace("Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            // A serialization exception stops the export before any request exists; the caller
            // gets the invalid-mapping message and requestText is left unchanged.
            try
            {
                ObjectXMLSerializer<ItemPaymentQBEntry>.Save(this, tempFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Loading the file and taking InnerXml drops the ItemPaymentQBEntry root, leaving only
            // the property elements as the body of ItemPaymentAdd.
            XmlDocument versionDoc = new XmlDocument();
            versionDoc.Load(tempFilePath);
            string innerObjectData = versionDoc.DocumentElement.InnerXml;

            XmlDocument requestXmlDoc = new XmlDocument();

            // Deleting the temporary file is best effort; an exception here is swallowed and the
            // export continues.
            try { System.IO.File.Delete(tempFilePath); }
            catch (Exception)
            { }

            //Add the Prolog
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The version comes from CommonUtilities.SuportedVersion, the same source used by the
            // other request builders in this document.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Add the root element
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");


            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemPaymentAddRq = requestXmlDoc.CreateElement("ItemPaymentAddRq");
            qbXMLMsgsRq.AppendChild(itemPaymentAddRq);

            XmlElement itemPaymentAdd = requestXmlDoc.CreateElement("ItemPaymentAdd");
            itemPaymentAddRq.AppendChild(itemPaymentAdd);

                // The serialized body goes in as is, since this type has no wrapper elements to
                // strip or rename.
                itemPaymentAdd.InnerXml = innerObjectData;
            
            // requestText is set before sending, so the caller has the request even if sending
            // fails.
            requestText = requestXmlDoc.OuterXml;
            string reqXML = string.Empty;
            string resXML = string.Empty;
            try
            {
                // The value returned by SaveRequestFile is kept in reqXML and later passed to
                // SaveResponseFile with the response.
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                #region Session Begin

                // With the desktop option set, the current session is ended and a new one begun
                // for AppName, and its ticket replaces QBSessionTicket; otherwise the stored
                // ticketvalue is used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }

                #endregion
                
            }
            catch (Exception ex)
            {
                // Failures while saving or sending are only logged; resXML stays empty and the
                // method later returns false with the validation message.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                
            }
            finally
            {
                // Runs whether or not sending threw; only a non-empty response is parsed and
                // saved.
                if (resXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resXML);
                    // Each ItemPaymentAddRs with statusSeverity Error contributes its message; a
                    // missing statusSeverity or requestID attribute is treated as empty.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemPaymentAddRs"))
                    {
                        string st = string.Empty;
                        try
                        {
                            st = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (st == "Error")
                        {
                           
                            string reqID = string.Empty;
                            try
                            {
                                reqID = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // Splitting on periods re-ends each piece with a period and newline:
                            // A. B becomes "A.\n B.\n", so a period is added even where the
                            // original text had none at the end.
                            string[] codes = aNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string s in codes)
                            {
                                if (s != "")
                                {

                                    statusMessage += (s + ".\n");
                                }
                                if (s == "")
                                {

                                    statusMessage += s;
                                }

                            }
                            statusMessage += ("The Error location is " + reqID);
                        }
                    }
                    // The new item's ListID is written to the shared TxnId; if several were
                    // returned, the last one would remain.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemPaymentAddRs/ItemPaymentRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = aNode["ListID"].InnerText;
                    }
                   
                    CommonUtilities.GetInstance().SaveResponseFile(resXML, reqXML);
                }
            }
            // An empty response is reported with the ValidMessageofItemPayment text for this
            // entry, framed by newlines.
            if (resXML == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofItemPayment(this);
                statusMessage += "\n ";
                return false;
            }
            else if (resXML.Contains("statusSeverity=\"Error\""))
            {
                // Any occurrence of statusSeverity="Error" in the response text fails the call;
                // other severities return true.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as ExportToQuickBooks but sends an ItemPaymentModRq for the existing item
        /// given by listID, with editSequence placed in the body; response handling reads the Mod
        /// element names.
        /// </summary>
        public bool UpdateItemPaymentInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string tempFolder = Application.StartupPath;
            char seperator = Path.DirectorySeparatorChar;
            //Create a new request xml file.
            string tempFilePath = tempFolder + seperator + DateTime.Now.Ticks + ".xml";
            try
            {
                if (tempFilePath.Contains("Program Files (x86)"))
                {
                    tempFilePath = tempFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {

                    tempFilePath = tempFilePath.Replace("Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            try
            {
                ObjectXMLSerializer<ItemPaymentQBEntry>.Save(this, tempFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument versionDoc = new XmlDocument();
            versionDoc.Load(tempFilePath);
            string innerObjectData = versionDoc.DocumentElement.InnerXml;

            XmlDocument requestXmlDoc = new XmlDocument();

            try { System.IO.File.Delete(tempFilePath); }
            catch (Exception)
            { }

            //Add the Prolog
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Add the root element
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");


            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemPaymentModRq = requestXmlDoc.CreateElement("ItemPaymentModRq");
            qbXMLMsgsRq.AppendChild(itemPaymentModRq);

            XmlElement itemPaymentMod = requestXmlDoc.CreateElement("ItemPaymentMod");
            itemPaymentModRq.AppendChild(itemPaymentMod);

            // The body is used as serialized, with no element renames, unlike the other-charge
            // modify path.
            itemPaymentMod.InnerXml = innerObjectData;
            // requestText is captured here, before ListID and EditSequence are inserted, so the
            // caller's copy does not contain them.
            requestText = requestXmlDoc.OuterXml;

            // ListID is placed before the first serialized property and EditSequence right after
            // it; when the body is empty, FirstChild is null and InsertBefore appends ListID.
            XmlNode oNode = requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemPaymentModRq/ItemPaymentMod").FirstChild;
            XmlElement newLISTID = requestXmlDoc.CreateElement("ListID");
            requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemPaymentModRq/ItemPaymentMod").InsertBefore(newLISTID, oNode).InnerText = listID;

            XmlElement newEditSequence = requestXmlDoc.CreateElement("EditSequence");
            requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemPaymentModRq/ItemPaymentMod").InsertAfter(newEditSequence, newLISTID).InnerText = editSequence;
           

            string reqXML = string.Empty;
            string resXML = string.Empty;
            try
            {
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                #region Session Begin

                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }

                #endregion

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resXML);
                    // Error collection mirrors the add path but reads ItemPaymentModRs nodes.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemPaymentModRs"))
                    {
                        string st = string.Empty;
                        try
                        {
                            st = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (st == "Error")
                        {
                          
                            string reqID = string.Empty;
                            try
                            {
                                reqID = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] codes = aNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string s in codes)
                            {
                                if (s != "")
                                {

                                    statusMessage += (s + ".\n");
                                }
                                if (s == "")
                                {

                                    statusMessage += s;
                                }

                            }
                            statusMessage += ("The Error location is " + reqID );
                        }
                    }
                    // The modified item's ListID from ItemPaymentRet is stored in TxnId.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemPaymentModRs/ItemPaymentRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = aNode["ListID"].InnerText;
                    }
                   
                    CommonUtilities.GetInstance().SaveResponseFile(resXML, reqXML);
                }
            }
            // Outcome rules match ExportToQuickBooks: no response gives false with the validation
            // message, and an Error severity anywhere gives false.
            if (resXML == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofItemPayment(this);
                statusMessage += "\n ";
                return false;
            }
            else if (resXML.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }

            return true;
        }
    }
}
