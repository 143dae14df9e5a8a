/*
 * Turns an inventory-transfer record and its lines into qbXML requests and sends them through the
 * QuickBooks request processor shared on CommonUtilities. Each send method serializes the object
 * with XmlSerializer to a temporary file, reads back the inner XML of the root element, deletes
 * the file, and wraps that XML in a QBXML/QBXMLMsgsRq envelope. String edits then strip the line
 * wrapper and, for modifications, rename Add tags to Mod ones. The request is saved and then sent,
 * either on a freshly begun session or on the existing ticket, depending on
 * TransactionImporter.rdbdesktopbutton. Error-status messages from the response are appended to
 * the caller's statusMessage, and a returned TxnID is written to CommonUtilities.TxnId; a query
 * method looks up an existing RefNumber, the collection class finds records by RefNumber, and the
 * line class holds one transfer line.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using DataProcessingBlocks;
using System.Data.SqlClient;
using QuickBookEntities;
using Interop.QBXMLRP2Lib;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds one transfer in the shape XmlSerializer writes out. Properties become child elements
    /// of TransferInventoryQBEntry in declaration order, and that order reaches QuickBooks
    /// unchanged, so moving a property moves its element in the request. Properties left null are
    /// omitted from the output.
    /// </summary>
    [XmlRoot("TransferInventoryQBEntry", Namespace = "", IsNullable = false)]
    public class TransferInventoryQBEntry
    {

        /// <summary>
        /// Raw date text exactly as the caller set it; the TxnDate getter decides whether it is
        /// serialized at all.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private QuickBookEntities.FromInventorySiteRef m_FromInventorySiteRef;
        private QuickBookEntities.ToInventorySiteRef m_ToInventorySiteRef;
        /// <summary>
        /// Serialized with the record but removed again from every Add and Mod request built below,
        /// so these methods never send it to QuickBooks.
        /// </summary>
        private QuickBookEntities.InventorySiteLocationRef m_InventorySiteLocationRef;
        private string m_Memo;
        private string m_ExternalGUID;
        /// <summary>
        /// Starts empty rather than null, so a record with no lines still serializes an empty
        /// TransferInventoryLineAddREM element, which the send methods strip out.
        /// </summary>
        private Collection<TransferInventoryLineAdd> m_TransferInventoryLineAdd = new Collection<TransferInventoryLineAdd>();

        public TransferInventoryQBEntry()
	    {
	    }
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            // Returns the stored text unchanged only when Convert.ToDateTime parses it to a date
            // after DateTime.MinValue. A null value converts to MinValue and an unparsable value
            // such as "abc" throws; both yield null, so XmlSerializer leaves the TxnDate element
            // out.
            get
            {
                try
                {
                    if (Convert.ToDateTime(this.m_TxnDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    else
                    {
                        return Convert.ToString(this.m_TxnDate);
                    }
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_TxnDate = value;
            }
        }

        /// <summary>
        /// Also read back from the serialized request to build requestID, and used by the
        /// collection's lookup.
        /// </summary>
        public string RefNumber
        {
            get
            {
                return this.m_RefNumber;
            }
            set
            {
                this.m_RefNumber = value;
            }
        }
        public QuickBookEntities.FromInventorySiteRef FromInventorySiteRef
        {
            get
            {
                return this.m_FromInventorySiteRef;
            }
            set
            {
                this.m_FromInventorySiteRef = value;
            }
        }
        public QuickBookEntities.ToInventorySiteRef ToInventorySiteRef
        {
            get
            {
                return this.m_ToInventorySiteRef;
            }
            set
            {
                this.m_ToInventorySiteRef = value;
            }
        }

        public QuickBookEntities.InventorySiteLocationRef InventorySiteLocationRef
        {
            get
            {
                return this.m_InventorySiteLocationRef;
            }
            set
            {
                this.m_InventorySiteLocationRef = value;
            }
        }
        public string Memo
        {
            get
            {
                return this.m_Memo;
            }
            set
            {
                this.m_Memo = value;
            }
        }
        public string ExternalGUID
        {
            get
            {
                return this.m_ExternalGUID;
            }
            set
            {
                this.m_ExternalGUID = value;
            }
        }

        /// <summary>
        /// Written as a TransferInventoryLineAddREM wrapper holding one TransferInventoryLineAdd
        /// element per line. The lines must sit directly under the Add or Mod element, so the send
        /// methods delete the wrapper tags from the serialized text.
        /// </summary>
        [XmlArray("TransferInventoryLineAddREM")]
        public Collection<TransferInventoryLineAdd> TransferInventoryLineAdd
        {
            get
            {
                return this.m_TransferInventoryLineAdd;
            }
            set
            {
                this.m_TransferInventoryLineAdd = value;
            }
        }

        /// <summary>
        /// Sends this record as a TransferInventoryAddRq and returns true when a response came back
        /// with no Error severity; warnings still count as success. statusMessage is only appended
        /// to, never cleared, and requestText receives the request XML. rowcount only labels the
        /// request through requestID, and AppName is used only when a new session is begun.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string path = System.Windows.Forms.Application.StartupPath;
            // Ticks of the current time name the temp file, so consecutive calls normally write
            // different files.
            string filepath = path + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            #region Including Paths ProgramData for Windows8 machine.
            // Swaps the Program Files part of the startup path for ProgramData, testing the x86
            // name first because "Program Files" is a prefix of it. For example, C:\Program Files
            // (x86)\App becomes C:\ProgramData\App, and a path containing neither name is left as
            // it is.
            try
            {
                if (filepath.Contains("Program Files (x86)"))
                    filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                else
                    filepath = filepath.Replace("Program Files", "ProgramData");
            }
            catch
            {
            }
            #endregion
            // Any serialization failure is reported as invalid mapping data and ends the export
            // before anything is sent.
            try
            {
                ObjectXMLSerializer<TransferInventoryQBEntry>.Save(this, filepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + ("Mapping contains invalid data.Application can not send data to QuickBooks.");
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filepath);
            // Keeps only the children of the TransferInventoryQBEntry root, so the record's own
            // element name never enters the request. The document is then replaced by a new one
            // and the temp file is removed.
            string QBEntryNode = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            System.IO.File.Delete(filepath);

            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(xmldecl);
            // The qbxml processing instruction carries the version from
            // CommonUtilities.SuportedVersion, which tells QuickBooks how to read the request.
            XmlProcessingInstruction qbXMLOuter = doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbXMLOuter);
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            // stopOnError makes QuickBooks stop at the first failed request in the message set;
            // here the set holds a single request.
            inner.SetAttribute("onError", "stopOnError");

            XmlElement findRequestElement = doc.CreateElement("TransferInventoryAddRq");
            inner.AppendChild(findRequestElement);
            XmlElement findREElement = doc.CreateElement("TransferInventoryAdd");
            findRequestElement.AppendChild(findREElement);

            // The three replacements cover both serialized forms: the self-closing tag from an
            // empty line collection and the open/close pair around real lines. Either way,
            // TransferInventoryLineAdd elements are left as direct children.
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM />", string.Empty);
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM>", string.Empty);
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryLineAddREM>", string.Empty);
            // Assigning InnerXml parses the edited text into nodes under TransferInventoryAdd,
            // which the XPath queries below depend on.
            findREElement.InnerXml = QBEntryNode;
            string strrefnumber = string.Empty;
            // Removes InventorySiteLocationRef if present. The envelope holds one
            // TransferInventoryAdd, so the absolute path inside the loop finds the same element
            // the test found.
            foreach (XmlNode DeleteNode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryAddRq/TransferInventoryAdd"))
            {
                if (DeleteNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode DELExistDecliningBalance = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryAddRq/TransferInventoryAdd/InventorySiteLocationRef");
                    DELExistDecliningBalance.ParentNode.RemoveChild(DELExistDecliningBalance);
                    DELExistDecliningBalance.RemoveAll();
                }
            }

            // Picks up the RefNumber text, if it was serialized, to label the request; with one
            // Add element the loop runs once.
            foreach (XmlNode nodesave in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryAddRq/TransferInventoryAdd"))
            {
                if (nodesave.SelectSingleNode("RefNumber") != null)
                {
                    strrefnumber = nodesave.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            // requestID is echoed back in the response so an error can be traced to a row. For
            // example, RefNumber T-5 at row 3 gives "RefNumber :T-5 RowNumber (By Refnumber) : 3",
            // and a record without a RefNumber gives just "Row Number : 3".
            if (strrefnumber != string.Empty)
            {
                findRequestElement.SetAttribute("requestID", "RefNumber :" + strrefnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            }
            else
            {
                findRequestElement.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // Captured before sending, so the caller has the request text even when the send
            // fails.
            requestText = doc.OuterXml;
            string resp = string.Empty;
            string path1 = string.Empty;
            try
            {
                // The request is saved before sending; the returned path is later passed to
                // SaveResponseFile so the response is stored alongside it.
                path1 = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // When rdbdesktopbutton is set, the shared session is ended and restarted under
                // AppName before the request, and the new ticket is stored back on CommonUtilities
                // for later calls. Otherwise the existing ticketvalue is reused as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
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
                // A failed send is only logged. resp stays empty, and the empty-response branch
                // below reports that case.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs after both a successful send and a logged exception; only a non-empty
                // response is parsed.
                if (resp != string.Empty)
                {
                    XmlDocument doc1 = new XmlDocument();
                    doc1.LoadXml(resp);
                    foreach (XmlNode Errornode in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryAddRs"))
                    {
                        // Each Error-severity response contributes its message and the requestID
                        // it echoed.
                        if (Errornode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string strErrorLocation = string.Empty;

                            try
                            {
                                // A missing requestID leaves the location empty instead of
                                // failing.
                                strErrorLocation = Errornode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // Splitting on periods puts each sentence on its own line. For
                            // example, "Item not found. Check list." splits into "Item not found",
                            // " Check list" and "", giving "Item not found.\n Check list.\n";
                            // empty pieces add nothing.
                            foreach (string message in Errornode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                {
                                    statusMessage = statusMessage + message + ".\n";
                                }
                                if (message == "")
                                {
                                    statusMessage = statusMessage + message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strErrorLocation;
                        }
                    }
                    // Stores the TxnID of the created transaction on CommonUtilities; if several
                    // are returned, the last one wins.
                    foreach (XmlNode node in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryAddRs/TransferInventoryRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, path1);
                }
            }
            // An empty response means the send threw or returned nothing, so the caller gets the
            // record-specific text from ValidMessageofTransferInventory.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTransferInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // A plain text search over the raw response decides failure, so responses with only
            // Warn or Info severities return true.
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }

        /// <summary>
        /// Queries QuickBooks for transfers with the given RefNumber and asks only for TxnID in the
        /// result. Returns the raw response XML, or an empty string when the send throws, nothing
        /// comes back, or the response holds any Error or Warn severity.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument doc = new XmlDocument();

            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(xmldecl);
            XmlProcessingInstruction qbXMLOuter = doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbXMLOuter);

            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement findRequestElement = doc.CreateElement("TransferInventoryQueryRq");
            inner.AppendChild(findRequestElement);

            // The RefNumber is set as element text, so XmlDocument escapes any markup characters
            // in it.
            XmlElement NameFilter = doc.CreateElement("RefNumber");
            NameFilter.InnerText = RefNo;
            findRequestElement.AppendChild(NameFilter);

            // IncludeRetElement limits each returned transaction to its TxnID.
            XmlElement RetElem = doc.CreateElement("IncludeRetElement");
            RetElem.InnerText = "TxnID";
            findRequestElement.AppendChild(RetElem);
            string strResponse = string.Empty;
            try
            {
                // Session handling is the same as in the send methods: a restarted session when
                // rdbdesktopbutton is set, otherwise the stored ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
            if (strResponse == string.Empty)
            {
                return string.Empty;
            }
            // Checked as raw text over the whole response. Unlike the send methods, this request
            // carries no requestID and is not saved to a request file.
            if (strResponse.Contains("statusSeverity=\"Error\""))
                return string.Empty;
            if (strResponse.Contains("statusSeverity=\"Warn\""))
                return string.Empty;
            return strResponse;
        }

        /// <summary>
        /// Sends this record as a TransferInventoryModRq against the transaction whose TxnID is
        /// passed as listID, with editSequence as the EditSequence that QuickBooks checks against
        /// its current copy. Every line is sent as a new line with TxnLineID -1, so no existing
        /// line IDs are named. The return value, statusMessage and requestText follow
        /// ExportToQuickBooks.
        /// </summary>
        public bool UpdateTransferInventoryInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string path = System.Windows.Forms.Application.StartupPath;
            string filepath = path + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            #region Including Paths ProgramData for Windows8 machine.
            try
            {
                if (filepath.Contains("Program Files (x86)"))
                    filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                else
                    filepath = filepath.Replace("Program Files", "ProgramData");
            }
            catch
            {
            }
            #endregion
            // Same temp-file round trip as ExportToQuickBooks; a serialization failure returns
            // false before anything is sent.
            try
            {
                ObjectXMLSerializer<TransferInventoryQBEntry>.Save(this, filepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + ("Mapping contains invalid data.Application can not send data to QuickBooks.");
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filepath);
            string QBEntryNode = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            System.IO.File.Delete(filepath);

            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(xmldecl);
            XmlProcessingInstruction qbXMLOuter = doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbXMLOuter);
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");

            XmlElement findRequestElement = doc.CreateElement("TransferInventoryModRq");
            inner.AppendChild(findRequestElement);
            XmlElement findREElement = doc.CreateElement("TransferInventoryMod");
            findRequestElement.AppendChild(findREElement);

            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM />", string.Empty);
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM>", string.Empty);
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryLineAddREM>", string.Empty);

            // These renames take effect only where Add element names appear in the serialized
            // text. The record's own root element was already dropped above.
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryAdd>", "<TransferInventoryMod>");
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryAdd>", "</TransferInventoryMod>");
            // Each line element becomes TransferInventoryLineMod with TxnLineID -1 as its first
            // child, the qbXML marker for a line to add. For example,
            // <TransferInventoryLineAdd><ItemRef> turns into
            // <TransferInventoryLineMod><TxnLineID>-1</TxnLineID><ItemRef>.
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAdd>", "<TransferInventoryLineMod><TxnLineID>-1</TxnLineID>");
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryLineAdd>", "</TransferInventoryLineMod>");
            findREElement.InnerXml = QBEntryNode;

            string strrefnumber = string.Empty;

            // Strips InventorySiteLocationRef as in the add request.
            foreach (XmlNode DeleteNode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod"))
            {
                if (DeleteNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode DELExistDecliningBalance = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod/InventorySiteLocationRef");
                    DELExistDecliningBalance.ParentNode.RemoveChild(DELExistDecliningBalance);
                    DELExistDecliningBalance.RemoveAll();
                }
            }

            foreach (XmlNode nodesave in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod"))
            {
                if (nodesave.SelectSingleNode("RefNumber") != null)
                {
                    strrefnumber = nodesave.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (strrefnumber != string.Empty)
            {
                // The label text reads "By TransferInventoryRefNumber" instead of the add
                // request's wording, but the format is the same.
                findRequestElement.SetAttribute("requestID", "RefNumber :" + strrefnumber + " RowNumber (By TransferInventoryRefNumber) : " + rowcount.ToString());
            }
            else
            {
                findRequestElement.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // Taken before TxnID and EditSequence are inserted below, so requestText holds the
            // request without those two elements, while the saved and sent XML include them.
            requestText = doc.OuterXml;

            // qbXML Mod requests expect TxnID and EditSequence ahead of the other fields, so TxnID
            // goes before the current first child. If the element had no children, FirstChild
            // would be null and InsertBefore would simply append.
            XmlNode getListID = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").FirstChild;
            XmlElement stuListID = doc.CreateElement("TxnID");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").
                InsertBefore(stuListID, getListID).InnerText = listID;
            // InsertAfter uses the new TxnID node as its reference, giving the order TxnID,
            // EditSequence, then the serialized fields.
            XmlElement stuEditSequence = doc.CreateElement("EditSequence");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").
                InsertAfter(stuEditSequence, stuListID).InnerText = editSequence;

            string resp = string.Empty;

            string path1 = string.Empty;
            try
            {
                path1 = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // Session handling matches ExportToQuickBooks.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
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
                    foreach (XmlNode Errornode in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryModRs"))
                    {
                        // A response without statusSeverity is read as an empty severity and
                        // skipped, rather than throwing.
                        string strstatusSeverity = string.Empty;
                        try
                        {
                            strstatusSeverity = Errornode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strstatusSeverity == "Error")
                        {
                            string strErrorLocation = string.Empty;

                            try
                            {
                                strErrorLocation = Errornode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            foreach (string message in Errornode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                {
                                    statusMessage = statusMessage + message + ".\n";
                                }
                                if (message == "")
                                {
                                    statusMessage = statusMessage + message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strErrorLocation;
                        }
                    }
                    // Takes the TxnID from TransferInventoryRet of the modified transaction; the
                    // last one wins.
                    foreach (XmlNode node in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryModRs/TransferInventoryRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, path1);
                }
            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTransferInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Success is decided by the same raw text search as in the add path.
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }

        /// <summary>
        /// Sends a TransferInventoryModRq that lists the existing lines by the IDs in txnLineIDList
        /// and then adds this record's lines as new ones with TxnLineID -1. The existing IDs are
        /// spliced into the serialized text in front of the first ItemRef, so this depends on each
        /// line serializing an element with exactly the &lt;ItemRef&gt; tag. Other arguments and
        /// the result behave as in UpdateTransferInventoryInQuickBooks.
        /// </summary>
        public bool AppendTransferInventoryInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string>txnLineIDList)
        {
            String path = Application.StartupPath;
            String filepath = path + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            #region Including Paths ProgramData for Windows8 machine.
            try
            {
                if (filepath.Contains("Program Files (x86)"))
                    filepath = filepath.Replace("Program Files (x86)", "ProgramData");
                else
                    filepath = filepath.Replace("Program Files", "ProgramData");
            }
            catch
            {
            }
            #endregion
            try
            {
                ObjectXMLSerializer<TransferInventoryQBEntry>.Save(this, filepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + ("Mapping contains invalid data.Application can not send data to QuickBooks.");
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(filepath);
            string QBEntryNode = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            System.IO.File.Delete(filepath);

            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            doc.AppendChild(xmldecl);
            XmlProcessingInstruction qbXMLOuter = doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"");
            doc.AppendChild(qbXMLOuter);
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");


            XmlElement findRequestElement = doc.CreateElement("TransferInventoryModRq");
            inner.AppendChild(findRequestElement);
            XmlElement findREElement = doc.CreateElement("TransferInventoryMod");
            findRequestElement.AppendChild(findREElement);
            // Counts the non-null IDs; below, only whether this count is zero decides if the ID
            // list is spliced in at all.
            int appendCount = 0;
            foreach (string txnLineID in txnLineIDList)
            {
                if (txnLineID != null)
                {
                    appendCount++;
                }
            }
            // Splitting on the closing ItemRef tag gives one piece per ItemRef plus the tail. For
            // example, two lines give three pieces; the first two each end just before a
            // </ItemRef> and each hold one <ItemRef> opening tag.
            string[] Query = QBEntryNode.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
            string InnerXMLOfEstimate = "";
            string EstimateNode = "";
            int QueryCount = 1;
            int AppendCount = 1;
            string StartTag = "";
            // Builds one closed TransferInventoryLineMod per ID, each followed by the opening tag
            // of the next line. For example, IDs A and B give
            // <TxnLineID>A</TxnLineID></TransferInventoryLineMod><TransferInventoryLineMod><TxnLineID>B</TxnLineID></TransferInventoryLineMod><TransferInventoryLineMod>.
            // A null entry adds an empty TxnLineID.
            for (int l = 0; l < txnLineIDList.Count; l++)
            {
                StartTag = StartTag + "<TxnLineID>" + txnLineIDList[l] + "</TxnLineID></TransferInventoryLineMod><TransferInventoryLineMod>";
            }
            // Only the first piece receives StartTag, and only when appendCount started above
            // zero; every other ItemRef just gets TxnLineID -1 in front of it. The first line's
            // opening tag is renamed later, so that piece reads
            // <TransferInventoryLineMod><TxnLineID>A</TxnLineID></TransferInventoryLineMod>…<TransferInventoryLineMod><TxnLineID>-1</TxnLineID><ItemRef>,
            // with the existing lines ahead of the new ones.
            for (int k = 0; k < Query.Length; k++)
            {
                if (appendCount != 0)
                {
                    if (AppendCount == 1)
                    {
                        EstimateNode = Query[k].Replace("<ItemRef>", StartTag + "<TxnLineID>-1</TxnLineID><ItemRef>");
                        AppendCount++;
                    }
                    else
                        EstimateNode = Query[k].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                }
                else
                {
                    EstimateNode = Query[k].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                }
                // Puts back the </ItemRef> consumed by Split after every piece except the last, so
                // the joined text matches the original apart from the insertions.
                if (QueryCount != Query.Length)
                    InnerXMLOfEstimate = InnerXMLOfEstimate + EstimateNode + "</ItemRef>";
                else
                    InnerXMLOfEstimate = InnerXMLOfEstimate + EstimateNode;
                QueryCount++;
                appendCount--;
            }
            QBEntryNode = InnerXMLOfEstimate;
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM />", string.Empty);
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAddREM>", string.Empty);
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryLineAddREM>", string.Empty);

            QBEntryNode = QBEntryNode.Replace("<TransferInventoryAdd>", "<TransferInventoryMod>");
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryAdd>", "</TransferInventoryMod>");

            // Only renames here, because TxnLineID -1 was already inserted before each ItemRef by
            // the loop above.
            QBEntryNode = QBEntryNode.Replace("<TransferInventoryLineAdd>", "<TransferInventoryLineMod>");
            QBEntryNode = QBEntryNode.Replace("</TransferInventoryLineAdd>", "</TransferInventoryLineMod>");
            findREElement.InnerXml = QBEntryNode;

            string strrefnumber = string.Empty;

            // InventorySiteLocationRef is stripped as in the other requests.
            foreach (XmlNode DeleteNode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod"))
            {
                if (DeleteNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode DELExistDecliningBalance = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod/InventorySiteLocationRef");
                    DELExistDecliningBalance.ParentNode.RemoveChild(DELExistDecliningBalance);
                    DELExistDecliningBalance.RemoveAll();
                }
            }

            foreach (XmlNode nodesave in doc.SelectNodes("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod"))
            {
                if (nodesave.SelectSingleNode("RefNumber") != null)
                {
                    strrefnumber = nodesave.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (strrefnumber != string.Empty)
            {
                findRequestElement.SetAttribute("requestID", "RefNumber :" + strrefnumber + " RowNumber (By TransferInventoryRefNumber) : " + rowcount.ToString());
            }
            else
            {
                findRequestElement.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // As in the update path, requestText is captured before TxnID and EditSequence are
            // inserted.
            requestText = doc.OuterXml;

            // TxnID and then EditSequence are placed ahead of the serialized fields, as in
            // UpdateTransferInventoryInQuickBooks.
            XmlNode getListID = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").FirstChild;
            XmlElement stuListID = doc.CreateElement("TxnID");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").
                InsertBefore(stuListID, getListID).InnerText = listID;
            XmlElement stuEditSequence = doc.CreateElement("EditSequence");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferInventoryModRq/TransferInventoryMod").
                InsertAfter(stuEditSequence, stuListID).InnerText = editSequence;

            string resp = string.Empty;
            string path1 = string.Empty;
            try
            {
                path1 = CommonUtilities.GetInstance().SaveRequestFile(doc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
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
                    // Response handling, TxnID capture and the return rule match
                    // UpdateTransferInventoryInQuickBooks.
                    foreach (XmlNode Errornode in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryModRs"))
                    {
                        string strstatusSeverity = string.Empty;
                        try
                        {
                            strstatusSeverity = Errornode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strstatusSeverity == "Error")
                        {
                            string strErrorLocation = string.Empty;

                            try
                            {
                                strErrorLocation = Errornode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            foreach (string message in Errornode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                {
                                    statusMessage = statusMessage + message + ".\n";
                                }
                                if (message == "")
                                {
                                    statusMessage = statusMessage + message;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strErrorLocation;
                        }
                    }
                    foreach (XmlNode node in doc1.SelectNodes("/QBXML/QBXMLMsgsRs/TransferInventoryModRs/TransferInventoryRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, path1);
                }
            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTransferInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }


    }

    /// <summary>
    /// Holds several transfer records and finds one by RefNumber.
    /// </summary>
    public class TransferInventoryQBEntryCollection : Collection<TransferInventoryQBEntry>
    {
        /// <summary>
        /// A linear scan returns the first record whose RefNumber equals refNumber by ordinal
        /// string comparison, or null when none does. A null refNumber matches a record whose
        /// RefNumber is null.
        /// </summary>
        public TransferInventoryQBEntry FindTransferInventoryQBEntry(string refNumber)
        {
            foreach (TransferInventoryQBEntry TransferInventoryQB in this)
            {
                if (TransferInventoryQB.RefNumber == refNumber)
                    return TransferInventoryQB;
            }
            return null;
        }
    }

    /// <summary>
    /// One transfer line. Inside the parent's line array it is written as a
    /// TransferInventoryLineAdd element with its properties in declaration order; the XmlRoot
    /// attribute applies only when a line is serialized on its own. The ItemRef property produces
    /// the &lt;ItemRef&gt; tag that AppendTransferInventoryInQuickBooks splits on.
    /// </summary>
    [XmlRoot("TransferInventoryLineAdd", Namespace = "", IsNullable = false)]
    public class TransferInventoryLineAdd
    {
        private QuickBookEntities.ItemRef m_ItemRef;
        private QuickBookEntities.FromInventorySiteLocationRef m_FromInventorySiteLocationRef;
        private QuickBookEntities.ToInventorySiteLocationRef m_ToInventorySiteLocationRef;
        /// <summary>
        /// Kept as text and serialized unchanged, so the number format is whatever the caller
        /// stored.
        /// </summary>
        private string m_QuantityToTransfer;
        /// <summary>
        /// SerialNumber and LotNumber are plain strings; null values are left out of the serialized
        /// line.
        /// </summary>
        private string m_SerialNumber;
        private string m_LotNumber;

        public TransferInventoryLineAdd()
	    {
	    }
        public QuickBookEntities.ItemRef ItemRef
        {
            get
            {
                return this.m_ItemRef;
            }
            set
            {
                this.m_ItemRef = value;
            }
        }
        public QuickBookEntities.FromInventorySiteLocationRef FromInventorySiteLocationRef
        {
            get
            {
                return this.m_FromInventorySiteLocationRef;
            }
            set
            {
                this.m_FromInventorySiteLocationRef = value;
            }
        }
        public QuickBookEntities.ToInventorySiteLocationRef ToInventorySiteLocationRef
        {
            get
            {
                return this.m_ToInventorySiteLocationRef;
            }
            set
            {
                this.m_ToInventorySiteLocationRef = value;
            }
        }

        public string QuantityToTransfer
        {
            get
            {
                return this.m_QuantityToTransfer;
            }
            set
            {
                this.m_QuantityToTransfer = value;
            }
        }
        public string SerialNumber
        {
            get
            {
                return this.m_SerialNumber;
            }
            set
            {
                this.m_SerialNumber = value;
            }
        }
        public string LotNumber
        {
            get
            {
                return this.m_LotNumber;
            }
            set
            {
                this.m_LotNumber = value;
            }
        }
    }
}
