/*
 * Represents one deposit and builds the qbXML requests that add it, modify it, or append lines to
 * an existing deposit. Each send method serializes the object to a temporary file, reads back the
 * root's inner XML, deletes the file, and turns that text into a DepositAdd or DepositMod body
 * with string replacements. The request then goes through the shared CommonUtilities instance,
 * whose request processor, session ticket and TxnId are read and written here. Errors found in the
 * response are appended to the caller's statusMessage. A method returns true only when a non-empty
 * response carries no Error severity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuickBookEntities;
using System.Xml;
using Interop.QBXMLRP2Lib;
using System.Windows.Forms;


namespace DataProcessingBlocks
{ 
    /// <summary>
    /// Child elements come out in property declaration order, and the send methods rely on it.
    /// TxnID comes first so EditSequence can follow it, and the line collection comes last so that
    /// everything before it can be treated as header fields.
    /// </summary>
    [XmlRootAttribute("DepositQBEntry", Namespace = "", IsNullable = false)]
    public class DepositQBEntry
    {
        #region Private Data Members

        /// <summary>
        /// Stored as raw text; it is only parsed when read, to decide whether it is serialized at
        /// all.
        /// </summary>
        private string m_TxnDate;
        private string m_TxnID;
        private DepositToAccountRef m_DepositToAccountRef;
        private string m_Memo;             //String indicating the reason for the deposit. 
        /// <summary>
        /// A single cash-back block, serialized as one CashBackInfoAdd element. It is separate from
        /// the m_CashBackInfoAdd collection below, whose items serialize under the same element
        /// name.
        /// </summary>
        private CashBackInfoAdd m_CashBackInfo;
        private CurrencyRef m_CurrencyRef;
        private string m_ExchangeRate;
        private DateTime m_DepositDate;
        /// <summary>
        /// Both collections start empty rather than null, so callers can add items straight away.
        /// An unused collection serializes as an empty wrapper element, which the send methods
        /// strip.
        /// </summary>
        private Collection<DepositLineAdd> m_DepositLineAdd = new Collection<DepositLineAdd>();
        private Collection<CashBackInfoAdd> m_CashBackInfoAdd = new Collection<CashBackInfoAdd>();

        #endregion

        #region Constructors

        public DepositQBEntry()
        {
        }
        #endregion
        #region Public Properties

        [XmlElement(DataType = "string")]
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        /// <summary>
        /// Keeps unusable dates out of the serialized output. A null value converts to
        /// DateTime.MinValue and yields null. Text that fails to parse, such as "abc", throws
        /// inside the try and also yields null, so no TxnDate element is written. Parsable text is
        /// returned exactly as stored, not reformatted.
        /// </summary>
        public string TxnDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue) return null;
                    else return Convert.ToString(m_TxnDate);
                }
                catch { return null; }
            }
            set { m_TxnDate = value; }
        }


        public DepositToAccountRef DepositToAccountRef
        {
            get { return m_DepositToAccountRef; }
            set
            {
                m_DepositToAccountRef = value;
            }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public CashBackInfoAdd CashBackInfoAdd
        {
            get { return m_CashBackInfo; }
            set
            {
                m_CashBackInfo = value;
            }
        }

        public CurrencyRef CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }
        /// <summary>
        /// Serialized as a CashBackInfoAddREM wrapper holding one CashBackInfoAdd element per item.
        /// The wrapper tags are removed before sending, leaving the items as direct children of the
        /// deposit element.
        /// </summary>
        [XmlArray("CashBackInfoAddREM")]
        public Collection<CashBackInfoAdd> CashBankInfoAdd
        {
            get { return m_CashBackInfoAdd; }
            set { m_CashBackInfoAdd = value; }
        }


        /// <summary>
        /// Serialized as a DepositLineAddREM wrapper holding one DepositLineAdd element per line.
        /// Only the wrapper tags are removed before sending, so the line elements sit directly in
        /// the deposit element.
        /// </summary>
        [XmlArray("DepositLineAddREM")]
        public Collection<DepositLineAdd> DepositLineAdd
        {
            get { return m_DepositLineAdd; }
            set { m_DepositLineAdd = value; }
        }


        /// <summary>
        /// Excluded from serialization, so it never reaches any request; only TxnDate carries a
        /// date to QuickBooks.
        /// </summary>
        [XmlIgnore]
        public DateTime DepositDate
        {
            get { return m_DepositDate; }
            set { m_DepositDate = value; }
        }
        #endregion

        /// <summary>
        /// Sends this deposit as a DepositAddRq and reports the outcome. statusMessage is only
        /// appended to, so messages from several rows can accumulate in one string. requestText
        /// receives the request as sent. rowcount becomes the request's requestID so that error
        /// text can name the source row.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            #region Request

            int findtxnid;
            int removetxnid;
            // The tick-based name gives each call its own temporary file beside the executable.
            string filePath = System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {

                // The x86 name is tested first because "Program Files" is a prefix of it.
                // Replacing the shorter text alone would leave " (x86)" behind in the redirected
                // ProgramData path.
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // A serialization failure is treated as bad mapped data, so the row is rejected
                // before QuickBooks is contacted.
                ObjectXMLSerializer<DepositQBEntry>.Save(this, filePath);
            }
            catch (Exception)
            {
                statusMessage = statusMessage + "\n ";

                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }

            XmlDocument doc1 = new XmlDocument();
            doc1.Load(filePath);
            // Only the children of the DepositQBEntry root are kept, so the root element name
            // never appears in the request. doc1 is then reused for a fresh document.
            string strInnerxml = doc1.DocumentElement.InnerXml;
            doc1 = new XmlDocument();
            try
            {
                // The file is no longer needed once its text is in memory. A failed delete is
                // ignored and leaves the file on disk.
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {

            }
            // Builds the qbXML envelope: a declaration, a version instruction from the shared
            // settings, QBXML, and QBXMLMsgsRq with stopOnError so QuickBooks halts at the first
            // failing request. DepositAddRq and its DepositAdd body follow.
            doc1.AppendChild(doc1.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc1.AppendChild(doc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc1.CreateElement("QBXML");
            doc1.AppendChild(outer);

            XmlElement QBXMLMsgsRq = doc1.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement DepositAddRq = doc1.CreateElement("DepositAddRq");
            QBXMLMsgsRq.AppendChild(DepositAddRq);

            XmlElement DepositAdd = doc1.CreateElement("DepositAdd");
            DepositAddRq.AppendChild(DepositAdd);

            // Drops the collection wrapper tags, empty or not, so each line and cash-back item
            // becomes a direct child of DepositAdd.
            strInnerxml = strInnerxml.Replace("<DepositLineAddREM />", string.Empty);
            strInnerxml = strInnerxml.Replace("<DepositLineAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("</DepositLineAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM />", string.Empty);
            strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("</CashBackInfoAddREM>", string.Empty);
            // An add request carries no TxnID. An empty element is dropped outright; a filled one
            // is cut from its opening tag up to its closing tag, and then the closing tag is
            // removed. For "<TxnID>123</TxnID><TxnDate>", the opening tag is at 0 and the closing
            // tag at 10. Remove(0, 10) leaves "</TxnID><TxnDate>", and the Replace leaves
            // "<TxnDate>".
            strInnerxml = strInnerxml.Replace("<TxnID />", string.Empty);
            if (strInnerxml.Contains("<TxnID>"))
            {
                findtxnid = strInnerxml.IndexOf("<TxnID>");
                removetxnid = strInnerxml.IndexOf("</TxnID>", findtxnid);
                strInnerxml = strInnerxml.Remove(findtxnid, removetxnid - findtxnid);
                strInnerxml = strInnerxml.Replace("</TxnID>", string.Empty);
            }

            // Assigning InnerXml parses the rewritten text, so a malformed result throws here,
            // before anything is sent.
            DepositAdd.InnerXml = strInnerxml;

            // QuickBooks echoes this value back as requestID, and the error handling below reports
            // it as the error location, for example "Row Number : 5".
            DepositAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            requestText = doc1.OuterXml;

            string resp = string.Empty, request = string.Empty;
            try
            {
                // The value returned by SaveRequestFile is kept in request and later passed,
                // together with the response, to SaveResponseFile.
                request = CommonUtilities.GetInstance().SaveRequestFile(doc1);
                // In desktop mode the stored session is ended and a new one begun for AppName
                // before every request, and the new ticket is written back to the shared instance.
                // Otherwise the existing ticketvalue is reused.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);


                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc1.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc1.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Failures while contacting QuickBooks are only logged. resp stays empty, so the
                // empty-response branch below produces the message the user sees.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs whether or not the send threw, but parses only when a response actually
                // arrived.
                if (resp != string.Empty)
                {
                    XmlDocument result = new XmlDocument();
                    result.LoadXml(resp);
                    foreach (XmlNode ndResult in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositAddRs"))
                    {
                        // Each DepositAddRs with Error severity adds its message and location to
                        // statusMessage.
                        if (ndResult.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {

                            #region Validate and return error messsage

                            string requstID = string.Empty;
                            // A missing requestID is tolerated and leaves the location blank.
                            try
                            {
                                requstID = ndResult.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Splits the message on periods to put each sentence on its own line;
                            // empty pieces add nothing. For "Invalid account. Check name." the
                            // pieces are "Invalid account", " Check name" and "", and each
                            // non-empty piece gets a period and a newline.
                            foreach (string item in ndResult.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (item != "")
                                    statusMessage = statusMessage + item + ".\n";
                                if (item == "")
                                    statusMessage = statusMessage + item;
                            }
                            statusMessage = statusMessage + "The Error location is " + requstID;

                            #endregion
                        }

                    }

                    foreach (XmlNode node1 in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositAddRs/DepositRet"))
                    {
                        // Records the TxnID that QuickBooks assigned. With several DepositRet
                        // nodes the last one wins, and the value stays on the shared instance for
                        // later callers.
                        CommonUtilities.GetInstance().TxnId = node1["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(resp, request);

                }
            }

            #endregion

            #region Response and Status Message
            // An empty response means the send failed or threw, so ValidateMessageOfDeposit
            // supplies the explanation for this entry.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfDeposit(this);
                statusMessage = statusMessage + "\n";
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                // The raw response text is searched for an Error severity, so any error status
                // fails the row.
                return false;
            }
            else
                return true;

            #endregion
        }

        /// <summary>
        /// Sends this deposit as a DepositModRq that changes an existing transaction. The
        /// serialized TxnID stays in the body and editSequence is inserted after it, so the entry's
        /// TxnID must be set for the request to identify the deposit. Every serialized line is sent
        /// as a new line rather than as a change to an existing one.
        /// </summary>
        public bool UpdateDepositeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string txnID, string editSequence)
        {
            #region Request

            // Uses the same temporary-file naming and ProgramData redirection as
            // ExportToQuickBooks.
            string filePath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {

                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // As in the add path, a serialization failure rejects the row before QuickBooks is
                // contacted.
                ObjectXMLSerializer<DepositQBEntry>.Save(this, filePath);
            }
            catch (Exception)
            {
                statusMessage = statusMessage + "\n ";

                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }

            XmlDocument doc1 = new XmlDocument();
            doc1.Load(filePath);
            string strInnerxml = doc1.DocumentElement.InnerXml;
            doc1 = new XmlDocument();
            try
            {
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {

            }
            // Same envelope as the add path, with DepositModRq and DepositMod in place of the add
            // elements and no requestID attribute.
            doc1.AppendChild(doc1.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc1.AppendChild(doc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc1.CreateElement("QBXML");
            doc1.AppendChild(outer);

            XmlElement QBXMLMsgsRq = doc1.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement DepositModRq = doc1.CreateElement("DepositModRq");
            QBXMLMsgsRq.AppendChild(DepositModRq);

            XmlElement DepositAdd = doc1.CreateElement("DepositMod");
            DepositModRq.AppendChild(DepositAdd);
            // Rewrites the add-shaped text into modify form. Wrappers are removed, and each
            // DepositLineAdd becomes a DepositLineMod whose TxnLineID is -1, which qbXML reads as
            // a line to add.
            strInnerxml = strInnerxml.Replace("<DepositLineAddREM />", string.Empty);
            strInnerxml = strInnerxml.Replace("<DepositLineAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("</DepositLineAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("<DepositAdd>", "<DepositMod>");
            strInnerxml = strInnerxml.Replace("</DepositAdd>", "</DepositMod>");
            strInnerxml = strInnerxml.Replace("<DepositLineAdd>", "<DepositLineMod><TxnLineID>-1</TxnLineID>");
            strInnerxml = strInnerxml.Replace("</DepositLineAdd>", "</DepositLineMod>");
            strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM />", string.Empty);
            strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM>", string.Empty);
            strInnerxml = strInnerxml.Replace("</CashBackInfoAddREM>", string.Empty);
            // Cash-back elements are renamed to the modify form that DepositMod accepts.
            strInnerxml = strInnerxml.Replace("<CashBackInfoAdd>", "<CashBackInfoMod>");
            strInnerxml = strInnerxml.Replace("</CashBackInfoAdd>", "</CashBackInfoMod>");
            strInnerxml = strInnerxml.Replace("</CashBackInfoAdd>", "</CashBackInfoMod>");
            
            DepositAdd.InnerXml = strInnerxml;

            // Captured before EditSequence is inserted, so the text handed back to the caller does
            // not include it.
            requestText = doc1.OuterXml;

            // EditSequence goes directly after the first child. When TxnID is set, that child is
            // the TxnID element, because TxnID is the first serialized property, which gives the
            // order qbXML expects. editSequence must match the transaction's current value in
            // QuickBooks.
            XmlNode depositModFirstChild = doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").FirstChild;

            XmlElement newElem = doc1.CreateElement("EditSequence");
            doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertAfter(newElem, depositModFirstChild).InnerText = editSequence;

            string resp = string.Empty, request = string.Empty;
            try
            {
                request = CommonUtilities.GetInstance().SaveRequestFile(doc1);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);


                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc1.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc1.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {
                    XmlDocument result = new XmlDocument();
                    result.LoadXml(resp);
                    // Unlike the add path, a missing statusSeverity attribute is tolerated and
                    // treated as not an error.
                    foreach (XmlNode ndResult in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = ndResult.Attributes["statusSeverity"].Value.ToString();

                        }
                        catch { }
                        if (statusSeverity == "Error")
                        {

                            #region Validate and return error messsage

                            string requstID = string.Empty;
                            try
                            {
                                requstID = ndResult.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string item in ndResult.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (item != "")
                                    statusMessage = statusMessage + item + ".\n";
                                if (item == "")
                                    statusMessage = statusMessage + item;
                            }
                            statusMessage = statusMessage + "The Error location is " + requstID;

                            #endregion
                        }

                    }

                    // Stores the TxnID of the modified deposit on the shared instance; the last
                    // DepositRet wins.
                    foreach (XmlNode node1 in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositModRs/DepositRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node1["TxnID"].InnerText;
                    }

                    CommonUtilities.GetInstance().SaveResponseFile(resp, request);

                }
            }

            #endregion

            #region Response and Status Message
            // An empty response again means the send failed, and the validation message explains
            // why.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfDeposit(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
                return true;

            #endregion
        }

        /// <summary>
        /// Sends a DepositModRq that keeps the listed existing lines and adds every serialized line
        /// as a new one. The body is assembled in this order: existing lines holding only a
        /// TxnLineID, header text inserted before them, new lines appended after them, and finally
        /// TxnID and EditSequence placed first. txnID identifies the deposit; its serialized copy
        /// is removed so it is not sent twice.
        /// </summary>
        public bool AppendDepositeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string txnID, string editSequence, List<string> txnLineIDList)
        {
            #region Request

            string filePath = Application.StartupPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {

                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch (Exception)
            {
            }
            try
            {
                ObjectXMLSerializer<DepositQBEntry>.Save(this, filePath);
            }
            catch (Exception)
            {
                statusMessage = statusMessage + "\n ";

                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;
            }

            XmlDocument doc1 = new XmlDocument();
            doc1.Load(filePath);
            string strInnerxml = doc1.DocumentElement.InnerXml;
            doc1 = new XmlDocument();
            try
            {
                System.IO.File.Delete(filePath);
            }
            catch (Exception)
            {

            }
            doc1.AppendChild(doc1.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc1.AppendChild(doc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc1.CreateElement("QBXML");
            doc1.AppendChild(outer);

            XmlElement QBXMLMsgsRq = doc1.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement DepositModRq = doc1.CreateElement("DepositModRq");
            QBXMLMsgsRq.AppendChild(DepositModRq);

            XmlElement DepositMod = doc1.CreateElement("DepositMod");
            DepositModRq.AppendChild(DepositMod);

                // Each ID becomes a DepositLineMod holding only its TxnLineID. For i = 0 the
                // reference ChildNodes[0] is null, so InsertAfter places the element at the start;
                // later passes insert after child i - 1, the previous line. For IDs A, B and C the
                // body grows to A, then A B, then A B C, keeping list order.
                for (int i = 0; i < txnLineIDList.Count; i++)
                {
                    XmlNode DepositModNode = doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod");

                    XmlElement Depositline = doc1.CreateElement("DepositLineMod");
                    XmlElement txnlineid = doc1.CreateElement("TxnLineID");
                    txnlineid.InnerText = txnLineIDList[i];
                    Depositline.AppendChild(txnlineid);
                    doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertAfter(Depositline, DepositModNode.ChildNodes[i == 0 ? i : i - 1]);
                }

                XmlNode DepositModNode1 = doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod");

                // Removes the serialized TxnID only when it matches txnID exactly; a TxnID element
                // built from the parameter is added back below.
                strInnerxml = strInnerxml.Replace("<TxnID>" + txnID + "</TxnID>", string.Empty);

                // An empty DepositLineAdd is removed first; otherwise the rename below would turn
                // it into a DepositLineMod holding nothing but TxnLineID -1.
                strInnerxml = strInnerxml.Replace("<DepositLineAdd />", string.Empty);
                strInnerxml = strInnerxml.Replace("<DepositLineAddREM />", string.Empty);
                strInnerxml = strInnerxml.Replace("<DepositLineAddREM>", string.Empty);
                strInnerxml = strInnerxml.Replace("</DepositLineAddREM>", string.Empty);
                strInnerxml = strInnerxml.Replace("<DepositAdd>", "<DepositMod>");
                strInnerxml = strInnerxml.Replace("</DepositAdd>", "</DepositMod>");
                // Each serialized line becomes a new line with TxnLineID -1, alongside the
                // existing lines built above.
                strInnerxml = strInnerxml.Replace("<DepositLineAdd>", "<DepositLineMod><TxnLineID>-1</TxnLineID>");
                strInnerxml = strInnerxml.Replace("</DepositLineAdd>", "</DepositLineMod>");
                strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM />", string.Empty);
                strInnerxml = strInnerxml.Replace("<CashBackInfoAddREM>", string.Empty);
                strInnerxml = strInnerxml.Replace("</CashBackInfoAddREM>", string.Empty);
                strInnerxml = strInnerxml.Replace("<CashBackInfoAdd>", "<CashBackInfoMod>");
                strInnerxml = strInnerxml.Replace("</CashBackInfoAdd>", "</CashBackInfoMod>");
                strInnerxml = strInnerxml.Replace("</CashBackInfoAdd>", "</CashBackInfoMod>");
                string[] words;
                // Everything before the first new DepositLineMod is header content, because the
                // line collection is serialized last. Split always returns at least one piece, and
                // it returns the whole text when there is no new line.
                words=strInnerxml.Split(new string[] { "<DepositLineMod>" }, StringSplitOptions.None);
                if (words.Length != 0) 
                {
                    // The header fragment goes before the first existing line, so header fields
                    // precede every line element; with no existing lines the reference is null and
                    // InsertBefore appends it. The header text is then removed from strInnerxml,
                    // leaving only the new lines.
                    XmlDocumentFragment frag =doc1.CreateDocumentFragment();
                    frag.InnerXml=words[0];
                    XmlNode child = doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").FirstChild;
                    doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertBefore(frag, child);
                    strInnerxml = strInnerxml.Replace(words[0], string.Empty);
                }
             
                   
                
                // The remaining new lines go after the last child, behind the existing lines and
                // the header.
                XmlDocumentFragment DepositlineMod = doc1.CreateDocumentFragment();
                DepositlineMod.InnerXml = strInnerxml;
                doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertAfter(DepositlineMod, DepositModNode1.LastChild);

                // Captured before TxnID and EditSequence are added, so the text handed back lacks
                // both.
                requestText = doc1.OuterXml;

                XmlNode depositModFirstChild = doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").FirstChild;

                // TxnID is inserted as the first child and EditSequence right after it, the order
                // qbXML expects at the top of a DepositMod.
                XmlElement newElem = doc1.CreateElement("TxnID");

                doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertBefore(newElem, depositModFirstChild).InnerText = txnID;

                XmlElement newElem1 = doc1.CreateElement("EditSequence");
                doc1.SelectSingleNode("/QBXML/QBXMLMsgsRq/DepositModRq/DepositMod").InsertAfter(newElem1, newElem).InnerText = editSequence;

                string resp = string.Empty, request = string.Empty;
                try
                {
                    request = CommonUtilities.GetInstance().SaveRequestFile(doc1);
                    if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                    {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);


                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc1.OuterXml);
                    }
                    else
                    {
                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc1.OuterXml);
                    }
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {
                    if (resp != string.Empty)
                    {
                        XmlDocument result = new XmlDocument();
                        result.LoadXml(resp);
                        // A missing statusSeverity is tolerated here too and counts as not an
                        // error.
                        foreach (XmlNode ndResult in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositModRs"))
                        {
                            string statusSeverity = string.Empty;
                            try
                            {
                                statusSeverity = ndResult.Attributes["statusSeverity"].Value.ToString();

                            }
                            catch { }
                            if (statusSeverity == "Error")
                            {

                                #region Validate and return error messsage

                                string requstID = string.Empty;
                                try
                                {
                                    requstID = ndResult.Attributes["requestID"].Value.ToString();
                                }
                                catch { }
                                foreach (string item in ndResult.Attributes["statusMessage"].Value.ToString().Split('.'))
                                {
                                    if (item != "")
                                        statusMessage = statusMessage + item + ".\n";
                                    if (item == "")
                                        statusMessage = statusMessage + item;
                                }
                                statusMessage = statusMessage + "The Error location is " + requstID;

                                #endregion
                            }

                        }

                        // Stores the returned TxnID on the shared instance; the last DepositRet
                        // wins.
                        foreach (XmlNode node1 in result.SelectNodes("/QBXML/QBXMLMsgsRs/DepositModRs/DepositRet"))
                        {
                            CommonUtilities.GetInstance().TxnId = node1["TxnID"].InnerText;
                        }

                        CommonUtilities.GetInstance().SaveResponseFile(resp, request);

                    }
                }

                #endregion

                #region Response and Status Message
                // Same outcome rules as the other send methods: an empty response or any Error
                // severity returns false.
                if (resp == string.Empty)
                {
                    statusMessage = statusMessage + "\n ";
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfDeposit(this);
                    statusMessage = statusMessage + "\n ";
                    return false;
                }
                else if (resp.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                else
                    return true;

                #endregion
            }        
        }


    /// <summary>
    /// A list of deposit entries with lookup by transaction ID.
    /// </summary>
    public class DepositQBEntryCollection : Collection<DepositQBEntry>
    {
        /// <summary>
        /// Scans in order and returns the first entry whose TxnID equals the argument by ordinal
        /// string comparison, or null when none matches. A null argument matches an entry whose
        /// TxnID is null.
        /// </summary>
        public DepositQBEntry FindDepositEntry(string TxnID)
        {
            foreach (DepositQBEntry qbEntry in this)
            {
                if (qbEntry.TxnID == TxnID)
                    return qbEntry;
            }
            return null;
        }
    }
}
