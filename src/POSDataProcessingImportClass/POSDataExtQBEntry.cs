/*
 * Builds QuickBooks POS qbXML requests from one data-extension record and sends them: add or
 * modify a custom field value, or add or modify a custom field definition. Each of the four send
 * methods writes the object to a temporary XML file named by tick count, reads back the children
 * of its root, deletes the file and wraps those children in a QBPOSXML envelope whose request
 * element depends on the method. The request is saved and sent through the shared CommonUtilities
 * instance, with a ticket chosen by a flag on TransactionImporter. Any response is scanned for
 * error nodes, whose text is appended to the caller's statusMessage. TransactionImporter.testFlag
 * is left reflecting the last response node examined.
 */
using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using QuickBookEntities;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// The root element takes this name with no namespace, but it never reaches a request: each
    /// send method keeps only the root's InnerXml, the serialized properties without their wrapper.
    /// </summary>
    [XmlRoot("POSDataExtQBEntry", Namespace = "", IsNullable = false)]
    public class POSDataExtQBEntry
    {
        string m_ownerID;
        string m_dataExtName;
        string m_listDataExtType;
        string m_dataExtValue;
        /// <summary>
        /// Starts as an empty collection rather than null, so callers can add references straight
        /// away.
        /// </summary>
        Collection<ListObjRef> m_ListObjectRef = new Collection<ListObjRef>();

        public POSDataExtQBEntry()
        {

        }

        public string OwnerID
        {
            get
            {
                return m_ownerID;
            }
            set
            {
                m_ownerID = value;
            }
        }
        public string DataExtName
        {
            get
            {
                return m_dataExtName;
            }
            set
            {
                m_dataExtName = value;
            }
        }
        public string ListDataExtType
        {
            get
            {
                return m_listDataExtType;
            }
            set
            {
                m_listDataExtType = value;
            }
        }
        /// <summary>
        /// Items are serialized inside a ListObjREM wrapper. Every send method strips that
        /// wrapper's tags by plain text replacement, so renaming it here means changing those
        /// replacements too.
        /// </summary>
        [XmlArray("ListObjREM")]
        public Collection<ListObjRef> ListObjRef
        {
            get
            {
                return m_ListObjectRef;
            }
            set
            {
                m_ListObjectRef = value;
            }
        }

        public string DataExtValue
        {
            get
            {
                return m_dataExtValue;
            }
            set {
                m_dataExtValue = value;
            }
        }


        /// <summary>
        /// Sends a DataExtAddRq that sets a custom field value. Returns false when serialization
        /// fails, when no response text arrives or when the response holds any error severity, and
        /// true otherwise. Messages are only appended to statusMessage, never cleared; requestText
        /// is not assigned here.
        /// </summary>
        public bool DataExtAddToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // Temporary file under the startup folder named "<ticks>.xml", so separate calls write
            // separate files.
            string path = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The x86 folder must be tested first: replacing plain "Program Files" inside
                // "C:\Program Files (x86)\App" would give "C:\ProgramData (x86)\App", while this
                // branch gives "C:\ProgramData\App". A path under neither folder is left
                // unchanged.
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                // If the mapped values cannot be serialized, nothing is sent and the caller gets a
                // fixed message with a false result.
                DataProcessingBlocks.ObjectXMLSerializer<POSDataExtQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }


            // Reading the file back yields the serialized fields without their root element. The
            // file is deleted straight after, and the variable is reused for a fresh request
            // document.
            XmlDocument reqDoc = new XmlDocument();
            reqDoc.Load(path);
            string xmloutput = reqDoc.DocumentElement.InnerXml;
            reqDoc = new XmlDocument();
            File.Delete(path);
            // Envelope: an ISO-8859-1 declaration, a qbposxml processing instruction carrying the
            // supported version from the shared utilities, then QBPOSXML containing
            // QBPOSXMLMsgsRq.
            reqDoc.AppendChild(reqDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqDoc.AppendChild(reqDoc.CreateProcessingInstruction("qbposxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = reqDoc.CreateElement("QBPOSXML");
            reqDoc.AppendChild(outer);
            XmlElement inner = reqDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            // stopOnError tells the processor to halt at the first failing request in the message
            // set.
            inner.SetAttribute("onError", "stopOnError");

            XmlElement dataExtAddRq = reqDoc.CreateElement("DataExtAddRq");
            inner.AppendChild(dataExtAddRq);

            XmlElement DataExtAdd = reqDoc.CreateElement("DataExtAdd");
            dataExtAddRq.AppendChild(DataExtAdd);

            XmlElement OwnId = reqDoc.CreateElement("OwnerID");
            OwnId.InnerText = "0";
            DataExtAdd.AppendChild(OwnId);

            // Drops the ListObjREM wrapper in its empty and open/close forms, so
            // "<ListObjREM><ListObjRef>…</ListObjRef></ListObjREM>" becomes
            // "<ListObjRef>…</ListObjRef>" directly under the request element.
            xmloutput = xmloutput.Replace("<ListObjREM />", string.Empty);
            xmloutput = xmloutput.Replace("<ListObjREM>", string.Empty);
            xmloutput = xmloutput.Replace("</ListObjREM>", string.Empty);
            
            // Setting InnerXml parses the text and replaces the element's children with the
            // result; text that is not well-formed XML throws here.
            DataExtAdd.InnerXml = xmloutput;

            string requestTXT = string.Empty;
            string responseText = string.Empty;
            try
            {
                // The name returned for the saved request is kept so the response can be stored
                // with it in the finally block.
                requestTXT = DataProcessingBlocks.CommonUtilities.GetInstance().SaveRequestFile(reqDoc);
                // QBSessionTicket is used when TransactionImporter.rdbQBPOSbutton is true,
                // otherwise ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket, reqDoc.OuterXml);
                else
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue, reqDoc.OuterXml);
            }
            catch (Exception ex)
            {
                // A failed save or send is only logged. responseText then stays empty, and the
                // check after the finally block turns that into a false result with a validation
                // message.
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs whether or not the send threw; an empty response gives nothing to parse or
                // save.
                if (responseText != string.Empty)
                {
                    XmlDocument output = new XmlDocument();
                    output.LoadXml(responseText);
                    XmlNodeList QBPOSXMLMsgsRs = output.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/DataExtAddRs");
                    // testFlag is set true for each DataExtAddRs node and back to false on an
                    // error, so after the loop it reflects only the last node. A node without
                    // statusSeverity counts as no error.
                    foreach (XmlNode oNode in QBPOSXMLMsgsRs)
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (statusSeverity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            statusMessage = statusMessage + "\n ";
                            // The status text is split at each period and every piece gets ".\n"
                            // appended: "Name is empty. Row skipped." becomes "Name is empty.\n
                            // Row skipped.\n.\n", the empty piece after the final period adding a
                            // lone ".\n".
                            string[] splitString = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in splitString)
                            {
                                statusMessage = statusMessage + str + ".\n";
                            }
                            // requestID stays empty when the node has no such attribute.
                            statusMessage = statusMessage + "\nThe Error location is " + requestID;
                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    // Stores the response paired with the request name saved before the send.
                    DataProcessingBlocks.CommonUtilities.GetInstance().SaveResponseFile(responseText, requestTXT);
                }
            }

           

            // With no response, the message comes from the shared validation for "DataExtAdd",
            // given this object.
            if (responseText == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + DataProcessingBlocks.CommonUtilities.GetInstance().ValidateMessageOfPOSDataExt(this, "DataExtAdd");
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any error severity anywhere in the response text fails the call, even outside the
            // DataExtAddRs nodes read above.
            if (responseText.Contains("statusSeverity=\"Error\""))
                return false;

           return true;
        }

        /// <summary>
        /// Same flow as DataExtAddToQuickBooks, but it sends a DataExtModRq to change an existing
        /// value, reads DataExtModRs nodes and uses the "DataExtMod" validation message when no
        /// response comes back. requestText is not assigned here either.
        /// </summary>
        public bool DataExtValueToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The path is redirected to ProgramData in the same way, with the x86 folder tested
            // before plain Program Files.
            string path = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                // A serialization failure returns false before any request is built.
                DataProcessingBlocks.ObjectXMLSerializer<POSDataExtQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // The fields are read back without their root, and the temporary file is removed
            // before the request is built.
            XmlDocument reqDoc = new XmlDocument();
            reqDoc.Load(path);
            string xmloutput = reqDoc.DocumentElement.InnerXml;
            reqDoc = new XmlDocument();
            File.Delete(path);
            reqDoc.AppendChild(reqDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqDoc.AppendChild(reqDoc.CreateProcessingInstruction("qbposxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = reqDoc.CreateElement("QBPOSXML");
            reqDoc.AppendChild(outer);
            XmlElement inner = reqDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");

            XmlElement dataExtModRq = reqDoc.CreateElement("DataExtModRq");
            inner.AppendChild(dataExtModRq);

            // The element is named DataExtMod even though its variable is called DataExtAdd.
            XmlElement DataExtAdd = reqDoc.CreateElement("DataExtMod");
            dataExtModRq.AppendChild(DataExtAdd);

            XmlElement OwnId = reqDoc.CreateElement("OwnerID");
            OwnId.InnerText = "0";
            DataExtAdd.AppendChild(OwnId);

            // The wrapper tags are stripped so list items sit directly under DataExtMod.
            xmloutput = xmloutput.Replace("<ListObjREM />", string.Empty);
            xmloutput = xmloutput.Replace("<ListObjREM>", string.Empty);
            xmloutput = xmloutput.Replace("</ListObjREM>", string.Empty);
            
            DataExtAdd.InnerXml = xmloutput;

            string requestTXT = string.Empty;
            string responseText = string.Empty;
            try
            {
                // The saved request name pairs the stored response with this request.
                requestTXT = DataProcessingBlocks.CommonUtilities.GetInstance().SaveRequestFile(reqDoc);
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket, reqDoc.OuterXml);
                else
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue, reqDoc.OuterXml);

            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Response parsing happens only when text came back; send errors were already
                // logged.
                if (responseText != string.Empty)
                {
                    XmlDocument output = new XmlDocument();
                    output.LoadXml(responseText);
                    // Only DataExtModRs nodes are read, so their error text is what reaches
                    // statusMessage.
                    XmlNodeList QBPOSXMLMsgsRs = output.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/DataExtModRs");
                    foreach (XmlNode oNode in QBPOSXMLMsgsRs)
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (statusSeverity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            statusMessage = statusMessage + "\n ";
                            string[] splitString = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in splitString)
                            {
                                statusMessage = statusMessage + str + ".\n";
                            }
                            statusMessage = statusMessage + "\nThe Error location is " + requestID;
                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    DataProcessingBlocks.CommonUtilities.GetInstance().SaveResponseFile(responseText, requestTXT);
                }
            }

            

            // An empty response yields the validation message for "DataExtMod".
            if (responseText == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + DataProcessingBlocks.CommonUtilities.GetInstance().ValidateMessageOfPOSDataExt(this, "DataExtMod");
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // A response is judged by text search, so any error severity in it returns false.
            if (responseText.Contains("statusSeverity=\"Error\""))
                return false;

            return true;
        }

        /// <summary>
        /// Sends a DataExtDefModRq that changes a custom field definition. Besides the shared flow,
        /// it renames ListDataExtType to AssignToObject, cuts the fields at the first ListObjRef
        /// item and hands the built request back through requestText before sending.
        /// </summary>
        public bool DataExtDefModToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            string path = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<POSDataExtQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // Fields are read back without the root, and the temporary file is deleted before the
            // definition request is built.
            XmlDocument reqDoc = new XmlDocument();
            reqDoc.Load(path);
            string xmloutput = reqDoc.DocumentElement.InnerXml;
            reqDoc = new XmlDocument();
            File.Delete(path);

            reqDoc.AppendChild(reqDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqDoc.AppendChild(reqDoc.CreateProcessingInstruction("qbposxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = reqDoc.CreateElement("QBPOSXML");
            reqDoc.AppendChild(outer);
            XmlElement inner = reqDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");


            XmlElement dataExtDefModRq = reqDoc.CreateElement("DataExtDefModRq");
            inner.AppendChild(dataExtDefModRq);

            XmlElement DataExtAdd = reqDoc.CreateElement("DataExtDefMod");
            dataExtDefModRq.AppendChild(DataExtAdd);


            XmlElement OwnId = reqDoc.CreateElement("OwnerID");
            OwnId.InnerText = "0";
            DataExtAdd.AppendChild(OwnId);
            // Wrapper tags go first, so the ListObjRef search below finds the items themselves.
            xmloutput = xmloutput.Replace("<ListObjREM />", string.Empty);
            xmloutput = xmloutput.Replace("<ListObjREM>", string.Empty);
            xmloutput = xmloutput.Replace("</ListObjREM>", string.Empty);

            // Definition requests name the target object type AssignToObject, so both the start
            // and end ListDataExtType tags are renamed.
            xmloutput = xmloutput.Replace("<ListDataExtType>", "<AssignToObject>");
            xmloutput = xmloutput.Replace("</ListDataExtType>", "</AssignToObject>");
            try
            {
                // Remove(count) keeps only the text before the first ListObjRef. With the
                // properties written in declaration order, DataExtValue comes after the list and
                // is dropped too:
                // "<DataExtName>Color</DataExtName><AssignToObject>Item</AssignToObject><ListObjRef>…</ListObjRef><DataExtValue>Red</DataExtValue>"
                // keeps just the name and AssignToObject.
                int count = xmloutput.IndexOf("<ListObjRef>");
                // Without a ListObjRef start tag the self-closing form is searched for. If neither
                // exists, the serialized fields are used as they are.
                if (count < 0)
                {
                    // This search matches only "<ListObjRef/>", with no space before the slash.
                    count=xmloutput.IndexOf("<ListObjRef/>");
                    if (count >= 0)
                        xmloutput =xmloutput.Remove(count);
                    DataExtAdd.InnerXml = xmloutput;
                }
                else
                {
                    xmloutput = xmloutput.Remove(count);
                    DataExtAdd.InnerXml = xmloutput;
                }
            }
            catch { }

            // requestText gets the request as built before the send is tried, so the caller has it
            // even if no response comes back.
            requestText = reqDoc.OuterXml;
            string requestTXT = string.Empty;
            string responseText = string.Empty;
            try
            {
                // The returned request name is later used to store the response beside it.
                requestTXT = DataProcessingBlocks.CommonUtilities.GetInstance().SaveRequestFile(reqDoc);
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket, reqDoc.OuterXml);
                else
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue, reqDoc.OuterXml);
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responseText != string.Empty)
                {
                    XmlDocument output = new XmlDocument();
                    output.LoadXml(responseText);
                    // Only DataExtDefModRs nodes are read for error text and testFlag.
                    XmlNodeList QBPOSXMLMsgsRs = output.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/DataExtDefModRs");
                    foreach (XmlNode oNode in QBPOSXMLMsgsRs)
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (statusSeverity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            statusMessage = statusMessage + "\n ";
                            string[] splitString = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in splitString)
                            {
                                statusMessage = statusMessage + str + ".\n";
                            }
                            statusMessage = statusMessage + "\nThe Error location is " + requestID;
                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    DataProcessingBlocks.CommonUtilities.GetInstance().SaveResponseFile(responseText, requestTXT);
                }
            }

            

            if (responseText == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // With no response, the definition validator supplies the message for
                // "DataExtDefMod".
                statusMessage = statusMessage + DataProcessingBlocks.CommonUtilities.GetInstance().ValidateMessageOfPOSDataExtDef(this, "DataExtDefMod");
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any error severity in the response text returns false.
            if (responseText.Contains("statusSeverity=\"Error\""))
                return false;

            return true;
        }


        /// <summary>
        /// Sends a DataExtDefAddRq that creates a custom field definition. Unlike the other three
        /// methods it creates no OwnerID element. It applies the same AssignToObject rename and
        /// ListObjRef cut as DataExtDefModToQuickBooks, then inserts a fixed DataExtType before
        /// sending.
        /// </summary>
        public bool DataExtDefAddToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            string path = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<POSDataExtQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // The fields are taken from the temporary file without its root, and the file is
            // deleted before the request is built.
            XmlDocument reqDoc = new XmlDocument();
            reqDoc.Load(path);
            string xmloutput = reqDoc.DocumentElement.InnerXml;
            reqDoc = new XmlDocument();
            File.Delete(path);

            reqDoc.AppendChild(reqDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqDoc.AppendChild(reqDoc.CreateProcessingInstruction("qbposxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = reqDoc.CreateElement("QBPOSXML");
            reqDoc.AppendChild(outer);
            XmlElement inner = reqDoc.CreateElement("QBPOSXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");


            // QBPOSXMLMsgsRq holds a single DataExtDefAddRq, with the definition fields placed
            // inside DataExtDefAdd.
            XmlElement dataExtDefAddRq = reqDoc.CreateElement("DataExtDefAddRq");
            inner.AppendChild(dataExtDefAddRq);

            XmlElement DataExtDefAdd = reqDoc.CreateElement("DataExtDefAdd");
            dataExtDefAddRq.AppendChild(DataExtDefAdd);

            // The wrapper tags are stripped first, so the ListObjRef search below matches item
            // tags.
            xmloutput = xmloutput.Replace("<ListObjREM />", string.Empty);
            xmloutput = xmloutput.Replace("<ListObjREM>", string.Empty);
            xmloutput = xmloutput.Replace("</ListObjREM>", string.Empty);

            // The object type is renamed to AssignToObject, the element the DataExtType insertion
            // below looks up.
            xmloutput = xmloutput.Replace("<ListDataExtType>", "<AssignToObject>");
            xmloutput = xmloutput.Replace("</ListDataExtType>", "</AssignToObject>");
            try
            {
                int count = xmloutput.IndexOf("<ListObjRef>");
                // A missing start tag (-1) leads to a search for the self-closing form; if that
                // is also missing, the serialized fields are used as they are.
                if (count < 0)
                {
                    // This search matches "<ListObjRef />", with a space before the slash.
                    count = xmloutput.IndexOf("<ListObjRef />");
                    if (count >= 0)
                        xmloutput = xmloutput.Remove(count);
                    DataExtDefAdd.InnerXml = xmloutput;
                }
                else
                {
                    xmloutput = xmloutput.Remove(count);
                    DataExtDefAdd.InnerXml = xmloutput;
                }
            }
            catch{ }

            // Every definition is added as STR255TYPE and placed just before AssignToObject, as in
            // "<DataExtName>Color</DataExtName><DataExtType>STR255TYPE</DataExtType><AssignToObject>Item</AssignToObject>".
            // Without AssignToObject, conref is null and InsertBefore appends the type at the end.
            XmlElement dataExtType = reqDoc.CreateElement("DataExtType");
            dataExtType.InnerText = "STR255TYPE";
            XmlNode conref = reqDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/DataExtDefAddRq/DataExtDefAdd/AssignToObject");
            reqDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/DataExtDefAddRq/DataExtDefAdd").InsertBefore(dataExtType, conref);



            // Captured after the type insertion, so requestText matches what is sent.
            requestText = reqDoc.OuterXml;

            string requestTXT = string.Empty;
            string responseText = string.Empty;
            try
            {
                // The ticket choice follows the same rdbQBPOSbutton flag as the other send
                // methods.
                requestTXT = DataProcessingBlocks.CommonUtilities.GetInstance().SaveRequestFile(reqDoc);
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().QBSessionTicket, reqDoc.OuterXml);
                else
                    responseText = DataProcessingBlocks.CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(DataProcessingBlocks.CommonUtilities.GetInstance().ticketvalue, reqDoc.OuterXml);

            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responseText != string.Empty)
                {
                    XmlDocument output = new XmlDocument();
                    output.LoadXml(responseText);
                    // Only DataExtDefAddRs nodes are read for error text and testFlag.
                    XmlNodeList QBPOSXMLMsgsRs = output.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/DataExtDefAddRs");
                    foreach (XmlNode oNode in QBPOSXMLMsgsRs)
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (statusSeverity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            statusMessage = statusMessage + "\n ";
                            string[] splitString = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in splitString)
                            {
                                statusMessage = statusMessage + str + ".\n";
                            }
                            statusMessage = statusMessage + "\nThe Error location is " + requestID;
                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    DataProcessingBlocks.CommonUtilities.GetInstance().SaveResponseFile(responseText, requestTXT);
                }
            }

           

            if (responseText == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // With no response, the definition validator supplies the message for
                // "DataExtDefAdd".
                statusMessage = statusMessage + DataProcessingBlocks.CommonUtilities.GetInstance().ValidateMessageOfPOSDataExtDef(this, "DataExtDefAdd");
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any error severity in the response text returns false; otherwise the definition
            // counts as added.
            if (responseText.Contains("statusSeverity=\"Error\""))
                return false;

            return true;
        }
        
    }
}
