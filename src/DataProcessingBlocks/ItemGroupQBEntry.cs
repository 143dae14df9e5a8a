/*
 * Holds one item group's fields and sends them through the qbXML request processor in one of three
 * ways: as a new group, as a change to an existing group, or as a change that also appends extra
 * component lines. Every send method follows the same path: serialize this object to a temporary
 * XML file, read back the root's inner XML, delete the file, wrap that XML in a QBXML message
 * envelope, save the request, process it, then parse the response. Failures are reported by
 * appending text to the caller's statusMessage and returning false. The CommonUtilities singleton
 * is shared state throughout: it supplies the qbXML version, session tickets, the request
 * processor and the extra group lines, and it receives the returned ListID in TxnId.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using QuickBookEntities;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;
using TransactionImporter;
using System.Data;


namespace DataProcessingBlocks
{
    /// <summary>
    /// The root element itself never reaches the request, because only its inner XML is kept; the
    /// child element names produced from the properties become the request's field names.
    /// </summary>
    [XmlRootAttribute("ItemGroupQBEntry", Namespace = "", IsNullable = false)]
    public class ItemGroupQBEntry
    {
        public ItemGroupQBEntry()
        {
        }

        /// <summary>
        /// XmlSerializer writes these properties in declaration order, so moving a property changes
        /// the element order inside the sent Add or Mod element.
        /// </summary>
        string m_Name;
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private BarCode m_BarCode;
        ///<Summary>
        ///This is an aggregate.
        ///</Summary>
        public BarCode BarCode
        {
            get { return m_BarCode; }
            set { m_BarCode = value; }
        }

        /// <summary>
        /// A string field left null is omitted by the serializer, so its element does not appear in
        /// the request at all.
        /// </summary>
        string m_Class;
        public string Class
        {
            get { return m_Class; }
            set { m_Class = value; }
        }


        string m_IsActive;
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        string m_ItemDesc;
        public string ItemDesc
        {
            get { return m_ItemDesc; }
            set { m_ItemDesc = value; }
        }

        private UnitOfMeasureSetRef m_UnitOfMeasureSetRef;
        ///<Summary>
        ///This is an aggregate
        ///</Summary>
        public UnitOfMeasureSetRef UnitOfMeasureSetRef
        {
            get { return m_UnitOfMeasureSetRef; }
            set { m_UnitOfMeasureSetRef = value; }
        }


        string m_IsPrintItemsInGroup;
        public string IsPrintItemsInGroup
        {
            get { return m_IsPrintItemsInGroup; }
            set { m_IsPrintItemsInGroup = value; }
        }

        /// <summary>
        /// Starts as an empty collection rather than null, so the ItemGroupLineREM wrapper is
        /// written even when no lines are set.
        /// </summary>
        private Collection<ItemGroupLine> m_ItemGroupLine = new Collection<ItemGroupLine>();
        /// <summary>
        /// The wrapper name is a marker only: each send method removes these wrapper tags so that
        /// the ItemGroupLine elements sit directly inside the Add or Mod element.
        /// </summary>
        [XmlArray("ItemGroupLineREM")]
        public Collection<ItemGroupLine> ItemGroupLine
        {
            get { return m_ItemGroupLine; }
            set { m_ItemGroupLine = value; }
        }

        /// <summary>
        /// This routine will add a new ItemGroupEntry to QuickBooks Pro
        /// </summary>
        /// <param name="statusMessage"> (OUT) The generated status message from QuickBooks Pro will be stored in this variable</param>
        /// <param name="requestText"> (OUT) The generated XML input for the QuickBooks Pro will be stored in this variable</param>
        /// <param name="rowcount">
        /// (IN) The ItemGroupEntry which has to be added will be identified using this row count.
        /// This  is the row number of the ItemGroup in Row collection of Table in ItemGroupEntry Data
        /// </param>

        /// <returns>This routine will return true if successfully Adds new ItemGroupEntry </returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            #region Converting ItemGroup DataRow to an QuickBook XML format

            //To store the Path
            string path = Application.StartupPath;

            //To add New ItemGroup
            string fileName = path + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            // The temporary file name is the startup path plus the current tick count. A path
            // through Program Files is mapped to ProgramData, and the (x86) form is tested first
            // because replacing plain "Program Files" inside it would leave "ProgramData (x86)";
            // for example, C:\Program Files (x86)\App\<ticks>.xml becomes
            // C:\ProgramData\App\<ticks>.xml.
            try
            {
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // Serialization is the step that turns the properties into request XML, so any
                // failure here is reported as invalid mapping data and nothing is sent.
                ObjectXMLSerializer<ItemGroupQBEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument inDoc_File = new XmlDocument();
            inDoc_File.Load(fileName);
            // Only the children of the root are kept, and they become the content of ItemGroupAdd
            // below.
            string innerXML = inDoc_File.DocumentElement.InnerXml;
            // The same variable is reused for the outgoing request, which is built from an empty
            // document.
            inDoc_File = new XmlDocument();
            try
            {
                // The file is removed as soon as its content is read; a failed delete is ignored
                // and does not stop the send.
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {

            }

            //Create the Qbxml Processing Instruction with appropriate parameters and append it to the Qbxml
            inDoc_File.AppendChild(inDoc_File.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The version text is read from CommonUtilities at call time, so every request carries
            // whatever version it reports then.
            inDoc_File.AppendChild(inDoc_File.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Create the outermost "QBXML" node and append it to the document
            XmlElement qbXML = inDoc_File.CreateElement("QBXML");
            inDoc_File.AppendChild(qbXML);

            //Create and add node to the document like this <QBXMLMsgsRq onError="stopOnError">

            XmlElement qbXMLMsgsRq1 = inDoc_File.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq1);
            qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

            //Create and add node to the document like this <ItemGroupAddRq>
            XmlElement itemGroupAddRq = inDoc_File.CreateElement("ItemGroupAddRq");
            qbXMLMsgsRq1.AppendChild(itemGroupAddRq);

            //Create and add node to the document like this <ItemGroupAdd>
            XmlElement itemGroupAdd = inDoc_File.CreateElement("ItemGroupAdd");
            itemGroupAddRq.AppendChild(itemGroupAdd);
            // Removing the wrapper tags leaves each ItemGroupLine directly under ItemGroupAdd. An
            // empty collection serializes to the self-closing form, so that replacement drops the
            // wrapper entirely.
            innerXML = innerXML.Replace("<ItemGroupLineREM />", string.Empty);
            innerXML = innerXML.Replace("<ItemGroupLineREM>", string.Empty);
            innerXML = innerXML.Replace("</ItemGroupLineREM>", string.Empty);
            // Assigning InnerXml parses the text as a fragment of the new document, so it must
            // still be well formed once the wrapper tags are gone.
            itemGroupAdd.InnerXml = innerXML;
            #endregion


            string errorString = string.Empty;

            ////To Process the Request
            requestText = inDoc_File.OuterXml;

            //For getting Response from QuickBooks
            string response = string.Empty;
            // Receives the path returned by SaveRequestFile, which is passed back with the
            // response to SaveResponseFile.
            string resFile = string.Empty;

            try
            {
                // The request is saved before it is sent, so it is kept even when processing
                // throws.
                resFile = CommonUtilities.GetInstance().SaveRequestFile(inDoc_File);
                // In desktop mode the current session is ended and a new one begun under AppName
                // with qbFileOpenDoNotCare, and its ticket replaces the shared QBSessionTicket
                // before processing. Otherwise the request runs on the stored ticketvalue without
                // touching any session.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.
                    ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inDoc_File.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inDoc_File.OuterXml);
                }

            }
            catch (Exception ex)
            {
                // A failed call is only logged, message first and then stack trace, so response
                // stays empty and leads to the validation message and false result after the
                // finally block.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Placing the response handling in finally lets it run after both the success path
                // and the logged-failure path, but only when some response text came back.
                if (response != string.Empty)
                {

                    #region ReadResponse
                    //Load the Response string into XML Document
                    XmlDocument responseDoc = new XmlDocument();
                    responseDoc.LoadXml(response);
                    //Get all the ItemGroupAddRs nodes in the response XML
                    //This node containsthe response for the request we have passed
                    //For each response received

                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupAddRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute throws on Value and is caught,
                            // which leaves the severity empty so the node is not treated as an
                            // error.
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (statusSeverity == "Error")
                        {
                            string requestId = string.Empty;
                            try
                            {
                                // A missing requestID is likewise caught and stays empty, which
                                // gives an empty error location below.
                                requestId = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }
                            // The message is split on periods and each non-empty piece is ended
                            // again with ".\n", so each sentence gets its own line. For example,
                            // "Name is missing. Check data." yields "Name is missing.\n Check
                            // data.\n", and the final empty piece adds nothing.
                            string[] words = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string word in words)
                            {
                                if (word != "")
                                    statusMessage = statusMessage + word + ".\n";
                                if (word == "")
                                    statusMessage = statusMessage + word;

                            }
                            // The request ID is appended directly after the last sentence line.
                            statusMessage = statusMessage + "The Error location is " + requestId;


                        }
                    }
                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupAddRs/ItemGroupRet"))
                    {
                        // Each returned group overwrites TxnId with its ListID, so if there are
                        // several ItemGroupRet nodes the last one wins.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;

                    }

                    #endregion
                    // The response is stored using the path returned for this request.
                    CommonUtilities.GetInstance().SaveResponseFile(response, resFile);
                }
            }
            // An empty response covers both a thrown call and a call that returned no text; the
            // text from ValidMessageofItemGroup for this entry is appended between newlines.
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemGroup(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // A plain text search over the raw response decides the result, so an error
                // severity in any response node returns false, while any other severity returns
                // true.
                if (response.Contains("statusSeverity=\"Error\"") == true)
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Sends this entry as an ItemGroupMod for the group given by listID and editSequence. It
        /// repeats the add path step for step, except for the Mod element names and the ListID and
        /// EditSequence elements inserted ahead of the serialized fields.
        /// </summary>
        public bool UpdateItemGroupInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            #region Converting ItemGroup DataRow to an QuickBook XML format

            //To store the Path
            string path = Application.StartupPath;

            string fileName = path + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            // The Program Files to ProgramData mapping matches the add path, with the (x86) form
            // checked first for the same reason.
            try
            {
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // A serializer failure is reported as invalid mapping data before any file or
                // request is built.
                ObjectXMLSerializer<ItemGroupQBEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument inDoc_File = new XmlDocument();
            inDoc_File.Load(fileName);
            // Only the root's children are kept, and they become the ItemGroupMod content.
            string innerXML = inDoc_File.DocumentElement.InnerXml;
            inDoc_File = new XmlDocument();
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {

            }

            //Create the Qbxml Processing Instruction with appropriate parameters and append it to the Qbxml
            inDoc_File.AppendChild(inDoc_File.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inDoc_File.AppendChild(inDoc_File.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Create the outermost "QBXML" node and append it to the document
            XmlElement qbXML = inDoc_File.CreateElement("QBXML");
            inDoc_File.AppendChild(qbXML);

            //Create and add node to the document like this <QBXMLMsgsRq onError="stopOnError">

            XmlElement qbXMLMsgsRq1 = inDoc_File.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq1);
            qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

            //Create and add node to the document like this <ItemGroupModRq>
            XmlElement itemGroupAddRq = inDoc_File.CreateElement("ItemGroupModRq");
            qbXMLMsgsRq1.AppendChild(itemGroupAddRq);

            //Create and add node to the document like this <ItemGroupMod>
            XmlElement itemGroupAdd = inDoc_File.CreateElement("ItemGroupMod");
            itemGroupAddRq.AppendChild(itemGroupAdd);
            // The wrapper tags are stripped so that the ItemGroupLine elements sit directly inside
            // ItemGroupMod.
            innerXML = innerXML.Replace("<ItemGroupLineREM />", string.Empty);
            innerXML = innerXML.Replace("<ItemGroupLineREM>", string.Empty);
            innerXML = innerXML.Replace("</ItemGroupLineREM>", string.Empty);
            itemGroupAdd.InnerXml = innerXML;
            #endregion


            string errorString = string.Empty;

            ////To Process the Request
            requestText = inDoc_File.OuterXml;


            // requestText was already captured above, so it lacks the ListID and EditSequence
            // added here. ListID goes before the first serialized child and EditSequence right
            // after it, so both lead the Mod element. If there are no children, FirstChild is null
            // and InsertBefore appends at the end.
            XmlNode fnode = inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").FirstChild;
            XmlElement node = inDoc_File.CreateElement("ListID");
            // InsertBefore returns the inserted node, which lets its InnerText be set in the same
            // expression.
            inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertBefore(node, fnode).InnerText = listID;
            XmlElement nodeEle = inDoc_File.CreateElement("EditSequence");
            inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertAfter(nodeEle, node).InnerText = editSequence;

            //For getting Response from QuickBooks
            string response = string.Empty;
            string resFile = string.Empty;
            try
            {
                // The saved request includes ListID and EditSequence, because it is saved after
                // they are inserted.
                resFile = CommonUtilities.GetInstance().SaveRequestFile(inDoc_File);
                // The session choice matches the add path: desktop mode restarts the session under
                // AppName before processing.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.
                    ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inDoc_File.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inDoc_File.OuterXml);
                }

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (response != string.Empty)
                {

                    #region ReadResponse
                    //Load the Response string into XML Document
                    XmlDocument responseDoc = new XmlDocument();
                    responseDoc.LoadXml(response);
                    //Get all the ItemGroupModRs nodes in the response XML
                    //This node containsthe response for the request we have passed
                    //For each response received

                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            // A missing severity attribute leaves the value empty, so the node is
                            // skipped as not an error.
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (statusSeverity == "Error")
                        {
                            string requestId = string.Empty;
                            try
                            {
                                requestId = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }
                            // Messages use the same format as the add path: one period-ended
                            // sentence per line, followed by the request ID.
                            string[] words = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string word in words)
                            {
                                if (word != "")
                                    statusMessage = statusMessage + word + ".\n";
                                if (word == "")
                                    statusMessage = statusMessage + word;

                            }
                            statusMessage = statusMessage + "The Error location is " + requestId;


                        }
                    }
                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupModRs/ItemGroupRet"))
                    {
                        // The ListID of the changed group is stored in TxnId, and the last
                        // matching node wins.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;

                    }

                    #endregion
                    CommonUtilities.GetInstance().SaveResponseFile(response, resFile);
                }
            }
            // With no response text, the validation message for this entry is appended and the
            // method reports failure.
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemGroup(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // Any error severity anywhere in the raw response makes the method return false.
                if (response.Contains("statusSeverity=\"Error\"") == true)
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Sends an ItemGroupMod like UpdateItemGroupInQuickBooks, but also adds one ItemGroupLine
        /// per tuple in CommonUtilities.listItemGroup. Item1 becomes ItemRef/FullName, Item2
        /// becomes Quantity and Item3 becomes UnitOfMeasure.
        /// </summary>
        public bool AppendItemGroupInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            #region Converting ItemGroup DataRow to an QuickBook XML format

            //To store the Path
            string path = Application.StartupPath;

            string fileName = path + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            // The temporary file path is built and mapped exactly as in the other two send
            // methods.
            try
            {
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                ObjectXMLSerializer<ItemGroupQBEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument inDoc_File = new XmlDocument();
            inDoc_File.Load(fileName);
            // The serialized fields, including any lines already in the ItemGroupLine collection,
            // become the ItemGroupMod content.
            string innerXML = inDoc_File.DocumentElement.InnerXml;
            inDoc_File = new XmlDocument();
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch (Exception ex)
            {

            }

            //Create the Qbxml Processing Instruction with appropriate parameters and append it to the Qbxml
            inDoc_File.AppendChild(inDoc_File.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inDoc_File.AppendChild(inDoc_File.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Create the outermost "QBXML" node and append it to the document
            XmlElement qbXML = inDoc_File.CreateElement("QBXML");
            inDoc_File.AppendChild(qbXML);

            //Create and add node to the document like this <QBXMLMsgsRq onError="stopOnError">

            XmlElement qbXMLMsgsRq1 = inDoc_File.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq1);
            qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

            //Create and add node to the document like this <ItemGroupModRq>
            XmlElement itemGroupAddRq = inDoc_File.CreateElement("ItemGroupModRq");
            qbXMLMsgsRq1.AppendChild(itemGroupAddRq);

            //Create and add node to the document like this <ItemGroupMod>
            XmlElement itemGroupAdd = inDoc_File.CreateElement("ItemGroupMod");
            itemGroupAddRq.AppendChild(itemGroupAdd);
            // The wrapper tags are stripped so that serialized lines and the lines appended below
            // end up as siblings under ItemGroupMod.
            innerXML = innerXML.Replace("<ItemGroupLineREM />", string.Empty);
            innerXML = innerXML.Replace("<ItemGroupLineREM>", string.Empty);
            innerXML = innerXML.Replace("</ItemGroupLineREM>", string.Empty);
            itemGroupAdd.InnerXml = innerXML;
            #endregion


            string errorString = string.Empty;

            ////To Process the Request
            requestText = inDoc_File.OuterXml;

            // requestText, captured above, contains neither these two elements nor the appended
            // lines. ListID is placed first and EditSequence right after it.
            XmlNode fnode = inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").FirstChild;
            XmlElement node = inDoc_File.CreateElement("ListID");
            inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertBefore(node, fnode).InnerText = listID;
            XmlElement nodeEle = inDoc_File.CreateElement("EditSequence");
            inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertAfter(nodeEle, node).InnerText = editSequence;

            List<Tuple<string, string, string>> lstItemGroup = new List<Tuple<string, string, string>>();
            // The freshly built list is replaced at once by the shared one, so the lines come from
            // state set before this call; an empty list leaves the request as in the update path.
            lstItemGroup = CommonUtilities.GetInstance().listItemGroup;
            // The last child is read once, after ListID and EditSequence are inserted, so it is
            // never null here and every new line is placed relative to this same node.
            XmlNode lnode = inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").LastChild;
            if (lstItemGroup.Count > 0)
            {
                for (int i = 0; i < lstItemGroup.Count; i++)
                {

                    XmlElement childnode = inDoc_File.CreateElement("ItemGroupLine");
                    // If the request already ends with a line, each new line goes just before it,
                    // keeping list order: existing L1, L2 with tuples A, B gives L1, A, B, L2.
                    // Otherwise each goes straight after the last node, which reverses them: X, B,
                    // A.
                    if (lnode.Name.Equals("ItemGroupLine"))
                    {
                        inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertBefore(childnode, lnode);
                    }
                    else
                    {
                        inDoc_File.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemGroupModRq/ItemGroupMod").InsertAfter(childnode, lnode);
                    }
                    // Each empty tuple field leaves out its element, so a tuple with all three
                    // fields empty still adds an empty ItemGroupLine.
                    if (lstItemGroup[i].Item1 != "")
                    {
                        // The item is referenced only by FullName, never by ListID.
                        XmlElement childnodeItemRef = inDoc_File.CreateElement("ItemRef");
                        childnode.AppendChild(childnodeItemRef);
                        {
                            XmlElement childnodeFullName = inDoc_File.CreateElement("FullName");
                            childnodeItemRef.AppendChild(childnodeFullName).InnerText = lstItemGroup[i].Item1;
                        }
                    }
                    if (lstItemGroup[i].Item2 != "")
                    {
                        XmlElement childnodeQun = inDoc_File.CreateElement("Quantity");
                        childnode.AppendChild(childnodeQun).InnerText = lstItemGroup[i].Item2;
                    }
                    if (lstItemGroup[i].Item3 != "")
                    {
                        XmlElement childnodeUM = inDoc_File.CreateElement("UnitOfMeasure");
                        childnode.AppendChild(childnodeUM).InnerText = lstItemGroup[i].Item3;
                    }
                }
            }
            //For getting Response from QuickBooks
            string response = string.Empty;
            string resFile = string.Empty;
            try
            {
                // The saved request includes the appended lines, because it is saved after the
                // loop.
                resFile = CommonUtilities.GetInstance().SaveRequestFile(inDoc_File);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.
                    ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inDoc_File.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inDoc_File.OuterXml);
                }

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (response != string.Empty)
                {

                    #region ReadResponse
                    //Load the Response string into XML Document
                    XmlDocument responseDoc = new XmlDocument();
                    responseDoc.LoadXml(response);
                    //Get all the ItemGroupModRs nodes in the response XML
                    //This node containsthe response for the request we have passed
                    //For each response received

                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            // A missing severity attribute is caught and leaves the value empty,
                            // so the node is not counted as an error.
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (statusSeverity == "Error")
                        {
                            string requestId = string.Empty;
                            try
                            {
                                requestId = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }
                            // The same sentence-per-line formatting is used as in the other send
                            // methods.
                            string[] words = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string word in words)
                            {
                                if (word != "")
                                    statusMessage = statusMessage + word + ".\n";
                                if (word == "")
                                    statusMessage = statusMessage + word;

                            }
                            statusMessage = statusMessage + "The Error location is " + requestId;


                        }
                    }
                    foreach (XmlNode oNode in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemGroupModRs/ItemGroupRet"))
                    {
                        // The group's ListID overwrites TxnId for each returned node.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;

                    }

                    #endregion
                    CommonUtilities.GetInstance().SaveResponseFile(response, resFile);
                }
            }
            // With no response text, the validation message for this entry is appended and the
            // method returns false.
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemGroup(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // The raw response text decides success: any error severity fails, and everything
                // else succeeds.
                if (response.Contains("statusSeverity=\"Error\"") == true)
                {
                    return false;
                }

            }
            return true;
        }
    }
}
