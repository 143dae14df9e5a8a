/*
 * Holds one sales receipt's header fields and line collections and sends them to QuickBooks as
 * qbXML requests through a shared request processor. Each send method serializes the object with
 * ObjectXMLSerializer to a temporary file. It reads back the inner XML of the root, strips the
 * "REM" wrapper elements that the XmlArray attributes produce, and places the text inside a QBXML
 * envelope as an add or a modify request. The CommonUtilities singleton supplies the qbXML
 * version, session tickets, request and response file saving, and the last returned TxnID. The
 * static TransactionImporter.rdbdesktopbutton flag chooses between reopening a session for each
 * request and reusing a stored ticket. A separate query method looks up receipts by reference
 * number and returns the raw response.
 */
#region "Includes"

using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;
using System.Xml.Serialization;

using System.Collections.ObjectModel;
using QuickBookEntities;

#endregion

namespace DataProcessingBlocks
{
    /// <summary>
    /// The root element name never reaches QuickBooks, because the send methods keep only the
    /// root's inner XML. The order in which the serializer writes the properties sets the element
    /// order in the request body.
    /// </summary>
    [XmlRoot("SalesReceiptQBEntry", Namespace = "", IsNullable = false)]
    public class SalesReceiptQBEntry
    {
        /// <summary>
        /// Reference and string fields left null are omitted by the XmlSerializer, so any field
        /// that is never set produces no element in the request.
        /// </summary>
        private CustomerRef m_CustomerRef;
        private CurrencyRef m_CurrencyRef;
        private ClassRef m_ClassRef;
        private TemplateRef m_TemplateRef;
        /// <summary>
        /// Kept as raw text. The TxnDate getter decides whether it is emitted at all.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        /// <summary>
        /// Both address collections start empty rather than null. The serializer therefore writes
        /// an empty "&lt;BillAddressREM /&gt;" or "&lt;ShipAddressREM /&gt;", which the send
        /// methods remove as text.
        /// </summary>
        private Collection<BillAddress> m_BillAddress = new Collection<BillAddress>();
        private Collection<ShipAddress> m_ShipAddress = new Collection<ShipAddress>();
        /// <summary>
        /// Flag values are held as strings, so whatever text is set is copied into the request as
        /// is, with no check.
        /// </summary>
        private string m_IsPending;
        private string m_CheckNumber;
        private PaymentMethodRef m_PaymentMethodRef;
        private string m_DueDate;
        private SalesRepRef m_SalesRepRef;
        private string m_FOB;
        private string m_ShipDate;
        private ShipMethodRef m_ShipMethodRef;
        private ItemSalesTaxRef m_ItemSalesTaxRef;
        private string m_Memo;
        private CustomerMsgRef m_CustomerMsgRef;
        private string m_IsToBePrinted;
        private string m_IsToBeEmailed;
        private string m_IsTaxIncluded;
        private CustomerSalesTaxCodeRef m_CustomerSalesTaxCodeRef;
        /// <summary>
        /// Serialized into the request like the other references. Only CurrencyRef among the
        /// references is later removed from the request.
        /// </summary>
        private DepositToAccountRef m_DepositToAccountRef;
        private CreditCardTxnInputInfo m_CreditCardTxnInputInfo;
        private CreditCardTxnResultInfo m_CreditCardTxnResultInfo;
        /// <summary>
        /// Serialized into the request body. Unlike Phone, Fax and Email, it is not removed before
        /// sending.
        /// </summary>
        private string m_ExchangeRate;
        /// <summary>
        /// Phone, Fax and Email are serialized, but every send method deletes these three elements
        /// from the request before it goes out, so their values never reach QuickBooks.
        /// </summary>
        private string m_Phone;
        private string m_Fax;
        private string m_Email;

        /// <summary>
        /// Exposed through the property named Other, so its serialized element is named Other.
        /// </summary>
        private string m_Others;

        /// <summary>
        /// Serialized under a SalesReceiptLineAddREM wrapper. The send methods delete the wrapper
        /// tags so each line element sits directly under the add or modify element.
        /// </summary>
        private Collection<SalesReceiptLineAdd> m_SalesReceiptLineAdd = new Collection<SalesReceiptLineAdd>();

        #region non serialized fields

        /// <summary>
        /// Both properties for these fields carry XmlIgnore, so neither value appears in the
        /// serialized request.
        /// </summary>
        private string m_IncludeRetElement;
        private DateTime m_SalesReceiptDate;

        #endregion

        /// <summary>
        /// The discount, shipping and group-line collections also start empty, so they serialize as
        /// empty wrapper elements rather than being left out.
        /// </summary>
        private Collection<DiscountLineAdd> m_DiscountLineAdd = new Collection<DiscountLineAdd>();

        private Collection<ShippingLineAdd> m_ShippingLineAdd = new Collection<ShippingLineAdd>();
        private Collection<SalesReceiptLineGroupAdd> m_SalesReceiptLineGroupAdd = new Collection<SalesReceiptLineGroupAdd>();
        #region Constructors

        /// <summary>
        /// Leaves every reference and string null and every collection empty. Callers fill the
        /// properties before calling a send method.
        /// </summary>
        public SalesReceiptQBEntry()
        {
        }

        #endregion

        #region public properties

        #region <CustomerRef>

        public CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        #endregion

        #region <CurrencyRef>

        public CurrencyRef CurrencyRef
        {
            get { return m_CurrencyRef; }
            set { m_CurrencyRef = value; }
        }

        #endregion

        #region <ClassRef>

        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        #endregion <ClassRef>

        #region <TemplateRef>

        public TemplateRef TemplateRef
        {
            get { return m_TemplateRef; }
            set { m_TemplateRef = value; }
        }

        #endregion <TemplateRef>

        /// <summary>
        /// The getter filters the stored text. If the text does not parse as a date, or parses to
        /// DateTime.MinValue, the property reads as null and the serializer drops the TxnDate
        /// element. Otherwise the original text is returned unchanged. For example, "abc" makes
        /// Convert.ToDateTime throw and yields null, and a null field converts to DateTime.MinValue
        /// and also yields null.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                //Check whether the date Slected by the User is less tha the minimum date
                try
                {
                    // Convert.ToDateTime parses with the current culture, so the same text can
                    // pass on one machine and be dropped on another with different regional
                    // settings.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_TxnDate);
                }
                catch
                {
                    return null;
                }
            }
            // The setter stores any text. Validation happens only when the value is read, for
            // instance during serialization.
            set { m_TxnDate = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        #region <BillAddress>

        /// <summary>
        /// The send methods strip this wrapper name, in both its empty and open and close forms, so
        /// the BillAddress elements end up directly inside the request.
        /// </summary>
        [XmlArray("BillAddressREM")]
        public Collection<BillAddress> BillAddress
        {
            get { return m_BillAddress; }
            set { m_BillAddress = value; }
        }

        #endregion <BillAddress>

        #region <ShipAddress>

        /// <summary>
        /// Stripped the same way as the bill address wrapper before the text is placed in the
        /// request.
        /// </summary>
        [XmlArray("ShipAddressREM")]
        public Collection<ShipAddress> ShipAddress
        {
            get { return m_ShipAddress; }
            set { m_ShipAddress = value; }
        }

        #endregion <ShipAddress>

        [XmlElement(DataType = "string")]
        public string IsPending
        {
            get { return m_IsPending; }
            set { m_IsPending = value; }
        }

        public string CheckNumber
        {
            get { return m_CheckNumber; }
            set { m_CheckNumber = value; }
        }

        public PaymentMethodRef PaymentMethodRef
        {
            get { return m_PaymentMethodRef; }
            set { m_PaymentMethodRef = value; }
        }

        /// <summary>
        /// Reads like TxnDate. An unparseable or minimum date gives null, which removes DueDate
        /// from the serialized request. Any other text passes through exactly as set.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {

                //Check whether the date Slected by the User is less tha the minimum date
                try
                {
                    if (Convert.ToDateTime(m_DueDate) <= DateTime.MinValue)
                        return null;
                    else
                        return Convert.ToString(m_DueDate);
                }
                catch
                {
                    return null;
                }
            }
            set { m_DueDate = value; }
        }

        public SalesRepRef SalesRepRef
        {
            get { return m_SalesRepRef; }
            set { m_SalesRepRef = value; }
        }
        /// <summary>
        /// Not filtered like TxnDate and DueDate, so any stored text is serialized as given,
        /// including text that is not a date.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }

        public ShipMethodRef ShipMethodRef
        {
            get { return m_ShipMethodRef; }
            set { m_ShipMethodRef = value; }
        }

        public string FOB
        {
            get { return m_FOB; }
            set { m_FOB = value; }
        }

        public ItemSalesTaxRef ItemSalesTaxRef
        {
            get { return m_ItemSalesTaxRef; }
            set { m_ItemSalesTaxRef = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public CustomerMsgRef CustomerMsgRef
        {
            get { return m_CustomerMsgRef; }
            set { m_CustomerMsgRef = value; }
        }

        [XmlElement(DataType = "string")]
        public string IsToBePrinted
        {
            get { return m_IsToBePrinted; }
            set { m_IsToBePrinted = value; }
        }

        [XmlElement(DataType = "string")]
        public string IsToBeEmailed
        {
            get { return m_IsToBeEmailed; }
            set { m_IsToBeEmailed = value; }
        }

        [XmlElement(DataType = "string")]
        public string IsTaxIncluded
        {
            get { return m_IsTaxIncluded; }
            set { m_IsTaxIncluded = value; }
        }

        public CustomerSalesTaxCodeRef CustomerSalesTaxCodeRef
        {
            get { return m_CustomerSalesTaxCodeRef; }
            set { m_CustomerSalesTaxCodeRef = value; }
        }

        #region <DepositToAccountRef>

        public DepositToAccountRef DepositToAccountRef
        {
            get { return m_DepositToAccountRef; }
            set { m_DepositToAccountRef = value; }
        }

        #endregion <DepositToAccountRef>

        #region <CreditCardTxnInputInfo>

        /// <summary>
        /// Marked XmlIgnore, so the card input details stay on the object but are never part of the
        /// add or modify request.
        /// </summary>
        [XmlIgnore]
        public CreditCardTxnInputInfo CreditCardTxnInputInfo
        {
            get { return m_CreditCardTxnInputInfo; }
            set { m_CreditCardTxnInputInfo = value; }
        }

        #endregion <CreditCardTxnInputInfo>

        #region <CreditCardTxnResultInfo>

        /// <summary>
        /// Also ignored by the serializer. Within this class, only this property reads or writes
        /// the field.
        /// </summary>
        [XmlIgnore]
        public CreditCardTxnResultInfo CreditCardTxnResultInfo
        {
            get { return m_CreditCardTxnResultInfo; }
            set { m_CreditCardTxnResultInfo = value; }
        }

        #endregion < CreditCardTxnResultInfo>


        /// <summary>
        /// Serialized as an element named Other, holding the m_Others text.
        /// </summary>
        public string Other
        {
            get { return m_Others; }
            set { m_Others = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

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
        /// The wrapper tags are removed from the request text. In the two modify methods, each
        /// SalesReceiptLineAdd element inside is also renamed to SalesReceiptLineMod.
        /// </summary>
        [XmlArray("SalesReceiptLineAddREM")]
        public Collection<SalesReceiptLineAdd> SalesReceiptLineAdd
        {
            get { return m_SalesReceiptLineAdd; }
            set { m_SalesReceiptLineAdd = value; }
        }

        /// <summary>
        /// Ignored by the serializer. The query method writes its own IncludeRetElement of TxnID
        /// and does not read this property.
        /// </summary>
        [XmlIgnore]
        public string IncludeRetElement
        {
            get { return m_IncludeRetElement; }
            set { m_IncludeRetElement = value; }
        }


        /// <summary>
        /// A typed date kept only on the object. The serialized dates come from the string
        /// properties instead.
        /// </summary>
        [XmlIgnore]
        public DateTime SalesReceiptDate
        {
            get { return m_SalesReceiptDate; }
            set { m_SalesReceiptDate = value; }
        }

        #region <DiscountLineAdd>

        /// <summary>
        /// The setter ignores assignments while TransactionImporter.rdbdesktopbutton is true, so in
        /// that mode the property keeps its existing collection, which starts empty. Items can
        /// still be added through the getter, because it returns the live collection.
        /// </summary>
        [XmlArray("DiscountLineAddREM")]
        public Collection<DiscountLineAdd> DiscountLineAdd
        {
            get { return m_DiscountLineAdd; }
            set
            {
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton != true)
                    m_DiscountLineAdd = value;
            }
        }

        #endregion <DiscountLineAdd>

        #region <ShippingLineAdd>

        /// <summary>
        /// Same guard as DiscountLineAdd. Assigning a new shipping collection has no effect while
        /// the desktop flag is set.
        /// </summary>
        [XmlArray("ShippingLineAddREM")]
        public Collection<ShippingLineAdd> ShippingLineAdd
        {
            get { return m_ShippingLineAdd; }
            set
            {
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton != true)
                    m_ShippingLineAdd = value;
            }
        }
        #endregion <ShippingLineAdd>
        /// <summary>
        /// Group lines serialize under their own wrapper, which is stripped like the others. The
        /// modify methods rename each group element to SalesReceiptLineGroupMod.
        /// </summary>
        [XmlArray("SalesReceiptLineGroupAddREM")]
        public Collection<SalesReceiptLineGroupAdd> SalesReceiptLineGroupAdd
        {
            get { return m_SalesReceiptLineGroupAdd; }
            set { m_SalesReceiptLineGroupAdd = value; }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Sends this receipt as a SalesReceiptAddRq. It returns true only when a response came
        /// back with no Error severity in it. statusMessage is appended to and never replaced, so
        /// one string can collect messages across many rows. requestText receives the request XML,
        /// and rowcount goes into the requestID so a QuickBooks error can be traced back to its
        /// row. A false result means serialization failed, no response arrived, or the response
        /// held an error.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temporary file is named after the current tick count. For example, "C:\Program
            // Files (x86)\App\123456789.xml" is rewritten below to
            // "C:\ProgramData\App\123456789.xml".
            string startup = Application.StartupPath;
            string xmlPath = startup + System.IO.Path.DirectorySeparatorChar.ToString() + ((System.DateTime.Now).Ticks).ToString() + ".xml";
            //to support windows 8
            try
            {
                // The x86 form is tested first, because replacing plain "Program Files" inside
                // "Program Files (x86)" would leave "ProgramData (x86)". Any exception from the
                // rewrite is swallowed, and the path is then used as it stands.
                if (xmlPath.Contains("Program Files (x86)"))
                {
                    xmlPath = xmlPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlPath = xmlPath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                // Any serialization failure, such as a file error or a value the serializer
                // rejects, is reported as invalid mapping data. The call then ends before any
                // request is built or sent.
                ObjectXMLSerializer<SalesReceiptQBEntry>.Save(this, xmlPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            // Reloading the file and taking the root's InnerXml drops the SalesReceiptQBEntry
            // element and keeps only the field elements. The variable doc is then reused for a
            // fresh, empty request document.
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            string x = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                // The temporary file is deleted as soon as its text has been read. A failed delete
                // is ignored and leaves the file on disk.
                File.Delete(xmlPath);
            }
            catch (Exception) { }
            // Builds the envelope QBXML / QBXMLMsgsRq / SalesReceiptAddRq / SalesReceiptAdd, with
            // the qbXML version taken from CommonUtilities. The stopOnError attribute makes
            // QuickBooks stop processing at the first failing request in the message set.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement ele = doc.CreateElement("SalesReceiptAddRq");
            inner.AppendChild(ele);
            XmlElement ele1 = doc.CreateElement("SalesReceiptAdd");
            ele.AppendChild(ele1);
            // Removes every wrapper element the XmlArray attributes produced, in both the empty
            // "<X />" and the open and close forms. For example,
            // "<BillAddressREM><BillAddress>..</BillAddress></BillAddressREM>" becomes
            // "<BillAddress>..</BillAddress>". Empty line and DataExt elements are dropped too.
            // These are plain text replacements, so they only match tags written with exactly this
            // spelling and no attributes.
            x = x.Replace("<SalesReceiptLineAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("<SalesReceiptLineAdd />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("<BillAddressREM />", string.Empty);
            x = x.Replace("<BillAddressREM>", string.Empty);
            x = x.Replace("</BillAddressREM>", string.Empty);
            x = x.Replace("<ShipAddressREM />", string.Empty);
            x = x.Replace("<ShipAddressREM>", string.Empty);
            x = x.Replace("</ShipAddressREM>", string.Empty);
            x = x.Replace("<DiscountLineAddREM />", string.Empty);
            x = x.Replace("<DiscountLineAddREM>", string.Empty);
            x = x.Replace("</DiscountLineAddREM>", string.Empty);
            x = x.Replace("<ShippingLineAddREM />", string.Empty);
            x = x.Replace("<ShippingLineAddREM>", string.Empty);
            x = x.Replace("</ShippingLineAddREM>", string.Empty);
            x = x.Replace("<DataExtREM />", string.Empty);
            x = x.Replace("<DataExtREM>", string.Empty);
            x = x.Replace("</DataExtREM>", string.Empty);
            x = x.Replace("<DataExt />", string.Empty);
            // Assigning InnerXml parses the edited text into child nodes of SalesReceiptAdd. Text
            // that is not well formed after the replacements would throw here.
            ele1.InnerXml = x;
            // The XPath selects the single SalesReceiptAdd element. If it carries a CurrencyRef,
            // that element is removed, so no currency reference is sent with the add request.
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/CurrencyRef");
                    ele1.RemoveChild(odeOld);
                }
            }
            // Filled in later from the request's own RefNumber element, and used to choose the
            // requestID text.
            string refnumber = string.Empty;
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                // Phone, then Fax, then Email are each removed the same way as CurrencyRef, if
                // present.
                if (nde.SelectSingleNode("Phone") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/Phone");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("Fax") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/Fax");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("Email") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/Email");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/InventorySiteLocationRef");
                    ele1.ParentNode.RemoveChild(odeOld);
                    ele1.RemoveAll();

                }
            }

            // Reads the RefNumber as it appears in the finished request body, so the requestID
            // shows exactly what QuickBooks receives.
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = nde.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }

            // With a reference number, the requestID reads like "RefNumber :R7 RowNumber (By
            // Refnumber) : 12". Without one, it falls back to "Row Number : 12". The response
            // echoes this attribute, and it is reported as the error location.
            if (refnumber != string.Empty)
            {
                ele.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            }
            else
            {
                ele.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }


            //Storing the Request XML
            requestText = doc.OuterXml;
            // resp stays empty if sending throws. The checks after the finally block treat an
            // empty resp as a failed send.
            string resp = string.Empty;
            string filePath = string.Empty;

            try
            {
                // The request is saved before it is sent. The returned path is later handed to
                // SaveResponseFile together with the response text.
                filePath = CommonUtilities.GetInstance().SaveRequestFile(doc);
                // In desktop mode, the current session is ended and a new one is opened under
                // AppName for every request. qbFileOpenDoNotCare uses whichever company file is
                // open, and the new ticket is stored in CommonUtilities for the next call.
                // Otherwise the stored ticketvalue is reused and the session is left as it is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
            }
            catch (Exception ex)
            {
                // Send failures are only logged. The method carries on and reports the failure
                // through the empty resp.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs whether or not sending threw. A non-empty response is parsed, each
                // SalesReceiptAddRs with Error severity adds its message, and the response is
                // saved through SaveResponseFile with the request's path.
                if (resp != string.Empty)
                {
                    XmlDocument resDoc = new XmlDocument();
                    resDoc.LoadXml(resp);
                    XmlNodeList resNodeList = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptAddRs");
                    foreach (XmlNode resNode in resNodeList)
                    {
                        if (resNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string description = string.Empty;
                            try
                            {
                                description = resNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string split in resNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (split != "")
                                {
                                    statusMessage = statusMessage + split + ".\n";
                                }
                                if (split == "")
                                {
                                    statusMessage = statusMessage + split;
                                }
                            }
                            // The requestID echoed by QuickBooks, such as "Row Number : 12", is
                            // appended as the location of the error.
                            statusMessage = statusMessage + "The Error location is " + description;
                        }
                    }
                    // Each returned SalesReceiptRet overwrites the shared TxnId, so after a
                    // successful add it holds the new receipt's TxnID.
                    XmlNodeList resNodeList1 = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptAddRs/SalesReceiptRet");
                    foreach (XmlNode resNode in resNodeList1)
                    {
                        CommonUtilities.GetInstance().TxnId = resNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filePath);
                }
            }

            // An empty response gets an extra explanation from ValidMessageofSalesReceipt for this
            // receipt, wrapped in line breaks. A non-empty response counts as success unless its
            // text contains an Error severity attribute, so warnings still return true.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesReceipt(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }
            else
            {
                if (resp.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Asks QuickBooks for sales receipts with the given RefNumber, requesting only the TxnID
        /// of each match, and returns the raw response XML. An empty string comes back on any of
        /// these: an exception while sending, no response, an Error severity, or a Warn severity,
        /// which qbXML uses for a query that matches nothing. A non-empty result is a response
        /// carrying neither severity.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument QBCustomerXmlDoc = new XmlDocument();
            try
            {
                // Builds the same envelope as the add request, but holding a SalesReceiptQueryRq
                // with RefNumber and IncludeRetElement. Exceptions while building are ignored,
                // which would leave a partial document to send.
                QBCustomerXmlDoc.AppendChild(QBCustomerXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                QBCustomerXmlDoc.AppendChild(QBCustomerXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement outerQBCustomerXml = QBCustomerXmlDoc.CreateElement("QBXML");
                QBCustomerXmlDoc.AppendChild(outerQBCustomerXml);
                XmlElement innerQBCustomerXml = QBCustomerXmlDoc.CreateElement("QBXMLMsgsRq");
                outerQBCustomerXml.AppendChild(innerQBCustomerXml);
                innerQBCustomerXml.SetAttribute("onError", "stopOnError");
                XmlElement element3 = QBCustomerXmlDoc.CreateElement("SalesReceiptQueryRq");
                innerQBCustomerXml.AppendChild(element3);
                XmlElement element4 = QBCustomerXmlDoc.CreateElement("RefNumber");
                element4.InnerText = RefNo;
                element3.AppendChild(element4);
                XmlElement element1 = QBCustomerXmlDoc.CreateElement("IncludeRetElement");
                element1.InnerText = "TxnID";
                element3.AppendChild(element1);
            }
            catch (Exception) { }
            string response = string.Empty;
            try
            {
                // Session handling matches the send methods: a reopened session in desktop mode,
                // otherwise the stored ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, QBCustomerXmlDoc.OuterXml);
                }
                else
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, QBCustomerXmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                // A send exception is logged and turned into the same empty result as a missing
                // match.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
            // The checks are plain substring tests on the raw response, so an Error or Warn status
            // anywhere in it makes the result empty.
            if (response == string.Empty)
            {
                return string.Empty;
            }
            else
            {
                if (response.Contains("statusSeverity=\"Error\""))
                {
                    return string.Empty;
                }
                else if (response.Contains("statusSeverity=\"Warn\""))
                {
                    return string.Empty;
                }
            }
            return response;
        }

        /// <summary>
        /// Sends this receipt as a SalesReceiptModRq for the existing receipt whose TxnID is passed
        /// as listID, with editSequence as its EditSequence. Every line from the collections is
        /// sent with a TxnLineID of -1, which qbXML modify requests take as a new line. No existing
        /// line IDs are listed, unlike AppendSalesReceiptInQuickBooks. statusMessage, requestText
        /// and the return value follow the same rules as ExportToQuickBooks.
        /// </summary>
        public bool UpdateSalesReceiptInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            // Temporary-file handling matches ExportToQuickBooks: a file named by tick count,
            // moved from Program Files to ProgramData, and deleted once it has been read.
            string startup = Application.StartupPath;
            string xmlPath = startup + System.IO.Path.DirectorySeparatorChar.ToString() + ((System.DateTime.Now).Ticks).ToString() + ".xml";
            //to support windows 8
            try
            {
                if (xmlPath.Contains("Program Files (x86)"))
                {
                    xmlPath = xmlPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlPath = xmlPath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                ObjectXMLSerializer<SalesReceiptQBEntry>.Save(this, xmlPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            string x = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                File.Delete(xmlPath);
            }
            catch (Exception) { }
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            // Same envelope as the add request, but with SalesReceiptModRq and SalesReceiptMod as
            // the inner elements.
            XmlElement ele = doc.CreateElement("SalesReceiptModRq");
            inner.AppendChild(ele);
            XmlElement ele1 = doc.CreateElement("SalesReceiptMod");
            ele.AppendChild(ele1);
            // Besides stripping the wrappers, these replacements turn add elements into their
            // modify forms. Line and group-line tags are renamed, and AppliedToTxnAdd becomes
            // AppliedToTxnMod. A "<TxnLineID>-1</TxnLineID>" is placed in front of every ItemRef
            // and ItemGroupRef, so "<SalesReceiptLineAdd><ItemRef>..</ItemRef>" becomes
            // "<SalesReceiptLineMod><TxnLineID>-1</TxnLineID><ItemRef>..</ItemRef>". The
            // SalesReceiptPerItemREM tags are removed as well.
            x = x.Replace("<SalesReceiptPerItemREM>", string.Empty);
            x = x.Replace("</SalesReceiptPerItemREM>", string.Empty);
            x = x.Replace("<SalesReceiptLineAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("<SalesReceiptLineAdd>", "<SalesReceiptLineMod>");
            x = x.Replace("</SalesReceiptLineAdd>", "</SalesReceiptLineMod>");
            x = x.Replace("<SalesReceiptLineAdd />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAdd>", "<SalesReceiptLineGroupMod>");
            x = x.Replace("</SalesReceiptLineGroupAdd>", "</SalesReceiptLineGroupMod>");
            x = x.Replace("<SalesReceiptLineGroupAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("<BillAddressREM />", string.Empty);
            x = x.Replace("<BillAddressREM>", string.Empty);
            x = x.Replace("</BillAddressREM>", string.Empty);
            x = x.Replace("<ShipAddressREM />", string.Empty);
            x = x.Replace("<ShipAddressREM>", string.Empty);
            x = x.Replace("</ShipAddressREM>", string.Empty);
            x = x.Replace("<DiscountLineAddREM />", string.Empty);
            x = x.Replace("<DiscountLineAddREM>", string.Empty);
            x = x.Replace("</DiscountLineAddREM>", string.Empty);
            x = x.Replace("<ShippingLineAddREM />", string.Empty);
            x = x.Replace("<ShippingLineAddREM>", string.Empty);
            x = x.Replace("</ShippingLineAddREM>", string.Empty);
            x = x.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            x = x.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");
            x = x.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            x = x.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            x = x.Replace("<DataExtREM />", string.Empty);
            x = x.Replace("<DataExtREM>", string.Empty);
            x = x.Replace("</DataExtREM>", string.Empty);
            x = x.Replace("<DataExt />", string.Empty);
            ele1.InnerXml = x;
            // CurrencyRef, then Phone, Fax and Email, are removed from SalesReceiptMod, as in the
            // add request.
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/CurrencyRef");
                    ele1.RemoveChild(odeOld);
                }
            }
            string refnumber = string.Empty;
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Phone") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Phone");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Fax") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Fax");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Email") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Email");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/InventorySiteLocationRef");
                    ele1.ParentNode.RemoveChild(odeOld);
                    ele1.RemoveAll();

                }
            }

            // The RefNumber in the modify body sets the requestID, labelled here "(By
            // SalesReceiptRefNumber)".
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = nde.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }

            if (refnumber != string.Empty)
            {
                ele.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By SalesReceiptRefNumber) : " + rowcount.ToString());
            }
            else
            {
                ele.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }


            //Storing the Request XML
            requestText = doc.OuterXml;
            // TxnID is inserted as the first child of SalesReceiptMod and EditSequence right after
            // it, so these two identifying fields come before every other field. The requestText
            // assigned just above was captured before these two insertions.
            XmlNode txnIDNode = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").FirstChild;
            XmlElement txnIDElement = doc.CreateElement("TxnID");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertBefore(txnIDElement, txnIDNode).InnerText = listID;
            XmlElement editSequenceElement = doc.CreateElement("EditSequence");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertAfter(editSequenceElement, txnIDElement).InnerText = editSequence;
            string resp = string.Empty;
            string filePath = string.Empty;

            try
            {
                // The saved request file and the sent XML both include the inserted TxnID and
                // EditSequence.
                filePath = CommonUtilities.GetInstance().SaveRequestFile(doc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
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
                    XmlDocument resDoc = new XmlDocument();
                    resDoc.LoadXml(resp);
                    XmlNodeList resNodeList = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptModRs");
                    foreach (XmlNode resNode in resNodeList)
                    {
                        // A missing statusSeverity attribute is caught here and treated as no
                        // error, rather than ending the loop with an exception.
                        string resStatusSeverity = string.Empty;
                        try
                        {
                            resStatusSeverity = resNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (resStatusSeverity == "Error")
                        {
                            string description = string.Empty;
                            try
                            {
                                description = resNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Formats the error message the same way as the add path: one period
                            // and line break per sentence, then the echoed requestID.
                            foreach (string split in resNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (split != "")
                                {
                                    statusMessage = statusMessage + split + ".\n";
                                }
                                if (split == "")
                                {
                                    statusMessage = statusMessage + split;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + description;
                        }
                    }
                    // A SalesReceiptRet inside SalesReceiptModRs updates the shared TxnId with the
                    // modified receipt's ID.
                    XmlNodeList resNodeList1 = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptModRs/SalesReceiptRet");
                    foreach (XmlNode resNode in resNodeList1)
                    {
                        CommonUtilities.GetInstance().TxnId = resNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filePath);
                }
            }

            // Same outcome rules as ExportToQuickBooks: an empty response adds the
            // ValidMessageofSalesReceipt text and fails, and an Error severity fails.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesReceipt(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }
            else
            {
                if (resp.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Modifies the existing receipt identified by listID and editSequence, listing its current
        /// lines and adding this object's lines. Each ID in txnLineIDList becomes a modify element
        /// holding only that TxnLineID, which in a qbXML modify request leaves that line as it is.
        /// IDs prefixed "GroupTxnLineID_" become group-line modify elements with the prefix
        /// removed. The header fields go in front of these entries, and the new lines, each with
        /// TxnLineID -1, go after them.
        /// </summary>
        public bool AppendSalesReceiptInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, System.Collections.Generic.List<string> txnLineIDList)
        {
            string startup = Application.StartupPath;
            string xmlPath = startup + System.IO.Path.DirectorySeparatorChar.ToString() + ((System.DateTime.Now).Ticks).ToString() + ".xml";
            //to support windows 8
            try
            {
                if (xmlPath.Contains("Program Files (x86)"))
                {
                    xmlPath = xmlPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    xmlPath = xmlPath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                ObjectXMLSerializer<SalesReceiptQBEntry>.Save(this, xmlPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPath);
            string x = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                File.Delete(xmlPath);
            }
            catch (Exception) { }
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = doc.CreateElement("QBXML");
            doc.AppendChild(outer);
            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(inner);
            inner.SetAttribute("onError", "stopOnError");
            XmlElement ele = doc.CreateElement("SalesReceiptModRq");
            inner.AppendChild(ele);
            XmlElement ele1 = doc.CreateElement("SalesReceiptMod");
            ele.AppendChild(ele1);

            // The line entries keep the order of the list. For ["A", "GroupTxnLineID_B", "C"], i =
            // 0 indexes ChildNodes[0] of the still-empty element, which returns null, so
            // InsertAfter puts the first entry at the start. Then i = 1 inserts after child 0 and
            // i = 2 after child 1, giving A, group B, C.
            for (int i = 0; i < txnLineIDList.Count; i++)
            {
                if (!(txnLineIDList[i].Contains("GroupTxnLineID_")))
                {
                    XmlNode lineMod = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod");
                    XmlElement salReceiptLineMod = doc.CreateElement("SalesReceiptLineMod");
                    XmlElement txnLineID = doc.CreateElement("TxnLineID");
                    txnLineID.InnerText = txnLineIDList[i];
                    salReceiptLineMod.AppendChild(txnLineID);
                    doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertAfter(salReceiptLineMod, lineMod.ChildNodes[(i == 0) ? i : (i - 1)]);
                }
                else
                {
                    // The "GroupTxnLineID_" marker only tells group IDs apart in the list. It is
                    // stripped, so "GroupTxnLineID_X1" is sent as TxnLineID "X1" inside a
                    // SalesReceiptLineGroupMod.
                    string TxnLineID = txnLineIDList[i].Replace("GroupTxnLineID_", string.Empty);
                    XmlNode lineMod1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod");
                    XmlElement salReceiptLineMod1 = doc.CreateElement("SalesReceiptLineGroupMod");
                    XmlElement txnLineID1 = doc.CreateElement("TxnLineID");
                    txnLineID1.InnerText = TxnLineID;
                    salReceiptLineMod1.AppendChild(txnLineID1);
                    doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertAfter(salReceiptLineMod1, lineMod1.ChildNodes[(i == 0) ? i : (i - 1)]);
                }

            }
            // Holds the SalesReceiptMod element itself. Its LastChild is read later, after the
            // header has been inserted, to place the new lines at the end.
            XmlNode nodelist = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod");
            // Uses the same text rewrites as the update method, except that the discount and
            // shipping wrappers are removed only in their empty "<X />" form.
            x = x.Replace("<SalesReceiptPerItemREM>", string.Empty);
            x = x.Replace("</SalesReceiptPerItemREM>", string.Empty);
            x = x.Replace("<SalesReceiptLineAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineAddREM>", string.Empty);
            x = x.Replace("<SalesReceiptLineAdd>", "<SalesReceiptLineMod>");
            x = x.Replace("</SalesReceiptLineAdd>", "</SalesReceiptLineMod>");
            x = x.Replace("<SalesReceiptLineAdd />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAdd>", "<SalesReceiptLineGroupMod>");
            x = x.Replace("</SalesReceiptLineGroupAdd>", "</SalesReceiptLineGroupMod>");
            x = x.Replace("<SalesReceiptLineGroupAddREM />", string.Empty);
            x = x.Replace("<SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("</SalesReceiptLineGroupAddREM>", string.Empty);
            x = x.Replace("<BillAddressREM />", string.Empty);
            x = x.Replace("<BillAddressREM>", string.Empty);
            x = x.Replace("</BillAddressREM>", string.Empty);
            x = x.Replace("<ShipAddressREM />", string.Empty);
            x = x.Replace("<ShipAddressREM>", string.Empty);
            x = x.Replace("</ShipAddressREM>", string.Empty);
            x = x.Replace("<DiscountLineAddREM />", string.Empty);
            x = x.Replace("<ShippingLineAddREM />", string.Empty);
            x = x.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");
            x = x.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            x = x.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            x = x.Replace("<DataExtREM />", string.Empty);
            x = x.Replace("<DataExtREM>", string.Empty);
            x = x.Replace("</DataExtREM>", string.Empty);
            x = x.Replace("<DataExt />", string.Empty);
            x = x.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");

            // The request text is cut where the first line element starts, to separate header
            // fields from lines. If a group line starts before the first ordinary line, the cut is
            // at "<SalesReceiptLineGroupMod>"; otherwise it is at "<SalesReceiptLineMod>". For
            // "<CustomerRef>..</CustomerRef><RefNumber>9</RefNumber><SalesReceiptLineMod>..",
            // piece 0 is the CustomerRef and RefNumber text.
            int indx = x.IndexOf("<SalesReceiptLineMod>");
            int indxGroupmod = x.IndexOf("<SalesReceiptLineGroupMod>");
            string[] saliReceiptLineModns;

            if ((indxGroupmod > 0) && (indx >= indxGroupmod))
            {
                saliReceiptLineModns = x.Split(new string[] { "<SalesReceiptLineGroupMod>" }, StringSplitOptions.None);
            }
            else
            {
                saliReceiptLineModns = x.Split(new string[] { "<SalesReceiptLineMod>" }, StringSplitOptions.None);
            }
            // Split always returns at least one piece. The header piece is parsed as a fragment
            // and inserted before the first existing-line entry, then removed from x so that only
            // line elements remain.
            if (saliReceiptLineModns.Length > 0)
            {
                XmlDocumentFragment TxnLineIDXml = doc.CreateDocumentFragment();
                TxnLineIDXml.InnerXml = saliReceiptLineModns[0];
                XmlNode txnLinenext = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").FirstChild;
                doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertBefore(TxnLineIDXml, txnLinenext);
                x = x.Replace(saliReceiptLineModns[0], string.Empty);
            }
            // The remaining text, made of the new line elements, is parsed and inserted after the
            // last child, which places it after the header and all existing-line entries.
            XmlDocumentFragment fragment = doc.CreateDocumentFragment();
            fragment.InnerXml = x;
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertAfter(fragment, nodelist.LastChild);
            // CurrencyRef, Phone, Fax and Email are removed from SalesReceiptMod here, as in the
            // other two requests.
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/CurrencyRef");
                    ele1.RemoveChild(odeOld);
                }
            }
            string refnumber = string.Empty;
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Phone") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Phone");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Fax") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Fax");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("Email") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod/Email");
                    ele1.RemoveChild(odeOld);
                }
            }
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd"))
            {
                if (nde.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode odeOld = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptAddRq/SalesReceiptAdd/InventorySiteLocationRef");
                    ele1.ParentNode.RemoveChild(odeOld);
                    ele1.RemoveAll();

                }
            }

            // The RefNumber now sits in the header part at the front of SalesReceiptMod and sets
            // the requestID text.
            foreach (XmlNode nde in doc.SelectNodes("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod"))
            {
                if (nde.SelectSingleNode("RefNumber") != null)
                {
                    refnumber = nde.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }

            if (refnumber != string.Empty)
            {
                ele.SetAttribute("requestID", "RefNumber :" + refnumber + " RowNumber (By SalesReceiptRefNumber) : " + rowcount.ToString());
            }
            else
            {
                ele.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }


            //Storing the Request XML
            requestText = doc.OuterXml;
            // TxnID and EditSequence are put at the very front, ahead of the header fields that
            // were moved there earlier.
            XmlNode txnIDNode = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").FirstChild;
            XmlElement txnIDElement = doc.CreateElement("TxnID");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertBefore(txnIDElement, txnIDNode).InnerText = listID;
            XmlElement editSequenceElement = doc.CreateElement("EditSequence");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesReceiptModRq/SalesReceiptMod").InsertAfter(editSequenceElement, txnIDElement).InnerText = editSequence;
            string resp = string.Empty;
            string filePath = string.Empty;

            try
            {
                // The request is saved before it is sent. Session handling is then the same as in
                // the other send methods.
                filePath = CommonUtilities.GetInstance().SaveRequestFile(doc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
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
                    XmlDocument resDoc = new XmlDocument();
                    resDoc.LoadXml(resp);
                    XmlNodeList resNodeList = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptModRs");
                    foreach (XmlNode resNode in resNodeList)
                    {
                        // As in the update path, a response node without a statusSeverity
                        // attribute is treated as having no error.
                        string resStatusSeverity = string.Empty;
                        try
                        {
                            resStatusSeverity = resNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (resStatusSeverity == "Error")
                        {
                            string description = string.Empty;
                            try
                            {
                                description = resNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string split in resNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (split != "")
                                {
                                    statusMessage = statusMessage + split + ".\n";
                                }
                                if (split == "")
                                {
                                    statusMessage = statusMessage + split;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + description;
                        }
                    }
                    // A returned SalesReceiptRet overwrites the shared TxnId with the receipt's
                    // ID.
                    XmlNodeList resNodeList1 = resDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesReceiptModRs/SalesReceiptRet");
                    foreach (XmlNode resNode in resNodeList1)
                    {
                        CommonUtilities.GetInstance().TxnId = resNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, filePath);
                }
            }

            // Same outcome rules as the other send methods: an empty response or an Error severity
            // gives false, and anything else, including warnings, gives true.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesReceipt(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }
            else
            {
                if (resp.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
            }
            return true;

        }
        #endregion public methos
    }
}
