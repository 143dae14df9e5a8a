using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// One journal entry, serialized and sent to QuickBooks as a JournalEntryAdd or
    /// JournalEntryMod request. Its debit and credit lines are sent in the order of their
    /// Sequence, which is the order of the rows they came from.
    /// </summary>
    [XmlRoot("JournalQBEntry", Namespace = "", IsNullable = false)]
    public class JournalQBEntry
    {
        #region Private Member Variables
        private string m_TxnDate;
        private string m_RefNumber;
        private string m_IsAdjustment;
        private string m_IsHomeCurrencyAdjustment;
        private string m_IsAmountsEnteredInHomeCurrency;
        private CurrencyRef m_CurrencyRef;
        private string m_ExchangeRate;
        private Collection<JournalDebitLine> m_JournalDebitLine = new Collection<JournalDebitLine>();
        private Collection<JournalCreditLine> m_JournalCreditLine = new Collection<JournalCreditLine>();
        private DateTime m_JournalDate;
        private decimal m_DrAmount;
        private decimal m_CrAmount;
        private bool m_IsVarifyBalance;
        private string m_IsBillable;
        #endregion

        #region Constructor
        public JournalQBEntry()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Null for an empty or unparseable date, so no TxnDate is sent.
        /// </summary>
        public string TxnDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    return m_TxnDate;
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

        public string IsAdjustment
        {
            get { return m_IsAdjustment; }
            set { m_IsAdjustment = value; }
        }

        public string IsHomeCurrencyAdjustment
        {
            get { return m_IsHomeCurrencyAdjustment; }
            set { m_IsHomeCurrencyAdjustment = value; }
        }

        public string IsAmountsEnteredInHomeCurrency
        {
            get { return m_IsAmountsEnteredInHomeCurrency; }
            set { m_IsAmountsEnteredInHomeCurrency = value; }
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

        [XmlElement("JournalDebitLine")]
        public Collection<JournalDebitLine> JournalDebitLine
        {
            get { return m_JournalDebitLine; }
            set { m_JournalDebitLine = value; }
        }

        [XmlElement("JournalCreditLine")]
        public Collection<JournalCreditLine> JournalCreditLine
        {
            get { return m_JournalCreditLine; }
            set { m_JournalCreditLine = value; }
        }

        /// <summary>
        /// The parsed TxnDate, for finding the entry of a date.
        /// </summary>
        [XmlIgnore]
        public DateTime JournalDate
        {
            get { return m_JournalDate; }
            set { m_JournalDate = value; }
        }

        /// <summary>
        /// Sum of the debit line amounts.
        /// </summary>
        [XmlIgnore]
        public decimal DrAmount
        {
            get { return m_DrAmount; }
            set { m_DrAmount = value; }
        }

        /// <summary>
        /// Sum of the credit line amounts.
        /// </summary>
        [XmlIgnore]
        public decimal CrAmount
        {
            get { return m_CrAmount; }
            set { m_CrAmount = value; }
        }

        /// <summary>
        /// Set when a line carries a sales tax item; QuickBooks then works out the tax amounts,
        /// so the debit and credit totals of the file are not compared before sending.
        /// </summary>
        [XmlIgnore]
        public bool IsVarifyBalance
        {
            get { return m_IsVarifyBalance; }
            set { m_IsVarifyBalance = value; }
        }

        /// <summary>
        /// The IsBillable column of the entry's first row.
        /// </summary>
        [XmlIgnore]
        public string IsBillable
        {
            get { return m_IsBillable; }
            set { m_IsBillable = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends a JournalEntryAddRq for this entry. Returns false when the debit and credit
        /// totals differ (and no sales tax line is present), when the entry can not be serialized,
        /// when QuickBooks gives no answer or answers with an error; the reasons go to
        /// statusMessage. The new TxnID is kept in CommonUtilities.TxnId.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            if (!CheckBalance(ref statusMessage))
            {
                return false;
            }
            XmlDocument body = Serialize(ref statusMessage);
            if (body == null)
            {
                return false;
            }
            XmlDocument requestXmlDoc = NewRequest("JournalEntryAdd", rowcount);
            XmlNode journalEntryAdd = requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/JournalEntryAddRq/JournalEntryAdd");
            foreach (XmlNode field in body.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => !IsLine(n)).ToList())
            {
                journalEntryAdd.AppendChild(requestXmlDoc.ImportNode(field, true));
            }
            foreach (XmlNode line in OrderedLines(body))
            {
                XmlNode lineAdd = journalEntryAdd.AppendChild(requestXmlDoc.ImportNode(line, true));
                XmlNode lineID = lineAdd.SelectSingleNode("TxnLineID");
                if (lineID != null)
                {
                    lineAdd.RemoveChild(lineID);
                }
            }
            requestText = requestXmlDoc.OuterXml;
            return Send(requestXmlDoc, "JournalEntryAddRs", ref statusMessage, AppName);
        }

        /// <summary>
        /// Sends a JournalEntryModRq that changes the journal entry of txnID with its current
        /// editSequence: header fields are replaced and the lines replace the entry's lines (a
        /// line with a TxnLineID of the file changes that line, the others are added).
        /// </summary>
        public bool UpdateJournalInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string txnID, string editSequence)
        {
            if (!CheckBalance(ref statusMessage))
            {
                return false;
            }
            XmlDocument body = Serialize(ref statusMessage);
            if (body == null)
            {
                return false;
            }
            XmlDocument requestXmlDoc = NewRequest("JournalEntryMod", rowcount);
            XmlNode journalEntryMod = requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/JournalEntryModRq/JournalEntryMod");
            journalEntryMod.AppendChild(requestXmlDoc.CreateElement("TxnID")).InnerText = txnID;
            journalEntryMod.AppendChild(requestXmlDoc.CreateElement("EditSequence")).InnerText = editSequence;
            foreach (XmlNode field in body.DocumentElement.ChildNodes.Cast<XmlNode>().Where(n => !IsLine(n) && n.Name != "IsHomeCurrencyAdjustment").ToList())
            {
                journalEntryMod.AppendChild(requestXmlDoc.ImportNode(field, true));
            }
            foreach (XmlNode line in OrderedLines(body))
            {
                XmlElement lineMod = requestXmlDoc.CreateElement("JournalLineMod");
                XmlNode lineID = line.SelectSingleNode("TxnLineID");
                lineMod.AppendChild(requestXmlDoc.CreateElement("TxnLineID")).InnerText = lineID == null ? "-1" : lineID.InnerText;
                lineMod.AppendChild(requestXmlDoc.CreateElement("JournalLineType")).InnerText = line.Name == "JournalDebitLine" ? "Debit" : "Credit";
                foreach (XmlNode field in line.ChildNodes)
                {
                    if (field.Name != "TxnLineID")
                    {
                        lineMod.AppendChild(requestXmlDoc.ImportNode(field, true));
                    }
                }
                journalEntryMod.AppendChild(lineMod);
            }
            requestText = requestXmlDoc.OuterXml;
            return Send(requestXmlDoc, "JournalEntryModRs", ref statusMessage, AppName);
        }

        /// <summary>
        /// Looks up the journal entries with the reference number and returns QuickBooks' answer.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", null, null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXMLMsgsRq = (XmlElement)requestXmlDoc.AppendChild(requestXmlDoc.CreateElement("QBXML")).AppendChild(requestXmlDoc.CreateElement("QBXMLMsgsRq"));
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement journalEntryQueryRq = (XmlElement)qbXMLMsgsRq.AppendChild(requestXmlDoc.CreateElement("JournalEntryQueryRq"));
            journalEntryQueryRq.SetAttribute("requestID", "1");
            journalEntryQueryRq.AppendChild(requestXmlDoc.CreateElement("RefNumber")).InnerText = RefNo;
            journalEntryQueryRq.AppendChild(requestXmlDoc.CreateElement("IncludeLineItems")).InnerText = "true";
            string resp = string.Empty;
            try
            {
                resp = ProcessRequest(requestXmlDoc, AppName);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            return resp;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// False, with the totals in statusMessage, when the debits and credits of the file do not
        /// balance and no sales tax line lets QuickBooks make up the difference.
        /// </summary>
        private bool CheckBalance(ref string statusMessage)
        {
            if (m_IsVarifyBalance || m_DrAmount == m_CrAmount)
            {
                return true;
            }
            statusMessage = statusMessage + "\n" + "The debit total (" + m_DrAmount + ") and the credit total (" + m_CrAmount + ") of journal entry " + m_RefNumber + " are not equal.\n";
            return false;
        }

        private XmlDocument Serialize(ref string statusMessage)
        {
            string filePath = System.IO.Path.Combine(CommonUtilities.GetInstance().logDirectoryPath, DateTime.Now.Ticks.ToString() + ".xml");
            XmlDocument body = new XmlDocument();
            try
            {
                ObjectXMLSerializer<JournalQBEntry>.Save(this, filePath);
                body.Load(filePath);
            }
            catch (Exception)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return null;
            }
            finally
            {
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (Exception)
                {
                }
            }
            return body;
        }

        private static bool IsLine(XmlNode node)
        {
            return node.Name == "JournalDebitLine" || node.Name == "JournalCreditLine";
        }

        /// <summary>
        /// The serialized debit and credit lines, by their Sequence (debits first where equal).
        /// </summary>
        private XmlNode[] OrderedLines(XmlDocument body)
        {
            XmlNode[] debits = body.DocumentElement.SelectNodes("JournalDebitLine").Cast<XmlNode>().ToArray();
            XmlNode[] credits = body.DocumentElement.SelectNodes("JournalCreditLine").Cast<XmlNode>().ToArray();
            return debits.Select((node, i) => new { node, sequence = SequenceOf(m_JournalDebitLine[i].Sequence) })
                .Concat(credits.Select((node, i) => new { node, sequence = SequenceOf(m_JournalCreditLine[i].Sequence) }))
                .OrderBy(line => line.sequence)
                .Select(line => line.node)
                .ToArray();
        }

        private static int SequenceOf(string sequence)
        {
            int value;
            return int.TryParse(sequence, out value) ? value : int.MaxValue;
        }

        private static XmlDocument NewRequest(string kind, int rowcount)
        {
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXMLMsgsRq = (XmlElement)requestXmlDoc.AppendChild(requestXmlDoc.CreateElement("QBXML")).AppendChild(requestXmlDoc.CreateElement("QBXMLMsgsRq"));
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement request = (XmlElement)qbXMLMsgsRq.AppendChild(requestXmlDoc.CreateElement(kind + "Rq"));
            request.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            request.AppendChild(requestXmlDoc.CreateElement(kind));
            return requestXmlDoc;
        }

        /// <summary>
        /// Sends the request in a new session (desktop) or on the open ticket.
        /// </summary>
        private static string ProcessRequest(XmlDocument requestXmlDoc, string AppName)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                common.QBRequestProcessor.EndSession(common.QBSessionTicket);
                common.QBSessionTicket = common.QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                return common.QBRequestProcessor.ProcessRequest(common.QBSessionTicket, requestXmlDoc.OuterXml);
            }
            return common.QBRequestProcessor.ProcessRequest(common.ticketvalue, requestXmlDoc.OuterXml);
        }

        /// <summary>
        /// Sends an add or mod request; error texts, one sentence a line, go to statusMessage with
        /// the row of the request, and the TxnID of the entry to CommonUtilities.TxnId.
        /// </summary>
        private bool Send(XmlDocument requestXmlDoc, string responseName, ref string statusMessage, string AppName)
        {
            string resp = string.Empty, requestFile = string.Empty;
            try
            {
                requestFile = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                resp = ProcessRequest(requestXmlDoc, AppName);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofJournal(this);
                statusMessage = statusMessage + "\n";
                return false;
            }
            XmlDocument result = new XmlDocument();
            result.LoadXml(resp);
            foreach (XmlNode ndResult in result.SelectNodes("/QBXML/QBXMLMsgsRs/" + responseName))
            {
                if (ndResult.Attributes["statusSeverity"].Value == "Error")
                {
                    string requstID = ndResult.Attributes["requestID"] == null ? string.Empty : ndResult.Attributes["requestID"].Value;
                    foreach (string item in ndResult.Attributes["statusMessage"].Value.Split('.'))
                    {
                        if (item != "")
                        {
                            statusMessage = statusMessage + item + ".\n";
                        }
                    }
                    statusMessage = statusMessage + "The Error location is " + requstID;
                }
            }
            foreach (XmlNode node in result.SelectNodes("/QBXML/QBXMLMsgsRs/" + responseName + "/JournalEntryRet"))
            {
                CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
            }
            CommonUtilities.GetInstance().SaveResponseFile(resp, requestFile);
            return !resp.Contains("statusSeverity=\"Error\"");
        }
        #endregion
    }

    /// <summary>
    /// The fields a debit and a credit line of a journal entry share, in qbXML order.
    /// </summary>
    public class JournalLine
    {
        #region Public Properties
        public string TxnLineID { get; set; }
        public AccountRef AccountRef { get; set; }
        public string Amount { get; set; }
        public string Memo { get; set; }
        public EntityRef EntityRef { get; set; }
        public ClassRef ClassRef { get; set; }
        public ItemSalesTaxRef ItemSalesTaxRef { get; set; }
        public string BillableStatus { get; set; }

        /// <summary>
        /// The line's place among the lines of its entry (1, 2, ...).
        /// </summary>
        [XmlIgnore]
        public string Sequence { get; set; }
        #endregion
    }

    /// <summary>
    /// A debit line of a journal entry.
    /// </summary>
    [XmlRoot("JournalDebitLine", Namespace = "", IsNullable = false)]
    public class JournalDebitLine : JournalLine
    {
    }

    /// <summary>
    /// A credit line of a journal entry.
    /// </summary>
    [XmlRoot("JournalCreditLine", Namespace = "", IsNullable = false)]
    public class JournalCreditLine : JournalLine
    {
    }
}
