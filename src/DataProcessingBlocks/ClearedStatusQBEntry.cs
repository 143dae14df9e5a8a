/*
 * Sends one cleared-status change to QuickBooks and reports whether it succeeded. The entry's
 * fields are serialized to a temporary XML file, and the child elements are read back and placed
 * inside a ClearedStatusModRq request. The request goes out through the shared CommonUtilities
 * request processor, and the caller gets the request text and any error messages through ref
 * strings. The collection type only groups entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// An empty namespace keeps the serialized child elements free of namespace declarations, so
    /// they can be pasted straight into the request body.
    /// </summary>
    [XmlRoot("ClearedStatusQBEntry", Namespace = "", IsNullable = false)]
    public class ClearedStatusQBEntry
    {
        #region Member Variables
        private string m_TxnID;
        private string m_TxnLineID;
        private string m_ClearedStatus;
        #endregion

         #region Constructors

        public ClearedStatusQBEntry()
        {
            
        }
        #endregion
        #region Public Properties
        public string TxnID
        {
            get { return this.m_TxnID; }
            set { this.m_TxnID = value; }
        }
        public string TxnLineID
        {
            get { return this.m_TxnLineID; }
            set { this.m_TxnLineID = value; }
        }
        public string ClearedStatus
        {
            get { return this.m_ClearedStatus; }
            set { this.m_ClearedStatus = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns true only when a non-empty response contains no statusSeverity="Error". Messages
        /// are appended to statusMessage, never replacing it, and requestText is overwritten with
        /// the full request XML.
        /// </summary>
        public bool UpdateClearedStatusInQuickBooks(ref string statusMessage, ref string requestText,int rowcount,string AppName,string txnID)
        {
            // The file name is the current tick count, so each call normally writes a distinct
            // temporary file next to the executable.
            string m_AppFolder = Application.StartupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The x86 form is checked first because replacing plain "Program Files" would
                // leave " (x86)" behind. For example, "C:\Program Files (x86)\App\5.xml" becomes
                // "C:\ProgramData\App\5.xml".
                if (m_AppFolder.Contains("Program Files (x86)"))
                {
                    m_AppFolder = m_AppFolder.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    m_AppFolder = m_AppFolder.Replace("Program Files", "ProgramData");
                }


            }
            catch
            { }

            try
            {
                // If serialization fails, the method returns false before any request is built or
                // sent.
                ObjectXMLSerializer<ClearedStatusQBEntry>.Save(this, m_AppFolder);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(m_AppFolder);
            // InnerXml drops the root wrapper and keeps only the TxnID, TxnLineID and
            // ClearedStatus elements for the ClearedStatusMod body.
            string qbEntryXml = inputXmlDoc.DocumentElement.InnerXml;

            //Removing the temp file
            inputXmlDoc = new XmlDocument();
            try
            {
                // A failed delete is ignored, so the temporary file may stay on disk.
                File.Delete(m_AppFolder);
            }
            catch (Exception ex)
            { }


            //Create Request file
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml version comes from the shared CommonUtilities setting, so the request
            // matches whatever version that instance reports.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerXmlElement = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(outerXmlElement);
            XmlElement invoiceMessagsetRequestXmlElement = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            outerXmlElement.AppendChild(invoiceMessagsetRequestXmlElement);
            // stopOnError makes the message set halt at the first failing request.
            invoiceMessagsetRequestXmlElement.SetAttribute("onError", "stopOnError");
            XmlElement customerAddRequestXmlElement = inputXmlDoc.CreateElement("ClearedStatusModRq");
            invoiceMessagsetRequestXmlElement.AppendChild(customerAddRequestXmlElement);
            XmlElement customerAddXmlElement = inputXmlDoc.CreateElement("ClearedStatusMod");
            customerAddRequestXmlElement.AppendChild(customerAddXmlElement);

            customerAddXmlElement.InnerXml = qbEntryXml;

            // This is assigned before sending, so the caller has the request text even when the
            // send throws.
            requestText = inputXmlDoc.OuterXml;
            string filePath = string.Empty;
            string response = string.Empty;
            try
            {
                filePath = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);

                // In desktop mode the current session is ended and a new one begun under AppName,
                // and its ticket is stored back for later calls. Otherwise the separate
                // ticketvalue is used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged, so response stays empty and the method later returns
                // false with the validation message.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (response != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(response);
                    XmlNodeList customerAddRsNodeList = responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ClearedStatusModRs");
                    foreach (System.Xml.XmlNode customerAddRsNode in customerAddRsNodeList)
                    {
                        string val = string.Empty;
                        try
                        {
                            // A missing severity attribute throws and is swallowed, which leaves
                            // val empty so the node is not treated as an error.
                            val = customerAddRsNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (val == "Error")
                        {
                            // The message is split into sentences, one per line. For "Bad ID. Not
                            // found", the parts "Bad ID" and " Not found" each gain ".\n". Empty
                            // pieces, such as the one after a trailing period, add nothing.
                            foreach (string s in customerAddRsNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (s != string.Empty)
                                {
                                    statusMessage += s + ".\n";

                                }
                                if (s == string.Empty)
                                {
                                    statusMessage += s;

                                }
                            }
                        }
                    }
                    // The response file is saved alongside the request file only when a response
                    // arrived.
                    CommonUtilities.GetInstance().TxnId = txnID;
                    CommonUtilities.GetInstance().SaveResponseFile(response, filePath);
                }
            }
            if (response == string.Empty)
            {
                statusMessage += "\n ";
                // When no response arrived, the explanation comes from CommonUtilities checking
                // this entry's values.
                statusMessage += CommonUtilities.GetInstance().ValidMessageofClearedStatus(this);
                statusMessage += "\n ";

                return false;
            }
            else if (response.Contains("statusSeverity=\"Error\""))
            {
                // Failure is detected by a plain text search of the raw response, not by the
                // parsed nodes.
                return false;
            }
            else
                return true;

        }
        #endregion
    }
    public class ClearedStatusQBEntryCollection : Collection<ClearedStatusQBEntry>
    {

        public ClearedStatusQBEntryCollection()
        {
        }
    }
}
