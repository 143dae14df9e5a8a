/*
 * Builds a QBXML ListMergeRq that merges one QuickBooks list record into another, sends it through
 * the request processor held by CommonUtilities, and turns the response into a status message and
 * a success flag. The entry first serializes itself to a temporary XML file, which is read back
 * and deleted, and the request is then assembled from the method's arguments. The request and
 * response are saved as files through CommonUtilities, and the merged-to ListID is stored in its
 * TxnId. In desktop mode the QuickBooks session is restarted before sending; otherwise the stored
 * ticket is reused.
 */
using Interop.QBXMLRP2Lib;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace DataProcessingBlocks
{
    public class ListMergeQBEntry
    {
        public ListMergeQBEntry()
        { }

        #region Public Methods
        /// <summary>
        /// These four properties are what ObjectXMLSerializer writes at the start of
        /// ListMergeInQuickBooks; the request itself takes its values from the method's parameters.
        /// </summary>
        string m_ListMergeType;
        public string ListMergeType
        {
            get { return m_ListMergeType; }
            set { m_ListMergeType = value; }
        }

        string m_MergeFrom;
        public string MergeFrom
        {
            get { return m_MergeFrom; }
            set { m_MergeFrom = value; }
        }

        string m_MergeTo;
        public string MergeTo
        {
            get { return m_MergeTo; }
            set { m_MergeTo = value; }
        }

        string m_SameShipAddrOk;
        public string SameShipAddrOk
        {
            get { return m_SameShipAddrOk; }
            set { m_SameShipAddrOk = value; }
        }

        /// <summary>
        /// Merges one list entry into another in QuickBooks
        /// </summary>
        public bool ListMergeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName,
            string listIDMergeFrom, string editSqMergeFrom, string listIDMergeTo, string editSqMergeTo, string ListType, string sameShipAddOk)
        {
            #region Create MergeList XMl using listMergeType &  mergeFrom & mergeTo
            string strPath = Application.StartupPath;
            string filePath = System.IO.Path.DirectorySeparatorChar.ToString();
            // The temporary file is named after the current tick count, for example "<startup
            // folder>\638000000000000000.xml".
            string requestXMLListMerge = strPath + filePath + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // "Program Files (x86)" is checked first, because replacing only "Program Files"
                // would leave " (x86)" behind: "C:\Program Files (x86)\App\1.xml" becomes
                // "C:\ProgramData\App\1.xml".
                if (requestXMLListMerge.Contains("Program Files (x86)"))
                    requestXMLListMerge = requestXMLListMerge.Replace("Program Files (x86)", "ProgramData");
                else
                    requestXMLListMerge = requestXMLListMerge.Replace("Program Files", "ProgramData");

            }
            catch { }
            try
            {
                // If this entry cannot be serialized, the method stops here with false, before any
                // request is built or sent.
                ObjectXMLSerializer<ListMergeQBEntry>.Save(this, requestXMLListMerge);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(requestXMLListMerge);
            string xmlSource = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                System.IO.File.Delete(requestXMLListMerge);
            }
            catch (Exception)
            {

            }
            // The declaration and the qbxml processing instruction must come before the QBXML
            // root; the version string is taken from CommonUtilities.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml",
                "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes QuickBooks stop processing at the first failing message.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement listMergeRq = doc.CreateElement("ListMergeRq");
            qbXMLMsgsRq.AppendChild(listMergeRq);
            // ListMergeRq has no children yet, so firstNode is null, and InsertBefore with a null
            // reference node appends ListMergeType as the first child, ahead of MergeFrom and
            // MergeTo.
            XmlNode firstNode = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ListMergeRq").FirstChild;
            XmlElement qbXMLMergeType = doc.CreateElement("ListMergeType");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ListMergeRq").InsertBefore(qbXMLMergeType, firstNode).InnerText = ListType;
            XmlElement qbXMLMergeFrom = doc.CreateElement("MergeFrom");
            listMergeRq.AppendChild(qbXMLMergeFrom);
            XmlElement listIDFrom = doc.CreateElement("ListID");
            XmlText textListIDFrom = doc.CreateTextNode(listIDMergeFrom);
            listIDFrom.AppendChild(textListIDFrom);
            qbXMLMergeFrom.AppendChild(listIDFrom);
            XmlElement EditSequenceFrom = doc.CreateElement("EditSequence");
            XmlText textEditSequenceFrom = doc.CreateTextNode(editSqMergeFrom);
            EditSequenceFrom.AppendChild(textEditSequenceFrom);
            qbXMLMergeFrom.AppendChild(EditSequenceFrom);
            XmlElement qbXMLMergeTo = doc.CreateElement("MergeTo");
            listMergeRq.AppendChild(qbXMLMergeTo);
            XmlElement listIDTo = doc.CreateElement("ListID");
            XmlText textListIDTo = doc.CreateTextNode(listIDMergeTo);
            listIDTo.AppendChild(textListIDTo);
            qbXMLMergeTo.AppendChild(listIDTo);
            XmlElement EditSequenceTo = doc.CreateElement("EditSequence");
            XmlText textEditSequenceTo = doc.CreateTextNode(editSqMergeTo);

            EditSequenceTo.AppendChild(textEditSequenceTo);
            qbXMLMergeTo.AppendChild(EditSequenceTo);

            // A null sameShipAddOk is treated like an empty one, and in both cases the optional
            // SameShipAddrOk element is left out of the request.
            if (sameShipAddOk == null)
                sameShipAddOk = string.Empty;

            if (sameShipAddOk != string.Empty)
            {
                XmlElement qbXMLSameShipAddr = doc.CreateElement("SameShipAddrOk");
                XmlText textSameShipAddr = doc.CreateTextNode(sameShipAddOk);
                qbXMLSameShipAddr.AppendChild(textSameShipAddr);
                listMergeRq.AppendChild(qbXMLSameShipAddr);
            }


            #endregion
            // requestText is set before sending, so the caller has the request XML even when the
            // call fails.
            requestText = doc.OuterXml;
            string filePathRequestFile = string.Empty;
            string outputXMLResponse = string.Empty;
            try
            {
                filePathRequestFile = CommonUtilities.GetInstance().SaveRequestFile(doc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    // In desktop mode the current session is ended and a new one begun with
                    // qbFileOpenDoNotCare, so whichever company file is open receives the request.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed; outputXMLResponse stays empty, which leads
                // to the validation message further down.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }

            finally
            {
                // Runs after the try or the catch, but parses only when QuickBooks returned a
                // response.
                if (outputXMLResponse != string.Empty)
                {
                    XmlDocument outputXMLDocSales = new XmlDocument();
                    outputXMLDocSales.LoadXml(outputXMLResponse);
                    foreach (XmlNode oNode in outputXMLDocSales.SelectNodes("/QBXML/QBXMLMsgsRs/ListMergeRs"))
                    {
                        string resStatus = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute leaves resStatus empty, so that
                            // node is not treated as an error.
                            resStatus = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (resStatus == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            { }
                            // The message is split at periods and each non-empty piece is written
                            // on its own line: "Name not found. Check list." yields "Name not
                            // found.\n Check list.\n", and the trailing empty piece adds nothing.
                            string[] addMsg = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string tempAStr in addMsg)
                            {
                                if (tempAStr != "")
                                    statusMessage += tempAStr + ".\n";
                                if (tempAStr == "")
                                    statusMessage += tempAStr;
                            }
                            if (requestID != string.Empty)
                                statusMessage += "The Error location is " + requestID;
                        }
                    }

                    // If the response holds several MergedTo nodes, the last one's ListID is the
                    // one stored in TxnId.
                    foreach (XmlNode mergeToId in outputXMLDocSales.SelectNodes("/QBXML/QBXMLMsgsRs/ListMergeRs/MergedTo"))
                    {
                        CommonUtilities.GetInstance().TxnId = mergeToId["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(outputXMLResponse, filePathRequestFile);
                }
            }
            // An empty response means nothing came back, so the message from
            // ValidMessageofMergeList is appended and false is returned.
            if (outputXMLResponse == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofMergeList(this, listIDMergeFrom, editSqMergeFrom, listIDMergeTo, editSqMergeTo, ListType, sameShipAddOk);
                statusMessage += "\n ";
                return false;
            }

            else
            {
                // Success is decided from the raw response text: any statusSeverity="Error" in it
                // returns false, even when the parsing above added no message.
                if (outputXMLResponse.Contains("statusSeverity=\"Error\""))
                    return false;
                else
                    return true;
            }
        }
        #endregion
    }
}
