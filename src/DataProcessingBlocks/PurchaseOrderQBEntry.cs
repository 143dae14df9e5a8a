/*
 * Models a QuickBooks Desktop purchase order built from mapped import data and sends it to
 * QuickBooks as qbXML. Each sending method serializes the whole object to a temporary XML file
 * with ObjectXMLSerializer, reads the serialized children back as one string, and deletes the
 * file. It then reshapes that string with text replacements into a PurchaseOrderAdd or
 * PurchaseOrderMod body and wraps it in a QBXML envelope. The request goes through the
 * QBRequestProcessor held by the CommonUtilities singleton, using either a desktop session ticket
 * or the stored ticketvalue, as chosen by TransactionImporter.rdbdesktopbutton. Error text from
 * the response is appended to the caller's statusMessage, and any returned TxnID is written back
 * to CommonUtilities, which all methods here share as their state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using QuickBookEntities;



namespace DataProcessingBlocks
{
    /// <summary>
    /// Class for QuickBooks Desktop "PurchaseOrder".
    /// </summary>
    [XmlRoot("PurchaseOrderQBEntry", Namespace = "", IsNullable = false)]
    public class PurchaseOrderQBEntry
    {
        #region "Memeber Variables"

        /// <summary>
        /// Reference members are serialized as child elements named after their properties; a
        /// member left null is skipped by XmlSerializer, so that element is absent from the
        /// request.
        /// </summary>
        VendorRef m_VendorRef;
        CurrencyRef m_CurrencyRef;
        ClassRef m_ClassRef;
        InventorySiteRef m_InventorySiteRef;
        ShipToEntityRef m_ShipToEntityRef;
        TemplateRef m_TemplateRef;
        /// <summary>
        /// Dates are kept as the raw mapped text; the date property getters decide whether the text
        /// is serialized at all.
        /// </summary>
        string m_TxnDate;
        string m_RefNumber;

        /// <summary>
        /// Collections start empty but never null, so the serializer always writes their wrapper
        /// element, self-closing when empty; the sending methods strip these wrappers out of the
        /// text afterwards.
        /// </summary>
        Collection<VendorAddress> m_VendorAddress = new Collection<VendorAddress>();
        Collection<ShipAddress> m_ShipAddress = new Collection<ShipAddress>();

        TermsRef m_TermsRef;
        string m_DueDate;
        string m_ExpectedDate;

        ShipMethodRef m_ShipMethodRef;
        string m_FOB;
        string m_Memo;
        string m_VendorMsg;

        /// <summary>
        /// These flags are plain strings, so whatever text the mapping supplied is written into the
        /// request unchanged.
        /// </summary>
        string m_IsToBePrinted;
        string m_IsToBeEmailed;
        string m_IsTaxIncluded;

        SalesTaxCodeRef m_SalesTaxCodeRef;

        string m_Other1;
        string m_Other2;
        string m_ExchangeRate;
        /// <summary>
        /// Only this member is a real DateTime, and its property is marked XmlIgnore, so it never
        /// appears in the serialized request.
        /// </summary>
        DateTime m_PurchaseOrderDate;
        Collection<PurchaseOrderLineAdd> m_PurchaseOrderLineAdd = new Collection<PurchaseOrderLineAdd>();
        Collection<PurchaseOrderLineGroupAdd> m_PurchaseOrderLineGroupAdd = new Collection<PurchaseOrderLineGroupAdd>();

        /// <summary>
        /// Phone, Fax and Email are serialized with the rest, but every sending method deletes
        /// those elements from the request body before it is sent.
        /// </summary>
        string m_Phone;
        string m_Fax;
        string m_Email;

        #endregion

        #region "Public Properties"

        public VendorRef VendorRef
        {
            get { return m_VendorRef; }
            set { m_VendorRef = value; }
        }
        public CurrencyRef CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }
        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }
        public InventorySiteRef InventorySiteRef
        {
            get { return m_InventorySiteRef; }
            set { m_InventorySiteRef = value; }
        }
        public ShipToEntityRef ShipToEntityRef
        {
            get { return m_ShipToEntityRef; }
            set { m_ShipToEntityRef = value; }
        }
        public TemplateRef TemplateRef
        {
            get { return m_TemplateRef; }
            set { m_TemplateRef = value; }
        }
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null string, so an unset
                    // date yields null and the serializer omits the element. Text that does not
                    // parse under the current culture throws, and the catch also returns null.
                    // Only parseable dates reach the request.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;

                    // The original text is returned, not a reformatted date, so QuickBooks
                    // receives the date exactly as it was mapped.
                    return Convert.ToString(m_TxnDate);
                }
                catch 
                {
                    return null;
                }
            }
            set { m_TxnDate = value; }
        }
        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }
        /// <summary>
        /// The REM-suffixed wrapper name is a marker that the sending methods remove as text,
        /// leaving each VendorAddress element directly under the transaction element.
        /// </summary>
        [XmlArray("VendorAddressREM")]
        public Collection<VendorAddress> VendorAddress
        {
            get { return m_VendorAddress; }
            set { m_VendorAddress = value; }
        }
        /// <summary>
        /// Wrapper removed the same way, so ShipAddress items become direct children of the
        /// transaction element.
        /// </summary>
        [XmlArray("ShipAddressREM")]
        public Collection<ShipAddress> ShipAddress
        {
            get { return m_ShipAddress; }
            set { m_ShipAddress = value; }
        }
        public TermsRef TermsRef
        {
            get { return m_TermsRef; }
            set { m_TermsRef = value; }
        }
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {
                try
                {
                    // Same filter as TxnDate: unset or unparseable text gives null and the element
                    // is left out.
                    if (Convert.ToDateTime(m_DueDate) <= DateTime.MinValue)
                        return null;

                    return Convert.ToString(m_DueDate);
                }
                catch 
                {
                    return null;
                }
            }
            set { m_DueDate = value; }
        }
        [XmlElement(DataType = "string")]
        public string ExpectedDate
        {
            get 
            {
                try
                {
                    // Same filter as TxnDate, applied to the expected date.
                    if (Convert.ToDateTime(m_ExpectedDate) <= DateTime.MinValue)
                        return null;

                    return Convert.ToString(m_ExpectedDate);
                }
                catch 
                {
                    return null;
                }
            }
            set { m_ExpectedDate = value; }
        }
        public ShipMethodRef ShipMethodRef
        {
            get { return m_ShipMethodRef; }
            set { m_ShipMethodRef = value; }
        }
        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }
        public string VendorMsg
        {
            get { return m_VendorMsg; }
            set { m_VendorMsg = value; }
        }
        [XmlElement(DataType = "string")]
        public string IsToBePrinted
        {
            get { return m_IsToBePrinted; }
            set { m_IsToBePrinted = value; }
        }
        [XmlElement(DataType = "string")]
        public string IsToBeEmailed
        {
            get { return m_IsToBeEmailed; }
            set { m_IsToBeEmailed = value; }
        }
        [XmlElement(DataType = "string")]
        public string IsTaxIncluded
        {
            get { return m_IsTaxIncluded; }
            set { m_IsTaxIncluded = value; }
        }
        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return m_SalesTaxCodeRef; }
            set { m_SalesTaxCodeRef = value; }
        }
        public string Other1
        {
            get { return m_Other1; }
            set { m_Other1 = value; }
        }
        public string Other2
        {
            get { return m_Other2; }
            set { m_Other2 = value; }
        }
        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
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
        /// <summary>
        /// Removing this wrapper leaves each PurchaseOrderLineAdd as a direct child of
        /// PurchaseOrderAdd, or renamed to PurchaseOrderLineMod in the modify paths.
        /// </summary>
        [XmlArray("PurchaseOrderLineAddREM")]
        public Collection<PurchaseOrderLineAdd> PurchaseOrderLineAdd
        {
            get { return m_PurchaseOrderLineAdd; }
            set { m_PurchaseOrderLineAdd = value; }
        }
        /// <summary>
        /// Export strips this wrapper as text; the modify paths instead delete the whole wrapper
        /// element with its contents.
        /// </summary>
        [XmlArray("PurchaseOrderLineGroupAddREM")]
        public Collection<PurchaseOrderLineGroupAdd> PurchaseOrderLineGroupAdd
        {
            get { return m_PurchaseOrderLineGroupAdd; }
            set { m_PurchaseOrderLineGroupAdd = value; }
        }

        /// <summary>
        /// Not serialized, so setting it has no effect on any request built here.
        /// </summary>
        [XmlIgnore]
        public DateTime PurchaseOrderDate
        {
            get { return m_PurchaseOrderDate; }
            set { m_PurchaseOrderDate = value; }
        }
        #endregion

        #region Constructor
            /// <summary>
            /// Needed by XmlSerializer; the collections already exist through their field
            /// initializers.
            /// </summary>
            public PurchaseOrderQBEntry()
            {

            }
    
        #endregion

        #region "Public Member Methods"
        /// <summary>
        /// This method is used to export Purchase Order to QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Status message</param>
        /// <param name="requestText">Request message</param>
        /// <param name="rowcount">Row Number of QuickBooks Commerce Data</param>
        /// <param name="AppName">Application name</param>
        /// <returns></returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // Builds a PurchaseOrderAddRq from this object and sends it. The method returns true
            // only when a response arrived and it contains no error severity. Error details are
            // appended to statusMessage, and the built request is handed back in requestText.
            string path = System.Windows.Forms.Application.StartupPath;

            // DateTime.Now.Ticks gives a per-call file name so repeated exports do not overwrite
            // each other's temporary file.
            string filePath = path + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";

            #region "Temporary file logic"

            try
            {
                // The "(x86)" form must be tested first. Replacing plain "Program Files" in a path
                // under "Program Files (x86)\App" would give "ProgramData (x86)\App" instead of
                // "ProgramData\App".
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
  
            #endregion

            #region "Serialize to  file and Get File"
            try
            {
                // Any serialization failure ends the call here with the mapping message, before
                // any file is read or anything is sent.
                ObjectXMLSerializer<PurchaseOrderQBEntry>.Save(this, filePath);
            }
            catch
            {

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument ouputXMLDoc = new XmlDocument();
            // The serialized file is read back from disk because the envelope is built from its
            // text, not from the object.
            ouputXMLDoc.Load(filePath);

            // InnerXml of the root drops the PurchaseOrderQBEntry element itself, so its children
            // can be placed directly inside PurchaseOrderAdd.
            string xmlstring = ouputXMLDoc.DocumentElement.InnerXml;
            // A fresh document holds the outgoing envelope; the serialized text now lives only in
            // xmlstring.
            ouputXMLDoc = new XmlDocument();

            try
            {
                // Deletion failures are ignored; the content is already in memory, so at worst a
                // stray file remains.
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {
            }

            // The declaration and the qbxml processing instruction must come before the root
            // element; the version string comes from CommonUtilities.
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outputXMLRoot;
            outputXMLRoot = ouputXMLDoc.CreateElement("QBXML");
            ouputXMLDoc.AppendChild(outputXMLRoot);

            XmlElement qbXML = ouputXMLDoc.CreateElement("QBXMLMsgsRq");
            outputXMLRoot.AppendChild(qbXML);
            // stopOnError tells QuickBooks to stop processing the message set at the first failing
            // request.
            qbXML.SetAttribute("onError", "stopOnError");

            XmlElement TransactionRequest = ouputXMLDoc.CreateElement("PurchaseOrderAddRq");
            qbXML.AppendChild(TransactionRequest);

            XmlElement TransactionData = ouputXMLDoc.CreateElement("PurchaseOrderAdd");
            TransactionRequest.AppendChild(TransactionData);

            // Example:
            // "<PurchaseOrderLineAddREM><PurchaseOrderLineAdd>…</PurchaseOrderLineAdd></PurchaseOrderLineAddREM>"
            // becomes "<PurchaseOrderLineAdd>…</PurchaseOrderLineAdd>", and an empty wrapper
            // "<PurchaseOrderLineAddREM />" disappears entirely. Empty line elements are dropped
            // too.
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM />", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAdd />", string.Empty);

            //Group Line Replacements
            xmlstring = xmlstring.Replace("<PurchaseOrderLineGroupAddREM />", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineGroupAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderLineGroupAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineGroupAdd />", string.Empty);
            // Vendor and ship addresses are unwrapped in the same way, so they sit at the top
            // level of PurchaseOrderAdd.
            xmlstring = xmlstring.Replace("<VendorAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<VendorAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</VendorAddressREM>", string.Empty);

            xmlstring = xmlstring.Replace("<ShipAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<ShipAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</ShipAddressREM>", string.Empty);

            // Only the DataExt wrapper tags and empty DataExt elements are removed here; any
            // filled DataExt element stays in the Add body.
            xmlstring = xmlstring.Replace("<DataExtREM />", string.Empty);
            xmlstring = xmlstring.Replace("<DataExtREM>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExtREM>", string.Empty); 
            xmlstring = xmlstring.Replace("<DataExt />", string.Empty);

            // Setting InnerXml parses the edited text; if the replacements left unbalanced tags,
            // the XmlException is not caught in this method.
            TransactionData.InnerXml = xmlstring;

            // st ends up holding the RefNumber text, if any, and feeds the requestID label below.
            string st = string.Empty;
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd"))
            {
                // Each of these loops visits the single PurchaseOrderAdd element and removes its
                // first Phone, CurrencyRef, Fax or Email child, so those values are never sent
                // even when mapped.
                if (a.SelectSingleNode("Phone") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd/Phone");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd"))
            {
                if (a.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd/CurrencyRef");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd"))
            {
                if (a.SelectSingleNode("Fax") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd/Fax");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd"))
            {
                if (a.SelectSingleNode("Email") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd/Email");
                    TransactionData.RemoveChild(b);
                }
            }
            // When several RefNumber nodes match, the last one read wins, though only one
            // PurchaseOrderAdd exists.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderAddRq/PurchaseOrderAdd"))
            {
                if (a.SelectSingleNode("RefNumber") != null)
                {
                    st = a.SelectSingleNode("RefNumber").InnerText.ToString();
                }
                
            }
            // Example: RefNumber "PO-7" at row 3 gives requestID "RefNumber :PO-7 RowNumber (By
            // Refnumber) : 3"; without a RefNumber it is "Row Number : 3". QuickBooks echoes this
            // back, and it appears in error messages.
            if (st!=string.Empty)
            {
                TransactionRequest.SetAttribute("requestID", "RefNumber :" + st + " RowNumber (By Refnumber) : " + rowcount);
            }
            else
            {

                TransactionRequest.SetAttribute("requestID", "Row Number : " + rowcount);
            }
            // requestText receives the complete request as it will be sent.
            requestText = ouputXMLDoc.OuterXml;

            string resp = string.Empty;
            string reqFilePath = string.Empty;
            reqFilePath = string.Empty;
            // Send the request and get the response 
            try
            {
                // The saved request path is passed to SaveResponseFile later so the request and
                // response files can be paired.
                reqFilePath = CommonUtilities.GetInstance().SaveRequestFile(ouputXMLDoc);
                // Desktop mode sends through a session ticket; otherwise the stored ticketvalue is
                // used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    // A new session is begun only when no ticket is stored yet; an existing ticket
                    // is reused for this request.
                    if (CommonUtilities.GetInstance().QBSessionTicket == null || CommonUtilities.GetInstance().QBSessionTicket == "")
                    {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    }
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, ouputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, ouputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged; resp stays empty, so the method falls through to the
                // validation message and returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            if (resp != string.Empty)
            {

                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                // The response is parsed as XML only when some text came back.
                xmldoc.LoadXml(resp);
                foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderAddRs"))
                {
                    // Only responses with Error severity contribute text; Warn and Info responses
                    // add nothing to statusMessage.
                    if (oNodeLoop.Attributes["statusSeverity"].Value.ToString() == "Error")
                    {
                        string strrequestID = string.Empty;
                        try
                        {
                            strrequestID = oNodeLoop.Attributes["requestID"].Value.ToString();
                        }
                        catch
                        {
                        }


                        // Each sentence gets its own line. Example: "Bad ref. Check list." splits
                        // into "Bad ref", " Check list" and "", giving "Bad ref.\n Check list.\n".
                        foreach (string MessageStr in oNodeLoop.Attributes["statusMessage"].Value.ToString().Split('.'))
                        {
                            if (MessageStr != "")
                            {
                                statusMessage = statusMessage + MessageStr + ".\n";
                            }
                            if (MessageStr == "")
                            {
                                statusMessage = statusMessage + MessageStr;
                            }
                        }
                        // Appending the requestID tells the user which reference number and row
                        // failed.
                        statusMessage = statusMessage + "The Error location is " + strrequestID + "";
                    }
                }
                foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderAddRs/PurchaseOrderRet"))
                {
                    // The TxnID of a created order is stored in the shared CommonUtilities
                    // instance for later use by the caller; if several are returned, the last one
                    // wins.
                    CommonUtilities.GetInstance().TxnId = oNodeLoop["TxnID"].InnerText;
                }




                // The response is saved only when one arrived; it is paired with the request file
                // saved above.
                CommonUtilities.GetInstance().SaveResponseFile(resp, reqFilePath);

            }

            #endregion
            // An empty response means the send failed or threw, so a validation summary of this
            // order from ValidMessageofPurchaseOrder is added for the user.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofPurchaseOrder(this);
                statusMessage = statusMessage + "\n";
                return false;
            }
            // A plain text search decides failure, so a response with only Warn or Info severity
            // counts as success.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false ;
            }
            
            return true;
        }

        /// <summary>
        /// Check and get refnumber from purchase order 
        /// </summary>
        /// <param name="RefNo">Recf number</param>
        /// <param name="AppName">Application name</param>
        /// <returns>Purchase order xml</returns>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            // Asks QuickBooks for purchase orders with the given reference number, returning only
            // their TxnID. It returns the raw response text, or an empty string on any failure,
            // error or warning. The query depends only on RefNo and the shared CommonUtilities
            // state, not on this object's fields.
            XmlDocument ouputXMLDoc = new XmlDocument();
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outputXMLRoot;
            outputXMLRoot = ouputXMLDoc.CreateElement("QBXML");
            ouputXMLDoc.AppendChild(outputXMLRoot);
            XmlElement qbXML = ouputXMLDoc.CreateElement("QBXMLMsgsRq");
            outputXMLRoot.AppendChild(qbXML);
            qbXML.SetAttribute("onError", "stopOnError");
            
            XmlElement PurchaseOrderQueryRq = ouputXMLDoc.CreateElement("PurchaseOrderQueryRq");
            qbXML.AppendChild(PurchaseOrderQueryRq);

            // The reference number is the only filter, so every order sharing that number is
            // matched.
            XmlElement oRefNumber = ouputXMLDoc.CreateElement("RefNumber");
            oRefNumber.InnerText = RefNo;
            PurchaseOrderQueryRq.AppendChild(oRefNumber);

            // IncludeRetElement limits each returned order to its TxnID, which keeps the response
            // small.
            XmlElement oincludeRetElement = ouputXMLDoc.CreateElement("IncludeRetElement");
            oincludeRetElement.InnerText = "TxnID";
            PurchaseOrderQueryRq.AppendChild(oincludeRetElement);

            // Send the request and get the response 
            string resp = string.Empty;
            try
            {
                // In desktop mode this method always ends the current session and begins a new one
                // before sending, storing the new ticket for later calls.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, ouputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, ouputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // Exceptions are logged and reported as an empty string, just like an empty
                // response.
                return string.Empty;
            }
            if (resp == string.Empty)
            {
                return string.Empty;
            }

            // Both Error and Warn make the result empty, so a non-empty return means the response
            // carried neither severity.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }
            if (resp.Contains("statusSeverity=\"Warn\""))
            {
                return string.Empty;
            }
            
            // The caller receives the full response XML and has to read the TxnID out of it
            // itself.
            return resp;
            
        }

        /// <summary>
        /// Method to update purchase order in quickbooks
        /// </summary>
        /// <param name="statusMessage">Status message</param>
        /// <param name="requestText">Request message</param>
        /// <param name="rowcount">Row Number of QuickBooks Commerce Data</param>
        /// <param name="AppName">Application name</param>
        /// <param name="listID">listID</param>
        /// <param name="editSequence">editSequence</param>
        /// <returns></returns>
        public bool UpdatePurchaseOrderInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            // Sends this object as a PurchaseOrderModRq against the existing transaction
            // identified by listID and editSequence. Every mapped line is sent as a new line. The
            // flow mirrors ExportToQuickBooks, but the text is rewritten into Mod element names,
            // and TxnID and EditSequence are inserted after requestText is captured.
            string path = System.Windows.Forms.Application.StartupPath;

            // Same per-call temporary file naming as in ExportToQuickBooks.
            string filePath = path + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";

            #region "Temporary file logic"

            try
            {
                // "(x86)" is checked first for the same reason as in ExportToQuickBooks.
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            #endregion

            #region "Serialize to  file and Get File"
            try
            {
                // Serialization failure returns false with the mapping message before anything is
                // sent.
                ObjectXMLSerializer<PurchaseOrderQBEntry>.Save(this, filePath);
            }
            catch
            {

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument ouputXMLDoc = new XmlDocument();
            ouputXMLDoc.Load(filePath);

            // The root element is dropped so its children become children of PurchaseOrderMod.
            string xmlstring = ouputXMLDoc.DocumentElement.InnerXml;

            ouputXMLDoc = new XmlDocument();

            try
            {
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {
            }


            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outputXMLRoot;
            outputXMLRoot = ouputXMLDoc.CreateElement("QBXML");
            ouputXMLDoc.AppendChild(outputXMLRoot);

            XmlElement qbXML = ouputXMLDoc.CreateElement("QBXMLMsgsRq");
            outputXMLRoot.AppendChild(qbXML);
            qbXML.SetAttribute("onError", "stopOnError");

            // The envelope matches the Add path but uses the Mod request and element names.
            XmlElement TransactionRequest = ouputXMLDoc.CreateElement("PurchaseOrderModRq");
            qbXML.AppendChild(TransactionRequest);

            XmlElement TransactionData = ouputXMLDoc.CreateElement("PurchaseOrderMod");
            TransactionRequest.AppendChild(TransactionData);
            
            // Each Add element name is renamed to its Mod counterpart, so the serialized
            // Add-shaped text fits a PurchaseOrderMod body; opening and closing tags are renamed
            // in pairs to keep the text balanced.
            xmlstring = xmlstring.Replace("<PurchaseOrderPerItemREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderPerItemREM>", string.Empty);
            xmlstring = xmlstring.Replace("<ItemLineAdd>", "<ItemLineMod>");
            xmlstring = xmlstring.Replace("</ItemLineAdd>", "</ItemLineMod>");
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAdd>", "<PurchaseOrderLineMod>");
            xmlstring = xmlstring.Replace("</PurchaseOrderLineAdd>", "</PurchaseOrderLineMod>");
            xmlstring = xmlstring.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            xmlstring = xmlstring.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            // Line wrappers are then removed, leaving each PurchaseOrderLineMod directly under
            // PurchaseOrderMod.
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM />", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAdd />", string.Empty);
            // DataExt elements and their wrappers are removed whole, values included, so no loose
            // text remains inside the parent element.
            xmlstring = Regex.Replace(xmlstring, "<DataExtREM>.*?</DataExtREM>|<DataExtREM />|<DataExt>.*?</DataExt>", string.Empty, RegexOptions.Singleline);
            // Any remaining bare OwnerID, DataExtName and DataExtValue tags are stripped here,
            // while the text between them is kept.
            xmlstring = xmlstring.Replace("<OwnerID>", string.Empty);
            xmlstring = xmlstring.Replace("</OwnerID>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExtName>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExtName>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExtValue>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExtValue>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExt>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExt>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExt />", string.Empty);
            // Address wrappers are removed the same way as in the Add path.
            xmlstring = xmlstring.Replace("<VendorAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<VendorAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</VendorAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("<ShipAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<ShipAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</ShipAddressREM>", string.Empty);
            // Inserting TxnLineID -1 before every ItemRef opening tag marks each line as a new
            // line in the Mod request, so lines are added rather than matched to existing ones.
            xmlstring = xmlstring.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            // Parsing happens here; an XmlException from unbalanced text is not caught in this
            // method.
            TransactionData.InnerXml = xmlstring;

            string st = string.Empty;
            // As in the Add path, the first Phone, CurrencyRef, Fax and Email children are removed
            // so those values are never sent.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Phone") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Phone");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/CurrencyRef");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Fax") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Fax");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Email") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Email");
                    TransactionData.RemoveChild(b);
                }
            }
            // The group wrapper was not stripped as text in this method, so the whole element,
            // group lines included, is removed here and no group lines are sent.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("PurchaseOrderLineGroupAddREM") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/PurchaseOrderLineGroupAddREM");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/InventorySiteLocationRef");
                    TransactionData.RemoveChild(b);
                    st = a.SelectSingleNode("InventorySiteLocationRef").InnerText.ToString();
                    TransactionData.RemoveAll();
                    
                }
                
            }
            // The RefNumber, when present, replaces whatever st held before and labels the
            // request.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("RefNumber") != null)
                {
                    st = a.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            if (st != string.Empty)
            {
                // Example: RefNumber "PO-7" at row 3 gives "RefNumber :PO-7 RowNumber (By
                // PurchaseOrderRefNumber) : 3".
                TransactionRequest.SetAttribute("requestID", "RefNumber :" + st + " RowNumber (By PurchaseOrderRefNumber) : " + rowcount);
            }
            else
            {

                TransactionRequest.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            // requestText is captured before TxnID and EditSequence are inserted, so the text
            // given back to the caller lacks those two elements.
            requestText = ouputXMLDoc.OuterXml;

            // If PurchaseOrderMod has no children, FirstNode is null and InsertBefore appends, so
            // TxnID still ends up first.
            XmlNode FirstNode = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").FirstChild;
            XmlElement oEditSequence = ouputXMLDoc.CreateElement("TxnID");
            // The listID argument is written as the TxnID that identifies the purchase order being
            // modified.
            ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").InsertBefore(oEditSequence, FirstNode).InnerText = listID;
            XmlElement ownerID = ouputXMLDoc.CreateElement("EditSequence");
            // EditSequence goes right after TxnID, so the two lead the Mod body ahead of the
            // serialized fields.
            ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").InsertAfter(ownerID, oEditSequence).InnerText = editSequence;
            string resp = string.Empty;
            string reqFilePath = string.Empty;
            reqFilePath = string.Empty;
            // Send the request and get the response 
            try
            {
                // The request file is saved with TxnID and EditSequence included, unlike
                // requestText.
                reqFilePath = CommonUtilities.GetInstance().SaveRequestFile(ouputXMLDoc);
                // In desktop mode the session is always ended and restarted before this request,
                // and the new ticket replaces the stored one.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, ouputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, ouputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged; resp stays empty and the validation message path
                // below runs.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Response handling sits in finally, but after an exception resp is still empty,
                // so this block only does work when a response arrived.
                if (resp != string.Empty)
                {

                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.LoadXml(resp);
                    foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderModRs"))
                    {
                        string statSeverity = string.Empty;
                        try
                        {
                            // A missing severity attribute leaves statSeverity empty, and that
                            // response is treated as not being an error.
                            statSeverity = oNodeLoop.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch 
                        {
                        }
                        if (statSeverity == "Error")
                        {
                            string strrequestID = string.Empty;
                            try
                            {
                                strrequestID = oNodeLoop.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }

                            // Same sentence splitting as in ExportToQuickBooks: each non-empty
                            // piece is appended with ".\n".
                            foreach (string MessageStr in oNodeLoop.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (MessageStr != "")
                                {
                                    statusMessage = statusMessage + MessageStr + ".\n";
                                }
                                if (MessageStr == "")
                                {
                                    statusMessage = statusMessage + MessageStr;
                                }
                            }
                            // The echoed requestID tells the user which reference number and row
                            // failed.
                            statusMessage = statusMessage + "The Error location is " + strrequestID + "";
                        }
                    }
                    foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderModRs/PurchaseOrderRet"))
                    {
                        // A returned TxnID replaces the shared value in CommonUtilities; if
                        // several are returned, the last one wins.
                        CommonUtilities.GetInstance().TxnId = oNodeLoop["TxnID"].InnerText;
                    }




                    // Saved alongside the request file recorded before sending.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, reqFilePath);

                }
            }
            #endregion

           
            // No response means failure; the order's validation summary is appended for the user.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofPurchaseOrder(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Only Error severity counts as failure, so Warn-only responses return true.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
            
        }
        
        /// <summary>
        /// This method is used to append Purchase Order to QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Status message</param>
        /// <param name="requestText">Request message</param>
        /// <param name="rowcount">Row Number of QuickBooks Commerce Data</param>
        /// <param name="AppName">Application name</param>
        /// <param name="listID">listID</param>
        /// <param name="editSequence">editSequence</param>
        /// <param name="txnLineIDList">List of Txn line id</param>
        /// <returns></returns>
        public bool AppendPurchaseOrderInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
        {
            // Sends a PurchaseOrderModRq that keeps the existing lines listed in txnLineIDList and
            // adds every mapped line as new. Each kept line is written as a PurchaseOrderLineMod
            // holding only its TxnLineID, placed before the first new line. Apart from that
            // splice, the rest follows UpdatePurchaseOrderInQuickBooks.
            string path = System.Windows.Forms.Application.StartupPath;

            // Same per-call temporary file naming as the other sending methods.
            string filePath = path + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";

            #region "Temporary file logic"

            try
            {
                // "(x86)" is checked first, as in the other sending methods.
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            #endregion

            #region "Serialize to  file and Get File"
            try
            {
                // Serialization failure returns false before anything is sent.
                ObjectXMLSerializer<PurchaseOrderQBEntry>.Save(this, filePath);
            }
            catch
            {

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument ouputXMLDoc = new XmlDocument();
            ouputXMLDoc.Load(filePath);

            // The root element is dropped so the children can sit inside PurchaseOrderMod.
            string xmlstring = ouputXMLDoc.DocumentElement.InnerXml;

            ouputXMLDoc = new XmlDocument();

            try
            {
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {
            }


            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            ouputXMLDoc.AppendChild(ouputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outputXMLRoot;
            outputXMLRoot = ouputXMLDoc.CreateElement("QBXML");
            ouputXMLDoc.AppendChild(outputXMLRoot);

            XmlElement qbXML = ouputXMLDoc.CreateElement("QBXMLMsgsRq");
            outputXMLRoot.AppendChild(qbXML);
            qbXML.SetAttribute("onError", "stopOnError");

            XmlElement TransactionRequest = ouputXMLDoc.CreateElement("PurchaseOrderModRq");
            qbXML.AppendChild(TransactionRequest);

            XmlElement TransactionData = ouputXMLDoc.CreateElement("PurchaseOrderMod");
            TransactionRequest.AppendChild(TransactionData);

             // count is the number of non-null line IDs; it only decides whether the first text
             // segment receives the block of kept lines.
             int count = 0;
             foreach (var r in txnLineIDList)
             {
                 if (r != null)
                 {
                     count++;
                 }
             }

            // Splitting on the closing ItemRef tag gives one segment per ItemRef plus a trailing
            // remainder; each segment except the last contains at most one ItemRef opening tag.
            string[] xmlStringSplitted = xmlstring.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
            string xmlStringFixed = "";
            string newXMLString = "";
            int ct = 1;
            int ct1 = 1;
            string TxnString = "";
            // TxnString closes the current line after each kept ID and opens another. Example for
            // IDs A and B:
            // "<TxnLineID>A</TxnLineID></PurchaseOrderLineMod><PurchaseOrderLineMod><TxnLineID>B</TxnLineID></PurchaseOrderLineMod><PurchaseOrderLineMod>".
            for (int k = 0; k < txnLineIDList.Count; k++)
            {
                TxnString = TxnString + "<TxnLineID>" + txnLineIDList[k] + "</TxnLineID></PurchaseOrderLineMod><PurchaseOrderLineMod>";
            }
            // Each segment gets TxnLineID -1 before its ItemRef. Only the first segment, and only
            // when count was non-zero, also gets TxnString in front, because ct1 becomes 2 after
            // that first use.
            for (int i = 0; i < xmlStringSplitted.Length; i++)
            {
                if (count != 0)
                {
                    if (ct1 == 1)
                    {
                        // With IDs A and B, the first line's "<PurchaseOrderLineAdd><ItemRef>"
                        // becomes
                        // "<PurchaseOrderLineAdd><TxnLineID>A</TxnLineID></PurchaseOrderLineMod><PurchaseOrderLineMod><TxnLineID>B</TxnLineID></PurchaseOrderLineMod><PurchaseOrderLineMod><TxnLineID>-1</TxnLineID><ItemRef>".
                        newXMLString = xmlStringSplitted[i].Replace("<ItemRef>", TxnString + "<TxnLineID>-1</TxnLineID><ItemRef>");
                        ct1++;
                    }
                    else
                    {
                        newXMLString = xmlStringSplitted[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                    }
                }
                else
                {
                    newXMLString = xmlStringSplitted[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                }
                // The closing tag removed by Split is put back after every segment except the
                // last, so the joined text has as many closing ItemRef tags as before.
                if (ct == xmlStringSplitted.Length)
                {
                    xmlStringFixed = xmlStringFixed + newXMLString;
                }
                else
                {
                    xmlStringFixed = xmlStringFixed + newXMLString + "</ItemRef>";
                }
                ct++;
                // count is decremented each pass, but the ct1 test already limits TxnString to the
                // first segment.
                count--;
            }
            // The splice must run before the renames below: the opening PurchaseOrderLineAdd of
            // the first line becomes PurchaseOrderLineMod only then, which balances the closing
            // PurchaseOrderLineMod tags that TxnString introduced.
            xmlstring = xmlStringFixed;

            // Same Add-to-Mod renames and wrapper removals as in UpdatePurchaseOrderInQuickBooks;
            // no separate TxnLineID -1 pass is needed because the splice above already added it.
            xmlstring = xmlstring.Replace("<PurchaseOrderPerItemREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderPerItemREM>", string.Empty);
            xmlstring = xmlstring.Replace("<ItemLineAdd>", "<ItemLineMod>");
            xmlstring = xmlstring.Replace("</ItemLineAdd>", "</ItemLineMod>");
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAdd>", "<PurchaseOrderLineMod>");
            xmlstring = xmlstring.Replace("</PurchaseOrderLineAdd>", "</PurchaseOrderLineMod>");
            xmlstring = xmlstring.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            xmlstring = xmlstring.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM />", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("</PurchaseOrderLineAddREM>", string.Empty);
            xmlstring = xmlstring.Replace("<PurchaseOrderLineAdd />", string.Empty);
            xmlstring = xmlstring.Replace("<VendorAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<VendorAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</VendorAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("<ShipAddressREM />", string.Empty);
            xmlstring = xmlstring.Replace("<ShipAddressREM>", string.Empty);
            xmlstring = xmlstring.Replace("</ShipAddressREM>", string.Empty);
            // Filled DataExt blocks and their wrappers are removed whole with their values, as in
            // the update path, and leftover bare tags are stripped next.
            xmlstring = Regex.Replace(xmlstring, "<DataExtREM>.*?</DataExtREM>|<DataExtREM />|<DataExt>.*?</DataExt>", string.Empty, RegexOptions.Singleline);
            xmlstring = xmlstring.Replace("<OwnerID>", string.Empty);
            xmlstring = xmlstring.Replace("</OwnerID>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExtName>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExtName>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExtValue>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExtValue>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExt>", string.Empty);
            xmlstring = xmlstring.Replace("</DataExt>", string.Empty);
            xmlstring = xmlstring.Replace("<DataExt />", string.Empty);
            // Parsing happens here; unbalanced text from the splice would throw an XmlException
            // that this method does not catch.
            TransactionData.InnerXml = xmlstring;

            string st = string.Empty;
            // The first Phone, CurrencyRef, Fax and Email children are removed so those values are
            // not sent.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Phone") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Phone");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/CurrencyRef");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Fax") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Fax");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("Email") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/Email");
                    TransactionData.RemoveChild(b);
                }
            }
            // The whole group wrapper element is removed with its contents, so group lines are not
            // sent in this request.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("PurchaseOrderLineGroupAddREM") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/PurchaseOrderLineGroupAddREM");
                    TransactionData.RemoveChild(b);
                }
            }
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode b = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod/InventorySiteLocationRef");
                    TransactionData.RemoveChild(b);
                    st = a.SelectSingleNode("InventorySiteLocationRef").InnerText.ToString();
                    TransactionData.RemoveAll();

                }

            }
            // The RefNumber, when present, labels the request in place of any earlier value of st.
            foreach (XmlNode a in ouputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod"))
            {
                if (a.SelectSingleNode("RefNumber") != null)
                {
                    st = a.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            if (st != string.Empty)
            {
                TransactionRequest.SetAttribute("requestID", "RefNumber :" + st + " RowNumber (By PurchaseOrderRefNumber) : " + rowcount);
            }
            else
            {

                TransactionRequest.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            // As in the update path, requestText is taken before TxnID and EditSequence are added.
            requestText = ouputXMLDoc.OuterXml;
     
            // FirstNode may be null on an empty body, in which case InsertBefore appends and TxnID
            // is still first.
            XmlNode FirstNode = ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").FirstChild;
            XmlElement oEditSequence = ouputXMLDoc.CreateElement("TxnID");
            // listID becomes the TxnID of the purchase order being modified, with EditSequence
            // inserted directly after it.
            ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").InsertBefore(oEditSequence, FirstNode).InnerText = listID;
            XmlElement ownerID = ouputXMLDoc.CreateElement("EditSequence");
            ouputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PurchaseOrderModRq/PurchaseOrderMod").InsertAfter(ownerID, oEditSequence).InnerText = editSequence;

            string resp = string.Empty;
            string reqFilePath = string.Empty;
            reqFilePath = string.Empty;
            // Send the request and get the response 
            try
            {
                // The saved request file includes TxnID and EditSequence.
                reqFilePath = CommonUtilities.GetInstance().SaveRequestFile(ouputXMLDoc);
                // In desktop mode the session is always restarted, and the new ticket is stored
                // for later calls.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, ouputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, ouputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Only logged; resp stays empty, so the method ends on the validation message path
                // and returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs only when a response arrived, even though it sits in finally.
                if (resp != string.Empty)
                {

                    System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                    xmldoc.LoadXml(resp);
                    foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderModRs"))
                    {
                        string statSeverity = string.Empty;
                        try
                        {
                            // A missing severity attribute leaves statSeverity empty, so that
                            // response is not treated as an error.
                            statSeverity = oNodeLoop.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statSeverity == "Error")
                        {
                            string strrequestID = string.Empty;
                            try
                            {
                                strrequestID = oNodeLoop.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }


                            // Each non-empty sentence of the status message is appended on its own
                            // line.
                            foreach (string MessageStr in oNodeLoop.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (MessageStr != "")
                                {
                                    statusMessage = statusMessage + MessageStr + ".\n";
                                }
                                if (MessageStr == "")
                                {
                                    statusMessage = statusMessage + MessageStr;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strrequestID + "";
                        }
                    }
                    foreach (System.Xml.XmlNode oNodeLoop in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/PurchaseOrderModRs/PurchaseOrderRet"))
                    {
                        // Any returned TxnID overwrites the shared value in CommonUtilities.
                        CommonUtilities.GetInstance().TxnId = oNodeLoop["TxnID"].InnerText;
                    }




                    // The response is saved next to the request file written before sending.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, reqFilePath);

                }
            }
            #endregion
            // An empty response appends the order's validation summary and reports failure.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofPurchaseOrder(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Only Error severity in the response text counts as failure; otherwise the append is
            // reported as successful.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
          
        }

        #endregion
    }
}
