/*
 * Holds the fields of one statement charge, turns them into qbXML and sends them to QuickBooks
 * through the shared CommonUtilities request processor. ExportToQuickBooks and
 * UpdateChargeInQuickBooks both serialize the object to a temporary file, read back the root's
 * inner XML, wrap it in a ChargeAddRq or ChargeModRq envelope, send it, and append any error text
 * from the response to statusMessage. CheckAndGetRefNoExistsInQuickBooks queries by RefNumber and
 * returns the TxnID and EditSequence pair that UpdateChargeInQuickBooks takes as listID and
 * editSequence. In desktop mode each request first ends the stored session and begins a new one.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using DataProcessingBlocks;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;
using System.Collections;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Receprestensts Add Statement Charges request
    /// </summary>
    [XmlRootAttribute("StatementChargesQBEntry", Namespace = "", IsNullable = false)]
    public class StatementChargesQBEntry
    {
        private CustomerRef m_CustomerRef;
        /// <summary>
        /// Dates are kept as raw text. TxnDate, BilledDate and DueDate are checked only when read,
        /// so any string can be stored.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        /// <summary>
        /// The &lt;ItemRef&gt; text this produces in the serialized body is what
        /// UpdateChargeInQuickBooks searches for when it inserts TxnLineID.
        /// </summary>
        private ItemRef m_ItemRef;
        private InventorySiteRef m_InventorySiteRef;
        private string m_Quantity;
        private string m_UnitOfMeasure;
        private string m_Rate;
        private string m_Amount;
        private string m_Desc;
        private ARAccountRef m_ARAccountRef;
        private ClassRef m_ClassRef;
        private string m_BilledDate;
        private string m_DueDate;
        /// <summary>
        /// getter and setter for customer Reference
        /// </summary>
        public CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        /// <summary>
        /// getter & setter for TxnDate
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null string, so an unset
                    // date returns null and XmlSerializer then writes no TxnDate element. Text
                    // that cannot be parsed, such as "13/45/2020", throws and is also turned into
                    // null by the catch.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;
                    // A value that parses is returned as its original text, not reformatted, so
                    // QuickBooks receives the exact format that was set.
                    return Convert.ToString(m_TxnDate);
                }
                catch
                {
                    return null;
                }
            }
            set { m_TxnDate = value; }
        }
        /// <summary>
        /// getter and setter for RefNumber
        /// </summary>
        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }
        
        /// <summary>
        /// Getter & setter for ItemReference
        /// </summary>
        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }
        public InventorySiteRef InventorySiteRef
        {
            get { return m_InventorySiteRef; }
            set { m_InventorySiteRef = value; }
        }
        /// <summary>
        /// getter & setter for quantity
        /// </summary>
        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        /// <summary>
        /// getter & setter Unit of measure
        /// </summary>
        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        /// <summary>
        /// getter & setter for Rate
        /// </summary>
        public string Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }
        /// <summary>
        /// getter & setter for Amount
        /// </summary>
        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }
        /// <summary>
        /// getter & setter for item desc
        /// </summary>
        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }
       /// <summary>
        /// getter &setter for ARAccountref
        /// AR Accountname ,using full name
        /// </summary>
        public ARAccountRef ARAccountRef
        {
            get { return m_ARAccountRef; }
            set { m_ARAccountRef = value; }
        }
        /// <summary>
        /// getter & setter for Classname
        /// Name of class. Use full name.
        /// </summary>
        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }
        /// <summary>
        /// getter & setter for Billeddate
        /// </summary>
        [XmlElement(DataType = "string")]
        public string BilledDate
        {
            get
            {
                try
                {
                    // Same rule as TxnDate: null, MinValue or text that cannot be parsed yields
                    // null, and the element is then left out of the request.
                    if (Convert.ToDateTime(m_BilledDate) <= DateTime.MinValue)
                        return null;
                    return Convert.ToString(m_BilledDate);
                }
                catch
                {
                    return null;
                }
            }
            set { m_BilledDate = value; }
        }
        /// <summary>
        /// getter & setter for DueDate
        /// </summary>
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {
                try
                {
                    // Follows the same rule as BilledDate, so an invalid due date is left out of
                    // the request instead of being sent.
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
        private OverrideItemAccountRef m_OverrideItemAccountRef;
        public OverrideItemAccountRef OverrideItemAccountRef
        {
            get { return m_OverrideItemAccountRef; }
            set { m_OverrideItemAccountRef = value; }
        }
        
        /// <summary>
        /// Date used to match charge entries
        /// </summary>
        private DateTime m_EstimateDate;
         /// <summary>
         /// XmlIgnore keeps this date out of the serialized request. It serves
         /// ChargeQBEntryCollection.FindChargeEntry, which compares only its Date part.
         /// </summary>
         [XmlIgnore]
        public DateTime EstimateDate
        {
            get
            {
                try
                {
                    // Whatever the TxnDate conversion gives or throws, the getter returns the
                    // stored EstimateDate.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                    { }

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
        /// Returns true only when QuickBooks answered and the answer contains no
        /// statusSeverity="Error". rowcount is used only to label the request. statusMessage is
        /// only ever appended to, so it gathers text across calls.
        /// </summary>
        public bool ExportToQuickBooks(ref String statusMessage, ref String requestText, int rowcount, string AppName)
        {

            string xmlFilePath = Application.StartupPath;
            char ch = Path.DirectorySeparatorChar;
            String path = ch.ToString();
            // Builds a unique file name from the current tick count next to the executable, for
            // example "C:\Program Files (x86)\App\<ticks>.xml".
            xmlFilePath = xmlFilePath + path + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // Moves the file out of the install folder. The "(x86)" form is tested first
                // because replacing only "Program Files" would turn "C:\Program Files (x86)\App"
                // into "C:\ProgramData (x86)\App" instead of "C:\ProgramData\App".
                if (xmlFilePath.Contains("Program Files (x86)"))
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            // If serialization throws, nothing is sent and the caller gets false along with a
            // mapping message.
            try
            {
                // serializing StatementChargesQBEntry object to QBXML
                ObjectXMLSerializer<StatementChargesQBEntry>.Save(this, xmlFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlFilePath);
            // Only the children of the root element are kept, so the StatementChargesQBEntry
            // wrapper tag never reaches QuickBooks. These children become the body of ChargeAdd
            // below.
            String qbXMLMsgsRqInnerxml = xmldoc.DocumentElement.InnerXml;
            xmldoc = new XmlDocument();

            try
            {
                // The temporary file is removed once it has been read. A failed delete is ignored
                // and the request still goes out.
                File.Delete(xmlFilePath);
            }
            catch (Exception)
            {

            }
            // Writing the request in QB SDK 2.
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(outer);
            XmlElement connector = xmldoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(connector);
            // stopOnError makes QuickBooks stop at the first failing request in this message set.
            connector.SetAttribute("onError", "stopOnError");
            XmlElement InvAdd = xmldoc.CreateElement("ChargeAddRq");
            connector.AppendChild(InvAdd);
            XmlElement InvAddRq = xmldoc.CreateElement("ChargeAdd");
            InvAdd.AppendChild(InvAddRq);
            // Setting InnerXml parses the serialized fields into child elements of ChargeAdd.
            InvAddRq.InnerXml = qbXMLMsgsRqInnerxml;
            String refNo = String.Empty;
            //get RefNumber and set requestID
            foreach (XmlNode chkIdNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRq/ChargeAddRq/ChargeAdd"))
            {
                if (chkIdNode.SelectSingleNode("RefNumber") != null)
                {
                    refNo = chkIdNode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            // The requestID comes back on the response and is read there to show where an error
            // happened. For example, RefNumber "1001" at row 5 gives "RefNumber :1001 RowNumber
            // (By Refnumber) : 5", and with no RefNumber the result is just "Row Number : 5".
            if (refNo != String.Empty)
            {
                InvAdd.SetAttribute("requestID", "RefNumber :" + refNo + " RowNumber (By Refnumber) : " + rowcount.ToString());
            }
            else
            {
                InvAdd.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // Hands the full outgoing request back to the caller, even if sending fails later.
            requestText = xmldoc.OuterXml;
            String reqXML = String.Empty;
            String resp = String.Empty;
            // The value returned by SaveRequestFile is kept in reqXML and later paired with the
            // response through SaveResponseFile.
            try
            {
                // Save ChargeAdd request to a local directory
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(xmldoc);
                // In desktop mode the stored session is ended and a new one is begun on every
                // call, replacing QBSessionTicket in CommonUtilities before the request is
                // processed. Other modes reuse ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldoc.OuterXml);
               
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // A failure while sending is only logged. resp stays empty, and that case is
                // reported below through ValidMessageofCharge.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs in finally, so it runs whether or not sending threw. An empty resp skips
                // all parsing and saving.
                if (resp != String.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ChargeAddRs"))
                    {
                        String sStatusSeverity = String.Empty;
                        try
                        {
                            // If the statusSeverity attribute is missing, the severity stays empty
                            // and the response is not treated as an error.
                            sStatusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (sStatusSeverity == "Error")
                        {
                            String sRequestID = String.Empty;
                            try
                            {
                                sRequestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The QuickBooks message is split into sentences, each ended with
                            // ".\n". For example, "Bad value. Check field." yields "Bad value.\n
                            // Check field.\n", and the empty piece after the last period adds
                            // nothing.
                            foreach (String message in  oNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            { 
                                if(message!="")
                                    statusMessage += (message + ".\n");
                                if (message == "")
                                    statusMessage += message;
                            }
                            // Appends the requestID built above, so the message shows which row
                            // failed.
                            statusMessage += ("The Error location is " + sRequestID);
                        }
                    }
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ChargeAddRs/ChargeRet"))
                    {
                        // Stores the TxnID of the created charge in CommonUtilities.TxnId. When
                        // there are several ChargeRet nodes, the last one wins.
                        CommonUtilities.GetInstance().TxnId = oNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, reqXML);
                }
            }
            // An empty response means no answer arrived, so ValidMessageofCharge supplies the
            // explanation instead of QuickBooks.
            if (resp == String.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofCharge(this);
                statusMessage += "\n ";
                return false;
            }          
                       
             
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                // Only an Error severity anywhere in the raw response text returns false, so
                // warnings still count as success.
                return false;
            }
            return true;
        }

        // This method checks if the charge exists in QuickBooks
        public Hashtable CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            // Holds at most one entry, with TxnID as the key and EditSequence as the value. It
            // stays empty whenever the charge is not found or anything goes wrong.
            Hashtable htRetIDAndEditSeq = new Hashtable();

            // Build the request
            XmlDocument inputXMLDoc = new XmlDocument();
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The query is built in memory without a temporary file, using the same envelope and
            // version as the add and mod requests.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement chargeQueryRq = inputXMLDoc.CreateElement("ChargeQueryRq");
            qbXMLMsgsRq.AppendChild(chargeQueryRq);
            XmlElement refNumber = inputXMLDoc.CreateElement("RefNumber");
            // RefNumber is the only filter set on the query.
            refNumber.InnerText = RefNo;
            chargeQueryRq.AppendChild(refNumber);
            XmlElement includeRetElement = inputXMLDoc.CreateElement("IncludeRetElement");
            // Limits the returned fields to TxnID and EditSequence to keep the response small.
            includeRetElement.InnerText = "TxnID";
            chargeQueryRq.AppendChild(includeRetElement);
            // AppendChild returns the new node, so this second IncludeRetElement is added and
            // filled in one statement.
            chargeQueryRq.AppendChild(inputXMLDoc.CreateElement("IncludeRetElement")).InnerText = "EditSequence";

            // Do the request
            String resp = String.Empty;
            try
            {
                // Uses the same session handling as ExportToQuickBooks: in desktop mode the stored
                // session is ended and a new one begun before the query is sent.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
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
                // A failure to send, or an empty response, returns the empty table instead of
                // throwing.
                return htRetIDAndEditSeq;
            }
            if (resp == String.Empty)
            {
                return htRetIDAndEditSeq;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return htRetIDAndEditSeq;
            }
            else if (resp.Contains("statusSeverity=\"Warn\""))
            {
                // A warning is treated like an error here: the charge is reported as not found.
                return htRetIDAndEditSeq;
            }

            // Parse the response
            String txnID = "";
            String editSequence = "";
            XmlDocument outputXMLDoc = new XmlDocument();
            outputXMLDoc.LoadXml(resp);
            // If several charges come back, each pass of the loop overwrites the values, so the
            // last ChargeRet supplies the pair.
            foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ChargeQueryRs/ChargeRet"))
            {
                if (oNode.SelectSingleNode("TxnID") != null)
                    txnID = oNode.SelectSingleNode("TxnID").InnerText.ToString();
                if (oNode.SelectSingleNode("EditSequence") != null)
                    editSequence = oNode.SelectSingleNode("EditSequence").InnerText.ToString();
            }
            // A ChargeMod needs both values, so a pair with either part missing is not returned.
            if (txnID != String.Empty && editSequence != String.Empty)
                htRetIDAndEditSeq.Add(txnID, editSequence);
            return htRetIDAndEditSeq;
        }

        // This method updates the charge in QuickBooks
        public bool UpdateChargeInQuickBooks(ref String statusMessage, ref String requestText, int rowcount, string AppName, String listID, String editSequence)
        {
            // Sends the current fields as a ChargeMod for the existing transaction listID, whose
            // editSequence must match the one QuickBooks holds. It returns true or false on the
            // same rules as ExportToQuickBooks.
            string xmlFilePath = Application.StartupPath;
            char ch = Path.DirectorySeparatorChar;
            String path = ch.ToString();
            xmlFilePath = xmlFilePath + path + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // Applies the same ProgramData redirection as ExportToQuickBooks, so "Program
                // Files (x86)" is replaced before plain "Program Files".
                if (xmlFilePath.Contains("Program Files (x86)"))
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                // serializing StatementChargesQBEntry object to QBXML
                ObjectXMLSerializer<StatementChargesQBEntry>.Save(this, xmlFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.Load(xmlFilePath);
            String qbXMLMsgsRqInnerxml = xmldoc.DocumentElement.InnerXml;
            xmldoc = new XmlDocument();
            // This delete is not wrapped in a try, so an exception from it leaves the method
            // before anything is sent.
            File.Delete(xmlFilePath);

            // Building the request
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(outer);
            XmlElement connector = xmldoc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(connector);

            connector.SetAttribute("onError", "stopOnError");
            XmlElement InvAdd = xmldoc.CreateElement("ChargeModRq");
            connector.AppendChild(InvAdd);
            XmlElement InvAddRq = xmldoc.CreateElement("ChargeMod");
            InvAdd.AppendChild(InvAddRq);
            // A TxnLineID of -1 is placed before every "<ItemRef>" text in the serialized body,
            // which a qbXML mod request reads as a line to add rather than an existing line to
            // change.
            qbXMLMsgsRqInnerxml = qbXMLMsgsRqInnerxml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            InvAddRq.InnerXml = qbXMLMsgsRqInnerxml;
            String refNo = String.Empty;
            //get RefNumber and set requestID
            foreach (XmlNode chkIdNode in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRq/ChargeModRq/ChargeMod"))
            {
                if (chkIdNode.SelectSingleNode("RefNumber") != null)
                {
                    refNo = chkIdNode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (refNo != String.Empty)
            {
                // For example, RefNumber "1001" at row 5 gives "RefNumber :1001 RowNumber (By
                // EstimateRefNumber) : 5".
                InvAdd.SetAttribute("requestID", "RefNumber :" + refNo + " RowNumber (By EstimateRefNumber) : " + rowcount.ToString());
            }
            else
            {
                InvAdd.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // requestText is captured before TxnID and EditSequence are inserted, so it does not
            // show them.
            requestText = xmldoc.OuterXml;
            // TxnID and EditSequence must open ChargeMod. TxnID, filled from listID, goes before
            // the current first child, and EditSequence goes right after TxnID, so the body starts
            // with TxnID, then EditSequence, then the serialized fields.
            XmlNode oldNode = xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ChargeModRq/ChargeMod").FirstChild;
            XmlElement lineID = xmldoc.CreateElement("TxnID");
            xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ChargeModRq/ChargeMod").InsertBefore(lineID, oldNode).InnerText = listID;
            XmlElement editSequenceElement = xmldoc.CreateElement("EditSequence");
            xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ChargeModRq/ChargeMod").InsertAfter(editSequenceElement, lineID).InnerText = editSequence;

            String reqXML = String.Empty;
            String resp = String.Empty;
            try
            {
                // Save StatementChargesMod  to a local directory
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(xmldoc);
                // Uses the same session handling as the add request: in desktop mode the session
                // is restarted and QBSessionTicket replaced before the request is sent.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldoc.OuterXml);
                 
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // As in ExportToQuickBooks, a send failure is only logged and shows up as an empty
                // response.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (resp != String.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resp);
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ChargeModRs"))
                    {
                        String sStatusSeverity = String.Empty;
                        try
                        {
                            sStatusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (sStatusSeverity == "Error")
                        {
                            String sRequestID = String.Empty;
                            try
                            {
                                sRequestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // Splits the error text into sentences the same way as
                            // ExportToQuickBooks, so "Bad value. Check field." becomes two lines
                            // each ending in ".\n".
                            foreach (String message in oNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                    statusMessage += (message + ".\n");
                                if (message == "")
                                    statusMessage += message;
                            }
                            statusMessage += ("The Error location is " + sRequestID);
                        }
                    }
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ChargeModRs/ChargeRet"))
                    {
                        // Stores the modified charge's TxnID in CommonUtilities.TxnId. When there
                        // are several ChargeRet nodes, the last one wins.
                        CommonUtilities.GetInstance().TxnId = oNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, reqXML);
                }
            }
            // With no response, ValidMessageofCharge describes the charge's data instead.
            if (resp == String.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofCharge(this);
                statusMessage += "\n ";
                return false;
            }

            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                // Only Error severity fails, so warnings still return true.
                return false;
            }
            return true;
        }
    }
}
