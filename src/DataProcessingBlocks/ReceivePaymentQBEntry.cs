/*
 * Holds one receive-payment record and sends it to a QuickBooks desktop company file as a qbXML
 * ReceivePaymentAddRq or ReceivePaymentModRq. It can also look up an existing payment by reference
 * number. Sending works in three stages. The object is first serialized with XmlSerializer to a
 * temporary file under ProgramData, then read back, and the wrapper elements are stripped from it.
 * Next the fields are placed inside a qbXML envelope, and the response is parsed for errors.
 * Session tickets, the last TxnId, the log writers and the saved request/response files all live
 * in the shared CommonUtilities instance, which these methods read and update.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using System.Collections.ObjectModel;

using QuickBookEntities;
using System.IO;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The serialized root element carries this name. The export methods discard it by taking
    /// DocumentElement.InnerXml, so only the property elements reach the request.
    /// </summary>
    [XmlRoot("ReceivePaymentQBEntry", Namespace = "", IsNullable = false)]
    public class ReceivePaymentQBEntry
    {
        public ReceivePaymentQBEntry()
        {

        }
        QuickBookEntities.CustomerRef m_CustomerRef;
        QuickBookEntities.ARAccountRef m_ARAccountRef;
        /// <summary>
        /// Left null until a date is set. The TxnDate getter then yields null, and the serializer
        /// omits the element.
        /// </summary>
        string m_TxnDate = null;
        string m_RefNumber;
        string m_TotalAmount;
        string m_ExchangeRate;
        QuickBookEntities.PaymentMethodRef m_PaymentMethodRef;
        string m_Memo;
        QuickBookEntities.DepositToAccountRef m_DepositToAccountRef;
        string m_IsAutoApply;
        string m_IncludeRetElement = null;
        /// <summary>
        /// Defaults to DateTime.MinValue. It is only used for lookups in the collection class and
        /// is never serialized.
        /// </summary>
        private DateTime m_ReceivePaymentDate = new DateTime();
        string m_ApplyToInvoiceRef;
        string m_LinkToTxnID;
        /// <summary>
        /// XmlIgnore keeps this value out of the qbXML payload. It is only held for other code.
        /// </summary>
        [XmlIgnore]
        public string ApplyToInvoiceRef
        {
            get { return m_ApplyToInvoiceRef; }
            set { m_ApplyToInvoiceRef = value; }
        }

        public QuickBookEntities.CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        public QuickBookEntities.ARAccountRef ARAccountRef
        {
            get { return m_ARAccountRef; }
            set { m_ARAccountRef = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string TxnDate
        {
            // Returns the stored text unchanged only when it parses as a date later than
            // DateTime.MinValue. A null value converts to MinValue and returns null. An
            // unparseable value such as "" throws inside Convert.ToDateTime, and the catch returns
            // null. Either way a null return makes the serializer leave TxnDate out of the
            // request.
            get
            {
                try
                {
                    if (DateTime.Compare(Convert.ToDateTime(m_TxnDate), DateTime.MinValue) <= 0)
                    {
                        return null;
                    }
                    else
                        return System.Convert.ToString(m_TxnDate);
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
        public string TotalAmount
        {
            get { return m_TotalAmount; }
            set { m_TotalAmount = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string LinkToTxnID
        {
            get { return m_LinkToTxnID; }
            set { m_LinkToTxnID = value; }
        }

        public QuickBookEntities.PaymentMethodRef PaymentMethodRef
        {
            get { return m_PaymentMethodRef; }
            set { m_PaymentMethodRef = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public QuickBookEntities.DepositToAccountRef DepositToAccountRef
        {
            get { return m_DepositToAccountRef; }
            set { m_DepositToAccountRef = value; }
        }

        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string IsAutoApply
        {
            get { return m_IsAutoApply; }
            set { m_IsAutoApply = value; }
        }
        Collection<AppliedToTxnAdd> m_AppliedToTxnAdd = new Collection<AppliedToTxnAdd>();
        /// <summary>
        /// The collection is written inside an AppliedToTxnAddREM wrapper. The export methods
        /// delete that wrapper's tags so that each AppliedToTxnAdd becomes a direct child of the
        /// Add or Mod element.
        /// </summary>
        [System.Xml.Serialization.XmlArray("AppliedToTxnAddREM")]
        public Collection<AppliedToTxnAdd> AppliedToTxnAdd
        {
            get { return m_AppliedToTxnAdd; }
            set { this.m_AppliedToTxnAdd = value; }
        }

        [XmlIgnore]
        public string IncludeRetElement
        {
            get { return m_IncludeRetElement; }
            set { m_IncludeRetElement = value; }
        }

        [XmlIgnore]
        public DateTime ReceivePaymentDate
        {
            get { return m_ReceivePaymentDate; }
            set { m_ReceivePaymentDate = value; }
        }

        /// <summary>
        /// Sends this entry as a new payment. Error text is appended to statusMessage, and
        /// requestText receives the full qbXML request. Returns true only when a non-empty response
        /// comes back that contains no statusSeverity="Error". A response with only warnings
        /// therefore counts as success. rowcount goes into the requestID so that an error can be
        /// traced to its input row. AppName is passed to BeginSession when a desktop session is
        /// reopened.
        /// </summary>
        public bool ExportToQuickBooks(ref String statusMessage, ref String requestText, int rowcount, string AppName)
        {
            string strLog = string.Empty;
            strLog = "\r\n------------------------------------- ";
            strLog = strLog + "\r\nSTART  :  ExportToQuickBookst_1: RecievePayment Importing";
            CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);

            string Path = System.Windows.Forms.Application.StartupPath;
            string strFilepath;
            char ch = System.IO.Path.DirectorySeparatorChar;
            string sep = ch.ToString();
            // Gives a unique temporary file name from the current tick count. For example, a
            // startup path of C:\Program Files (x86)\App gives C:\Program Files
            // (x86)\App\<ticks>.xml before the rewrite below.
            strFilepath = Path + sep + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                    // The "(x86)" form is checked first. Replacing plain "Program Files" first
                    // would leave " (x86)" behind, producing C:\ProgramData (x86)\App. With the
                    // check, C:\Program Files (x86)\App becomes C:\ProgramData\App.
                    if (strFilepath.Contains("Program Files (x86)"))
                    {
                        strFilepath = strFilepath.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        strFilepath = strFilepath.Replace("Program Files", "ProgramData");
                    }
            }
            catch (Exception ex)
            {
                strLog = "\r\nExportToQuickBookst_2  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
            }

            try
            {
                // If serialization fails, the fields cannot become a request, so a mapping message
                // is appended and the method stops with false.
                ObjectXMLSerializer<ReceivePaymentQBEntry>.Save(this, strFilepath);
            }
            catch (Exception ex)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                strLog = "\r\nExportToQuickBookst_3  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                return false;
            }
           
            XmlDocument QBXMLDoc = new XmlDocument();
            QBXMLDoc.Load(strFilepath);
            // Reads the file back and keeps only the inner XML of the root, which is the
            // serialized property elements without the ReceivePaymentQBEntry wrapper.
            string ReceivePaymentAdd = QBXMLDoc.DocumentElement.InnerXml;
            // A fresh document is started, which becomes the outgoing request. The loaded one was
            // only needed for its inner XML.
            QBXMLDoc = new XmlDocument();

            // delete the xml which is created by the Serrialization
            try
            {
                // A failure to delete the temporary file is logged but does not stop the export.
                System.IO.File.Delete(strFilepath);
            }
            catch (Exception ex)
            {
                strLog = "\r\nExportToQuickBookst_4  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
            }

            try
            {

                //Create root nodes
                QBXMLDoc.AppendChild(QBXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                // The qbXML version comes from the shared SuportedVersion, so the request matches
                // the version the application targets.
                QBXMLDoc.AppendChild(QBXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement qbxmlEle = QBXMLDoc.CreateElement("QBXML");
                QBXMLDoc.AppendChild(qbxmlEle);
                XmlElement msgEle = QBXMLDoc.CreateElement("QBXMLMsgsRq");
                qbxmlEle.AppendChild(msgEle);
                // stopOnError makes QuickBooks stop processing the message set at the first
                // failing request.
                msgEle.SetAttribute("onError", "stopOnError");
                XmlElement ReceivePaymentEle = QBXMLDoc.CreateElement("ReceivePaymentAddRq");
                msgEle.AppendChild(ReceivePaymentEle);         //add ReceivePayment Node
                
                XmlElement ReceivePaymentAddEle = QBXMLDoc.CreateElement("ReceivePaymentAdd");
                ReceivePaymentEle.AppendChild(ReceivePaymentAddEle);

                //Remove the unmapped optional fields from XML.
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("<AppliedToTxnAddREM />", string.Empty);
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("<AppliedToTxnAddREM>", string.Empty);
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("</AppliedToTxnAddREM>", string.Empty);
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("<SetCreditREM />", string.Empty);
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("<SetCreditREM>", string.Empty);
                ReceivePaymentAdd = ReceivePaymentAdd.Replace("</SetCreditREM>", string.Empty);
                // Assigning InnerXml parses the edited string into child nodes of
                // ReceivePaymentAdd. Malformed text throws here and is caught below.
                ReceivePaymentAddEle.InnerXml = ReceivePaymentAdd;

                string strRefnumber = string.Empty;
            
                // If more than one RefNumber node is present, the last one wins. No RefNumber
                // leaves strRefnumber empty.
                foreach (XmlNode node in QBXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/ReceivePaymentAddRq/ReceivePaymentAdd"))
                {
                    if (node.SelectSingleNode("RefNumber") != null)
                    {
                        strRefnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                    }
                }
                if (strRefnumber != string.Empty)
                {
                    // The requestID is echoed back in the response and used as the error location.
                    // For example, RefNumber 1001 on row 5 gives "RefNumber :1001 RowNumber (By
                    // Refnumber) : 5". Without a RefNumber it reads "Row Number : 5".
                    ReceivePaymentEle.SetAttribute("requestID", "RefNumber :" + strRefnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
                }
                else
                {
                    ReceivePaymentEle.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
                }
                // requestText hands the complete request back to the caller through the ref
                // parameter.
                requestText = QBXMLDoc.OuterXml;
            }

            catch (Exception ex)
            {
                // A failure while building the envelope is only logged. Sending still goes ahead
                // with whatever QBXMLDoc holds at that point.
                strLog = "\r\nExportToQuickBookst_5 " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
            }

            string resp = string.Empty;
            string filePath = string.Empty;

            try
            {
                // SaveRequestFile returns a path. That path is later passed to SaveResponseFile so
                // that the request and response are stored together.
                filePath = CommonUtilities.GetInstance().SaveRequestFile(QBXMLDoc);
                // In desktop mode the existing session is closed and a new one is opened. The
                // fresh ticket is written back to QBSessionTicket before the request is sent with
                // it.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, QBXMLDoc.OuterXml);
                }
                else
                {
                    // In the other mode the stored ticketvalue is used without opening a session.
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, QBXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                strLog = "\r\nExportToQuickBookst_6 " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // An error mentioning a dialog box is shown to the user and ends the method with
                // false. The finally block still runs, but it does nothing because resp is empty.
                if (ex.Message.Contains("modal dialog box") || ex.Message.Contains("dialog box"))
                {
                    MessageBox.Show(ex.Message, "Weltevia Axis");
                    return false;
                }
                else
                {
                    // Any other send error leaves resp empty. Validation text is then added
                    // further down instead of a QuickBooks message.
                    resp = string.Empty;
                }
            }
            finally
            {
                if (resp != string.Empty)
                {
                    try
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(resp);

                        foreach (XmlNode oNodeLst in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ReceivePaymentAddRs"))
                        {
                            // Only responses with Error severity add text. Warnings and
                            // information are not reported.
                            if (oNodeLst.Attributes["statusSeverity"].Value.ToString() == "Error")
                            {
                                string strrowno = string.Empty;
                                try
                                {
                                    // A missing requestID is tolerated, and the error location is
                                    // then left blank.
                                    strrowno = oNodeLst.Attributes["requestID"].Value.ToString();
                                }
                                catch { };
                                // Splitting on '.' puts each sentence on its own line. For
                                // example, "Bad ref. Try again." gives "Bad ref", " Try again" and
                                // "", which becomes "Bad ref.\n Try again.\n". The empty piece
                                // adds nothing.
                                foreach (string item in (oNodeLst.Attributes["statusMessage"].Value.ToString()).Split('.'))
                                {
                                    if (item != "")
                                    {
                                        statusMessage = statusMessage + item + ".\n";
                                    }
                                    if (item == "")
                                    {
                                        statusMessage = statusMessage + item + "";
                                    }
                                }

                                statusMessage = statusMessage + "The Error location is " + strrowno;
                            }
                        }
                        foreach (XmlNode oNodeLst in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ReceivePaymentAddRs/ReceivePaymentRet"))
                        {
                            // A successful add returns a ReceivePaymentRet. Its TxnID is stored in
                            // the shared TxnId, and the last one wins if there are several.
                            CommonUtilities.GetInstance().TxnId = oNodeLst["TxnID"].InnerText;
                        }
                        // The response is saved next to the request file whose path
                        // SaveRequestFile returned.
                        CommonUtilities.GetInstance().SaveResponseFile(resp, filePath);
                    }
                    catch (Exception ex)
                    {
                        // A response that cannot be parsed is only logged. The severity test after
                        // the finally block still decides the result.
                        strLog = "\r\nExportToQuickBookst_7 " + ex.Message + "\r\n" + ex.StackTrace;
                        CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                    }
                }
            }

            // No response means the request never reached QuickBooks, so
            // ValidateMessageOfReceivePayment explains which fields are wrong. A response
            // containing an Error severity also returns false. Any other response returns true.
            if (resp == string.Empty)
            {
                try
                {
                    statusMessage = statusMessage + "\n ";
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfReceivePayment(this);
                    statusMessage = statusMessage + "\n ";
                }
                catch (Exception ex)
                {
                    strLog = "\r\nExportToQuickBookst_8 " + ex.Message + "\r\n" + ex.StackTrace;
                    CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                }
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries QuickBooks for payments with the given RefNumber and asks only for their TxnID.
        /// Returns the raw response text when it carries neither Error nor Warn severity. Returns
        /// an empty string in every other case, including send failures.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(outer);
            XmlElement inner = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            // The request element is a ReceivePaymentQueryRq, even though the variable is named
            // for credit memos.
            XmlElement CreditMemoQueryRqElement = inputXMLDoc.CreateElement("ReceivePaymentQueryRq");
            inner.AppendChild(CreditMemoQueryRqElement);
            //Set attributes RefNumber
            XmlElement RefNumberElement = inputXMLDoc.CreateElement("RefNumber");
            RefNumberElement.InnerText = RefNo;
            CreditMemoQueryRqElement.AppendChild(RefNumberElement);
            XmlElement includeRetElementForClassRef1 = inputXMLDoc.CreateElement("IncludeRetElement");
            CreditMemoQueryRqElement.AppendChild(includeRetElementForClassRef1).InnerText = "TxnID";
            string resp = string.Empty;
            try
            {
                // The session handling is the same as in ExportToQuickBooks. In desktop mode a new
                // session replaces the one in QBSessionTicket.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // Both branches return empty. The dialog-box case additionally shows the message
                // to the user.
                if (ex.Message.Contains("modal dialog box") || ex.Message.Contains("dialog box"))
                {
                    MessageBox.Show(ex.Message, "Weltevia Axis");
                    return string.Empty;
                }
                return string.Empty;
            }
            if (resp == string.Empty)
            {
                return string.Empty;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return string.Empty;
            }
            else if (resp.Contains("statusSeverity=\"Warn\""))
            {
                // A Warn severity also gives an empty result, so the caller cannot tell it apart
                // from an error or a failed send.
                return string.Empty;
            }
            return resp;
        }

        /// <summary>
        /// Sends this entry as an update to an existing payment. listID becomes the TxnID, and
        /// editSequence is the sequence value QuickBooks checks. The update reuses the serialize,
        /// strip and send steps of ExportToQuickBooks. It returns false on no response or an Error
        /// severity, and true otherwise.
        /// </summary>
        public bool UpdateReceivePaymentInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            string strLog = string.Empty;
            strLog = strLog + "\r\n------------------------------------- ";
            strLog = strLog + "\r\nSTART  :  UpdateReceivePaymentInQuickBooks_1: RecievePayment Updating";
            string Path = System.Windows.Forms.Application.StartupPath;
            string strFilepath;
            char ch = System.IO.Path.DirectorySeparatorChar;
            string sep = ch.ToString();
            // The temporary path is built the same way as in ExportToQuickBooks, including the
            // ProgramData rewrite.
            strFilepath = Path + sep + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                    if (strFilepath.Contains("Program Files (x86)"))
                    {
                        strFilepath = strFilepath.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        strFilepath = strFilepath.Replace("Program Files", "ProgramData");
                    }
            }
            catch (Exception ex)
            {
                strLog = "\r\nUpdateReceivePaymentInQuickBooks_2 " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
             }
            try
            {
                // A serialization failure is logged, and it adds the same mapping message before
                // returning false.
                ObjectXMLSerializer<ReceivePaymentQBEntry>.Save(this, strFilepath);
            }
            catch (Exception ex)
            {
                strLog = "\r\nUpdateReceivePaymentInQuickBooks_3 " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument QBXMLDoc = new XmlDocument();
             // The file is read back outside any try block, so a load failure here propagates to
             // the caller.
             QBXMLDoc.Load(strFilepath);
            
            string ReceivePaymentMod = string.Empty;

            try
            {
                // Only the property elements are kept. The temporary file is then deleted, and a
                // fresh request document is started.
                ReceivePaymentMod = QBXMLDoc.DocumentElement.InnerXml;

                QBXMLDoc = new XmlDocument();

                // delete the xml which is created by the Serrialization
                System.IO.File.Delete(strFilepath);
                //Create root nodes
                QBXMLDoc.AppendChild(QBXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                QBXMLDoc.AppendChild(QBXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement qbxmlEle = QBXMLDoc.CreateElement("QBXML");
                QBXMLDoc.AppendChild(qbxmlEle);
                XmlElement msgEle = QBXMLDoc.CreateElement("QBXMLMsgsRq");
                qbxmlEle.AppendChild(msgEle);
                msgEle.SetAttribute("onError", "stopOnError");
                XmlElement ReceivePaymentEle = QBXMLDoc.CreateElement("ReceivePaymentModRq");
                msgEle.AppendChild(ReceivePaymentEle);         //add ReceivePayment Node
                XmlElement ReceivePaymentModEle = QBXMLDoc.CreateElement("ReceivePaymentMod");
                ReceivePaymentEle.AppendChild(ReceivePaymentModEle);

                // The REM wrapper tags are removed so that their children sit directly under
                // ReceivePaymentMod.
                ReceivePaymentMod = ReceivePaymentMod.Replace("<ReceivePaymentPerItemREM>", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("</ReceivePaymentPerItemREM>", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("<AppliedToTxnAddREM />", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("<AppliedToTxnAddREM>", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("</AppliedToTxnAddREM>", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("<SetCreditREM />", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("<SetCreditREM>", string.Empty);
                ReceivePaymentMod = ReceivePaymentMod.Replace("</SetCreditREM>", string.Empty);
                // The Add element names the serializer produces are renamed to their Mod
                // counterparts, which a ReceivePaymentModRq expects.
                ReceivePaymentMod = ReceivePaymentMod.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
                ReceivePaymentMod = ReceivePaymentMod.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
                ReceivePaymentMod = ReceivePaymentMod.Replace("<ReceivePaymentLineAdd>", "<ReceivePaymentLineMod>");
                ReceivePaymentMod = ReceivePaymentMod.Replace("</ReceivePaymentLineAdd>", "</ReceivePaymentLineMod>");
                // Every ItemRef gets a TxnLineID of -1 placed directly in front of it.
                ReceivePaymentMod = ReceivePaymentMod.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");

                // The edited string is parsed into ReceivePaymentMod here. Malformed text throws
                // and is caught below.
                ReceivePaymentModEle.InnerXml = ReceivePaymentMod;
                
                string strRefnumber = string.Empty;
                foreach (XmlNode node in QBXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod"))
                {
                    if (node.SelectSingleNode("RefNumber") != null)
                    {
                        strRefnumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                    }
                }
                if (strRefnumber != string.Empty)
                {
                    // This follows the same requestID scheme as the add path, but the row label
                    // reads "By ReceivePaymentRefNumber".
                    ReceivePaymentEle.SetAttribute("requestID", "RefNumber :" + strRefnumber + " RowNumber (By ReceivePaymentRefNumber) : " + rowcount.ToString());
                }
                else
                {
                    ReceivePaymentEle.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
                }

                requestText = QBXMLDoc.OuterXml;


                //IsAutoApply tag is not sent while modifying.
                foreach (var node in QBXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod"))
                {
                    // When IsAutoApply is present, the first such node under ReceivePaymentMod is
                    // removed from the request.
                    if (((XmlNode)node).SelectSingleNode("IsAutoApply") != null)
                    {
                        XmlNode rmChild = QBXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod/IsAutoApply");
                        ReceivePaymentModEle.RemoveChild(rmChild);
                    }
                }

                ////Insert TxnID tag within request
                XmlNode firstTag = QBXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod").FirstChild;
                // TxnID is inserted before the first serialized field, and EditSequence is
                // inserted directly after it. Both therefore lead the Mod element, ahead of every
                // mapped field.
                XmlElement TxnID = QBXMLDoc.CreateElement("TxnID");
                QBXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod").InsertBefore(TxnID, firstTag).InnerText = listID;
                ////Insert EditSequence tag within request
                XmlElement EditSequence = QBXMLDoc.CreateElement("EditSequence");
                QBXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ReceivePaymentModRq/ReceivePaymentMod").InsertAfter(EditSequence, TxnID).InnerText = editSequence;
            

            }
            catch (Exception ex)
            {
                // A failure anywhere while building the request is only logged, and sending still
                // proceeds.
                strLog = "\r\nUpdateReceivePaymentInQuickBooks_4 " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
            }
          
            string resp = string.Empty;
            string filePath = string.Empty;

            try
            {
                // The request is saved and sent with the same desktop or ticket logic as the add
                // path.
                filePath = CommonUtilities.GetInstance().SaveRequestFile(QBXMLDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, QBXMLDoc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, QBXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                strLog = "\r\nnUpdateReceivePaymentInQuickBooks_5  " + ex.Message + "\r\n" + ex.StackTrace;
                CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // A dialog-box error is shown to the user and returns false. Other errors leave
                // resp empty.
                if (ex.Message.Contains("modal dialog box") || ex.Message.Contains("dialog box"))
                {
                    MessageBox.Show(ex.Message, "Weltevia Axis");
                    return false;
                }
                else
                {
                    resp = string.Empty;
                }
            }
            finally
            {
                try
                {
                    if (resp != string.Empty)
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(resp);

                        foreach (XmlNode oNodeLst in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ReceivePaymentModRs"))
                        {
                            string statusSeverity = string.Empty;
                            try
                            {
                                // A missing statusSeverity attribute is treated as an empty
                                // string, so that record adds no error text.
                                statusSeverity = oNodeLst.Attributes["statusSeverity"].Value.ToString();
                            }
                            catch { };
                            if (statusSeverity == "Error")
                            {
                                string strrowno = string.Empty;
                                try
                                {
                                    strrowno = oNodeLst.Attributes["requestID"].Value.ToString();
                                }
                                catch { };
                                // Sentences are split and appended exactly as in the add path.
                                foreach (string item in (oNodeLst.Attributes["statusMessage"].Value.ToString()).Split('.'))
                                {
                                    if (item != "")
                                    {
                                        statusMessage = statusMessage + item + ".\n";
                                    }
                                    if (item == "")
                                    {
                                        statusMessage = statusMessage + item + "";
                                    }

                                }
                                statusMessage = statusMessage + "The Error location is " + strrowno;
                            }
                        }
                        // A successful modify also updates the shared TxnId from the returned
                        // record.
                        foreach (XmlNode oNodeLst in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ReceivePaymentModRs/ReceivePaymentRet"))
                        {
                            CommonUtilities.GetInstance().TxnId = oNodeLst["TxnID"].InnerText;
                        }
                        CommonUtilities.GetInstance().SaveResponseFile(resp, filePath);
                    }
                }
                catch (Exception ex)
                {
                    strLog = "\r\nnUpdateReceivePaymentInQuickBooks_6  " + ex.Message + "\r\n" + ex.StackTrace;
                    CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                }

            }
            // The outcome rules are the same as in ExportToQuickBooks. No response adds validation
            // text and returns false. Error severity returns false. Anything else returns true.
            if (resp == string.Empty)
            {
                try
                {
                    statusMessage = statusMessage + "\n ";
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfReceivePayment(this);
                    statusMessage = statusMessage + "\n ";
                }
                catch (Exception ex)
                {
                    strLog = "\r\nnUpdateReceivePaymentInQuickBooks_7  " + ex.Message + "\r\n" + ex.StackTrace;
                    CommonUtilities.GetInstance().writeReceivePaymentErrorLog(strLog);
                }
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
    }
}
