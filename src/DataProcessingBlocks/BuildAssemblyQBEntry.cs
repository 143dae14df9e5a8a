/*
 * Holds the fields of one assembly build and sends them to QuickBooks as a qbXML BuildAssemblyAdd
 * or BuildAssemblyMod request. Each send method first serializes the object to a temporary XML
 * file. It reads back only the root's child elements, deletes the file, and wraps those elements
 * in a QBXML envelope. The request is saved, then processed through the shared CommonUtilities
 * request processor, either in a freshly begun session or with an existing ticket value. The reply
 * is scanned for Error statuses, whose text is appended to the caller's statusMessage. In two of
 * the three methods, the returned TxnID is also stored in CommonUtilities.
 */
using System;
using System.IO;
using System.Xml;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The serialized root is named BuildAssemblyQBEntry with no namespace. Every send method drops
    /// this root and keeps only its child elements, so the element names inside it are what reach
    /// QuickBooks.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("BuildAssemblyQBEntry", Namespace = "", IsNullable = false)]
    public class BuildAssemblyQBEntry
    {
        #region Private Members
        /// <summary>
        /// Each field backs one public property and starts null. QuantityToBuild, TxnDate and
        /// MarkPendingIfRequired are held as strings, so this class does no numeric, date or
        /// boolean parsing; their text goes into the request as serialized.
        /// </summary>
        private QuickBookEntities.InventorySiteLocationRef m_InventorySiteLocationRef;
        private QuickBookEntities.ItemInventoryAssemblyRef m_ItemInventoryAssemblyRef;
        private QuickBookEntities.InventorySiteRef m_InventorySiteRef;
        private string m_SerialNumber;
        private string m_LotNumber;
        private string m_TxnDate;
        private string m_RefNumber;
        private string m_Memo;
        private string m_QuantityToBuild;
        private string m_MarkPendingIfRequired;
        #endregion

        /// <summary>
        /// Leaves every field null; callers set the properties before calling a send method.
        /// </summary>
        public BuildAssemblyQBEntry()
        {
        }

        #region Public Properties

        /// <summary>
        /// The three reference properties are QuickBookEntities objects; the remaining properties
        /// are plain strings.
        /// </summary>
        public QuickBookEntities.ItemInventoryAssemblyRef ItemInventoryAssemblyRef
        {
            get { return m_ItemInventoryAssemblyRef; }
            set { m_ItemInventoryAssemblyRef = value; }
        }
        public QuickBookEntities.InventorySiteRef InventorySiteRef
        {
            get { return m_InventorySiteRef; }
            set { m_InventorySiteRef = value; }
        }
        public QuickBookEntities.InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }
        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }
        public string LotNumber
        {
            get { return m_LotNumber; }
            set { m_LotNumber = value; }
        }
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }
        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }
        /// <summary>
        /// A string, not a number: text such as "5" or "5.0" is passed on with no local check, so
        /// validation of the quantity happens only on the QuickBooks side.
        /// </summary>
        public string QuantityToBuild
        {
            get { return m_QuantityToBuild; }
            set { m_QuantityToBuild = value; }
        }
        public string MarkPendingIfRequired
        {
            get { return m_MarkPendingIfRequired; }
            set { m_MarkPendingIfRequired = value; }
        }
        #endregion

        #region Method

        /// <summary>
        /// Sends this record as a single request and appends any error text to statusMessage.
        /// Returns false when serialization fails, when no reply arrives, or when the reply has any
        /// Error severity. The serialized fields are sent inside an Add request, and the reply is
        /// searched for BuildAssemblyRet to read the new id.
        /// </summary>
        public bool ExportToQuickBooks1(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // Builds a temporary path from the startup folder and DateTime.Now.Ticks, for example
            // C:\Program Files (x86)\App\<ticks>.xml.
            string tempStartPath = System.Windows.Forms.Application.StartupPath;

            string temppath = tempStartPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            try
            {
                // Only one replacement runs. The (x86) form is checked first, because replacing
                // plain "Program Files" in it would give "ProgramData (x86)". The example becomes
                // C:\ProgramData\App\<ticks>.xml, and a path containing neither text is left
                // unchanged.
                if (temppath.Contains("Program Files (x86)"))
                {
                    temppath = temppath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    temppath = temppath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            // A serialization failure is the only early exit before sending: it appends a fixed
            // message and returns false without contacting QuickBooks.
            try
            {
                ObjectXMLSerializer<BuildAssemblyQBEntry>.Save(this, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Reading the file back and taking DocumentElement.InnerXml strips the
            // BuildAssemblyQBEntry root, leaving only the property elements as text.
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);

            string TargetString = doc.DocumentElement.InnerXml;

            // The variable is reused for the outgoing request. The temp file is deleted straight
            // away, and a failed delete is ignored so it cannot stop the send.
            doc = new System.Xml.XmlDocument();
            try
            {
                System.IO.File.Delete(temppath);
            }
            catch (Exception)
            {
            }
            // Builds the envelope: an ISO-8859-1 declaration, then a qbxml processing instruction
            // with the version from CommonUtilities.SuportedVersion, then QBXML > QBXMLMsgsRq >
            // BuildAssemblyAddRq > BuildAssemblyAdd.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            // stopOnError tells QuickBooks to halt at the first failing request in the message
            // set; this set holds only one request.
            inner.SetAttribute("onError", "stopOnError");
            XmlElement buildAssemblyAddRq = doc.CreateElement("BuildAssemblyAddRq");
            inner.AppendChild(buildAssemblyAddRq);
            XmlElement buildAssemblyAdd = doc.CreateElement("BuildAssemblyAdd");
            buildAssemblyAddRq.AppendChild(buildAssemblyAdd);

            // Assigning InnerXml parses the serialized property text back into child elements of
            // BuildAssemblyAdd.
            buildAssemblyAdd.InnerXml = TargetString;

            // The caller receives the full request text exactly as it is sent.
            requestText = doc.OuterXml;
            // resp staying empty is how the code later detects that no reply arrived, whether from
            // an exception or from an empty result.
            string str = string.Empty;
            string resp = string.Empty;
            try
            {
                str = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // When TransactionImporter.rdbdesktopbutton is true, the current session is ended
                // and a new one is begun under AppName in qbFileOpenDoNotCare mode. The new ticket
                // is written back to the shared QBSessionTicket so later calls use it. Otherwise
                // the existing ticketvalue is used with no session change.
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
                // Exceptions from saving or processing are logged and swallowed. resp then stays
                // empty, so the method reaches the no-reply branch below and returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The finally block runs whether or not processing threw, but it parses only when
                // a reply exists.
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);

                    // Each BuildAssemblyAddRs with statusSeverity "Error" contributes its message.
                    // A missing statusSeverity attribute is caught and treated as not an error.
                    foreach (XmlNode oNodeList in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BuildAssemblyAddRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statusSeverity == "Error")
                        {
                            string statusMessages = string.Empty;

                            try
                            {
                                // The requestID attribute, when present, is reported as the error
                                // location; otherwise the location text is empty.
                                statusMessages = oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The message is split on periods and rebuilt one sentence per line.
                            // For example, "Bad ref. Not found." splits into "Bad ref", " Not
                            // found" and "", giving "Bad ref.\n Not found.\n"; empty pieces add
                            // nothing.
                            foreach (string Message in oNodeList.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (Message != "")
                                {
                                    statusMessage = statusMessage + Message + ".\n";
                                }
                                if (Message == "")
                                {
                                    statusMessage = statusMessage + Message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + statusMessages;
                        }
                    }

                    // If several BuildAssemblyRet nodes come back, the last one's TxnID is what
                    // remains in the shared CommonUtilities.TxnId.
                    foreach (XmlNode DocElement in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BuildAssemblyAddRs/BuildAssemblyRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = DocElement["TxnID"].InnerText;
                    }

                    // The response is saved together with the value SaveRequestFile returned. str
                    // is set whenever resp is, because the request is saved before it is
                    // processed.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, str);
                }
            }
            // When there is no reply, the message from ValidMessageofBuildAssembly for this entry
            // is appended, framed by newlines, and failure is reported.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBuildAssembly(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Failure is detected by a plain text search for statusSeverity="Error" with double
            // quotes. Replies carrying only other severities, such as Warn or Info, return true.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the same BuildAssemblyAdd request as ExportToQuickBooks1 with the same return
        /// rules, but leaves CommonUtilities.TxnId unchanged because it does not read
        /// BuildAssemblyRet.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // Uses the same temp path and ProgramData substitution as ExportToQuickBooks1.
            string tempStartPath = System.Windows.Forms.Application.StartupPath;

            string temppath = tempStartPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            try
            {
                if (temppath.Contains("Program Files (x86)"))
                {
                    temppath = temppath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    temppath = temppath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            // On serialization failure this method appends the fixed message and returns false
            // before any request exists.
            try
            {
                ObjectXMLSerializer<BuildAssemblyQBEntry>.Save(this, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Only the root's children survive this step and become the body of BuildAssemblyAdd.
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);

            string TargetString = doc.DocumentElement.InnerXml;

            doc = new System.Xml.XmlDocument();
            // This delete is not inside a try block, so an exception from File.Delete leaves the
            // method before anything is sent.
            System.IO.File.Delete(temppath);

            // The envelope and the stopOnError setting match ExportToQuickBooks1.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement buildAssemblyAddRq = doc.CreateElement("BuildAssemblyAddRq");
            inner.AppendChild(buildAssemblyAddRq);
            XmlElement buildAssemblyAdd = doc.CreateElement("BuildAssemblyAdd");
            buildAssemblyAddRq.AppendChild(buildAssemblyAdd);

            buildAssemblyAdd.InnerXml = TargetString;

            requestText = doc.OuterXml;
            string str = string.Empty;
            string resp = string.Empty;
            try
            {
                str = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // Session handling follows the same two paths: a new session when rdbdesktopbutton
                // is set, otherwise the stored ticketvalue.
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
                // Error statuses are gathered into statusMessage as in ExportToQuickBooks1, one
                // sentence per line followed by the error location.
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);

                    foreach (XmlNode oNodeList in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BuildAssemblyAddRs"))
                    {
                        if (oNodeList.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string statusMessages = string.Empty;

                            try
                            {
                                statusMessages = oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            foreach (string Message in oNodeList.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (Message != "")
                                {
                                    statusMessage = statusMessage + Message + ".\n";
                                }
                                if (Message == "")
                                {
                                    statusMessage = statusMessage + Message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + statusMessages;
                        }
                    }

                    // The response file is written only when a reply exists.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, str);
                }
            }
            // An empty reply yields the ValidMessageofBuildAssembly text and false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBuildAssembly(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any statusSeverity="Error" in the raw reply makes the result false.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Modifies an existing build. The serialized fields are wrapped as BuildAssemblyMod, the
        /// ItemInventoryAssemblyRef element is removed, and listID and editSequence are inserted as
        /// the leading TxnID and EditSequence elements. Returns false on serialization failure, no
        /// reply, or any Error status; otherwise true.
        /// </summary>
        public bool UpdateBuildAssemblyInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            // Uses the same temp path and ProgramData substitution as the add methods.
            string tempStartPath = System.Windows.Forms.Application.StartupPath;

            string temppath = tempStartPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            try
            {
                if (temppath.Contains("Program Files (x86)"))
                {
                    temppath = temppath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    temppath = temppath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            try
            {
                ObjectXMLSerializer<BuildAssemblyQBEntry>.Save(this, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Reads back the serialized fields without their root, as the add path does.
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);

            string TargetString = doc.DocumentElement.InnerXml;

            doc = new System.Xml.XmlDocument();
            // A failed delete is ignored here, as in ExportToQuickBooks1.
            try
            {
                System.IO.File.Delete(temppath);
            }
            catch (Exception)
            {
            }
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            // The envelope matches the add request except that BuildAssemblyModRq and
            // BuildAssemblyMod replace the Add elements.
            XmlElement buildAssemblyModRq = doc.CreateElement("BuildAssemblyModRq");
            inner.AppendChild(buildAssemblyModRq);
            XmlElement buildAssemblyMod = doc.CreateElement("BuildAssemblyMod");
            buildAssemblyModRq.AppendChild(buildAssemblyMod);
            buildAssemblyMod.InnerXml = TargetString;

            // The assembly item cannot be changed on an existing build.
            foreach (XmlNode modNode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/BuildAssemblyModRq/BuildAssemblyMod"))
            {
                // Only the first ItemInventoryAssemblyRef in the document is selected and
                // detached; with a single BuildAssemblyMod this is the one just found. RemoveAll
                // then clears the detached node's own content.
                if (modNode.SelectSingleNode("ItemInventoryAssemblyRef") != null)
                {
                    XmlNode assemblyRef = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BuildAssemblyModRq/BuildAssemblyMod/ItemInventoryAssemblyRef");
                    assemblyRef.ParentNode.RemoveChild(assemblyRef);
                    assemblyRef.RemoveAll();
                }
            }

            // requestText is taken at this point, so it does not contain the TxnID and
            // EditSequence added below; the document actually sent does contain them.
            requestText = doc.OuterXml;

            // root is the first remaining serialized child. If BuildAssemblyMod is empty, root is
            // null and InsertBefore appends TxnID at the end, which still leaves TxnID first.
            XmlNode root = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BuildAssemblyModRq/BuildAssemblyMod").FirstChild;

            // The listID argument becomes the text of TxnID.
            XmlElement Id = doc.CreateElement("TxnID");
            (doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BuildAssemblyModRq/BuildAssemblyMod")).InsertBefore(Id, root).InnerText = listID;

            // EditSequence goes directly after TxnID, so the body starts with TxnID and then
            // EditSequence, followed by the serialized fields. For example, listID "A1" and
            // editSequence "7" produce <TxnID>A1</TxnID><EditSequence>7</EditSequence> ahead of
            // the rest.
            XmlElement EditSequence = doc.CreateElement("EditSequence");
            (doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BuildAssemblyModRq/BuildAssemblyMod")).InsertAfter(EditSequence, Id).InnerText = editSequence;

            string str = string.Empty;
            string resp = string.Empty;
            try
            {
                str = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // The session is chosen the same way as in the add methods.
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
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // BuildAssemblyModRs errors are reported in the same format as add errors,
                    // with a missing statusSeverity treated as not an error.
                    foreach (XmlNode oNodeList in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BuildAssemblyModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNodeList.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statusSeverity == "Error")
                        {
                            string statusMessages = string.Empty;

                            try
                            {
                                statusMessages = oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }

                            foreach (string Message in oNodeList.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (Message != "")
                                {
                                    statusMessage = statusMessage + Message + ".\n";
                                }
                                if (Message == "")
                                {
                                    statusMessage = statusMessage + Message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + statusMessages;
                        }
                    }

                    // The TxnID returned for the modified build is stored in the shared
                    // CommonUtilities.TxnId, with the last node winning.
                    foreach (XmlNode DocElement in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BuildAssemblyModRs/BuildAssemblyRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = DocElement["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(resp, str);
                }
            }
            // When there is no reply, the ValidMessageofBuildAssembly text is appended and the
            // method returns false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBuildAssembly(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // The same raw-text Error check decides the final result.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
