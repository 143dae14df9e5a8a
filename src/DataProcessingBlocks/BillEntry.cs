/*
 * Holds one bill's header fields and expense and item lines, and sends them to QuickBooks as qbXML
 * requests through the shared CommonUtilities request processor. Each sending method writes this
 * object as XML to a temporary file and reads the body back as text. It then rewrites tags by
 * string replacement and parses the result into a QBXML request envelope. After trimming some
 * elements in the DOM, it submits the request and folds any error text into statusMessage.
 * Sessions and tickets live in the CommonUtilities singleton, and the static
 * TransactionImporter.rdbdesktopbutton flag picks which ticket a request uses. The returned TxnID
 * is written back to that singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The send methods keep only the InnerXml of this root, so the BillEntry element disappears
    /// and the property elements become direct children of the request's BillAdd or BillMod
    /// element.
    /// </summary>
    [XmlRoot("BillEntry", Namespace = "", IsNullable = false)]
    public class BillEntry
    {
        #region Private Members

        private VendorRef m_VendorRef;
        private CurrencyRef m_CurrencyRef;
        private APAccountRef m_APAccountRef;
        /// <summary>
        /// Dates are kept as raw text; the TxnDate and DueDate getters decide whether that text is
        /// serialized at all.
        /// </summary>
        private string m_TxnDate;
        private string m_DueDate;
        private string m_RefNumber;
        private TermsRef m_TermsRef;
        private string m_Memo;
        private string m_IsTaxIncluded;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_ExchangeRate;
        private string m_LinkToTxnID;
        private DataExt m_DataExt;
        /// <summary>
        /// Kept as a DateTime, unlike the other dates, and never written to a request because
        /// BillDate carries XmlIgnore.
        /// </summary>
        private DateTime m_BillDate;
        private string m_LinkToPurchaseOrder;

        /// <summary>
        /// Both line collections start empty rather than null, so a bill with no lines still
        /// serializes an empty wrapper element, which the send methods strip as text.
        /// </summary>
        private Collection<ExpenseLineAdd> m_ExpenseLineAdd = new Collection<ExpenseLineAdd>();
        private Collection<ItemLineAdd> m_ItemLineAdd = new Collection<ItemLineAdd>();
        #endregion

        #region Public Properties
        public DataExt DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }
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

        public APAccountRef APAccountRef
        {
            get { return m_APAccountRef; }
            set { m_APAccountRef = value; }
        }

        /// <summary>
        /// Returning null makes XmlSerializer leave the TxnDate element out of the request. A null
        /// field converts to DateTime.MinValue and passes the &lt;= test, so it gives null. An
        /// empty or non-date string such as "abc" throws inside Convert.ToDateTime, and the catch
        /// also gives null. Any text that parses, read with the current culture, is returned
        /// exactly as stored, not reformatted.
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
                    return Convert.ToString(m_TxnDate);
                }
                catch
                {
                    return null;
                }
            }	
            set{m_TxnDate = value;}
        }

        /// <summary>
        /// Applies the same rule as TxnDate: null, empty or unparseable text yields null, so no
        /// DueDate element is written; parseable text is returned unchanged.
        /// </summary>
        [XmlElement(DataType = "string")] 
        public string DueDate
        {
            get
            {
                try
                {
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
        /// <summary>
        /// Each send method reads the serialized RefNumber back out of the built request to label
        /// the requestID attribute, so its text shows up in error locations.
        /// </summary>
        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public TermsRef TermsRef
        {
            get { return m_TermsRef; }
            set { m_TermsRef = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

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

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        /// <summary>
        /// Serialized with the other fields; both modify methods delete the LinkToTxnID element
        /// from BillMod before sending, while the add request keeps it.
        /// </summary>
        public string LinkToTxnID
        {
            get { return m_LinkToTxnID; }
            set { m_LinkToTxnID = value; }
        }
        /// <summary>
        /// Every path through the getter returns m_BillDate as stored, whatever the comparison
        /// gives, and converting a DateTime to a DateTime does not throw. XmlIgnore keeps this
        /// value out of the serialized request, so it reaches only in-process callers.
        /// </summary>
        [XmlIgnore]
        public DateTime BillDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_BillDate) <= DateTime.MinValue)
                        return m_BillDate;
                    return m_BillDate;
                }
                catch
                {
                    return m_BillDate;
                }
            }
            set { m_BillDate = value; }
        }
        /// <summary>
        /// Serialized, but ExportToQuickBooks removes the LinkToPurchaseOrder element from the
        /// BillAdd request; the two modify methods leave it in place.
        /// </summary>
        public string LinkToPurchaseOrder
        {
            get { return m_LinkToPurchaseOrder; }
            set { m_LinkToPurchaseOrder = value; }
        }

        /// <summary>
        /// XmlArray wraps the expense lines in an ExpenseLineAddREM element. The send methods
        /// delete those wrapper tags as plain text so each line element sits directly under BillAdd
        /// or BillMod.
        /// </summary>
        [XmlArray("ExpenseLineAddREM")]
        public Collection<ExpenseLineAdd> ExpenseLineAdd
        {
            get { return m_ExpenseLineAdd; }
            set { m_ExpenseLineAdd = value; }
        }

        /// <summary>
        /// Item lines get the same treatment under an ItemLineAddREM wrapper;
        /// AppendBillInQuickBooks also splits the text around their ItemRef tags.
        /// </summary>
        [XmlArray("ItemLineAddREM")]
        public Collection<ItemLineAdd> ItemLineAdd
        {
            get { return m_ItemLineAdd; }
            set { m_ItemLineAdd = value; }
        }


        #endregion

        #region Export

        /// <summary>
        /// Sends this bill as a new bill in a BillAddRq. It returns false if serialization fails,
        /// if no response comes back, or if the response text contains statusSeverity="Error";
        /// otherwise it returns true. statusMessage is only appended to, never cleared. requestText
        /// receives the final request XML, and rowcount only labels the requestID.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temporary file is named from the application's startup folder, the current
            // DateTime.Now tick count and the .xml extension.
            string cr = System.Windows.Forms.Application.StartupPath;
          
            string fileName = cr + System.IO.Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The x86 form must be tested first: replacing plain "Program Files" inside
                // "Program Files (x86)" would leave "ProgramData (x86)". A startup folder under
                // neither name keeps the file where it is.
                if (fileName.Contains("Program Files (x86)"))
                {
                    fileName = fileName.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    fileName = fileName.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                // The file exists only to be read straight back below. If serialization throws, a
                // fixed message is appended and the method returns false before anything is sent.
                ObjectXMLSerializer<BillEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }
            XmlDocument inputXmlDocQ = new XmlDocument();
            inputXmlDocQ.Load(fileName);
            // Taking the root's InnerXml keeps the property elements as text and drops the
            // BillEntry element itself; the document variable is then reused for the request.
            string inputXMLQ = inputXmlDocQ.DocumentElement.InnerXml;
            inputXmlDocQ = new XmlDocument();
            System.IO.File.Delete(fileName);

            //Build the request
            //'define QuickBooks message request
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The envelope is an XML declaration with ISO-8859-1 encoding, then a qbxml processing
            // instruction whose version comes from CommonUtilities.SuportedVersion. QBXML,
            // QBXMLMsgsRq, BillAddRq and BillAdd follow, nested in that order.
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            //'create QBXML message header
            XmlElement outerNodeQ = inputXmlDocQ.CreateElement("QBXML");
            inputXmlDocQ.AppendChild(outerNodeQ);
            //'create message request
            XmlElement outer1NodeQ = inputXmlDocQ.CreateElement("QBXMLMsgsRq");
            outerNodeQ.AppendChild(outer1NodeQ);
            // stopOnError tells the request processor to halt the message set at the first failing
            // request; this set holds a single request.
            outer1NodeQ.SetAttribute("onError", "stopOnError");
            //'message head
            XmlElement innerNodeQ = inputXmlDocQ.CreateElement("BillAddRq");
            outer1NodeQ.AppendChild(innerNodeQ);
            XmlElement innerElementQ = inputXmlDocQ.CreateElement("BillAdd");
            innerNodeQ.AppendChild(innerElementQ);

            //Replace the unneccessary tags
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            // Removing the wrapper tags as text leaves each line element as a direct child of
            // BillAdd once the string is parsed below.
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);
            // Empty collections serialize as self-closing wrappers, so both the spaced and
            // unspaced forms are removed. Empty line elements and an empty txnid element are also
            // dropped.
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM/>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAdd />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAdd />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<txnid/>", string.Empty);

            // Tags named DataExt1 and DataExt2 in the serialized text are renamed to DataExt, and
            // an empty DataExt element is removed entirely.
            inputXMLQ = inputXMLQ.Replace("<DataExt1>", "<DataExt>");
            inputXMLQ = inputXMLQ.Replace("</DataExt1>", "</DataExt>");
            inputXMLQ = inputXMLQ.Replace("<DataExt2>", "<DataExt>");
            inputXMLQ = inputXMLQ.Replace("</DataExt2>", "</DataExt>");
            inputXMLQ = inputXMLQ.Replace("<DataExt />", string.Empty);

            // Assigning InnerXml parses the edited text into nodes under BillAdd. Text that is no
            // longer well-formed after the replacements throws here, outside any try block, so the
            // exception leaves the method.
            innerElementQ.InnerXml = inputXMLQ;
            string rrr = string.Empty;
            // rrr ends as the text of the BillAdd's RefNumber child. It stays empty when the
            // element is missing or has no text.
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd"))
            {
                if (xmlnode.SelectSingleNode("RefNumber") != null)
                {
                    rrr = xmlnode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            // The add request does not carry a currency. Each BillAdd holding a CurrencyRef
            // triggers removal of the first CurrencyRef in the document, and RemoveAll then clears
            // the detached node.
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd"))
            {
                if (xmlnode.SelectSingleNode("CurrencyRef") != null)
                {
                   XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd/CurrencyRef");
                chElm.ParentNode.RemoveChild(chElm);
                chElm.RemoveAll();
                }
            }
            // LinkToPurchaseOrder is removed from the request the same way, by taking the first
            // match in the whole document.
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd"))
            {
                if (xmlnode.SelectSingleNode("LinkToPurchaseOrder") != null)
                {
                    XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd/LinkToPurchaseOrder");
                    chElm.ParentNode.RemoveChild(chElm);
                    chElm.RemoveAll();
                }
            }

            // For example, RefNumber "B100" and rowcount 7 give "RefNumber :B100 RowNumber (By
            // Refnumber) : 7". With no RefNumber the attribute is "Row Number : 7". The response
            // echoes this value back as the error location.
            if (rrr != string.Empty)
            {
                innerNodeQ.SetAttribute("requestID", "RefNumber :" + rrr + " RowNumber (By Refnumber) : " + rowcount);
            }
            else
            {
                innerNodeQ.SetAttribute("requestID", "Row Number : " + rowcount);
            }


            //need to remove ItemRef/LinkToTxn
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillAddRq/BillAdd/ItemLineAdd"))
            {
                // An item line that links to another transaction loses its ItemRef, so it is sent
                // with the link alone. Lines without LinkToTxn keep their ItemRef.
                if (xmlnode.SelectSingleNode("LinkToTxn") != null)
                {
                    XmlNode chElm = xmlnode.SelectSingleNode("ItemRef");
                    if (chElm != null)
                    {
                        chElm.ParentNode.RemoveChild(chElm);
                        chElm.RemoveAll();
                    }

                   
                }
                
            }
            // requestText is taken after every edit, so it matches exactly what is sent.
            requestText = inputXmlDocQ.OuterXml;
            //'send request
            var responseStr = string.Empty;
            string requestXML = string.Empty;
            try
            {
                // The return value is kept so it can be passed with the response to
                // SaveResponseFile. If saving throws, requestXML stays empty and sending still
                // goes ahead.
                requestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDocQ);

            }
            catch { }
            try
            {
                // The static flag chooses between the two tickets held by CommonUtilities. Any
                // exception from the processor is swallowed, which leaves responseStr empty; that
                // case is handled after the finally block.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDocQ.OuterXml);
                }
                else
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDocQ.OuterXml);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // Runs whether sending succeeded or threw, but only parses a non-empty response.
                // Each BillAddRs whose severity is Error adds its message, split into sentences,
                // followed by the requestID.
                if (responseStr != string.Empty)
                {
                    XmlDocument outputXmlDocQ = new XmlDocument();
                    outputXmlDocQ.LoadXml(responseStr);
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillAddRs"))
                    {
                        if (oNodeQ.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string reqid = string.Empty;
                            try
                            {
                                reqid = oNodeQ.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            // For example, "Invalid vendor. Check list." splits into "Invalid
                            // vendor", " Check list" and "". The first two are appended as
                            // "Invalid vendor.\n Check list.\n", and the empty piece adds nothing.
                            string[] errval = oNodeQ.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string val in errval)
                            {
                                if (val != "")
                                {
                                    statusMessage = statusMessage + val + ".\n";
                                }
                                if (val == "")
                                {
                                    statusMessage = statusMessage + val;
                                }
                            }
                            // No newline follows the location, so the next text appended to
                            // statusMessage continues on the same line.
                            statusMessage = statusMessage + "The Error location is " + reqid;

                        }
                    }

                    // Each returned BillRet writes its TxnID into the shared TxnId, so with
                    // several the last one read wins; an error response has no BillRet and leaves
                    // TxnId as it was.
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillAddRs/BillRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = oNodeQ["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseStr, requestXML);
                }
            }
            // An empty response means sending failed or threw. The message from ValidMessageofBill
            // for this bill is appended between newlines, and the method returns false.
            if (responseStr == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBill(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // This plain-text test catches an Error severity on any response element. Warnings and
            // informational statuses still return true.
            if (responseStr.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries bills by reference number and asks only for TxnID in the result. It returns the
        /// raw response XML unless the text contains statusSeverity="Error" or "Warn", or sending
        /// fails; in those cases it returns an empty string. Callers must extract the TxnID from
        /// the returned text themselves. AppName is used only to open a fresh session in desktop
        /// mode.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument inputXmlDocQ = new XmlDocument();
            //'define QuickBooks message request
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            //'create QBXML message header
            XmlElement outerNodeQ = inputXmlDocQ.CreateElement("QBXML");
            inputXmlDocQ.AppendChild(outerNodeQ);
            //'create message request
            XmlElement outer1NodeQ = inputXmlDocQ.CreateElement("QBXMLMsgsRq");
            outerNodeQ.AppendChild(outer1NodeQ);
            outer1NodeQ.SetAttribute("onError", "stopOnError");
            //'message head
            XmlElement innerNodeQ = inputXmlDocQ.CreateElement("BillQueryRq");
            outer1NodeQ.AppendChild(innerNodeQ);

            XmlElement innerElementQ = inputXmlDocQ.CreateElement("RefNumber");
            // InnerText escapes markup characters, so any RefNo text is sent literally inside the
            // RefNumber element.
            innerElementQ.InnerText = RefNo;
            innerNodeQ.AppendChild(innerElementQ);

            XmlElement innerElement1Q = inputXmlDocQ.CreateElement("IncludeRetElement");
            // IncludeRetElement limits each returned bill to its TxnID field.
            innerElement1Q.InnerText = "TxnID";
            innerNodeQ.AppendChild(innerElement1Q);


            //'send request
            var responseStr = string.Empty;
            try
            {
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    // In desktop mode the current session is ended and a new one begun before
                    // sending. qbFileOpenDoNotCare accepts the company file in whatever mode it is
                    // already open. The new ticket replaces QBSessionTicket in the singleton, so
                    // every later request uses it.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDocQ.OuterXml);
                }
                else
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDocQ.OuterXml);
                }
            }
            catch (System.Exception)
            {
                // Any failure, including ending or beginning the session, returns the same empty
                // string as a failed lookup.
                return string.Empty;
            }
            if (responseStr == string.Empty)
            {
                return string.Empty;
            }
            // The checks run in order on the raw text, so a response carrying both an Error and a
            // Warn severity returns empty at the first test.
            if (responseStr.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }
            else if (responseStr.Contains("statusSeverity=\"Warn\""))
            {
                return string.Empty;
            }
            else if (responseStr != string.Empty)
            {

                // Every response that passes both severity checks is returned whole.
                return responseStr;
            }
            return responseStr;

        }
        /// <summary>
        /// Modifies the existing bill identified by listID (sent as TxnID) and editSequence in a
        /// BillModRq. Line elements are renamed to their Mod forms and given TxnLineID -1, so each
        /// line in this entry goes out as a new line. Results, statusMessage handling and return
        /// values follow ExportToQuickBooks.
        /// </summary>
        public bool UpdateBillInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string cr = System.Windows.Forms.Application.StartupPath;
          
            string fileName = cr + System.IO.Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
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
            catch { }
            try
            {
                ObjectXMLSerializer<BillEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }
            XmlDocument inputXmlDocQ = new XmlDocument();
            inputXmlDocQ.Load(fileName);
            string inputXMLQ = inputXmlDocQ.DocumentElement.InnerXml;
            inputXmlDocQ = new XmlDocument();
            System.IO.File.Delete(fileName);

            //'define QuickBooks message request
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            //'create QBXML message header
            XmlElement outerNodeQ = inputXmlDocQ.CreateElement("QBXML");
            inputXmlDocQ.AppendChild(outerNodeQ);
            //'create message request
            XmlElement outer1NodeQ = inputXmlDocQ.CreateElement("QBXMLMsgsRq");
            outerNodeQ.AppendChild(outer1NodeQ);
            outer1NodeQ.SetAttribute("onError", "stopOnError");
            //'message head
            XmlElement innerNodeQ = inputXmlDocQ.CreateElement("BillModRq");
            outer1NodeQ.AppendChild(innerNodeQ);
            XmlElement innerElementQ = inputXmlDocQ.CreateElement("BillMod");
            innerNodeQ.AppendChild(innerElementQ);

            //Replace the unneccessary tags
            inputXMLQ = inputXMLQ.Replace("<BillPerItemREM>", string.Empty);
            // BillPerItemREM wrapper tags are stripped as text, together with the expense and item
            // line wrappers.
            inputXMLQ = inputXMLQ.Replace("</BillPerItemREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM/>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM />", string.Empty);
            // Only exact opening and closing tags are renamed from Add to Mod. A self-closing
            // "<ItemLineAdd />" does not match, so it survives until it is removed below.
            inputXMLQ = inputXMLQ.Replace("<BillLineAdd>", "<BillLineMod>");
            inputXMLQ = inputXMLQ.Replace("</BillLineAdd>", "</BillLineMod>");
            inputXMLQ = inputXMLQ.Replace("<ItemLineAdd>", "<ItemLineMod>");
            inputXMLQ = inputXMLQ.Replace("</ItemLineAdd>", "</ItemLineMod>");
            inputXMLQ = inputXMLQ.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            inputXMLQ = inputXMLQ.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
            // Every ItemRef opening tag gets a TxnLineID of -1 placed just before it. For example,
            // "<ItemLineMod><ItemRef>" becomes "<ItemLineMod><TxnLineID>-1</TxnLineID><ItemRef>".
            // In a qbXML mod request, -1 marks a line to be added.
            inputXMLQ = inputXMLQ.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            // This step must follow the ExpenseLineAdd rename above, because it matches the
            // renamed opening tag. It puts TxnLineID -1 first in each expense line.
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>"); 
            inputXMLQ = inputXMLQ.Replace("<ItemLineAdd />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAdd />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<DataExt1>", "<DataExt>");
            inputXMLQ = inputXMLQ.Replace("</DataExt1>", "</DataExt>");
            inputXMLQ = inputXMLQ.Replace("<DataExt2>", "<DataExt>");
            inputXMLQ = inputXMLQ.Replace("</DataExt2>", "</DataExt>");
            inputXMLQ = inputXMLQ.Replace("<DataExt />", string.Empty);

            // Parses the edited text into BillMod; text that is not well-formed throws here and
            // leaves the method.
            innerElementQ.InnerXml = inputXMLQ;
            
            string rrr = string.Empty;
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                if (xmlnode.SelectSingleNode("RefNumber") != null)
                {
                    rrr = xmlnode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                if (xmlnode.SelectSingleNode("CurrencyRef") != null)
                {
                    // The currency reference is removed from the modify request the same way as in
                    // the add request, by taking the first CurrencyRef in the document.
                    XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/CurrencyRef");
                    chElm.ParentNode.RemoveChild(chElm);
                    chElm.RemoveAll();
                }
            }

            if (rrr != string.Empty)
            {
                // The label reads "By BillRefNumber" here, where the add request uses "By
                // Refnumber"; the rest of the format is the same.
                innerNodeQ.SetAttribute("requestID", "RefNumber :" + rrr + " RowNumber (By BillRefNumber) : " + rowcount);
            }
            else
            {
                innerNodeQ.SetAttribute("requestID", "Row Number : " + rowcount);
            }
            // requestText is taken here, before LinkToTxn and LinkToTxnID are removed and before
            // TxnID and EditSequence are added. It therefore differs from the request actually
            // sent.
            requestText = inputXmlDocQ.OuterXml;

            // Each item line holding a LinkToTxn triggers removal of the first LinkToTxn still
            // left in the document. Lines with one link each therefore lose it in document order.
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/ItemLineMod"))
            {
                if (xmlnode.SelectSingleNode("LinkToTxn") != null)
                {
                    XmlNode rchElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/ItemLineMod/LinkToTxn");
                    rchElm.ParentNode.RemoveChild(rchElm);
                }

            }
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                // The bill-level LinkToTxnID element is removed from the modify request before it
                // is sent.
                if (xmlnode.SelectSingleNode("LinkToTxnID") != null)
                {
                    XmlNode rchElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/LinkToTxnID");
                    rchElm.ParentNode.RemoveChild(rchElm);
                    rchElm.RemoveAll();
                }
            }
            
            //Add extra elements
            XmlNode firstchild = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").FirstChild;
            // TxnID, carrying listID, becomes the first child of BillMod. InsertBefore returns the
            // inserted node, so InnerText is set on the new element. If BillMod has no children,
            // the null reference child makes it an append.
            XmlElement txnId = inputXmlDocQ.CreateElement("TxnID");
            inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").InsertBefore(txnId, firstchild).InnerText = listID;
            XmlElement editSeq = inputXmlDocQ.CreateElement("EditSequence");
            // EditSequence is placed right after TxnID, so the pair leads BillMod ahead of every
            // serialized field.
            inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").InsertAfter(editSeq, txnId).InnerText = editSequence;
            

            string requestXML = string.Empty;
            string responseStr = string.Empty;
            try
            {
                // Unlike the add method, saving the request file shares the try block with
                // sending. A failure while saving therefore skips sending and leaves responseStr
                // empty.
                requestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDocQ);
                // The desktop session is restarted before sending, and the new ticket is stored
                // for later requests, as in the reference-number query.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDocQ.OuterXml);
                }
                else
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDocQ.OuterXml);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // The severity is read inside a try, so a BillModRs without that attribute leaves
                // mm empty and is not treated as an error.
                if (responseStr != string.Empty)
                {
                    XmlDocument outputXmlDocQ = new XmlDocument();
                    outputXmlDocQ.LoadXml(responseStr);
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillModRs"))
                    {
                        string mm = string.Empty;
                        try
                        {
                            mm = oNodeQ.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (mm == "Error")
                        {
                            string reqid = string.Empty;
                            try
                            {
                                reqid = oNodeQ.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // The message is split on periods, and each non-empty piece is
                            // appended with ".\n", as in the add method.
                            string[] errval = oNodeQ.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string val in errval)
                            {
                                if (val != "")
                                {
                                    statusMessage = statusMessage + val + ".\n";
                                }
                                if (val == "")
                                {
                                    statusMessage = statusMessage + val;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + reqid;
                        }
                    }
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillModRs/BillRet"))
                    {
                        // A BillRet in the modify response overwrites the shared TxnId with the
                        // modified bill's ID.
                        CommonUtilities.GetInstance().TxnId = oNodeQ["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseStr, requestXML);
                }
            }
            // An empty response comes from a swallowed exception or no reply. The bill validation
            // message is appended and the method returns false.
            if (responseStr == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBill(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Only an Error severity in the raw text causes failure; warnings return true.
            if (responseStr.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// NoOptimization stops the JIT compiler from optimizing this method. Like
        /// UpdateBillInQuickBooks, it modifies the bill identified by listID and editSequence. It
        /// also writes every ID in txnLineIDList and expTxnLineIDList as its own ItemLineMod or
        /// ExpenseLineMod element holding only a TxnLineID. These come ahead of this entry's lines,
        /// which are sent with TxnLineID -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public bool AppendBillInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList,List<string> expTxnLineIDList)
        {
            string cr = System.Windows.Forms.Application.StartupPath;

            string fileName = cr + System.IO.Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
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
            catch { }
            try
            {
                ObjectXMLSerializer<BillEntry>.Save(this, fileName);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }
            XmlDocument inputXmlDocQ = new XmlDocument();
            inputXmlDocQ.Load(fileName);
            string inputXMLQ = inputXmlDocQ.DocumentElement.InnerXml;
            inputXmlDocQ = new XmlDocument();
            System.IO.File.Delete(fileName);

            //'define QuickBooks message request
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDocQ.AppendChild(inputXmlDocQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            //'create QBXML message header
            XmlElement outerNodeQ = inputXmlDocQ.CreateElement("QBXML");
            inputXmlDocQ.AppendChild(outerNodeQ);
            //'create message request
            XmlElement outer1NodeQ = inputXmlDocQ.CreateElement("QBXMLMsgsRq");
            outerNodeQ.AppendChild(outer1NodeQ);
            outer1NodeQ.SetAttribute("onError", "stopOnError");
            //'message head
            XmlElement innerNodeQ = inputXmlDocQ.CreateElement("BillModRq");
            outer1NodeQ.AppendChild(innerNodeQ);
            XmlElement innerElementQ = inputXmlDocQ.CreateElement("BillMod");
            innerNodeQ.AppendChild(innerElementQ);

            // These counters only gate whether the ID lists are used; a list that is empty or all
            // null skips its block.
            int counttxnnode = 0;
            int countexpnode = 0;

            
            //Replace the unneccessary tags
            #region Itemnode
            foreach (string temp in txnLineIDList)
            {
                // Only non-null entries are counted, but the building loops below walk every
                // entry. A null entry therefore still produces an element whose TxnLineID is
                // empty.
                if (temp != null)
                {
                    counttxnnode++;
                }
            }
            foreach (string temp in expTxnLineIDList)
            {
                if (temp != null)
                {
                    countexpnode++;
                }
            }

            if (counttxnnode > 0)
            {
                int a = 1; int c = 1;
                string cc = "";
                string k = "";

                // The text is split at each "</ItemRef>". Every segment except the last ends just
                // before an item reference closes, and the loop below puts the separator back.
                string[] outputstr=inputXMLQ.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
                string temp1 = "";

                for (int i = 0; i < txnLineIDList.Count; i++)
                {
                    // For IDs "11" and "12", cc becomes
                    // "<TxnLineID>11</TxnLineID></ItemLineMod><ItemLineMod><TxnLineID>12</TxnLineID></ItemLineMod><ItemLineMod>".
                    // The closing tag in cc closes the first serialized item line, which is
                    // renamed to ItemLineMod further down.
                    cc = cc + "<TxnLineID>" + txnLineIDList[i] + "</TxnLineID></ItemLineMod><ItemLineMod>";
                }
                for (int i = 0; i < outputstr.Length; i++)
                {
                    if (counttxnnode != 0)
                    {
                        // Only the first segment receives cc, in front of the usual -1.
                        // "<ItemLineAdd><ItemRef>" thus turns into one element per existing ID,
                        // then an opened line with TxnLineID -1 and its ItemRef. The IDs are
                        // placed only if that first segment contains an ItemRef tag.
                        if (c == 1)
                        {
                            k = outputstr[i].Replace("<ItemRef>", cc + "<TxnLineID>-1</TxnLineID><ItemRef>");
                            c = c + 1;
                        }
                        else
                        {
                            k = outputstr[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                        }
                    }
                    else
                    {
                        // Once counttxnnode reaches zero, this branch makes the same -1 insertion
                        // as the branch above.
                        k = outputstr[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");

                    }
                    // a counts segments from 1. The last segment gets no trailing separator, so
                    // the joined text matches the split text apart from the insertions.
                    if (a == outputstr.Length)
                    {
                        temp1 = temp1 + k;
                    }
                    else
                    {
                        temp1 = temp1 + k + "</ItemRef>";
                             
                    }
                    a++;
                    counttxnnode--;
                }
                // The rebuilt text replaces the serialized text only when at least one item ID was
                // non-null.
                inputXMLQ = temp1;
            }

            #endregion
            #region Exptnode
            if (countexpnode > 0)
            {
                
                    string temp1 = "";
                    for (int i = 0; i < expTxnLineIDList.Count; i++)
                    {
                        // Each expense ID becomes a complete ExpenseLineMod holding only its
                        // TxnLineID; none of them gets a -1 marker later.
                        temp1 = temp1 + "<ExpenseLineMod><TxnLineID>" + expTxnLineIDList[i] + "</TxnLineID></ExpenseLineMod>";
                    }
                int num = inputXMLQ.IndexOf("<ExpenseLineAddREM>");
                if (num >= 0)
                {
                    // 19 is the length of "<ExpenseLineAddREM>", so the ID elements land right
                    // after the opening wrapper tag, ahead of this entry's own expense lines.
                    inputXMLQ = inputXMLQ.Insert(num + 19, temp1);
                }
                else
                {
                    // An empty expense collection serializes as a self-closing wrapper, which is
                    // expanded to hold the ID elements. If neither wrapper form is present, no
                    // expense IDs are inserted.
                    inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM />", "<ExpenseLineAddREM>" + temp1 + "</ExpenseLineAddREM>");
                }
                
            }
#endregion

            // The wrappers are stripped only after the expense IDs are inserted, because that
            // insertion uses the wrapper to find its place.
            inputXMLQ = inputXMLQ.Replace("<BillPerItemREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</BillPerItemREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("</ItemLineAddREM>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM/>", string.Empty);

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ItemLineAddREM />", string.Empty);

            // Renaming ItemLineAdd to ItemLineMod makes the serialized tags match the ItemLineMod
            // tags already inserted through cc. The text is well-formed only after this step.
            inputXMLQ = inputXMLQ.Replace("<BillLineAdd>", "<BillLineMod>");
            inputXMLQ = inputXMLQ.Replace("</BillLineAdd>", "</BillLineMod>");

            inputXMLQ = inputXMLQ.Replace("<ItemLineAdd>", "<ItemLineMod>");
            inputXMLQ = inputXMLQ.Replace("</ItemLineAdd>", "</ItemLineMod>");

            inputXMLQ = inputXMLQ.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            inputXMLQ = inputXMLQ.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            inputXMLQ = inputXMLQ.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");

            
            inputXMLQ = inputXMLQ.Replace("<ItemLineAdd />", string.Empty);
            inputXMLQ = inputXMLQ.Replace("<ExpenseLineAdd />", string.Empty);
            

            // Parsing happens here, so mismatched tags from the splicing above throw at this point
            // and leave the method.
            innerElementQ.InnerXml = inputXMLQ;


            string rrr = string.Empty;
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                if (xmlnode.SelectSingleNode("RefNumber") != null)
                {
                    rrr = xmlnode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }


            if (rrr != string.Empty)
            {
                // The requestID format is the same as in UpdateBillInQuickBooks.
                innerNodeQ.SetAttribute("requestID", "RefNumber :" + rrr + " RowNumber (By BillRefNumber) : " + rowcount);
            }
            else
            {
                innerNodeQ.SetAttribute("requestID", "Row Number : " + rowcount);
            }
            // This value is overwritten below once the element removals and TxnLineID additions
            // are done.
            requestText = inputXmlDocQ.OuterXml;

            //After Serialization need to check for -1 row
            //need to remove ItemRef/LinkToTxn

            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                if (xmlnode.SelectSingleNode("CurrencyRef") != null)
                {
                    // The first CurrencyRef in the document is removed whenever BillMod holds one.
                    XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/CurrencyRef");
                    chElm.ParentNode.RemoveChild(chElm);
                    chElm.RemoveAll();
                }
            }
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/ItemLineMod"))
            {
                if (xmlnode.SelectSingleNode("LinkToTxn") != null)
                {
                    // Each item line with a LinkToTxn causes the document's first remaining
                    // LinkToTxn to be removed. Unlike the add method, ItemRef is kept.
                    XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/ItemLineMod/LinkToTxn");
                    chElm.ParentNode.RemoveChild(chElm);

                }

            }
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod"))
            {
                if (xmlnode.SelectSingleNode("LinkToTxnID") != null)
                {
                    // The bill-level LinkToTxnID element is dropped from the modify request.
                    XmlNode chElm = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/LinkToTxnID");
                    chElm.ParentNode.RemoveChild(chElm);
                    chElm.RemoveAll();
                }
            }
            foreach (XmlNode xmlnode in inputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRq/BillModRq/BillMod/ExpenseLineMod"))
            {
                // Expense lines that still lack a TxnLineID are this entry's own lines, and they
                // get -1 as their first child. The ID-only lines inserted earlier already have a
                // TxnLineID and are left as they are.
                if (xmlnode.SelectSingleNode("TxnLineID") == null)
                {
                    //Create a new node.
                    XmlElement elem = inputXmlDocQ.CreateElement("TxnLineID");
                    elem.InnerText = "-1";
                    xmlnode.PrependChild(elem);
                }
            }
            // This second capture includes the removals and the -1 markers but still comes before
            // TxnID and EditSequence are inserted.
            requestText = inputXmlDocQ.OuterXml;
            //Add extra elements
            XmlNode firstchild = inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").FirstChild;
            XmlElement txnId = inputXmlDocQ.CreateElement("TxnID");
            // As in UpdateBillInQuickBooks, TxnID carrying listID becomes the first child of
            // BillMod, and EditSequence follows it directly.
            inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").InsertBefore(txnId, firstchild).InnerText = listID;
            XmlElement editSeq = inputXmlDocQ.CreateElement("EditSequence");
            inputXmlDocQ.SelectSingleNode("/QBXML/QBXMLMsgsRq/BillModRq/BillMod").InsertAfter(editSeq, txnId).InnerText = editSequence;

          
            string requestXML = string.Empty;
            string responseStr = string.Empty;
            try
            {
                // Saving the request, restarting the desktop session and sending share one try
                // block, so a failure at any of these steps leaves responseStr empty.
                requestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDocQ);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDocQ.OuterXml);
                }
                else
                {
                    responseStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDocQ.OuterXml);
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // A missing statusSeverity attribute leaves mm empty, so that response element is
                // not reported as an error.
                if (responseStr != string.Empty)
                {
                    XmlDocument outputXmlDocQ = new XmlDocument();
                    outputXmlDocQ.LoadXml(responseStr);
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillModRs"))
                    {
                        string mm = string.Empty;
                        try
                        {
                            mm = oNodeQ.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (mm == "Error")
                        {
                            string reqid = string.Empty;
                            try
                            {
                                reqid = oNodeQ.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Splits the message into sentences on periods and appends them the
                            // same way as the other send methods.
                            string[] errval = oNodeQ.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string val in errval)
                            {
                                if (val != "")
                                {
                                    statusMessage = statusMessage + val + ".\n";
                                }
                                if (val == "")
                                {
                                    statusMessage = statusMessage + val;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + reqid;
                        }
                    }
                    foreach (XmlNode oNodeQ in outputXmlDocQ.SelectNodes("/QBXML/QBXMLMsgsRs/BillModRs/BillRet"))
                    {
                        // The modified bill's TxnID from BillRet overwrites the shared TxnId.
                        CommonUtilities.GetInstance().TxnId = oNodeQ["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseStr, requestXML);
                }
            }
            // No response gives false, with the bill validation message wrapped in newlines.
            if (responseStr == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofBill(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Only an Error severity anywhere in the response text gives false.
            if (responseStr.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
