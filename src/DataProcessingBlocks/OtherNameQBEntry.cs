/*
 * Holds the fields of a QuickBooks other-name record and sends them as a qbXML OtherNameAdd or
 * OtherNameMod request through the shared CommonUtilities request processor. Both methods take the
 * same path. They serialize the object to a temporary file, read back the root's inner XML and
 * delete the file, then strip the address wrapper tags and embed the fields in a new QBXML
 * document. Finally they save and send that document and scan the response for errors and the
 * returned ListID. State shared with the rest of the program lives in the CommonUtilities
 * singleton: session ticket, qbXML version and the last ListID in TxnId.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using TransactionImporter ;
using QuickBookEntities;
namespace DataProcessingBlocks
{
    /// <summary>
    /// The root element name is fixed and has an empty namespace, but only its children are reused
    /// in the request, so the root name itself never reaches QuickBooks.
    /// </summary>
    [XmlRootAttribute("OtherNameQBEntry", Namespace = "", IsNullable = false)]
    public class OtherNameQBEntry
    {
        private string m_Name;
        private string m_IsActive;
        private string m_CompanyName;
        private string m_Salutation;
        private string m_FirstName;
        private string m_MiddleName;
        private string m_LastName;
        private string m_Phone;
        private string m_AltPhone;
        private string m_Fax;
        private string m_Email;
        private string m_Contact;
        private string m_AltContact;
        private string m_AccountNumber;
        private string m_Notes;
        private string m_ExternalGUID;
        /// <summary>
        /// Starts as an empty collection. With no items, XmlSerializer writes an empty
        /// OtherNameAddressREM element, which both send methods strip out before building the
        /// request.
        /// </summary>
        private Collection<OtherNameAddress> m_otherNameAddress = new Collection<OtherNameAddress>();

        public OtherNameQBEntry()
        {

        }
        
        /// <summary>
        /// String properties left null produce no element when XmlSerializer writes the object, so
        /// only assigned fields end up inside the request body.
        /// </summary>
        public  string Name
        {
            get { return m_Name; }
            set { m_Name = value;}
        }
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public string CompanyName
        {
            get { return m_CompanyName; }
            set { m_CompanyName = value; }
        }
        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }
        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }
        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }
        /// <summary>
        /// Serialized as an OtherNameAddressREM wrapper around one element per address. The send
        /// methods remove the wrapper tags, leaving the address elements as direct children of
        /// OtherNameAdd or OtherNameMod.
        /// </summary>
        [XmlArray("OtherNameAddressREM")]
        public Collection<OtherNameAddress> OtherNameAddress
        {
            get { return m_otherNameAddress; }
            set { m_otherNameAddress = value; }
        }
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }
        public string AltPhone
        {
            get { return m_AltPhone; }
            set { m_AltPhone = value; }
        }
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }
        public string Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; }
        }
        public string AltContact
        {
            get { return m_AltContact; }
            set { m_AltContact = value; }
        }
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }
        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }
        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }
        ///<summary>
        ///Function for sending the data to Quickbooks .Only for Desktop Edition
        ///</summary>
        public bool ExportToQuickBooks(ref string statusMessage,ref string requestText,int rowcount, string AppName)
        {
            // The temporary file name is the startup folder plus the current tick count, e.g.
            // StartupPath\<ticks>.xml, so each call writes a fresh file.
            string apppath = System.Windows.Forms.Application.StartupPath;
            string filename = apppath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // Moves the temp file out of a Program Files folder into ProgramData, e.g.
                // C:\Program Files (x86)\App\<ticks>.xml becomes C:\ProgramData\App\<ticks>.xml.
                // The x86 form is tested first because replacing plain "Program Files" inside it
                // would leave " (x86)" in the path.
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            // Any serialization failure is reported as invalid mapping data and ends the export
            // with false before anything is sent.
            try { ObjectXMLSerializer<OtherNameQBEntry>.Save(this, filename); }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc_itemrec = new XmlDocument();
            // Reloading the file turns the serialized object back into XML.
            // DocumentElement.InnerXml is the root's children without the root tags, e.g.
            // <Name>Supplier 1</Name><IsActive>true</IsActive>.
            doc_itemrec.Load(filename);

            string data = doc_itemrec.DocumentElement.InnerXml;

            // The variable is reused for the outgoing request; the data string already holds
            // everything needed from the file.
            doc_itemrec = new XmlDocument();

            try
            {
                // The temp file is deleted once read. A failed delete is ignored and leaves the
                // file on disk.
                File.Delete(filename);
            }
            catch (Exception) { }

            // Builds the qbXML envelope: XML declaration, a qbxml processing instruction carrying
            // the version from CommonUtilities, then QBXML, QBXMLMsgsRq, OtherNameAddRq and
            // OtherNameAdd nested in that order.
            doc_itemrec.AppendChild(doc_itemrec.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc_itemrec.AppendChild(doc_itemrec.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement Qbxml = doc_itemrec.CreateElement("QBXML");
            doc_itemrec.AppendChild(Qbxml);

            XmlElement QbXmlMsgsRq1 = doc_itemrec.CreateElement("QBXMLMsgsRq");
            Qbxml.AppendChild(QbXmlMsgsRq1);
            // stopOnError makes QuickBooks stop processing later requests in the message set after
            // an error. This set holds a single request.
            QbXmlMsgsRq1.SetAttribute("onError", "stopOnError");

            XmlElement OtherNameAddRq = doc_itemrec.CreateElement("OtherNameAddRq");
            QbXmlMsgsRq1.AppendChild(OtherNameAddRq);

            XmlElement OtherNameAdd = doc_itemrec.CreateElement("OtherNameAdd");
            OtherNameAddRq.AppendChild(OtherNameAdd);

            // Removes the address wrapper in both its empty form and its opening and closing tags,
            // so the address items sit directly under OtherNameAdd.
            data = data.Replace("<OtherNameAddressREM />", string.Empty);
            data = data.Replace("<OtherNameAddressREM>", string.Empty);
            data = data.Replace("</OtherNameAddressREM>", string.Empty);

            OtherNameAdd.InnerXml = data;
            string strErrorMesssage = string.Empty;

            // requestText receives the complete request, so the caller has it even when sending
            // fails below.
            requestText = doc_itemrec.OuterXml;
            string requestID = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // The request is saved first. The returned ID is later passed to SaveResponseFile
                // to store the response alongside it.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(doc_itemrec);
                // In one mode the current session is ended and a new one begun under AppName with
                // whatever company file is open, before every request. Otherwise the request goes
                // out on the existing ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc_itemrec.OuterXml);
                }
                else
                {
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc_itemrec.OuterXml);
                }
            }
            catch (Exception eeeee)
            {
                // Send failures are only logged. responseXml then stays empty, and the check after
                // the finally block turns that into a false return with validation text.
                CommonUtilities.WriteErrorLog(eeeee.Message);
                CommonUtilities.WriteErrorLog(eeeee.StackTrace);
            }
            finally
            {
                // Runs whether or not sending threw, but only does work when a response arrived.
                if (responseXml != string.Empty)
                {
                    XmlDocument doc_itemrec1 = new XmlDocument();
                    doc_itemrec1.LoadXml(responseXml);
                  
                    // Each OtherNameAddRs with statusSeverity Error adds its message and requestID
                    // to statusMessage. A missing statusSeverity attribute leaves strStatus empty,
                    // so that node is skipped.
                    foreach (XmlNode aNode in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/OtherNameAddRs"))
                    {

                        string strStatus = string.Empty;
                        try
                        {
                            strStatus = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (strStatus == "Error")
                        {

                            string strErrorMesssage1 = string.Empty;
                            try
                            {
                                strErrorMesssage1 = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            statusMessage = statusMessage + "\n ";
                            String[] spearator = { "." };
                            // The status text is split on periods, and each non-empty piece is
                            // appended with a period and a newline. For example, "A is empty.
                            // Check B" becomes "A is empty." and " Check B." on separate lines.
                            foreach (String strVariable in aNode.Attributes["statusMessage"].Value.ToString().Split(spearator, StringSplitOptions.RemoveEmptyEntries))
                            {


                                if (strVariable != "")
                                {
                                    statusMessage = statusMessage + strVariable + ".\n";
                                }
                                if (strVariable == "")
                                {
                                    statusMessage = statusMessage + strVariable;
                                }
                            
                                
                            }
                            // Uses the requestID attribute from the response, or an empty string
                            // when that attribute is missing.
                            statusMessage = statusMessage + "The Error location is " + strErrorMesssage1;
                        }

                    }
                    // TxnId ends up holding the ListID of the last OtherNameRet in the response.
                    // With no such node it keeps its previous value.
                    foreach (XmlNode aNode1 in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/OtherNameAddRs/OtherNameRet"))
                    {
                        
                         CommonUtilities.GetInstance().TxnId = aNode1["ListID"].InnerText;
                    }
                    // The response is stored under the same ID returned when the request was
                    // saved.
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, requestID);

                }
            }
            // An empty response means sending failed or returned nothing. The text from
            // ValidMessageofOtherName for this record is added to statusMessage instead.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofOtherName(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Only error severity fails the call. A response carrying only warnings or info still
            // returns true.
            if (responseXml.Contains("statusSeverity=\"Error\""))
            {

                return false;

            }
            return true;
        }
        ///<summary>
        ///Function for Updating the  data to Quickbooks .Only for Desktop Edition
        ///</summary>
        public bool UpdateOtherNameInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName,string listID, string editSequence)
        {

            // Same temporary-file round trip as ExportToQuickBooks: tick-based name, ProgramData
            // redirect, serialization failure reported as invalid mapping.
            string apppath = System.Windows.Forms.Application.StartupPath;
            string filename = apppath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try { ObjectXMLSerializer<OtherNameQBEntry>.Save(this, filename); }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc_itemrec = new XmlDocument();
            // The file is read back before it is deleted; the root's children become the body of
            // OtherNameMod.
            doc_itemrec.Load(filename);

            string data = doc_itemrec.DocumentElement.InnerXml;

            doc_itemrec = new XmlDocument();

            try
            {
                File.Delete(filename);
            }
            catch (Exception) { }

            doc_itemrec.AppendChild(doc_itemrec.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc_itemrec.AppendChild(doc_itemrec.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement Qbxml = doc_itemrec.CreateElement("QBXML");
            doc_itemrec.AppendChild(Qbxml);

            XmlElement QbXmlMsgsRq1 = doc_itemrec.CreateElement("QBXMLMsgsRq");
            Qbxml.AppendChild(QbXmlMsgsRq1);
            QbXmlMsgsRq1.SetAttribute("onError", "stopOnError");

            // The request differs from the add path only in its element names and in the ListID
            // and EditSequence inserted below.
            XmlElement OtherNameMod = doc_itemrec.CreateElement("OtherNameModRq");
            QbXmlMsgsRq1.AppendChild(OtherNameMod);

            XmlElement OtherNameMod1 = doc_itemrec.CreateElement("OtherNameMod");
            OtherNameMod.AppendChild(OtherNameMod1);

            // Same wrapper stripping as the add path, so the address items become direct children
            // of OtherNameMod.
            data = data.Replace("<OtherNameAddressREM />", string.Empty);
            data = data.Replace("<OtherNameAddressREM>", string.Empty);
            data = data.Replace("</OtherNameAddressREM>", string.Empty);

            OtherNameMod1.InnerXml = data;
            string strErrorMesssage = string.Empty;

            requestText = doc_itemrec.OuterXml;
           
            // ListID goes before the first serialized field and EditSequence directly after it, so
            // the body reads ListID, EditSequence, then the serialized fields. If data produced no
            // children, FirstChild is null and InsertBefore appends ListID at the end.
            XmlNode nodeTobeInsteted = doc_itemrec.SelectSingleNode("/QBXML/QBXMLMsgsRq/OtherNameModRq/OtherNameMod").FirstChild;
            XmlElement ListID = doc_itemrec.CreateElement("ListID");
            doc_itemrec.SelectSingleNode("/QBXML/QBXMLMsgsRq/OtherNameModRq/OtherNameMod").InsertBefore(ListID, nodeTobeInsteted).InnerText = listID;
            XmlElement EditSequence = doc_itemrec.CreateElement("EditSequence");
            doc_itemrec.SelectSingleNode("/QBXML/QBXMLMsgsRq/OtherNameModRq/OtherNameMod").InsertAfter(EditSequence, ListID).InnerText = editSequence;

            string requestID = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // The request is saved, and its ID is kept for storing the response.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(doc_itemrec);
                // Session handling matches the add path: a fresh session under AppName in one
                // mode, the existing ticketvalue otherwise.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc_itemrec.OuterXml);
                }
                else
                {
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc_itemrec.OuterXml);
                }
            }
            catch (Exception eeeee)
            {
                // Failures are only logged, leaving responseXml empty for the check after the
                // finally block.
                CommonUtilities.WriteErrorLog(eeeee.Message);
                CommonUtilities.WriteErrorLog(eeeee.StackTrace);
            }
            finally
            {
                if (responseXml != string.Empty)
                {
                    XmlDocument doc_itemrec1 = new XmlDocument();
                    doc_itemrec1.LoadXml(responseXml);
                 
                    // Collects errors from OtherNameModRs nodes the same way as the add path,
                    // except that no separating newline is added before the message.
                    foreach (XmlNode aNode in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/OtherNameModRs"))
                    {

                        string strStatus = string.Empty;
                        try
                        {
                            strStatus = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (strStatus == "Error")
                        {

                            string strErrorMesssage1 = string.Empty;
                            try
                            {
                                strErrorMesssage1 = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            String[] spearator = { "." };
                            foreach (String strVariable in aNode.Attributes["statusMessage"].Value.ToString().Split(spearator, StringSplitOptions.RemoveEmptyEntries))
                            {


                                if (strVariable != "")
                                {
                                    statusMessage = statusMessage + strVariable + ".\n";
                                }
                                if (strVariable == "")
                                {
                                    statusMessage = statusMessage + strVariable;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strErrorMesssage1;
                        }

                    }
                    // TxnId takes the ListID of the last OtherNameRet under OtherNameModRs, if
                    // there is one.
                    foreach (XmlNode aNode1 in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/OtherNameModRs/OtherNameRet"))
                    {
                        
                         CommonUtilities.GetInstance().TxnId = aNode1["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, requestID);

                }
            }
            // No response at all yields the validation text for this record and a false result.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofOtherName(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Only error severity counts as failure; warnings still return true.
            if (responseXml.Contains("statusSeverity=\"Error\""))
            {

                return false;

            }
            return true;

        }

    }
    /// <summary>
    /// Typed collection of other-name entries with no added members.
    /// </summary>
    public class OtherNameQBEntryCollection : Collection<OtherNameQBEntry>
    {
    }
}
