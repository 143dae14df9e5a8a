/*
 * Holds the customer fields of one mapped row and sends them to QuickBooks as a qbXML CustomerAdd
 * or CustomerMod request. Each send serializes the object with XmlSerializer to a temporary file,
 * reads back the root's inner XML and deletes the file. It then strips the REM wrapper elements
 * that the XmlArray attributes create and places the remaining elements under a freshly built
 * QBXML envelope. The request goes through the shared CommonUtilities request processor, either in
 * a newly opened session or under an existing ticket. The response is checked for error statuses
 * and the returned ListID, and results come back as a bool plus text appended to the caller's
 * statusMessage.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuickBookEntities;
using System.Windows.Forms;
using System.IO;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Root element name used during serialization. The send methods discard this root and keep
    /// only its children.
    /// </summary>
    [XmlRoot("CustomerQBEntry", Namespace = "", IsNullable = false)]
    public class CustomerQBEntry
    {
        /// <summary>
        /// Raw date text as set by the mapping. The matching properties return it only when it
        /// parses as a date after DateTime.MinValue.
        /// </summary>
        private string m_OpenBalanceDate;
        private string m_JobStartDate;
        private string m_JobProjectedEndDate;
        private string m_JobEndDate;

        // Mapping Fields 
        public string Name { get; set; }
        public string IsActive { get; set; }
        /// <summary>
        /// Reference objects marked XmlElement are written as nested elements. A null reference is
        /// left out of the output.
        /// </summary>
        [XmlElement]
        public ParentRef ParentRef { get; set; }
        public string CompanyName { get; set; }
        public string Salutation { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// XmlArray wraps each collection in an element ending in REM. The send methods delete
        /// those wrapper tags, so the items sit directly under CustomerAdd or CustomerMod.
        /// </summary>
        [XmlArray("BillAddressREM")]
        public Collection<BillAddress> BillAddress { get; set; } = new Collection<BillAddress>();
        [XmlArray("ShipAddressREM")]
        public Collection<ShipAddress> ShipAddress { get; set; } =new Collection<ShipAddress>();
        public string Phone{ get; set; }
        public string AltPhone{ get; set; }
        public string Fax{ get; set; }
        public string Email{ get; set; }
        public string Contact { get; set; }
        public string AltContact { get; set; } 

        [XmlElement]
        public CustomerTypeRef CustomerTypeRef { get; set; }
        [XmlElement]
        public TermsRef TermsRef { get; set; }
        [XmlElement]
        public SalesRepRef SalesRepRef { get; set; }
        /// <summary>
        /// OpenBalance, CreditLimit and similar amounts are strings, so the text is passed on as
        /// set, with no numeric check.
        /// </summary>
        public string OpenBalance { get; set; }
        [XmlElement]
        public ClassRef ClassRef { get; set; }
        public string Notes { get; set; }
        //** Additional note
        [XmlElement]
        public AdditionalNotes AdditionalNotes { get; set; } 
        public string JobTitle { get; set; } 
        [XmlArray("ShipToAddressREM")]
        public Collection<ShipToAddress> ShipToAddress { get; set; } = new Collection<ShipToAddress>();
        public string Cc { get; set; }
        [XmlArray("AdditionalContactREM")]
        public Collection<AdditionalContactRef> AdditionalContactRef { get; set; } = new Collection<AdditionalContactRef>();
        public string PreferredDeliveryMethod { get; set; }
        public string TaxRegistrationNumber { get; set; }
        /// <summary>
        /// The getter filters the stored text. Null converts to DateTime.MinValue and yields null.
        /// Text that Convert.ToDateTime cannot parse throws and yields null. Any other text is
        /// returned unchanged. A null result keeps the element out of the serialized XML, so an
        /// unset or unreadable date is simply not sent.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string OpenBalanceDate
        {
            get
            {
                try
                {
                    // Parsing uses the current culture, so whether a given text counts as a date
                    // depends on the machine's regional settings.
                    if (Convert.ToDateTime(this.m_OpenBalanceDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(this.m_OpenBalanceDate);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_OpenBalanceDate = value;
            }
        }
        [XmlElement]
        public SalesTaxCodeRef SalesTaxCodeRef { get; set; }
        [XmlElement]
        public ItemSalesTaxRef ItemSalesTaxRef { get; set; }
        public string SalesTaxCountry { get; set; }
        public string ResaleNumber { get; set; }
        public string AccountNumber { get; set; }
        public string CreditLimit { get; set; }
        [XmlElement]
        public PreferredPaymentMethodRef PreferredPaymentMethodRef { get; set; }
        [XmlArray("CreditCardInfoREM")]
        public Collection<CreditCardInfo> CreditCardInfo { get; set; }=new Collection<CreditCardInfo>();

        public string JobStatus { get; set; } 
        /// <summary>
        /// Same filtering as OpenBalanceDate: null or unparsable text reads back as null and is
        /// left out of the request.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string JobStartDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(this.m_JobStartDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(this.m_JobStartDate);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_JobStartDate = value;
            }
        }

        /// <summary>
        /// Same null-or-unparsable filtering as the other date properties.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string JobProjectedEndDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(this.m_JobProjectedEndDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(this.m_JobProjectedEndDate);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_JobProjectedEndDate = value;
            }
        }

        /// <summary>
        /// Same null-or-unparsable filtering as the other date properties.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string JobEndDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(this.m_JobEndDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(this.m_JobEndDate);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_JobEndDate = value;
            }
        }
        public string JobDesc { get; set; }
        [XmlElement]
        public JobTypeRef JobTypeRef { get; set; }
        [XmlElement]
        public PriceLevelRef PriceLevelRef { get; set; }
        public string ExternalGUID { get; set; }
        [XmlElement]
        public CurrencyRef CurrencyRef { get; set; }

        /// <summary>
        /// Sends this customer as a CustomerAdd request. Returns true only when a non-empty
        /// response contains no statusSeverity="Error" text anywhere. statusMessage is only
        /// appended to, never cleared, so the caller can collect messages across rows. requestText
        /// receives the full request XML. After a successful add, the returned ListID is left in
        /// CommonUtilities.TxnId.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string AssemPath = Application.StartupPath;
            // The temporary file name is the startup folder plus the current tick count, as in
            // <startup folder>\<ticks>.xml, so successive calls get distinct names.
            string responceFile = AssemPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The (x86) form is checked first. Replacing plain "Program Files" in "C:\Program
                // Files (x86)\App" would give "C:\ProgramData (x86)\App" instead of
                // "C:\ProgramData\App". Paths outside Program Files are left as they are.
                if (responceFile.Contains("Program Files (x86)"))
                {
                    responceFile = responceFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    responceFile = responceFile.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                // A serialization failure, such as one caused by invalid mapped data, ends the
                // export here with a message and false, before QuickBooks is contacted.
                ObjectXMLSerializer<CustomerQBEntry>.Save(this, responceFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument Xdoc = new XmlDocument();
            Xdoc.Load(responceFile);
            // Keeps only the children of the CustomerQBEntry root, so they can be placed under
            // CustomerAdd instead.
            string xmldata = Xdoc.DocumentElement.InnerXml;

            Xdoc = new XmlDocument();

            try
            {
                // The temporary file is not needed once its content is in xmldata. A failed delete
                // is ignored and the export goes on.
                System.IO.File.Delete(responceFile);
            }
            catch (Exception ex)
            {
                ex.GetBaseException();
            }
            // Builds the qbXML envelope: the declaration, then the qbxml processing instruction
            // carrying the supported version from CommonUtilities, then
            // QBXML/QBXMLMsgsRq/CustomerAddRq/CustomerAdd.
            Xdoc.AppendChild(Xdoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            Xdoc.AppendChild(Xdoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = Xdoc.CreateElement("QBXML");
            Xdoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = Xdoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError tells QuickBooks to stop processing the message set at the first failing
            // request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement custAddRq = Xdoc.CreateElement("CustomerAddRq");
            qbXMLMsgsRq.AppendChild(custAddRq);
            XmlElement custAdd = Xdoc.CreateElement("CustomerAdd");
            custAddRq.AppendChild(custAdd);

            // Both forms are removed: the self-closing tag written for an empty collection and the
            // open/close pair. Items then become direct children of CustomerAdd, and an empty
            // collection leaves nothing behind. Example:
            // <BillAddressREM><BillAddress>…</BillAddress></BillAddressREM> becomes
            // <BillAddress>…</BillAddress>.
            xmldata = xmldata.Replace("<BillAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<BillAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</BillAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<ShipAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<ShipAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</ShipAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<CreditCardInfoREM />", string.Empty);
            xmldata = xmldata.Replace("<CreditCardInfoREM>", string.Empty);
            xmldata = xmldata.Replace("</CreditCardInfoREM>", string.Empty);
            xmldata = xmldata.Replace("<ShipToAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<ShipToAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</ShipToAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<AdditionalContactREM />", string.Empty);
            xmldata = xmldata.Replace("<AdditionalContactREM>", string.Empty);
            xmldata = xmldata.Replace("</AdditionalContactREM>", string.Empty);
            // Setting InnerXml parses the stripped text into child nodes. A parse error throws an
            // XmlException to the caller, since no try block surrounds this line.
            custAdd.InnerXml = xmldata;
            string responseData = string.Empty;

            // OuterXml of the document includes the declaration and the processing instruction.
            requestText = Xdoc.OuterXml;
            string RequestFIleName = string.Empty;
            string responseFile = string.Empty;
            try

            {
                // The request is saved first, and its file name is reused below to pair the saved
                // response with it.
                RequestFIleName = CommonUtilities.GetInstance().SaveRequestFile(Xdoc);

                // With the desktop option set, the current session is ended and a new one is begun
                // under AppName with whatever company file is open, and its ticket is stored back
                // in CommonUtilities. Otherwise the existing ticketvalue is used as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, Xdoc.OuterXml);
                }
                else
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, Xdoc.OuterXml);

            }
            catch (Exception ex)
            {
                // A failed call is logged and leaves responseData empty, which leads to a false
                // return with a validation message below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // This block runs even after a logged exception, but it parses only when a
                // response arrived.
                if (responseData != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseData);
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                    {
                        // Status CHeck for error
                        string strstatusSeverity = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute throws and is ignored. The
                            // severity then stays empty, and the node is not treated as an error.
                            strstatusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (strstatusSeverity == "Error")
                        {

                            string strrequestID = string.Empty;
                            try { strrequestID = oNode.Attributes["requestID"].Value.ToString(); }
                            catch { }

                            statusMessage = statusMessage + "\n ";
                            // The message is split on periods, and each non-empty piece goes on
                            // its own line with its period restored. Example: "Name is blank.
                            // Check row." splits into "Name is blank", " Check row" and "", giving
                            // "Name is blank.\n Check row.\n". The empty piece adds nothing.
                            string[] sstatus = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (String st in sstatus)
                            {
                                if (st != "")
                                    statusMessage = statusMessage + st + ".\n";
                                if (st == "")
                                    statusMessage = statusMessage + st + "";
                            }
                            // requestID marks the failing request; it stays empty when the
                            // attribute is absent.
                            statusMessage = statusMessage + "The Error location is " + strrequestID;
                        }
                    }


                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs/CustomerRet"))
                    {
                        // The created customer's ListID is stored in the shared TxnId for the
                        // caller to read. If several CustomerRet nodes are returned, the last one
                        // wins.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;

                    }
                    // Save Response File
                    CommonUtilities.GetInstance().SaveResponseFile(responseData, RequestFIleName);
                }

            }
            // No response at all, whether from an exception or an empty reply, is reported with
            // CommonUtilities' validation message for this customer.
            if (responseData == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCustomer(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (responseData.Contains("statusSeverity=\"Error\""))
            {
                // Error severity anywhere in the raw response fails the row. The messages were
                // already appended above.
                return false;
            }
            return true;

        }

        /// <summary>
        /// Sends this customer as a CustomerMod request, with the same serialize, strip, send and
        /// parse steps as ExportToQuickBooks. listID and editSequence become the first two children
        /// of CustomerMod. noteID is used only when additional notes are present. Returns true only
        /// when a non-empty response has no error severity.
        /// </summary>
        public bool UpdateCustomerInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, string noteID)
        {
            string AssemPath = Application.StartupPath;
            string responceFile = AssemPath + Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";

            // Same Program Files to ProgramData rewrite as in ExportToQuickBooks.
            try
            {
                if (responceFile.Contains("Program Files (x86)"))
                {
                    responceFile = responceFile.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    responceFile = responceFile.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                ObjectXMLSerializer<CustomerQBEntry>.Save(this, responceFile);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument Xdoc = new XmlDocument();
            Xdoc.Load(responceFile);
            string xmldata = Xdoc.DocumentElement.InnerXml;

            Xdoc = new XmlDocument();

            try
            {
                System.IO.File.Delete(responceFile);
            }
            catch (Exception ex)
            {
                ex.GetBaseException();
            }
            Xdoc.AppendChild(Xdoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            Xdoc.AppendChild(Xdoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = Xdoc.CreateElement("QBXML");
            Xdoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = Xdoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // Same envelope as the add request, but with CustomerModRq and CustomerMod elements.
            XmlElement custAddRq = Xdoc.CreateElement("CustomerModRq");
            qbXMLMsgsRq.AppendChild(custAddRq);
            XmlElement custAdd = Xdoc.CreateElement("CustomerMod");
            custAddRq.AppendChild(custAdd);

            xmldata = xmldata.Replace("<BillAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<BillAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</BillAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<CreditCardInfoREM />", string.Empty);
            xmldata = xmldata.Replace("<CreditCardInfoREM>", string.Empty);
            xmldata = xmldata.Replace("</CreditCardInfoREM>", string.Empty);
            xmldata = xmldata.Replace("<ShipAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<ShipAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</ShipAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<ShipToAddressREM />", string.Empty);
            xmldata = xmldata.Replace("<ShipToAddressREM>", string.Empty);
            xmldata = xmldata.Replace("</ShipToAddressREM>", string.Empty);
            xmldata = xmldata.Replace("<AdditionalContactREM />", string.Empty);
            xmldata = xmldata.Replace("<AdditionalContactREM>", string.Empty);
            xmldata = xmldata.Replace("</AdditionalContactREM>", string.Empty);
            // AdditionalNotes is serialized under its property name and renamed here to
            // AdditionalNotesMod. The rename also drives the NoteID step below.
            xmldata = xmldata.Replace("<AdditionalNotes>", "<AdditionalNotesMod>");
            xmldata = xmldata.Replace("</AdditionalNotes>", "</AdditionalNotesMod>");
            custAdd.InnerXml = xmldata;
            string responseData = string.Empty;

            requestText = Xdoc.OuterXml;
            // ListID goes before the original first child and EditSequence right after it, so
            // together they lead CustomerMod. If CustomerMod is empty, FirstChild is null and
            // InsertBefore appends ListID at the end, where it is the only child.
            var node = Xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CustomerModRq/CustomerMod").FirstChild;
            var pAgeNode = Xdoc.CreateElement("ListID");
            var refNode = Xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CustomerModRq/CustomerMod").InsertBefore(pAgeNode, node);
            refNode.InnerText = listID;

            var secondNode = Xdoc.CreateElement("EditSequence");
            var inserted = Xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CustomerModRq/CustomerMod").InsertAfter(secondNode, pAgeNode);
            inserted.InnerText = editSequence;

            // Only when notes are present: a NoteID element is put first inside the first
            // AdditionalNotesMod, holding noteID plus one. Example: noteID "4" gives
            // <NoteID>5</NoteID>. A null noteID converts to 0 and gives 1, while non-numeric text
            // throws FormatException to the caller.
            if (Xdoc.OuterXml.Contains("AdditionalNotesMod"))
            {
                var node1 = Xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CustomerModRq/CustomerMod/AdditionalNotesMod").FirstChild;
                var pAgeNode1 = Xdoc.CreateElement("NoteID");
                var refNode2 = Xdoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/CustomerModRq/CustomerMod/AdditionalNotesMod").InsertBefore(pAgeNode1, node1);
                refNode2.InnerText = (Convert.ToInt32(noteID) + 1).ToString();
            }
            string RequestFIleName = string.Empty;
            string responseFile = string.Empty;
            try

            {
                // The request is saved after the ListID, EditSequence and NoteID insertions, so
                // the saved file holds the complete request.
                RequestFIleName = CommonUtilities.GetInstance().SaveRequestFile(Xdoc);

                // Session handling matches ExportToQuickBooks: a fresh session when the desktop
                // option is set, otherwise the existing ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, Xdoc.OuterXml);

                }
                else
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, Xdoc.OuterXml);

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responseData != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseData);
                    // Errors are read from CustomerModRs nodes. Unlike the add path, no leading
                    // line break is appended before the message pieces.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerModRs"))
                    {
                        // Status CHeck for error
                        string strstatusSeverity = string.Empty;
                        try
                        {
                            strstatusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (strstatusSeverity == "Error")
                        {

                            string strrequestID = string.Empty;
                            try { strrequestID = oNode.Attributes["requestID"].Value.ToString(); }
                            catch { }
                            string[] sstatus = oNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (String st in sstatus)
                            {
                                if (st != "")
                                    statusMessage = statusMessage + st + ".\n";
                                if (st == "")
                                    statusMessage = statusMessage + st + "";
                            }
                            statusMessage = statusMessage + "The Error location is " + strrequestID;
                        }
                    }
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerModRs/CustomerRet"))
                    {
                        // The modified customer's ListID is stored in TxnId, as in the add path.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;
                    }
                    // Save Response File
                    CommonUtilities.GetInstance().SaveResponseFile(responseData, RequestFIleName);
                }

            }
            // Return rules match ExportToQuickBooks: no response gives the validation message and
            // false, and any error severity gives false.
            if (responseData == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofCustomer(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (responseData.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }
    }   

}
