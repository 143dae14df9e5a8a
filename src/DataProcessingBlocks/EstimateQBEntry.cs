/*
 * Holds one estimate's header fields, address lists and line lists, and turns them into qbXML
 * requests sent through the shared CommonUtilities instance. ExportToQuickBooks sends an
 * EstimateAddRq. CheckAndGetRefNoExistsInQuickBooks queries by reference number and returns the
 * TxnID and EditSequence pair. UpdateEstimateInQuickBooks and AppendEstimateInQuickBooks take such
 * a pair and send an EstimateModRq. Each sending method serializes the object to a temporary file,
 * keeps only the inner XML, deletes the file and strips the "REM" wrapper tags by text
 * replacement. It then removes CurrencyRef, Phone, Fax, Email and InventorySiteLocationRef, sends
 * the request, appends any error text to statusMessage and stores the returned TxnID on the shared
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The serialized root is EstimateQBEntry with no namespace, but the sending methods keep only
    /// the root's inner XML, so this name never reaches QuickBooks.
    /// </summary>
    [XmlRoot("EstimateQBEntry", Namespace = "", IsNullable = false)]
    public class EstimateQBEntry
    {
        /// <summary>
        /// Reference fields stay null until assigned, and XmlSerializer writes no element for a
        /// null reference member, so unset refs are simply absent from the request.
        /// </summary>
        private QuickBookEntities.CustomerRef m_CustomerRef;
        private QuickBookEntities.ClassRef m_ClassRef;
        private QuickBookEntities.TemplateRef m_TemplateRef;
        /// <summary>
        /// Kept as raw text; the TxnDate getter decides whether it is written at all.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private string m_IsActive;
        private string m_PONumber;
        private QuickBookEntities.TermsRef m_TermsRef;
        private string m_DueDate;
        private QuickBookEntities.SalesRepRef m_SalesRepRef;
        private string m_FOB;
        private QuickBookEntities.ItemSalesTaxRef m_ItemSalesTaxRef;
        private string m_Memo;
        private QuickBookEntities.CustomerMsgRef m_CustomerMsgRef;
        private string m_IsToBeEmailed;
        private string m_IsTaxIncluded;
        private QuickBookEntities.CustomerSalesTaxCodeRef m_CustomerSalesTaxCodeRef;
        private string m_Other;
        private string m_ExchangeRate;
        /// <summary>
        /// Backs the EstimateDate property, which is excluded from serialization, so this value
        /// never appears in the request XML.
        /// </summary>
        private DateTime m_EstimateDate;
        private string m_Phone;
        private string m_Fax;
        private string m_Email;
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        /// <summary>
        /// Collections start empty so their getters do not return null unless a caller assigns null
        /// through the setter. An empty collection serializes as a self-closing wrapper such as
        /// &lt;BillAddressREM /&gt;, which the sending methods delete as text.
        /// </summary>
        private Collection<QuickBookEntities.BillAddress> m_BillAddress = new Collection<QuickBookEntities.BillAddress>();
        private Collection<QuickBookEntities.ShipAddress> m_ShipAddress = new Collection<QuickBookEntities.ShipAddress>();
        private Collection<EstimateLineAdd> m_EstimateLineAdd = new Collection<EstimateLineAdd>();
        private Collection<EstimateLineGroupAdd> m_EstimateLineGroupAdd = new Collection<EstimateLineGroupAdd>();
        private Collection<DataExt> m_DataExt = new Collection<DataExt>();
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to handle this type, and
        /// ObjectXMLSerializer relies on serializing it.
        /// </summary>
        public EstimateQBEntry()
        {
        }
        public QuickBookEntities.CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }
        /// <summary>
        /// Serialized like the other refs, but every sending method removes the first CurrencyRef
        /// child from the request element before the request goes out.
        /// </summary>
        public QuickBookEntities.CurrencyRef CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }
        public QuickBookEntities.ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }
        public QuickBookEntities.TemplateRef TemplateRef
        {
            get { return m_TemplateRef; }
            set { m_TemplateRef = value; }
        }
        /// <summary>
        /// Serialized as plain text rather than an xs:date, so the stored string is written exactly
        /// as given.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                // Returns null, and so suppresses the element, when the text fails to parse with
                // the current culture or parses to DateTime.MinValue. A null field converts to
                // MinValue and gives null, and "abc" throws and gives null. Any parseable text is
                // returned unchanged, not reformatted.
                try
                {
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;
                    return Convert.ToString(m_TxnDate);
                }
                catch { return null; }
            }
            set { m_TxnDate = value; }
        }
        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }
        /// <summary>
        /// The items are wrapped in a BillAddressREM element. The sending methods strip that
        /// wrapper's tags, so the BillAddress elements end up directly under EstimateAdd or
        /// EstimateMod.
        /// </summary>
        [XmlArray("BillAddressREM")]
        public Collection<QuickBookEntities.BillAddress> BillAddress
        {
            get { return m_BillAddress; }
            set { m_BillAddress = value; }
        }
        /// <summary>
        /// Same wrapper scheme as BillAddress: ShipAddressREM tags are removed as text before
        /// sending.
        /// </summary>
        [XmlArray("ShipAddressREM")]
        public Collection<QuickBookEntities.ShipAddress> ShipAddress
        {
            get { return m_ShipAddress; }
            set { m_ShipAddress = value; }
        }
        [XmlElement(DataType = "string")]
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public string PONumber
        {
            get { return m_PONumber; }
            set { m_PONumber = value; }
        }
        public QuickBookEntities.TermsRef TermsRef
        {
            get { return m_TermsRef; }
            set { m_TermsRef = value; }
        }
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            // Same rule as TxnDate: unparseable, null or minimum dates give null, so no DueDate
            // element is written. Otherwise the original string is passed through.
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_DueDate) <= DateTime.MinValue)
                        return null;
                    return Convert.ToString(m_DueDate);
                }
                catch { return null; }
            }
            set { m_DueDate = value; }
        }
        public QuickBookEntities.SalesRepRef SalesRepRef
        {
            get { return m_SalesRepRef; }
            set { m_SalesRepRef = value; }
        }
        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }
        public QuickBookEntities.ItemSalesTaxRef ItemSalesTaxRef
        {
            get { return m_ItemSalesTaxRef; }
            set { m_ItemSalesTaxRef = value; }
        }
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }
        public QuickBookEntities.CustomerMsgRef CustomerMsgRef
        {
            get { return m_CustomerMsgRef; }
            set { m_CustomerMsgRef = value; }
        }
        /// <summary>
        /// Kept as a string and serialized verbatim; no boolean conversion happens here, so the
        /// caller must supply text QuickBooks accepts.
        /// </summary>
        public string IsToBeEmailed
        {
            get { return m_IsToBeEmailed; }
            set { m_IsToBeEmailed = value; }
        }
        public string IsTaxIncluded
        {
            get { return m_IsTaxIncluded; }
            set { m_IsTaxIncluded = value; }
        }
        public QuickBookEntities.CustomerSalesTaxCodeRef CustomerSalesTaxCodeRef
        {
            get { return m_CustomerSalesTaxCodeRef; }
            set { m_CustomerSalesTaxCodeRef = value; }
        }
        public string Other
        {
            get { return m_Other; }
            set { m_Other = value; }
        }
        /// <summary>
        /// Sent as whatever text was assigned; no numeric parsing or formatting is applied.
        /// </summary>
        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }
        /// <summary>
        /// Phone, Fax and Email are serialized but then removed from the request element by each
        /// sending method, so they never reach QuickBooks.
        /// </summary>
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
        /// Excluded from the XML. The getter parses m_TxnDate but returns the stored m_EstimateDate
        /// in both the success and the failure branch, so the two values stay independent.
        /// </summary>
        [XmlIgnore]
        public DateTime EstimateDate
        {
            get
            {
                try
                {
                    Convert.ToDateTime(m_TxnDate);
                    return m_EstimateDate;
                }
                catch
                {
                    return m_EstimateDate;
                }
            }
            set { m_EstimateDate = value; }
        }
        /// <summary>
        /// Each line item becomes an EstimateLineAdd element inside an EstimateLineAddREM wrapper.
        /// Add sends them as they are; the Mod methods rename them to EstimateLineMod by text
        /// replacement.
        /// </summary>
        [XmlArray("EstimateLineAddREM")]
        public Collection<EstimateLineAdd> EstimateLineAdd
        {
            get { return m_EstimateLineAdd; }
            set { m_EstimateLineAdd = value; }
        }
        /// <summary>
        /// Group lines follow the same wrapper-and-rename scheme, becoming EstimateLineGroupMod in
        /// the Mod requests.
        /// </summary>
        [XmlArray("EstimateLineGroupAddREM")]
        public Collection<EstimateLineGroupAdd> EstimateLineGroupAdd
        {
            get { return m_EstimateLineGroupAdd; }
            set { m_EstimateLineGroupAdd = value; }
        }
        /// <summary>
        /// Returns true only when a non-empty response contains no statusSeverity="Error". On
        /// serialization failure, on an empty response, or on an error response it returns false
        /// with text appended to statusMessage. requestText receives the outgoing XML, and rowcount
        /// only labels the requestID.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temporary file is named after the current tick count and placed in the
            // application's startup folder, for example "<startup>\<ticks>.xml".
            string qbsavepath = System.Windows.Forms.Application.StartupPath;
            string qbfilename = string.Empty;
            string sDirectorySeprator = System.IO.Path.DirectorySeparatorChar.ToString();
            qbfilename = qbsavepath + sDirectorySeprator + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The "(x86)" form is tested first because replacing plain "Program Files" inside
                // "Program Files (x86)" would give "ProgramData (x86)". For example, "C:\Program
                // Files (x86)\Tool\" becomes "C:\ProgramData\Tool\". Paths outside either folder
                // are left as they are.
                if (qbfilename.Contains("Program Files (x86)"))
                    qbfilename = qbfilename.Replace("Program Files (x86)", "ProgramData");
                else
                    qbfilename = qbfilename.Replace("Program Files", "ProgramData");
            }
            catch { }

            try
            {
                // Any serialization exception is treated as bad mapped data. The method returns
                // false before any session is touched or any request is sent.
                DataProcessingBlocks.ObjectXMLSerializer<EstimateQBEntry>.Save(this, qbfilename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // The file is read back only to take the root's inner XML. The variable is then reused
            // for a new, empty document that becomes the request.
            System.Xml.XmlDocument xmldollarbillDoc = new System.Xml.XmlDocument();
            xmldollarbillDoc.Load(qbfilename);
            string innerXml = xmldollarbillDoc.DocumentElement.InnerXml;
            xmldollarbillDoc = new System.Xml.XmlDocument();

            try
            {
                // A failed delete is ignored, so a leftover temporary file does not stop the
                // export.
                System.IO.File.Delete(qbfilename);
            }
            catch (Exception)
            {
            }


            // Every request carries the ISO-8859-1 declaration and a qbxml processing instruction
            // whose version comes from the shared instance's SuportedVersion.
            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            System.Xml.XmlElement qbXML = xmldollarbillDoc.CreateElement("QBXML");
            xmldollarbillDoc.AppendChild(qbXML);

            System.Xml.XmlElement qbXMLMsgsRq = xmldollarbillDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError tells QuickBooks to stop processing the message set at the first failing
            // request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement estimateAddRq = xmldollarbillDoc.CreateElement("EstimateAddRq");
            qbXMLMsgsRq.AppendChild(estimateAddRq);

            // Despite the variable name, this is the EstimateAdd request element that receives the
            // serialized fields.
            System.Xml.XmlElement estimateaddRs = xmldollarbillDoc.CreateElement("EstimateAdd");
            estimateAddRq.AppendChild(estimateaddRs);
            // Exact-text replacements remove wrapper tags: self-closing forms for empty lists,
            // then opening and closing tags. For example,
            // "<BillAddressREM><BillAddress>…</BillAddress></BillAddressREM>" becomes
            // "<BillAddress>…</BillAddress>". A tag written with attributes or different spacing
            // would not match. An empty line item "<EstimateLineAdd />" is dropped entirely.
            innerXml = innerXml.Replace("<EstimateLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("<DataExtREM />", string.Empty);
            innerXml = innerXml.Replace("<DataExtREM>", string.Empty);
            innerXml = innerXml.Replace("</DataExtREM>", string.Empty);
            innerXml = innerXml.Replace("<DataExt />", string.Empty);
            // Assigning InnerXml parses the edited text; malformed text throws here, outside any
            // try block, and the exception reaches the caller.
            estimateaddRs.InnerXml = innerXml;

            // The XPath matches the single EstimateAdd element, so each of these loops runs at
            // most once and removes only the first direct child with the given name.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    System.Xml.XmlNode removeCurrencyRef = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd/CurrencyRef");
                    estimateaddRs.RemoveChild(removeCurrencyRef);
                }
            }
            string REFnumber = string.Empty;
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    System.Xml.XmlNode removePhone = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd/Phone");
                    estimateaddRs.RemoveChild(removePhone);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    System.Xml.XmlNode removeFax = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd/Fax");
                    estimateaddRs.RemoveChild(removeFax);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    System.Xml.XmlNode removeEmail = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd/Email");
                    estimateaddRs.RemoveChild(removeEmail);
                }
            }

            // This element is detached through its parent and then emptied; only a direct child of
            // EstimateAdd is matched.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    System.Xml.XmlNode removeinv = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd/InventorySiteLocationRef");
                    removeinv.ParentNode.RemoveChild(removeinv); //To Remove the Child Node
                    removeinv.RemoveAll();
                }
            }
            // RefNumber is read back from the built request so the requestID can name it; if more
            // than one were present, the last read would win.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateAddRq/EstimateAdd"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    REFnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            // For RefNumber "E-100" and rowcount 7, the attribute reads "RefNumber :E-100
            // RowNumber (By Refnumber) : 7". The response echoes it, and it becomes the error
            // location text below.
            if (REFnumber != string.Empty)
                estimateAddRq.SetAttribute("requestID", "RefNumber :" + REFnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            else
                estimateAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // Captured before sending, so the caller gets the request even when the send fails.
            requestText = xmldollarbillDoc.OuterXml;
            string requestFilePath = string.Empty;
            string resp = string.Empty;
            try
            {
                // SaveRequestFile runs inside the try, so if it throws, no request is sent and
                // resp stays empty. Its returned path is later paired with the response file.
                requestFilePath = CommonUtilities.GetInstance().SaveRequestFile(xmldollarbillDoc);
                // In the desktop mode flagged by rdbdesktopbutton, every call ends the current
                // session and begins a new one under AppName with qbFileOpenDoNotCare before
                // sending. Otherwise the existing ticketvalue is used without touching the
                // session.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldollarbillDoc.OuterXml);

                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldollarbillDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                // Exceptions are only logged. resp stays empty, which the empty-response branch
                // below turns into a false result.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                // The finally block runs after an exception too, but it only parses a non-empty
                // response. A response that fails to load throws out of the finally.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument xmldollarbillresp = new System.Xml.XmlDocument();
                    xmldollarbillresp.LoadXml(resp);
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateAddRs"))
                    {
                        string Status = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute throws inside the try, leaving
                            // Status empty so the entry is not treated as an error.
                            Status = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (Status == "Error")
                        {
                            string rdlocation = string.Empty;
                            try
                            {
                                rdlocation = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string s in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (s != "")
                                    statusMessage = statusMessage + s + ".\n";
                                if (s == "")
                                    statusMessage = statusMessage + s;
                            }
                            // The location is the echoed requestID, and it is appended with no
                            // trailing newline.
                            statusMessage = statusMessage + "The Error location is " + rdlocation;
                        }
                    }
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateAddRs/EstimateRet"))
                    {
                        // The returned TxnID is stored on the shared instance; with several
                        // EstimateRet entries, the last one overwrites the others.
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    // The response is saved against the request file path; if saving the request
                    // failed, that path is still empty.
                    CommonUtilities.GetInstance().SaveResponseFile(resp, requestFilePath);
                }
            }
            //To check connection with QB
            if (resp == string.Empty)
            {
                // An empty response means the send threw or QuickBooks returned nothing.
                // ValidMessageofEstimate supplies the explanation, padded with newline-space
                // pairs.
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofEstimate(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // A plain text search over the whole response: any Error severity fails the call,
            // while Warn or Info responses count as success.
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }
        /// <summary>
        /// Queries estimates by reference number. It returns a Hashtable with a single entry,
        /// TxnID → EditSequence, when both are found. It returns an empty table on an exception,
        /// an empty response, an Error or Warn severity, or when either value is missing.
        /// </summary>
        public System.Collections.Hashtable CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            System.Collections.Hashtable Identifires = new System.Collections.Hashtable();
            System.Xml.XmlDocument xmldollarbillDocCheck = new System.Xml.XmlDocument();

            // The query uses the same declaration, version instruction and stopOnError envelope as
            // the other requests, but it is built directly, not from the serialized object.
            xmldollarbillDocCheck.AppendChild(xmldollarbillDocCheck.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldollarbillDocCheck.AppendChild(xmldollarbillDocCheck.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            System.Xml.XmlElement qbXMLCheck = xmldollarbillDocCheck.CreateElement("QBXML");
            xmldollarbillDocCheck.AppendChild(qbXMLCheck);

            System.Xml.XmlElement qbXMLMsgsRqCheck = xmldollarbillDocCheck.CreateElement("QBXMLMsgsRq");
            qbXMLCheck.AppendChild(qbXMLMsgsRqCheck);
            qbXMLMsgsRqCheck.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement estimateQueryRqCheck = xmldollarbillDocCheck.CreateElement("EstimateQueryRq");
            qbXMLMsgsRqCheck.AppendChild(estimateQueryRqCheck);

            System.Xml.XmlElement refNumberCheck = xmldollarbillDocCheck.CreateElement("RefNumber");
            // The query asks only for RefNumber matches and limits the returned elements to TxnID
            // and EditSequence.
            refNumberCheck.InnerText = RefNo;
            estimateQueryRqCheck.AppendChild(refNumberCheck);

            System.Xml.XmlElement optionsCheck = xmldollarbillDocCheck.CreateElement("IncludeRetElement");
            optionsCheck.InnerText = "TxnID";
            estimateQueryRqCheck.AppendChild(optionsCheck);
            // AppendChild returns the appended node, so the second IncludeRetElement gets its text
            // in the same statement.
            estimateQueryRqCheck.AppendChild(xmldollarbillDocCheck.CreateElement("IncludeRetElement")).InnerText = "EditSequence";

            string resp = string.Empty;
            try
            {
                // Session handling matches the sending methods: in desktop mode the session is
                // restarted before every query.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldollarbillDocCheck.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldollarbillDocCheck.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // Failure here only logs and returns the empty table; unlike the sending methods,
                // the query writes no request or response file.
                return Identifires;
            }
            //To check connection with QB
            if (resp == string.Empty)
            {
                return Identifires;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
                return Identifires;
            // Any Warn severity also yields an empty table, whatever the reason for the warning.
            if (resp.Contains("statusSeverity=\"Warn\""))
                return Identifires;
            // ListID holds the estimate's TxnID even though it is named for a list object.
            string ListID = string.Empty;
            string EditSequence = string.Empty;

            System.Xml.XmlDocument xmldollarbillrespCheck = new System.Xml.XmlDocument();
            xmldollarbillrespCheck.LoadXml(resp);
            //Parse and verify whether the estimate is in QuickBooks
            foreach (System.Xml.XmlNode node in xmldollarbillrespCheck.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateQueryRs/EstimateRet"))
            {
                if (node.SelectSingleNode("TxnID") != null)
                {
                    ListID = node.SelectSingleNode("TxnID").InnerText.ToString();
                }

                if (node.SelectSingleNode("EditSequence") != null)
                {
                    EditSequence = node.SelectSingleNode("EditSequence").InnerText.ToString();
                }
            }
            if (ListID != string.Empty && EditSequence != string.Empty)
            {
                // The key is the TxnID and the value is the EditSequence. The Mod methods insert
                // exactly this pair as their listID and editSequence arguments.
                Identifires.Add(ListID, EditSequence);
            }

            return Identifires;
        }

        /// <summary>
        /// Sends the serialized estimate as an EstimateModRq for the transaction identified by
        /// listID and editSequence. Every serialized line is marked with TxnLineID -1, so each is
        /// sent as a new line. Success, failure and messages follow the same rules as
        /// ExportToQuickBooks.
        /// </summary>
        public bool UpdateEstimateInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string qbsavepath = System.Windows.Forms.Application.StartupPath;
            string qbfilename = string.Empty;
            string sDirectorySeprator = System.IO.Path.DirectorySeparatorChar.ToString();
            // Same temporary-file naming and Program Files to ProgramData redirection as the
            // export path.
            qbfilename = qbsavepath + sDirectorySeprator + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (qbfilename.Contains("Program Files (x86)"))
                    qbfilename = qbfilename.Replace("Program Files (x86)", "ProgramData");
                else
                    qbfilename = qbfilename.Replace("Program Files", "ProgramData");
            }
            catch { }
            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<EstimateQBEntry>.Save(this, qbfilename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;

            }
            System.Xml.XmlDocument xmldollarbillDoc = new System.Xml.XmlDocument();
            xmldollarbillDoc.Load(qbfilename);
            string innerXml = xmldollarbillDoc.DocumentElement.InnerXml;
            xmldollarbillDoc = new System.Xml.XmlDocument();
            // Unlike the export path, a failed delete here is not caught and propagates to the
            // caller.
            System.IO.File.Delete(qbfilename);


            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            System.Xml.XmlElement qbXML = xmldollarbillDoc.CreateElement("QBXML");
            xmldollarbillDoc.AppendChild(qbXML);

            System.Xml.XmlElement qbXMLMsgsRq = xmldollarbillDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            System.Xml.XmlElement estimateAddRq = xmldollarbillDoc.CreateElement("EstimateModRq");
            qbXMLMsgsRq.AppendChild(estimateAddRq);

            System.Xml.XmlElement estimateaddRs = xmldollarbillDoc.CreateElement("EstimateMod");
            estimateAddRq.AppendChild(estimateaddRs);
            // Besides the Add wrappers, this path also strips EstimatePerItemREM tags.
            innerXml = innerXml.Replace("<EstimatePerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimatePerItemREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</ShipAddressREM>", string.Empty);
            // Element names are switched from the Add to the Mod vocabulary by text replacement,
            // so only exact tag text without attributes is renamed.
            innerXml = innerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            innerXml = innerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            innerXml = innerXml.Replace("<EstimateLineAdd>", "<EstimateLineMod>");
            innerXml = innerXml.Replace("</EstimateLineAdd>", "</EstimateLineMod>");

            innerXml = innerXml.Replace("<EstimateLineGroupAdd>", "<EstimateLineGroupMod>");
            innerXml = innerXml.Replace("</EstimateLineGroupAdd>", "</EstimateLineGroupMod>");

            innerXml = innerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            innerXml = innerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");

            // Every ItemRef and ItemGroupRef gains a preceding TxnLineID of -1.
            // "<EstimateLineMod><ItemRef>…" becomes
            // "<EstimateLineMod><TxnLineID>-1</TxnLineID><ItemRef>…", which qbXML reads as a new
            // line, not a change to an existing one.
            innerXml = innerXml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            innerXml = innerXml.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");


            // Unlike the export path, the DataExt cleanup comes after the renames here; none of
            // these tags overlap, so the order does not change the result.
            innerXml = innerXml.Replace("<DataExtREM />", string.Empty);
            innerXml = innerXml.Replace("<DataExtREM>", string.Empty);
            innerXml = innerXml.Replace("</DataExtREM>", string.Empty);
            innerXml = innerXml.Replace("<DataExt />", string.Empty);

            estimateaddRs.InnerXml = innerXml;

            // The same single-element removals as the add request, here applied to EstimateMod.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    System.Xml.XmlNode removeCurrencyRef = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/CurrencyRef");
                    estimateaddRs.RemoveChild(removeCurrencyRef);
                }
            }
            string REFnumber = string.Empty;
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    System.Xml.XmlNode removePhone = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Phone");
                    estimateaddRs.RemoveChild(removePhone);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    System.Xml.XmlNode removeFax = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Fax");
                    estimateaddRs.RemoveChild(removeFax);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    System.Xml.XmlNode removeEmail = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Email");
                    estimateaddRs.RemoveChild(removeEmail);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    System.Xml.XmlNode removeinv = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/InventorySiteLocationRef");
                    removeinv.ParentNode.RemoveChild(removeinv); //To Remove the Child Node
                    removeinv.RemoveAll();
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    REFnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (REFnumber != string.Empty)
                estimateAddRq.SetAttribute("requestID", "RefNumber :" + REFnumber + " RowNumber (By EstimateRefNumber) : " + rowcount.ToString());
            else
                estimateAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // Captured before TxnID and EditSequence are inserted, so the text returned to the
            // caller lacks those two elements while the sent request has them.
            requestText = xmldollarbillDoc.OuterXml;

            // TxnID goes before the current first child and EditSequence right after TxnID, so the
            // pair leads EstimateMod. If EstimateMod were empty, FirstChild is null and
            // InsertBefore simply appends.
            System.Xml.XmlNode estimateMod = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").FirstChild;

            System.Xml.XmlElement TxnID = xmldollarbillDoc.CreateElement("TxnID");
            // InsertBefore returns the inserted node, which lets InnerText be set on TxnID in the
            // same statement.
            xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertBefore(TxnID, estimateMod).InnerText = listID;

            System.Xml.XmlElement EditSequence = xmldollarbillDoc.CreateElement("EditSequence");
            xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertAfter(EditSequence, TxnID).InnerText = editSequence;

            string requestFilePath = string.Empty;
            string resp = string.Empty;
            try
            {
                // Saving the request, the session restart in desktop mode and the logging on
                // exceptions are the same as in the export path.
                requestFilePath = CommonUtilities.GetInstance().SaveRequestFile(xmldollarbillDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldollarbillDoc.OuterXml);

                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldollarbillDoc.OuterXml);
                }

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                // The same response handling as export, but it reads EstimateModRs entries.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument xmldollarbillresp = new System.Xml.XmlDocument();
                    xmldollarbillresp.LoadXml(resp);
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateModRs"))
                    {
                        string Status = string.Empty;
                        try
                        {
                            Status = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (Status == "Error")
                        {
                            string rdlocation = string.Empty;
                            try
                            {
                                rdlocation = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string s in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (s != "")
                                    statusMessage = statusMessage + s + ".\n";
                                if (s == "")
                                    statusMessage = statusMessage + s;
                            }
                            statusMessage = statusMessage + "The Error location is " + rdlocation;
                        }
                    }
                    // A successful modification reports the estimate's TxnID, which again
                    // overwrites the shared TxnId.
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateModRs/EstimateRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, requestFilePath);

                }
            }
            //To check connection with QB
            if (resp == string.Empty)
            {
                // An empty response produces the same validation message as the add path and
                // returns false.
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofEstimate(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }
        /// <summary>
        /// Builds an EstimateModRq that keeps the existing lines named in txnLineIDList and adds
        /// every serialized line as new. Entries prefixed "GroupTxnLineID_" are group lines; the
        /// others are item lines. Each kept line is sent as a bare Mod element holding only its
        /// TxnLineID, then header fields and new lines are added around these placeholders, and
        /// TxnID and EditSequence are put at the front.
        /// </summary>
        public bool AppendEstimateInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
        {
            string qbsavepath = System.Windows.Forms.Application.StartupPath;
            string qbfilename = string.Empty;
            string sDirectorySeprator = System.IO.Path.DirectorySeparatorChar.ToString();
            qbfilename = qbsavepath + sDirectorySeprator + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (qbfilename.Contains("Program Files (x86)"))
                    qbfilename = qbfilename.Replace("Program Files (x86)", "ProgramData");
                else
                    qbfilename = qbfilename.Replace("Program Files", "ProgramData");
            }
            catch { }
            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<EstimateQBEntry>.Save(this, qbfilename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument xmldollarbillDoc = new System.Xml.XmlDocument();
            xmldollarbillDoc.Load(qbfilename);
            string innerXml = xmldollarbillDoc.DocumentElement.InnerXml;
            // The fresh document becomes the request; the serialized text lives only in innerXml
            // from here on.
            xmldollarbillDoc = new System.Xml.XmlDocument();
            System.IO.File.Delete(qbfilename);

            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldollarbillDoc.AppendChild(xmldollarbillDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement qbXML = xmldollarbillDoc.CreateElement("QBXML");
            xmldollarbillDoc.AppendChild(qbXML);
            System.Xml.XmlElement qbXMLMsgsRq = xmldollarbillDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The variable name says add, but this is the EstimateModRq element, and the requestID
            // is set on it below.
            System.Xml.XmlElement estimateAddRq = xmldollarbillDoc.CreateElement("EstimateModRq");
            qbXMLMsgsRq.AppendChild(estimateAddRq);

            System.Xml.XmlElement estimateModRs = xmldollarbillDoc.CreateElement("EstimateMod");
            estimateAddRq.AppendChild(estimateModRs);

            //Modified Entities for groups and item
            int count = 0;
            foreach (string Str in txnLineIDList)
            {
                if (Str != null)
                {
                    count++;
                }
            }

            List<string> groupTxnlineIDlist = new List<string>();


            string[] itemrefspliter = innerXml.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);         //Spliting Item nodes



            ///////// Adding  Txn Ids

            string strTxnEntry = "";

            // The placeholders are inserted in list order. At i = 0 the element is empty,
            // ChildNodes[0] is null, and InsertAfter with a null reference inserts at the start.
            // Later entries go after child i-1. For ["A", "GroupTxnLineID_B", "C"] the result is
            // Line A, Group B, Line C.
            for (int i = 0; i < txnLineIDList.Count; i++)
            {
                if (!txnLineIDList[i].Contains("GroupTxnLineID_"))
                {
                    strTxnEntry += "<TxnLineID>" + txnLineIDList[i] + "</TxnLineID></EstimateLineMod><EstimateLineMod>";

                    System.Xml.XmlNode root = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod");
                    System.Xml.XmlElement sales = xmldollarbillDoc.CreateElement("EstimateLineMod");
                    System.Xml.XmlElement TxnID = xmldollarbillDoc.CreateElement("TxnLineID");
                    TxnID.InnerText = txnLineIDList[i];
                    sales.AppendChild(TxnID);
                    xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertAfter(sales, root.ChildNodes[i == 0 ? i : i - 1]);
                }
                else
                {

                    // The prefix is removed to get the real id, so "GroupTxnLineID_X" becomes
                    // TxnLineID "X" inside an EstimateLineGroupMod.
                    string groupID = txnLineIDList[i].Replace("GroupTxnLineID_", string.Empty);
                    groupTxnlineIDlist.Add(txnLineIDList[i].Replace("GroupTxnLineID_", string.Empty));
                    System.Xml.XmlNode root = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod");
                    System.Xml.XmlElement sales = xmldollarbillDoc.CreateElement("EstimateLineGroupMod");
                    System.Xml.XmlElement TxnID = xmldollarbillDoc.CreateElement("TxnLineID");
                    TxnID.InnerText = groupID;
                    sales.AppendChild(TxnID);
                    xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertAfter(sales, root.ChildNodes[i == 0 ? i : i - 1]);
                }
            }

            // Kept only as a handle on EstimateMod, so its LastChild can anchor the final
            // fragment.
            System.Xml.XmlNode estimateModRsaaa = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod");
            System.Xml.XmlElement EstimateLineRetNode = xmldollarbillDoc.CreateElement("EstimateLine");

            // The same wrapper stripping, renaming and -1 marking as the update path, except that
            // only the self-closing DataExtREM form is removed here.
            innerXml = innerXml.Replace("<EstimatePerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimatePerItemREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineAddREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM />", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineGroupAddREM>", string.Empty);
            innerXml = innerXml.Replace("<EstimateLineAdd />", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</BillAddressREM>", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            innerXml = innerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            innerXml = innerXml.Replace("<EstimateLineAdd>", "<EstimateLineMod>");
            innerXml = innerXml.Replace("<DataExtREM />", string.Empty);
            innerXml = innerXml.Replace("</EstimateLineAdd>", "</EstimateLineMod>");

            innerXml = innerXml.Replace("<EstimateLineGroupAdd>", "<EstimateLineGroupMod>");
            innerXml = innerXml.Replace("</EstimateLineGroupAdd>", "</EstimateLineGroupMod>");

            innerXml = innerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            innerXml = innerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");

            innerXml = innerXml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            innerXml = innerXml.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");

            // The text is split on whichever line tag starts the line section. When a group line
            // comes first (at a position above zero) and an item line also exists at or after it,
            // the split is on the group tag; otherwise it is on the item tag. Element [0] is then
            // the header text before the first line.
            int IndexOfitem = innerXml.IndexOf("<EstimateLineMod>");
            int IndexOfItemGroup = innerXml.IndexOf("<EstimateLineGroupMod>");

            string[] ItemOrGroupLine;
            if (IndexOfItemGroup > 0 && IndexOfitem >= IndexOfItemGroup)
            {
                ItemOrGroupLine = innerXml.Split(new string[] { "<EstimateLineGroupMod>" }, StringSplitOptions.None);
            }
            else
            {
                ItemOrGroupLine = innerXml.Split(new string[] { "<EstimateLineMod>" }, StringSplitOptions.None);
            }


            // Split always returns at least one element. When the chosen tag does not occur, [0]
            // is the whole text, and all of it is placed before the kept lines.
            if (ItemOrGroupLine.Length > 0)
            {

                // The header fragment is inserted before the first placeholder, so header fields
                // come before the kept lines. For "<RefNumber>R</RefNumber><EstimateLineMod>…",
                // "<RefNumber>R</RefNumber>" goes first, and the Replace then removes it from
                // innerXml.
                System.Xml.XmlDocumentFragment xfrag45 = xmldollarbillDoc.CreateDocumentFragment();
                xfrag45.InnerXml = ItemOrGroupLine[0];
                System.Xml.XmlNode first45 = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").FirstChild;
                xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertBefore(xfrag45, first45);
                innerXml = innerXml.Replace(ItemOrGroupLine[0], string.Empty);



            }


            // What remains, the new lines, is appended after the last child, giving this order:
            // header fields, kept existing lines, new lines. If EstimateMod were empty, a null
            // LastChild makes InsertAfter insert at the start, which gives the same result.
            System.Xml.XmlDocumentFragment xfrag = xmldollarbillDoc.CreateDocumentFragment();
            xfrag.InnerXml = innerXml;
            xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertAfter(xfrag, estimateModRsaaa.LastChild);


            string REFnumber = string.Empty;


            // Currency, Phone, Fax, Email and site location are removed as in the other requests.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    System.Xml.XmlNode removeCurrencyRef = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/CurrencyRef");
                    estimateModRs.RemoveChild(removeCurrencyRef);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    System.Xml.XmlNode removePhone = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Phone");
                    estimateModRs.RemoveChild(removePhone);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    System.Xml.XmlNode removeFax = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Fax");
                    estimateModRs.RemoveChild(removeFax);
                }
            }
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    System.Xml.XmlNode removeEmail = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/Email");
                    estimateModRs.RemoveChild(removeEmail);
                }
            }


            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    System.Xml.XmlNode removeinv = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod/InventorySiteLocationRef");
                    removeinv.ParentNode.RemoveChild(removeinv); //To Remove the Child Node
                    removeinv.RemoveAll();
                }
            }
            // RefNumber is now among the header fields inserted above and is read only to label
            // the requestID.
            foreach (System.Xml.XmlNode node in xmldollarbillDoc.SelectNodes("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    REFnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (REFnumber != string.Empty)
                estimateAddRq.SetAttribute("requestID", "RefNumber :" + REFnumber + " RowNumber (By EstimateRefNumber) : " + rowcount.ToString());
            else
                estimateAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // As in the update path, requestText is taken before TxnID and EditSequence are added.
            requestText = xmldollarbillDoc.OuterXml;

            // TxnID and EditSequence are put ahead of all header fields and line placeholders, so
            // they lead EstimateMod.
            System.Xml.XmlNode estimateMod = xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").FirstChild;

            System.Xml.XmlElement TxnID1 = xmldollarbillDoc.CreateElement("TxnID");
            xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertBefore(TxnID1, estimateMod).InnerText = listID;

            System.Xml.XmlElement EditSequence = xmldollarbillDoc.CreateElement("EditSequence");
            xmldollarbillDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EstimateModRq/EstimateMod").InsertAfter(EditSequence, TxnID1).InnerText = editSequence;
            string requestFilePath = string.Empty;
            string resp = string.Empty;
            try
            {
                // The send, logging and session restart follow the same pattern as the other
                // sending methods.
                requestFilePath = CommonUtilities.GetInstance().SaveRequestFile(xmldollarbillDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldollarbillDoc.OuterXml);

                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldollarbillDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Error messages and location text are built from EstimateModRs entries just as in
                // the update path.
                if (resp != string.Empty)
                {
                    System.Xml.XmlDocument xmldollarbillresp = new System.Xml.XmlDocument();
                    xmldollarbillresp.LoadXml(resp);
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateModRs"))
                    {
                        string Status = string.Empty;
                        try
                        {
                            Status = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (Status == "Error")
                        {
                            string rdlocation = string.Empty;
                            try
                            {
                                rdlocation = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string s in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (s != "")
                                    statusMessage = statusMessage + s + ".\n";
                                if (s == "")
                                    statusMessage = statusMessage + s;
                            }
                            statusMessage = statusMessage + "The Error location is " + rdlocation;
                        }
                    }
                    // As in the other methods, the last EstimateRet's TxnID overwrites the shared
                    // TxnId.
                    foreach (System.Xml.XmlNode node in xmldollarbillresp.SelectNodes("/QBXML/QBXMLMsgsRs/EstimateModRs/EstimateRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;

                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, requestFilePath);
                }
            }
            //To check connection with QB
            if (resp == string.Empty)
            {
                // With no response, the estimate's validation message is appended and false is
                // returned. Otherwise only an Error severity anywhere in the response fails the
                // call.
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofEstimate(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
                return false;
            return true;
        }
    }
}
