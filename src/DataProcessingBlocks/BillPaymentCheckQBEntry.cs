/*
 * Holds one bill payment check's fields and sends them to QuickBooks as qbXML through the request
 * processor on the shared CommonUtilities instance. Each send method serializes the object to a
 * temporary file, reloads it, keeps only the inner markup, strips wrapper elements and wraps the
 * rest in a request envelope. ExportToQuickBooks sends an add request.
 * UpdateBillPaymentCheckInQuickBooks renames Add tags to Mod and puts TxnID and EditSequence in
 * front. CheckAndGetRefNoExistsInQuickBooks sends a query by reference number. Results go back
 * through the ref status text, the shared TxnId and saved request and response files, and in
 * desktop mode every send first ends the current session and begins a new one.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The root name only matters inside the temporary file, because the send methods keep just the
    /// root's inner XML, so this element never reaches QuickBooks.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("BillPaymentCheckQBEntry", Namespace = "", IsNullable = false)]
    public class BillPaymentCheckQBEntry
    {
        /// <summary>
        /// The serializer writes the public properties below in declaration order, and that order
        /// becomes the element order inside BillPaymentCheckAdd or BillPaymentCheckMod, so moving a
        /// property changes the request.
        /// </summary>
        PayeeEntityRef m_PayeeEntityRef;
        APAccountRef m_APAccountRef;
        string m_TxnDate;
        BankAccountRef m_BankAccountRef;
        string m_IsToBePrinted;
        string m_RefNumber;
        string m_Memo;

        string m_ExchangeRate;
        /// <summary>
        /// Starts as an empty collection, so with no applied transactions the serializer writes a
        /// self-closing AppliedToTxnAddREM element, which both send methods remove.
        /// </summary>
        Collection<AppliedToTxnAdd> m_AppliedToTxnAdd = new Collection<AppliedToTxnAdd>();
        /// <summary>
        /// Left at DateTime.MinValue unless set; the collection lookups compare only its Date part.
        /// </summary>
        DateTime m_BillDate;
        string m_ApplyToBillRef;

        public BillPaymentCheckQBEntry()
        { }

        /// <summary>
        /// This is used to match with Line Info Txn ID in Import mapping option.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string ApplyToBillRef
        {
            // Marked XmlIgnore, so this value is kept only for matching during import and never
            // appears in a request.
            get
            {
                return m_ApplyToBillRef;
            }
            set
            {
                m_ApplyToBillRef = value;
            }
        }

        /// <summary>
        /// Property for Payee Details
        /// </summary>
        public PayeeEntityRef PayeeEntityRef
        {
            // A null reference is left out by the serializer, so the request then has no payee
            // element.
            get
            {
                return m_PayeeEntityRef;
            }
            set
            {
                m_PayeeEntityRef = value;
            }
        }

        /// <summary>
        /// Property for APAccount Details
        /// </summary>
        public APAccountRef APAccountRef
        {
            get
            {
                return m_APAccountRef;
            }
            set
            {
                m_APAccountRef = value;
            }
        }

        /// <summary>
        /// Property for Transaction Date
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            // Returns null when the stored text is null, cannot be parsed or parses to
            // DateTime.MinValue, and the serializer then leaves TxnDate out of the request. For
            // example, null converts to MinValue and "abc" throws, so both give null, while a
            // parseable value is returned as the original string, not reformatted.
            get
            {
                try
                {
                    // Convert.ToDateTime parses with the current culture, so whether a day-first
                    // or month-first string parses depends on the machine's settings.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_TxnDate); ;
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // Stores the raw text with no check; validation happens only when the getter is
                // read during serialization.
                m_TxnDate = value;
            }
        }

        /// <summary>
        /// Property for BankAccount Details
        /// </summary>
        public BankAccountRef BankAccountRef
        {
            get
            {
                return m_BankAccountRef;
            }
            set
            {
                m_BankAccountRef = value;
            }
        }

        /// <summary>
        /// Property for Is to be printed
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsToBePrinted
        {
            get
            {
                // Kept as text and written exactly as given, so the caller must supply a value the
                // request accepts; null drops the element.
                return m_IsToBePrinted;
            }
            set
            {
                m_IsToBePrinted = value;
            }
        }

        /// <summary>
        /// Property for Reference number
        /// </summary>
        public string RefNumber
        {
            get
            {
                // The send methods read this back from the built request to form the requestID,
                // and the collection's lookups match on it.
                return m_RefNumber;
            }
            set
            {
                m_RefNumber = value;
            }
        }

        /// <summary>
        /// Property for Memo
        /// </summary>
        public string Memo
        {
            get
            {
                return m_Memo;
            }
            set
            {
                m_Memo = value;
            }
        }

        /// <summary>
        /// Property for ExchangeRate
        /// </summary>
        public string ExchangeRate
        {
            get
            {
                // Written as plain text; null leaves the element out.
                return m_ExchangeRate;
            }
            set
            {
                m_ExchangeRate = value;
            }
        }

        /// <summary>
        /// Propery for Bill payment members list.
        /// </summary>
        [System.Xml.Serialization.XmlArray("AppliedToTxnAddREM")]
        public Collection<AppliedToTxnAdd> AppliedToTxnAdd
        {
            get
            {
                // XmlArray wraps the items in an AppliedToTxnAddREM element; the send methods
                // delete that wrapper's tags so each AppliedToTxnAdd item becomes a direct child
                // of the add or mod element.
                return m_AppliedToTxnAdd;
            }
            set
            {
                m_AppliedToTxnAdd = value;
            }
        }

        /// <summary>
        /// This is to store Bill date in full datetime format.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public DateTime BillDate
        {
            get
            {
                // XmlIgnore keeps this out of the request; it exists for the date-based lookups in
                // BillPaymentCheckQBEntryCollection.
                return m_BillDate;
            }
            set
            {
                m_BillDate = value;
            }
        }

        /// <summary>
        /// Returns true only when a non-empty response has no Error severity. Error text is
        /// appended to statusMessage, requestText receives the request without the response, and
        /// rowcount and the reference number go into requestID so errors can be traced back to the
        /// import row.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string m_QBFileName = System.Windows.Forms.Application.StartupPath;
            // Ticks of the current time make the temporary file name, so two calls within the same
            // tick would share a path.
            string m_QBFilePath = m_QBFileName + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The x86 form is checked first because "Program Files" is a prefix of it;
                // replacing the shorter text first would leave "ProgramData (x86)".
                if (m_QBFilePath.Contains("Program Files (x86)"))
                    m_QBFilePath = m_QBFilePath.Replace("Program Files (x86)", "ProgramData");

                else
                    m_QBFilePath = m_QBFilePath.Replace("Program Files", "ProgramData");
            }
            catch
            {
            }

            try
            {
                // A serialization failure ends the method here with a mapping message, before any
                // request is built or sent.
                ObjectXMLSerializer<BillPaymentCheckQBEntry>.Save(this, m_QBFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application cannot send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXMLDocTemp = new XmlDocument();
            outputXMLDocTemp.Load(m_QBFilePath);
            // Only the children of the serialized root are kept, so the root element and its
            // namespace attributes are dropped.
            string innerxmlorg = outputXMLDocTemp.DocumentElement.InnerXml;

            XmlDocument outputXMLDoc = new XmlDocument();
            try
            {
                // A failed delete is ignored and the temporary file stays on disk; the loaded
                // document already holds the data.
                System.IO.File.Delete(m_QBFilePath);
            }
            catch (Exception)
            { }
            outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml processing instruction takes its version from the shared SuportedVersion,
            // so every request matches whatever version that value holds.
            outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
            outputXMLDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // With stopOnError QuickBooks stops processing the message set at the first failing
            // request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            //BillPaymentCheck Add Request
            XmlElement qbRequest = outputXMLDoc.CreateElement("BillPaymentCheckAddRq");
            qbXMLMsgsRq.AppendChild(qbRequest);

            XmlElement qbRequestData = outputXMLDoc.CreateElement("BillPaymentCheckAdd");
            qbRequest.AppendChild(qbRequestData);
            #region "BillPaymentCheckQBEntity Class"

            // Both the self-closing and the open and close forms are removed, since an empty
            // collection serializes as the former and a filled one as the latter. Matching is on
            // exact tag text, so a wrapper written with attributes would stay.
            innerxmlorg = innerxmlorg.Replace("<AppliedToTxnAddREM />", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<AppliedToTxnAddREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("</AppliedToTxnAddREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<SetCreditREM />", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<SetCreditREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("</SetCreditREM>", string.Empty);
            // Assigning InnerXml parses the edited text, so text left malformed by the
            // replacements throws here, outside any try block, and the exception leaves the
            // method.
            qbRequestData.InnerXml = innerxmlorg;

            string rFNumber = string.Empty;
            // There is one BillPaymentCheckAdd element, so this loop runs once and picks up
            // RefNumber when the serializer wrote it.
            foreach (XmlNode xmln in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/BillPaymentCheckAddRq/BillPaymentCheckAdd"))
            {
                XmlNode RefIdNode = xmln.SelectSingleNode("RefNumber");
                if (RefIdNode != null)
                    rFNumber = xmln.SelectSingleNode("RefNumber").InnerText.ToString();
            }

            // For example RefNumber 1001 at row 5 gives "RefNumber :1001 RowNumber (By Refnumber)
            // : 5". QuickBooks echoes requestID in the response, where it becomes the reported
            // error location.
            if (rFNumber != string.Empty)
                qbRequest.SetAttribute("requestID", "RefNumber :" + rFNumber + " RowNumber (By Refnumber) : " + rowcount);
            else
                qbRequest.SetAttribute("requestID", "Row Number : " + rowcount);

            // Captured before sending, so the caller has the request text even when the send
            // fails.
            requestText = outputXMLDoc.OuterXml;
            #endregion "BillPaymentCheckQBEntity Class"

            string filepath = string.Empty;
            string responsexmlData = string.Empty;
            try
            {
                // The returned path is passed to SaveResponseFile later so the response is stored
                // against this request.
                filepath = CommonUtilities.GetInstance().SaveRequestFile(outputXMLDoc);
                // In desktop mode the current session is closed and a new one begun under AppName
                // before each request; otherwise the shared ticketvalue is used without touching
                // the session.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);
                }
                else
                {
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; responsexmlData stays empty and the
                // check after the finally block reports the failure.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs after both success and a logged exception; only a non-empty response is
                // parsed.
                if (responsexmlData != string.Empty)
                {
                    System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
                    oXmlDoc.LoadXml(responsexmlData);

                    foreach (XmlNode xmlNNew in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCheckAddRs"))
                    {
                        if (xmlNNew.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string ErrorLocation = string.Empty;
                            try
                            {
                                ErrorLocation = xmlNNew.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // Splitting on periods puts each sentence on its own line. For example
                            // "Object not found. Check ref." gives "Object not found", " Check
                            // ref" and "", which append "Object not found.\n Check ref.\n".
                            string[] statusMessages = xmlNNew.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string item in statusMessages)
                            {
                                if (item != string.Empty)
                                {
                                    statusMessage += item + ".\n";
                                }
                                if (item == string.Empty)
                                {
                                    statusMessage += item;
                                }
                            }
                            // ErrorLocation is the echoed requestID, or empty when the response
                            // has no such attribute.
                            statusMessage += "The Error location is " + ErrorLocation;
                        }
                    }
                    //For Getting TxnID in Response XML
                    foreach (XmlNode xmlNNew in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCheckAddRs/BillPaymentCheckRet"))
                    {
                        // Overwrites the shared TxnId with the returned TxnID; with no
                        // BillPaymentCheckRet the value from an earlier call stays.
                        CommonUtilities.GetInstance().TxnId = xmlNNew["TxnID"].InnerText;
                    }

                    // Saved only when a response arrived, alongside the request file path.
                    CommonUtilities.GetInstance().SaveResponseFile(responsexmlData, filepath);
                }
            }
            // An empty response means the send threw or returned nothing, so the message comes
            // from ValidateMessageOfBillPaymentCheck for this entry instead of from QuickBooks.
            if (responsexmlData == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidateMessageOfBillPaymentCheck(this);
                statusMessage += "\n ";
                return false;
            }
            else if (responsexmlData.Contains("statusSeverity=\"Error\""))
                return false;
            // Reached when the response has no Error severity; a Warn severity still counts as
            // success.
            return true;
        }

        /// <summary>
        /// Sends a BillPaymentCheckQueryRq filtered by RefNo and returns the raw response only when
        /// it has neither Error nor Warn severity. An exception, an empty response or either
        /// severity gives string.Empty, which callers can treat as no usable match.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument outputXMLDoc = new XmlDocument();
            outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
            outputXMLDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement qbRequest = outputXMLDoc.CreateElement("BillPaymentCheckQueryRq");
            qbXMLMsgsRq.AppendChild(qbRequest);

            XmlElement FullName = outputXMLDoc.CreateElement("RefNumber");
            FullName.InnerText = RefNo;
            qbRequest.AppendChild(FullName);
            XmlElement IncludeRetElement = outputXMLDoc.CreateElement("IncludeRetElement");
            // IncludeRetElement limits each returned record to its TxnID, which keeps the response
            // small.
            IncludeRetElement.InnerText = "TxnID";
            qbRequest.AppendChild(IncludeRetElement);

            string responsexmlData = string.Empty;
            try
            {
                #region For BillPaymentCheckQuery

                // Same session handling as the send methods: desktop mode reopens the session
                // under AppName first.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);
                }
                else
                {
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                }
                #endregion For BillPaymentCheckQuery
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // Unlike the send methods, a failure here returns at once and saves no request or
                // response file.
                return string.Empty;
            }
            if (responsexmlData == string.Empty)
                return string.Empty;
            else if (responsexmlData.Contains("statusSeverity=\"Error\""))
                return string.Empty;
            else if (responsexmlData.Contains("statusSeverity=\"Warn\""))
                return string.Empty;
            return responsexmlData;
        }

        /// <summary>
        /// Sends a BillPaymentCheckModRq built from this entry. listID is written into TxnID and
        /// editSequence into EditSequence, and the result rules match ExportToQuickBooks: true only
        /// for a non-empty response without Error severity.
        /// </summary>
        public bool UpdateBillPaymentCheckInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string m_QBFileName = System.Windows.Forms.Application.StartupPath;
            // Builds the same ticks-based temporary path as ExportToQuickBooks, moved from Program
            // Files to ProgramData in the same way.
            string m_QBFilePath = m_QBFileName + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                if (m_QBFilePath.Contains("Program Files (x86)"))
                    m_QBFilePath = m_QBFilePath.Replace("Program Files (x86)", "ProgramData");

                else
                    m_QBFilePath = m_QBFilePath.Replace("Program Files", "ProgramData");
            }
            catch
            {
            }

            try
            {
                ObjectXMLSerializer<BillPaymentCheckQBEntry>.Save(this, m_QBFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXMLDocTemp = new XmlDocument();
            outputXMLDocTemp.Load(m_QBFilePath);
            string innerxmlorg = outputXMLDocTemp.DocumentElement.InnerXml;

            XmlDocument outputXMLDoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(m_QBFilePath);
            }
            catch (Exception)
            { }
            outputXMLDoc.AppendChild(outputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXMLDoc.AppendChild(outputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXMLDoc.CreateElement("QBXML");
            outputXMLDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = outputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            //BillPaymentCheck Mod Request
            XmlElement qbRequest = outputXMLDoc.CreateElement("BillPaymentCheckModRq");
            qbXMLMsgsRq.AppendChild(qbRequest);

            XmlElement qbRequestData = outputXMLDoc.CreateElement("BillPaymentCheckMod");
            qbRequest.AppendChild(qbRequestData);

            #region "BillPaymentCheckQBEntity Class"

            // These text replacements turn the add-shaped serialized markup into mod-shaped
            // markup. Wrapper tags are removed, and each Add tag pair is renamed to its Mod
            // counterpart by exact tag text, both start and end.
            innerxmlorg = innerxmlorg.Replace("<BillPaymentCheckPerItemREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("</BillPaymentCheckPerItemREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<BillPaymentCheckLineAdd>", "<BillPaymentCheckLineMod>");
            innerxmlorg = innerxmlorg.Replace("</BillPaymentCheckLineAdd>", "</BillPaymentCheckLineMod>");
            innerxmlorg = innerxmlorg.Replace("<ItemLineAdd>", "<ItemLineMod>");
            innerxmlorg = innerxmlorg.Replace("</ItemLineAdd>", "</ItemLineMod>");
            innerxmlorg = innerxmlorg.Replace("<AppliedToTxnAddREM />", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<AppliedToTxnAddREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("</AppliedToTxnAddREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            innerxmlorg = innerxmlorg.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            innerxmlorg = innerxmlorg.Replace("<SetCreditREM />", string.Empty);
            innerxmlorg = innerxmlorg.Replace("<SetCreditREM>", string.Empty);
            innerxmlorg = innerxmlorg.Replace("</SetCreditREM>", string.Empty);
            // Every ItemRef start tag in the text, at any depth, gets a TxnLineID of -1 placed
            // right before it.
            innerxmlorg = innerxmlorg.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            // As in the add path, parsing happens here with no surrounding try block.
            qbRequestData.InnerXml = innerxmlorg;

            string rFNumber = string.Empty;
            foreach (XmlNode xmln in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/BillPaymentCheckModRq/BillPaymentCheckMod"))
            {
                XmlNode RefIdNode = xmln.SelectSingleNode("RefNumber");
                if (RefIdNode != null)
                    rFNumber = xmln.SelectSingleNode("RefNumber").InnerText.ToString();
            }

            // Same requestID form as the add path except for the "By BillPaymentCheckRefNumber"
            // label.
            if (rFNumber != string.Empty)
                qbRequest.SetAttribute("requestID", "RefNumber :" + rFNumber + " RowNumber (By BillPaymentCheckRefNumber) : " + rowcount);
            else
                qbRequest.SetAttribute("requestID", "Row Number : " + rowcount);

            // Captured before TxnID and EditSequence are inserted, so requestText lacks those two
            // elements while the request actually sent includes them.
            requestText = outputXMLDoc.OuterXml;

            #endregion "BillPaymentCheckQBEntry Class"

            #region For EditSequence

            // When the mod element has no children FirstChild is null, and InsertBefore then
            // appends TxnID as the only child.
            XmlNode FirstNode = outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCheckModRq/BillPaymentCheckMod").FirstChild;

            XmlElement ListIDNodeElement = outputXMLDoc.CreateElement("TxnID");
            // InsertBefore returns the inserted node, so the InnerText assignment fills the new
            // TxnID element with listID.
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCheckModRq/BillPaymentCheckMod").InsertBefore(ListIDNodeElement, FirstNode).InnerText = listID;

            XmlElement EditSequenceNodeElement = outputXMLDoc.CreateElement("EditSequence");
            // Placing EditSequence right after TxnID keeps both at the start of the mod element,
            // ahead of the serialized fields.
            outputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillPaymentCheckModRq/BillPaymentCheckMod").InsertAfter(EditSequenceNodeElement, ListIDNodeElement).InnerText = editSequence;

            #endregion For EditSequence

            string filepath = string.Empty;
            string responsexmlData = string.Empty;
            try
            {
                filepath = CommonUtilities.GetInstance().SaveRequestFile(outputXMLDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXMLDoc.OuterXml);
                }
                else
                {
                    responsexmlData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responsexmlData != string.Empty)
                {
                    System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
                    oXmlDoc.LoadXml(responsexmlData);

                    // Unlike the add path, severity is read inside a try block, so a missing
                    // attribute leaves status empty and the node is skipped.
                    foreach (XmlNode xmlNNew in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCheckModRs"))
                    {
                        string status = string.Empty;
                        try
                        {
                            status = xmlNNew.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (status == "Error")
                        {
                            string ErrorLocation = string.Empty;
                            try
                            {
                                ErrorLocation = xmlNNew.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] statusMessages = xmlNNew.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string item in statusMessages)
                            {
                                if (item != string.Empty)
                                {
                                    statusMessage += item + ".\n";
                                }
                                if (item == string.Empty)
                                {
                                    statusMessage += item;
                                }
                            }
                            statusMessage += "The Error location is " + ErrorLocation;
                        }
                    }

                    //For Getting TxnID in Response XML
                    foreach (XmlNode xmlNNew in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/BillPaymentCheckModRs/BillPaymentCheckRet"))
                    {
                        // The shared TxnId takes the TxnID from the modified record.
                        CommonUtilities.GetInstance().TxnId = xmlNNew["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(responsexmlData, filepath);
                }
            }
            if (responsexmlData == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidateMessageOfBillPaymentCheck(this);
                statusMessage += "\n ";
                return false;
            }
            else if (responsexmlData.Contains("statusSeverity=\"Error\""))
                return false;
            // True means QuickBooks accepted the modification without an Error severity.
            return true;
        }
    }
}
