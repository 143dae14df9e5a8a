/*
 * Holds the name, active flag and parent reference of a QuickBooks class entry and sends it as a
 * qbXML ClassAdd or ClassMod request. Both methods serialize the object to a temporary XML file,
 * keep only the root's child elements and delete the file. They then wrap those elements in a
 * QBXML envelope that is saved and processed through the shared CommonUtilities request processor.
 * Error statuses in the reply are appended to the caller's statusMessage. Each returned ClassRet
 * sets CommonUtilities.TxnId to its ListID and adds a ListID and FullName pair to listParentClass.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The serialized root is named ClassQBEntry with no namespace. It is discarded before sending,
    /// and only its child elements go into the request.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("ClassQBEntry", Namespace = "", IsNullable = false)]
    public class ClassQBEntry
    {
        #region Private Members
        /// <summary>
        /// IsActive is a string, so text such as "true" or "false" is passed on with no local
        /// check.
        /// </summary>
        private string m_Name;
        private string m_IsActive;
        private QuickBookEntities.ParentRef m_ParentRef;
        #endregion

        /// <summary>
        /// Leaves every field null; callers set the properties before sending.
        /// </summary>
        public ClassQBEntry()
        {
        }

        #region Public Properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public QuickBookEntities.ParentRef ParentRef
        {
            get { return m_ParentRef; }
            set { m_ParentRef = value; }
        }
        #endregion

        #region Method

        /// <summary>
        /// Adds this class to QuickBooks. Returns false if serialization fails, no reply arrives,
        /// or the reply contains an Error status, and true otherwise. Each returned ClassRet is
        /// recorded in CommonUtilities.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temp file is <startup folder>\<ticks>.xml.
            string tempStartPath = System.Windows.Forms.Application.StartupPath;

            string temppath = tempStartPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            try
            {
                // The (x86) form is replaced first so that the path does not become "ProgramData
                // (x86)"; a path containing neither text stays as it is.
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

            // A serialization failure appends a fixed message and returns false before QuickBooks
            // is contacted.
            try
            {
                ObjectXMLSerializer<ClassQBEntry>.Save(this, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);

            // InnerXml of the document element keeps Name, IsActive and ParentRef without the
            // ClassQBEntry root.
            string TargetString = doc.DocumentElement.InnerXml;

            doc = new System.Xml.XmlDocument();
            // A failed delete of the temp file is ignored so the send still proceeds.
            try
            {
                System.IO.File.Delete(temppath);
            }
            catch (Exception)
            {
            }
            //For Adding  HeaderInformation start
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml processing instruction takes its version from
            // CommonUtilities.SuportedVersion.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            // stopOnError tells QuickBooks to halt at the first failing request in the set; this
            // set has only ClassAddRq.
            inner.SetAttribute("onError", "stopOnError");
            XmlElement classAddRq = doc.CreateElement("ClassAddRq");
            inner.AppendChild(classAddRq);
            XmlElement classAdd = doc.CreateElement("ClassAdd");
            classAddRq.AppendChild(classAdd);
            //For Adding  HeaderInformation end

            classAdd.InnerXml = TargetString;

            string ErrRefNumber = string.Empty;
            // The caller receives the request text exactly as it is sent.
            requestText = doc.OuterXml;
            string str = string.Empty;
            string resp = string.Empty;
            try
            {
                str = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // When rdbdesktopbutton is true, a fresh session is begun under AppName and its
                // ticket is stored in the shared QBSessionTicket; otherwise the stored ticketvalue
                // is used.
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
                // Exceptions are logged and swallowed, leaving resp empty so the no-reply branch
                // below returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The reply is parsed only when one arrived; this block runs even after an
                // exception.
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);

                    // A ClassAddRs without a statusSeverity attribute is treated as not an error.
                    foreach (XmlNode oNodeList in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ClassAddRs"))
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
                                // requestID, when present, is reported as the error location.
                                statusMessages = oNodeList.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The add path starts each error on a fresh line; the mod path does
                            // not add this prefix.
                            statusMessage = statusMessage + "\n ";
                            // For example, "Name exists. Use another." becomes "Name exists.\n Use
                            // another.\n", because empty pieces from the split add nothing.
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

                    // Every returned ClassRet overwrites TxnId with its ListID and appends a
                    // (ListID, FullName) tuple to listParentClass; no duplicate check is made
                    // here.
                    foreach (XmlNode DocElement in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ClassAddRs/ClassRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = DocElement["ListID"].InnerText;
                        CommonUtilities.GetInstance().listParentClass.Add(new Tuple<string, string>(DocElement["ListID"].InnerText, DocElement["FullName"].InnerText));
                    }

                    // The response is saved alongside the value SaveRequestFile returned; that
                    // value is set whenever a reply exists.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, str);
                }
            }
            // When there is no reply, the ValidMessageofClass text for this entry is appended
            // between newlines, and the method returns false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofClass(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any statusSeverity="Error" in the raw reply text makes the result false; other
            // severities return true.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Modifies an existing class: listID and editSequence become the leading ListID and
        /// EditSequence of ClassMod. No serialized element is removed, so Name, IsActive and
        /// ParentRef are all sent. The return rules are the same as for the add.
        /// </summary>
        public bool UpdateClassInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string tempStartPath = System.Windows.Forms.Application.StartupPath;

            // Uses the same temp path and ProgramData substitution as ExportToQuickBooks.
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
                // On serialization failure the fixed message is appended and the method returns
                // false.
                ObjectXMLSerializer<ClassQBEntry>.Save(this, temppath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(temppath);

            string TargetString = doc.DocumentElement.InnerXml;

            doc = new System.Xml.XmlDocument();
            try
            {
                // A failed delete is ignored.
                System.IO.File.Delete(temppath);
            }
            catch (Exception)
            {
            }
            //For Adding  HeaderInformation start
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            // The envelope matches the add request, with ClassModRq and ClassMod in place of the
            // Add elements.
            XmlElement classModRq = doc.CreateElement("ClassModRq");
            inner.AppendChild(classModRq);
            XmlElement classMod = doc.CreateElement("ClassMod");
            classModRq.AppendChild(classMod);
            //For Adding  HeaderInformation end
            classMod.InnerXml = TargetString;

            string ErrRefNumber = string.Empty;
            // requestText is captured before ListID and EditSequence are inserted, so it lacks
            // them while the sent document has them.
            requestText = doc.OuterXml;

            // root is the first serialized child; if ClassMod is empty, it is null and
            // InsertBefore appends ListID, which still leaves ListID first.
            XmlNode root = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ClassModRq/ClassMod").FirstChild;

            XmlElement Id = doc.CreateElement("ListID");
            (doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ClassModRq/ClassMod")).InsertBefore(Id, root).InnerText = listID;

            // The resulting order is ListID, EditSequence, then the serialized fields; for example
            // "B2" and "3" give <ListID>B2</ListID><EditSequence>3</EditSequence> first.
            XmlElement EditSequence = doc.CreateElement("EditSequence");
            (doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ClassModRq/ClassMod")).InsertAfter(EditSequence, Id).InnerText = editSequence;

            string str = string.Empty;
            string resp = string.Empty;
            try
            {
                str = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // The session is chosen the same way as in ExportToQuickBooks.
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
                // Errors are logged and swallowed, and resp stays empty.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    // ClassModRs errors are reported in the same format, without the leading
                    // newline the add path writes.
                    foreach (XmlNode oNodeList in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ClassModRs"))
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

                    // A modified class is also appended to listParentClass, so a ListID already
                    // added earlier can appear there more than once.
                    foreach (XmlNode DocElement in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ClassModRs/ClassRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = DocElement["ListID"].InnerText;
                        CommonUtilities.GetInstance().listParentClass.Add(new Tuple<string, string>(DocElement["ListID"].InnerText, DocElement["FullName"].InnerText));
                    }

                    // The response file is written only when a reply exists.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, str);
                }
            }
            // When there is no reply, the ValidMessageofClass text is appended and the method
            // returns false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofClass(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // A raw-text match on statusSeverity="Error" decides failure.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
