/*
 * Turns a pipe-delimited order attachment into one QuickBooks sales receipt, sales order or
 * invoice and sends it through the qbXML request processor. Parse walks the lines in order. A
 * ZenCart1 record fills the header and shipping cost, and each ZenCart2 record adds a line after
 * making sure its item exists. A shipping line is then appended, and ExportToQuickBooks serializes
 * the object, wraps it in an add request and reports the result. The transaction kind comes from
 * the shared EDIClickedItem setting, read again in every method, and each request replaces the
 * session ticket held on the shared CommonUtilities instance.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using EDI.Constant;
using EDI.Message;
using Interop.QBXMLRP2Lib;
using DataProcessingBlocks;
using Streams;
using System.IO;

namespace FinancialEntities
{
    /// <summary>
    /// This root element name is the same for all three transaction kinds. ExportToQuickBooks keeps
    /// only the inner XML of the saved document's root, so this name never reaches QuickBooks; the
    /// real request element is rebuilt there from the transaction kind.
    /// </summary>
    [XmlRoot(@"SalesReceiptAddRq", Namespace = "", IsNullable = false)]
    public class ZenCartQuickBooks
    {
        /// <summary>
        /// Creates only the transaction object that matches the menu choice in EDIClickedItem; the
        /// other two stay null. For example, "Invoice" creates a ZenCartInvoice. The comparison is
        /// case-sensitive, so a value such as "invoice" matches nothing, and then no object is
        /// created and no kind-specific branch in the later methods runs. The message ID is kept so
        /// Parse can set the message and attachment status when it finishes.
        /// </summary>
        public ZenCartQuickBooks(int messageID)
        {
            m_messageId = messageID;
            m_requestCancel = false;
            m_response = string.Empty;
            m_failureCount = 0;
            m_successCount = 0;

            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd = new ZenCartSalesReceipt();
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd = new ZenCartSalesOrder();
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd = new ZenCartInvoice();
            }
        }


        /// <summary>
        /// Leaves all three transaction objects null. Parse and the AddZenCart methods work on this
        /// instance only after the object for the current EDIClickedItem kind has been assigned
        /// through its property.
        /// </summary>
        public ZenCartQuickBooks()
        {
        }
        //----------------------------------------------------------------------------------//

        private int m_messageId;
        /// <summary>
        /// After the messageID constructor, at most one of these three is non-null, and
        /// EDIClickedItem decides which one. Their public properties are the only members that
        /// reach the serialized request: every other public property carries XmlIgnore, and fields
        /// are private.
        /// </summary>
        private ZenCartSalesReceipt m_salesReceiptAdd;
        private ZenCartSalesOrder m_salesOrderAdd;
        private ZenCartInvoice m_invoiceAdd;
        /// <summary>
        /// This is the company file that AddCustomer, CreateItem and CreateNewItem pass to
        /// BeginSession. Parse sets it from appName before any record is read. Calling those
        /// helpers any other way needs this property set first.
        /// </summary>
        private string m_companyFileName;
        private string m_response;
        private int m_failureCount;
        private int m_successCount;
        private bool m_requestCancel;
        private string RefNumber = string.Empty;
        private bool m_refExists = false;
        private string itemMapping;
        /// <summary>
        /// Name of the item used for the shipping line, set from outside through ShippingItem. When
        /// it is null or blank, AddZenCart2Shipping adds no shipping line even though a cost was
        /// read.
        /// </summary>
        private string shippingItem;
        private string discountItem;
        /// <summary>
        /// Holds the shipping cost from field 12 of a ZenCart1 record, with apostrophes removed but
        /// not trimmed. AddZenCart2Shipping reads it only after every line has been parsed. A later
        /// ZenCart1 record with a blank field 12 does not reset it, so an earlier value stays in
        /// place.
        /// </summary>
        private string serviceCost;
        private string AmountAdjusted;

        //------------------ Exposed Components ----------------------------//
        public ZenCartSalesReceipt SalesReceiptAdd
        {
            get { return m_salesReceiptAdd; }
            set { m_salesReceiptAdd = value; }
        }

        public ZenCartSalesOrder SalesOrderAdd
        {
            get { return m_salesOrderAdd; }
            set { m_salesOrderAdd = value; }
        }

        public ZenCartInvoice InvoiceAdd
        {
            get { return m_invoiceAdd; }
            set { m_invoiceAdd = value; }
        }


        /// <summary>
        /// XmlIgnore keeps this setting and the three after it out of the serialized transaction.
        /// As a result, only the three transaction objects end up in the qbXML that
        /// ExportToQuickBooks sends.
        /// </summary>
        [XmlIgnore]
        public string ShippingItem
        {
            get { return shippingItem; }
            set { shippingItem = value; }
        }

        [XmlIgnore]
        public string CompanyFileName
        {
            get { return m_companyFileName; }
            set { m_companyFileName = value; }
        }

        [XmlIgnore]
        public string DiscountItem
        {
            get { return discountItem; }
            set { discountItem = value; }
        }

        [XmlIgnore]
        public string ItemMapping
        {
            get { return itemMapping; }
            set { itemMapping = value; }
        }

        /// <summary>
        /// This method is to add new customer if not present in Quickbooks
        /// </summary>
        /// <param name="customerName"></param>
        private void AddCustomer(string customerName)
        {
            // First builds a CustomerQueryRq for the exact name. Only when the query answers with
            // severity Error or Warn does it build and send a CustomerAddRq. Each of the two
            // requests runs in its own fresh session. Nothing is returned. A request that throws
            // is only logged, and it leaves the response empty, which skips every later step.
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
            // The qbXML version comes from the shared SuportedVersion setting. Every request built
            // in this class declares that same version.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // With stopOnError, QuickBooks stops the request set at the first request that fails.
            // Each set built in this class holds a single request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement customerRq = inputXmlDoc.CreateElement("CustomerQueryRq");
            qbXMLMsgsRq.AppendChild(customerRq);
            XmlElement fullName = inputXmlDoc.CreateElement("FullName");
            fullName.InnerText = customerName;
            customerRq.AppendChild(fullName);

            string customerQryXML = inputXmlDoc.OuterXml;
            string customerResponseXML = String.Empty;

            try
            {
                // Any session already open on the shared ticket is ended first. Failures from
                // ending it, for example when no session is open, are swallowed. A new session is
                // then begun on CompanyFileName with qbFileOpenDoNotCare, which asks for neither
                // single-user nor multi-user mode. The new ticket replaces the shared one, so code
                // still holding the old ticket must not reuse it.
                try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                catch { }
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                customerResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, customerQryXML);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // An empty response means the query threw. Nothing further is attempted in that
                // case, so a customer that could not be looked up is not added either.
                if (customerResponseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(customerResponseXML);
                    string respStatusSeverity = string.Empty;
                    // A single CustomerQueryRs is expected. If several came back, the last one's
                    // severity would decide what happens next.
                    foreach (XmlNode resNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                    {
                        respStatusSeverity = resNodes.Attributes["statusSeverity"].Value.ToString();
                    }
                    outputXMLDoc.RemoveAll();

                    // Error or Warn is read as the customer not being found. Any other severity,
                    // including an empty one when no CustomerQueryRs node was present, leaves the
                    // customer list alone.
                    if (respStatusSeverity == "Error" || respStatusSeverity == "Warn")
                    {
                        // Creating xML doc for new customer

                        XmlDocument inputCusXmlDoc = new XmlDocument();
                        inputCusXmlDoc.AppendChild(inputCusXmlDoc.CreateXmlDeclaration("1.0", null, null));
                        inputCusXmlDoc.AppendChild(inputCusXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement qbCusXML = inputCusXmlDoc.CreateElement("QBXML");
                        inputCusXmlDoc.AppendChild(qbCusXML);
                        XmlElement qbCusXMLMsgsRq = inputCusXmlDoc.CreateElement("QBXMLMsgsRq");
                        qbCusXML.AppendChild(qbCusXMLMsgsRq);
                        qbCusXMLMsgsRq.SetAttribute("onError", "stopOnError");
                        XmlElement cusRq = inputCusXmlDoc.CreateElement("CustomerAddRq");
                        qbCusXMLMsgsRq.AppendChild(cusRq);

                        XmlElement customerAdd = inputCusXmlDoc.CreateElement("CustomerAdd");
                        cusRq.AppendChild(customerAdd);

                        // Only Name is sent, so the new customer record has no address, terms or
                        // other details.
                        XmlElement cusFullName = inputCusXmlDoc.CreateElement("Name");
                        cusFullName.InnerText = customerName;
                        customerAdd.AppendChild(cusFullName);

                        string CusCreateXML = inputCusXmlDoc.OuterXml;
                        string customerCreateResponseXML = String.Empty;

                        try
                        {
                            try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                            catch { }
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                            customerCreateResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, CusCreateXML);
                        }
                        catch (Exception ex)
                        {
                            CommonUtilities.WriteErrorLog(ex.Message);
                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                        }
                        finally
                        {
                            // The add response is checked only for Error. A Warn from
                            // CustomerAddRs passes silently.
                            if (customerCreateResponseXML != string.Empty)
                            {
                                XmlDocument cusRespXmlDoc = new XmlDocument();
                                cusRespXmlDoc.LoadXml(customerCreateResponseXML);
                                foreach (XmlNode resNodes in cusRespXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                {
                                    // A failed customer add stops nothing. It shows a modal
                                    // dialog, or is only logged in an unattended inbound run, and
                                    // the transaction is still sent afterwards with this customer
                                    // name.
                                    if (resNodes.Attributes["statusSeverity"].Value.ToString() == "Error")
                                    {
                                        if (CommonUtilities.GetInstance().IsInboundFlag)
                                        {
                                            CommonUtilities.WriteErrorLog("New Customer could not be created into QuickBooks \n " + resNodes.Attributes["statusMessage"].Value.ToString() + "\n");
                                        }
                                        else
                                        {
                                            ErrorSummary errSummary = new ErrorSummary("New Customer could not be created into QuickBooks \n " + resNodes.Attributes["statusMessage"].Value.ToString() + "\n");
                                            errSummary.ShowDialog();
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// This method is used to fill the reference number, ship address,
        /// payment method, date and shipping cost of the transaction
        /// from the ZenCart1 stream
        /// </summary>
        private bool AddZenCart1(string[] stream)
        {
            if (stream.Length > 7)
            {
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    // Clearing the line list means the ZenCart1 record must come before its
                    // ZenCart2 lines. Any lines read earlier in the same attachment are dropped
                    // here.
                    m_salesReceiptAdd.SalesReceiptLineAdd.Clear();

                    //PO Number/'OrderNo'
                    string strRefNumber = stream[1].Trim();
                    if (strRefNumber != string.Empty)
                    {
                        // Apostrophes are stripped from this field and from every other text field
                        // taken from the record. For example, "St. Mary's Road" becomes "St. Marys
                        // Road".
                        m_salesReceiptAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }
                    // With auto numbering on, the parsed number is discarded. RefNumber is left
                    // null, so no RefNumber element is written into the request.
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesReceiptAdd.RefNumber = null;
                    }

                    if (stream[2].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr1 = stream[2].Trim().Replace("'", string.Empty);
                    }
                    if (stream[3].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr2 = stream[3].Trim().Replace("'", string.Empty);
                    }
                    if (stream[4].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr3 = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].City = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].State = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)  //'PostalCode'
                    {
                        m_salesReceiptAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)   //'Country'
                    {
                        m_salesReceiptAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty);
                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty);
                    }

                    if (stream[10].Trim() != string.Empty)
                    {
                        // The payment method text is cut to its first 31 characters before
                        // apostrophes are stripped. A 35-character value therefore keeps 31
                        // characters, or fewer if some of those 31 were apostrophes.
                        if (stream[10].Trim().Length > 31)
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[10].Trim().Remove(31).Replace("'", string.Empty);
                        }
                        else
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[10].Trim().Replace("'", string.Empty);
                        }
                    }
                    else
                    {
                        // A blank payment method drops the whole PaymentMethodRef. That way no
                        // empty reference element is serialized.
                        m_salesReceiptAdd.PaymentMethodRef = null;
                    }

                    if (stream[11].Trim() != string.Empty)
                    {
                        // Convert.ToDateTime parses the date with the current culture, and the
                        // result is rewritten as yyyy-MM-dd. Text the culture cannot parse throws
                        // FormatException, which leaves both AddZenCart1 and Parse. A blank field
                        // leaves TxnDate unchanged.
                        string strTxnDate = stream[11].Trim();
                        if (strTxnDate == string.Empty)
                            m_salesReceiptAdd.TxnDate = DateTime.Now.ToString("yyyy-MM-dd");
                        else
                            m_salesReceiptAdd.TxnDate = Convert.ToDateTime(strTxnDate).ToString("yyyy-MM-dd");
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        // The cost is stored rather than put on the transaction. It becomes a
                        // separate shipping line only after all lines are parsed, in
                        // AddZenCart2Shipping.
                        serviceCost = stream[12].ToString().Replace("'", string.Empty);
                    }
                }

                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {

                    // Uses the same positional layout as the sales receipt branch, with two
                    // differences: field 10 (payment method) is not read, and field 2 also names
                    // the customer.
                    m_salesOrderAdd.SalesOrderLineAdd.Clear();

                    //PO Number/'OrderNo'
                    string strRefNumber = stream[1].Trim();
                    if (strRefNumber != string.Empty)
                    {
                        m_salesOrderAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesOrderAdd.RefNumber = null;
                    }

                    //2012-01-27 #184077 Zencart.EDI SO throw error when the cutomer name already used with invoice/sales receipt
                    if (stream[2].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty);
                        AddCustomer(stream[2].Trim().Replace("'", string.Empty));
                    }//------------------------------------------------------------------------------//

                    if (stream[2].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr1 = stream[2].Trim().Replace("'", string.Empty);
                    }
                    if (stream[3].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr2 = stream[3].Trim().Replace("'", string.Empty);
                    }
                    if (stream[4].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr3 = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].City = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].State = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)  //'PostalCode'
                    {
                        m_salesOrderAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)   //'Country'
                    {
                        m_salesOrderAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty);
                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty);
                    }


                    if (stream[11].Trim() != string.Empty)
                    {
                        string strTxnDate = stream[11].Trim();
                        if (strTxnDate == string.Empty)
                            m_salesOrderAdd.TxnDate = DateTime.Now.ToString("yyyy-MM-dd");
                        else
                            m_salesOrderAdd.TxnDate = Convert.ToDateTime(strTxnDate).ToString("yyyy-MM-dd");
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        serviceCost = stream[12].ToString().Replace("'", string.Empty);
                    }
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    m_invoiceAdd.InvoiceLineAdd.Clear();

                    //PO Number/'OrderNo'
                    string strRefNumber = stream[1].Trim();
                    if (strRefNumber != string.Empty)
                    {
                        m_invoiceAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_invoiceAdd.RefNumber = null;
                    }

                    //2012-01-27 #184077 Zencart.EDI SO throw error when the cutomer name already used with invoice/sales receipt
                    if (stream[2].Trim() != string.Empty)
                    {
                        m_invoiceAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty);
                        AddCustomer(stream[2].Trim().Replace("'", string.Empty));
                    }//------------------------------------------------------------------------------//

                    if (stream[2].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr1 = stream[2].Trim().Replace("'", string.Empty);
                    }
                    if (stream[3].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr2 = stream[3].Trim().Replace("'", string.Empty);
                    }
                    if (stream[4].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr3 = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].City = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].State = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)  //'PostalCode'
                    {
                        m_invoiceAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)   //'Country'
                    {
                        m_invoiceAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty);
                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty);
                    }

                    if (stream[11].Trim() != string.Empty)
                    {
                        string strTxnDate = stream[11].Trim();
                        if (strTxnDate == string.Empty)
                            m_invoiceAdd.TxnDate = DateTime.Now.ToString("yyyy-MM-dd");
                        else
                            m_invoiceAdd.TxnDate = Convert.ToDateTime(strTxnDate).ToString("yyyy-MM-dd");
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        serviceCost = stream[12].ToString().Replace("'", string.Empty);
                    }
                }
                // Returns true whenever the record passes the field-count guard. This includes the
                // case where EDIClickedItem matches none of the three kinds and nothing is filled.
                return true;
            }
            else
                throw new Exception("Attachment is not in correct format.");
        }

        /// <summary>
        /// This method is used to check SalesReceipt item is already present in Quickbooks
        /// and to create it when it is missing
        /// </summary>
        /// <param name="stream"></param>
        private void CreateItem(string[] stream)
        {
            try
            {
                // The default account settings supply the kind of item to create, its tax code and
                // its accounts. They are loaded once per call and used for every level of the
                // name.
                DefaultAccountSettings GetDefaultValues = new DefaultAccountSettings();
                GetDefaultValues = GetDefaultValues.GetDefaultAccountSettings();
                // Field 3 holds the item name, already cut to 31 characters by AddZenCart2. A
                // colon separates levels: "Parts:Bolts" splits into Parts and Bolts, and that
                // split replaces the 15-slot array. A name without a colon goes into slot 0; the
                // other 14 slots stay null and the loop skips them.
                string itemName = stream[3].Trim();
                //2012-04-12 #212074 'Parent:Child' UPC Mapping are placed in wrong order
                string[] itemlist = new string[15];
                if (itemName.Contains(":"))
                    itemlist = itemName.Split(':');
                else
                    itemlist[0] = stream[3].Trim();
            
            // Checks each level in turn from the top. For "Parts:Bolts:M6", count 0 queries Parts,
            // count 1 queries Parts:Bolts and count 2 queries Parts:Bolts:M6, and each missing
            // level is created. This order makes sure a parent exists before its child is added
            // under it.
            for (int count = 0; count < itemlist.Length;count++)
            {
            if (itemlist[count]!= null && itemlist[count]!=string.Empty)
            {
                XmlDocument inputXmlDoc = new XmlDocument();
                inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
                inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
                inputXmlDoc.AppendChild(qbXML);

                XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                XmlElement itemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
                qbXMLMsgsRq.AppendChild(itemQueryRq);

                itemQueryRq.SetAttribute("requestID", "1");

                XmlElement fullName = inputXmlDoc.CreateElement("FullName");
                // string.Join over the first count+1 entries rebuilds the full path down to this
                // level. At count 1 of "Parts:Bolts:M6" it gives "Parts:Bolts", which is the form
                // ItemQueryRq matches on.
                fullName.InnerText = string.Join(":", itemlist, 0, count + 1);
                itemQueryRq.AppendChild(fullName);

                string itemQueryXML = inputXmlDoc.OuterXml;
                string itemResponseXML = String.Empty;

                try
                {
                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                    catch { }
                    // As in AddCustomer, every query and every add request ends the shared session
                    // and opens a new one on CompanyFileName.
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                    itemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, itemQueryXML);
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {
                    // An empty response means the query threw. Creation is skipped for this level
                    // only, and the loop still moves on to the next level.
                    if (itemResponseXML != string.Empty)
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(itemResponseXML);
                        string respStatusSeverity = string.Empty;
                        foreach (XmlNode resNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                        {
                            respStatusSeverity = resNodes.Attributes["statusSeverity"].Value.ToString();

                        }
                        outputXMLDoc.RemoveAll();
                        // Error or Warn is taken to mean the item is absent. The kind of item
                        // created depends on the default settings' Type. Any Type other than
                        // NonInventoryPart, Service or InventoryPart creates nothing.
                        if (respStatusSeverity == "Error" || respStatusSeverity == "Warn")
                        {

                            if (GetDefaultValues.Type == "NonInventoryPart")
                            {
                                #region for NonInventoryPart
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemNonInventoryAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);
                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemNonInventoryAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                // Name carries only this level's segment, such as Bolts. Where the
                                // item sits in the hierarchy is given by the ParentRef below.
                                nonFullName.InnerText = itemlist[count];
                                itemAdd.AppendChild(nonFullName);


                                // A ParentRef is written only at count 1 and count 2. For
                                // Parts:Bolts:M6, count 2 gets the parent "Parts:Bolts" built from
                                // the two preceding segments, and count 1 gets the parent "Parts".
                                if (count > 0 && count <= 2 && itemlist[count] != null && itemlist[count] != string.Empty)
                                {
                                    XmlElement parent = inputNItemXmlDoc.CreateElement("ParentRef");
                                    itemAdd.AppendChild(parent);
                                    if (count == 2)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 2] + ":" + itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                    else if (count == 1)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                }

                                // The tax code reference is written only for a non-empty code of
                                // at most three characters. A longer code is left out of the
                                // request entirely.
                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement nonSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(nonSalesTax);
                                    XmlElement nonSaletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    nonSaletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    nonSalesTax.AppendChild(nonSaletaxFullName);
                                }

                                // SalesOrPurchase is built detached and attached only if it
                                // received a price or an income account, so an item with neither
                                // gets no empty element. Field 4 supplies the price. That same
                                // price is written on every level created, parents included.
                                XmlElement nonSalesPurchase = inputNItemXmlDoc.CreateElement("SalesOrPurchase");
                                
                                bool isNonSalesPurchase = false;
                                if (stream[4].Trim() != string.Empty)
                                {
                                    XmlElement nonPrice = inputNItemXmlDoc.CreateElement("Price");
                                    nonPrice.InnerText = stream[4].Trim();
                                    nonSalesPurchase.AppendChild(nonPrice);
                                    isNonSalesPurchase = true;
                                }
                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement accountRef = inputNItemXmlDoc.CreateElement("AccountRef");
                                    nonSalesPurchase.AppendChild(accountRef);

                                    XmlElement nonincomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    nonincomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    accountRef.AppendChild(nonincomeAccount);
                                    isNonSalesPurchase = true;
                                }
                                if (isNonSalesPurchase)
                                {
                                    itemAdd.AppendChild(nonSalesPurchase);
                                }



                                // The add request goes out in its own session. An exception is
                                // logged, and the loop then continues with the next level.
                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                            else if (GetDefaultValues.Type == "Service")
                            {
                                #region for Service
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                // Service items use the same layout as the non-inventory branch,
                                // placed under ItemServiceAddRq and ItemServiceAdd instead.
                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemServiceAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);

                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemServiceAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                nonFullName.InnerText = itemlist[count];
                                itemAdd.AppendChild(nonFullName);

                                if (count > 0 && count <= 2 && itemlist[count] != null && itemlist[count] != string.Empty)
                                {
                                    XmlElement parent = inputNItemXmlDoc.CreateElement("ParentRef");
                                    itemAdd.AppendChild(parent);
                                    if (count == 2)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 2] + ":" + itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                    else if (count == 1)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                }

                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement nonSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(nonSalesTax);
                                    XmlElement nonSaletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    nonSaletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    nonSalesTax.AppendChild(nonSaletaxFullName);
                                }

                                XmlElement nonSalesPurchase = inputNItemXmlDoc.CreateElement("SalesOrPurchase");
                                bool isNonSalesPurchase = false;
                                if (stream[4].Trim() != string.Empty)
                                {
                                    XmlElement nonPrice = inputNItemXmlDoc.CreateElement("Price");
                                    nonPrice.InnerText = stream[4].Trim();
                                    nonSalesPurchase.AppendChild(nonPrice);
                                    isNonSalesPurchase = true;
                                }
                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement accountRef = inputNItemXmlDoc.CreateElement("AccountRef");
                                    nonSalesPurchase.AppendChild(accountRef);

                                    XmlElement nonincomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    nonincomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    accountRef.AppendChild(nonincomeAccount);
                                    isNonSalesPurchase = true;
                                }
                                if (isNonSalesPurchase)
                                {
                                    itemAdd.AppendChild(nonSalesPurchase);
                                }



                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                            else if (GetDefaultValues.Type == "InventoryPart")
                            {
                                #region for InventoryPart
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemInventoryAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);
                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemInventoryAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                nonFullName.InnerText = itemlist[count];
                                itemAdd.AppendChild(nonFullName);

                                if (count > 0 && count <= 2 && itemlist[count] != null && itemlist[count] != string.Empty)
                                {
                                    XmlElement parent = inputNItemXmlDoc.CreateElement("ParentRef");
                                    itemAdd.AppendChild(parent);
                                    if (count == 2)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 2] + ":" + itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                    else if (count == 1)
                                    {
                                        XmlElement parentItemFullName = inputNItemXmlDoc.CreateElement("FullName");
                                        parentItemFullName.InnerText = itemlist[count - 1];
                                        parent.AppendChild(parentItemFullName);
                                    }
                                }

                                // Inventory items carry SalesPrice and the income, cost-of-goods
                                // and asset account references directly on ItemInventoryAdd, not
                                // inside SalesOrPurchase. Each account is written only when its
                                // default setting is non-empty.
                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement itemSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(itemSalesTax);
                                    XmlElement saletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    saletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    itemSalesTax.AppendChild(saletaxFullName);
                                }
                                if (stream[4].Trim() != string.Empty)
                                {
                                    XmlElement itemSalesPrice = inputNItemXmlDoc.CreateElement("SalesPrice");
                                    itemSalesPrice.InnerText = stream[4].Trim();
                                    itemAdd.AppendChild(itemSalesPrice);
                                }

                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement incomeAccountRef = inputNItemXmlDoc.CreateElement("IncomeAccountRef");
                                    itemAdd.AppendChild(incomeAccountRef);

                                    XmlElement incomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    incomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    incomeAccountRef.AppendChild(incomeAccount);
                                }
                                if (GetDefaultValues.COGSAccount != string.Empty)
                                {
                                    XmlElement COGSAccountRef = inputNItemXmlDoc.CreateElement("COGSAccountRef");
                                    itemAdd.AppendChild(COGSAccountRef);

                                    XmlElement cogsAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    cogsAccount.InnerText = GetDefaultValues.COGSAccount;
                                    COGSAccountRef.AppendChild(cogsAccount);
                                }
                                if (GetDefaultValues.AssetAccount != string.Empty)
                                {
                                    XmlElement assetAccountRef = inputNItemXmlDoc.CreateElement("AssetAccountRef");
                                    itemAdd.AppendChild(assetAccountRef);

                                    XmlElement assetAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    assetAccount.InnerText = GetDefaultValues.AssetAccount;
                                    assetAccountRef.AppendChild(assetAccount);
                                }

                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {

                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            }
            }
            catch (Exception ex)
            {
                // Any other exception is logged and swallowed, for example a response that is not
                // well-formed XML, or a record too short to have field 4. AddZenCart2 then goes on
                // to add its line whether or not the item was created.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// This method is used to create new Item
        /// </summary>
        /// <param name="stream"></param>
        private void CreateNewItem(string[] stream)
        {
            try
            {
                // Works like CreateItem, but for a single-level name. The item name comes from
                // field 2 and the price from field 3. The name is queried as a whole with no colon
                // splitting, and no ParentRef is written.
                DefaultAccountSettings GetDefaultValues = new DefaultAccountSettings();
                GetDefaultValues = GetDefaultValues.GetDefaultAccountSettings();
                string itemName = stream[2].Trim();



                XmlDocument inputXmlDoc = new XmlDocument();
                inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", null, null));
                inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
                inputXmlDoc.AppendChild(qbXML);

                XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                XmlElement itemQueryRq = inputXmlDoc.CreateElement("ItemQueryRq");
                qbXMLMsgsRq.AppendChild(itemQueryRq);

                itemQueryRq.SetAttribute("requestID", "1");

                XmlElement fullName = inputXmlDoc.CreateElement("FullName");
                fullName.InnerText = itemName;
                itemQueryRq.AppendChild(fullName);

                string itemQueryXML = inputXmlDoc.OuterXml;
                string itemResponseXML = String.Empty;

                try
                {
                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                    catch { }
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                    itemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, itemQueryXML);
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {
                    // An empty response, after the query threw, skips creation. Otherwise an item
                    // is created only when the query severity is Error or Warn and the default
                    // Type is one of the three handled kinds.
                    if (itemResponseXML != string.Empty)
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(itemResponseXML);
                        string respStatusSeverity = string.Empty;
                        foreach (XmlNode resNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                        {
                            respStatusSeverity = resNodes.Attributes["statusSeverity"].Value.ToString();

                        }
                        outputXMLDoc.RemoveAll();
                        if (respStatusSeverity == "Error" || respStatusSeverity == "Warn")
                        {

                            if (GetDefaultValues.Type == "NonInventoryPart")
                            {
                                #region for NonInventoryPart
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemNonInventoryAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);
                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemNonInventoryAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                nonFullName.InnerText = itemName;
                                itemAdd.AppendChild(nonFullName);

                                // Same rule as in CreateItem: the tax code goes in only when it is
                                // non-empty and at most three characters long.
                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement nonSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(nonSalesTax);
                                    XmlElement nonSaletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    nonSaletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    nonSalesTax.AppendChild(nonSaletaxFullName);
                                }

                                XmlElement nonSalesPurchase = inputNItemXmlDoc.CreateElement("SalesOrPurchase");
                                bool isNonSalesPurchase = false;
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement nonPrice = inputNItemXmlDoc.CreateElement("Price");
                                    nonPrice.InnerText = stream[3].Trim();
                                    nonSalesPurchase.AppendChild(nonPrice);
                                    isNonSalesPurchase = true;
                                }
                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement accountRef = inputNItemXmlDoc.CreateElement("AccountRef");
                                    nonSalesPurchase.AppendChild(accountRef);

                                    XmlElement nonincomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    nonincomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    accountRef.AppendChild(nonincomeAccount);
                                    isNonSalesPurchase = true;
                                }
                                if (isNonSalesPurchase)
                                {
                                    itemAdd.AppendChild(nonSalesPurchase);
                                }



                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                            else if (GetDefaultValues.Type == "Service")
                            {
                                #region for Service
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemServiceAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);

                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemServiceAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                nonFullName.InnerText = itemName;
                                itemAdd.AppendChild(nonFullName);
                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement nonSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(nonSalesTax);
                                    XmlElement nonSaletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    nonSaletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    nonSalesTax.AppendChild(nonSaletaxFullName);
                                }

                                XmlElement nonSalesPurchase = inputNItemXmlDoc.CreateElement("SalesOrPurchase");
                                bool isNonSalesPurchase = false;
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement nonPrice = inputNItemXmlDoc.CreateElement("Price");
                                    nonPrice.InnerText = stream[3].Trim();
                                    nonSalesPurchase.AppendChild(nonPrice);
                                    isNonSalesPurchase = true;
                                }
                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement accountRef = inputNItemXmlDoc.CreateElement("AccountRef");
                                    nonSalesPurchase.AppendChild(accountRef);

                                    XmlElement nonincomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    nonincomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    accountRef.AppendChild(nonincomeAccount);
                                    isNonSalesPurchase = true;
                                }
                                if (isNonSalesPurchase)
                                {
                                    itemAdd.AppendChild(nonSalesPurchase);
                                }



                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                            else if (GetDefaultValues.Type == "InventoryPart")
                            {
                                #region for InventoryPart
                                // Creating xML doc for new item
                                XmlDocument inputNItemXmlDoc = new XmlDocument();
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateXmlDeclaration("1.0", null, null));
                                inputNItemXmlDoc.AppendChild(inputNItemXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                XmlElement qbNItemXML = inputNItemXmlDoc.CreateElement("QBXML");
                                inputNItemXmlDoc.AppendChild(qbNItemXML);

                                XmlElement qbNItemXMLMsgsRq = inputNItemXmlDoc.CreateElement("QBXMLMsgsRq");
                                qbNItemXML.AppendChild(qbNItemXMLMsgsRq);
                                qbNItemXMLMsgsRq.SetAttribute("onError", "stopOnError");

                                XmlElement itemAddRq = inputNItemXmlDoc.CreateElement("ItemInventoryAddRq");
                                qbNItemXMLMsgsRq.AppendChild(itemAddRq);
                                itemAddRq.SetAttribute("requestID", "1");

                                XmlElement itemAdd = inputNItemXmlDoc.CreateElement("ItemInventoryAdd");
                                itemAddRq.AppendChild(itemAdd);

                                XmlElement nonFullName = inputNItemXmlDoc.CreateElement("Name");
                                nonFullName.InnerText = itemName;
                                itemAdd.AppendChild(nonFullName);

                                if (GetDefaultValues.TaxCode != string.Empty && GetDefaultValues.TaxCode.Length < 4)
                                {
                                    XmlElement itemSalesTax = inputNItemXmlDoc.CreateElement("SalesTaxCodeRef");
                                    itemAdd.AppendChild(itemSalesTax);
                                    XmlElement saletaxFullName = inputNItemXmlDoc.CreateElement("FullName");
                                    saletaxFullName.InnerText = GetDefaultValues.TaxCode;
                                    itemSalesTax.AppendChild(saletaxFullName);
                                }
                                // For inventory items, the price from field 3 becomes SalesPrice
                                // on the item itself; there is no SalesOrPurchase wrapper.
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement itemSalesPrice = inputNItemXmlDoc.CreateElement("SalesPrice");
                                    itemSalesPrice.InnerText = stream[3].Trim();
                                    itemAdd.AppendChild(itemSalesPrice);
                                }

                                if (GetDefaultValues.IncomeAccount != string.Empty)
                                {
                                    XmlElement incomeAccountRef = inputNItemXmlDoc.CreateElement("IncomeAccountRef");
                                    itemAdd.AppendChild(incomeAccountRef);

                                    XmlElement incomeAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    incomeAccount.InnerText = GetDefaultValues.IncomeAccount;
                                    incomeAccountRef.AppendChild(incomeAccount);
                                }
                                if (GetDefaultValues.COGSAccount != string.Empty)
                                {
                                    XmlElement COGSAccountRef = inputNItemXmlDoc.CreateElement("COGSAccountRef");
                                    itemAdd.AppendChild(COGSAccountRef);

                                    XmlElement cogsAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    cogsAccount.InnerText = GetDefaultValues.COGSAccount;
                                    COGSAccountRef.AppendChild(cogsAccount);
                                }
                                if (GetDefaultValues.AssetAccount != string.Empty)
                                {
                                    XmlElement assetAccountRef = inputNItemXmlDoc.CreateElement("AssetAccountRef");
                                    itemAdd.AppendChild(assetAccountRef);

                                    XmlElement assetAccount = inputNItemXmlDoc.CreateElement("FullName");
                                    assetAccount.InnerText = GetDefaultValues.AssetAccount;
                                    assetAccountRef.AppendChild(assetAccount);
                                }


                                string newItemQueryXML = inputNItemXmlDoc.OuterXml;
                                string newItemResponseXML = String.Empty;

                                try
                                {
                                    try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    newItemResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, newItemQueryXML);
                                }
                                catch (Exception ex)
                                {

                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and swallowed. A caller cannot tell from this method
                // whether the item exists afterwards.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }
        }


        /// <summary>
        /// This method is used to add a line from the ZenCart2 stream
        /// to the Sales Receipt/Sales Order/Invoice
        /// </summary>
        private bool AddZenCart2(string[] stream)
        {
            // Gross-to-net conversion applies only when the GrossToNet setting is "1" and a
            // default tax code is set. In that case the code's full name and then its rate are
            // looked up against the shared CompanyFile, not CompanyFileName. An empty rate leaves
            // every price as given. Both lookups run again for each ZenCart2 record.
            DefaultAccountSettings defaultAccountSettings = new DefaultAccountSettings().GetDefaultAccountSettings();
            string currentTaxCodeRate = string.Empty;
            string itemSaleTaxFullName = string.Empty;
            if (defaultAccountSettings.GrossToNet == "1" && defaultAccountSettings.TaxCode != string.Empty)
            {
                itemSaleTaxFullName = Streams.QBCommonUtilities.GetItemSaleTaxFullName(CommonUtilities.GetInstance().CompanyFile, defaultAccountSettings.TaxCode);
                currentTaxCodeRate = Streams.QBCommonUtilities.GetTaxRateFromSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, itemSaleTaxFullName);
            }

            // Field layout after the tag: 3 is the item full name, 4 the unit rate, 5 the line
            // amount, 7 the quantity and 8 the description. Field 6 is not read. Only this sales
            // receipt branch uses field 5.
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                SalesReceiptLineAdd srLineAdd = new SalesReceiptLineAdd();

                if (stream[3].Trim() != string.Empty)
                {
                    // The name is cut to its first 31 characters before CreateItem sees it. The
                    // array element itself is overwritten, so CreateItem looks up and creates the
                    // shortened name, and the caller's array changes too.
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    // CreateItem checks each level of the name and creates the ones missing before
                    // the line refers to them. Its failures are only logged, so the line is added
                    // either way.
                    CreateItem(stream); //2011-06-14 #139574 - As attachment not contain item/service as marked or unmarked, missing items are created here

                    try
                    {
                        if (stream[3].Trim().Contains(":") && stream[3][stream[3].IndexOf(":") + 1] == ' ')
                        {
                            // Removes a space right after the first colon, for example
                            // "Parent: Child" becomes "Parent:Child". CreateItem has already run
                            // on the unmodified name, so the item it created may be named
                            // differently from this reference.
                            stream[3] = stream[3].Remove(stream[3].IndexOf(":") + 1, 1);
                        }
                    }
                    catch { }

                    srLineAdd.ItemRef.FullName = stream[3].Trim().Replace("'", string.Empty);
                }
                else
                {
                    // A blank item field sets ItemRef to null so no empty reference is serialized.
                    // The line then carries only whatever description, rate, amount or quantity it
                    // has.
                    srLineAdd.ItemRef = null;
                }
                if (stream[8].Trim() != string.Empty)
                {
                    srLineAdd.Desc = stream[8].Trim().Replace("'", string.Empty);

                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (currentTaxCodeRate != string.Empty)
                    {
                        string itemPrice = stream[4].Trim();
                        decimal tempRate = 0;
                        // Example: with a price of 100 and a tax rate of 7, the rate is 100 / (1 +
                        // 7/100) = 93.4579439…, rounded to five places to 93.45794. The price is
                        // parsed with the current culture, the tax rate with the invariant
                        // culture, and the result is written with the current culture. Country
                        // versions other than AU, CA, US and UK keep the price as given.
                        if (CommonUtilities.GetInstance().CountryVersion=="AU" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion=="US" || CommonUtilities.GetInstance().CountryVersion == "UK")
                        {
                            decimal orginalPrice = (Convert.ToDecimal(itemPrice));
                            decimal taxRate = Convert.ToDecimal(currentTaxCodeRate, CultureInfo.InvariantCulture);
                            tempRate = orginalPrice / (decimal.One + (taxRate / 100));
                            srLineAdd.Rate = Math.Round(tempRate,5).ToString();
                           
                        }
                        else
                        {
                            srLineAdd.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        srLineAdd.Rate = stream[4].Trim();
                    }

                }
                if (stream[5].Trim() != string.Empty)
                {
                    //"Exception encountered - bxml Input Error: Invalid content was found starting: 00." occurs while exporting edi file to quickbook 1.25.14.30 SR,SO and Invoice
                    double tempHolder = 0;
                    try
                    {
                        // A parsable amount is rounded to two places and padded to at least two
                        // integer digits: 3.456 becomes "03.46" and 125.5 becomes "125.50". Text
                        // that double.TryParse rejects is passed through trimmed. Parsing and
                        // formatting both use the current culture.
                        if(double.TryParse(stream[5].Trim(), out tempHolder)) // QuickFixed , If amount of format is "0.00" or "i.00" then it would cause error thus need to use try catch to place "00.00",03.00 etc format
                        {
                            srLineAdd.Amount = String.Format("{0:00.00}", Math.Round(tempHolder,2));
                        }
                        else
                        {
                            srLineAdd.Amount = stream[5].Trim();
                        }

                    }
                    catch
                    {
                        srLineAdd.Amount = stream[5].Trim();
                    }
                    
                }
                if (stream[7].Trim() != string.Empty)
                {
                    // Quantity is passed on as text with apostrophes removed; it is not checked to
                    // be a number.
                    srLineAdd.Quantity = stream[7].Trim().Replace("'", string.Empty);
                }

                // Lines are appended in record order, after any lines from earlier ZenCart2
                // records and before the shipping line that AddZenCart2Shipping adds at the end.
                m_salesReceiptAdd.SalesReceiptLineAdd.Add(srLineAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                // The sales order branch matches the sales receipt branch, except that field 5 is
                // ignored, so order lines carry no amount of their own.
                SalesOrderLineAdd srLineAdd = new SalesOrderLineAdd();

                if (stream[3].Trim() != string.Empty)
                {
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    CreateItem(stream);  //2011-06-14 #139574 - As attachment not contain item/service as marked or unmarked, missing items are created here
                    try
                    {
                        if (stream[3].Trim().Contains(":") && stream[3][stream[3].IndexOf(":") + 1] == ' ')
                        {
                            stream[3] = stream[3].Remove(stream[3].IndexOf(":") + 1, 1);
                        }
                    }
                    catch { }
                    srLineAdd.ItemRef.FullName = stream[3].Trim().Replace("'", string.Empty);

                }
                else
                {
                    srLineAdd.ItemRef = null;
                }

                if (stream[8].Trim() != string.Empty)
                {
                    srLineAdd.Desc = stream[8].Trim().Replace("'", string.Empty);

                }

                if (stream[4].Trim() != string.Empty)
                {
                    if (currentTaxCodeRate != string.Empty)
                    {
                        string itemPrice = stream[4].Trim();
                        decimal tempRate = 0;
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US" || CommonUtilities.GetInstance().CountryVersion == "UK")
                        {
                            decimal orginalPrice = (Convert.ToDecimal(itemPrice));
                            decimal taxRate = Convert.ToDecimal(currentTaxCodeRate, CultureInfo.InvariantCulture);
                            tempRate = orginalPrice / (decimal.One + (taxRate / 100));
                            // Same gross-to-net step as on sales receipt lines. A price of 100 at
                            // a 7 percent rate becomes 93.45794.
                            srLineAdd.Rate = Math.Round(tempRate, 5).ToString();

                        }
                        else
                        {
                            srLineAdd.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        srLineAdd.Rate = stream[4].Trim();
                    }
                }
                if (stream[7].Trim() != string.Empty)
                {
                    srLineAdd.Quantity = stream[7].Trim().Replace("'", string.Empty);
                }

                m_salesOrderAdd.SalesOrderLineAdd.Add(srLineAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                // Invoice lines are built exactly like sales order lines: item, description, a
                // rate with the same gross-to-net step, and quantity, with no amount.
                InvoiceLineAdd srLineAdd = new InvoiceLineAdd();

                if (stream[3].Trim() != string.Empty)
                {
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    CreateItem(stream);    //2011-06-14 #139574 - As attachment not contain item/service as marked or unmarked, missing items are created here
                    try
                    {
                        if (stream[3].Trim().Contains(":") && stream[3][stream[3].IndexOf(":") + 1] == ' ')
                        {
                            stream[3] = stream[3].Remove(stream[3].IndexOf(":") + 1, 1);
                        }
                    }
                    catch { }
                    srLineAdd.ItemRef.FullName = stream[3].Trim().Replace("'", string.Empty);

                }
                else
                {
                    srLineAdd.ItemRef = null;
                }
                if (stream[8].Trim() != string.Empty)
                {
                    srLineAdd.Desc = stream[8].Trim().Replace("'", string.Empty);
                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (currentTaxCodeRate != string.Empty)
                    {
                         string itemPrice= stream[4].Trim();
                        decimal tempRate = 0;
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US" || CommonUtilities.GetInstance().CountryVersion == "UK")
                        {
                            decimal orginalPrice = (Convert.ToDecimal(itemPrice));
                            decimal taxRate = Convert.ToDecimal(currentTaxCodeRate, CultureInfo.InvariantCulture);
                            tempRate = orginalPrice / (decimal.One + (taxRate / 100));
                            srLineAdd.Rate = Math.Round(tempRate, 5).ToString();

                        }
                        else
                        {
                            srLineAdd.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        srLineAdd.Rate = (stream[4].Trim());
                    }
                }
                if (stream[7].Trim() != string.Empty)
                {
                    srLineAdd.Quantity = stream[7].Trim().Replace("'", string.Empty);
                }

                m_invoiceAdd.InvoiceLineAdd.Add(srLineAdd);
            }
            // Returns true in every case that gets this far. Failures inside, such as a price the
            // current culture cannot parse during the gross-to-net step, surface as exceptions
            // instead.
            return true;
        }

        /// <summary>
        /// This method used to add Shipping item in Sales Receipt/Sales Order/Invoice
        /// </summary>
        private bool AddZenCart2Shipping()
        {
            // A shipping line is added only when the cost from the ZenCart1 record is present and
            // above zero, and a shipping item name is set. The checks short-circuit in order, so a
            // null or blank cost is never converted. A cost the current culture cannot parse as a
            // decimal throws FormatException.
            if (serviceCost != null && serviceCost.Trim() != string.Empty &&
                  Convert.ToDecimal(serviceCost) > 0 && ShippingItem != null &&
                    ShippingItem.Trim() != string.Empty)
            {
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    SalesReceiptLineAdd salesRecAdd = new SalesReceiptLineAdd();
                    // The shipping line has only an item reference and an amount; no rate or
                    // quantity is set. A cost of 7.5 is written as "7.50". Unlike item line
                    // amounts, it is not padded to two integer digits, so 5 becomes "5.00".
                    salesRecAdd.ItemRef.FullName = ShippingItem;

                    decimal serCost = Convert.ToDecimal(serviceCost);
                    salesRecAdd.Amount = String.Format("{0:0.00}", serCost);

                    m_salesReceiptAdd.SalesReceiptLineAdd.Add(salesRecAdd);
                }
                // These are separate if statements rather than else-if. EDIClickedItem can equal
                // only one of the three strings, so at most one shipping line is added.
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    SalesOrderLineAdd salesOrderAdd = new SalesOrderLineAdd();
                    salesOrderAdd.ItemRef.FullName = ShippingItem;

                    decimal serCost = Convert.ToDecimal(serviceCost);
                    salesOrderAdd.Amount = String.Format("{0:0.00}", serCost);

                    m_salesOrderAdd.SalesOrderLineAdd.Add(salesOrderAdd);
                }
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    InvoiceLineAdd invoiceAdd = new InvoiceLineAdd();
                    invoiceAdd.ItemRef.FullName = ShippingItem;

                    decimal serCost = Convert.ToDecimal(serviceCost);
                    invoiceAdd.Amount = String.Format("{0:0.00}", serCost);

                    m_invoiceAdd.InvoiceLineAdd.Add(invoiceAdd);
                }
            }
            // Returns true whether or not a shipping line was added.
            return true;
        }

        /// <summary>
        /// This method is used to parse the attachments from EDI files.
        /// </summary>
        /// <param name="attachmentContent">The content of the attachment to be imported from email body.</param>
        /// <param name="appName">The Quickbook product Name.</param>
        public void Parse(string attachmentContent, string appName)
        {
            ZenCartQuickBooks srListAdd1 = new ZenCartQuickBooks(m_messageId);
            // CompanyFileName is set before any record is read, because AddCustomer and CreateItem
            // open their sessions on it. The same appName is passed on to ExportToQuickBooks.
            CompanyFileName = appName;
            // One empty ship address is installed on the chosen transaction before parsing,
            // replacing any earlier list. AddZenCart1 can then write to ShipAddress[0].
            QuickBookEntities.ShipAddress shipAdd = new QuickBookEntities.ShipAddress();
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd.ShipAddress = new Collection<QuickBookEntities.ShipAddress>();
                m_salesReceiptAdd.ShipAddress.Add(shipAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd.ShipAddress = new Collection<QuickBookEntities.ShipAddress>();
                m_salesOrderAdd.ShipAddress.Add(shipAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd.ShipAddress = new Collection<QuickBookEntities.ShipAddress>();
                m_invoiceAdd.ShipAddress.Add(shipAdd);
            }
           
            DataTable saleReceiptFailed = new DataTable();

            // The first line of the attachment is skipped as a header: the cursor starts just past
            // the first "\n". For "HDR\nZenCart1|…\nZenCart2|…", the first slice read is the
            // ZenCart1 line. If the content has no "\n" at all, IndexOf returns -1, the cursor
            // lands on 0, and the whole content is read as one line.
            int indexCursor = attachmentContent.IndexOf("\n") + "\n".Length;
            int lineEnd = attachmentContent.IndexOf("\n", indexCursor);
            // The last line may have no trailing "\n". lineEnd then falls back to the content
            // length so that line is still read.
            lineEnd = (lineEnd == -1) ? attachmentContent.Length : lineEnd;
            string rErrorMgs = string.Empty;
            int FailCounter = 0, SuccessCounter = 0;

            // lineEnd never exceeds the content length, so this condition stays true. The loop
            // ends only through the break below, once the cursor reaches the end.
            while (lineEnd <= attachmentContent.Length)
            {

                // Each line is split on "|" with empty fields kept, so field positions stay fixed.
                // With "\r\n" line endings, the "\r" stays at the end of the last field; the Trim
                // calls applied to each field remove it.
                string[] stream = attachmentContent.Substring(indexCursor, lineEnd - indexCursor).Split("|".ToCharArray());

                // Lines whose first field is neither ZenCart1 nor ZenCart2 are ignored, including
                // blank lines and any trailer.
                if (stream[0].Trim().Equals("ZenCart1"))
                {
                    if (!AddZenCart1(stream))
                        throw new Exception("Error in parsing ZenCart stream in the attachment.");
                }
                else if (stream[0].Trim().Equals("ZenCart2"))
                {
                    if (!AddZenCart2(stream))
                        throw new Exception("Error in parsing the ZenCart Item stream in the attachment.");
                }
              

                // Jump forward to find the next line.
                indexCursor = lineEnd + "\n".Length;
                // When the content ends in "\n", the cursor reaches the length here and the loop
                // stops without reading an empty final line.
                if (indexCursor >= attachmentContent.Length)
                    break;
                lineEnd = attachmentContent.IndexOf("\n", indexCursor);
                lineEnd = (lineEnd == -1) ? attachmentContent.Length : lineEnd;
            }
            // The shipping line is appended after every item line, so it is always the last line
            // on the transaction.
            AddZenCart2Shipping();     



            // Each call handles one attachment and exports one transaction, so the counters end as
            // exactly one success or one failure.
            if (ExportToQuickBooks(ref rErrorMgs, appName))
            {
                SuccessCounter++;
            }
            else
            {
                FailCounter++;
            }
            StringBuilder SummaryReport = new StringBuilder();
            SummaryReport.Append(rErrorMgs);


            // Inbound runs log the report and add one to the shared failure or processed count.
            // Interactive runs show the summary dialog instead, with an empty failure table.
            if (CommonUtilities.GetInstance().IsInboundFlag)
            {
                CommonUtilities.WriteErrorLog(SummaryReport.ToString());
                if (FailCounter > 0)
                {
                    CommonUtilities.GetInstance().FailureCount = CommonUtilities.GetInstance().FailureCount + 1;
                }
                else if (SuccessCounter > 0) 
                {
                    CommonUtilities.GetInstance().ProcessedCount = CommonUtilities.GetInstance().ProcessedCount + 1;
                }
            }
            else
            {
                CommonUtilities.GetInstance().DisplaySummary(FailCounter, SuccessCounter, SummaryReport, saleReceiptFailed,0);
            }
            // The message and its attachment are both set to status 7 when the export failed and
            // to status 5 when it succeeded. On failure the error text is also written to the log.
            if (FailCounter > 0)
            {
                new MessageController().ChangeMessageStatus(m_messageId, 7);
                new MessageController().ChangeAttachmentStatus(m_messageId, 7);
                CommonUtilities.WriteErrorLog(rErrorMgs);
            }
            else
            {
                new MessageController().ChangeMessageStatus(m_messageId, 5);
                new MessageController().ChangeAttachmentStatus(m_messageId, 5);
            }
        }

        /// <summary>
        /// This method is used to send the message to the quickbook
        /// </summary>
        /// <param name="statusMessage">This parameter is used to return the error message</param>
        /// <returns>True when the transaction was added without error</returns>
        public bool ExportToQuickBooks(ref string statusMessage, string AppName)
        {
            // Maps the menu choice to the qbXML transaction name used to build both the request
            // and response element names. "Sales Receipt" becomes SalesReceipt, so the request is
            // SalesReceiptAddRq and the reply is read from SalesReceiptAddRs. With no match,
            // txnType stays empty.
            string txnType = string.Empty;
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                txnType = "SalesReceipt";
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                txnType = "SalesOrder";
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                txnType = "Invoice";
            }
            string fPath = Application.StartupPath;
            // The object is serialized to a file in the program folder, named after the current
            // tick count, then read back and deleted. If the save throws, the method returns false
            // and leaves statusMessage unchanged.
            string nFilePath = fPath + @"" + System.IO.Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
            try
            {
                ObjectXMLSerializer<ZenCartQuickBooks>.Save(this, nFilePath);
            }
            catch
            {
                return false;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(nFilePath);
            // Only the inner XML of the saved root is kept. This drops the root element but keeps
            // the element written for the non-null transaction property, which the RefNumber
            // lookup below expects to be named txnType followed by "Add".
            string productRecordXML = xmlDoc.DocumentElement.InnerXml;
            xmlDoc = new XmlDocument();
            File.Delete(nFilePath);
            // This request declares ISO-8859-1, while the customer and item requests in this class
            // declare no encoding.
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = xmlDoc.CreateElement("QBXML");
            xmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = xmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement productAdd = xmlDoc.CreateElement(txnType + "AddRq");
            qbXMLMsgsRq.AppendChild(productAdd);
            //Remove the invalid element.
            productRecordXML = productRecordXML.Replace("<" + txnType + "LineAddREM />", string.Empty);
            productRecordXML = productRecordXML.Replace("<" + txnType + "LineAddREM>", string.Empty);
            productRecordXML = productRecordXML.Replace("</" + txnType + "LineAddREM>", string.Empty);
            productRecordXML = productRecordXML.Replace("<ShipAddressREM />", string.Empty);
            productRecordXML = productRecordXML.Replace("<ShipAddressREM>", string.Empty);
            productRecordXML = productRecordXML.Replace("</ShipAddressREM>", string.Empty);
            productRecordXML = productRecordXML.Replace("<ShipMethodRef />", string.Empty);        
            // Setting InnerXml parses the text. A fragment that is not well-formed throws here and
            // leaves the method before anything is sent.
            productAdd.InnerXml = productRecordXML;

            string refNumber = string.Empty;
            foreach (XmlNode childNode in xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + txnType + "AddRq/" + txnType + "Add"))
            {
                if (childNode.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = childNode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }

            string strResponseXML = string.Empty;
            try
            {
                try { CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket); }
                catch { }
                // This session is opened on the AppName argument rather than CompanyFileName.
                // Parse passes the same value to both, so the transaction goes to the same company
                // file as the customer and item requests.
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (strResponseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponseXML);

                    // Each AddRs with severity Error adds its message, split into sentences, and
                    // its requestID to statusMessage. For "Name not found. Check the item." the
                    // pieces "Name not found", " Check the item" and "" give "Name not found.\n
                    // Check the item.\n". "The Error location is " follows, then the ID, or
                    // nothing when the response has no requestID.
                    foreach (XmlNode resNodes in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + txnType + "AddRs"))
                    {
                        if (resNodes.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string requestid = string.Empty;
                            try { requestid = resNodes.Attributes["requestID"].Value.ToString(); }
                            catch { }
                            foreach (string statusmsg in resNodes.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (statusmsg != "")
                                { statusMessage = statusMessage + statusmsg + ".\n"; }
                                if (statusmsg == "")
                                { statusMessage = statusMessage + statusmsg; }
                            }
                            statusMessage = statusMessage + "The Error location is " + requestid;
                        }
                    }
                }
            }

            // An empty response means ProcessRequest threw or returned nothing. The validation
            // message for the current transaction kind is appended, framed by newlines, and false
            // is returned.
            if (strResponseXML == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                if (txnType.Equals("SalesReceipt"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofZenCartSalesReceipt(this);
                }
                else if (txnType.Equals("SalesOrder"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofZenCartSalesOrder(this);
                }
                else if (txnType.Equals("Invoice"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofZenCartInvoice(this);
                }
                statusMessage = statusMessage + "\n ";
                return false;

            }
            else
            {
                // An Error severity anywhere in the response means failure; responses with only
                // Warn or Info count as success.
                if (strResponseXML.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                return true;
            }
        }
        //-------------------------//
    }
}
