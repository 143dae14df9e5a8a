/*
 * Turns a pipe-delimited, line-based attachment into one sales receipt, sales order or invoice add
 * request, choosing the kind from the EDIClickedItem text in the shared CommonUtilities instance,
 * which every method here checks again. Parse skips the first line and sends OSCommerce1 records
 * to AddOSCommerce1 for header fields and OSCommerce2 records to AddOSCommerce2 for lines;
 * AddOSCommerce2 calls CreateItem to add missing item levels to the company file. After the loop a
 * shipping line may be appended, and ExportToQuickBooks serializes this object, wraps it in a
 * qbXML request and sends it. Each request ends the shared session and begins a new one.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using DataProcessingBlocks;
using EDI.Message;
using EDI.Constant;
using QuickBookEntities;

namespace FinancialEntities
{
    /// <summary>
    /// Purpose             : OSCQuickBooks Streams                
    /// </summary>
    [XmlRoot("SalesReceiptAddRq", Namespace = "", IsNullable = false)]
    public class OSCQuickBooks
    {
        #region Member Variables
        /// <summary>
        /// Member variable for default message id
        /// </summary>
        private int m_messageId;
        /// <summary>
        /// Member variable for sales receipt add.
        /// </summary>
        private Streams.OSCSalesReceipt m_salesReceiptAdd;
        /// <summary>
        /// Member variable for sales order add.
        /// </summary>
        private Streams.OSCSalesOrder m_salesOrderAdd;
        /// <summary>
        /// Member variable for invoice add.
        /// </summary>
        private Streams.OSCInvoice m_invoiceAdd;
        /// <summary>
        /// Member variable for Company file name.
        /// </summary>
        private string m_companyFileName;
        /// <summary>
        /// Member variable for Item mapping.
        /// </summary>
        private string itemMapping;
        /// <summary>
        /// Member variable for shipping item.
        /// </summary>
        private string shippingItem;
        /// <summary>
        /// Member variable for discount item.
        /// </summary>
        private string discountItem;
        /// <summary>
        /// Member variable for message response.
        /// </summary>
        private string m_response;
        /// <summary>
        /// Member variable for store reference number.
        /// </summary>
        private string RefNumber = string.Empty;
        /// <summary>
        /// Number of Failed transactions
        /// </summary>
        private int m_failureCount;
        /// <summary>
        /// Number of Successful transactions
        /// </summary>
        private int m_successCount;
        /// <summary>
        /// Variable for the shipping amount
        /// </summary>
        private string serviceCost, AmountAdjusted;

        /// <summary>
        /// Member variable for checking request cancellation
        /// </summary>
        private bool m_requestCancel;

        /// <summary>
        /// Member variable for checking RefNumber Exists
        /// </summary>
        private bool m_refExists;
        #endregion

        #region Constructor

        /// <summary>
        /// Purpose			:   Parameterised Constructor
        /// Arguments       :   MessageId
        /// </summary>
        public OSCQuickBooks(int messageID)
        {
            // The id is kept so Parse can mark this message's status as Failed or Acknowledged
            // after the export.
            this.m_messageId = messageID;
            m_requestCancel = false;
            m_response = string.Empty;
            m_failureCount = 0;
            m_successCount = 0;
            // Only the transaction object that matches the clicked menu item is created, and the
            // other two stay null; if the text matches none of the three, all three stay null.
            // Every later method branches on the same EDIClickedItem text, so that setting must
            // not change between construction and export, or the branch taken would reach a field
            // that was never created.
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                m_salesReceiptAdd = new Streams.OSCSalesReceipt();
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                m_salesOrderAdd = new Streams.OSCSalesOrder();
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                m_invoiceAdd = new Streams.OSCInvoice();
        }

        /// <summary>
        /// The XmlRoot and XmlIgnore attributes show this type is shaped for XmlSerializer, which
        /// needs a public parameterless constructor. An instance built this way has every
        /// transaction field null, so Parse would fail on it when it sets up the ship address.
        /// </summary>
        public OSCQuickBooks()
        {

        }
        #endregion

        #region Public Method

        /// <summary>
        /// Purpose			:   Sales Receipt Add.
        /// </summary>
        public Streams.OSCSalesReceipt SalesReceiptAdd
        {
            // Serialized as a child element named after the property. While it is null, which it
            // is unless Sales Receipt was clicked at construction, XmlSerializer writes no element
            // for it, so only the chosen transaction reaches the request XML.
            get { return m_salesReceiptAdd; }
            set { m_salesReceiptAdd = value; }
        }



        /// <summary>
        /// Purpose			:   Sales Order Add.
        /// </summary>
        public Streams.OSCSalesOrder SalesOrderAdd
        {
            // Same as SalesReceiptAdd: written only when non-null, and ExportToQuickBooks looks it
            // up as SalesOrderAdd under SalesOrderAddRq.
            get { return m_salesOrderAdd; }
            set { m_salesOrderAdd = value; }
        }

        /// <summary>
        /// Purpose			:   Invoice Add.
        /// </summary>
        public Streams.OSCInvoice InvoiceAdd
        {
            // Same as SalesReceiptAdd: written only when non-null, and ExportToQuickBooks looks it
            // up as InvoiceAdd under InvoiceAddRq.
            get { return m_invoiceAdd; }
            set { m_invoiceAdd = value; }
        }

        /// <summary>
        /// Purpose			:   Shipping Item Mapping.
        /// </summary>
        [XmlIgnore()]
        public string ShippingItem
        {
            // Item name used by AddOSCommerce2Shipping for the shipping line. It is excluded from
            // serialization, so it never appears in the request XML, and it must be set before
            // Parse runs for a shipping line to be added.
            get { return this.shippingItem; }
            set { shippingItem = value; }
        }

        /// <summary>
        /// Purpose			:   Company File Name.
        /// </summary>
        [XmlIgnore()]
        public string CompanyFileName
        {
            // Parse overwrites this with its appName argument; CreateItem and CreateNewItem open
            // their sessions on it, while ExportToQuickBooks uses its own AppName parameter, which
            // Parse passes with the same value.
            get { return this.m_companyFileName; }
            set { this.m_companyFileName = value; }
        }
        /// <summary>
        /// Purpose			:   Discount Item Mapping.
        /// </summary>
        [XmlIgnore()]
        public string DiscountItem
        {
            get { return this.discountItem; }
            set { discountItem = value; }
        }
        /// <summary>
        /// Purpose			:   Item Mapping.
        /// </summary>
        [XmlIgnore()]
        public string ItemMapping
        {
            get { return this.itemMapping; }
            set { itemMapping = value; }
        }


        /// <summary>
        /// Purpose          :  To Parse the OSCommerce1 Specific Class.
        /// Arguments       :   string array input must be a Attachment streams like a B2B stream with delimiters. 
        /// </summary>
        private bool AddOSCommerce1(String[] stream)
        {
            // Field 0 is the record tag. Fields 1 to 9 are the reference number, three address
            // lines, city, postal code, state, country and note; then 10 is payment method, 11
            // date, 12 shipping cost, 13 ship method and 16 memo. Records with 7 or fewer fields
            // reach the exception below, which is not caught here or in Parse.
            if (stream.Length > 7)
            {


                if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    // Each header record empties the line list, so item records must follow their
                    // header in the attachment; any lines read before a header are dropped.
                    // Apostrophes are stripped from each copied value here and in the branches
                    // below.
                    this.m_salesReceiptAdd.SalesReceiptLineAdd.Clear();

                    if (stream[1].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty); ;

                    }

                    // With auto-numbering on, the reference number read above is discarded; a null
                    // string property is omitted by XmlSerializer, so no RefNumber element is
                    // sent.
                    if (CommonUtilities.GetInstance().IsAutoNumbering == true)
                    {
                        m_salesReceiptAdd.RefNumber = null;
                    }


                    // ShipAddress[0] is the single address Parse puts into a fresh collection
                    // before the record loop, so every header record writes into that same entry.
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
                    // The record holds city, postal code, state in that order, so the state comes
                    // from field 7 and the postal code from field 6.
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].State = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty); ;

                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty); ;

                    }
                    // Payment method names longer than 31 characters keep their first 31, cut
                    // before apostrophes are removed, so the stored name can be shorter still. For
                    // example, a 40-character name becomes its first 31 characters.
                    if (stream[10].Trim() != string.Empty)
                    {
                        if (stream[10].Trim().Length > 31)
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[10].Trim().Remove(31).Replace("'", string.Empty); ;

                        }
                        else
                        {
                            m_salesReceiptAdd.PaymentMethodRef.FullName = stream[10].Trim().Replace("'", string.Empty); ;

                        }
                    }
                    else
                    {
                        // A null reference object is left out of the serialized XML, so an empty
                        // payment field sends no PaymentMethodRef.
                        m_salesReceiptAdd.PaymentMethodRef = null;
                    }


                    if (stream[11].Trim() != string.Empty)
                    {
                        var d = stream[11].Trim();

                        // The date text is parsed with Convert.ToDateTime under the current
                        // culture and rewritten as yyyy-MM-dd; text that does not parse throws a
                        // FormatException that leaves Parse before any export.
                        m_salesReceiptAdd.TxnDate = d == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(d).ToString("yyyy-MM-dd");

                    }



                    if (stream[12].Trim() != string.Empty)
                    {
                        // The shipping cost is kept as text in a field that lives until
                        // AddOSCommerce2Shipping runs after the loop, and it is not trimmed here;
                        // when several headers carry a cost, the last one wins. Parse does not
                        // clear this field.
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty); ;


                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        // The ship method name is copied untrimmed; an empty field sets
                        // ShipMethodRef to null so the element is omitted.
                        m_salesReceiptAdd.ShipMethodRef.FullName = stream[13].ToString().Replace("'", string.Empty);

                    }
                    else
                    {

                        m_salesReceiptAdd.ShipMethodRef = null;
                    }
                    if (stream[16].Trim() != string.Empty)
                    {
                        // Fields 14 and 15 are not read by any branch; the memo comes from field
                        // 16 untrimmed.
                        m_salesReceiptAdd.Memo = stream[16].ToString().Replace("'", string.Empty);

                    }
                }
                else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    // The sales order branch reads the same fields as the receipt branch, except
                    // that field 2 also fills the customer name and field 10, the payment method,
                    // is not read.
                    this.m_salesOrderAdd.SalesOrderLineAdd.Clear();

                    if (stream[1].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty); ;

                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering == true)
                    {
                        m_salesOrderAdd.RefNumber = null;
                    }

                    if (stream[2].Trim() != string.Empty)
                    {
                        // Field 2 serves twice: as the customer full name here and as the first
                        // ship address line just below.
                        m_salesOrderAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty); ;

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
                        m_salesOrderAdd.ShipAddress[0].Addr3 = stream[4].Trim().Replace("'", string.Empty);
                    }
                    if (stream[5].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].City = stream[5].Trim().Replace("'", string.Empty);
                    }
                    // As in the receipt branch, state is field 7 and postal code is field 6.
                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].State = stream[7].Trim().Replace("'", string.Empty);
                    }
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty); ;

                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty);

                    }
                    if (stream[11].Trim() != string.Empty)
                    {
                        var d = stream[11].Trim();

                        m_salesOrderAdd.TxnDate = d == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(d).ToString("yyyy-MM-dd");

                    }

                    // Shares the serviceCost field with the other branches; AddOSCommerce2Shipping
                    // turns it into a sales order line after the loop.
                    if (stream[12].Trim() != string.Empty)
                    {
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty);

                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipMethodRef.FullName = stream[13].ToString().Replace("'", string.Empty);

                    }
                    else
                    {

                        m_salesOrderAdd.ShipMethodRef = null;
                    }
                    if (stream[16].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.Memo = stream[16].ToString().Replace("'", string.Empty);

                    }
                }
                else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    // The invoice branch mirrors the sales order branch: field 2 fills both the
                    // customer name and the first address line, and field 10 is not read.
                    this.m_invoiceAdd.InvoiceLineAdd.Clear();

                    if (stream[1].Trim() != string.Empty)
                    {
                        m_invoiceAdd.RefNumber = stream[1].Trim().Replace("'", string.Empty); ;

                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering == true)
                    {
                        m_invoiceAdd.RefNumber = null;
                    }

                    if (stream[2].Trim() != string.Empty)
                    {
                        // Customer name copied from field 2; the same trimmed text also becomes
                        // Addr1 in the next step.
                        m_invoiceAdd.CustomerRef.FullName = stream[2].Trim().Replace("'", string.Empty); ;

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
                    if (stream[6].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].PostalCode = stream[6].Trim().Replace("'", string.Empty);
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Country = stream[8].Trim().Replace("'", string.Empty); ;

                    }
                    if (stream[9].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Note = stream[9].Trim().Replace("'", string.Empty);

                    }
                    if (stream[11].Trim() != string.Empty)
                    {
                        var d = stream[11].Trim();

                        m_invoiceAdd.TxnDate = d == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(d).ToString("yyyy-MM-dd");


                    }
                    if (stream[12].Trim() != string.Empty)
                    {
                        this.serviceCost = stream[12].ToString().Replace("'", string.Empty);


                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipMethodRef.FullName = stream[13].ToString().Replace("'", string.Empty);

                    }
                    else
                    {

                        m_invoiceAdd.ShipMethodRef = null;
                    }
                    if (stream[16].Trim() != string.Empty)
                    {
                        m_invoiceAdd.Memo = stream[16].ToString().Replace("'", string.Empty); ;

                    }
                }
                // Any record long enough to pass the guard returns true, so Parse's check for
                // false does not throw for these records; bad data surfaces as exceptions instead.
                return true;
            }
            else
            {
                // Not caught in Parse, so the whole attachment stops here and neither the export
                // nor the status update runs.
                throw new Exception("Attachment is not in correct format.");
            }
        }

        /// <summary>
        /// Purpose          : Create Item.
        /// Arguments       :   string array input must be a Attachment streams like a B2B stream with delimiters. 
        /// </summary>
        private void CreateItem(String[] stream)
        {
            // Makes sure every level of the colon-separated item path in field 2 exists. Each
            // cumulative prefix is queried and, when the query reports Error or Warn, that level
            // is added using the item kind, tax code and accounts from the default account
            // settings. Any exception is logged and swallowed, so the caller goes on to build its
            // line.
            try
            {

                // Default account settings are loaded again on each call, once per item record,
                // and decide the item kind, tax code and accounts for any item added.
                DefaultAccountSettings defaultAccount = new DefaultAccountSettings();
                defaultAccount = defaultAccount.GetDefaultAccountSettings();

                string fullParentpath = stream[2].Trim();
                // When the name has no colon, only slot 0 of this 15-slot array is filled and the
                // null slots are skipped by the loop check; with a colon, Split replaces the array
                // with exactly the parts. For example "A:B:C" gives A, B and C, and empty parts
                // from "A::B" are skipped.
                string[] splitpath = new string[15];
                if (fullParentpath.Contains(":"))
                {
                    splitpath = fullParentpath.Split(':');
                }
                else
                {
                    splitpath[0] = stream[2].Trim();
                }
                for (int i = 0; i < splitpath.Length; i++)
                {
                    if (splitpath[i] != null && splitpath[i] != string.Empty)
                    {


                        XmlDocument inputXMLDoc = new XmlDocument();
                        inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
                        inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                        XmlElement outerElement = inputXMLDoc.CreateElement("QBXML");
                        inputXMLDoc.AppendChild(outerElement);

                        //Create Company Query aggregate and fill in field values for it.
                        XmlElement QBXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
                        outerElement.AppendChild(QBXMLMsgsRq);
                        QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                        XmlElement ItemQueryRq = inputXMLDoc.CreateElement("ItemQueryRq");
                        QBXMLMsgsRq.AppendChild(ItemQueryRq);
                        ItemQueryRq.SetAttribute("requestID", "1");

                        //Adding Tags to ItemQueryRq



                        XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                        // The query name is the prefix up to level i; for "A:B:C", i = 0 asks for
                        // "A", i = 1 for "A:B" and i = 2 for "A:B:C", so parents are checked and
                        // created before children.
                        FullName.InnerText = string.Join(":", splitpath, 0, i + 1);
                        ItemQueryRq.AppendChild(FullName);


                        String inputXML = inputXMLDoc.OuterXml;

                        String response = String.Empty;


                        try
                        {
                            try
                            {
                                // Ending the previous session is attempted and any failure is
                                // ignored, since the ticket may already be closed; a new session
                                // is then opened on CompanyFileName and its ticket replaces the
                                // shared one used by every request in this class.
                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            }
                            catch
                            {
                            }
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                            response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);
                        }
                        catch (Exception ex)
                        {
                            // A failed send leaves response empty, so the finally block below does
                            // nothing and no item is added for this level.
                            CommonUtilities.WriteErrorLog(ex.Message);
                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                        }
                        finally
                        {
                            // The finally block runs whether or not the send threw; an empty
                            // response skips the check.
                            if (response != string.Empty)
                            {
                                XmlDocument outputXMLDoc = new XmlDocument();
                                outputXMLDoc.LoadXml(response);
                                string qbFileVersion = string.Empty;
                                XmlNodeList qbFileNode = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs");
                                foreach (XmlNode oNodes in qbFileNode)
                                {
                                    // Takes the statusSeverity of the last ItemQueryRs node, which
                                    // with one query is the only one. If no node is found the
                                    // value stays empty and nothing is added.
                                    qbFileVersion = oNodes.Attributes["statusSeverity"].Value.ToString();
                                }
                                outputXMLDoc.RemoveAll();
                                // qbXML severities are Info, Warn and Error; Info means the item
                                // exists, and either of the other two is taken to mean it must be
                                // added.
                                if (qbFileVersion == "Error" || qbFileVersion == "Warn")
                                {


                                    // The Type setting picks which of the three add requests is
                                    // built; any other value means no item is added even when the
                                    // query failed.
                                    if (defaultAccount.Type == "NonInventoryPart")
                                    {
                                        XmlDocument inputMsgDoc = new XmlDocument();
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                        inputMsgDoc.AppendChild(outputElement);

                                        //Create Company Query aggregate and fill in field values for it.
                                        XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                        outputElement.AppendChild(QBXMLMsgsRqs);
                                        QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                        //Adding Tags to ItemNonInventoryAddRq
                                        XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemNonInventoryAddRq");
                                        QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                        ItemQueryRqs.SetAttribute("requestID", "1");
                                        XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemNonInventoryAdd");
                                        ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                        XmlElement Name = inputMsgDoc.CreateElement("Name");
                                        Name.InnerText = splitpath[i];
                                        ItemNonInventoryAdd.AppendChild(Name);
                                        // Only levels 1 and 2 get a ParentRef: for "A:B:C", level
                                        // 1 gets parent "A" and level 2 gets parent "A:B". Levels
                                        // 3 and beyond are sent with only a Name.
                                        if (i > 0 && i <= 2 && splitpath[i] != null && splitpath[i] != string.Empty)
                                        {
                                            XmlElement ParentRef = inputMsgDoc.CreateElement("ParentRef");
                                            ItemNonInventoryAdd.AppendChild(ParentRef);
                                            if (i == 2)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 2] + ":" + splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                        }

                                        // The tax code is sent only when it is non-empty and
                                        // shorter than 4 characters; a 3-character code is
                                        // included, while a 6-character one is left out.
                                        if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                        {
                                            XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                            ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                            XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                            TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                            SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                        }
                                        // The SalesOrPurchase block is attached only if it holds a
                                        // price or an account, so no empty block is sent. The
                                        // price is field 4 trimmed, the same field AddOSCommerce2
                                        // uses as the line rate, copied without reformatting.
                                        XmlElement PriceInfo = inputMsgDoc.CreateElement("SalesOrPurchase");
                                        bool isPrinceInfo = false;
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement priceElement = inputMsgDoc.CreateElement("Price");
                                            priceElement.InnerText = stream[4].Trim();
                                            PriceInfo.AppendChild(priceElement);
                                            isPrinceInfo = true;
                                        }
                                        if (defaultAccount.IncomeAccount != string.Empty)
                                        {
                                            XmlElement AccountRef = inputMsgDoc.CreateElement("AccountRef");
                                            PriceInfo.AppendChild(AccountRef);
                                            XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                            accountFullName.InnerText = defaultAccount.IncomeAccount;
                                            AccountRef.AppendChild(accountFullName);
                                            isPrinceInfo = true;
                                        }
                                        if (isPrinceInfo)
                                        {
                                            ItemNonInventoryAdd.AppendChild(PriceInfo);
                                        }
                                        String inputMsgXML = inputMsgDoc.OuterXml;
                                        String responseMsg = String.Empty;


                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {
                                            }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                            // Only an exception from this add is recorded; the
                                            // returned text is not parsed, and the loop moves on
                                            // to the next level.
                                            responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }

                                    }
                                    // Builds an ItemServiceAdd with the same name, parent, tax
                                    // code and SalesOrPurchase rules as the non-inventory branch;
                                    // the variable names are reused from that branch.
                                    if (defaultAccount.Type == "Service")
                                    {
                                        XmlDocument inputMsgDoc = new XmlDocument();
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                        inputMsgDoc.AppendChild(outputElement);

                                        //Create Company Query aggregate and fill in field values for it.
                                        XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                        outputElement.AppendChild(QBXMLMsgsRqs);
                                        QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                        //Adding Tags to ItemServiceAddRq
                                        XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemServiceAddRq");
                                        QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                        ItemQueryRqs.SetAttribute("requestID", "1");
                                        XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemServiceAdd");
                                        ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                        XmlElement Name = inputMsgDoc.CreateElement("Name");
                                        Name.InnerText = splitpath[i];
                                        ItemNonInventoryAdd.AppendChild(Name);
                                        if (i > 0 && i <= 2 && splitpath[i] != null && splitpath[i] != string.Empty)
                                        {
                                            XmlElement ParentRef = inputMsgDoc.CreateElement("ParentRef");
                                            ItemNonInventoryAdd.AppendChild(ParentRef);
                                            if (i == 2)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 2] + ":" + splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                        }
                                        if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                        {
                                            XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                            ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                            XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                            TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                            SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                        }
                                        XmlElement PriceInfo = inputMsgDoc.CreateElement("SalesOrPurchase");
                                        bool isPrinceInfo = false;
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement priceElement = inputMsgDoc.CreateElement("Price");
                                            priceElement.InnerText = stream[4].Trim();
                                            PriceInfo.AppendChild(priceElement);
                                            isPrinceInfo = true;
                                        }
                                        if (defaultAccount.IncomeAccount != string.Empty)
                                        {
                                            XmlElement AccountRef = inputMsgDoc.CreateElement("AccountRef");
                                            PriceInfo.AppendChild(AccountRef);
                                            XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                            accountFullName.InnerText = defaultAccount.IncomeAccount;
                                            AccountRef.AppendChild(accountFullName);
                                            isPrinceInfo = true;
                                        }
                                        if (isPrinceInfo)
                                        {
                                            ItemNonInventoryAdd.AppendChild(PriceInfo);
                                        }
                                        String inputMsgXML = inputMsgDoc.OuterXml;
                                        String responseMsg = String.Empty;
                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {
                                            }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);

                                            responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

                                        }
                                        catch (Exception ex)
                                        {
                                            CommonUtilities.WriteErrorLog(ex.Message);
                                            CommonUtilities.WriteErrorLog(ex.StackTrace);
                                        }

                                    }
                                    // Inventory items take the price as a direct SalesPrice
                                    // element instead of a SalesOrPurchase block, and add income,
                                    // cost-of-goods and asset account references, each only when
                                    // its setting is non-empty.
                                    if (defaultAccount.Type == "InventoryPart")
                                    {
                                        XmlDocument inputMsgDoc = new XmlDocument();
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                        inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                        XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                        inputMsgDoc.AppendChild(outputElement);

                                        //Create Company Query aggregate and fill in field values for it.
                                        XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                        outputElement.AppendChild(QBXMLMsgsRqs);
                                        QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                        //Adding Tags to ItemInventoryAddRq
                                        XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemInventoryAddRq");
                                        QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                        ItemQueryRqs.SetAttribute("requestID", "1");
                                        XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemInventoryAdd");
                                        ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                        XmlElement Name = inputMsgDoc.CreateElement("Name");
                                        Name.InnerText = splitpath[i];
                                        ItemNonInventoryAdd.AppendChild(Name);
                                        if (i > 0 && i <= 2 && splitpath[i] != null && splitpath[i] != string.Empty)
                                        {
                                            XmlElement ParentRef = inputMsgDoc.CreateElement("ParentRef");
                                            ItemNonInventoryAdd.AppendChild(ParentRef);
                                            if (i == 2)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 2] + ":" + splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                            else if (i == 1)
                                            {
                                                XmlElement ParentFullName = inputMsgDoc.CreateElement("FullName");
                                                ParentFullName.InnerText = splitpath[i - 1];
                                                ParentRef.AppendChild(ParentFullName);
                                            }
                                        }

                                        if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                        {
                                            XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                            ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                            XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                            TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                            SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                        }
                                        // Field 4 trimmed becomes SalesPrice; an empty field sends
                                        // no price.
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement salesPrice = inputMsgDoc.CreateElement("SalesPrice");
                                            salesPrice.InnerText = stream[4].Trim();
                                            ItemNonInventoryAdd.AppendChild(salesPrice);
                                        }
                                        if (defaultAccount.IncomeAccount != string.Empty)
                                        {
                                            XmlElement IncomeAccountRef = inputMsgDoc.CreateElement("IncomeAccountRef");
                                            ItemNonInventoryAdd.AppendChild(IncomeAccountRef);
                                            XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                            accountFullName.InnerText = defaultAccount.IncomeAccount;
                                            IncomeAccountRef.AppendChild(accountFullName);
                                        }
                                        if (defaultAccount.COGSAccount != string.Empty)
                                        {

                                            XmlElement COGSAccountRef = inputMsgDoc.CreateElement("COGSAccountRef");
                                            ItemNonInventoryAdd.AppendChild(COGSAccountRef);
                                            XmlElement COGSAccountFullName = inputMsgDoc.CreateElement("FullName");
                                            COGSAccountFullName.InnerText = defaultAccount.COGSAccount;
                                            COGSAccountRef.AppendChild(COGSAccountFullName);
                                        }
                                        if (defaultAccount.AssetAccount != string.Empty)
                                        {
                                            XmlElement AssetAccountRef = inputMsgDoc.CreateElement("AssetAccountRef");
                                            ItemNonInventoryAdd.AppendChild(AssetAccountRef);

                                            XmlElement AssetAccountFullName = inputMsgDoc.CreateElement("FullName");
                                            AssetAccountFullName.InnerText = defaultAccount.AssetAccount;
                                            AssetAccountRef.AppendChild(AssetAccountFullName);
                                        }
                                        // Sent the same way as the other add requests: previous
                                        // session ended, new session begun on CompanyFileName.
                                        String inputMsgXML = inputMsgDoc.OuterXml;
                                        String responseMsg = String.Empty;
                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {

                                            }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                            responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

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
                // Reached, for example, when LoadXml meets a malformed response or a node lacks
                // its statusSeverity attribute; the remaining path levels are then not processed.
                CommonUtilities.WriteErrorLog((ex.Message.ToString()));
                CommonUtilities.WriteErrorLog((ex.StackTrace.ToString()));
            }

        }

        /// <summary>
        /// Purpose          : Create New Item.
        /// Arguments       :   string array input must be a Attachment streams like a B2B stream with delimiters. 
        /// </summary>
        private void CreateNewItem(String[] stream)
        {
            // Works like CreateItem but treats the whole text of field 2 as one item name: one
            // query, no splitting into levels and no ParentRef, and the price comes from field 3
            // instead of field 4.
            try
            {

                DefaultAccountSettings defaultAccount = new DefaultAccountSettings();
                defaultAccount = defaultAccount.GetDefaultAccountSettings();

                // The name is trimmed but otherwise kept, colons included, for both the query and
                // any add.
                string fullParentpath = stream[2].Trim();
                string fullpath = fullParentpath;

                XmlDocument inputXMLDoc = new XmlDocument();
                inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
                inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                XmlElement outerElement = inputXMLDoc.CreateElement("QBXML");
                inputXMLDoc.AppendChild(outerElement);

                //Create Company Query aggregate and fill in field values for it.
                XmlElement QBXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
                outerElement.AppendChild(QBXMLMsgsRq);
                QBXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement ItemQueryRq = inputXMLDoc.CreateElement("ItemQueryRq");
                QBXMLMsgsRq.AppendChild(ItemQueryRq);
                ItemQueryRq.SetAttribute("requestID", "1");

                //Adding Tags to ItemQueryRq

                XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                FullName.InnerText = fullpath;
                ItemQueryRq.AppendChild(FullName);

                String inputXML = inputXMLDoc.OuterXml;

                String response = String.Empty;


                try
                {
                    try
                    {
                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    }
                    catch
                    {
                    }
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                    // Sent in a fresh session on CompanyFileName after ending the previous one, as
                    // elsewhere in this class.
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                }
                finally
                {
                    if (response != string.Empty)
                    {
                        XmlDocument outputXMLDoc = new XmlDocument();
                        outputXMLDoc.LoadXml(response);
                        String qbFileVersion = String.Empty;
                        XmlNodeList qbFileNode = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs");
                        foreach (XmlNode oNodes in qbFileNode)
                        {
                            qbFileVersion = oNodes.Attributes["statusSeverity"].Value.ToString();
                        }
                        outputXMLDoc.RemoveAll();
                        // Error or Warn on the query is taken to mean the item is absent; the Type
                        // setting then picks which add request is built.
                        if (qbFileVersion == "Error" || qbFileVersion == "Warn")
                        {

                            if (defaultAccount.Type == "NonInventoryPart")
                            {
                                XmlDocument inputMsgDoc = new XmlDocument();
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                inputMsgDoc.AppendChild(outputElement);

                                //Create Company Query aggregate and fill in field values for it.
                                XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                outputElement.AppendChild(QBXMLMsgsRqs);
                                QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                //Adding Tags to ItemNonInventoryAddRq
                                XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemNonInventoryAddRq");
                                QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                ItemQueryRqs.SetAttribute("requestID", "1");
                                XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemNonInventoryAdd");
                                ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                XmlElement Name = inputMsgDoc.CreateElement("Name");
                                // The add uses the full text, so "A:B" is sent as a single Name
                                // without a ParentRef.
                                Name.InnerText = fullpath;
                                ItemNonInventoryAdd.AppendChild(Name);
                                if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                {
                                    XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                    ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                    XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                    TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                    SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                }
                                XmlElement PriceInfo = inputMsgDoc.CreateElement("SalesOrPurchase");
                                bool isPrinceInfo = false;
                                // Field 3 is the price source here, where CreateItem uses field 4.
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement priceElement = inputMsgDoc.CreateElement("Price");
                                    priceElement.InnerText = stream[3].Trim();
                                    PriceInfo.AppendChild(priceElement);
                                    isPrinceInfo = true;
                                }
                                if (defaultAccount.IncomeAccount != string.Empty)
                                {
                                    XmlElement AccountRef = inputMsgDoc.CreateElement("AccountRef");
                                    PriceInfo.AppendChild(AccountRef);
                                    XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                    accountFullName.InnerText = defaultAccount.IncomeAccount;
                                    AccountRef.AppendChild(accountFullName);
                                    isPrinceInfo = true;
                                }
                                if (isPrinceInfo)
                                {
                                    ItemNonInventoryAdd.AppendChild(PriceInfo);
                                }
                                String inputMsgXML = inputMsgDoc.OuterXml;
                                String responseMsg = String.Empty;


                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch
                                    {
                                    }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }

                            }
                            if (defaultAccount.Type == "Service")
                            {
                                XmlDocument inputMsgDoc = new XmlDocument();
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                inputMsgDoc.AppendChild(outputElement);

                                //Create Company Query aggregate and fill in field values for it.
                                XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                outputElement.AppendChild(QBXMLMsgsRqs);
                                QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                //Adding Tags to ItemServiceAddRq
                                XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemServiceAddRq");
                                QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                ItemQueryRqs.SetAttribute("requestID", "1");
                                XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemServiceAdd");
                                ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                XmlElement Name = inputMsgDoc.CreateElement("Name");
                                Name.InnerText = fullpath;
                                ItemNonInventoryAdd.AppendChild(Name);
                                if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                {
                                    XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                    ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                    XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                    TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                    SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                }
                                XmlElement PriceInfo = inputMsgDoc.CreateElement("SalesOrPurchase");
                                bool isPrinceInfo = false;
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement priceElement = inputMsgDoc.CreateElement("Price");
                                    priceElement.InnerText = stream[3].Trim();
                                    PriceInfo.AppendChild(priceElement);
                                    isPrinceInfo = true;
                                }
                                if (defaultAccount.IncomeAccount != string.Empty)
                                {
                                    XmlElement AccountRef = inputMsgDoc.CreateElement("AccountRef");
                                    PriceInfo.AppendChild(AccountRef);
                                    XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                    accountFullName.InnerText = defaultAccount.IncomeAccount;
                                    AccountRef.AppendChild(accountFullName);
                                    isPrinceInfo = true;
                                }
                                if (isPrinceInfo)
                                {
                                    ItemNonInventoryAdd.AppendChild(PriceInfo);
                                }
                                String inputMsgXML = inputMsgDoc.OuterXml;
                                String responseMsg = String.Empty;


                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch
                                    {
                                    }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);

                                    responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

                                }
                                catch (Exception ex)
                                {
                                    CommonUtilities.WriteErrorLog(ex.Message);
                                    CommonUtilities.WriteErrorLog(ex.StackTrace);
                                }

                            }
                            if (defaultAccount.Type == "InventoryPart")
                            {
                                XmlDocument inputMsgDoc = new XmlDocument();
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateXmlDeclaration("1.0", null, null));
                                inputMsgDoc.AppendChild(inputMsgDoc.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
                                XmlElement outputElement = inputMsgDoc.CreateElement("QBXML");
                                inputMsgDoc.AppendChild(outputElement);

                                //Create Company Query aggregate and fill in field values for it.
                                XmlElement QBXMLMsgsRqs = inputMsgDoc.CreateElement("QBXMLMsgsRq");
                                outputElement.AppendChild(QBXMLMsgsRqs);
                                QBXMLMsgsRqs.SetAttribute("onError", "stopOnError");

                                //Adding Tags to ItemInventoryAddRq
                                XmlElement ItemQueryRqs = inputMsgDoc.CreateElement("ItemInventoryAddRq");
                                QBXMLMsgsRqs.AppendChild(ItemQueryRqs);
                                ItemQueryRqs.SetAttribute("requestID", "1");
                                XmlElement ItemNonInventoryAdd = inputMsgDoc.CreateElement("ItemInventoryAdd");
                                ItemQueryRqs.AppendChild(ItemNonInventoryAdd);

                                XmlElement Name = inputMsgDoc.CreateElement("Name");
                                Name.InnerText = fullpath;
                                ItemNonInventoryAdd.AppendChild(Name);

                                if (defaultAccount.TaxCode != string.Empty && defaultAccount.TaxCode.Length < 4)
                                {
                                    XmlElement SalesTaxCodeRef = inputMsgDoc.CreateElement("SalesTaxCodeRef");
                                    ItemNonInventoryAdd.AppendChild(SalesTaxCodeRef);
                                    XmlElement TaxCodeFullName = inputMsgDoc.CreateElement("FullName");
                                    TaxCodeFullName.InnerText = defaultAccount.TaxCode;
                                    SalesTaxCodeRef.AppendChild(TaxCodeFullName);
                                }
                                // As in the inventory branch of CreateItem, the price is a direct
                                // SalesPrice element, here from field 3.
                                if (stream[3].Trim() != string.Empty)
                                {
                                    XmlElement salesPrice = inputMsgDoc.CreateElement("SalesPrice");
                                    salesPrice.InnerText = stream[3].Trim();
                                    ItemNonInventoryAdd.AppendChild(salesPrice);
                                }
                                if (defaultAccount.IncomeAccount != string.Empty)
                                {
                                    XmlElement IncomeAccountRef = inputMsgDoc.CreateElement("IncomeAccountRef");
                                    ItemNonInventoryAdd.AppendChild(IncomeAccountRef);
                                    XmlElement accountFullName = inputMsgDoc.CreateElement("FullName");
                                    accountFullName.InnerText = defaultAccount.IncomeAccount;
                                    IncomeAccountRef.AppendChild(accountFullName);
                                }
                                if (defaultAccount.COGSAccount != string.Empty)
                                {

                                    XmlElement COGSAccountRef = inputMsgDoc.CreateElement("COGSAccountRef");
                                    ItemNonInventoryAdd.AppendChild(COGSAccountRef);
                                    XmlElement COGSAccountFullName = inputMsgDoc.CreateElement("FullName");
                                    COGSAccountFullName.InnerText = defaultAccount.COGSAccount;
                                    COGSAccountRef.AppendChild(COGSAccountFullName);
                                }
                                if (defaultAccount.AssetAccount != string.Empty)
                                {
                                    XmlElement AssetAccountRef = inputMsgDoc.CreateElement("AssetAccountRef");
                                    ItemNonInventoryAdd.AppendChild(AssetAccountRef);

                                    XmlElement AssetAccountFullName = inputMsgDoc.CreateElement("FullName");
                                    AssetAccountFullName.InnerText = defaultAccount.AssetAccount;
                                    AssetAccountRef.AppendChild(AssetAccountFullName);
                                }
                                String inputMsgXML = inputMsgDoc.OuterXml;
                                String responseMsg = String.Empty;
                                try
                                {
                                    try
                                    {
                                        CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                    }
                                    catch
                                    {

                                    }
                                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, QBFileMode.qbFileOpenDoNotCare);
                                    responseMsg = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputMsgXML);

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
                // Any exception from building, sending or reading the response is logged and
                // swallowed, so the caller continues.
                CommonUtilities.WriteErrorLog((ex.Message.ToString()));
                CommonUtilities.WriteErrorLog((ex.StackTrace.ToString()));
            }

        }



        /// <summary>
        /// Purpose          :  To Parse the OSCommerce2 Specific Class.
        /// Arguments       :   string array input must be a Attachment streams like a B2B stream with delimiters. 
        /// </summary>
        private bool AddOSCommerce2(String[] stream)
        {
            // Item records use field 2 for the item name, 3 for the description, 4 for the rate
            // and 7 for the quantity; fields 5 and 6 are not read. Settings are loaded once per
            // record.
            DefaultAccountSettings defaultAccount = new DefaultAccountSettings();
            defaultAccount = defaultAccount.GetDefaultAccountSettings();
            string _taxRateValue = string.Empty, _taxCodeFullName = string.Empty;
            // The tax rate is fetched only when gross-to-net is set to "1" and a default tax code
            // exists; the code's full name and rate are looked up in the company file held in
            // CommonUtilities, and an empty rate leaves field 4 unchanged below.
            if (defaultAccount.GrossToNet == "1" && defaultAccount.TaxCode != string.Empty)
            {
                _taxCodeFullName = Streams.QBCommonUtilities.GetItemSaleTaxFullName(DataProcessingBlocks.CommonUtilities.GetInstance().CompanyFile, defaultAccount.TaxCode);
                _taxRateValue = Streams.QBCommonUtilities.GetTaxRateFromSalesTaxCode(DataProcessingBlocks.CommonUtilities.GetInstance().CompanyFile, _taxCodeFullName);
            }
            if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                // One line is built per item record and appended to the sales receipt's list after
                // the header branch cleared it.
                SalesReceiptLineAdd line = new SalesReceiptLineAdd();
                if (stream[2].Trim() != string.Empty)
                {
                    // The trimmed name is cut to its first 31 characters and written back into
                    // stream[2], so CreateItem and the ItemRef below both see the shortened name.
                    if (stream[2].Trim().Length > 31)
                    {
                        stream[2] = stream[2].Trim().Remove(31, stream[2].Trim().Length - 31);
                    }
                    // CreateItem runs before the space after the first colon is removed, so it
                    // queries and adds the path as truncated above.
                    CreateItem(stream);
                    try
                    {
                        if (stream[2].Trim().Contains(":") && stream[2][stream[2].IndexOf(":") + 1] == ' ')
                        {
                            // Removes a space right after the first colon in the item path.
                            // For example "A: B" becomes "A:B", and "A:B" stays as it is. If the
                            // colon is the last character, the index check throws and the empty
                            // catch keeps the name unchanged.
                            stream[2] = stream[2].Remove(stream[2].IndexOf(":") + 1,1);
                        }
                    }
                    catch
                    {
                    }
                    line.ItemRef.FullName = stream[2].Trim().Replace("'", string.Empty);


                }
                else
                {
                    // An empty item field sends the line without an ItemRef element.
                    line.ItemRef = null;
                }
                if (stream[3].Trim() != string.Empty)
                {
                    line.Desc = stream[3].Trim().Replace("'", string.Empty);

                }
                // Field 4 is the amount per unit. With a tax rate and country version AU, UK or CA
                // it is treated as tax-inclusive and reduced to the net rate; in all other cases
                // it is copied as text.
                if (stream[4].Trim() != string.Empty)
                {
                    if (_taxRateValue != string.Empty)
                    {                        
                         decimal _rate;
                         _rate = 0;
                         if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "AU" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "UK" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "CA")
                         {

                             decimal _taxIncludedAmount, _taxRate;

                             // The amount is parsed with the current culture, while the tax rate
                             // text is parsed with the invariant culture.
                             _taxIncludedAmount = Convert.ToDecimal(stream[4].Trim());
                             _taxRate = Convert.ToDecimal(_taxRateValue, CultureInfo.InvariantCulture);
                             // Net rate is amount divided by one plus rate over 100; for an amount
                             // of 110 at 10 percent, 110 / 1.1 gives 100.
                             _rate = _taxIncludedAmount / (Decimal.One + _taxRate / 100);
                             // Rounded to 5 decimal places; for an amount of 50 at 10 percent, 50
                             // / 1.1 = 45.454545… becomes 45.45455.
                             line.Rate = Math.Round(_rate, 5).ToString();
                         }
                         else
                         {
                             line.Rate = stream[4].Trim();
                         }
                    }
                    else
                    {
                        line.Rate = stream[4].Trim();
                    }
                        

                }

                // Quantity is copied as text from field 7, with apostrophes removed and no number
                // check.
                if (stream[7].Trim() != string.Empty)
                {
                    line.Quantity = stream[7].Trim().Replace("'", string.Empty);

                }

                m_salesReceiptAdd.SalesReceiptLineAdd.Add(line);
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                // The sales order branch builds its line exactly as the receipt branch does:
                // truncation, CreateItem, colon-space removal, gross-to-net rate and quantity.
                SalesOrderLineAdd line = new SalesOrderLineAdd();
                if (stream[2].Trim() != string.Empty)
                {
                    if (stream[2].Trim().Length > 31)
                    {
                        stream[2] = stream[2].Trim().Remove(31, stream[2].Trim().Length - 31);
                    }
                    CreateItem(stream);
                    try
                    {
                        // Removes a single space right after the first colon, as in the receipt
                        // branch; the empty catch keeps the name when the colon is the last
                        // character.
                        if (stream[2].Trim().Contains(":") && stream[2][stream[2].IndexOf(":") + 1] == ' ')
                        {
                            stream[2] = stream[2].Remove(stream[2].IndexOf(":") + 1,1);
                        }
                    }
                    catch
                    {
                    }
                    line.ItemRef.FullName = stream[2].Trim().Replace("'", string.Empty);


                }
                else
                {
                    line.ItemRef = null;
                }
                if (stream[3].Trim() != string.Empty)
                {
                    line.Desc = stream[3].Trim().Replace("'", string.Empty);

                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (_taxRateValue != string.Empty)
                    {
                         decimal _rate;
                         _rate = 0;
                         if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "AU" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "UK" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "CA")
                         {
                             decimal _taxIncludedAmount, _taxRate;

                             _taxIncludedAmount = Convert.ToDecimal(stream[4].Trim());
                             _taxRate = Convert.ToDecimal(_taxRateValue, CultureInfo.InvariantCulture);
                             _rate = _taxIncludedAmount / (Decimal.One + _taxRate / 100);
                             line.Rate = Math.Round(_rate, 5).ToString();
                         }
                         else
                         {
                             line.Rate = stream[4].Trim();
                         }
                    }
                    else
                    {
                        line.Rate = stream[4].Trim();
                    }

                }

                if (stream[7].Trim() != string.Empty)
                {
                    line.Quantity = stream[7].Trim().Replace("'", string.Empty);

                }

                m_salesOrderAdd.SalesOrderLineAdd.Add(line);
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                // The invoice branch repeats the same steps and appends to the invoice's line
                // list.
                InvoiceLineAdd line = new InvoiceLineAdd();
                if (stream[2].Trim() != string.Empty)
                {
                    if (stream[2].Trim().Length > 31)
                    {
                        stream[2] = stream[2].Trim().Remove(31, stream[2].Trim().Length - 31);
                    }
                    CreateItem(stream);
                    try
                    {
                        if (stream[2].Trim().Contains(":") && stream[2][stream[2].IndexOf(":") + 1] == ' ')
                        {
                            stream[2] = stream[2].Remove(stream[2].IndexOf(":") + 1,1);
                        }
                    }
                    catch
                    {
                    }
                    line.ItemRef.FullName = stream[2].Trim().Replace("'", string.Empty);


                }
                else
                {
                    line.ItemRef = null;
                }
                if (stream[3].Trim() != string.Empty)
                {
                    line.Desc = stream[3].Trim().Replace("'", string.Empty);

                }
                if (stream[4].Trim() != string.Empty)
                {
                    if (_taxRateValue != string.Empty)
                    {
                        decimal _rate;
                        _rate = 0;
                        if (DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "AU" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "UK" || DataProcessingBlocks.CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal _taxIncludedAmount, _taxRate;

                            _taxIncludedAmount = Convert.ToDecimal(stream[4].Trim());
                            _taxRate = Convert.ToDecimal(_taxRateValue, CultureInfo.InvariantCulture);
                            _rate = _taxIncludedAmount / (Decimal.One + _taxRate / 100);
                            line.Rate = Math.Round(_rate, 5).ToString();
                        }
                        else
                        {
                            line.Rate = stream[4].Trim();
                        }
                    }
                    else
                    {
                        line.Rate = stream[4].Trim();
                    }
                }

                if (stream[7].Trim() != string.Empty)
                {
                    line.Quantity = stream[7].Trim().Replace("'", string.Empty);

                }

                m_invoiceAdd.InvoiceLineAdd.Add(line);
            }

            // Returns true in every path; parse errors from Convert.ToDecimal leave as exceptions
            // and stop Parse before the export.
            return true;
        }

        /// <summary>
        /// Purpose          :  To create a new item for shipping with the ShippingItem if a ShippingItem is there.
        /// </summary>
        private bool AddOSCommerce2Shipping()
        {
            // A shipping line is added only when the stored cost is non-blank and greater than
            // zero and a shipping item name is set. A non-numeric cost throws here, stopping Parse
            // before export.
            if (serviceCost != null && serviceCost.Trim() != string.Empty && Convert.ToDecimal(serviceCost) > 0)
            {
                if (shippingItem != null && shippingItem.Trim() != string.Empty)
                {
                    // Three separate checks rather than else-if; since one clicked item text
                    // matches at most one of them, one line is added at most.
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                    {
                        SalesReceiptLineAdd line = new SalesReceiptLineAdd();
                        line.ItemRef.FullName = shippingItem;
                        var doubleamount = Convert.ToDecimal(serviceCost);
                        // The amount is written with two decimals, so "7.5" becomes "7.50" and
                        // "7.456" becomes "7.46"; the line carries an amount but no rate or
                        // quantity.
                        line.Amount = string.Format("{0:0.00}", doubleamount);
                        m_salesReceiptAdd.SalesReceiptLineAdd.Add(line);
                    }
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                    {
                        SalesOrderLineAdd line = new SalesOrderLineAdd();
                        line.ItemRef.FullName = shippingItem;
                        var doubleamount = Convert.ToDecimal(serviceCost);
                        line.Amount = string.Format("{0:0.00}", doubleamount);
                        m_salesOrderAdd.SalesOrderLineAdd.Add(line);
                    }
                    if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                    {
                        InvoiceLineAdd line = new InvoiceLineAdd();
                        line.ItemRef.FullName = shippingItem;
                        var doubleamount = Convert.ToDecimal(serviceCost);
                        line.Amount = string.Format("{0:0.00}", doubleamount);
                        m_invoiceAdd.InvoiceLineAdd.Add(line);
                    }
                }
            }
            // Returns true whether or not a line was added; Parse ignores the result.
            return true;
        }


        /// <summary>
        /// Purpose			:   Parse the Out Bound  attachment streams for OSCommerce
        /// </summary>
        public void Parse(string attachmentContent, string appName)
        {
            new OSCQuickBooks(m_messageId);
            // save companyFile name.
            this.CompanyFileName = appName;
            // A new collection with one empty address replaces the chosen transaction's ship
            // address list, so AddOSCommerce1 can fill ShipAddress[0]. This requires the
            // message-id constructor; otherwise the transaction field is null here.
            ShipAddress _quickBookShipAddress = new ShipAddress();
            if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd.ShipAddress = new Collection<ShipAddress>();
                m_salesReceiptAdd.ShipAddress.Add(_quickBookShipAddress);
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd.ShipAddress = new Collection<ShipAddress>();
                m_salesOrderAdd.ShipAddress.Add(_quickBookShipAddress);
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd.ShipAddress = new Collection<ShipAddress>();
                m_invoiceAdd.ShipAddress.Add(_quickBookShipAddress);
            }
            // The table stays empty and is passed to DisplaySummary only on the non-inbound path.
            DataTable summaryDataTable = new DataTable();

            // Skips the first line of the attachment. If there is no newline, IndexOf gives -1 and
            // startIndex becomes 0; for "header\nrecord", startIndex is 7.
            int startIndex = attachmentContent.IndexOf("\n") + "\n".Length;
            int endIndex = attachmentContent.IndexOf("\n", startIndex);
            // A last line with no trailing newline runs to the end of the content.
            endIndex = endIndex == -1 ? attachmentContent.Length : endIndex;
            string statusMessage = String.Empty;
            int failureCount = 0, successCount = 0;

            // The loop ends through the break below once the next start index reaches the end of
            // the content.
            while (endIndex <= attachmentContent.Length)
            {
                // Fields are split on '|'. A line ending in "\r\n" keeps the "\r" on its last
                // field, while the tag in field 0 is trimmed before comparing.
                String[] stream = attachmentContent.Substring(startIndex, endIndex - startIndex).Split('|');

                // Lines whose tag is neither OSCommerce1 nor OSCommerce2, blank lines included,
                // are passed over without error.
                if (stream[0].Trim().Equals("OSCommerce1"))
                {
                    if (!AddOSCommerce1(stream))
                    {
                        // stream has error
                        throw new Exception("Error in parsing OSCommerce stream in the attachment.");
                    }
                }
                else if (stream[0].Trim().Equals("OSCommerce2"))
                {
                    if (!AddOSCommerce2(stream))
                    {
                        // stream has error
                        throw new Exception("Error in parsing the OSCommerce Item stream in the attachment.");
                    }
                }
                // Moves past the newline; for content of length 20 whose last record ends at 20,
                // startIndex becomes 21 and the break below ends the loop.
                startIndex = endIndex + "\n".Length;
                if (startIndex >= attachmentContent.Length)
                {
                    break;
                }
                // The next record runs to the next newline, or to the end of the content when
                // there is none.
                endIndex = attachmentContent.IndexOf("\n", startIndex);
                endIndex = endIndex == -1 ? attachmentContent.Length : endIndex;
            }

            // Runs after all records so the shipping line comes after every item line in the
            // transaction.
            AddOSCommerce2Shipping();
            // export to Quickbooks.
            if (!ExportToQuickBooks(ref statusMessage, appName))
            {
                // The whole attachment is one export, so exactly one of the two counters becomes
                // 1.
                failureCount++;
            }
            else
            {
                successCount++;
            }
            // Display Summary.

            StringBuilder body = new StringBuilder();
            body.Append(statusMessage);
            // For inbound processing the status text is logged and the shared failure or processed
            // counter is raised by one; otherwise the summary is shown through DisplaySummary.
            if (CommonUtilities.GetInstance().IsInboundFlag)
            {
                CommonUtilities.WriteErrorLog(body.ToString());
                if (failureCount > 0)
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
                CommonUtilities.GetInstance().DisplaySummary(failureCount, successCount, body, summaryDataTable, 0);
            }
            // On failure the message is marked Failed and the status text is logged; on success
            // both the message and its attachment are marked Acknowledged.
            if (failureCount > 0)
            {
                new MessageController().ChangeMessageStatus(m_messageId, (int)EDI.Constant.MessageStatus.Failed);
                new MessageController().ChangeMessageStatus(m_messageId, (int)EDI.Constant.MessageStatus.Failed);
                CommonUtilities.WriteErrorLog(statusMessage);
            }
            else
            {
                new MessageController().ChangeMessageStatus(m_messageId, (int)EDI.Constant.MessageStatus.Acknowledged);
                new MessageController().ChangeAttachmentStatus(m_messageId, (int)EDI.Constant.MessageStatus.Acknowledged);
            }

        }

        /// <summary>
        /// Purpose			:   Export OSCommerce message.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, string AppName)
        {
            // The command name builds both the request element name and the XPath used to read
            // back the transaction, for example InvoiceAddRq holding InvoiceAdd. If the clicked
            // item matches none, it stays empty.
            string qbCommand = string.Empty;
            if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                qbCommand = "SalesReceipt";
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                qbCommand = "SalesOrder";
            }
            else if (DataProcessingBlocks.CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                qbCommand = "Invoice";
            }
            string sPath = System.Windows.Forms.Application.StartupPath;
            // The temporary file sits in the application's startup folder, named from the current
            // tick count.
            string Name = sPath + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                ObjectXMLSerializer<OSCQuickBooks>.Save(this, Name);
            }
            catch
            {
                // A serialization failure returns false without adding any text to statusMessage.
                return false;
            }
            XmlDocument tempXmlDocument = new XmlDocument();
            tempXmlDocument.Load(Name);

            // Only the children of the root element are kept, so the fixed SalesReceiptAddRq root
            // name does not matter for sales orders or invoices; the file is deleted once loaded.
            string xml = tempXmlDocument.DocumentElement.InnerXml;
            tempXmlDocument = new XmlDocument();
            File.Delete(Name);

            // The request declares ISO-8859-1 encoding and the qbXML version from CommonUtilities.
            tempXmlDocument.AppendChild(tempXmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            tempXmlDocument.AppendChild(tempXmlDocument.CreateProcessingInstruction("qbxml", "version=\"" + DataProcessingBlocks.CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement outerElement = tempXmlDocument.CreateElement("QBXML");
            tempXmlDocument.AppendChild(outerElement);

            //Create Company Query aggregate and fill in field values for it.
            XmlElement QBXMLMsgsRq = tempXmlDocument.CreateElement("QBXMLMsgsRq");
            outerElement.AppendChild(QBXMLMsgsRq);
            QBXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // The serialized transaction element, named after its property, goes inside this
            // request element, for example SalesOrderAdd inside SalesOrderAddRq.
            XmlElement QbXmlRequest = tempXmlDocument.CreateElement(qbCommand + "AddRq");
            QBXMLMsgsRq.AppendChild(QbXmlRequest);
            // Wrapper tags named like InvoiceLineAddREM are removed as exact text in their open,
            // close and empty forms, so the line elements inside them sit directly under the
            // transaction element.
            xml = xml.Replace("<" + qbCommand + "LineAddREM />", string.Empty);
            xml = xml.Replace("<" + qbCommand + "LineAddREM>", string.Empty);
            xml = xml.Replace("</" + qbCommand + "LineAddREM>", string.Empty);

            // The same text removal for the ship address wrapper:
            // "<ShipAddressREM><ShipAddress>…</ShipAddress></ShipAddressREM>" becomes
            // "<ShipAddress>…</ShipAddress>".
            xml = xml.Replace("<ShipAddressREM />", string.Empty);
            xml = xml.Replace("<ShipAddressREM>", string.Empty);
            xml = xml.Replace("</ShipAddressREM>", string.Empty);

            // Assigning InnerXml parses the edited text; markup that does not parse throws an
            // XmlException that is not caught here.
            QbXmlRequest.InnerXml = xml;
            string refNumber = string.Empty;
            foreach (XmlNode fromNode in tempXmlDocument.SelectNodes("/QBXML/QBXMLMsgsRq/" + qbCommand + "AddRq/" + qbCommand + "Add"))
            {
                if (fromNode.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = fromNode.SelectSingleNode("RefNumber").InnerText.ToString();
                }
                
            }

            String inputXML = tempXmlDocument.OuterXml;
            String response = String.Empty;
            
            try
            {
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                // The session is opened on the AppName parameter rather than CompanyFileName;
                // Parse passes the same value for both.
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, tempXmlDocument.OuterXml);
            }
            catch (Exception ex)
            {
                // A failed send leaves response empty, which the check after the finally block
                // reports as a failure with validation text.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (response != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(response);
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + qbCommand + "AddRs"))
                    {
                        // Only Error severity adds text to statusMessage; a Warn response adds
                        // nothing and still counts as success below.
                        if (oNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                // A missing requestID attribute throws inside this try and leaves
                                // requestID empty.
                                requestID = oNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The status message is split on periods and each non-empty piece gets
                            // ".\n" added back; "First. Second." yields "First.\n", " Second.\n"
                            // and an empty last piece that adds nothing.
                            foreach (string errMsg in oNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' }))
                            {
                                if (errMsg != "")
                                {
                                    statusMessage += errMsg + ".\n";
                                }
                                else
                                    if (errMsg == "")
                                    {
                                        statusMessage += errMsg;
                                    }
                            }
                            statusMessage += "The Error location is " + requestID;
                        }
                    }
                    
                }

            }
            // An empty response means the request was never answered, so per-type validation text
            // from CommonUtilities is appended between newline-space separators and the export
            // counts as failed.
            if (response == string.Empty)
            {
                statusMessage += "\n ";
                if (qbCommand.Equals("SalesReceipt"))
                {
                    statusMessage += CommonUtilities.GetInstance().ValidMessageofOSCSalesReceipt(this);
                }
                else if (qbCommand.Equals("SalesOrder"))
                {
                    statusMessage += CommonUtilities.GetInstance().ValidMessageofOSCSalesOrder(this);
                }
                else if (qbCommand.Equals("Invoice"))
                {
                    statusMessage += CommonUtilities.GetInstance().ValidMessageofOSCInvoice(this);
                }

                statusMessage += "\n ";
                return false;
            }
            else if (response.Contains("statusSeverity=\"Error\""))
            {
                // Any Error severity anywhere in the response text fails the export, even when
                // other parts succeeded.
                return false;
            }
            else
            {
                // Responses with only Info or Warn severities count as a successful export.
                return true;
            }
        }
        #endregion
    }
}
