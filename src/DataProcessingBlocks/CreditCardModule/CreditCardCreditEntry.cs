/*
 * Holds one credit card credit transaction, serializes it to XML and sends it as a qbXML add,
 * modify or modify-with-appended-lines request; a fourth method looks up an existing transaction
 * by reference number. Each send method serializes this object to a temporary file, reads back the
 * inner XML, deletes the file, and rewrites tags by plain string replacement. The result is placed
 * inside a QBXML/QBXMLMsgsRq envelope and passed to the request processor held by the
 * CommonUtilities singleton. That singleton is shared state: it supplies the session ticket, qbXML
 * version and country version, and it receives the returned TxnID. Response errors are appended to
 * the caller's statusMessage, and each method returns false on any failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using DataProcessingBlocks;
using QuickBookEntities;
namespace DataProcessingBlocks.CreditCardModule
{
    /// <summary>
    /// The root element name never reaches a request, because each send method keeps only
    /// DocumentElement.InnerXml, which is the content inside this root.
    /// </summary>
    [XmlRoot("CreditCardCreditEntry", Namespace = "", IsNullable = false)]
    public class CreditCardCreditEntry
    {
        #region Private Member Variables
        private QuickBookEntities.AccountRef m_AccountRef;
        private PayeeEntityRef m_PayeeEntityRef;
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        /// <summary>
        /// Both line collections start empty rather than null, so the getters return a usable
        /// collection. An unfilled collection serializes as an empty wrapper element, which the
        /// send methods then strip.
        /// </summary>
        private Collection<ExpenseLineAdd> m_ExpenseLineAdd = new Collection<ExpenseLineAdd>();
        private Collection<ItemLineAdd> m_ItemLineAdd = new Collection<ItemLineAdd>();
        /// <summary>
        /// Kept as raw text; the TxnDate getter decides whether it is written at all.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private string m_Memo;
        private string m_IsTaxIncluded;
        private QuickBookEntities.SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_ExchangeRate;
        /// <summary>
        /// Excluded from serialization by the property's XmlIgnore, so this value never appears in
        /// a request.
        /// </summary>
        private DateTime m_CreditCardCreditDate;
        /// <summary>
        /// Private fields are not written by XmlSerializer, so this member adds nothing to the
        /// serialized XML.
        /// </summary>
        private DataExt DataExt;

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to handle this type.
        /// </summary>
        public CreditCardCreditEntry()
        { }

        #endregion

        #region Public Properties

        public QuickBookEntities.AccountRef AccountRef
        {
            get
            {
                return m_AccountRef;
            }
            set
            {
                m_AccountRef = value;
            }
        }

        public PayeeEntityRef PayeeEntityRef
        {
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
        /// The currency reference is serialized, but every send method removes the CurrencyRef
        /// element afterwards, so it is never sent.
        /// </summary>
        public QuickBookEntities.CurrencyRef CurrencyRef
        {
            get
            {
                return m_CurrencyRef;
            }
            set
            {
                m_CurrencyRef = value;
            }
        }

        /// <summary>
        /// The getter returns the stored text only if it parses as a date later than
        /// DateTime.MinValue. Otherwise it returns null, and XmlSerializer then leaves the TxnDate
        /// element out.
        /// </summary>
        [XmlElement(DataType = "string")]
        public String TxnDate
        {
            get
            {

                try
                {
                    // A null m_TxnDate converts to DateTime.MinValue, which is not greater, so
                    // null is returned. Text such as "abc" throws instead and is caught below.
                    if (Convert.ToDateTime(m_TxnDate) > DateTime.MinValue)
                        return Convert.ToString(m_TxnDate);
                    else
                        return null;
                }
                catch
                {
                    // Any unparseable text yields null, so a bad date is dropped from the request
                    // rather than failing serialization.
                    return null;
                }
              }


            set
            {
                m_TxnDate = value;
            }
        }

        /// <summary>
        /// The serialized RefNumber is read back from the built request to form the requestID
        /// attribute, which the response echoes when reporting errors.
        /// </summary>
        public string RefNumber
        {
            get
            {
                return m_RefNumber;
            }
            set
            {
                m_RefNumber = value;
            }
        }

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
        /// Sent as text; all IsTaxIncluded elements are stripped from the request when the country
        /// version is "US".
        /// </summary>
        public string IsTaxIncluded
        {
            get
            {
                return m_IsTaxIncluded;
            }
            set
            {
                m_IsTaxIncluded = value;
            }
        }

        public QuickBookEntities.SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return m_SalesTaxCodeRef;
            }
            set
            {
                m_SalesTaxCodeRef = value;
            }
        }

        public string ExchangeRate
        {
            get
            {
                return m_ExchangeRate;
            }
            set
            {
                m_ExchangeRate = value;
            }
        }

        /// <summary>
        /// Every branch of the getter returns the stored value unchanged, including when the
        /// conversion throws.
        /// </summary>
        [XmlIgnore]
        public DateTime CreditCardCreditDate
        {
            get
            {
                try
                {
                    if(Convert.ToDateTime(m_CreditCardCreditDate)>DateTime.MinValue)
                    return m_CreditCardCreditDate;
                    else
                        return m_CreditCardCreditDate;
                }
                catch
                {
                    return m_CreditCardCreditDate;
                }

            }
            set
            {
                m_CreditCardCreditDate = value;
            }
        }


        /// <summary>
        /// The collection is written inside an ExpenseLineAddREM wrapper, with each item named
        /// after its type. The send methods delete the wrapper tags so the lines sit directly under
        /// the add or modify element.
        /// </summary>
        [XmlArray("ExpenseLineAddREM")]
        public Collection<ExpenseLineAdd> ExpenseLineAdd
        {
            get
            {
                return m_ExpenseLineAdd;
            }
            set
            {
                m_ExpenseLineAdd = value;
            }
        }

        /// <summary>
        /// Same wrapper scheme as ExpenseLineAdd. Removing ItemLineAddREM leaves the ItemLineAdd
        /// elements as direct children.
        /// </summary>
        [XmlArray("ItemLineAddREM")]
        public Collection<ItemLineAdd> ItemLineAdd
        {
            get
            {
                return m_ItemLineAdd;
            }
            set
            {
                m_ItemLineAdd = value;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Sends this object as a CreditCardCreditAddRq. It returns true only when a response
        /// arrives and contains no statusSeverity="Error". rowcount is used only in the requestID
        /// attribute, and AppName only when a new desktop session is opened. statusMessage is
        /// appended to, never reset, and requestText receives the final request XML.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {

            // The temporary file name is the current tick count plus ".xml", placed in the
            // application's startup folder.
            string xmlfilepath = Application.StartupPath;
            string filename = Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            xmlfilepath = xmlfilepath + filename;

            try
            {
                // "Program Files" is a prefix of "Program Files (x86)", so the longer name must be
                // tested first. Replacing the short form in an x86 path would produce "ProgramData
                // (x86)".
                if (xmlfilepath.Contains("Program Files (x86)"))
                    xmlfilepath = xmlfilepath.Replace("Program Files (x86)", "ProgramData");
                else
                    xmlfilepath = xmlfilepath.Replace("Program Files", "ProgramData");
            }
            catch { }
            try
            {
                // If serialization fails, a fixed message is appended and false is returned before
                // any request is built or sent.
                ObjectXMLSerializer<CreditCardCreditEntry>.Save(this, xmlfilepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // Only the inner XML of the root is kept. inputXmlDoc is then replaced with a fresh
            // document for the outgoing request.
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(xmlfilepath);
            string inputXML = inputXmlDoc.DocumentElement.InnerXml;
            inputXmlDoc = new XmlDocument();
            try
            {
                // Failures deleting the temporary file are ignored; the XML text has already been
                // read into memory.
                System.IO.File.Delete(xmlfilepath);
            }
            catch (Exception ex)
            {
            }
            // The envelope carries an ISO-8859-1 declaration and a qbxml processing instruction
            // whose version comes from the shared CommonUtilities setting.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError tells the processor to stop at the first failing request in this message
            // set; here the set holds one request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement CreditCardCreditAddRq = inputXmlDoc.CreateElement("CreditCardCreditAddRq");
            qbXMLMsgsRq.AppendChild(CreditCardCreditAddRq);
            XmlElement CreditCardCreditAdd = inputXmlDoc.CreateElement("CreditCardCreditAdd");
            CreditCardCreditAddRq.AppendChild(CreditCardCreditAdd);


            // Removing the wrapper tags (the open and close tag of each collection) leaves the
            // serialized ExpenseLineAdd and ItemLineAdd elements as siblings of the header fields.
            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            // An empty collection serializes as a self-closing wrapper. Both spellings, with and
            // without a space, are removed.
            inputXML = inputXML.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM/>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM />", string.Empty);

            // For the US country version, the regex removes each IsTaxIncluded element together
            // with its text. The plain replacements after it catch any leftover tags or empty
            // forms.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                inputXML = System.Text.RegularExpressions.Regex.Replace(inputXML, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("</IsTaxIncluded>", string.Empty);

                inputXML = inputXML.Replace("<IsTaxIncluded/>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded />", string.Empty);

            }


            // DataExt1 and DataExt2 elements are renamed to DataExt. This lets two separately
            // serialized members come out with the same element name, and empty self-closing
            // DataExt elements are dropped.
            inputXML = inputXML.Replace("<DataExt1>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt1>", "</DataExt>");

            inputXML = inputXML.Replace("<DataExt2>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt2>", "</DataExt>");
            inputXML = inputXML.Replace("<DataExt />", string.Empty);
            // Setting InnerXml parses the edited text. If the string edits left malformed XML,
            // this throws and the exception leaves the method uncaught.
            CreditCardCreditAdd.InnerXml = inputXML;

            string refNumber = string.Empty;
            // There is one CreditCardCreditAdd element, so this loop reads its RefNumber if one
            // was serialized, and leaves refNumber empty otherwise.
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditAddRq/CreditCardCreditAdd"))
            {
                if (n.SelectSingleNode("RefNumber") != null)
                {

                    refNumber = n.SelectSingleNode("RefNumber").InnerText.ToString();

                }
            }

            // The CurrencyRef is detached from the add element and then cleared, so the request
            // never carries a currency reference.
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditAddRq/CreditCardCreditAdd"))
            {

                if (n.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode nd = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditAddRq/CreditCardCreditAdd/CurrencyRef");
                    nd.ParentNode.RemoveChild(nd);
                    nd.RemoveAll();

                }
            }

            // With RefNumber "R1" and rowcount 5, the requestID becomes "RefNumber :R1 RowNumber
            // (By Refnumber) : 5". Without a RefNumber it becomes "Row Number : 5".
            if (refNumber != string.Empty)
                CreditCardCreditAddRq.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            else
                CreditCardCreditAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // When the statement feature is on, BillableStatus is removed from every expense or
            // item line that has no CustomerRef. Lines with a customer keep it.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditAddRq/CreditCardCreditAdd/ExpenseLineAdd"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }
                }

                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditAddRq/CreditCardCreditAdd/ItemLineAdd"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }


                }
            }
            // requestText is the complete request that is then sent.
            requestText = inputXmlDoc.OuterXml;
            string tempresponse = string.Empty;
            string filepath = string.Empty;
            try
            {
                // The returned file path is passed to SaveResponseFile later, pairing the saved
                // response with this request.
                filepath = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                {
                    // In desktop mode the current session is ended and a new one begun for every
                    // request, and the new ticket is stored in shared state. Otherwise the stored
                    // ticketvalue is used without opening a session.
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                        tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                    }
                    else
                    {
                        tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
                    }

                }

            }
            catch (System.Exception ex)
            {
                // Failures in saving or sending are only logged. tempresponse stays empty and is
                // reported by the empty-response branch below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                // Runs whether or not sending threw. LoadXml throws on a response that is not
                // well-formed, and that exception escapes the method.
                if (tempresponse != string.Empty)
                {

                    System.Xml.XmlDocument outputXMLDoc = new System.Xml.XmlDocument();
                    outputXMLDoc.LoadXml(tempresponse);
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditAddRs"))
                    {
                        if (responseNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string strrequestID = string.Empty;
                            try
                            {
                                strrequestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string retMsg in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (retMsg != "")
                                    statusMessage = statusMessage + retMsg + ".\n";
                                if (retMsg == "")
                                    statusMessage = statusMessage + retMsg;

                            }
                            statusMessage = statusMessage + "The Error location is " + strrequestID;
                        }
                    }
                    // Each returned record overwrites the shared TxnId, so the last one wins; on
                    // error there is no record and TxnId is left as it was.
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditAddRs/CreditCardCreditRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;
                    }
                    // The response is saved alongside the request file named by filepath.
                    CommonUtilities.GetInstance().SaveResponseFile(tempresponse, filepath);

                }
            }
            // No response means sending failed or threw. The message from
            // ValidMessageofCreditCardCredit for this object is appended and false is returned.
            if (tempresponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCreditCardCredit(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Success is judged on the raw response text, so any statusSeverity="Error" anywhere
            // in it gives false, even after the messages were appended above.
            if (tempresponse.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries credit card credits by the given RefNumber and returns the raw response text. An
        /// empty string is returned when sending throws, the response is empty, or the response
        /// contains Error or Warn severity. The caller parses TxnID out of the returned text
        /// itself.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement CreditCardCreditQueryRq = inputXmlDoc.CreateElement("CreditCardCreditQueryRq");
            qbXMLMsgsRq.AppendChild(CreditCardCreditQueryRq);
            XmlElement REFNumber = inputXmlDoc.CreateElement("RefNumber");
            REFNumber.InnerText = RefNo;
            CreditCardCreditQueryRq.AppendChild(REFNumber);
            // IncludeRetElement limits each returned record to its TxnID.
            XmlElement included = inputXmlDoc.CreateElement("IncludeRetElement");
            included.InnerText = "TxnID";
            CreditCardCreditQueryRq.AppendChild(included);
            string responseText = string.Empty;
            try
            {
                // Same session handling as the send methods, but no request or response file is
                // saved for this query.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);

                }
                else
                {
                    responseText = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);

                }
            }
            catch (System.Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
            if (responseText == string.Empty)
            {
                return string.Empty;
            }
            if (responseText.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }
            // A Warn severity also gives an empty result, so only a response carrying neither
            // Error nor Warn text is returned.
            if (responseText.Contains("statusSeverity=\"Warn\""))
            {
                return string.Empty;
            }


            return responseText;
        }

        /// <summary>
        /// Sends this object as a CreditCardCreditModRq for the transaction named by listID, which
        /// is written as TxnID, and editSequence. Every line is marked TxnLineID -1, which qbXML
        /// treats as a new line. Return value, statusMessage and requestText behave as in
        /// ExportToQuickBooks.
        /// </summary>
        public bool UpdateCreditCardCreditInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string xmlfilepath = Application.StartupPath;
            string filename = Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            xmlfilepath = xmlfilepath + filename;
            try
            {
                if (xmlfilepath.Contains("Program Files (x86)"))
                    xmlfilepath = xmlfilepath.Replace("Program Files (x86)", "ProgramData");
                else
                    xmlfilepath = xmlfilepath.Replace("Program Files", "ProgramData");
            }
            catch { }
            try
            {
                ObjectXMLSerializer<CreditCardCreditEntry>.Save(this, xmlfilepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(xmlfilepath);
            string inputXML = inputXmlDoc.DocumentElement.InnerXml;
            inputXmlDoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(xmlfilepath);
            }
            catch (Exception ex)
            {
            }

            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement CustomerModRq = inputXmlDoc.CreateElement("CreditCardCreditModRq");
            qbXMLMsgsRq.AppendChild(CustomerModRq);
            XmlElement Customer = inputXmlDoc.CreateElement("CreditCardCreditMod");
            CustomerModRq.AppendChild(Customer);

            // CreditCardCreditPerItemREM wrappers are stripped here as well, in case the
            // serialized text contains them.
            inputXML = inputXML.Replace("<CreditCardCreditPerItemREM>", string.Empty);
            inputXML = inputXML.Replace("</CreditCardCreditPerItemREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM/>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM />", string.Empty);

            // The add-style line and applied-to element names are renamed to their Mod
            // counterparts, which a modify request requires.
            inputXML = inputXML.Replace("<ItemLineAdd>", "<ItemLineMod>");
            inputXML = inputXML.Replace("</ItemLineAdd>", "</ItemLineMod>");

            inputXML = inputXML.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            inputXML = inputXML.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            inputXML = inputXML.Replace("<CreditCardCreditLineAdd>", "<CreditCardCreditLineMod>");
            inputXML = inputXML.Replace("</CreditCardCreditLineAdd>", "</CreditCardCreditLineMod>");

            inputXML = inputXML.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            inputXML = inputXML.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");


            // A TxnLineID of -1 goes before every ItemRef and at the start of every
            // ExpenseLineMod, so each line sent is added as a new line. Item lines are marked by
            // their ItemRef, expense lines by their opening tag.
            inputXML = inputXML.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            inputXML = inputXML.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");
            // Same US-only removal of IsTaxIncluded as in the add request.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                inputXML = System.Text.RegularExpressions.Regex.Replace(inputXML, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("</IsTaxIncluded>", string.Empty);

                inputXML = inputXML.Replace("<IsTaxIncluded/>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded />", string.Empty);

            }


            inputXML = inputXML.Replace("<DataExt1>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt1>", "</DataExt>");

            inputXML = inputXML.Replace("<DataExt2>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt2>", "</DataExt>");
            inputXML = inputXML.Replace("<DataExt />", string.Empty);

            Customer.InnerXml = inputXML;

            string refNumber = string.Empty;
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod"))
            {
                if (n.SelectSingleNode("RefNumber") != null)
                {

                    refNumber = n.SelectSingleNode("RefNumber").InnerText.ToString();

                }
            }
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod"))
            {
                if (n.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode nd = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/CurrencyRef");
                    nd.ParentNode.RemoveChild(nd);
                    nd.RemoveAll();

                }
            }

            if (refNumber != string.Empty)
                CustomerModRq.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By CreditCardCreditRefNumber) : " + rowcount.ToString());
            else
                CustomerModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            // Same BillableStatus rule as the add request, applied to the renamed Mod line
            // elements.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/ExpenseLineMod"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }
                }
                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/ItemLineMod"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }
                }
            }
            // requestText is taken before TxnID and EditSequence are inserted, so the text
            // returned to the caller lacks them, while the sent request and the saved file include
            // them.
            requestText = inputXmlDoc.OuterXml;
            XmlNode newXMLNode = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod");
            // TxnID must be the first child of the modify element. If the element has no children,
            // FirstChild is null and InsertBefore appends at the end.
            newXMLNode = newXMLNode.FirstChild;

            XmlElement ListIDElement = inputXmlDoc.CreateElement("TxnID");
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod").InsertBefore(ListIDElement, newXMLNode).InnerText = listID;

            XmlElement AddressElement = inputXmlDoc.CreateElement("EditSequence");
            // EditSequence is placed directly after TxnID; its value comes from the caller, taken
            // from the current record.
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod").InsertAfter(AddressElement, ListIDElement).InnerText = editSequence;
            string tempresponse = string.Empty;
            string filepath = string.Empty;
            try
            {
                filepath = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                // Desktop mode restarts the session before sending, as in the add request.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
                }
            }
            catch (System.Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                if (tempresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDoc = new System.Xml.XmlDocument();
                    outputXMLDoc.LoadXml(tempresponse);
                    // The severity read here is guarded, so a response element without
                    // statusSeverity is not treated as an error.
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditModRs"))
                    {
                        string responseStatusCode = string.Empty;
                        try
                        {
                            responseStatusCode = responseNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (responseStatusCode == "Error")
                        {
                            string strrequestID = string.Empty;
                            try
                            {
                                strrequestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string retMsg in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (retMsg != "")
                                    statusMessage = statusMessage + retMsg + ".\n";
                                if (retMsg == "")
                                    statusMessage = statusMessage + retMsg;

                            }
                            statusMessage = statusMessage + "The Error location is " + strrequestID;
                        }
                    }
                    // The TxnID from the modified record overwrites the shared TxnId.
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditModRs/CreditCardCreditRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(tempresponse, filepath);
                }
            }
            // An empty response appends the validation message and returns false, as in the add
            // request.
            if (tempresponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCreditCardCredit(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            if (tempresponse.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Like UpdateCreditCardCreditInQuickBooks, but txnLineIDList holds ids of lines already on
        /// the transaction. These are listed as separate item lines ahead of the new ones, and
        /// every line from this object is sent with TxnLineID -1.
        /// </summary>
        public bool AppendCreditCardCreditInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence,List<string> txnLineIDList)
        {
            string xmlfilepath = Application.StartupPath;
            string filename = Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks + ".xml";
            xmlfilepath = xmlfilepath + filename;
            try
            {
                if (xmlfilepath.Contains("Program Files (x86)"))
                    xmlfilepath = xmlfilepath.Replace("Program Files (x86)", "ProgramData");
                else
                    xmlfilepath = xmlfilepath.Replace("Program Files", "ProgramData");
            }
            catch { }
            try
            {
                ObjectXMLSerializer<CreditCardCreditEntry>.Save(this, xmlfilepath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(xmlfilepath);
            string inputXML = inputXmlDoc.DocumentElement.InnerXml;
            inputXmlDoc = new XmlDocument();
            try
            {
                System.IO.File.Delete(xmlfilepath);
            }
            catch (Exception ex)
            {
            }

            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement CustomerModRq = inputXmlDoc.CreateElement("CreditCardCreditModRq");
            qbXMLMsgsRq.AppendChild(CustomerModRq);
            XmlElement Customer = inputXmlDoc.CreateElement("CreditCardCreditMod");
            CustomerModRq.AppendChild(Customer);

            #region TxnLineId
            // Only non-null ids are counted, and the count controls when the id prefix is
            // inserted. Null entries still add an empty TxnLineID element to the prefix.
            int linecount = 0;
            foreach (string TxnLineID in txnLineIDList)
            {
                if (TxnLineID != null)
                    linecount++;
            }
            // The text is split at each closing ItemRef, so each part except the last holds the
            // next opening ItemRef. With two item lines there are three parts, and the last part
            // holds everything after the second ItemRef.
            string[] parts = inputXML.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
            string result = "";
            string strnew = "";
            int countIndex = 1;
            int ids = 1;
            string TxnLineIDADD = "";
            // The existing line ids are chained into one prefix. Each id gets its own TxnLineID
            // element, then the text closes the current item line and opens a new
            // one. For ids A and B, the prefix is the TxnLineID for A, a close and reopen, then
            // the TxnLineID for B, then another close and reopen. The new line with TxnLineID -1
            // follows after that.
            for (int j = 0; j < txnLineIDList.Count; j++)
            {
                TxnLineIDADD = TxnLineIDADD + "<TxnLineID>" + txnLineIDList[j] + "</TxnLineID></ItemLineAdd><ItemLineAdd>";
            }
            // With ids A and B, linecount starts at 2. Part 0 gets the id prefix plus -1 before
            // its ItemRef, part 1 gets only -1, and part 2 normally has no ItemRef and stays
            // unchanged. If linecount is 0, because the list is empty or all null, the prefix is
            // never used.
            for (int i = 0; i < parts.Length; i++)
            {
                if (linecount != 0)
                {
                    if (ids == 1)
                    {
                        strnew = parts[i].Replace("<ItemRef>", TxnLineIDADD + "<TxnLineID>-1</TxnLineID><ItemRef>");
                        ids++;
                    }
                    else
                    {
                        strnew = parts[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                    }
                }
                else
                {
                    strnew = parts[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
                }
                // The closing ItemRef that the split removed is restored after every part except
                // the last, so the rejoined text matches the original apart from the insertions.
                if (countIndex == parts.Length)
                    result += strnew;
                else
                    result = result + strnew + "</ItemRef>";
                countIndex++;
                linecount--;
            }
            inputXML = result;
            #endregion
            // The prefix used ItemLineAdd tags, and the ItemLineAdd to ItemLineMod rename below
            // also converts those inserted tags. This is why the id insertion must run before the
            // renaming.
            inputXML = inputXML.Replace("<CreditCardCreditPerItemREM>", string.Empty);
            inputXML = inputXML.Replace("</CreditCardCreditPerItemREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ExpenseLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ItemLineAddREM>", string.Empty);
            inputXML = inputXML.Replace("</ItemLineAddREM>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM/>", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM/>", string.Empty);

            inputXML = inputXML.Replace("<ExpenseLineAddREM />", string.Empty);
            inputXML = inputXML.Replace("<ItemLineAddREM />", string.Empty);

            // If there are no item lines, the text has no ItemRef, the split returns one part and
            // no existing ids are inserted.
            inputXML = inputXML.Replace("<ItemLineAdd>", "<ItemLineMod>");
            inputXML = inputXML.Replace("</ItemLineAdd>", "</ItemLineMod>");

            inputXML = inputXML.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            inputXML = inputXML.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");

            inputXML = inputXML.Replace("<CreditCardCreditLineAdd>", "<CreditCardCreditLineMod>");
            inputXML = inputXML.Replace("</CreditCardCreditLineAdd>", "</CreditCardCreditLineMod>");

            inputXML = inputXML.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            inputXML = inputXML.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
            // Expense lines get TxnLineID -1 only here; existing ids are attached to item lines
            // alone.
            inputXML = inputXML.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                inputXML = System.Text.RegularExpressions.Regex.Replace(inputXML, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded>", string.Empty);
                inputXML = inputXML.Replace("</IsTaxIncluded>", string.Empty);

                inputXML = inputXML.Replace("<IsTaxIncluded/>", string.Empty);
                inputXML = inputXML.Replace("<IsTaxIncluded />", string.Empty);

            }


            inputXML = inputXML.Replace("<DataExt1>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt1>", "</DataExt>");

            inputXML = inputXML.Replace("<DataExt2>", "<DataExt>");
            inputXML = inputXML.Replace("</DataExt2>", "</DataExt>");
            inputXML = inputXML.Replace("<DataExt />", string.Empty);

            Customer.InnerXml = inputXML;

            string refNumber = string.Empty;
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod"))
            {
                if (n.SelectSingleNode("RefNumber") != null)
                {

                    refNumber = n.SelectSingleNode("RefNumber").InnerText.ToString();

                }
            }
            foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod"))
            {
                if (n.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode nd = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/CurrencyRef");
                    nd.ParentNode.RemoveChild(nd);
                    nd.RemoveAll();

                }
            }
            if (refNumber != string.Empty)
                CustomerModRq.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By CreditCardCreditRefNumber) : " + rowcount.ToString());
            else
                CustomerModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/ExpenseLineMod"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }
                }
                foreach (XmlNode n in inputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod/ItemLineMod"))
                {
                    if (n.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode nd = n.SelectSingleNode("BillableStatus");
                        if (nd != null)
                            n.RemoveChild(nd);

                    }
                }
            }
            // As in the update method, requestText is captured before TxnID and EditSequence are
            // inserted.
            requestText = inputXmlDoc.OuterXml;
            XmlNode newXMLNode = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod");
            newXMLNode = newXMLNode.FirstChild;

            XmlElement ListIDElement = inputXmlDoc.CreateElement("TxnID");
            // listID is written as TxnID ahead of the first child, with EditSequence right after
            // it.
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod").InsertBefore(ListIDElement, newXMLNode).InnerText = listID;

            XmlElement AddressElement = inputXmlDoc.CreateElement("EditSequence");
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardCreditModRq/CreditCardCreditMod").InsertAfter(AddressElement, ListIDElement).InnerText = editSequence;
            string tempresponse = string.Empty;
            string filepath = string.Empty;
            try
            {
                filepath = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                // Same session handling and response processing as the update method.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    tempresponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
                }
            }
            catch (System.Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                if (tempresponse != string.Empty)
                {
                    System.Xml.XmlDocument outputXMLDoc = new System.Xml.XmlDocument();
                    outputXMLDoc.LoadXml(tempresponse);
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditModRs"))
                    {
                        string responseStatusCode = string.Empty;
                        try
                        {
                            responseStatusCode = responseNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (responseStatusCode == "Error")
                        {

                            string strrequestID = string.Empty;
                            try
                            {
                                strrequestID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string retMsg in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (retMsg != "")
                                    statusMessage = statusMessage + retMsg + ".\n";
                                if (retMsg == "")
                                    statusMessage = statusMessage + retMsg;

                            }
                            statusMessage = statusMessage + "The Error location is " + strrequestID;
                        }
                    }
                    foreach (System.Xml.XmlNode responseNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardCreditModRs/CreditCardCreditRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(tempresponse, filepath);
                }
            }
            // An empty response appends the validation message for this object and returns false.
            if (tempresponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCreditCardCredit(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Any statusSeverity="Error" in the raw response gives false; otherwise the append
            // counts as succeeded.
            if (tempresponse.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
