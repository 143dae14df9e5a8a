/*
 * Holds one credit-card bill payment built from mapped import data and sends it to QuickBooks as a
 * qbXML request through the shared request processor on CommonUtilities. ExportToQuickBooks builds
 * an add request. UpdateBillPaymentCreditCardInQuickBooks builds a modify request with TxnID and
 * EditSequence placed first. CheckAndGetRefNoExistsInQuickBooks queries by reference number. Add
 * and modify both serialize the object to a temporary XML file, reload its inner elements, and
 * strip the REM wrapper tags before wrapping them in the envelope; they then parse the response to
 * append error text to statusMessage and store any returned TxnID on CommonUtilities. The
 * collection class finds entries by bill date, reference number, or both.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
using System.Windows.Forms;
using System.IO;
using EDI.Constant;
using QuickBookEntities;
using Streams;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Names the serializer's root element; both send methods keep only the root's InnerXml, so
    /// this name never reaches the request sent to QuickBooks.
    /// </summary>
    [XmlRoot("BillPaymentCreditCardQBEntry", Namespace = "", IsNullable = false)]

    public class BillPaymentCreditCardQBEntry
    {
        #region Private Member Variables

        private PayeeEntityRef m_PayeeEntityRef;
        private QuickBookEntities.APAccountRef m_APAccountRef;
        /// <summary>
        /// Kept as the raw text supplied by the mapping; the TxnDate getter decides whether it is
        /// serialized at all.
        /// </summary>
        private string m_TxnDate;
        private QuickBookEntities.CreditCardAccountRef m_CreditCardAccountRef;
        private string m_RefNumber;
        private string m_Memo;
        private string m_ExchangeRate;
        /// <summary>
        /// Starts as an empty collection so the serializer always has a list to write, even when no
        /// applied transactions were mapped.
        /// </summary>
        private Collection<AppliedToTxnAdd> m_AppliedToTxnAdd = new Collection<AppliedToTxnAdd>();
        /// <summary>
        /// Not serialized; in the code shown it is read only by the date-based lookups in
        /// BillPaymentCreditCardQBEntryCollection.
        /// </summary>
        private DateTime m_BillDate;

        #region Constructors

        public BillPaymentCreditCardQBEntry()
        { }
      

        #endregion

        #region Public Properties

        public PayeeEntityRef PayeeEntityRef
        {
            get { return m_PayeeEntityRef; }
            set { m_PayeeEntityRef = value; }
        }
        public QuickBookEntities.APAccountRef APAccountRef
        {
            get { return m_APAccountRef; }
            set { m_APAccountRef = value; }
        }

        /// <summary>
        /// The getter returns the stored text unchanged when it parses as a date after
        /// DateTime.MinValue, and null otherwise, so the serializer omits the TxnDate element; e.g.
        /// a null field converts to DateTime.MinValue and yields null, and unparseable text such as
        /// "31/31/2020" throws inside the try and also yields null.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_TxnDate);
                }
                catch
                { return null; }
            }
            set { m_TxnDate = value; }
        }


        public QuickBookEntities.CreditCardAccountRef CreditCardAccountRef
        {
            get { return m_CreditCardAccountRef; }
            set { m_CreditCardAccountRef = value; }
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

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        /// <summary>
        /// Items are written inside an AppliedToTxnAddREM wrapper that the send methods remove as
        /// text, leaving each AppliedToTxnAdd as a direct child of the add or mod element.
        /// </summary>
        [XmlArray("AppliedToTxnAddREM")]
        public Collection<AppliedToTxnAdd> AppliedToTxnAdd
        {
            get { return m_AppliedToTxnAdd; }
            set { m_AppliedToTxnAdd = value; }
        }

        /// <summary>
        /// Excluded from serialization so it never appears in the qbXML request.
        /// </summary>
        [XmlIgnore]
        public DateTime BillDate
        {
            get { return m_BillDate; }
            set { m_BillDate = value; }
        }
        #endregion
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns true only when QuickBooks returned a response without an Error severity; returns
        /// false on serialization failure, on an empty response, or on an error, appending the
        /// reason to statusMessage. requestText receives the request XML, and rowcount goes into
        /// the requestID used to locate errors.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string appPath = Application.StartupPath;
            char ch = Path.DirectorySeparatorChar;
            string strdir = ch.ToString();
            // Temporary file named by the current tick count in the application's startup folder.
            string xmlFile = appPath + strdir + DateTime.Now.Ticks + ".xml";
            try
            {
                // The "(x86)" form must be tested first: replacing plain "Program Files" in
                // C:\Program Files (x86)\App would give C:\ProgramData (x86)\App instead of
                // C:\ProgramData\App.
                if (xmlFile.Contains("Program Files (x86)"))
                {
                    xmlFile = xmlFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlFile = xmlFile.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // If serialization throws, nothing is sent and the caller gets a mapping error
                // message with false.
                ObjectXMLSerializer<BillPaymentCreditCardQBEntry>.Save(this, xmlFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument reqXmlDoc = new System.Xml.XmlDocument();
            // Reloading the saved file and taking the root's InnerXml turns the serialized object
            // into a fragment of its child elements, dropping the root element.
            reqXmlDoc.Load(xmlFile);
            string strRequestXML = reqXmlDoc.DocumentElement.InnerXml;
            // The variable is reused for a fresh request document; the fragment now lives only in
            // strRequestXML.
            reqXmlDoc = new System.Xml.XmlDocument();
            try
            {
                // A failed delete is ignored and the temporary file is left behind.
                File.Delete(xmlFile);
            }
            catch (Exception)
            { }
            //Added for specifying QBXML version
            reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbXML version written here comes from the shared CommonUtilities setting.
            reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerElement = reqXmlDoc.CreateElement("QBXML");
            reqXmlDoc.AppendChild(outerElement);

            System.Xml.XmlElement QBXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // Despite the variable names, these elements are BillPaymentCreditCardAddRq and its
            // BillPaymentCreditCardAdd child.
            System.Xml.XmlElement CustomerAddRq = reqXmlDoc.CreateElement("BillPaymentCreditCardAddRq");
            QBXMLMsgsRq.AppendChild(CustomerAddRq);

            System.Xml.XmlElement CustomerAdd = reqXmlDoc.CreateElement("BillPaymentCreditCardAdd");
            CustomerAddRq.AppendChild(CustomerAdd);

            // Both the self-closing form (empty list) and the open/close form of each wrapper are
            // removed, so the wrapper never appears in the request.
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</AppliedToTxnAddREM>", string.Empty);

            strRequestXML = strRequestXML.Replace("<SetCreditREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<SetCreditREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</SetCreditREM>", string.Empty);

            // Assigning InnerXml parses the cleaned fragment; text that is not well-formed XML
            // throws here, outside any try block.
            CustomerAdd.InnerXml = strRequestXML;
            string refnumber = string.Empty;
            // Only one add element exists, so this reads the RefNumber element if the mapping
            // produced one.
            foreach (System.Xml.XmlNode node in reqXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/BillPaymentCreditCardAddRq/BillPaymentCreditCardAdd"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                { refnumber = node.SelectSingleNode("RefNumber").InnerText.ToString(); }
            }
            if (refnumber != string.Empty)
            {
                // QuickBooks echoes requestID back in the response, where it becomes the error
                // location; e.g. RefNumber BP-7 on row 3 gives "RefNumber :BP-7 RowNumber (By
                // Refnumber) : 3".
                CustomerAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By Refnumber) : " + rowcount);
            }
            else
            {
                CustomerAddRq.SetAttribute("requestID", "Row Number : " + rowcount);
            }
            // Set before sending, so the caller sees the request text even when the send fails.
            requestText = reqXmlDoc.OuterXml;
            string resp = string.Empty; string filename = string.Empty;
           
            try
            {
                // The returned file name is later passed to SaveResponseFile.
                filename = CommonUtilities.GetInstance().SaveRequestFile(reqXmlDoc);
                // In desktop mode the current session is ended and a new one is begun under
                // AppName before every request, and the new ticket is stored back; otherwise the
                // stored ticketvalue is reused.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, reqXmlDoc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, reqXmlDoc.OuterXml);

            }
            catch (Exception ex)
            {
                // Exceptions are only logged; resp stays empty, which leads to the validation
                // message further down.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs even after an exception, but parses only when a response string was
                // received.
                if (!resp.Equals(string.Empty))
                {
                    System.Xml.XmlDocument resXmlDoc = new System.Xml.XmlDocument();
                    resXmlDoc.LoadXml(resp);
                    foreach (System.Xml.XmlNode node in resXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCreditCardAddRs"))
                    {
                        string strStatus = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute is swallowed and leaves strStatus
                            // empty, so the node is treated as not an error.
                            strStatus = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strStatus == "Error")
                        {
                            string strLocationInListFile = node.Attributes["requestID"].Value.ToString();

                            // The message is split on periods and each non-empty piece gets ".\n";
                            // e.g. "Bad ref. Check it." yields "Bad ref.\n Check it.\n" before the
                            // location text.
                            string[] strMessage = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in strMessage)
                            {
                                if (str != "")
                                    statusMessage = statusMessage + str + ".\n";
                                if (str == "")
                                    statusMessage = statusMessage + str;
                            }
                            statusMessage = statusMessage + "The Error location is " + strLocationInListFile;

                        }
                    }
                    foreach (System.Xml.XmlNode node in resXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCreditCardAddRs/BillPaymentCreditCardRet"))
                    {
                        // Stores the new transaction's ID on the shared CommonUtilities instance
                        // for later use by the caller.
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;

                    }
                    // Saves the raw response next to the request file saved earlier.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filename);
                }
            }
            // An empty response means nothing usable came back, so a validation message built from
            // this entry is added to statusMessage.
            if (resp.Equals(string.Empty))
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfBillPaymentCreditCard(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // Success is judged by searching the raw response text, so a Warn severity still
                // returns true.
                if (resp.Contains("statusSeverity=\"Error\""))
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Sends a BillPaymentCreditCardQueryRq filtered by RefNo and returns the raw response XML.
        /// It returns an empty string on an exception, on an empty response, or when the response
        /// contains an Error or Warn severity, so the caller must parse any TxnID itself. No
        /// temporary file is used and no request or response file is saved.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo,string AppName)
        {
            // XML file that QuickBooks will receive
            System.Xml.XmlDocument reqXmlDoc = new System.Xml.XmlDocument();
            reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerElement = reqXmlDoc.CreateElement("QBXML");
            reqXmlDoc.AppendChild(outerElement);

            System.Xml.XmlElement QBXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement itemQueryRq = reqXmlDoc.CreateElement("BillPaymentCreditCardQueryRq");
            QBXMLMsgsRq.AppendChild(itemQueryRq);

            System.Xml.XmlElement RefNumberInQuickBooks = reqXmlDoc.CreateElement("RefNumber");
            RefNumberInQuickBooks.InnerText = RefNo;
            itemQueryRq.AppendChild(RefNumberInQuickBooks);

            // Limits each returned record to its TxnID.
            System.Xml.XmlElement includeReturedElement = reqXmlDoc.CreateElement("IncludeRetElement");
            includeReturedElement.InnerText = "TxnID";
            itemQueryRq.AppendChild(includeReturedElement);
            string resp = string.Empty;
            try
            {
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    // Same session handling as ExportToQuickBooks: desktop mode always starts a
                    // fresh session under AppName.
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, reqXmlDoc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, reqXmlDoc.OuterXml);

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
            if (resp.Equals(string.Empty))
            {
                return string.Empty;
            }
            else
            {
                // Warn is rejected as well, so a non-empty result carries neither an Error nor a
                // Warn severity.
                if (resp.Contains("statusSeverity=\"Error\""))
                    return string.Empty;
                else if (resp.Contains("statusSeverity=\"Warn\""))
                    return string.Empty;
                else
                    return resp;
            }
        }
        /// <summary>
        /// Builds the same serialized fragment as ExportToQuickBooks, but renames Add elements to
        /// Mod and sends it as BillPaymentCreditCardModRq. listID is written into the TxnID element
        /// and editSequence into EditSequence. Status, requestText and the return value follow the
        /// same rules as the add path.
        /// </summary>
        public bool UpdateBillPaymentCreditCardInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName,string listID,string editSequence)
        {
            string appPath = Application.StartupPath;
            char ch = Path.DirectorySeparatorChar;
            string strdir = ch.ToString();
            string xmlFile = appPath + strdir + DateTime.Now.Ticks + ".xml";
            try
            {
                if (xmlFile.Contains("Program Files (x86)"))
                {
                    xmlFile = xmlFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlFile = xmlFile.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
              try
            {
                ObjectXMLSerializer<BillPaymentCreditCardQBEntry>.Save(this, xmlFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument reqXmlDoc = new System.Xml.XmlDocument();
            reqXmlDoc.Load(xmlFile);
            string strRequestXML = reqXmlDoc.DocumentElement.InnerXml;
            reqXmlDoc = new System.Xml.XmlDocument();
            try
            {
                File.Delete(xmlFile);
            }
            catch (Exception)
            { }
            //Added for specifying QBXML version
            reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerElement = reqXmlDoc.CreateElement("QBXML");
            reqXmlDoc.AppendChild(outerElement);

            System.Xml.XmlElement QBXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement CustomerAddRq = reqXmlDoc.CreateElement("BillPaymentCreditCardModRq");
            QBXMLMsgsRq.AppendChild(CustomerAddRq);

            System.Xml.XmlElement CustomerAdd = reqXmlDoc.CreateElement("BillPaymentCreditCardMod");
            CustomerAddRq.AppendChild(CustomerAdd);

            // Strips wrapper tags as in the add path, plus a BillPaymentCreditCardPerItemREM
            // wrapper.
            strRequestXML = strRequestXML.Replace("<BillPaymentCreditCardPerItemREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</BillPaymentCreditCardPerItemREM>", string.Empty);

            strRequestXML = strRequestXML.Replace("<AppliedToTxnAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</AppliedToTxnAddREM>", string.Empty);

            strRequestXML = strRequestXML.Replace("<SetCreditREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<SetCreditREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</SetCreditREM>", string.Empty);
            // Every Add element name that may appear in the serialized data is rewritten to its
            // Mod name, because the modify request expects the Mod names.
            strRequestXML = strRequestXML.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strRequestXML = strRequestXML.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strRequestXML = strRequestXML.Replace("<BillPaymentCreditCardLineAdd>", "<BillPaymentCreditCardLineMod>");
            strRequestXML = strRequestXML.Replace("</BillPaymentCreditCardLineAdd>", "</BillPaymentCreditCardLineMod>");
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strRequestXML = strRequestXML.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            //Added TxnLineID
            strRequestXML = strRequestXML.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");


            CustomerAdd.InnerXml = strRequestXML;
            string refnumber = string.Empty;
            foreach (System.Xml.XmlNode node in reqXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/BillPaymentCreditCardModRq/BillPaymentCreditCardMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                { refnumber = node.SelectSingleNode("RefNumber").InnerText.ToString(); }
            }
            if (refnumber != string.Empty)
            {
                // Same requestID format as the add path, with a different label after RowNumber.
                CustomerAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By BillPaymentCreditCardRefNumber) : " + rowcount);
            }
            else
            {
                CustomerAddRq.SetAttribute("requestID", "Row Number : " + rowcount);
            }
            // Captured before TxnID and EditSequence are inserted below, so the caller's copy of
            // the request lacks those two elements.
            requestText = reqXmlDoc.OuterXml;

            #region TxnID and EditSequence
            // TxnID goes before the first serialized child and EditSequence directly after TxnID,
            // so the mod element starts with TxnID then EditSequence; if the element were empty,
            // FirstChild is null and InsertBefore appends at the end.
            System.Xml.XmlNode Firstchild = reqXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCreditCardModRq/BillPaymentCreditCardMod").FirstChild;
            System.Xml.XmlNode pListID = reqXmlDoc.CreateElement("TxnID");
            reqXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCreditCardModRq/BillPaymentCreditCardMod").InsertBefore(pListID, Firstchild).InnerText = listID;

            System.Xml.XmlNode pEditSequence = reqXmlDoc.CreateElement("EditSequence");
            reqXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCreditCardModRq/BillPaymentCreditCardMod").InsertAfter(pEditSequence, pListID).InnerText = editSequence;
            #endregion
            // SaveRequestFile is not called in this method, so filename is still empty when
            // SaveResponseFile runs.
            string resp = string.Empty; string filename = string.Empty;
            try
            {
                // Same desktop versus ticketvalue session choice as the other two methods.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, reqXmlDoc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, reqXmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (!resp.Equals(string.Empty))
                {
                    System.Xml.XmlDocument resXmlDoc = new System.Xml.XmlDocument();
                    resXmlDoc.LoadXml(resp);
                    foreach (System.Xml.XmlNode node in resXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCreditCardModRs"))
                    {
                        string strStatus = string.Empty;
                        try
                        {
                            strStatus = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strStatus == "Error")
                        {
                            // Unlike the add path, a missing requestID attribute is tolerated here
                            // and leaves the location text empty.
                            string strLocationInListFile = string.Empty;
                            try
                            {
                                strLocationInListFile = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }

                            // Each non-empty sentence piece gets ".\n", as in ExportToQuickBooks.
                            string[] strMessage = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string str in strMessage)
                            {
                                if (str != "")
                                    statusMessage = statusMessage + str + ".\n";
                                if (str == "")
                                    statusMessage = statusMessage + str;
                            }
                            statusMessage = statusMessage + "The Error location is " + strLocationInListFile;

                        }
                    }
                    foreach (System.Xml.XmlNode node in resXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCreditCardModRs/BillPaymentCreditCardRet"))
                    {
                        // The modified transaction's ID replaces the shared TxnId value.
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;

                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filename);
                }
            }

            // With no response, the validation message for this entry explains the failure.
            if (resp.Equals(string.Empty))
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfBillPaymentCreditCard(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                if (resp.Contains("statusSeverity=\"Error\""))
                    return false;
                else
                    return true;
            }
        }
        #endregion
    }

    /// <summary>
    /// Lookups scan the list in order and return the first match, or null when none matches.
    /// </summary>
    public class BillPaymentCreditCardQBEntryCollection : Collection<BillPaymentCreditCardQBEntry>
    {
        /// <summary>
        /// Compares only the date parts; an entry whose BillDate was never set holds
        /// DateTime.MinValue and matches only that date.
        /// </summary>
        public BillPaymentCreditCardQBEntry FindBillPaymentCreditCardQBEntry(DateTime date)
        {
            foreach (BillPaymentCreditCardQBEntry entry in this)
            {
                if (entry.BillDate.Date == date.Date)
                    return entry;
            }
            return null;
        }
        /// <summary>
        /// Uses exact, case-sensitive string equality; a null refNumber matches entries whose
        /// RefNumber is null.
        /// </summary>
        public BillPaymentCreditCardQBEntry FindBillPaymentCreditCardQBEntry(string refNumber)
        {
            foreach (BillPaymentCreditCardQBEntry entry in this)
            {
                if (entry.RefNumber == refNumber)
                    return entry;
            }
            return null;
        }
        /// <summary>
        /// An entry must match both the reference number and the bill date; the first entry that
        /// matches both is returned.
        /// </summary>
        public BillPaymentCreditCardQBEntry FindBillPaymentCreditCardQBEntry(DateTime date, string refNumber)
        {
            foreach (BillPaymentCreditCardQBEntry entry in this)
            {
                if (entry.RefNumber == refNumber)
                {
                    if (entry.BillDate.Date == date.Date)
                        return entry;
                }
            }
            return null;
        }

    }
}
