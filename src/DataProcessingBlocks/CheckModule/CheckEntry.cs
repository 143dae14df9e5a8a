/*
 * Builds qbXML check requests from a CheckEntry filled in by mapping, and sends them through the
 * request processor held by CommonUtilities. Each of the three writing methods saves the object to
 * a temporary XML file, reads the root's inner XML back as text, and edits that text with string
 * and regex replacements so that element names and nesting fit a CheckAdd or CheckMod request. It
 * then adjusts the result through the DOM. All three share one send path: the request is saved
 * with SaveRequestFile and sent over either a freshly opened session or the stored ticket. Any
 * response is then scanned for error text and the returned TxnID, and saved with SaveResponseFile.
 * The query method builds a small CheckQueryRq by RefNumber and returns the raw response only when
 * it carries neither an Error nor a Warn severity.
 */
using System;
using System.Collections.Generic;
using QuickBookEntities;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Data.OleDb;
using System.Text.RegularExpressions;

namespace DataProcessingBlocks.CheckModule
{
    /// <summary>
    /// This class contains a method ExportToQuickBooks()
    /// for Creating Check in QuickBooks
    /// Using the method of ObjectXMLSerializer.
    /// </summary>
    [XmlRootAttribute("CheckEntry", Namespace = "", IsNullable = false)]
    public class CheckEntry
    {
        private AccountRef m_AccountRef;
        private PayeeEntityRef m_PayeeEntityRef;
        /// <summary>
        /// Starts as an empty collection rather than null, so callers can add addresses straight
        /// away and the serialized text holds an AddressREM wrapper that the send methods strip.
        /// </summary>
        private Collection<Address> m_Address = new Collection<Address>();
        private CurrencyRef m_CurrencyRef;
        private string m_RefNumber;
        /// <summary>
        /// Kept as raw text; the TxnDate getter decides whether it is passed on.
        /// </summary>
        private string m_TxnDate;
        private string m_Memo;
        private string m_IsToBePrinted;
        private string m_IsTaxIncluded;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_ExchangeRate;
        /// <summary>
        /// In-memory date only; the CheckDate property is marked XmlIgnore, so it never reaches the
        /// request text.
        /// </summary>
        private DateTime m_CheckDate;
        private string m_Phone;
        private string m_Fax;
        private string m_Email;
        /// <summary>
        /// The three line collections below are created empty for the same reason as m_Address;
        /// their wrapper elements are removed from the text before sending.
        /// </summary>
        private Collection<ApplyCheckToTxnAdd> m_ApplyCheckToTxnAdd = new Collection<ApplyCheckToTxnAdd>();
        private Collection<ExpenseLineAdd> m_ExpenseLineAdd = new Collection<ExpenseLineAdd>();
        private Collection<ItemLineAdd> m_ItemLineAdd = new Collection<ItemLineAdd>();
        private DataExt m_DataExt;

        #region Constructor

        /// <summary>
        /// Leaves every reference and string field null and every collection empty until mapping
        /// fills them.
        /// </summary>
        public CheckEntry()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Represents AccountRef of CheckEntry
        /// </summary>
        public AccountRef AccountRef
        {
            get { return this.m_AccountRef; }
            set { this.m_AccountRef = value; }
        }

        /// <summary>
        /// Represents PayeeEntityRef of CheckEntry
        /// </summary>
        public PayeeEntityRef PayeeEntityRef
        {
            get { return this.m_PayeeEntityRef; }
            set { this.m_PayeeEntityRef = value; }
        }

        /// <summary>
        /// Represents CurrencyRef of CheckEntry
        /// </summary>
        public CurrencyRef CurrencyRef
        {
            get { return this.m_CurrencyRef; }
            set { this.m_CurrencyRef = value; }
        }

        /// <summary>
        /// Represents RefNumber of CheckEntry
        /// </summary>
        public string RefNumber
        {
            get { return this.m_RefNumber; }
            set { this.m_RefNumber = value; }
        }

        /// <summary>
        /// Represents TxnDate of CheckEntry
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            // Hands back the stored text unchanged only when it parses as a date later than
            // DateTime.MinValue; unset, unparsable or minimum dates give null.
            get
            {
                try
                {
                    // Convert.ToDateTime on a null string yields DateTime.MinValue, so an unset
                    // date falls into this branch rather than the catch.
                    if (Convert.ToDateTime(this.m_TxnDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    return Convert.ToString(this.m_TxnDate);
                }
                catch
                {
                    // A parse failure is swallowed, so bad date text is dropped silently instead
                    // of stopping the export.
                    return null;
                }
            }
            set { this.m_TxnDate = value; }
        }

        /// <summary>
        /// Represents Memo of CheckEntry
        /// </summary>
        public string Memo
        {
            get { return this.m_Memo; }
            set { this.m_Memo = value; }
        }

        /// <summary>
        /// Represents Address of CheckEntry
        /// </summary>
        [XmlArray("AddressREM")]
        public Collection<Address> Address
        {
            // The XmlArray name puts the addresses inside an AddressREM element; the send methods
            // strip that wrapper so each Address sits directly under the check element.
            get { return this.m_Address; }
            set { this.m_Address = value; }
        }

        /// <summary>
        /// Represents IsToBePrited of CheckEntry
        /// </summary>
        public string IsToBePrinted
        {
            get { return this.m_IsToBePrinted; }
            set { this.m_IsToBePrinted = value; }
        }

        /// <summary>
        /// Represents IsTaxIncluded of CheckEntry
        /// </summary>
        public string IsTaxIncluded
        {
            get { return this.m_IsTaxIncluded; }
            set { this.m_IsTaxIncluded = value; }
        }

        /// <summary>
        /// Represents SalesTaxCodeRef of CheckEntry
        /// </summary>
        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return this.m_SalesTaxCodeRef; }
            set { this.m_SalesTaxCodeRef = value; }
        }

        /// <summary>
        /// Represents ExchangeRate of CheckEntry
        /// </summary>
        public string ExchangeRate
        {
            get { return this.m_ExchangeRate; }
            set { this.m_ExchangeRate = value; }
        }

        /// <summary>
        /// Represents Phone of CheckEntry
        /// </summary>
        public string Phone
        {
            get { return this.m_Phone; }
            set { this.m_Phone = value; }
        }

        /// <summary>
        /// Represents Fax of CheckEntry
        /// </summary>
        public string Fax
        {
            get { return this.m_Fax; }
            set { this.m_Fax = value; }
        }

        /// <summary>
        /// Represents Email of CheckEntry
        /// </summary>
        public string Email
        {
            get { return this.m_Email; }
            set { this.m_Email = value; }
        }

        /// <summary>
        /// Represents ApplyCheckToTxnAdd of CheckEntry
        /// </summary>
        [XmlArray("ApplyCheckToTxnAddREM")]
        public Collection<ApplyCheckToTxnAdd> ApplyCheckToTxnAdd
        {
            // Serialized inside ApplyCheckToTxnAddREM, which is removed from the text; in the
            // modify methods the ApplyCheckToTxnAdd tags are renamed to ApplyCheckToTxnMod.
            get { return this.m_ApplyCheckToTxnAdd; }
            set { this.m_ApplyCheckToTxnAdd = value; }
        }

        /// <summary>
        /// Represents the Date of CheckEntry
        /// </summary>
        [XmlIgnore]
        public DateTime CheckDate
        {
            // Not part of the serialized text because of XmlIgnore; only code that reads the
            // object sees it.
            get { return this.m_CheckDate; }
            set { this.m_CheckDate = value; }
        }

        /// <summary>
        /// Represents ExpenseLineAdd of CheckEntry
        /// </summary>
        [XmlArray("ExpenseLineAddREM")]
        public Collection<ExpenseLineAdd> ExpenseLineAdd
        {
            // Items land inside ExpenseLineAddREM; the append method uses that wrapper's opening
            // tag as the place to insert existing expense line IDs.
            get { return this.m_ExpenseLineAdd; }
            set { this.m_ExpenseLineAdd = value; }
        }

        /// <summary>
        /// Represents ItemLineAdd of CheckEntry
        /// </summary>
        [XmlArray("ItemLineAddREM")]
        public Collection<ItemLineAdd> ItemLineAdd
        {
            // Items land inside ItemLineAddREM; in the modify methods each ItemLineAdd becomes
            // ItemLineMod.
            get { return this.m_ItemLineAdd; }
            set { this.m_ItemLineAdd = value; }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Sends this check as a new transaction and returns true unless serialization fails, no
        /// response comes back, or the response text contains an Error severity. statusMessage is
        /// only ever appended to, and requestText receives the request as sent. rowcount appears
        /// only in the requestID, and AppName is used when a new session is opened.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string path = Application.StartupPath;
            char dir = Path.DirectorySeparatorChar;
            string strC = dir.ToString();
            // The temporary file name comes from the current tick count, for example "<startup
            // folder>\<ticks>.xml", so that successive calls get distinct names.
            string exportCheckEntry = path + strC + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The x86 form must be checked first: replacing "Program Files" inside
                // "...\Program Files (x86)\App\<ticks>.xml" would give "...\ProgramData
                // (x86)\App\...", while this branch gives "...\ProgramData\App\...".
                if (exportCheckEntry.Contains("Program Files (x86)"))
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }


            try
            {
                // The object is written to disk and read back only to obtain its XML text;
                // everything after this point edits that text rather than the object.
                ObjectXMLSerializer<CheckEntry>.Save(this, exportCheckEntry);
            }
            catch
            {
                // Any serialization failure is reported as invalid mapping, and the method returns
                // false before any request is built or sent.
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXmlDoc = new XmlDocument();
            outputXmlDoc.Load(exportCheckEntry);
            // InnerXml drops the CheckEntry root tag and keeps only its children, which become the
            // body of the CheckAdd element below.
            string innerXml = outputXmlDoc.DocumentElement.InnerXml;
            // The loaded document is replaced by a fresh one so the request can be built from
            // scratch with its own declaration and processing instruction.
            outputXmlDoc = new XmlDocument();

            try
            {
                // A failed delete is ignored; the text has already been read, so only a stray
                // temporary file is left behind.
                System.IO.File.Delete(exportCheckEntry);
            }
            catch (Exception)
            {
            }



            outputXmlDoc.AppendChild(outputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml version string comes from CommonUtilities.SuportedVersion, so every
            // request built in this class uses the same version.
            outputXmlDoc.AppendChild(outputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXmlDoc.CreateElement("QBXML");
            outputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes the processor stop at the first failing request in the message
            // set.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The element names below stay customerAddRq and customerAdd even though they hold
            // CheckAddRq and CheckAdd; later DOM edits remove children from customerAdd directly.
            XmlElement customerAddRq = outputXmlDoc.CreateElement("CheckAddRq");
            qbXMLMsgsRq.AppendChild(customerAddRq);

            XmlElement customerAdd = outputXmlDoc.CreateElement("CheckAdd");
            customerAddRq.AppendChild(customerAdd);

            // Removing the wrapper tags leaves each ApplyCheckToTxnAdd element as a direct child
            // of CheckAdd. Open, close and self-closing forms are all covered, because an empty
            // collection can be written as a self-closing wrapper.
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM />", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            // Self-closing wrappers from empty line collections are removed in both the compact
            // and the spaced form.
            innerXml = innerXml.Replace("<ExpenseLineAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM/>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM />", string.Empty);

            innerXml = innerXml.Replace("<AddressREM>", string.Empty);
            innerXml = innerXml.Replace("</AddressREM>", string.Empty);
            innerXml = innerXml.Replace("<AddressREM />", string.Empty);
            // Self-closing line elements are line objects with no serialized content, and dropping
            // them keeps empty lines out of the request.
            innerXml = innerXml.Replace("<ItemLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<ExpenseLineAdd />", string.Empty);

            // For the US country version, the IsTaxIncluded element is removed together with its
            // value text.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                innerXml = Regex.Replace(innerXml, "<IsTaxIncluded>.*?</IsTaxIncluded>", string.Empty, RegexOptions.Singleline);
                // The regex only matches a paired open and close tag, so any leftover closing tag
                // and both self-closing spellings are removed separately.
                innerXml = innerXml.Replace("</IsTaxIncluded>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded/>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded />", string.Empty);
            }
            // DataExt1 and DataExt2 tags both end up as plain DataExt, so a line can carry two
            // sibling DataExt elements. Empty DataExt elements are then dropped.
            innerXml = innerXml.Replace("<DataExt1>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt1>", "</DataExt>");

            innerXml = innerXml.Replace("<DataExt2>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt2>", "</DataExt>");
            innerXml = innerXml.Replace("<DataExt />", string.Empty);


            // Assigning InnerXml parses the edited text as an XML fragment, so the replacements
            // above must leave well-formed markup; a parse error here is not caught inside this
            // method.
            customerAdd.InnerXml = innerXml;
            string refnumber = string.Empty;

            // There is only one CheckAdd, so this loop runs at most once and removes the first
            // Phone child. Phone, CurrencyRef, Fax and Email are all taken out of the add request.
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd"))
            {
                if (Addnode.SelectSingleNode("Phone") != null)
                {
                    XmlNode billid = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/Phone");
                    if (billid != null)
                    {
                        customerAdd.RemoveChild(billid);
                    }
                }
            }

            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd"))
            {
                if (Addnode.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/CurrencyRef");
                    if (billidad != null)
                    {
                        customerAdd.RemoveChild(billidad);
                    }
                }
            }

            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd"))
            {
                if (Addnode.SelectSingleNode("Fax") != null)
                {
                    XmlNode billidad1 = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/Fax");
                    if (billidad1 != null)
                    {
                        customerAdd.RemoveChild(billidad1);
                    }
                }
            }
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd"))
            {
                if (Addnode.SelectSingleNode("Email") != null)
                {
                    XmlNode billidad2 = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/Email");
                    if (billidad2 != null)
                    {
                        customerAdd.RemoveChild(billidad2);
                    }
                }
            }
            // The RefNumber, if present, is read only to label the requestID below.
            foreach (XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();

                }

            }

            // When the statement feature is on, BillableStatus is removed from every line that has
            // no CustomerRef; lines with a CustomerRef keep it.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode itemNode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/ExpenseLineAdd"))
                {
                    if (itemNode.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = itemNode.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null)
                        {
                            itemNode.RemoveChild(BillableStatus);
                        }
                    }

                }

                foreach (XmlNode itemNodes in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckAddRq/CheckAdd/ItemLineAdd"))
                {
                    if (itemNodes.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatuss = itemNodes.SelectSingleNode("BillableStatus");
                        if (BillableStatuss != null)
                        {
                            itemNodes.RemoveChild(BillableStatuss);
                        }
                    }

                }
            }
            // With refnumber "1001" and rowcount 7 the attribute reads "RefNumber :1001 RowNumber
            // (By Refnumber) : 7"; without a RefNumber it reads "Row Number : 7". The response
            // echoes this value as the error location.
            if (refnumber != string.Empty)
            {
                customerAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            }
            else
            {
                customerAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // requestText receives the complete request exactly as it is sent.
            requestText = outputXmlDoc.OuterXml;
            string filename = string.Empty;
            string strResponse=string.Empty;
            try
            {                                 
                // The file name returned here is passed later to SaveResponseFile, so the request
                // and its response are stored as a pair.
                filename = CommonUtilities.GetInstance().SaveRequestFile(outputXmlDoc);

                // When the desktop option is selected, the current session is closed and a new one
                // is opened with AppName before sending, and the new ticket replaces
                // QBSessionTicket in the shared CommonUtilities instance.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXmlDoc.OuterXml);

                }
                else
                {
                    // Otherwise the stored ticketvalue is used as is, and no session is opened or
                    // closed here.
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXmlDoc.OuterXml);
                }



            }
            catch (Exception ex)
            {
                // Exceptions from saving or sending are logged and not rethrown; strResponse then
                // stays empty and the method reports failure below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs whether or not sending threw, but does something only when a response
                // string was received.
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);

                    foreach (XmlNode RetNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckAddRs"))
                    {
                        string strsavestatus = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute leaves strsavestatus empty, so
                            // that response element is treated as not failed.
                            strsavestatus = RetNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strsavestatus == "Error")
                        {
                            string ErrorLocaton = string.Empty;
                            try
                            {
                                ErrorLocaton = RetNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // Splitting on '.' rebuilds the message one sentence per line. "Bad
                            // reference. Check list." gives "Bad reference", " Check list" and "",
                            // which are appended as "Bad reference.\n Check list.\n"; empty pieces
                            // add nothing.
                            string[] strstatus = RetNode.Attributes["statusMessage"].Value.ToString().Split('.');

                            foreach (string strsta in strstatus)
                            {

                                if (strsta != "")
                                {
                                    statusMessage = statusMessage + strsta + ".\n";
                                }
                                if (strsta == "")
                                {
                                    statusMessage = statusMessage + strsta;
                                }
                            }
                            // ErrorLocaton holds the echoed requestID, so the user sees the
                            // RefNumber or row that failed.
                            statusMessage = statusMessage + "The Error location is " + ErrorLocaton;
                        }
                    }
                    // The TxnID of the created check is stored on the shared CommonUtilities
                    // instance; if several CheckRet elements came back, the last one wins.
                    foreach (XmlNode node in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckAddRs/CheckRet"))
                    {

                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(strResponse, filename);

                }
            }

            // An empty response means nothing came back, so a message from ValidMessageofCheck is
            // appended to describe the check's data.
            if (strResponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCheck(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (strResponse.Contains("statusSeverity=\"Error\""))
            {
                // Only the Error severity fails the call; a response with warnings is still
                // reported as success.
                return false;
            }
            else
            {
                return true;
            }



        }

        /// <summary>
        /// Looks up a check by reference number and returns the raw response text, or string.Empty
        /// on any exception, on an empty response, or when the text contains an Error or Warn
        /// severity.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument outputXmlDoc = new XmlDocument();
            outputXmlDoc.AppendChild(outputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXmlDoc.AppendChild(outputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXmlDoc.CreateElement("QBXML");
            outputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The query carries only the RefNumber filter and asks for TxnID alone through
            // IncludeRetElement, so a match returns just the transaction ID. No request file is
            // saved and no requestID is set.
            XmlElement customerAddRq = outputXmlDoc.CreateElement("CheckQueryRq");
            qbXMLMsgsRq.AppendChild(customerAddRq);

            XmlElement customerAdd = outputXmlDoc.CreateElement("RefNumber");
            customerAdd.InnerText = RefNo;

            customerAddRq.AppendChild(customerAdd);

            XmlElement customerQuary = outputXmlDoc.CreateElement("IncludeRetElement");
            customerQuary.InnerText = "TxnID";
            customerAddRq.AppendChild(customerQuary);

            string strResponse = string.Empty;
            try
            {
                // Uses the same session handling as the send methods; on the desktop option it
                // also replaces the shared QBSessionTicket.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXmlDoc.OuterXml);

                }
                else
                {
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXmlDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                // A failure is logged and reported as an empty string, the same as a query that
                // returned nothing.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
            if (strResponse == string.Empty)
            {
                return string.Empty;
            }
            else if (strResponse.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }
            else if (strResponse.Contains("statusSeverity=\"Warn\""))
            {
                return string.Empty;
            }
            else
            {
                // Callers get the whole response XML and must read any TxnID from it themselves.
                return strResponse;
            }
        }

        /// <summary>
        /// Sends this check as a change to an existing check: listID is written as TxnID and
        /// editSequence as EditSequence. The steps, return rules and statusMessage handling match
        /// ExportToQuickBooks, but the text is rewritten from add names to mod names and new lines
        /// get a TxnLineID of -1.
        /// </summary>
        public bool UpdateCheckInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string path = Application.StartupPath;
            char dir = Path.DirectorySeparatorChar;
            string strC = dir.ToString();
            // Builds the temporary file name and moves it under ProgramData exactly as
            // ExportToQuickBooks does.
            string exportCheckEntry = path + strC + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (exportCheckEntry.Contains("Program Files (x86)"))
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }



            try
            {
                // As in the export method, a serialization failure returns false before anything
                // is sent.
                ObjectXMLSerializer<CheckEntry>.Save(this, exportCheckEntry);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXmlDoc = new XmlDocument();
            outputXmlDoc.Load(exportCheckEntry);
            string innerXml = outputXmlDoc.DocumentElement.InnerXml;
            outputXmlDoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(exportCheckEntry);
            }
            catch (Exception)
            {
            }

            outputXmlDoc.AppendChild(outputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXmlDoc.AppendChild(outputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXmlDoc.CreateElement("QBXML");
            outputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The modify request uses CheckModRq and CheckMod, and every DOM path below is written
            // against those names.
            XmlElement customerAddRq = outputXmlDoc.CreateElement("CheckModRq");
            qbXMLMsgsRq.AppendChild(customerAddRq);

            XmlElement customerAdd = outputXmlDoc.CreateElement("CheckMod");
            customerAddRq.AppendChild(customerAdd);

            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM />", string.Empty);

            // ApplyCheckToTxnAdd tags are renamed to their Mod form after the wrapper tags have
            // been removed.
            innerXml = innerXml.Replace("</ApplyCheckToTxnAdd>", "</ApplyCheckToTxnMod>");
            innerXml = innerXml.Replace("<ApplyCheckToTxnAdd>", "<ApplyCheckToTxnMod>");
            innerXml = innerXml.Replace("<ApplyCheckToTxnAdd/>", "<ApplyCheckToTxnMod/>");
            // CheckPerItemREM wrappers, if they occur in the serialized text, are unwrapped the
            // same way as the other wrappers.
            innerXml = innerXml.Replace("<CheckPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</CheckPerItemREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);


            innerXml = innerXml.Replace("<ExpenseLineAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM/>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM />", string.Empty);

            innerXml = innerXml.Replace("<AddressREM>", string.Empty);
            innerXml = innerXml.Replace("</AddressREM>", string.Empty);
            innerXml = innerXml.Replace("<AddressREM />", string.Empty);

            // The renames below match only full opening and closing tags, so self-closing forms
            // such as "<ItemLineAdd />" are untouched and are removed further down.
            innerXml = innerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            innerXml = innerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            innerXml = innerXml.Replace("<CheckLineAdd>", "<CheckLineMod>");
            innerXml = innerXml.Replace("</CheckLineAdd>", "</CheckLineMod>");

            innerXml = innerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            innerXml = innerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");

            // ExpenseLineAdd must be renamed before the next two replacements, because the expense
            // insertion looks for the renamed "<ExpenseLineMod>" tag.
            innerXml = innerXml.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            innerXml = innerXml.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
            // Every ItemRef in the text gets a TxnLineID of -1 in front of it, which qbXML treats
            // as a line to be added rather than an existing line to change.
            innerXml = innerXml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            // Each expense line opens with a TxnLineID of -1 for the same reason, so every
            // serialized line is sent as a new line of the existing check.
            innerXml = innerXml.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");

            // Empty self-closing line elements survived the renames and are dropped here.
            innerXml = innerXml.Replace("<ItemLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<ExpenseLineAdd />", string.Empty);

            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                innerXml = Regex.Replace(innerXml, "<IsTaxIncluded>.*?</IsTaxIncluded>", string.Empty, RegexOptions.Singleline);
                innerXml = innerXml.Replace("</IsTaxIncluded>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded/>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded />", string.Empty);
            }
            innerXml = innerXml.Replace("<DataExt1>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt1>", "</DataExt>");

            innerXml = innerXml.Replace("<DataExt2>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt2>", "</DataExt>");
            innerXml = innerXml.Replace("<DataExt />", string.Empty);

            // As in the export method, the edited text is parsed into the CheckMod element here
            // and must be well-formed.
            customerAdd.InnerXml = innerXml;

            string refnumber = string.Empty;

            // Phone, CurrencyRef, Fax and Email are removed from the modify request as in the add
            // request.
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Phone") != null)
                {
                    XmlNode billid = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Phone");
                    customerAdd.RemoveChild(billid);
                }
            }

            // As in the add request, CurrencyRef is removed from the modify request.
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/CurrencyRef");
                    if (billidad != null)
                    {
                        customerAdd.RemoveChild(billidad);
                    }
                }
            }

            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Fax") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Fax");
                    customerAdd.RemoveChild(billidad);
                }
            }
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Email") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Email");
                    customerAdd.RemoveChild(billidad);
                }
            }
            // The RefNumber is read only to build the requestID; the update label reads "(By
            // CheckRefNumber)".
            foreach (XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            if (refnumber != string.Empty)
            {
                customerAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By CheckRefNumber) : " + rowcount.ToString());
            }
            else
            {
                customerAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }

            // BillableStatus is removed from ExpenseLineMod and ItemLineMod lines that have no
            // CustomerRef, matching the export method but on the renamed line elements.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode itemNode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/ExpenseLineMod"))
                {
                    if (itemNode.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = itemNode.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null)
                        {
                            itemNode.RemoveChild(BillableStatus);
                        }
                    }
                }

                foreach (XmlNode itemNodes in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/ItemLineMod"))
                {
                    if (itemNodes.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatuss = itemNodes.SelectSingleNode("BillableStatus");
                        if (BillableStatuss != null)
                        {
                            itemNodes.RemoveChild(BillableStatuss);
                        }
                    }
                }
            }
            // requestText is taken here, before TxnID and EditSequence are inserted, so the text
            // handed back to the caller does not contain them, while the saved and sent request
            // does.
            requestText = outputXmlDoc.OuterXml;
            // TxnID has to be the first child of CheckMod and EditSequence the second, so both are
            // placed ahead of the current first child; if CheckMod is empty, InsertBefore with a
            // null reference appends instead.
            XmlNode insert = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").FirstChild;
            XmlElement txnID = outputXmlDoc.CreateElement("TxnID");
            // InsertBefore returns the inserted element, so its text is set to listID in the same
            // statement.
            outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").InsertBefore(txnID, insert).InnerText = listID;

            XmlElement EditSequence = outputXmlDoc.CreateElement("EditSequence");
            // EditSequence goes directly after TxnID and carries the value the caller obtained for
            // the existing check.
            outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").InsertAfter(EditSequence, txnID).InnerText = editSequence;
            string filename = string.Empty;
            string strResponse = string.Empty;
            try
            {
                filename = CommonUtilities.GetInstance().SaveRequestFile(outputXmlDoc);
                // Sent the same way as in ExportToQuickBooks, including the session restart on the
                // desktop option.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXmlDoc.OuterXml);

                }
                else
                {
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXmlDoc.OuterXml);
                }



            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Parses CheckModRs elements, building the same sentence-per-line error text and
                // storing the returned TxnID as in the export method.
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);

                    foreach (XmlNode RetNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckModRs"))
                    {
                        string strsavestatus = string.Empty;
                        try
                        {
                            strsavestatus = RetNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strsavestatus == "Error")
                        {
                            string ErrorLocaton = string.Empty;
                            try
                            {
                                ErrorLocaton = RetNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] strstatus = RetNode.Attributes["statusMessage"].Value.ToString().Split('.');

                            foreach (string strsta in strstatus)
                            {

                                if (strsta != "")
                                {
                                    statusMessage = statusMessage + strsta + ".\n";
                                }
                                if (strsta == "")
                                {
                                    statusMessage = statusMessage + strsta;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + ErrorLocaton;
                        }
                    }
                    foreach (XmlNode node in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckModRs/CheckRet"))
                    {

                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(strResponse, filename);

                }
            }

            // Return rules match the export method: no response or an Error severity gives false,
            // and a warning still gives true.
            if (strResponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCheck(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (strResponse.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Modifies an existing check while keeping its current lines: txnLineIDList and
        /// expTxnLineIDList hold IDs of item and expense lines to retain. They are written as
        /// ID-only lines ahead of the new lines, and the new lines get TxnLineID -1. The remaining
        /// steps and return rules match UpdateCheckInQuickBooks.
        /// </summary>
        public bool AppendCheckInQuickBooks(ref string statusMessage, ref string requestText, int rowcount,
                                            string AppName, string listID, string editSequence, List<string> txnLineIDList,
                                            List<string> expTxnLineIDList)
        {
            string path = Application.StartupPath;
            char dir = Path.DirectorySeparatorChar;
            string strC = dir.ToString();
            // Builds the temporary file name and moves it under ProgramData exactly as the other
            // send methods do.
            string exportCheckEntry = path + strC + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (exportCheckEntry.Contains("Program Files (x86)"))
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    exportCheckEntry = exportCheckEntry.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }



            try
            {
                ObjectXMLSerializer<CheckEntry>.Save(this, exportCheckEntry);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument outputXmlDoc = new XmlDocument();
            outputXmlDoc.Load(exportCheckEntry);
            string innerXml = outputXmlDoc.DocumentElement.InnerXml;
            outputXmlDoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(exportCheckEntry);
            }
            catch (Exception)
            {
            }

            outputXmlDoc.AppendChild(outputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            outputXmlDoc.AppendChild(outputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = outputXmlDoc.CreateElement("QBXML");
            outputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = outputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement customerAddRq = outputXmlDoc.CreateElement("CheckModRq");
            qbXMLMsgsRq.AppendChild(customerAddRq);

            XmlElement customerAdd = outputXmlDoc.CreateElement("CheckMod");
            customerAddRq.AppendChild(customerAdd);
            // Only non-null IDs are counted; a count of zero in either list skips the matching
            // insertion block below.
            int txniteamCout;
            int expnCount = 0;
            txniteamCout = 0;
            expnCount = 0;
            foreach (string str in txnLineIDList)
            {
                if (str != null)
                {
                    txniteamCout++;
                }
            }
            foreach (string expstr in expTxnLineIDList)
            {
                if (expstr != null)
                {
                    expnCount++;
                }
            }
            // Item line IDs are spliced into the text by splitting at each closing ItemRef tag,
            // which gives one more piece than there are ItemRef elements.
            if (txniteamCout > 0)
            {
                string[] strinnerxml = innerXml.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
                string innerxml = "";
                string s = "";
                int j = 1;
                int z = 1;
                string iTxnlID = "";
                // Each ID becomes "<TxnLineID>id</TxnLineID></ItemLineMod><ItemLineMod>"; for IDs
                // "A" and "B" this gives
                // "<TxnLineID>A</TxnLineID></ItemLineMod><ItemLineMod><TxnLineID>B</TxnLineID></ItemLineMod><ItemLineMod>".
                for (int ii = 0; ii < txnLineIDList.Count; ii++)
                {
                    iTxnlID = iTxnlID + "<TxnLineID>" + txnLineIDList[ii] + "</TxnLineID></ItemLineMod><ItemLineMod>";
                }
                // z keeps the ID block to the first piece only; every other piece just gets
                // TxnLineID -1 before its ItemRef, and once txniteamCout reaches zero the else
                // branch does the same.
                for (int i = 0; i < strinnerxml.Length; i++)
                {
                    if (txniteamCout != 0)
                    {
                        if (z == 1)
                        {
                            // The first ItemLineAdd opening tag then wraps ID "A", and each
                            // closing and reopening tag in the block starts another line, so the
                            // new first line ends as
                            // "<ItemLineMod><TxnLineID>-1</TxnLineID><ItemRef>...". If the text
                            // has no ItemRef, nothing matches and no IDs are written.
                            s = strinnerxml[i].Replace("<ItemRef>", iTxnlID + "<TxnLineID>-1</TxnLineID><ItemRef>");
                            z++;
                        }
                        else
                        {
                            s = strinnerxml[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                        }
                    }
                    else
                    {
                        s = strinnerxml[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                    }
                    // The split removed every "</ItemRef>", so it is added back after each piece
                    // except the last; for three pieces the result is p0 + "</ItemRef>" + p1 +
                    // "</ItemRef>" + p2.
                    if (j == strinnerxml.Length)
                    {
                        innerxml += s;
                    }
                    else
                    {
                        innerxml = innerxml + s + "</ItemRef>";
                    }
                    j++;
                    txniteamCout--;
                }

                // At this point the first line still opens with "<ItemLineAdd>" but closes its
                // ID-only parts with "</ItemLineMod>"; the ItemLineAdd rename further down is what
                // balances the tags, so it must keep running after this splice.
                innerXml = innerxml;


            }
            if (expnCount > 0)
            {
                string newString = "";
                // Each retained expense ID becomes a complete ExpenseLineMod element holding only
                // its TxnLineID.
                for (int i = 0; i < expTxnLineIDList.Count; i++)
                {
                    newString = newString + "<ExpenseLineMod><TxnLineID>" + expTxnLineIDList[i] + "</TxnLineID></ExpenseLineMod>";
                }
                // The existing expense line IDs are written straight after the opening
                // ExpenseLineAddREM tag, so they come ahead of the new expense lines. 19 is the
                // length of "<ExpenseLineAddREM>". An empty wrapper is first opened up so the tag
                // is always found.
                innerXml = innerXml.Replace("<ExpenseLineAddREM />", "<ExpenseLineAddREM></ExpenseLineAddREM>");
                innerXml = innerXml.Replace("<ExpenseLineAddREM/>", "<ExpenseLineAddREM></ExpenseLineAddREM>");
                int index = innerXml.IndexOf("<ExpenseLineAddREM>");
                innerXml = innerXml.Insert(index + 19, newString);
            }




            // From here the text goes through the same wrapper removal and add-to-mod renames as
            // UpdateCheckInQuickBooks, except that no TxnLineID is added by string replacement;
            // item lines already received theirs in the splice.
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ApplyCheckToTxnAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ApplyCheckToTxnAddREM />", string.Empty);

            innerXml = innerXml.Replace("</ApplyCheckToTxnAdd>", "</ApplyCheckToTxnMod>");
            innerXml = innerXml.Replace("<ApplyCheckToTxnAdd>", "<ApplyCheckToTxnMod>");
            innerXml = innerXml.Replace("<ApplyCheckToTxnAdd/>", "<ApplyCheckToTxnMod/>");
            innerXml = innerXml.Replace("<CheckPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</CheckPerItemREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ExpenseLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</ItemLineAddREM>", string.Empty);


            innerXml = innerXml.Replace("<ExpenseLineAddREM/>", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM/>", string.Empty);

            innerXml = innerXml.Replace("<ExpenseLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<ItemLineAddREM />", string.Empty);

            innerXml = innerXml.Replace("<AddressREM>", string.Empty);
            innerXml = innerXml.Replace("</AddressREM>", string.Empty);
            innerXml = innerXml.Replace("<AddressREM />", string.Empty);

            innerXml = innerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            innerXml = innerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            innerXml = innerXml.Replace("<CheckLineAdd>", "<CheckLineMod>");
            innerXml = innerXml.Replace("</CheckLineAdd>", "</CheckLineMod>");

            // This rename also turns the opening tag left in front of the spliced item IDs into
            // ItemLineMod, completing the retained lines.
            innerXml = innerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            innerXml = innerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");

            innerXml = innerXml.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            innerXml = innerXml.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");

            // Self-closing empty line elements are untouched by the renames and are dropped here.
            innerXml = innerXml.Replace("<ItemLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<ExpenseLineAdd />", string.Empty);

            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                innerXml = Regex.Replace(innerXml, "<IsTaxIncluded>.*?</IsTaxIncluded>", string.Empty, RegexOptions.Singleline);
                innerXml = innerXml.Replace("</IsTaxIncluded>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded/>", string.Empty);
                innerXml = innerXml.Replace("<IsTaxIncluded />", string.Empty);
            }
            innerXml = innerXml.Replace("<DataExt1>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt1>", "</DataExt>");

            innerXml = innerXml.Replace("<DataExt2>", "<DataExt>");
            innerXml = innerXml.Replace("</DataExt2>", "</DataExt>");
            innerXml = innerXml.Replace("<DataExt />", string.Empty);

            // The spliced and renamed text is parsed into CheckMod here and must be well-formed
            // for the call to succeed.
            customerAdd.InnerXml = innerXml;

            string refnumber = string.Empty;

            // Phone, CurrencyRef, Fax and Email are removed from the append request as in the
            // other two send methods.
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Phone") != null)
                {
                    XmlNode billid = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Phone");
                    customerAdd.RemoveChild(billid);
                }
            }

            // As in the add request, CurrencyRef is removed from the modify request.
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/CurrencyRef");
                    if (billidad != null)
                    {
                        customerAdd.RemoveChild(billidad);
                    }
                }
            }

            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Fax") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Fax");
                    customerAdd.RemoveChild(billidad);
                }
            }
            foreach (XmlNode Addnode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (Addnode.SelectSingleNode("Email") != null)
                {
                    XmlNode billidad = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/Email");
                    customerAdd.RemoveChild(billidad);
                }
            }
            foreach (XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            // requestID is built as in UpdateCheckInQuickBooks, labelled "(By CheckRefNumber)".
            if (refnumber != string.Empty)
            {
                customerAddRq.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By CheckRefNumber) : " + rowcount.ToString());
            }
            else
            {
                customerAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }

            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode itemNode in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/ExpenseLineMod"))
                {
                    if (itemNode.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = itemNode.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null)
                        {
                            itemNode.RemoveChild(BillableStatus);
                        }
                    }
                }

                foreach (XmlNode itemNodes in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/ItemLineMod"))
                {
                    if (itemNodes.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatuss = itemNodes.SelectSingleNode("BillableStatus");
                        if (BillableStatuss != null)
                        {
                            itemNodes.RemoveChild(BillableStatuss);
                        }
                    }
                }
            }
            // New expense lines are still without a TxnLineID, so each one gets -1 as its first
            // child; the retained lines inserted earlier already have their ID and are left alone.
            foreach (XmlNode ExpnodeLineMod in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod/ExpenseLineMod"))
            {
                if (ExpnodeLineMod.SelectSingleNode("TxnLineID") == null)
                {
                    XmlElement txnLineID = outputXmlDoc.CreateElement("TxnLineID");
                    ExpnodeLineMod.PrependChild(txnLineID).InnerText = "-1";
                }
            }
            // As in the update method, requestText is captured before TxnID and EditSequence are
            // placed at the front of CheckMod.
            requestText = outputXmlDoc.OuterXml;
            XmlNode insert = outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").FirstChild;
            XmlElement txnID = outputXmlDoc.CreateElement("TxnID");
            outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").InsertBefore(txnID, insert).InnerText = listID;

            XmlElement EditSequence = outputXmlDoc.CreateElement("EditSequence");
            outputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CheckModRq/CheckMod").InsertAfter(EditSequence, txnID).InnerText = editSequence;
            string filename = string.Empty;
            string strResponse = string.Empty;
            try
            {
                // Saving and sending follow the same path as the other send methods, including the
                // session restart on the desktop option.
                filename = CommonUtilities.GetInstance().SaveRequestFile(outputXmlDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, outputXmlDoc.OuterXml);

                }
                else
                {
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, outputXmlDoc.OuterXml);
                }



            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Response handling matches UpdateCheckInQuickBooks: CheckModRs errors are
                // appended to statusMessage and the returned TxnID is stored on CommonUtilities.
                if (strResponse != string.Empty)
                {
                    XmlDocument responseXmlDoc = new XmlDocument();
                    responseXmlDoc.LoadXml(strResponse);

                    foreach (XmlNode RetNode in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckModRs"))
                    {
                        string strsavestatus = string.Empty;
                        try
                        {
                            strsavestatus = RetNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (strsavestatus == "Error")
                        {
                            string ErrorLocaton = string.Empty;
                            try
                            {
                                ErrorLocaton = RetNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] strstatus = RetNode.Attributes["statusMessage"].Value.ToString().Split('.');

                            foreach (string strsta in strstatus)
                            {

                                if (strsta != "")
                                {
                                    statusMessage = statusMessage + strsta + ".\n";
                                }
                                if (strsta == "")
                                {
                                    statusMessage = statusMessage + strsta;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + ErrorLocaton;
                        }
                    }
                    foreach (XmlNode node in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CheckModRs/CheckRet"))
                    {

                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(strResponse, filename);

                }
            }

            // Returns false when no response arrived or the response contains an Error severity,
            // and true otherwise.
            if (strResponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCheck(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (strResponse.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        #endregion
    }

}
