/*
 * Sends one sales order to QuickBooks as a qbXML request, as a new order, as a modification of an
 * existing one, or as a modification that keeps existing lines. A lookup by reference number is
 * also provided. The class holds the mapped order values as XML-serializable properties. Each send
 * method first writes the object to a temporary XML file with ObjectXMLSerializer, reads the inner
 * XML back and deletes the file. It then edits that text and places it inside a QBXML/QBXMLMsgsRq
 * envelope. The request goes through the QBRequestProcessor held by the CommonUtilities singleton,
 * and the response is scanned for errors, the returned TxnID and a saved response file. Session
 * state lives in that singleton, and the TransactionImporter.rdbdesktopbutton flag decides whether
 * each call opens a new session or reuses ticketvalue.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
using System.Xml.Serialization;
using QuickBookEntities;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;

namespace DataProcessingBlocks
{
    #region SalesOrderQBEntry
    /// <summary>
    /// Sales Order entity class to create map for SalesOrderEntry
    /// This will map all the required entries to create a SalesOrder.
    /// </summary>
    [XmlRoot("SalesOrderQBEntry", Namespace = "", IsNullable = false)]
    public class SalesOrderQBEntry
    {
        #region Private members

        /// <summary>
        /// Reference fields are serialized as child elements named after their properties only when
        /// set; a null reference produces no element in the request.
        /// </summary>
        private CustomerRef m_CustomerRef;
        private ClassRef m_ClassRef;
        private TemplateRef m_TemplateRef;
        /// <summary>
        /// Dates are kept as raw strings so the caller's text is sent unchanged; only the TxnDate
        /// and DueDate getters check that the text parses.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private TermsRef m_TermsRef;
        private string m_DueDate;
        private SalesRepRef m_SalesRepRef;
        private string m_PONumber;
        private string m_FOB;
        private string m_ShipDate;
        private ShipMethodRef m_ShipMethodRef;
        private ItemSalesTaxRef m_ItemSalesTaxRef;
        private string m_Memo;
        private CustomerMsgRef m_CustomerMsgRef;
        /// <summary>
        /// The Is... flags are strings rather than booleans, so whatever text the mapping supplies
        /// is serialized as-is and QuickBooks judges its validity.
        /// </summary>
        private string m_IsToBePrinted;
        private string m_IsToBeEmailed;
        private string m_IsTaxIncluded;
        private string m_IsManuallyClosed;
        /// <summary>
        /// Backs the property named Other, so the serialized element is &lt;Other&gt;, not
        /// &lt;Others&gt;.
        /// </summary>
        private string m_Others;
        private CustomerSalesTaxCodeRef m_CustomerSalesTaxCodeRef;
        private string m_ExchangeRate;
        /// <summary>
        /// Collections start empty rather than null, so the serializer emits an empty wrapper
        /// element (for example &lt;BillAddressREM /&gt;) that the send methods later strip out by
        /// text replacement.
        /// </summary>
        private Collection<BillAddress> m_BillAddress = new Collection<BillAddress>();
        private Collection<ShipAddress> m_ShipAddress = new Collection<ShipAddress>();
        private Collection<SalesOrderLineAdd> m_SalesOrderLineAdd = new Collection<SalesOrderLineAdd>();

        /// <summary>
        /// Not sent to QuickBooks: the matching property carries XmlIgnore.
        /// </summary>
        private DateTime m_SalesOrderDate;
        /// <summary>
        /// Phone, Fax and Email are serialized with the rest of the object, but each send method
        /// removes those elements from the request before it is sent.
        /// </summary>
        private string m_Phone;
        private string m_Fax;
        private string m_Email;
        /// <summary>
        /// Serialized like the other references, but each send method deletes the CurrencyRef
        /// element from the built request.
        /// </summary>
        private CurrencyRef m_CurrencyRef;
        private Collection<SalesOrderLineGroupAdd> m_SalesOrderLineGroupAdd = new Collection<SalesOrderLineGroupAdd>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor for SalesOtder
        /// </summary>
        public SalesOrderQBEntry()
        {
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Property to hold value of customer
        /// </summary>
        public CustomerRef CustomerRef
        {
            // Serialized as a <CustomerRef> element; its inner structure comes from the
            // CustomerRef type.
            get
            {
                return this.m_CustomerRef;
            }
            set
            {
                this.m_CustomerRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Currency
        /// </summary>
        public CurrencyRef CurrencyRef
        {
            get
            {
                return this.m_CurrencyRef;
            }
            set
            {
                this.m_CurrencyRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of select class in client side
        /// </summary>
        public ClassRef ClassRef
        {
            get
            {
                return this.m_ClassRef;
            }
            set
            {
                this.m_ClassRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Template
        /// </summary>
        public TemplateRef TemplateRef
        {
            get
            {
                return this.m_TemplateRef;
            }
            set
            {
                this.m_TemplateRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Transaction Date
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null string, so an unset
                    // date fails this test and yields null, which keeps the element out of the
                    // XML. Text that cannot be parsed throws, and the catch also returns null. A
                    // valid value is returned as the original text, not reformatted.
                    if (Convert.ToDateTime(this.m_TxnDate) > DateTime.MinValue)
                    {
                        return Convert.ToString(this.m_TxnDate);
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_TxnDate = value;
            }
        }

        /// <summary>
        /// Property to hold value of Reference no
        /// </summary>
        public string RefNumber
        {
            get
            {
                return this.m_RefNumber;
            }
            set
            {
                this.m_RefNumber = value;
            }
        }

        /// <summary>
        /// Property to hold value of Collection for Bill To address
        /// </summary>
        [XmlArray("BillAddressREM")]
        public Collection<BillAddress> BillAddress
        {
            // The XmlArray name puts the addresses inside a <BillAddressREM> wrapper. The send
            // methods remove those wrapper tags by string replacement, so the BillAddress elements
            // end up as direct children of the order element.
            get
            {
                return this.m_BillAddress;
            }
            set
            {
                this.m_BillAddress = value;
            }
        }

        /// <summary>
        /// Property to hold value of Collection for Ship to address
        /// </summary>
        [XmlArray("ShipAddressREM")]
        public Collection<ShipAddress> ShipAddress
        {
            // Serialized inside a <ShipAddressREM> wrapper that the send methods strip, leaving
            // the ShipAddress elements directly under the order element.
            get
            {
                return this.m_ShipAddress;
            }
            set
            {
                this.m_ShipAddress = value;
            }
        }

        /// <summary>
        /// Property to hold value of value of Customer PO Number
        /// </summary>
        public string PONumber
        {
            get
            {
                return this.m_PONumber;
            }
            set
            {
                this.m_PONumber = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected terms in client side
        /// </summary>
        public TermsRef TermsRef
        {
            get
            {
                return this.m_TermsRef;
            }
            set
            {
                this.m_TermsRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Required Date
        /// </summary>
        [XmlElement(DataType = "string")]
        public string DueDate
        {
            get
            {
                try
                {
                    // Works the same way as TxnDate: a null date maps to DateTime.MinValue and
                    // returns null, unparseable text is caught and returns null, so the serializer
                    // then omits DueDate; parseable text is returned unchanged.
                    if (Convert.ToDateTime(this.m_DueDate) > DateTime.MinValue)
                    {
                        return Convert.ToString(this.m_DueDate);
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                this.m_DueDate = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected Sale Representative in client side
        /// </summary>
        public SalesRepRef SalesRepRef
        {
            get
            {
                return this.m_SalesRepRef;
            }
            set
            {
                this.m_SalesRepRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of FOB 
        /// </summary>
        public string FOB
        {
            get
            {
                return this.m_FOB;
            }
            set
            {
                this.m_FOB = value;
            }
        }

        /// <summary>
        /// Property to hold value of Fullfillment date
        /// </summary>
        [XmlElement(DataType = "string")]
        public string ShipDate
        {
            // Unlike TxnDate and DueDate, this getter does no parsing, so any non-null text, valid
            // date or not, reaches the request.
            get
            {
                return this.m_ShipDate;
            }
            set
            {
                this.m_ShipDate = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected Ship Method in client side
        /// </summary>
        public ShipMethodRef ShipMethodRef
        {
            get
            {
                return this.m_ShipMethodRef;
            }
            set
            {
                this.m_ShipMethodRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected Item sales tax in client side
        /// </summary>
        public ItemSalesTaxRef ItemSalesTaxRef
        {
            get
            {
                return this.m_ItemSalesTaxRef;
            }
            set
            {
                this.m_ItemSalesTaxRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Manually fullfilled?
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsManuallyClosed
        {
            get
            {
                return this.m_IsManuallyClosed;
            }
            set
            {
                this.m_IsManuallyClosed = value;
            }
        }

        /// <summary>
        /// Property to hold value of message to print on the Sales Order
        /// </summary>
        public string Memo
        {
            get
            {
                return this.m_Memo;
            }
            set
            {
                this.m_Memo = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected customer message from client side
        /// </summary>
        public CustomerMsgRef CustomerMsgRef
        {
            get
            {
                return this.m_CustomerMsgRef;
            }
            set
            {
                this.m_CustomerMsgRef = value;
            }
        }

        /// <summary>
        /// Property to hold value selected print later or not on sales order
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsToBePrinted
        {
            // Sent as the literal string held here; no conversion to a boolean takes place before
            // serialization.
            get
            {
                return this.m_IsToBePrinted;
            }
            set
            {
                this.m_IsToBePrinted = value;
            }
        }

        /// <summary>
        /// Property to hold value of Email later or not on sales order
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsToBeEmailed
        {
            get
            {
                return this.m_IsToBeEmailed;
            }
            set
            {
                this.m_IsToBeEmailed = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected Tax included
        /// </summary>
        [XmlElement(DataType = "string")]
        public string IsTaxIncluded
        {
            get
            {
                return this.m_IsTaxIncluded;
            }
            set
            {
                this.m_IsTaxIncluded = value;
            }
        }

        /// <summary>
        /// Property to hold value of Selected sales tax from client side
        /// </summary>
        public CustomerSalesTaxCodeRef CustomerSalesTaxCodeRef
        {
            get
            {
                return this.m_CustomerSalesTaxCodeRef;
            }
            set
            {
                this.m_CustomerSalesTaxCodeRef = value;
            }
        }

        /// <summary>
        /// Property to hold value of Other
        /// </summary>
        public string Other
        {
            get
            {
                // Returns the value stored in m_Others; the property name Other is what the
                // serializer uses as the element name.
                return this.m_Others;
            }
            set
            {
                this.m_Others = value;
            }
        }

        /// <summary>
        /// Exchange rate property
        /// </summary>
        public string ExchangeRate
        {
            get
            {
                // The rate is held as text and serialized as given, with no numeric parsing here.
                return this.m_ExchangeRate;
            }
            set
            {
                this.m_ExchangeRate = value;
            }
        }

        /// <summary>
        /// Property to hold value of phone
        /// </summary>
        public string Phone
        {
            get
            {
                return this.m_Phone;
            }
            set
            {
                this.m_Phone = value;
            }
        }

        /// <summary>
        /// Property to hold value of fax number
        /// </summary>
        public string Fax
        {
            get
            {
                return this.m_Fax;
            }
            set
            {
                this.m_Fax = value;
            }
        }

        /// <summary>
        /// Property to hold value of email address
        /// </summary>
        public string Email
        {
            get
            {
                return this.m_Email;
            }
            set
            {
                this.m_Email = value;
            }
        }

        /// <summary>
        /// Property to hold the infomation for items added to sales order
        /// </summary>
        [XmlArray("SalesOrderLineAddREM")]
        public Collection<SalesOrderLineAdd> SalesOrderLineAdd
        {
            // The order lines are wrapped in <SalesOrderLineAddREM> on serialization. The Add path
            // removes that wrapper. The Mod paths also rename each <SalesOrderLineAdd> to
            // <SalesOrderLineMod>.
            get
            {
                return this.m_SalesOrderLineAdd;
            }
            set
            {
                this.m_SalesOrderLineAdd = value;
            }
        }

        /// <summary>
        /// Property to hold value of sales order date
        /// </summary>
        [XmlIgnore]
        public DateTime SalesOrderDate
        {
            // Only readable in code; XmlIgnore on this property keeps it out of every request
            // built from the serialized object.
            get
            {
                return this.m_SalesOrderDate;
            }
            set
            {
                this.m_SalesOrderDate = value;
            }
        }

        /// <summary>
        /// Property to hold the information for line group items added to sales order
        /// </summary>
        [XmlArray("SalesOrderLineGroupAddREM")]
        public Collection<SalesOrderLineGroupAdd> SalesOrderLineGroupAdd
        {
            // Group lines are wrapped in <SalesOrderLineGroupAddREM>, which is stripped by text
            // replacement before the XML is placed under the order element.
            get
            {
                return this.m_SalesOrderLineGroupAdd;
            }
            set
            {
                this.m_SalesOrderLineGroupAdd = value;
            }
        }
        #endregion

        #region Export to quickbooks method

        /// <summary>
        /// Create the XML document and export to QuickBooks
        /// </summary>
        /// <param name="statusMessage">send the status message</param>
        /// <param name="requestText">patch the request XML</param>
        /// <param name="rowcount">if multiple transactions, row number of the current txn</param>
        /// <returns></returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temporary file name is the directory separator, the digits of DateTime.Now.Ticks
            // and ".xml", appended to the application start-up folder.
            string strFilePath = Application.StartupPath;
            string strFileName = Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            strFilePath = strFilePath + strFileName;
            try
            {
                // The x86 form is tested first because replacing plain "Program Files" inside
                // "Program Files (x86)" would leave " (x86)" in the path. For example, a path
                // under "C:\Program Files (x86)\App" becomes "C:\ProgramData\App". A path without
                // either text is left unchanged.
                if (strFilePath.Contains("Program Files (x86)"))
                {
                    strFilePath = strFilePath.Replace("Program Files (x86)", @"ProgramData");
                }
                else
                {
                    strFilePath = strFilePath.Replace(@"Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            // Serialization failure is reported to the caller only through statusMessage and a
            // false return; no request is built or sent.
            try
            {
                //Serializing object to xml 
                ObjectXMLSerializer<SalesOrderQBEntry>.Save(this, strFilePath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Load data from modified xml file
            XmlDocument sdkXmlDocument = new XmlDocument();
            // The file just written is read back, and only the root's inner XML is kept, which
            // drops the SalesOrderQBEntry wrapper element and leaves the property elements as a
            // string.
            sdkXmlDocument.Load(strFilePath);
            string strInnerXml = sdkXmlDocument.DocumentElement.InnerXml;
            //Create an xml document for sending request to QuickBooks
            sdkXmlDocument = new XmlDocument();

            try
            {
                // The temporary file is deleted once its contents are held in memory; a failed
                // delete is ignored and processing continues.
                System.IO.File.Delete(strFilePath);
            }
            catch (Exception)
            {

            }
            // The envelope is built as: XML declaration, qbxml processing instruction carrying the
            // version from CommonUtilities, then QBXML, QBXMLMsgsRq, SalesOrderAddRq and
            // SalesOrderAdd, which receives the edited property XML.
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerElement = sdkXmlDocument.CreateElement("QBXML");
            sdkXmlDocument.AppendChild(outerElement);
            XmlElement innerElement = sdkXmlDocument.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(innerElement);
            //OnError attribute is set to stopOnError, so that an
            //error stops the processing of the request
            innerElement.SetAttribute("onError", "stopOnError");
            XmlElement elementToStoreData = sdkXmlDocument.CreateElement("SalesOrderAddRq");
            innerElement.AppendChild(elementToStoreData);

            XmlElement elementMap = sdkXmlDocument.CreateElement("SalesOrderAdd");
            elementToStoreData.AppendChild(elementMap);
            //Updating the innerxml of root element
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAdd />", string.Empty);

            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineGroupAddREM>", string.Empty);

            strInnerXml = strInnerXml.Replace("<BillAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExtREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExt />", string.Empty);
            // Assigning InnerXml parses the edited text; if the replacements leave unbalanced
            // markup this throws, and nothing in this method catches it.
            elementMap.InnerXml = strInnerXml;
            // The XPath matches the single SalesOrderAdd element built above, so each of the
            // following loops runs at most once.
            XmlNodeList SalesOrderNodes = sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd");
            foreach (XmlNode node in SalesOrderNodes)
            {
                // The CurrencyRef element is taken out of the request; SelectSingleNode finds the
                // first matching child, which is a direct child of elementMap and so can be
                // removed from it.
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd/CurrencyRef");
                    elementMap.RemoveChild(child);
                }
            }
            string refNumber = string.Empty;
            foreach (XmlNode node in SalesOrderNodes)
            {
                // Phone, Fax and Email are removed one after another by the same pattern, so none
                // of these three values reaches the Add request.
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd/Phone");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd/Fax");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd/Email");
                    elementMap.RemoveChild(child);
                }
            }
            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd/InventorySiteLocationRef");
                    elementMap.ParentNode.RemoveChild(child);
                    elementMap.RemoveAll();
                }
            }

            // If RefNumber was serialized, its text is captured for the requestID label; with
            // several matches the last one read would win.
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd"))
            {

                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }

            // The requestID lets errors be traced back to the source row. For example, RefNumber
            // "1001" on row 3 gives "RefNumber :1001 RowNumber (By Refnumber) : 3"; with no
            // RefNumber it is "Row Number : 3".
            if (refNumber != string.Empty)
            {
                elementToStoreData.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By Refnumber) : " + rowcount);
            }
            else
            {
                elementToStoreData.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            // The caller receives the full request text through requestText before sending, so it
            // has the request even if the send fails.
            requestText = sdkXmlDocument.OuterXml;

            string strRequestXML = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // SaveRequestFile returns a string that is kept and passed, together with the
                // response, to SaveResponseFile.
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(sdkXmlDocument);
                // When the desktop flag is set, the current session is ended and a new one is
                // begun with AppName and qbFileOpenDoNotCare before each request, and the new
                // ticket is stored back in the singleton. Otherwise the stored ticketvalue is used
                // as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, sdkXmlDocument.OuterXml);
                }
                else
                {
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, sdkXmlDocument.OuterXml);
                }
            }
            catch (Exception exc)
            {
                // A failed call is only logged; responseXml stays empty, which the check after the
                // finally block turns into a false return with a validation message.
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                // The finally block runs whether or not the call threw, but it only parses a
                // non-empty response. A malformed response would make LoadXml throw out of this
                // method.
                if (responseXml != string.Empty)
                {
                    XmlDocument responseDoc = new XmlDocument();
                    responseDoc.LoadXml(responseXml);
                    XmlNodeList nodes = responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderAddRs");
                    foreach (XmlNode node in nodes)
                    {
                        // Only SalesOrderAddRs nodes with severity "Error" add text to
                        // statusMessage; "Warn" and "Info" responses add nothing here.
                        if (node.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The status message is split on periods and each non-empty piece is
                            // re-terminated with ".\n". For example, "Invalid reference. Item not
                            // found." becomes "Invalid reference.\n" then " Item not found.\n";
                            // the trailing empty piece adds nothing.
                            string[] messages = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string mes in messages)
                            {
                                if (mes != "")
                                {
                                    statusMessage = statusMessage + mes + ".\n";
                                }
                                if (mes == "")
                                {
                                    statusMessage = statusMessage + mes;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + requestID;
                        }
                    }
                    // The TxnID of the created order is stored in the shared singleton for later
                    // use by other code; if several SalesOrderRet nodes came back, the last one is
                    // kept.
                    foreach (XmlNode node in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderAddRs/SalesOrderRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    // The response is saved along with the request-file string returned by
                    // SaveRequestFile earlier in this method.
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, strRequestXML);

                }
            }
            // An empty response means the call failed or returned nothing.
            // ValidMessageofSalesOrder then adds a message built from this object's values, framed
            // by newline-and-space separators.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesOrder(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            // Success is decided by a plain substring search of the response: any "Error" severity
            // anywhere fails the call, while warnings count as success.
            if (responseXml.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        #endregion

        #region Validating

        /// <summary>
        /// Builds a SalesOrderQueryRq that filters by reference number and asks only for TxnID. It
        /// returns the raw response text, or an empty string when the call throws, returns nothing,
        /// or reports Error or Warn severity. Callers must look inside a non-empty result for the
        /// TxnID themselves.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument xdoc = new XmlDocument();

            xdoc.AppendChild(xdoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xdoc.AppendChild(xdoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerElement = xdoc.CreateElement("QBXML");
            xdoc.AppendChild(outerElement);

            XmlElement innerElement = xdoc.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(innerElement);
            // stopOnError is set on this single-request query for consistency with the send
            // methods.
            innerElement.SetAttribute("onError", "stopOnError");

            XmlElement invoiceQueryEle = xdoc.CreateElement("SalesOrderQueryRq");
            innerElement.AppendChild(invoiceQueryEle);

            //<RefNumber>
            XmlElement EleCustomerFullName = xdoc.CreateElement("RefNumber");
            // Setting InnerText escapes markup characters in the reference number, so it cannot
            // alter the request structure.
            EleCustomerFullName.InnerText = RefNo;
            invoiceQueryEle.AppendChild(EleCustomerFullName);

            //return TXN ID

            XmlElement eleIncludeRetElement = xdoc.CreateElement("IncludeRetElement");
            // IncludeRetElement limits each returned SalesOrderRet to its TxnID, which keeps the
            // response small.
            eleIncludeRetElement.InnerText = "TxnID";
            invoiceQueryEle.AppendChild(eleIncludeRetElement);

            string strResponse = string.Empty;
            try
            {
                // Session handling follows the same two branches as the send methods: under the
                // desktop flag the session is restarted and the new ticket stored in the
                // singleton, otherwise ticketvalue is used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    //Process the request
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xdoc.OuterXml);
                }
                else
                {
                    //Process the request
                    strResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xdoc.OuterXml);
                }
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
                // Unlike the send methods, an exception here returns right away after logging,
                // with an empty string.
                return (string.Empty);
            }
            if (strResponse == string.Empty)
            {
                return (string.Empty);
            }
            if (strResponse.Contains("statusSeverity=\"Error\""))
            {
                return (string.Empty);
            }
            // A warning response is reported the same way as an error or an empty reply: an empty
            // string, so the caller cannot tell these cases apart from the return value.
            if (strResponse.Contains("statusSeverity=\"Warn\""))
            {
                return (string.Empty);
            }
            // The whole response document is returned unparsed.
            return (strResponse);
        }


        /// <summary>
        /// Sends this object as a SalesOrderModRq against the order identified by listID and
        /// editSequence. The Add element names are renamed to their Mod forms, and each new item or
        /// group line is marked with TxnLineID -1. Results are reported through statusMessage,
        /// requestText and the return value, as in ExportToQuickBooks.
        /// </summary>
        public bool UpdateSalesOrderInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            // The temporary file path is formed and moved from Program Files to ProgramData the
            // same way as in ExportToQuickBooks, x86 form first.
            string strFilePath = Application.StartupPath;
            string strFileName = Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            strFilePath = strFilePath + strFileName;
            try
            {
                if (strFilePath.Contains("Program Files (x86)"))
                {
                    strFilePath = strFilePath.Replace("Program Files (x86)", @"ProgramData");
                }
                else
                {
                    strFilePath = strFilePath.Replace(@"Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            // The same serialize, reload, delete sequence as ExportToQuickBooks; only the root's
            // inner XML is carried forward.
            try
            {
                //Serializing object to xml 
                ObjectXMLSerializer<SalesOrderQBEntry>.Save(this, strFilePath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Load data from modified xml file
            XmlDocument sdkXmlDocument = new XmlDocument();
            sdkXmlDocument.Load(strFilePath);
            string strInnerXml = sdkXmlDocument.DocumentElement.InnerXml;

            sdkXmlDocument = new XmlDocument();

            try
            {
                System.IO.File.Delete(strFilePath);
            }
            catch (Exception)
            {

            }
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerElement = sdkXmlDocument.CreateElement("QBXML");
            sdkXmlDocument.AppendChild(outerElement);
            XmlElement innerElement = sdkXmlDocument.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(innerElement);
            //OnError attribute is set to stopOnError, so that an
            //error stops the processing of the request
            innerElement.SetAttribute("onError", "stopOnError");
            // The envelope is the same as in the Add path, but its request and body elements are
            // SalesOrderModRq and SalesOrderMod.
            XmlElement elementToStoreData = sdkXmlDocument.CreateElement("SalesOrderModRq");
            innerElement.AppendChild(elementToStoreData);

            XmlElement elementMap = sdkXmlDocument.CreateElement("SalesOrderMod");
            elementToStoreData.AppendChild(elementMap);

            #region Editing The Inner XMl



            //Updating the innerxml of root element
            strInnerXml = strInnerXml.Replace("<SalesOrderPerItemREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderPerItemREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strInnerXml = strInnerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAdd>", "<SalesOrderLineMod>");
            strInnerXml = strInnerXml.Replace("</SalesOrderLineAdd>", "</SalesOrderLineMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAdd />", string.Empty);

            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAdd>", "<SalesOrderLineGroupMod>");
            strInnerXml = strInnerXml.Replace("</SalesOrderLineGroupAdd>", "</SalesOrderLineGroupMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAdd />", string.Empty);

            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineGroupAddREM>", string.Empty);

            strInnerXml = strInnerXml.Replace("<BillAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strInnerXml = strInnerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strInnerXml = strInnerXml.Replace("<DataExtREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExt />", string.Empty);

            // Qb desktop forece to add <TxnLineID> if adding multi lines 
            strInnerXml = strInnerXml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            strInnerXml = strInnerXml.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");
            #endregion

            elementMap.InnerXml = strInnerXml;
            // The CurrencyRef, Phone, Fax and Email removals mirror the Add path but target
            // SalesOrderMod.
            XmlNodeList SalesOrderNodes = sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod");
            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/CurrencyRef");
                    elementMap.RemoveChild(child);
                }
            }
            string refNumber = string.Empty;
            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Phone");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Fax");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in SalesOrderNodes)
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Email");
                    elementMap.RemoveChild(child);
                }
            }
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/InventorySiteLocationRef");
                    elementMap.ParentNode.RemoveChild(child);
                    elementMap.RemoveAll();
                }
            }
            // The reference number for the requestID label is read from SalesOrderMod; the label
            // text says "By SalesOrderRefNumber" instead of "By Refnumber".
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }

            if (refNumber != string.Empty)
            {
                elementToStoreData.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By SalesOrderRefNumber) : " + rowcount);
            }
            else
            {
                elementToStoreData.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            // requestText is captured here, before TxnID and EditSequence are inserted, so the
            // text handed back to the caller lacks those two elements while the request actually
            // sent has them.
            requestText = sdkXmlDocument.OuterXml;


            // TxnID is inserted before the first child and EditSequence directly after it, giving
            // SalesOrderMod the order TxnID, EditSequence, then the mapped fields. The listID
            // argument supplies the TxnID value.
            XmlNode refNode = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").FirstChild;

            XmlElement TxnId = sdkXmlDocument.CreateElement("TxnID");
            XmlElement Txn = (XmlElement)sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertBefore(TxnId, refNode);
            Txn.InnerText = listID;

            XmlElement Edit = sdkXmlDocument.CreateElement("EditSequence");
            XmlElement editVal = (XmlElement)sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertAfter(Edit, TxnId);
            editVal.InnerText = editSequence;

            string strRequestXML = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // The request is sent under the same session rules as the other methods, and the
                // request-file string is kept for saving with the response.
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(sdkXmlDocument);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, sdkXmlDocument.OuterXml);
                }
                else
                {
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, sdkXmlDocument.OuterXml);
                }
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                if (responseXml != string.Empty)
                {

                    XmlDocument oXmlDoc = new XmlDocument();
                    oXmlDoc.LoadXml(responseXml);
                    XmlNodeList nodes = oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderModRs");
                    foreach (XmlNode node in nodes)
                    {
                        // Unlike the Add path, a missing statusSeverity attribute is caught and
                        // leaves severity empty, so that response node is skipped rather than
                        // throwing.
                        string severity = string.Empty;
                        try
                        {
                            severity = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (severity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // statusMessage is read without a guard; the text is split on periods
                            // and re-joined with ".\n", as in the Add path.
                            string[] messages = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string mes in messages)
                            {
                                if (mes != "")
                                {
                                    statusMessage = statusMessage + mes + ".\n";
                                }
                                if (mes == "")
                                {
                                    statusMessage = statusMessage + mes;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + requestID;
                        }
                    }
                    // The modified order's TxnID from SalesOrderModRs/SalesOrderRet is stored in
                    // the singleton; with several, the last one wins.
                    foreach (XmlNode node in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderModRs/SalesOrderRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, strRequestXML);
                }
            }
            // Empty response handling and the substring-based success test match
            // ExportToQuickBooks.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesOrder(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            if (responseXml.Contains("statusSeverity=\"Error\""))
            {
                return false;

            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Like UpdateSalesOrderInQuickBooks, but first lists the existing lines to keep by their
        /// TxnLineIDs from txnLineIDList, so the modify request retains them. The new lines from
        /// this object then follow, each marked with TxnLineID -1.
        /// </summary>
        public bool AppendSalesOrderInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, List<string> txnLineIDList)
        {
            // The temporary path is built and mapped to ProgramData the same way as in the other
            // send methods.
            string strFilePath = Application.StartupPath;
            string strFileName = Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            strFilePath = strFilePath + strFileName;
            try
            {
                if (strFilePath.Contains("Program Files (x86)"))
                {
                    strFilePath = strFilePath.Replace("Program Files (x86)", @"ProgramData");
                }
                else
                {
                    strFilePath = strFilePath.Replace(@"Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            // On serialization failure the method stops with the same message and false return as
            // the other send paths.
            try
            {
                //Serializing object to xml 
                ObjectXMLSerializer<SalesOrderQBEntry>.Save(this, strFilePath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Load data from modified xml file
            XmlDocument sdkXmlDocument = new XmlDocument();
            sdkXmlDocument.Load(strFilePath);
            string strInnerXml = sdkXmlDocument.DocumentElement.InnerXml;

            sdkXmlDocument = new XmlDocument();

            try
            {
                System.IO.File.Delete(strFilePath);
            }
            catch (Exception)
            {

            }
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            sdkXmlDocument.AppendChild(sdkXmlDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerElement = sdkXmlDocument.CreateElement("QBXML");
            sdkXmlDocument.AppendChild(outerElement);
            XmlElement innerElement = sdkXmlDocument.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(innerElement);
            //OnError attribute is set to stopOnError, so that an
            //error stops the processing of the request
            innerElement.SetAttribute("onError", "stopOnError");
            XmlElement elementToStoreData = sdkXmlDocument.CreateElement("SalesOrderModRq");
            innerElement.AppendChild(elementToStoreData);

            XmlElement elementMap = sdkXmlDocument.CreateElement("SalesOrderMod");
            elementToStoreData.AppendChild(elementMap);


            #region Editing The Inner XMl

            //Adding existing lines by TxnLineID
            for (int iter = 0; iter < txnLineIDList.Count; iter++)
            {
                if (!txnLineIDList[iter].Contains("GroupTxnLineID_"))
                {
                    XmlNode xn = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod");
                    XmlElement p = sdkXmlDocument.CreateElement("SalesOrderLineMod");
                    XmlElement q = sdkXmlDocument.CreateElement("TxnLineID");
                    q.InnerText = txnLineIDList[iter];
                    p.AppendChild(q);
                    sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertAfter(p, xn.ChildNodes[iter == 0 ? iter : iter - 1]);
                }
                else
                {
                    string groupTxnLineID = txnLineIDList[iter].Replace("GroupTxnLineID_", string.Empty);
                    XmlNode xn = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod");
                    XmlElement p = sdkXmlDocument.CreateElement("SalesOrderLineGroupMod");
                    XmlElement q = sdkXmlDocument.CreateElement("TxnLineID");
                    q.InnerText = groupTxnLineID;
                    p.AppendChild(q);

                    sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertAfter(p, xn.ChildNodes[iter == 0 ? iter : iter - 1]);
                }


            }

            // A reference to SalesOrderMod is kept so that the new lines can later be appended
            // after its last child.
            XmlNode SalesOrderNodes = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod");
            //Updating the innerxml of root element
            strInnerXml = strInnerXml.Replace("<SalesOrderPerItemREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderPerItemREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineAddREM>", string.Empty);
            // Add element names are renamed to Mod element names, as in the update path,
            // and the empty SalesOrderLineGroupAdd form is dropped.
            strInnerXml = strInnerXml.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strInnerXml = strInnerXml.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAdd>", "<SalesOrderLineMod>");
            strInnerXml = strInnerXml.Replace("</SalesOrderLineAdd>", "</SalesOrderLineMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineAdd />", string.Empty);

            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAdd>", "<SalesOrderLineGroupMod>");
            strInnerXml = strInnerXml.Replace("</SalesOrderLineGroupAdd>", "</SalesOrderLineGroupMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAdd />", string.Empty);

            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrderLineGroupAddREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrderLineGroupAddREM>", string.Empty);

            strInnerXml = strInnerXml.Replace("<BillAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</BillAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</ShipAddressREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strInnerXml = strInnerXml.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strInnerXml = strInnerXml.Replace("<DataExtREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</DataExtREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<DataExt />", string.Empty);

            // Qb desktop forece to add <TxnLineID> if adding multi lines 
            strInnerXml = strInnerXml.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            strInnerXml = strInnerXml.Replace("<ItemGroupRef>", "<TxnLineID>-1</TxnLineID><ItemGroupRef>");


            // The first positions of the line and group tags decide where the header part of the
            // text ends, so it can be split from the new lines.
            int salesLineIndex = strInnerXml.IndexOf("<SalesOrderLineMod>");
            int salesLineGroupIndex = strInnerXml.IndexOf("<SalesOrderLineGroupMod>");

            string[] salesLInealine;
            // If a group tag exists and comes no later than the first plain line tag, the text is
            // split at the group tag; otherwise it is split at the line tag. Element [0] is then
            // everything before that first tag, that is, the header fields. If neither tag occurs,
            // [0] is the whole text.
            if (salesLineGroupIndex > 0 && (salesLineIndex >= salesLineGroupIndex))
            {
                salesLInealine = strInnerXml.Split(new string[] { "<SalesOrderLineGroupMod>" }, StringSplitOptions.None);
            }
            else
            {
                salesLInealine = strInnerXml.Split(new string[] { "<SalesOrderLineMod>" }, StringSplitOptions.None);
            }
            if (salesLInealine.Length != 0)
            {
                XmlDocumentFragment TxnLineIDFragment = sdkXmlDocument.CreateDocumentFragment();
                // The header text is parsed as a fragment and inserted before the first kept line.
                // Header fields therefore come ahead of the SalesOrderLineMod and
                // SalesOrderLineGroupMod entries added from txnLineIDList.
                TxnLineIDFragment.InnerXml = salesLInealine[0];
                XmlNode refNodeRef = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").FirstChild;
                sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertBefore(TxnLineIDFragment, refNodeRef);
                // Removing the header text leaves only the new line elements in strInnerXml.
                // Replace removes every occurrence of that text, not just the leading one.
                strInnerXml = strInnerXml.Replace(salesLInealine[0], string.Empty);
            }


            // The remaining new lines are parsed and placed after the current last child, so they
            // follow the kept lines. If SalesOrderMod has no children, LastChild is null and the
            // fragment goes first.
            XmlDocumentFragment docFrag = sdkXmlDocument.CreateDocumentFragment();
            docFrag.InnerXml = strInnerXml;
            sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertAfter(docFrag, SalesOrderNodes.LastChild);

            #endregion

            // CurrencyRef, Phone, Fax and Email are removed after the fragments are in place, so
            // header elements moved into the tree above are covered too.
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/CurrencyRef");
                    elementMap.RemoveChild(child);
                }
            }
            string refNumber = string.Empty;
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Phone");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Fax");
                    elementMap.RemoveChild(child);
                }
            }

            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/Email");
                    elementMap.RemoveChild(child);
                }
            }
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderAddRq/SalesOrderAdd"))
            {
                if (node.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode child = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod/InventorySiteLocationRef");
                    elementMap.ParentNode.RemoveChild(child);
                    elementMap.RemoveAll();
                }
            }
            // The reference number is read from the assembled SalesOrderMod, and the requestID
            // label then follows the same format as in the update path.
            foreach (XmlNode node in sdkXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }

            }
            if (refNumber != string.Empty)
            {
                elementToStoreData.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By SalesOrderRefNumber) : " + rowcount);
            }
            else
            {
                elementToStoreData.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            // As in the update path, requestText is taken before TxnID and EditSequence are added.
            requestText = sdkXmlDocument.OuterXml;

            // TxnID and EditSequence are inserted ahead of everything else, including the header
            // fields and the kept lines, because the first child is taken after the fragments were
            // inserted.
            XmlNode refNode = sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").FirstChild;

            XmlElement TxnId = sdkXmlDocument.CreateElement("TxnID");
            XmlElement Txn = (XmlElement)sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertBefore(TxnId, refNode);
            Txn.InnerText = listID;

            XmlElement Edit = sdkXmlDocument.CreateElement("EditSequence");
            XmlElement editVal = (XmlElement)sdkXmlDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/SalesOrderModRq/SalesOrderMod").InsertAfter(Edit, TxnId);
            editVal.InnerText = editSequence;


            string strRequestXML = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // The request is sent with the same session handling as the other send methods.
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(sdkXmlDocument);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, sdkXmlDocument.OuterXml);
                }
                else
                {
                    //Process the request
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, sdkXmlDocument.OuterXml);
                }
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                if (responseXml != string.Empty)
                {

                    XmlDocument oXmlDoc = new XmlDocument();
                    oXmlDoc.LoadXml(responseXml);
                    XmlNodeList nodes = oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderModRs");
                    foreach (XmlNode node in nodes)
                    {
                        // A missing severity attribute leaves this empty, so only nodes explicitly
                        // marked "Error" add to statusMessage.
                        string severity = string.Empty;
                        try
                        {
                            severity = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        { }
                        if (severity == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                requestID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] messages = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string mes in messages)
                            {
                                if (mes != "")
                                {
                                    statusMessage = statusMessage + mes + ".\n";
                                }
                                if (mes == "")
                                {
                                    statusMessage = statusMessage + mes;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + requestID;
                        }
                    }
                    // The TxnID returned for the modified order is stored in the singleton for
                    // later use.
                    foreach (XmlNode node in oXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/SalesOrderModRs/SalesOrderRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, strRequestXML);
                }
            }
            // An empty response adds the ValidMessageofSalesOrder text and returns false.
            // Otherwise any "Error" severity substring in the response decides failure.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesOrder(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }

            if (responseXml.Contains("statusSeverity=\"Error\""))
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
    #endregion
}
