/*
 * Converts a pipe-delimited XCart attachment into one QuickBooks sales receipt, sales order or
 * invoice and submits it as a qbXML request. The shared CommonUtilities setting EDIClickedItem
 * picks the document type, and every method re-reads it. The type must therefore stay the same
 * from construction through Parse. Parse walks the attachment line by line: an XCart1 line fills
 * the document header, and each XCart2 line appends a line item after creating any missing item in
 * the company file. Once the lines are read, Parse may add a shipping line, then
 * ExportToQuickBooks serializes this object, wraps it in a qbXML envelope and sends it. Each
 * request this class sends itself ends the session ticket held in the shared CommonUtilities
 * instance and opens a new one, so that ticket is global state that changes with every call.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using EDI.Constants;
using EDI.DataAccess;
using EDI.Message;
using System.Data;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using DataProcessingBlocks;
using DataProcessingEntities;
using QuickBookEntities;
using LogUtility;
using Streams;
using System.Xml;

namespace FinancialEntities
{
    /// <summary>
    /// This root name only matters inside ExportToQuickBooks. That method keeps just the inner XML
    /// of the serialized root and re-parents it under a new element named after the chosen entity,
    /// so for a sales order or invoice the SalesReceiptAddRq name never reaches QuickBooks.
    /// </summary>
    [XmlRoot(ElementName = "SalesReceiptAddRq", Namespace = "", IsNullable = false)]
    public class XCartQuickBooks
    {

        /// <summary>
        /// Id of the message record whose attachment is being parsed. Parse passes it to
        /// MessageController to set both the message status and the attachment status to Success or
        /// Failure.
        /// </summary>
        private int m_messageId;
        /// <summary>
        /// At most one of these three document objects is non-null, namely the one matching
        /// EDIClickedItem when the constructor ran. XmlSerializer leaves out null members by
        /// default, so only the active document appears in the serialized XML that
        /// ExportToQuickBooks sends.
        /// </summary>
        private XCartSalesReceipt m_salesReceiptAdd;
        private XCartSalesOrder m_salesOrderAdd;
        private XCartInvoice m_invoiceAdd;
        /// <summary>
        /// Company file that AddCustomer, CreateItem and CreateNewItem pass to BeginSession. Parse
        /// sets it from its appName argument before any line is read, so those helpers open the
        /// same file that ExportToQuickBooks later opens through its own AppName parameter.
        /// </summary>
        private string m_companyFileName;
        private string m_response;
        /// <summary>
        /// Set to zero in the constructor. Parse keeps its own local counters and updates the
        /// shared CommonUtilities counts; it does not use these fields.
        /// </summary>
        private int m_failureCount;
        private int m_successCount;
        private bool m_requestCancel;
        private bool m_refExists;

        /// <summary>
        /// Use this constructor before calling Parse. It is the only one that creates a document
        /// object, and Parse and the Add methods write into that object without checking it for
        /// null.
        /// </summary>
        public XCartQuickBooks(int messageID)
        {
            m_messageId = messageID;
            m_requestCancel = false;
            m_response = string.Empty;

            m_failureCount = 0;
            m_successCount = 0;

            // The comparisons are exact and case-sensitive. A value other than these three strings
            // leaves all three document fields null.
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd = new XCartSalesReceipt();
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd = new XCartSalesOrder();
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd = new XCartInvoice();
            }
        }
        /// <summary>
        /// Leaves every document field null. XmlSerializer needs a public parameterless constructor
        /// to rebuild the type, and an instance made this way cannot be used with Parse.
        /// </summary>
        public XCartQuickBooks()
        {

        }

        /// <summary>
        /// Serialized as a child of the root element. When null, as it is unless the clicked item
        /// was "Sales Receipt", the serializer writes no element for it.
        /// </summary>
        public XCartSalesReceipt SalesReceiptAdd
        {
            get
            {
                return m_salesReceiptAdd;
            }
            set
            {
                m_salesReceiptAdd = value;
            }
        }
        /// <summary>
        /// Same arrangement as SalesReceiptAdd. It is set only for "Sales Order", and
        /// ExportToQuickBooks takes its serialized content as the body of a SalesOrderAddRq.
        /// </summary>
        public XCartSalesOrder SalesOrderAdd
        {
            get
            {
                return m_salesOrderAdd;
            }
            set
            {
                m_salesOrderAdd = value;
            }
        }
        /// <summary>
        /// Same arrangement as SalesReceiptAdd. It is set only for "Invoice", and
        /// ExportToQuickBooks takes its serialized content as the body of an InvoiceAddRq.
        /// </summary>
        public XCartInvoice InvoiceAdd
        {
            get
            {
                return m_invoiceAdd;
            }
            set
            {
                m_invoiceAdd = value;
            }
        }

        /// <summary>
        /// Full name of the QuickBooks item that AddXCart2Shipping puts on the extra shipping line.
        /// When it is null or blank, no shipping line is added whatever the service cost.
        /// </summary>
        private string shippingItem;

        /// <summary>
        /// XmlIgnore keeps this setting out of the serialized request. It is configuration for
        /// building the document, not a qbXML field.
        /// </summary>
        [XmlIgnore]
        public string ShippingItem
        {
            get
            {
                return shippingItem;
            }
            set
            {
                this.shippingItem = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps the company file name out of the XML that ExportToQuickBooks wraps and
        /// sends.
        /// </summary>
        [XmlIgnore]
        public string CompanyFileName
        {
            get
            {
                return m_companyFileName;
            }
            set
            {
                m_companyFileName = value;
            }
        }

        private string discountItem;

        /// <summary>
        /// Excluded from serialization like the other settings properties, so its value never
        /// appears in the qbXML request.
        /// </summary>
        [XmlIgnore]
        public string DiscountItem
        {
            get
            {
                return discountItem;
            }
            set
            {
                this.discountItem = value;
            }
        }


        private string itemMapping;

        /// <summary>
        /// Excluded from serialization, so assigning it has no effect on the XML sent to
        /// QuickBooks.
        /// </summary>
        [XmlIgnore]
        public string ItemMapping
        {
            get
            {
                return itemMapping;
            }
            set
            {
                this.itemMapping = value;
            }
        }

        /// <summary>
        /// Makes sure a customer with this full name exists in the open company file. It first
        /// sends a CustomerQueryRq and only sends a CustomerAddRq when the query's status is
        /// "Error" or "Warn", which is how a name that was not found comes back. A failed add shows
        /// a modal dialog, or is only logged in an unattended inbound run. A
        /// failure to reach QuickBooks is logged and the method simply returns.
        /// </summary>
        private void AddCustomer(string customerName)
        {
            // Builds a standalone qbXML document holding one CustomerQueryRq. The version in the
            // processing instruction comes from the shared SuportedVersion setting, so every
            // request in this class uses the same qbXML version.
            XmlDocument reqXmlDoc = new XmlDocument();
            reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", null, null));
            reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = reqXmlDoc.CreateElement("QBXML");
            reqXmlDoc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes QuickBooks stop at the first failing request in the message set.
            // Here each set holds only one request, so it affects nothing beyond that request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement customerQueryRq = reqXmlDoc.CreateElement("CustomerQueryRq");
            qbXMLMsgsRq.AppendChild(customerQueryRq);

            // The query matches on the exact full name after the caller has trimmed it and removed
            // apostrophes. The add further down uses the same text as Name, so the two requests
            // refer to the same customer.
            XmlElement fullName = reqXmlDoc.CreateElement("FullName");
            fullName.InnerText = customerName;
            customerQueryRq.AppendChild(fullName);

            string inputrequiredXML = reqXmlDoc.OuterXml;
            string responseXML = string.Empty;

            try
            {
                // Ending the previous session first, and ignoring any error, means a stale or
                // already-closed ticket cannot block the new BeginSession. The new ticket replaces
                // the shared one that other code also reads.
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                //Process the requests
                responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML);
            }
            catch (Exception ex)
            {
                // A failed connection or request only gets logged. responseXML then stays empty,
                // so the finally block skips both the parse and the add.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The finally block also runs after the catch above, which is why it checks for an
                // empty response instead of assuming the request succeeded.
                if (responseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseXML);
                    string statusSeverity = string.Empty;

                    // If there were several CustomerQueryRs nodes, the last one's severity would
                    // win. With a single query there is exactly one node.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                    {
                        statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();

                    }
                    outputXMLDoc.RemoveAll();
                    // A missing customer comes back as Error or Warn rather than as an exception.
                    // Only those two severities trigger the add, so an Info result (customer
                    // found) sends nothing further.
                    if (statusSeverity == "Error" || statusSeverity == "Warn")
                    {
                        XmlDocument reqXmlDoc1 = new XmlDocument();
                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                        reqXmlDoc1.AppendChild(qbXML1);

                        XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                        qbXML1.AppendChild(qbXMLMsgsRq1);
                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                        // The add request carries only the Name, so the new customer gets no
                        // address or other details from the attachment.
                        XmlElement customerAddRq1 = reqXmlDoc1.CreateElement("CustomerAddRq");
                        qbXMLMsgsRq1.AppendChild(customerAddRq1);

                        XmlElement customerAdd1 = reqXmlDoc1.CreateElement("CustomerAdd");
                        customerAddRq1.AppendChild(customerAdd1);

                        XmlElement name1 = reqXmlDoc1.CreateElement("Name");
                        name1.InnerText = customerName;
                        customerAdd1.AppendChild(name1);

                        string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                        string responseXML1 = string.Empty;

                        try
                        {
                            try
                            {
                                // Same session reset as for the query. A second BeginSession is
                                // needed because every request in this class opens its own session
                                // on CompanyFileName.
                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            }
                            catch { }
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                            //Process the requests
                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                        }
                        catch (Exception ex)
                        {
                            CommonUtilities.WriteErrorLog(ex.Message);
                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                        }
                        finally
                        {
                            if (responseXML1 != string.Empty)
                            {
                                XmlDocument outputXMLDoc1 = new XmlDocument();
                                outputXMLDoc1.LoadXml(responseXML1);
                                // Only an Error severity on CustomerAddRs is reported. A Warn or
                                // Info result from the add is treated as success and passes
                                // silently.
                                foreach (XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                {
                                    if (oNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                                    {
                                        // In an unattended inbound run a modal dialog would block
                                        // processing, so the failure only goes to the error log.
                                        // Interactive runs show the ErrorSummary dialog and wait
                                        // until it is closed.
                                        if (CommonUtilities.GetInstance().IsInboundFlag)
                                        {
                                            CommonUtilities.WriteErrorLog("New Customer could not be created into QuickBooks \n " + oNode.Attributes["statusMessage"].Value.ToString() + "\n");
                                        }
                                        else
                                        {
                                            ErrorSummary ObjErrorSummary = new ErrorSummary("New Customer could not be created into QuickBooks \n " + oNode.Attributes["statusMessage"].Value.ToString() + "\n");
                                            ObjErrorSummary.ShowDialog();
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
        /// Handles one XCart1 header line, already split on '|'. The fields are: [1] reference
        /// number, [2] first address line (for orders and invoices, also the customer name), [3]
        /// second address line, [4] city, [5] postal code, [6] state, [7] country, [8] address
        /// note, [9] payment method (sales receipt only), [10] transaction date, [12] service cost.
        /// It returns true or throws; it never returns false.
        /// </summary>
        private bool AddXCart1(string[] stream)
        {
            // This requires more than seven fields, i.e. at least indexes 0 to 7. Shorter lines
            // throw the format exception at the end of the method.
            if (stream.Length > 7)
            {

                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    // Clearing the line list means an XCart1 line discards any item lines
                    // collected before it. XCart2 lines therefore need to come after their header
                    // in the attachment.
                    m_salesReceiptAdd.SalesReceiptLineAdd.Clear();
                    if (stream[1].Trim() != string.Empty)
                    {
                        // Like every text field in this method, the value is trimmed and stripped
                        // of apostrophes before it is stored. Empty fields leave the existing
                        // property unchanged rather than blanking it.
                        m_salesReceiptAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }

                    // With auto-numbering on, RefNumber is cleared after being set, so QuickBooks
                    // assigns the number and any reference in field 1 is dropped.
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesReceiptAdd.RefNumber = null;
                    }
                    if (stream[2].Trim() != string.Empty)
                    {
                        // ShipAddress[0] exists only because Parse creates a collection with one
                        // ShipAddress before reading any line. Calling this method without that
                        // setup would find no element at index 0.
                        m_salesReceiptAdd.ShipAddress[0].Addr1 = stream[2].Trim().Replace("'", string.Empty);
                    }
                    if (stream[3].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr2 = stream[3].Trim().Replace("'", string.Empty);
                    }
                    if (stream[4].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].City = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].PostalCode = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].State = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Country = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Note = stream[8].Trim().Replace("'", string.Empty);
                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        // The payment method name is cut to its first 31 characters. For example,
                        // a 40-character name keeps characters 0 to 30. The cut happens before
                        // apostrophes are removed, so the stored name can end up shorter than 31.
                        if (stream[9].Trim().Length > 31)
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[9].Trim().Remove(31).Replace("'", string.Empty);
                        }
                        else
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[9].Trim().Replace("'", string.Empty);
                        }
                    }
                    else
                    {
                        // An empty payment method field sets the reference to null. The serializer
                        // then leaves the PaymentMethodRef element out instead of sending an empty
                        // one.
                        m_salesReceiptAdd.PaymentMethodRef = null;
                    }
                    if (stream[10].Trim() != string.Empty)
                    {
                        string date = stream[10].Trim();
                        // Convert.ToDateTime parses the field using the current culture and the
                        // result is written in the yyyy-MM-dd form that qbXML dates use. A field
                        // the culture cannot parse throws out of Parse.
                        m_salesReceiptAdd.TxnDate = date == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(date).ToString("yyyy-MM-dd");

                    }

                    // The raw service cost (not trimmed, apostrophes removed) is kept in
                    // serviceCost. AddXCart2Shipping turns it into a shipping line once every line
                    // has been read.
                    if (stream[12].Trim() != string.Empty)
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    // Same header handling as for a sales receipt, except that there is no payment
                    // method and field 2 also names the customer.
                    m_salesOrderAdd.SalesOrderLineAdd.Clear();
                    if (stream[1].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }

                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesOrderAdd.RefNumber = null;
                    }
                    if (stream[2].Trim() != string.Empty)
                    {
                        // Field 2 becomes the customer reference, and AddCustomer creates that
                        // customer in QuickBooks first if the query does not find it. The same
                        // text also becomes Addr1 just below.
                        m_salesOrderAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty);
                        AddCustomer(stream[2].Trim().Replace("'", string.Empty));
                    }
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
                        m_salesOrderAdd.ShipAddress[0].City = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].PostalCode = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].State = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Country = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Note = stream[8].Trim().Replace("'", string.Empty);
                    }



                    // Field 9 is not read for sales orders; the date handling is the same as for a
                    // sales receipt.
                    if (stream[10].Trim() != string.Empty)
                    {
                        string date = stream[10].Trim();
                        m_salesOrderAdd.TxnDate = date == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(date).ToString("yyyy-MM-dd");

                    }
                    // The service cost is stored for sales orders too, so orders also get the
                    // trailing shipping line when the cost is positive and a shipping item is set.
                    if (stream[12].Trim() != string.Empty)
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    // Invoice header handling mirrors the sales order branch: clear the lines, set
                    // the reference (unless auto-numbered), ensure the customer exists, then fill
                    // ShipAddress[0], date and service cost.
                    m_invoiceAdd.InvoiceLineAdd.Clear();
                    if (stream[1].Trim() != string.Empty)
                    {
                        m_invoiceAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty);
                    }

                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_invoiceAdd.RefNumber = null;
                    }
                    if (stream[2].Trim() != string.Empty)
                    {
                        // As for a sales order, field 2 is both the customer reference and Addr1,
                        // and AddCustomer runs before the invoice is sent so that the reference
                        // can resolve.
                        m_invoiceAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty);
                        AddCustomer(stream[2].Trim().Replace("'", string.Empty));
                    }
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
                        m_invoiceAdd.ShipAddress[0].City = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].PostalCode = stream[5].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].State = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Country = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Note = stream[8].Trim().Replace("'", string.Empty);
                    }



                    if (stream[10].Trim() != string.Empty)
                    {
                        string date = stream[10].Trim();
                        m_invoiceAdd.TxnDate = date == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(date).ToString("yyyy-MM-dd");

                    }
                    if (stream[12].Trim() != string.Empty)
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty);

                }

                return true;
            }
            else
            {
                // Parse does not catch this exception, so a short XCart1 line stops the whole
                // attachment before anything is exported or any message status is changed.
                throw new Exception("Attachment is not in correct format.");
            }
        }

        /// <summary>
        /// Makes sure every level of the colon-separated item path in field 5 exists in QuickBooks.
        /// For each level it sends an ItemQueryRq on the full path so far, and if that query
        /// returns Error or Warn it sends an add request. The kind of add request depends on the
        /// default item type in DefaultAccountSettings. Field 4 supplies the price, and the
        /// defaults supply tax code and accounts. All errors are logged inside the method, so it
        /// never throws to its caller.
        /// </summary>
        private void CreateItem(string[] stream)
        {
            try
            {
                #region Default Settings
                // The defaults are read again on every call, so a change to the stored settings
                // takes effect from the next line item onwards.
                DefaultAccountSettings defaultSettings = new DefaultAccountSettings();
                defaultSettings = defaultSettings.GetDefaultAccountSettings();
                #endregion


                string mappedItems = stream[5].Trim();
                // The 15-slot array is used only when the name has no colon. Then only slot 0 is
                // filled and the null slots are skipped by the loop. With a colon, Split replaces
                // it with an array sized to the number of segments.
                string[] mappedItem = new string[15];

                if (mappedItems.Contains(":"))
                {
                    mappedItem = mappedItems.Split(':');
                }
                else
                {
                    mappedItem[0] = stream[5].Trim();
                }


                // Levels are handled in order from parent to child, so each parent exists before
                // its child is added with a ParentRef to it.
                for (int i = 0; i < mappedItem.Length; i++)
                {
                    if (mappedItem[i] != null && mappedItem[i] != string.Empty)
                    {

                        XmlDocument reqXmlDoc = new XmlDocument();
                        reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", null, null));
                        reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement qbXML = reqXmlDoc.CreateElement("QBXML");
                        reqXmlDoc.AppendChild(qbXML);

                        XmlElement qbXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
                        qbXML.AppendChild(qbXMLMsgsRq);
                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                        XmlElement itemQueryRq = reqXmlDoc.CreateElement("ItemQueryRq");
                        qbXMLMsgsRq.AppendChild(itemQueryRq);
                        itemQueryRq.SetAttribute("requestID", "1");

                        XmlElement fullName = reqXmlDoc.CreateElement("FullName");
                        // Joins segments 0..i back together. For "A:B:C" the three passes query
                        // "A", then "A:B", then "A:B:C".
                        fullName.InnerText = string.Join(":", mappedItem, 0, i + 1);
                        // The query uses this segment's full path, so a child with the same leaf
                        // name under a different parent does not count as existing.
                        itemQueryRq.AppendChild(fullName);

                        string inputrequiredXML = reqXmlDoc.OuterXml;
                        string responseXML = string.Empty;
                        try
                        {
                            try
                            {
                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            }
                            catch { }
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                            // Each level's query opens a fresh session, so one three-level item
                            // can cost up to six separate sessions (a query and an add per level).
                            responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML);
                        }

                        catch (Exception ex)
                        {
                            CommonUtilities.WriteErrorLog(ex.Message);
                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                        }
                        finally
                        {


                            if (responseXML != string.Empty)
                            {
                                XmlDocument outputXMLDoc = new XmlDocument();
                                outputXMLDoc.LoadXml(responseXML);
                                string statusSeverity = string.Empty;

                                foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                {
                                    // The severity of the last ItemQueryRs node is kept. A missing
                                    // item reports Error or Warn, which is what triggers the add
                                    // below.
                                    statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();

                                }
                                outputXMLDoc.RemoveAll();

                                if (statusSeverity == "Error" || statusSeverity == "Warn")
                                {
                                    // Only NonInventoryPart, Service and InventoryPart create
                                    // anything. Any other default type leaves a missing item
                                    // uncreated without a log entry.
                                    if (defaultSettings.Type == "NonInventoryPart")
                                    {
                                        XmlDocument reqXmlDoc1 = new XmlDocument();
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                        reqXmlDoc1.AppendChild(qbXML1);

                                        XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                        XmlElement itemNonInventoryAddRq = reqXmlDoc1.CreateElement("ItemNonInventoryAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemNonInventoryAddRq);
                                        itemNonInventoryAddRq.SetAttribute("requestID", "1");

                                        XmlElement ItemNonInventoryAdd = reqXmlDoc1.CreateElement("ItemNonInventoryAdd");
                                        itemNonInventoryAddRq.AppendChild(ItemNonInventoryAdd);

                                        XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                        // The add request uses only the current segment as Name;
                                        // the hierarchy is given separately through ParentRef.
                                        NameEle.InnerText = mappedItem[i];
                                        ItemNonInventoryAdd.AppendChild(NameEle);



                                        // A ParentRef is added only at depths 1 and 2. For
                                        // "A:B:C", B gets parent "A" and C gets parent "A:B". A
                                        // fourth or deeper segment is sent with no ParentRef.
                                        if (i > 0 && i <= 2 && mappedItem[i] != null && mappedItem[i] != string.Empty)
                                        {
                                            XmlElement parentRef = reqXmlDoc1.CreateElement("ParentRef");
                                            ItemNonInventoryAdd.AppendChild(parentRef);

                                            if (i == 2)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 2] + ":" + mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                        }

                                        // The default tax code is sent only when it is non-empty
                                        // and at most three characters long. A longer value is
                                        // left out of the request.
                                        if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            ItemNonInventoryAdd.AppendChild(salesTaxCode);
                                            XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                            taxName.InnerText = defaultSettings.TaxCode;
                                            salesTaxCode.AppendChild(taxName);
                                        }

                                        //SalesPrice
                                        XmlElement salesDesc = reqXmlDoc1.CreateElement("SalesOrPurchase");
                                        bool salesDescAdded = false;
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement salesPrice = reqXmlDoc1.CreateElement("Price");
                                            // The price text from field 4 is sent exactly as given
                                            // in the attachment, without the gross-to-net
                                            // conversion that AddXCart2 applies to the line rate.
                                            salesPrice.InnerText = stream[4].Trim();
                                            salesDesc.AppendChild(salesPrice);
                                            salesDescAdded = true;
                                        }

                                        if (defaultSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("AccountRef");
                                            salesDesc.AppendChild(incomeAccountRef);
                                            XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                            fullName1.InnerText = defaultSettings.IncomeAccount;
                                            incomeAccountRef.AppendChild(fullName1);
                                            salesDescAdded = true;
                                        }

                                        if (salesDescAdded)
                                        {
                                            ItemNonInventoryAdd.AppendChild(salesDesc);
                                        }

                                        // The add response is stored but not inspected. Whether or
                                        // not the add succeeds, the loop moves on to the next
                                        // level, which queries and adds in the same way.
                                        string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch { }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed add is only logged. The loop still tries
                                            // the deeper levels, whose add requests then name a
                                            // parent that may not exist.
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }

                                    }
                                    else if (defaultSettings.Type == "Service")
                                    {
                                        XmlDocument reqXmlDoc1 = new XmlDocument();
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                        reqXmlDoc1.AppendChild(qbXML1);

                                        XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                        // The Service branch builds the same structure as the
                                        // non-inventory one (Name, optional ParentRef, tax code
                                        // and SalesOrPurchase), only under ItemServiceAddRq.
                                        XmlElement itemServiceAddRq = reqXmlDoc1.CreateElement("ItemServiceAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemServiceAddRq);
                                        itemServiceAddRq.SetAttribute("requestID", "1");

                                        XmlElement ItemServiceAdd = reqXmlDoc1.CreateElement("ItemServiceAdd");
                                        itemServiceAddRq.AppendChild(ItemServiceAdd);

                                        XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                        NameEle.InnerText = mappedItem[i];
                                        ItemServiceAdd.AppendChild(NameEle);



                                        if (i > 0 && i <= 2 && mappedItem[i] != null && mappedItem[i] != string.Empty)
                                        {
                                            XmlElement parentRef = reqXmlDoc1.CreateElement("ParentRef");
                                            ItemServiceAdd.AppendChild(parentRef);

                                            if (i == 2)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 2] + ":" + mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                        }

                                        if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            ItemServiceAdd.AppendChild(salesTaxCode);
                                            XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                            taxName.InnerText = defaultSettings.TaxCode;
                                            salesTaxCode.AppendChild(taxName);
                                        }

                                        //SalesPrice
                                        XmlElement salesDesc = reqXmlDoc1.CreateElement("SalesOrPurchase");
                                        bool salesDescAdded = false;
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement salesPrice = reqXmlDoc1.CreateElement("Price");
                                            salesPrice.InnerText = stream[4].Trim();
                                            salesDesc.AppendChild(salesPrice);
                                            salesDescAdded = true;
                                        }

                                        if (defaultSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("AccountRef");
                                            salesDesc.AppendChild(incomeAccountRef);
                                            XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                            fullName1.InnerText = defaultSettings.IncomeAccount;
                                            incomeAccountRef.AppendChild(fullName1);
                                            salesDescAdded = true;
                                        }

                                        if (salesDescAdded)
                                        {
                                            ItemServiceAdd.AppendChild(salesDesc);
                                        }

                                        string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch { }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }

                                    }
                                    else if (defaultSettings.Type == "InventoryPart")
                                    {
                                        XmlDocument reqXmlDoc1 = new XmlDocument();
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                        reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                        reqXmlDoc1.AppendChild(qbXML1);

                                        XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                        qbXML1.AppendChild(qbXMLMsgsRq1);
                                        qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                        // Inventory parts differ from the other two types: price
                                        // and income account sit directly on ItemInventoryAdd as
                                        // SalesPrice and IncomeAccountRef, and COGS and asset
                                        // accounts can be added too.
                                        XmlElement itemInventoryAddRq = reqXmlDoc1.CreateElement("ItemInventoryAddRq");
                                        qbXMLMsgsRq1.AppendChild(itemInventoryAddRq);
                                        itemInventoryAddRq.SetAttribute("requestID", "1");

                                        XmlElement ItemInventoryAdd = reqXmlDoc1.CreateElement("ItemInventoryAdd");
                                        itemInventoryAddRq.AppendChild(ItemInventoryAdd);

                                        XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                        NameEle.InnerText = mappedItem[i];
                                        ItemInventoryAdd.AppendChild(NameEle);



                                        if (i > 0 && i <= 2 && mappedItem[i] != null && mappedItem[i] != string.Empty)
                                        {
                                            XmlElement parentRef = reqXmlDoc1.CreateElement("ParentRef");
                                            ItemInventoryAdd.AppendChild(parentRef);

                                            if (i == 2)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 2] + ":" + mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                                fullName1.InnerText = mappedItem[i - 1];
                                                parentRef.AppendChild(fullName1);
                                            }
                                        }

                                        if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                            ItemInventoryAdd.AppendChild(salesTaxCode);
                                            XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                            taxName.InnerText = defaultSettings.TaxCode;
                                            salesTaxCode.AppendChild(taxName);
                                        }

                                        //SalesPrice
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement salesPrice = reqXmlDoc1.CreateElement("SalesPrice");
                                            salesPrice.InnerText = stream[4].Trim();
                                            ItemInventoryAdd.AppendChild(salesPrice);
                                        }

                                        if (defaultSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("IncomeAccountRef");
                                            ItemInventoryAdd.AppendChild(incomeAccountRef);
                                            XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                            fullName1.InnerText = defaultSettings.IncomeAccount;
                                            incomeAccountRef.AppendChild(fullName1);
                                        }

                                        // The COGS and asset accounts come only from the defaults.
                                        // Each element is left out when its setting is an empty
                                        // string.
                                        if (defaultSettings.COGSAccount != string.Empty)
                                        {
                                            XmlElement COGSAccountRef = reqXmlDoc1.CreateElement("COGSAccountRef");
                                            ItemInventoryAdd.AppendChild(COGSAccountRef);
                                            XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                            fullName1.InnerText = defaultSettings.COGSAccount;
                                            COGSAccountRef.AppendChild(fullName1);
                                        }

                                        if (defaultSettings.AssetAccount != string.Empty)
                                        {
                                            XmlElement AssetAccountRef = reqXmlDoc1.CreateElement("AssetAccountRef");
                                            ItemInventoryAdd.AppendChild(AssetAccountRef);
                                            XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                            fullName1.InnerText = defaultSettings.AssetAccount;
                                            AssetAccountRef.AppendChild(fullName1);
                                        }


                                        string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                        string responseXML1 = string.Empty;
                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch { }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);

                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }

                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers errors such as unparseable response XML or a missing
                // statusSeverity attribute, logs them, and lets the caller carry on as if the item
                // existed.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }

        }
        /// <summary>
        /// Single-level version of CreateItem. It reads the item name from field 2 and the price
        /// from field 3, queries that exact name, and on Error or Warn adds it using the default
        /// item type. It does no colon splitting and sends no ParentRef. Errors are logged and not
        /// thrown.
        /// </summary>
        private void CreateNewItem(string[] stream)
        {
            try
            {
                #region Default Settings
                DefaultAccountSettings defaultSettings = new DefaultAccountSettings();
                defaultSettings = defaultSettings.GetDefaultAccountSettings();
                #endregion



                // The whole trimmed field is used as one name, so a value such as "A:B" is queried
                // as a full path and then sent as a single Name.
                string mappedItems = stream[2].Trim();

                XmlDocument reqXmlDoc = new XmlDocument();
                reqXmlDoc.AppendChild(reqXmlDoc.CreateXmlDeclaration("1.0", null, null));
                reqXmlDoc.AppendChild(reqXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement qbXML = reqXmlDoc.CreateElement("QBXML");
                reqXmlDoc.AppendChild(qbXML);

                XmlElement qbXMLMsgsRq = reqXmlDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

                XmlElement itemQueryRq = reqXmlDoc.CreateElement("ItemQueryRq");
                qbXMLMsgsRq.AppendChild(itemQueryRq);
                itemQueryRq.SetAttribute("requestID", "1");

                XmlElement fullName = reqXmlDoc.CreateElement("FullName");
                // The query text is the trimmed field with apostrophes kept, since nothing here
                // removes them.
                fullName.InnerText = mappedItems;
                itemQueryRq.AppendChild(fullName);

                string inputrequiredXML = reqXmlDoc.OuterXml;
                string responseXML = string.Empty;
                try
                {
                    try
                    {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    }
                    catch { }
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML);
                }

                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {

                    if (responseXML != string.Empty)
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(responseXML);
                        string statusSeverity = string.Empty;

                        foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                        {
                            statusSeverity = oNode.Attributes["statusSeverity"].Value.ToString();

                        }
                        outputXMLDoc.RemoveAll();

                        // Same not-found test as in CreateItem: Error or Warn means the item is
                        // missing and an add follows.
                        if (statusSeverity == "Error" || statusSeverity == "Warn")
                        {
                            if (defaultSettings.Type == "NonInventoryPart")
                            {
                                XmlDocument reqXmlDoc1 = new XmlDocument();
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                reqXmlDoc1.AppendChild(qbXML1);

                                XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                qbXML1.AppendChild(qbXMLMsgsRq1);
                                qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                XmlElement itemNonInventoryAddRq = reqXmlDoc1.CreateElement("ItemNonInventoryAddRq");
                                qbXMLMsgsRq1.AppendChild(itemNonInventoryAddRq);
                                itemNonInventoryAddRq.SetAttribute("requestID", "1");

                                XmlElement ItemNonInventoryAdd = reqXmlDoc1.CreateElement("ItemNonInventoryAdd");
                                itemNonInventoryAddRq.AppendChild(ItemNonInventoryAdd);

                                XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                NameEle.InnerText = mappedItems;
                                ItemNonInventoryAdd.AppendChild(NameEle);



                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                {
                                    XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                    ItemNonInventoryAdd.AppendChild(salesTaxCode);
                                    XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                    taxName.InnerText = defaultSettings.TaxCode;
                                    salesTaxCode.AppendChild(taxName);
                                }

                                //SalesPrice
                                XmlElement salesDesc = reqXmlDoc1.CreateElement("SalesOrPurchase");
                                bool salesDescAdded = false;
                                // Field 3 is the price here, unlike field 4 in CreateItem, because
                                // the line layout this method reads differs.
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement salesPrice = reqXmlDoc1.CreateElement("Price");
                                    salesPrice.InnerText = stream[3].Trim();
                                    salesDesc.AppendChild(salesPrice);
                                    salesDescAdded = true;
                                }

                                if (defaultSettings.IncomeAccount != string.Empty)
                                {
                                    XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("AccountRef");
                                    salesDesc.AppendChild(incomeAccountRef);
                                    XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                    fullName1.InnerText = defaultSettings.IncomeAccount;
                                    incomeAccountRef.AppendChild(fullName1);
                                    salesDescAdded = true;
                                }

                                if (salesDescAdded)
                                {
                                    ItemNonInventoryAdd.AppendChild(salesDesc);
                                }



                                string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                string responseXML1 = string.Empty;
                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                    // The add response is not checked; only transport errors reach
                                    // the log through the catch.
                                    responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                            }
                            else if (defaultSettings.Type == "Service")
                            {
                                XmlDocument reqXmlDoc1 = new XmlDocument();
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                reqXmlDoc1.AppendChild(qbXML1);

                                XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                qbXML1.AppendChild(qbXMLMsgsRq1);
                                qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                XmlElement itemServiceAddRq = reqXmlDoc1.CreateElement("ItemServiceAddRq");
                                qbXMLMsgsRq1.AppendChild(itemServiceAddRq);
                                itemServiceAddRq.SetAttribute("requestID", "1");

                                XmlElement ItemServiceAdd = reqXmlDoc1.CreateElement("ItemServiceAdd");
                                itemServiceAddRq.AppendChild(ItemServiceAdd);

                                XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                NameEle.InnerText = mappedItems;
                                ItemServiceAdd.AppendChild(NameEle);



                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                {
                                    XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                    ItemServiceAdd.AppendChild(salesTaxCode);
                                    XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                    taxName.InnerText = defaultSettings.TaxCode;
                                    salesTaxCode.AppendChild(taxName);
                                }
                                XmlElement salesDesc = reqXmlDoc1.CreateElement("SalesOrPurchase");
                                bool salesDescAdded = false;
                                //SalesPrice
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement salesPrice = reqXmlDoc1.CreateElement("Price");
                                    salesPrice.InnerText = stream[3].Trim();
                                    salesDesc.AppendChild(salesPrice);
                                    salesDescAdded = true;
                                }

                                if (defaultSettings.IncomeAccount != string.Empty)
                                {
                                    XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("AccountRef");
                                    salesDesc.AppendChild(incomeAccountRef);
                                    XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                    fullName1.InnerText = defaultSettings.IncomeAccount;
                                    incomeAccountRef.AppendChild(fullName1);
                                    salesDescAdded = true;
                                }

                                if (salesDescAdded)
                                {
                                    ItemServiceAdd.AppendChild(salesDesc);
                                }



                                string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                string responseXML1 = string.Empty;
                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                    responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                            }
                            else if (defaultSettings.Type == "InventoryPart")
                            {
                                // The inventory branch sends SalesPrice and the three account
                                // references directly on ItemInventoryAdd, each only when its
                                // value is non-empty.
                                XmlDocument reqXmlDoc1 = new XmlDocument();
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateXmlDeclaration("1.0", null, null));
                                reqXmlDoc1.AppendChild(reqXmlDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement qbXML1 = reqXmlDoc1.CreateElement("QBXML");
                                reqXmlDoc1.AppendChild(qbXML1);

                                XmlElement qbXMLMsgsRq1 = reqXmlDoc1.CreateElement("QBXMLMsgsRq");
                                qbXML1.AppendChild(qbXMLMsgsRq1);
                                qbXMLMsgsRq1.SetAttribute("onError", "stopOnError");

                                XmlElement itemInventoryAddRq = reqXmlDoc1.CreateElement("ItemInventoryAddRq");
                                qbXMLMsgsRq1.AppendChild(itemInventoryAddRq);
                                itemInventoryAddRq.SetAttribute("requestID", "1");

                                XmlElement ItemInventoryAdd = reqXmlDoc1.CreateElement("ItemInventoryAdd");
                                itemInventoryAddRq.AppendChild(ItemInventoryAdd);

                                XmlElement NameEle = reqXmlDoc1.CreateElement("Name");
                                NameEle.InnerText = mappedItems;
                                ItemInventoryAdd.AppendChild(NameEle);



                                if (defaultSettings.TaxCode != string.Empty && defaultSettings.TaxCode.Length < 4)
                                {
                                    XmlElement salesTaxCode = reqXmlDoc1.CreateElement("SalesTaxCodeRef");
                                    ItemInventoryAdd.AppendChild(salesTaxCode);
                                    XmlElement taxName = reqXmlDoc1.CreateElement("FullName");
                                    taxName.InnerText = defaultSettings.TaxCode;
                                    salesTaxCode.AppendChild(taxName);
                                }

                                //SalesPrice
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement salesPrice = reqXmlDoc1.CreateElement("SalesPrice");
                                    salesPrice.InnerText = stream[3].Trim();
                                    ItemInventoryAdd.AppendChild(salesPrice);
                                }

                                if (defaultSettings.IncomeAccount != string.Empty)
                                {
                                    XmlElement incomeAccountRef = reqXmlDoc1.CreateElement("IncomeAccountRef");
                                    ItemInventoryAdd.AppendChild(incomeAccountRef);
                                    XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                    fullName1.InnerText = defaultSettings.IncomeAccount;
                                    incomeAccountRef.AppendChild(fullName1);
                                }

                                if (defaultSettings.COGSAccount != string.Empty)
                                {
                                    XmlElement COGSAccountRef = reqXmlDoc1.CreateElement("COGSAccountRef");
                                    ItemInventoryAdd.AppendChild(COGSAccountRef);
                                    XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                    fullName1.InnerText = defaultSettings.COGSAccount;
                                    COGSAccountRef.AppendChild(fullName1);
                                }

                                if (defaultSettings.AssetAccount != string.Empty)
                                {
                                    XmlElement AssetAccountRef = reqXmlDoc1.CreateElement("AssetAccountRef");
                                    ItemInventoryAdd.AppendChild(AssetAccountRef);
                                    XmlElement fullName1 = reqXmlDoc1.CreateElement("FullName");
                                    fullName1.InnerText = defaultSettings.AssetAccount;
                                    AssetAccountRef.AppendChild(fullName1);
                                }


                                string inputrequiredXML1 = reqXmlDoc1.OuterXml;
                                string responseXML1 = string.Empty;
                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch { }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                    responseXML1 = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputrequiredXML1);
                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// Handles one XCart2 item line: [4] rate, [5] item full name, [6] description. It creates
        /// any missing item through CreateItem, builds a line for the active document type,
        /// optionally converts the rate from gross to net, and appends the line. It always returns
        /// true; bad numbers throw instead.
        /// </summary>
        private bool AddXCart2(string[] stream)
        {
            // The defaults are read once per line. They decide both whether gross-to-net applies
            // and, inside CreateItem, how missing items are created.
            DefaultAccountSettings defaultSettings = new DefaultAccountSettings();
            defaultSettings = defaultSettings.GetDefaultAccountSettings();

            string taxRate = string.Empty;
            string taxText = string.Empty;
            // Gross-to-net applies only when GrossToNet is "1" and a default tax code exists. The
            // code is resolved to a tax item name and then to a percentage. If either lookup
            // yields an empty string, taxRate stays empty and rates pass through unchanged.
            if (defaultSettings.GrossToNet == "1" && defaultSettings.TaxCode != string.Empty)
            {
                taxText = Streams.QBCommonUtilities.GetItemSaleTaxFullName(CommonUtilities.GetInstance().CompanyFile, defaultSettings.TaxCode);
                taxRate = Streams.QBCommonUtilities.GetTaxRateFromSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, taxText);
            }

            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                SalesReceiptLineAdd ObjSalesReceiptLineAdd = new SalesReceiptLineAdd();

                if (stream[5].Trim() != string.Empty)
                {
                    // The item name is cut to 31 characters before both creation and the ItemRef.
                    // A 35-character path keeps its first 31 characters, which can also cut the
                    // last segment short.
                    if (stream[5].Trim().Length > 31)
                    {
                        stream[5] = stream[5].Trim().Remove(31, stream[5].Trim().Length - 31);
                    }

                    // CreateItem runs before the ItemRef is set, so the item (and its parents)
                    // exists in QuickBooks before the document referring to it is sent. It
                    // receives the name before the colon-space cleanup below.
                    CreateItem(stream);

                    try
                    {
                        // Deletes a space right after the first colon, and the ItemRef uses
                        // the result. For example, "A: B" becomes "A:B", and "A:B" stays as it is.
                        // The catch covers a colon at the very end, where the index would run past
                        // the end of the string.
                        if (stream[5].Trim().Contains(":") && stream[5][stream[5].IndexOf(":") + 1] == ' ')
                            stream[5] = stream[5].Remove(stream[5].IndexOf(":") + 1, 1);
                    }
                    catch { }
                    // Apostrophes are removed from the reference only after creation. An item name
                    // containing an apostrophe is therefore created with it but referenced without
                    // it.
                    ObjSalesReceiptLineAdd.ItemRef.FullName = stream[5].Trim().Replace("'", string.Empty);
                }
                else
                {
                    // A blank item field sets ItemRef to null so that no empty ItemRef element is
                    // serialized; the line can still carry a description and rate.
                    ObjSalesReceiptLineAdd.ItemRef = null;
                }

                if (stream[6].Trim() != string.Empty)
                {
                    ObjSalesReceiptLineAdd.Desc = stream[6].Trim().Replace("'", string.Empty);
                }
                // A blank rate field leaves Rate unset, so the line goes out without a rate.
                if (stream[4].Trim() != string.Empty)
                {
                    if (taxRate != string.Empty)
                    {
                        decimal rate = 0;
                        // The conversion runs only for the AU, UK, CA and US country versions. Any
                        // other country version keeps the gross figure from the attachment as the
                        // rate.
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            decimal rate1 = Convert.ToDecimal(stream[4].Trim());
                            decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            // Removes tax from a tax-inclusive price: rate = gross / (1 + taxrate
                            // / 100). For example, 110 with a 10 percent rate gives 110 / 1.1 =
                            // 100. The gross value is parsed with the current culture and the tax
                            // rate with the invariant culture.
                            rate = rate1 / (1 + (taxrate / 100));
                            // Rounded to five decimals and converted with the current culture, so
                            // the decimal separator sent to QuickBooks follows the machine's
                            // regional settings.
                            ObjSalesReceiptLineAdd.Rate = Math.Round(rate, 5).ToString();
                        }
                        else
                        {
                            ObjSalesReceiptLineAdd.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        ObjSalesReceiptLineAdd.Rate = stream[4].Trim();
                    }
                }

                // Lines are appended in the order they appear in the attachment. The shipping line
                // added later by AddXCart2Shipping therefore comes last.
                m_salesReceiptAdd.SalesReceiptLineAdd.Add(ObjSalesReceiptLineAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {

                // Same steps as the sales receipt branch: truncate, create the item, fix the colon
                // spacing, then set item, description and (possibly net) rate on a sales order
                // line.
                SalesOrderLineAdd ObjSalesOrderLineAdd = new SalesOrderLineAdd();

                if (stream[5].Trim() != string.Empty)
                {
                    if (stream[5].Trim().Length > 31)
                    {
                        stream[5] = stream[5].Trim().Remove(31, stream[5].Trim().Length - 31);
                    }

                    CreateItem(stream);

                    try
                    {
                        // Removes a single space after the first colon, so "A: B" becomes "A:B".
                        // The empty catch covers a name ending in a colon, where the index check
                        // would run past the end of the string.
                        if (stream[5].Trim().Contains(":") && stream[5][stream[5].IndexOf(":") + 1] == ' ')
                            stream[5] = stream[5].Remove(stream[5].IndexOf(":") + 1, 1);
                    }
                    catch { }
                    ObjSalesOrderLineAdd.ItemRef.FullName = stream[5].Trim().Replace("'", string.Empty);
                }
                else
                {
                    ObjSalesOrderLineAdd.ItemRef = null;
                }


                if (stream[6].Trim() != string.Empty)
                {
                    ObjSalesOrderLineAdd.Desc = stream[6].Trim().Replace("'", string.Empty);
                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (taxRate != string.Empty)
                    {
                        decimal rate = 0;
                        // Same gross-to-net rule as for sales receipts, for example 110 at 10
                        // percent becomes 100. Other country versions keep the attachment's
                        // figure.
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            decimal rate1 = Convert.ToDecimal(stream[4].Trim());
                            decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            rate = rate1 / (1 + (taxrate / 100));
                            ObjSalesOrderLineAdd.Rate = Math.Round(rate, 5).ToString();
                        }
                        else
                        {
                            ObjSalesOrderLineAdd.Rate = stream[4].Trim();
                        }

                    }
                    else
                    {
                        ObjSalesOrderLineAdd.Rate = stream[4].Trim();
                    }
                }
                m_salesOrderAdd.SalesOrderLineAdd.Add(ObjSalesOrderLineAdd);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                // Invoice lines follow the same steps, using InvoiceLineAdd and the invoice's line
                // collection.
                InvoiceLineAdd ObjInvoiceLineAdd = new InvoiceLineAdd();

                if (stream[5].Trim() != string.Empty)
                {
                    if (stream[5].Trim().Length > 31)
                    {
                        stream[5] = stream[5].Trim().Remove(31, stream[5].Trim().Length - 31);
                    }

                    CreateItem(stream);

                    try
                    {
                        if (stream[5].Trim().Contains(":") && stream[5][stream[5].IndexOf(":") + 1] == ' ')
                            stream[5] = stream[5].Remove(stream[5].IndexOf(":") + 1, 1);
                    }
                    catch { }
                    ObjInvoiceLineAdd.ItemRef.FullName = stream[5].Trim().Replace("'", string.Empty);
                }
                else
                {
                    ObjInvoiceLineAdd.ItemRef = null;
                }

                if (stream[6].Trim() != string.Empty)
                {
                    ObjInvoiceLineAdd.Desc = stream[6].Trim().Replace("'", string.Empty);
                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (taxRate != string.Empty)
                    {
                        decimal rate = 0;
                        // Same gross-to-net rule and five-decimal rounding as the other two
                        // document types.
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA" || CommonUtilities.GetInstance().CountryVersion == "US")
                        {
                            decimal rate1 = Convert.ToDecimal(stream[4].Trim());
                            decimal taxrate = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            rate = rate1 / (1 + (taxrate / 100));
                            ObjInvoiceLineAdd.Rate = Math.Round(rate, 5).ToString();
                        }
                        else
                        {
                            ObjInvoiceLineAdd.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        ObjInvoiceLineAdd.Rate = stream[4].Trim();
                    }
                }
                m_invoiceAdd.InvoiceLineAdd.Add(ObjInvoiceLineAdd);
            }
            return true;
        }

        /// <summary>
        /// Raw service cost from field 12 of the last XCart1 line that had one. It persists on the
        /// instance until overwritten and is read only by AddXCart2Shipping.
        /// </summary>
        private string serviceCost;
        private string AmountAdjusted;
        private string RefNumber = string.Empty;
        /// <summary>
        /// Appends one line for ShippingItem whose Amount is the service cost. This happens only
        /// when the cost parses to a value above zero and a shipping item name is set. The cost is
        /// formatted with two decimals, so "5.5" becomes "5.50". It always returns true; a
        /// non-numeric cost throws from Convert.ToDecimal.
        /// </summary>
        private bool AddXCart2Shipping()
        {
            // The checks run left to right, so the null and blank tests guard the
            // Convert.ToDecimal call. Zero or negative costs add no line.
            if (serviceCost != null && serviceCost.Trim() != string.Empty && Convert.ToDecimal(serviceCost) > 0 && this.ShippingItem != null && this.ShippingItem.Trim() != string.Empty)
            {
                // These are separate ifs rather than else-ifs. Since EDIClickedItem can equal only
                // one of the strings, at most one line is added.
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    SalesReceiptLineAdd receiptShip = new SalesReceiptLineAdd();
                    receiptShip.ItemRef.FullName = this.ShippingItem;
                    decimal amt = Convert.ToDecimal(serviceCost);
                    // The line gets a fixed Amount and no rate or quantity, so QuickBooks takes
                    // the shipping charge as the line total.
                    receiptShip.Amount = string.Format("{0:0.00}", amt);
                    m_salesReceiptAdd.SalesReceiptLineAdd.Add(receiptShip);
                }
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    SalesOrderLineAdd orderShip = new SalesOrderLineAdd();
                    orderShip.ItemRef.FullName = this.ShippingItem;
                    decimal amt = Convert.ToDecimal(serviceCost);
                    orderShip.Amount = string.Format("{0:0.00}", amt);
                    m_salesOrderAdd.SalesOrderLineAdd.Add(orderShip);
                }
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    InvoiceLineAdd invoiceShip = new InvoiceLineAdd();
                    invoiceShip.ItemRef.FullName = this.ShippingItem;
                    decimal amt = Convert.ToDecimal(serviceCost);
                    invoiceShip.Amount = string.Format("{0:0.00}", amt);
                    m_invoiceAdd.InvoiceLineAdd.Add(invoiceShip);
                }

            }
            return true;
        }

        /// <summary>
        /// Entry point for one attachment. It prepares the ship address and skips the first line of
        /// the content. It then sends each XCart1 and XCart2 line to its handler, adds the shipping
        /// line, exports the document once, and records the outcome. Exceptions from the line
        /// handlers are not caught here, so they leave the message status unchanged.
        /// </summary>
        public void Parse(string attachmentContent, string appName)
        {
            XCartQuickBooks xcartqb = new XCartQuickBooks(m_messageId);

            // Must be set before any line is handled, because AddXCart1 (through AddCustomer) and
            // AddXCart2 (through CreateItem) open sessions on CompanyFileName.
            this.CompanyFileName = appName;
            // A single ShipAddress is shared by the document. AddXCart1 writes into index 0, so
            // replacing this collection later would discard the parsed address.
            ShipAddress shipAddr = new ShipAddress();

            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd.ShipAddress = new Collection<ShipAddress>();
                m_salesReceiptAdd.ShipAddress.Add(shipAddr);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd.ShipAddress = new Collection<ShipAddress>();
                m_salesOrderAdd.ShipAddress.Add(shipAddr);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd.ShipAddress = new Collection<ShipAddress>();
                m_invoiceAdd.ShipAddress.Add(shipAddr);
            }

            // Passed to DisplaySummary with no columns or rows, since this path builds no
            // per-reference list.
            DataTable refList = new DataTable();
            //To Get The Values of Each line into an Array
            #region Parsing
            int start = attachmentContent.IndexOf("\n") + "\n".Length;
            int end = attachmentContent.IndexOf("\n", start);
            // A missing newline means the current line runs to the end of the content, so the last
            // line is handled even without a trailing newline.
            end = (end == -1) ? attachmentContent.Length : end;
            string errorMsg = string.Empty;
            int errorCount = 0;
            int successCount = 0;
            // Each pass handles the slice from start to end. The loop stops through the break
            // below once start passes the end of the content. For example, "H\nA\nB" handles "A"
            // (start 2, end 3), then "B" (start 4, end 5), then breaks at start 6.
            while (end <= attachmentContent.Length)
            {
                // A line containing '\r' before the newline keeps that character at the end of its
                // last field; only fields that are trimmed later lose it.
                string[] arrSpecificStream =
                    attachmentContent.Substring(start, end - start).Split("|".ToCharArray());

                // Only the first field decides the handler. Lines whose first field is neither
                // XCart1 nor XCart2, including blank lines, are skipped silently.
                if (arrSpecificStream[0].Trim().Equals("XCart1"))
                {
                    if (!AddXCart1(arrSpecificStream))
                        throw new Exception("Error in parsing XCart stream in the attachment.");
                }
                else if (arrSpecificStream[0].Trim().Equals("XCart2"))
                {
                    if (!AddXCart2(arrSpecificStream))
                        throw new Exception("Error in parsing the XCart Item stream in the attachment.");
                }

                start = end + "\n".Length;

                // if start index > length-1 then reached the end of the file
                if (start >= attachmentContent.Length)
                    break;

                end = attachmentContent.IndexOf("\n", start);
                end = (end == -1) ? attachmentContent.Length : end;
            }
            // Runs after every line is read, so the shipping line uses the final serviceCost and
            // ends up as the document's last line.
            AddXCart2Shipping();
            // One attachment produces exactly one document and one export, so the local counts end
            // up as either one error or one success.
            if (this.ExportToQuickBooks(ref errorMsg, appName) == false)
            {
                errorCount = errorCount + 1;
            }
            else
            {
                successCount = successCount + 1;
               
            }
            System.Text.StringBuilder statusMsg = new System.Text.StringBuilder();
            statusMsg.Append(errorMsg);

            // Inbound runs write the status text to the log and update the shared failure or
            // processed totals instead of showing a summary window.
            if (CommonUtilities.GetInstance().IsInboundFlag)
            {
                CommonUtilities.WriteErrorLog(statusMsg.ToString());

                if (errorCount > 0)
                {
                    CommonUtilities.GetInstance().FailureCount = CommonUtilities.GetInstance().FailureCount + 1;
                }
                else if (successCount > 0)
                {
                    CommonUtilities.GetInstance().ProcessedCount = CommonUtilities.GetInstance().ProcessedCount + 1;
                }
            }
            else
            {
                CommonUtilities.GetInstance().DisplaySummary(errorCount, successCount, statusMsg, refList, 0);
            }
            // The message and its attachment get the same status. On failure the accumulated error
            // text is logged again, in both inbound and interactive runs.
            if (errorCount > 0)
            {
                MessageController objMessageController = new MessageController();
                objMessageController.ChangeMessageStatus(m_messageId, (int)MessageStatus.Failure);
                objMessageController.ChangeAttachmentStatus(m_messageId, (int)MessageStatus.Failure);
                CommonUtilities.WriteErrorLog(errorMsg);
            }
            else
            {
                MessageController objMessageController = new MessageController();
                objMessageController.ChangeMessageStatus(m_messageId, (int)MessageStatus.Success);
                objMessageController.ChangeAttachmentStatus(m_messageId, (int)MessageStatus.Success);
            }
            #endregion
        }

        /// <summary>
        /// Builds and sends the qbXML AddRq for the active document and returns true only when
        /// QuickBooks answered without an Error severity. Error details are appended to
        /// statusMessage, which the caller then shows or logs. If QuickBooks gave no answer at all,
        /// a validation message from CommonUtilities is appended and false is returned.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, string AppName)
        {

            // The entity name drives every element name built below. For example "Invoice" gives
            // InvoiceAddRq, then InvoiceAdd, and later InvoiceAddRs is read from the response.
            string quickBookEntityName = string.Empty;
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                quickBookEntityName = "SalesReceipt";
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                quickBookEntityName = "SalesOrder";
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                quickBookEntityName = "Invoice";
            }
            #region Create an xml document and add the serialized inner xml.

            string currentDirectory = System.Windows.Forms.Application.StartupPath;
            // The ticks value gives a temporary file name in the application folder that is unique
            // per call. The file holds the serialized object only until its inner XML has been
            // read.
            string strFilePathName = currentDirectory + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + @".xml";

            try
            {
                // A serialization failure returns false without adding anything to statusMessage,
                // so the caller reports a failure with no text.
                ObjectXMLSerializer<XCartQuickBooks>.Save(this, strFilePathName);
            }
            catch
            {
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strFilePathName);

            // Only the children of the root element are kept, which is the serialized element for
            // the one non-null document. The root name itself is dropped.
            string innerXml = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            File.Delete(strFilePathName);

            // The declaration names ISO-8859-1 in place of the default the serializer wrote, and
            // the qbXML version comes from the same shared setting as the helper requests.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError stops QuickBooks at the first failing request. Only one AddRq is in this
            // set, so an error there is the whole result.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement salesReceiptAddRq = doc.CreateElement(quickBookEntityName + "AddRq");
            qbXMLMsgsRq.AppendChild(salesReceiptAddRq);

            // Removes the empty, opening and closing forms of the LineAddREM and ShipAddressREM
            // tags as plain text. Whatever they wrapped then sits directly under the Add element.
            // Other element names are left untouched.
            innerXml = innerXml.Replace("<"+quickBookEntityName + "LineAddREM />", string.Empty);
            innerXml = innerXml.Replace("<" + quickBookEntityName + "LineAddREM>", string.Empty);
            innerXml = innerXml.Replace("</" + quickBookEntityName + "LineAddREM>", string.Empty);
            // Only the exact empty form "<ShipMethodRef />" is removed; a ShipMethodRef with
            // content is kept.
            innerXml = innerXml.Replace("<ShipMethodRef />", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM />", string.Empty);
            innerXml = innerXml.Replace("<ShipAddressREM>", string.Empty);
            innerXml = innerXml.Replace("</ShipAddressREM>", string.Empty);


            // Assigning InnerXml parses the edited text. Markup broken by the text replacements
            // above would throw here, and this method does not catch it.
            salesReceiptAddRq.InnerXml = innerXml;
            string refnumExists = string.Empty;
            // Reads the RefNumber of the Add element if one was serialized. With auto-numbering
            // on, RefNumber is null and no RefNumber element is present, so the string stays
            // empty.
            foreach (XmlNode oNode in doc.SelectNodes("/QBXML/QBXMLMsgsRq/" + quickBookEntityName + "AddRq/" + quickBookEntityName + "Add"))
            {
                if (oNode.SelectSingleNode("RefNumber") != null)
                    refnumExists = oNode.SelectSingleNode("RefNumber").InnerText.ToString();
            }
            string reqXml = doc.OuterXml;
            string responseXml = string.Empty;
            try
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch { }
                // This session is opened on AppName, not on CompanyFileName. Parse sets both from
                // the same value, so they agree when the method is reached through Parse.
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {

                // As in the helpers, the finally block runs after a logged exception too, and the
                // empty-response check keeps it from parsing anything in that case.
                if (responseXml != string.Empty)
                {
                    XmlDocument outputXMLDoc1 = new XmlDocument();
                    outputXMLDoc1.LoadXml(responseXml);
                    foreach (XmlNode oNode in outputXMLDoc1.SelectNodes("/QBXML/QBXMLMsgsRs/" + quickBookEntityName + "AddRs"))
                    {
                        // Only an Error severity adds text here. A Warn response is neither
                        // described in statusMessage nor treated as a failure by the return logic
                        // below.
                        if (oNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                // The requestID attribute may be absent, since the AddRq built
                                // above sets none. The empty catch then leaves the location text
                                // blank.
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            // Splits the message on periods so each sentence goes on its own line.
                            // For example, "Bad ref. Try again." becomes "Bad ref.\n Try again.\n"
                            // with an empty final piece that adds nothing.
                            foreach (string s in oNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (s != "")
                                    statusMessage = statusMessage + s + ".\n";
                                if (s == "")
                                    statusMessage = statusMessage + s;
                            }
                            statusMessage = statusMessage + "The Error location is " + requestID;
                        }
                    }
                }

            }
            #endregion
            // An empty response means the request never reached QuickBooks or threw. In that case
            // the entity-specific validation message from CommonUtilities, built from this object,
            // is appended to explain the failure.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                if (quickBookEntityName.Equals("SalesReceipt"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofXCartSalesReceipt(this);
                }
                else if (quickBookEntityName.Equals("SalesOrder"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofXCartSalesOrder(this);
                }
                else if (quickBookEntityName.Equals("Invoice"))
                {
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofXCartInvoice(this);
                }

                statusMessage = statusMessage + "\n ";

                return false;
            }
            else
            {
                // The result comes from a plain text search of the whole response, so any Error
                // severity anywhere in it makes the export count as failed.
                if (responseXml.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                else
                    return true;
            }

        }


    }
}
