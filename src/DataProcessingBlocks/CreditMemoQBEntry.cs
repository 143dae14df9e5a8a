/*
 * Builds QuickBooks qbXML credit memo requests from one in-memory credit memo and sends them
 * through the request processor held by the CommonUtilities singleton. The importer fills the
 * public properties. Then ExportToQuickBooks, UpdateCreditMemoInQuickBooks or
 * AppendCreditMemoInQuickBooks serializes the whole object to a temporary XML file, reads its
 * inner XML back, strips the wrapper elements the serializer adds, and places the result inside a
 * CreditMemoAdd or CreditMemoMod envelope. CheckAndGetRefNoExistsInQuickBooks sends a separate
 * query by RefNumber. Every sender reads the static rdbdesktopbutton flag to choose between
 * restarting a desktop session and reusing ticketvalue, writes the session ticket and returned
 * TxnId back into the singleton, and reports failures by appending to the caller's statusMessage.
 */
using System;
using System.Collections.Generic;
using QuickBookEntities;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
namespace DataProcessingBlocks
{
    /// <summary>
    /// The root element name only matters for the temporary file: each sender keeps just
    /// DocumentElement.InnerXml, so the CreditMemoQBEntry element itself never reaches QuickBooks.
    /// The serialized children, in the order the serializer writes these properties, become the
    /// children of CreditMemoAdd or CreditMemoMod.
    /// </summary>
    [XmlRoot("CreditMemoQBEntry", Namespace = "", IsNullable = false)]
    public class CreditMemoQBEntry
    {
        #region private member

        /// <summary>
        /// Reference fields stay null until the importer sets them. XmlSerializer writes no element
        /// for a null reference, so an unset reference is simply absent from the request.
        /// </summary>
        CustomerRef m_CustomerRef;
        ClassRef m_ClassRef;
        ARAccountRef m_ARAccountRef;
        TemplateRef m_TemplateRef;
        /// <summary>
        /// Dates are held as raw strings. The TxnDate and DueDate getters decide whether the text
        /// is serialized at all, while ShipDate is passed through unchanged.
        /// </summary>
        string m_TxnDate;
        string m_RefNumber;
        /// <summary>
        /// The address collections start empty rather than null. The getters therefore return a
        /// usable collection unless a caller assigns null, and an empty collection serializes as a
        /// self-closing wrapper that the senders strip.
        /// </summary>
        Collection<BillAddress> m_BillAddress = new Collection<BillAddress>();
        Collection<ShipAddress> m_ShipAddress = new Collection<ShipAddress>();
        /// <summary>
        /// Flag-like values such as IsPending and the IsTo... fields are kept as strings and sent
        /// exactly as mapped, with no parsing or validation here.
        /// </summary>
        string m_IsPending;
        string m_PONumber;
        TermsRef m_TermRef;
        string m_DueDate;
        SalesRepRef m_SalesRepRef;
        string m_FOB;
        string m_ShipDate;
        ShipMethodRef m_ShipMethodRef;
        ItemSalesTaxRef m_ItemSalesTaxRef;
        string m_Memo;
        CustomerMsgRef m_CustomerMsgRef;
        string m_IsToBePrinted;
        string m_IsToBeEmailed;
        string m_IsTaxIncluded;
        CustomerSalesTaxCodeRef m_CustomerSalesTaxCodeRef;
        string m_Other;

        /// <summary>
        /// Other and Others are separate string fields with no link between them in this class.
        /// Each is serialized under its own property name.
        /// </summary>
        string m_Others;
        /// <summary>
        /// The exchange rate is kept as text, so any formatting the importer produced reaches the
        /// request unchanged.
        /// </summary>
        string m_ExchangeRate;
        /// <summary>
        /// Line items start as an empty collection. When it has no items, the serializer writes an
        /// empty CreditMemoLineAddREM wrapper, which every sender removes.
        /// </summary>
        Collection<CreditMemoLineAdd> m_CreditMemoLineAdd = new Collection<CreditMemoLineAdd>();
        /// <summary>
        /// Backs a property marked XmlIgnore, so this value never appears in the serialized
        /// request.
        /// </summary>
        string m_IncludeRetElement;
        /// <summary>
        /// Not serialized. Being a DateTime, it holds DateTime.MinValue until assigned.
        /// </summary>
        DateTime m_CreditMemotDate;
        /// <summary>
        /// Discount and shipping collections are created empty here. Their setters refuse
        /// replacement in desktop mode, so in that mode these initial collections remain in use
        /// unless replaced earlier.
        /// </summary>
        Collection<DiscountLineAdd> m_DiscountLineAdd = new Collection<DiscountLineAdd>();
        Collection<ShippingLineAdd> m_ShippingLineAdd = new Collection<ShippingLineAdd>();
        /// <summary>
        /// Phone, Fax and Email are serialized with the rest of the object, but every sender
        /// removes those elements from the request before it is sent.
        /// </summary>
        string m_Phone;
        string m_Fax;
        string m_Email;
        /// <summary>
        /// CurrencyRef is serialized too, but every sender deletes the CurrencyRef element from the
        /// request body, so it is never transmitted.
        /// </summary>
        CurrencyRef m_CurrencyRef;

        #endregion

        #region constructor
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to handle this type. The
        /// collection fields are already initialized by their declarations.
        /// </summary>
        public CreditMemoQBEntry()
        { }

        #endregion


        #region public properties

        public CustomerRef CustomerRef
        {
            get
            {
                return m_CustomerRef;
            }
            set
            {
                m_CustomerRef = value;
            }
        }
        /// <summary>
        /// Kept on the object for the importer. The CurrencyRef element it produces is stripped by
        /// all three senders.
        /// </summary>
        public CurrencyRef CurrencyRef
        {
        get
            {
            return m_CurrencyRef;
            }
            set
            {
            m_CurrencyRef=value;
            }
        }
        public ClassRef ClassRef
        {
            get
            {
                return m_ClassRef;
            }
            set
            {
                m_ClassRef = value;
            }
        }

        public ARAccountRef ARAccountRef
        {
            get
            {
                return m_ARAccountRef;
            }
            set
            {
                m_ARAccountRef = value;
            }
        }

        public TemplateRef TemplateRef
        {
            get
            {
                return m_TemplateRef;
            }
            set
            {
                m_TemplateRef = value;
            }
        }

        /// <summary>
        /// Written as a plain string element, so the serializer sends the stored text and does not
        /// reformat it as an XML date.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            // Returns the stored text only when it converts to a date later than
            // DateTime.MinValue. Otherwise it returns null, so XmlSerializer omits the TxnDate
            // element.
            get
            {
                try
                {
                    // Convert.ToDateTime(null) yields DateTime.MinValue, so an unset date takes
                    // this branch and returns null instead of sending an empty element.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    return Convert.ToString(m_TxnDate);
                }
                catch
                {
                    // Text that cannot be parsed as a date throws inside Convert.ToDateTime, and
                    // the element is dropped rather than failing serialization.
                    return null;
                }
            }
            set
            {
                m_TxnDate = value;
            }
        }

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

        /// <summary>
        /// XmlArray wraps the items in a BillAddressREM element. The senders then delete both
        /// wrapper tags, leaving each BillAddress as a direct child of the credit memo; for
        /// example, a wrapped single BillAddress becomes just that BillAddress element.
        /// </summary>
        [XmlArray("BillAddressREM")]
        public Collection<BillAddress> BillAddress
        {
            get
            {
                return m_BillAddress;
            }
            set
            {
                m_BillAddress = value;
            }
        }

        /// <summary>
        /// Same wrapper scheme as BillAddress: the ShipAddressREM tags, or the self-closing form
        /// when the collection is empty, are removed before sending.
        /// </summary>
        [XmlArray("ShipAddressREM")]
        public Collection<ShipAddress> ShipAddress
        {
            get
            {
                return m_ShipAddress;
            }
            set
            {
                m_ShipAddress = value;
            }
        }

        /// <summary>
        /// Serialized as plain text. Whatever string the importer set is sent as the element's
        /// content.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsPending
        {
            get
            {
                return m_IsPending;
            }
            set
            {
                m_IsPending = value;
            }
        }

        public string PONumber
        {
            get
            {
                return m_PONumber;
            }
            set
            {
                m_PONumber = value;
            }
        }
        public TermsRef TermsRef
        {
            get
            {
                return m_TermRef;
            }
            set
            {
                m_TermRef = value;
            }
        }

        /// <summary>
        /// Same filtering as TxnDate: null, unparseable text, or a value at DateTime.MinValue makes
        /// the getter return null, and the DueDate element is left out.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_DueDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    return Convert.ToString(m_DueDate);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                m_DueDate = value;
            }
        }

        public SalesRepRef SalesRepRef
        {
            get
            {
                return m_SalesRepRef;
            }
            set
            {
                m_SalesRepRef = value;
            }
        }

        public string FOB
        {
            get
            {
                return m_FOB;
            }
            set
            {
                m_FOB = value;
            }
        }

        /// <summary>
        /// Unlike TxnDate and DueDate, no date check happens here. Any non-null text, parseable or
        /// not, is serialized as ShipDate.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string ShipDate
        {
            get
            {
                return m_ShipDate;

            }
            set
            {
                m_ShipDate = value;
            }
        }
        public ShipMethodRef ShipMethodRef
        {
            get
            {
                return m_ShipMethodRef;
            }
            set
            {
                m_ShipMethodRef = value;
            }
        }
        public ItemSalesTaxRef ItemSalesTaxRef
        {
            get
            {
                return m_ItemSalesTaxRef;
            }
            set
            {
                m_ItemSalesTaxRef = value;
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

        public CustomerMsgRef CustomerMsgRef
        {
            get
            {
                return m_CustomerMsgRef;
            }
            set
            {
                m_CustomerMsgRef = value;
            }
        }

        [XmlElement(DataType = "string")]
        public string IsToBePrinted
        {
            get
            {
                return m_IsToBePrinted;
            }
            set
            {
                m_IsToBePrinted = value;
            }
        }

        [XmlElement(DataType = "string")]
        public string IsToBeEmailed
        {
            get
            {
                return m_IsToBeEmailed;
            }
            set
            {
                m_IsToBeEmailed = value;
            }
        }

        [XmlElement(DataType = "string")]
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

        public CustomerSalesTaxCodeRef CustomerSalesTaxCodeRef
        {
            get
            {
                return m_CustomerSalesTaxCodeRef;
            }
            set
            {
                m_CustomerSalesTaxCodeRef = value;
            }
        }

        /// <summary>
        /// Sent as its own Other element. Nothing in this class combines it with Others.
        /// </summary>
        public string Other
        {
            get
            {
                return m_Other;
            }
            set
            {
                m_Other = value;
            }
        }

        public string Others
        {
            get
            {
                return m_Others;
            }
            set
            {
                m_Others = value;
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
        /// Serialized, then removed by every sender before transmission, so setting it has no
        /// effect on the request QuickBooks receives.
        /// </summary>
        public string Phone
        {
            get
            {
                return m_Phone;
            }
            set
            {
                m_Phone = value;
            }
        }

        public string Fax
        {
            get
            {
                return m_Fax;
            }
            set
            {
                m_Fax = value;
            }
        }

        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;
            }
        }
        /// <summary>
        /// Items appear inside a CreditMemoLineAddREM wrapper that the senders strip. Update and
        /// Append also rename each CreditMemoLineAdd element to CreditMemoLineMod.
        /// </summary>
        [XmlArray("CreditMemoLineAddREM")]
        public Collection<CreditMemoLineAdd> CreditMemoLineAdd
        {
            get
            {
                return m_CreditMemoLineAdd;
            }
            set
            {
                m_CreditMemoLineAdd = value;
            }
        }
        /// <summary>
        /// XmlIgnore keeps this property out of the serialized request. No method in this class
        /// reads it.
        /// </summary>
        [XmlIgnore]
        public string IncludeRetElement
        {
            get
            {
                return m_IncludeRetElement;
            }
            set
            {
                m_IncludeRetElement = value;
            }
        }

        /// <summary>
        /// Excluded from serialization, so this date never reaches the request. It is only
        /// available to code that reads the object directly.
        /// </summary>
        [XmlIgnore]
        public DateTime CreditMemoDate
        {
            get
            {
                return m_CreditMemotDate;
            }
            set
            {
                m_CreditMemotDate = value;
            }
        }

        /// <summary>
        /// The getter always returns the current collection, and serialization wraps its items in
        /// DiscountLineAddREM.
        /// </summary>
        [XmlArrayAttribute("DiscountLineAddREM")]
        public Collection<DiscountLineAdd> DiscountLineAdd
        {
            get
            {
                return m_DiscountLineAdd;
            }
            set
            {
              // While rdbdesktopbutton is true, assignments are silently ignored and the previous
              // collection is kept. Callers in that mode must add items to the returned collection
              // instead of assigning a new one.
              if(TransactionImporter.TransactionImporter.rdbdesktopbutton !=true)
                m_DiscountLineAdd = value;
            }
        }

        /// <summary>
        /// Serialized inside a ShippingLineAddREM wrapper, which the senders remove in its empty
        /// self-closing form.
        /// </summary>
        [XmlArrayAttribute("ShippingLineAddREM")]
        public Collection<ShippingLineAdd> ShippingLineAdd
        {
            get
            {
                return m_ShippingLineAdd;
            }
            set
            {
                // Same desktop-mode guard as DiscountLineAdd: a new collection is accepted only
                // when rdbdesktopbutton is not true.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton != true)
                m_ShippingLineAdd = value;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Creates a new credit memo in QuickBooks. It serializes this object, moves the inner XML
        /// into a CreditMemoAddRq envelope, sends it, and appends any error text to statusMessage.
        /// requestText receives the final request whether or not sending succeeds. The method
        /// returns false on a serialization failure, an empty response, or any Error severity in
        /// the response.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount,string AppName)
        {

            string fileLocation = System.Windows.Forms.Application.StartupPath;
            // The temporary file name is the current tick count with an .xml extension, placed in
            // the application's startup folder. The file is deleted as soon as its contents have
            // been read back.
            string filename = fileLocation + "" + System.IO.Path.DirectorySeparatorChar + "" + DateTime.Now.Ticks + ".xml";
            try
            {
                // Moves the temporary file from an installation path under Program Files to the
                // matching path under ProgramData. The x86 folder is checked first, because
                // replacing "Program Files" alone would leave " (x86)" in the path.
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            try
            {
                // Serialization errors, for example from mapped values the serializer cannot
                // write, are turned into a status message and a false return, so no request is
                // built.
                ObjectXMLSerializer<CreditMemoQBEntry>.Save(this, filename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument XMLDocument = new XmlDocument();
            // The file is read back so the serializer's XML can be handled as a string. This load
            // and the later delete sit outside any try block.
            XMLDocument.Load(filename);

            // InnerXml drops the CreditMemoQBEntry root and keeps only its child elements, which
            // become the body of CreditMemoAdd.
            string strRequestXML = XMLDocument.DocumentElement.InnerXml;

            // A fresh document is started for the outgoing request, and the serialized document is
            // no longer needed.
            XMLDocument = new XmlDocument();

            File.Delete(filename);

            // The request begins with an ISO-8859-1 XML declaration and a qbxml processing
            // instruction carrying the version from CommonUtilities. The envelope order built
            // below is QBXML, QBXMLMsgsRq, CreditMemoAddRq, CreditMemoAdd.
            XMLDocument.AppendChild(XMLDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XMLDocument.AppendChild(XMLDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = XMLDocument.CreateElement("QBXML");
            XMLDocument.AppendChild(outer);

            XmlElement QBXMLMsgsRq = XMLDocument.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            // stopOnError tells QuickBooks to stop processing at the first failing request in this
            // message set.
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement ItemServiceAddRq = XMLDocument.CreateElement("CreditMemoAddRq");
            QBXMLMsgsRq.AppendChild(ItemServiceAddRq);

            XmlElement ItemNonInventoryAdd = XMLDocument.CreateElement("CreditMemoAdd");
            ItemServiceAddRq.AppendChild(ItemNonInventoryAdd);

            #region XML Manupulations

            /// required by QBXMLXHELPER.DLL to avoid "empty XML Element" exception.
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM />", string.Empty);
            // Each wrapper is removed in three forms: the self-closing tag for an empty
            // collection, and the opening and closing tags around items. CreditMemoLineAdd is also
            // removed when it is an empty self-closing element.
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAdd />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</ShipAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<DiscountLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<DiscountLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</DiscountLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShippingLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShippingLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</ShippingLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<DataExtREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<DataExtREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</DataExtREM>", string.Empty);


            // Parsing the edited string as InnerXml requires it to be well-formed as a fragment.
            // Once the wrapper tags are gone, the items sit directly under CreditMemoAdd.
            ItemNonInventoryAdd.InnerXml = strRequestXML;

            ///required by QuickBooks in this particular oder.

            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                // The loop runs once for the single CreditMemoAdd element. It deletes the first
                // CurrencyRef child, so the currency set on the object is never sent.
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/CurrencyRef");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                   
                }
            }
            string RefNo = string.Empty;
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                // Phone, Fax and Email are each removed the same way. Only the first matching
                // child is removed, because SelectSingleNode returns one node.
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/Phone");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/Fax");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/Email");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode InventorySiteLocationRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/InventorySiteLocationRef");
                    ItemNonInventoryAdd.ParentNode.RemoveChild(InventorySiteLocationRef);
                    ItemNonInventoryAdd.RemoveAll();
                }

            }

            // The last RefNumber found under CreditMemoAdd is used for labelling the request. A
            // credit memo without a RefNumber gets no requestID here.
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    RefNo = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            // For RefNumber CM-7 and rowcount 3 the attribute reads "RefNumber :CM-7 RowNumber (By
            // Refnumber) : 3". QuickBooks echoes it back as requestID, and it is shown as the
            // error location.
            if (!RefNo.Equals(string.Empty))
                ItemServiceAddRq.SetAttribute("requestID", "RefNumber :" + RefNo + " RowNumber (By Refnumber) : " + rowcount.ToString());

            // Captured before sending, so the caller has the exact request text even when the call
            // throws or returns an error.
            requestText = XMLDocument.OuterXml;

            #endregion

            string resp = string.Empty;
            string fileName = string.Empty;
            try
            {
                // The request file name is kept so SaveResponseFile can store the response
                // alongside the matching request.
                fileName = CommonUtilities.GetInstance().SaveRequestFile(XMLDocument);
                // In desktop mode the shared session is ended and a new one begun under AppName
                // before every request, and the new ticket replaces QBSessionTicket in the
                // singleton for later callers.
                if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocument.OuterXml);
                }
                else
                {
                    // Otherwise the existing ticketvalue from CommonUtilities is reused and no
                    // session is started or ended here.
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocument.OuterXml);
                 }

            }
            catch (Exception ex)
            {

                // Exceptions are only logged. resp stays empty, so the method later appends
                // ValidateMessageOfCreditMemo output and returns false.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The response handling runs in finally, so it happens after a successful call,
                // and is skipped after a failure because resp is then still empty.
                if (resp != string.Empty)
                {
                    XmlDocument ResponseXmlDoc = new XmlDocument();
                    ResponseXmlDoc.LoadXml(resp);
                    foreach (XmlNode responseNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoAddRs"))
                    {
                        string resStatusCode = string.Empty;
                        try
                        {
                            // A response element without a statusSeverity attribute throws on the
                            // null attribute. The catch leaves the code empty, so that element is
                            // treated as not being an error.
                            resStatusCode = responseNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (resStatusCode == "Error")
                        {
                            string resreqID = string.Empty;
                            try
                            {
                                resreqID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // The status message is split on periods and rebuilt with each
                            // non-empty piece followed by ".\n". For example, "Name not found.
                            // Check list." yields "Name not found.\n Check list.\n", and the empty
                            // piece after the last period adds nothing.
                            foreach (string resMessage in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (resMessage != "")
                                    statusMessage = statusMessage + resMessage + ".\n";
                                if (resMessage == "")
                                    statusMessage = statusMessage + resMessage;
                            }
                            // The requestID echoed by QuickBooks, such as "RefNumber :CM-7
                            // RowNumber (By Refnumber) : 3", tells the user which source row
                            // failed.
                            statusMessage = statusMessage + "The Error location is " + resreqID;
                        }
                    }
                    //Added code for tracking the process
                    foreach (XmlNode reqNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoAddRs/CreditMemoRet"))
                    {

                        // The TxnID of each returned credit memo is stored in the singleton, and
                        // the last one returned wins, so callers can read the new transaction's id
                        // after this call.
                        CommonUtilities.GetInstance().TxnId = reqNode["TxnID"].InnerText;

                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, fileName);
                }

            }
            // An empty response means the call threw or QuickBooks returned nothing. The message
            // from ValidateMessageOfCreditMemo is appended, framed by newline lines, and the
            // method returns false.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfCreditMemo(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // Any Error severity anywhere in the raw response makes the call fail. A response with
            // only Warn severity still returns true.
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;


        }
        /// <summary>
        /// Check if Credit memo Ref Number exists in Quickbooks
        /// </summary>
        /// <param name="RefNo">Credit memo Ref Number</param>
        /// <returns>null for error(s) otherwise returns the response</returns>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo,string AppName)
        {
            // Builds a standalone CreditMemoQueryRq with the same declaration, version instruction
            // and stopOnError envelope as the senders. Nothing from this object's properties is
            // used except through the RefNo argument.
            XmlDocument XMLDocument = new XmlDocument();
            //Step 1: XMl Programing instructions

            XMLDocument.AppendChild(XMLDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XMLDocument.AppendChild(XMLDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Step 2: Create Outer Tag
            XmlElement outer = XMLDocument.CreateElement("QBXML");
            XMLDocument.AppendChild(outer);

            //Step 3: Create Another Outer
            XmlElement QBXMLMsgsRq = XMLDocument.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            //Step 4: add attributes
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            //Step 5:Insider Outer
            XmlElement ItemServiceQueryRq = XMLDocument.CreateElement("CreditMemoQueryRq");
            QBXMLMsgsRq.AppendChild(ItemServiceQueryRq);

            //Step 6: Where clause
            XmlElement FullNameElement = XMLDocument.CreateElement("RefNumber");
            // The query filters on RefNumber equal to RefNo. RefNo is set as InnerText, so
            // characters such as ampersands are escaped by the DOM rather than breaking the XML.
            FullNameElement.InnerText = RefNo;
            ItemServiceQueryRq.AppendChild(FullNameElement);

            XmlElement includeRetElement = XMLDocument.CreateElement("IncludeRetElement");
            // IncludeRetElement limits each returned CreditMemoRet to its TxnID, keeping the
            // response small. Callers can read that id to decide whether to update or append.
            includeRetElement.InnerText = "TxnID";
            ItemServiceQueryRq.AppendChild(includeRetElement);

            //Stop 7: Send the RequestMessage
            string responseXmlStr = string.Empty;
            try
            {
            // The same desktop and ticketvalue split as the senders: in desktop mode the shared
            // session is ended and restarted, replacing QBSessionTicket.
            if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocument.OuterXml);
                }
                else
                {
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocument.OuterXml);
                }
           
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                // Every failure returns string.Empty rather than null, whatever the summary above
                // says. Callers must test for an empty string, not for null.
                return string.Empty;
            }

            if (responseXmlStr == string.Empty)
            {
                return string.Empty;
            }
            // A response carrying Error or Warn severity is reported as an empty string, the same
            // as a failed call. Only a response with neither severity is returned to the caller.
            if (responseXmlStr.Contains("statusSeverity=\"Error\""))
                return string.Empty;
            if (responseXmlStr.Contains("statusSeverity=\"Warn\""))
                return string.Empty;
            return responseXmlStr;
        }

        /// <summary>
        /// Update Transaction in QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Status Message To be Returned.</param>
        /// <param name="requestText">Request Sting for the importer.</param>
        /// <param name="rowcount">Row Count of the Datatrable</param>
        /// <param name="listID">ListID of the element to update</param>
        /// <returns>Truee if Successful</returns>
        public bool UpdateCreditMemoInQuickBooks(ref string statusMessage, ref string requestText, int rowcount,string AppName, string listID, string editSequence)
        {

            // Modifies the existing credit memo identified by listID and editSequence. The request
            // is built as in ExportToQuickBooks, but inside a CreditMemoModRq, with Add element
            // names rewritten to their Mod forms. It returns false on a serialization failure, an
            // empty response, or any Error severity.
            string fileLocation = System.Windows.Forms.Application.StartupPath;
            string filename = fileLocation + "" + System.IO.Path.DirectorySeparatorChar + "" + DateTime.Now.Ticks + ".xml";
            try
            {
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                ObjectXMLSerializer<CreditMemoQBEntry>.Save(this, filename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument XMLDocument = new XmlDocument();
            XMLDocument.Load(filename);

            string strRequestXML = XMLDocument.DocumentElement.InnerXml;

            XMLDocument = new XmlDocument();

            File.Delete(filename);

            XMLDocument.AppendChild(XMLDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XMLDocument.AppendChild(XMLDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = XMLDocument.CreateElement("QBXML");
            XMLDocument.AppendChild(outer);

            XmlElement QBXMLMsgsRq = XMLDocument.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The envelope is CreditMemoModRq containing CreditMemoMod. The response is read from
            // CreditMemoModRs below, so these names must stay in step with that lookup.
            XmlElement ItemServiceAddRq = XMLDocument.CreateElement("CreditMemoModRq");
            QBXMLMsgsRq.AppendChild(ItemServiceAddRq);

            XmlElement ItemNonInventoryAdd = XMLDocument.CreateElement("CreditMemoMod");
            ItemServiceAddRq.AppendChild(ItemNonInventoryAdd);

            #region XML Manupulations

            /// required by QBXMLXHELPER.DLL to avoid "empty XML Element" exception.
            strRequestXML = strRequestXML.Replace("<CreditMemoPerItemREM>", string.Empty);
            // CreditMemoPerItemREM wrappers are also removed here, in addition to the wrappers
            // stripped for adding.
            strRequestXML = strRequestXML.Replace("</CreditMemoPerItemREM>", string.Empty);

            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAdd />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</ShipAddressREM>", string.Empty);

            ////based on xml review
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strRequestXML = strRequestXML.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAdd>", "<CreditMemoLineMod>");
            strRequestXML = strRequestXML.Replace("</CreditMemoLineAdd>", "</CreditMemoLineMod>");
            
            strRequestXML = strRequestXML.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strRequestXML = strRequestXML.Replace("</ItemLineAdd>", "</ItemLineMod>");
            // Every "<ItemRef>" gets a TxnLineID of -1 in front of it, marking each serialized
            // line as a new line rather than a match to an existing line id. Only the bare tag
            // form is matched.
            strRequestXML = strRequestXML.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            
            strRequestXML = strRequestXML.Replace("<DiscountLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShippingLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<DataExtREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<DataExtREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</DataExtREM>", string.Empty);

            // The rewritten string becomes the body of CreditMemoMod. The removals that follow
            // work on this parsed DOM rather than on the string.
            ItemNonInventoryAdd.InnerXml = strRequestXML;

            ///required by QuickBooks in this particular oder.

            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    // CurrencyRef, Phone, Fax and Email are removed from CreditMemoMod in the same
                    // way as in ExportToQuickBooks.
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/CurrencyRef");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                    
                }
            }
            string RefNo = string.Empty;
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Phone");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Fax");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Email");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode InventorySiteLocationRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/InventorySiteLocationRef");
                    ItemNonInventoryAdd.ParentNode.RemoveChild(InventorySiteLocationRef);
                    ItemNonInventoryAdd.RemoveAll();
                    
                }
                
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    RefNo = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            // Unlike ExportToQuickBooks, a requestID is always set. Without a RefNumber it reads,
            // for rowcount 5, "Row Number : 5".
            if (!RefNo.Equals(string.Empty))
                ItemServiceAddRq.SetAttribute("requestID", "RefNumber :" + RefNo + " RowNumber (By CreditMemoRefNumber) : " + rowcount.ToString());
            else
                ItemServiceAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // requestText is captured before TxnID and EditSequence are inserted below, so the
            // returned text does not contain those two elements while the sent request does.
            requestText = XMLDocument.OuterXml;

            #endregion

            // TxnID is inserted before the current first child, making it the first element of
            // CreditMemoMod. InsertBefore returns the inserted node, and its InnerText is then set
            // to listID.
            XmlNode linenode = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").FirstChild;
            XmlElement TxnIDelement = XMLDocument.CreateElement("TxnID");
            XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertBefore(TxnIDelement, linenode).InnerText = listID;

            XmlElement EditSequenceElement = XMLDocument.CreateElement("EditSequence");
            // EditSequence is placed directly after TxnID, so the request opens with TxnID then
            // EditSequence. editSequence must be the value QuickBooks currently holds for this
            // transaction.
            XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertAfter(EditSequenceElement, TxnIDelement).InnerText = editSequence;
            string resp = string.Empty;
            string fileName = string.Empty;
            try
            {
                fileName = CommonUtilities.GetInstance().SaveRequestFile(XMLDocument);
            // Sending follows the same desktop session restart or ticketvalue reuse as
            // ExportToQuickBooks.
            if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
            {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp =
                    CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocument.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocument.OuterXml);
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
                    XmlDocument ResponseXmlDoc = new XmlDocument();
                    ResponseXmlDoc.LoadXml(resp);
                    // Errors are read from CreditMemoModRs elements and formatted into
                    // statusMessage exactly as in ExportToQuickBooks.
                    foreach (XmlNode responseNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoModRs"))
                    {
                        string resStatusCode = string.Empty;
                        try
                        {
                            resStatusCode = responseNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (resStatusCode == "Error")
                        {
                            string resreqID = string.Empty;
                            try
                            {
                                resreqID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string resMessage in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (resMessage != "")
                                    statusMessage = statusMessage + resMessage + ".\n";
                                if (resMessage == "")
                                    statusMessage = statusMessage + resMessage;
                            }
                            statusMessage = statusMessage + "The Error location is " + resreqID;
                        }
                    }
                    //Added code for tracking the process
                    foreach (XmlNode reqNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoModRs/CreditMemoRet"))
                    {
                        // The TxnID from the returned CreditMemoRet is stored in the singleton.
                        CommonUtilities.GetInstance().TxnId = reqNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, fileName);
                }

            }
            // An empty response appends the validation message and fails. Otherwise the call fails
            // only when the raw response contains Error severity.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfCreditMemo(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }


        /// <summary>
        /// Update Transaction in QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Status Message To be Returned.</param>
        /// <param name="requestText">Request Sting for the importer.</param>
        /// <param name="rowcount">Row Count of the Datatrable</param>
        /// <param name="listID">ListID of the element to append</param>
        /// <returns>Truee if Successful</returns>
        public bool AppendCreditMemoInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
        {
            // Adds new lines to an existing credit memo. The request lists the current lines by
            // TxnLineID, sends the serialized lines as new ones with TxnLineID -1, and places the
            // header fields before them. Serialization, sending and error reporting follow
            // UpdateCreditMemoInQuickBooks.
            string fileLocation = System.Windows.Forms.Application.StartupPath;
            string filename = fileLocation + "" + System.IO.Path.DirectorySeparatorChar + "" + DateTime.Now.Ticks + ".xml";
            try
            {
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            try
            {
                ObjectXMLSerializer<CreditMemoQBEntry>.Save(this, filename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument XMLDocument = new XmlDocument();
            XMLDocument.Load(filename);

            string strRequestXML = XMLDocument.DocumentElement.InnerXml;

            XMLDocument = new XmlDocument();

            File.Delete(filename);

            XMLDocument.AppendChild(XMLDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            XMLDocument.AppendChild(XMLDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outer = XMLDocument.CreateElement("QBXML");
            XMLDocument.AppendChild(outer);

            XmlElement QBXMLMsgsRq = XMLDocument.CreateElement("QBXMLMsgsRq");
            outer.AppendChild(QBXMLMsgsRq);

            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement ItemServiceAddRq = XMLDocument.CreateElement("CreditMemoModRq");
            QBXMLMsgsRq.AppendChild(ItemServiceAddRq);

            XmlElement ItemNonInventoryAdd = XMLDocument.CreateElement("CreditMemoMod");
            ItemServiceAddRq.AppendChild(ItemNonInventoryAdd);

            #region XML Manupulations
            int intArraySize = 0;
            foreach(string textLineID in txnLineIDList)
            {
                if(textLineID!=null)
                    intArraySize++;
            }
            string lineIDtags = "";
            // For each existing line id, a CreditMemoLineMod containing only a TxnLineID is added
            // to the still-empty CreditMemoMod. These placeholders are built as DOM nodes before
            // the serialized content is inserted.
            for (int arrIndex = 0; arrIndex < txnLineIDList.Count; arrIndex++)
            {
                lineIDtags = lineIDtags + "<TxnLineID>" + txnLineIDList[arrIndex] +"</TxnLineID></CreditMemoLineMod><CreditMemoLineMod>";
                XmlNode ele1 =  XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod");
                XmlElement itemLineMod = XMLDocument.CreateElement("CreditMemoLineMod");
                XmlElement itemLineRetTxnLineID = XMLDocument.CreateElement("TxnLineID");
                itemLineRetTxnLineID.InnerText = txnLineIDList[arrIndex];
                itemLineMod.AppendChild(itemLineRetTxnLineID);
                // The reference node is child arrIndex-1, or child 0 on the first pass. The first
                // InsertAfter gets a null reference on the empty element and inserts at the start.
                // Ids A, B, C therefore give [A], then A after which B goes, then C after B,
                // ending as A, B, C in list order.
                XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertAfter(itemLineMod, ele1.ChildNodes[((arrIndex == 0)?arrIndex:(arrIndex - 1))]);
            }
            // desNode is the CreditMemoMod element itself. Its LastChild is read later as the
            // point after which the new lines are appended.
            XmlNode desNode = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod");

            //based on xml review
            strRequestXML = strRequestXML.Replace("<TxnID>"+listID+"</TxnID>",string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoPerItemREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</CreditMemoPerItemREM>", string.Empty);

            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</CreditMemoLineAddREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAdd />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</BillAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShipAddressREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</ShipAddressREM>", string.Empty);

            //based on xml review
            strRequestXML = strRequestXML.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strRequestXML = strRequestXML.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            // Each serialized line is renamed to CreditMemoLineMod and given TxnLineID -1 straight
            // after the opening tag, so QuickBooks receives it as a new line rather than a change
            // to an existing one.
            strRequestXML = strRequestXML.Replace("<CreditMemoLineAdd>", "<CreditMemoLineMod><TxnLineID>-1</TxnLineID>");
            strRequestXML = strRequestXML.Replace("</CreditMemoLineAdd>", "</CreditMemoLineMod>");

            strRequestXML = strRequestXML.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strRequestXML = strRequestXML.Replace("</ItemLineAdd>", "</ItemLineMod>");

            strRequestXML = strRequestXML.Replace("<DataExtREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("</DataExtREM>", string.Empty);
            strRequestXML = strRequestXML.Replace("<DataExtREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<DiscountLineAddREM />", string.Empty);
            strRequestXML = strRequestXML.Replace("<ShippingLineAddREM />", string.Empty);
            int idx = strRequestXML.IndexOf("<CreditMemoLineMod>");
            // Splitting on the opening CreditMemoLineMod tag separates the header fields in arr[0]
            // from the line items. Split always returns at least one element, so the header branch
            // always runs.
            string[] arr = strRequestXML.Split(new string[] { "<CreditMemoLineMod>" }, StringSplitOptions.None);
            if (arr.Length > 0)
            {
                XmlDocumentFragment docFrag = XMLDocument.CreateDocumentFragment();
                // For a body such as CustomerRef, RefNumber, then new lines, arr[0] holds
                // CustomerRef and RefNumber. They are inserted before the first existing-line
                // placeholder, or simply appended when no line ids were given, and then cut from
                // the string.
                docFrag.InnerXml = arr[0];
                XmlNode linenode1 = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").FirstChild;
                XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertBefore(docFrag, linenode1);
                strRequestXML = strRequestXML.Replace(arr[0], string.Empty);
            }
            XmlDocumentFragment docFrag1 = XMLDocument.CreateDocumentFragment();
            // What remains is the new lines, starting with the first CreditMemoLineMod tag. They
            // go after the last child, giving the order: header fields, existing lines, new lines.
            docFrag1.InnerXml = strRequestXML;
            XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertAfter(docFrag1, desNode.LastChild);

            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    // With the body assembled from fragments, CurrencyRef, Phone, Fax and Email
                    // are removed from CreditMemoMod as in the other senders.
                    XmlNode CurrencyRefNode = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/CurrencyRef");
                    ItemNonInventoryAdd.RemoveChild(CurrencyRefNode);
                }
            }


            ///required by QuickBooks in this particular oder.


            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Phone");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Fax");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode TemplateRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod/Email");
                    ItemNonInventoryAdd.RemoveChild(TemplateRef);
                }
            }
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode InventorySiteLocationRef = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoAddRq/CreditMemoAdd/InventorySiteLocationRef");
                    ItemNonInventoryAdd.ParentNode.RemoveChild(InventorySiteLocationRef);
                    ItemNonInventoryAdd.RemoveAll();
                }
            }

            string RefNo = string.Empty;
            foreach (XmlNode node in XMLDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    RefNo = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            if (!RefNo.Equals(string.Empty))
                ItemServiceAddRq.SetAttribute("requestID", "RefNumber :" + RefNo + " RowNumber (By CreditMemoRefNumber) : " + rowcount.ToString());
            else
                ItemServiceAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            // As in UpdateCreditMemoInQuickBooks, this text is taken before TxnID and EditSequence
            // are added in front of the header fields.
            requestText = XMLDocument.OuterXml;

            #endregion

            XmlNode linenode = XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").FirstChild;
            XmlElement TxnIDelement = XMLDocument.CreateElement("TxnID");
            // TxnID goes in front of every header field and line, and EditSequence directly after
            // it, identifying the memo being appended to.
            XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertBefore(TxnIDelement, linenode).InnerText = listID;

            XmlElement EditSequenceElement = XMLDocument.CreateElement("EditSequence");
            XMLDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditMemoModRq/CreditMemoMod").InsertAfter(EditSequenceElement, TxnIDelement).InnerText = editSequence;
            string resp = string.Empty;
            string fileName = string.Empty;
            try
            {
                fileName = CommonUtilities.GetInstance().SaveRequestFile(XMLDocument);
                // Sending and session handling follow the other senders: restart the desktop
                // session when rdbdesktopbutton is set, otherwise reuse ticketvalue.
                if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                        CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, XMLDocument.OuterXml);
                 }
                    else
                    {
                        resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, XMLDocument.OuterXml);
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
                    XmlDocument ResponseXmlDoc = new XmlDocument();
                    ResponseXmlDoc.LoadXml(resp);
                    // Error text from CreditMemoModRs is appended to statusMessage in the same
                    // period-split format, followed by the echoed requestID.
                    foreach (XmlNode responseNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoModRs"))
                    {
                        string resStatusCode = string.Empty;
                        try
                        {
                            resStatusCode = responseNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (resStatusCode == "Error")
                        {
                            string resreqID = string.Empty;
                            try
                            {
                                resreqID = responseNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            foreach (string resMessage in responseNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (resMessage != "")
                                    statusMessage = statusMessage + resMessage + ".\n";
                                if (resMessage == "")
                                    statusMessage = statusMessage + resMessage;
                            }
                            statusMessage = statusMessage + "The Error location is " + resreqID;
                        }
                    }
                    //Added code for tracking the process
                    foreach (XmlNode reqNode in ResponseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditMemoModRs/CreditMemoRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = reqNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(resp, fileName);
                }

            }
            // An empty response or any Error severity gives false. The TxnId and saved response
            // file above are recorded only when a response was received.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidateMessageOfCreditMemo(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }
        #endregion

    }
}
