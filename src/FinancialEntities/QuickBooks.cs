/*
 * Turns one pipe-delimited attachment into a QuickBooks sales receipt, sales order or invoice and
 * sends it as a qbXML request. Parse walks the lines after the first. Header records fill the
 * transaction header and keep the shipping and discount amounts. Item records each add a line, and
 * any customer or item a lookup does not find is created first. AddeBay2Shipping then appends
 * shipping and discount lines, and the reference number decides between adding a transaction and
 * modifying an existing one. The transaction kind is re-read from CommonUtilities.EDIClickedItem
 * wherever the code branches on it, and each request ends the shared session and begins a new one.
 */
using DataProcessingBlocks;
using EDI.Constant;
using Streams;
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace FinancialEntities
{
    /// <summary>
    /// The serializer writes this object under a SalesReceiptAddRq root whatever the transaction
    /// kind. ExportToQuickBooks and UpdateSalesRecieptQuickBooks keep only the root's inner XML and
    /// build their own request envelope, so this root name never reaches the request.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("SalesReceiptAddRq", Namespace = "", IsNullable = false)]
    public class QuickBooks
    {

        /// <summary>
        /// Identifies the message whose status, and its attachment's status, Parse sets to imported
        /// or import-failed once the transaction has been sent.
        /// </summary>
        private int m_messageId;

        /// <summary>
        /// Only one of the three transaction objects is created, chosen by the constructor from the
        /// clicked item, and the other two stay null. XmlSerializer leaves null reference members
        /// out, so the serialized body holds just the chosen transaction.
        /// </summary>
        private Streams.SalesReceipt m_salesReceiptAdd;

        private Streams.SalesOrder m_salesOrderAdd;
        private Streams.Invoice m_invoiceAdd;

        private string m_companyFileName;

        private string m_response;

        private int m_failureCount;

        private int m_successCount;

        private bool m_requestCancel;

        bool m_refExists;
        /// <summary>
        /// Reference number from the last header record. It holds the trimmed field 3 text, null
        /// when auto numbering is on, or empty when no header supplied one. Parse uses it to choose
        /// between adding a new transaction and modifying the one that already carries this number.
        /// </summary>
        string RefNumber = string.Empty;

        private string itemMapping;
        /// <summary>
        /// Full names of the items used for the shipping and discount lines. Callers set them
        /// through the properties below before Parse, and AddeBay2Shipping writes no such line when
        /// the matching name is null or blank.
        /// </summary>
        private string shippingItem;
        private string discountItem;
        /// <summary>
        /// Raw text of header fields 18 and 21, kept untrimmed until AddeBay2Shipping parses it as
        /// a decimal. A later header overwrites a value only when its own field is non-blank, so
        /// values carry over between headers in one attachment.
        /// </summary>
        private string serviceCost;
        private string AmountAdjusted;

        /// <summary>
        /// Builds the transaction object that matches CommonUtilities.EDIClickedItem; any other
        /// value creates none of them. Parse relies on that object and on the same clicked item, so
        /// use this constructor, not the parameterless one, before parsing, and keep the clicked
        /// item unchanged until Parse returns.
        /// </summary>
        public QuickBooks(int messageID)
        {
            this.m_messageId = messageID;
            this.m_requestCancel = false;
            this.m_response = string.Empty;
            this.m_failureCount = 0;
            this.m_successCount = 0;

            // string.Equals compares ordinally, so the captions must match exactly, including case
            // and spacing.
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                this.m_salesReceiptAdd = new Streams.SalesReceipt();
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                this.m_salesOrderAdd = new Streams.SalesOrder();
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                this.m_invoiceAdd = new Streams.Invoice();
        }

        /// <summary>
        /// Leaves every transaction object null. It gives serialization the public parameterless
        /// constructor that XmlSerializer needs for this type, but an instance built this way
        /// cannot run Parse, because Parse writes to the transaction's ShipAddress.
        /// </summary>
        public QuickBooks()
        {
        }

        /// <summary>
        /// The three transaction properties are public and not marked XmlIgnore, so they are the
        /// members the serializer writes into the request body.
        /// </summary>
        public SalesReceipt SalesReceiptAdd
        {
            get
            {
                return this.m_salesReceiptAdd;
            }
            set
            {
                this.m_salesReceiptAdd = value;
            }
        }

        public SalesOrder SalesOrderAdd
        {
            get
            {
                return this.m_salesOrderAdd;
            }
            set
            {
                this.m_salesOrderAdd = value;
            }
        }
        public Invoice InvoiceAdd
        {
            get
            {
                return this.m_invoiceAdd;
            }
            set
            {
                this.m_invoiceAdd = value;
            }
        }

        /// <summary>
        /// XmlIgnore keeps these settings out of the serialized transaction; they only steer how
        /// lines are built and which company file sessions open.
        /// </summary>
        [XmlIgnore]
        public string ShippingItem
        {
            set
            {
                this.shippingItem = value;
            }
            get
            {
                return this.shippingItem;
            }
        }

        [XmlIgnore]
        public string DiscountItem
        {
            set
            {
                this.discountItem = value;
            }
            get
            {
                return this.discountItem;
            }
        }

        [XmlIgnore]
        public string ItemMapping
        {
            set
            {
                this.itemMapping = value;
            }
            get
            {
                return this.itemMapping;
            }
        }

        /// <summary>
        /// Set by Parse from its appName argument before any record is read. CustomerQuery and
        /// CreateItem begin their sessions on it, while the other request methods use an AppName
        /// argument or CommonUtilities.CompanyFile instead.
        /// </summary>
        [XmlIgnore]
        public string CompanyFileName
        {
            get
            {
                return this.m_companyFileName;
            }

            set
            {
                this.m_companyFileName = value;
            }
        }

        /// <summary>
        /// This method is used for adding the header fields into the transaction entity
        /// </summary>
        /// <param name="stream">
        /// This is having the value for the particular message to upload data to
        ///                 quickbook
        /// </param>
        /// <returns></returns>
        bool AddeBay1(string[] stream)
        {
            // A record of eight or fewer fields throws instead of returning false. Parse does not
            // catch it, so the whole attachment stops before anything is sent and before the
            // message status is changed.
            if (stream.Length > 7)
            {

                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {

                    // Clearing the lines makes each header start a fresh set of lines. For an
                    // attachment with a header, two items, a second header and one item, only the
                    // last item line stays. Item records placed before the first header are
                    // dropped as well.
                    m_salesReceiptAdd.SalesReceiptLineAdd.Clear();
                    if (stream[2].Trim() != string.Empty)
                    {
                        // Looking the customer up first, and creating it when the lookup fails,
                        // lets the CustomerRef set on the next line name a customer that exists.
                        // The lookup opens its session on CompanyFileName, which Parse sets before
                        // parsing.
                        CustomerQuery(stream);
                        m_salesReceiptAdd.CustomerRef.FullName = stream[2].Trim();
                    }

                    if (stream[3].Trim() != string.Empty)
                    {
                        // Field 3 is kept both on the transaction and in RefNumber, which Parse
                        // later uses to look for an existing transaction with the same number.
                        m_salesReceiptAdd.RefNumber = stream[3].Trim();
                        RefNumber = stream[3].Trim();
                    }
                    // Auto numbering overrides any number in the record. A null RefNumber is left
                    // out of the serialized request, and Parse then skips the duplicate lookup and
                    // always adds.
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesReceiptAdd.RefNumber = null;
                        RefNumber = null;
                    }

                    if (stream[4].Trim() != string.Empty)
                    {
                        // Turns a stamp in the form yyyy-MM-ddThh:mm:ssZ into yyyy-MM-dd hh:mm:ss
                        // with a trailing space, because every T and Z becomes a space.
                        // Convert.ToDateTime then parses it with the current culture, and only the
                        // date part is kept as yyyy-MM-dd. Text it cannot parse throws out of
                        // Parse.
                        var setStreamValue = stream[4].Trim().Replace("T", " ").Replace("Z", " ");

                        m_salesReceiptAdd.TxnDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");
                    }

                    if (stream[5].Trim() != string.Empty)
                    {

                        var setStreamValue = stream[5].Trim().Replace("T", " ").Replace("Z", " ");

                        // The ship date follows the same conversion as the transaction date and is
                        // also stored as yyyy-MM-dd text.
                        m_salesReceiptAdd.ShipDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");

                    }

                    if (stream[6].Trim() != string.Empty)
                    {
                        // ShipAddress[0] is the single empty address Parse adds before reading
                        // records. A blank field leaves whatever an earlier header wrote there.
                        m_salesReceiptAdd.ShipAddress[0].Addr1 = stream[6].Trim();
                    }

                    if (stream[7].Trim() != string.Empty)
                    {
                        // Field 7 goes to the address note and sits between Addr1 from field 6 and
                        // Addr2 from field 8 in the record layout.
                        m_salesReceiptAdd.ShipAddress[0].Note = stream[7].Trim();

                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr2 = stream[8].Trim();
                    }

                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Addr3 = stream[9].Trim();
                    }

                    if (stream[10].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].City = stream[10].Trim();
                    }

                    if (stream[11].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].State = stream[11].Trim();
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].PostalCode = stream[12].Trim();
                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        m_salesReceiptAdd.ShipAddress[0].Country = stream[13].Trim();
                    }
                    if (stream[21].Trim() != string.Empty)
                    {
                        // Field 21 is the adjustment amount that AddeBay2Shipping posts on the
                        // discount item line. It is stored as raw text, and Convert.ToDecimal
                        // later accepts the surrounding whitespace.
                        this.AmountAdjusted = stream[21].ToString();
                    }
                    if (stream[18].Trim() != string.Empty) // Item Service Cost
                    {
                        // Stored for AddeBay2Shipping, which posts it as the amount of the
                        // shipping item line once all records have been read.
                        this.serviceCost = stream[18].ToString();
                    }
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    // Mirrors the sales receipt branch field for field but writes to the sales
                    // order, so any change to the record layout has to be made in all three
                    // branches.
                    m_salesOrderAdd.SalesOrderLineAdd.Clear();
                    if (stream[2].Trim() != string.Empty)
                    {
                        CustomerQuery(stream);
                        m_salesOrderAdd.CustomerRef.FullName = stream[2].Trim();
                    }

                    if (stream[3].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.RefNumber = stream[3].Trim();
                        RefNumber = stream[3].Trim();
                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_salesOrderAdd.RefNumber = null;
                        RefNumber = null;
                    }

                    if (stream[4].Trim() != string.Empty)
                    {
                        var setStreamValue = stream[4].Trim().Replace("T", " ").Replace("Z", " ");

                        m_salesOrderAdd.TxnDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");
                    }

                    if (stream[5].Trim() != string.Empty)
                    {
                        var setStreamValue = stream[5].Trim().Replace("T", " ").Replace("Z", " ");

                        m_salesOrderAdd.ShipDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");
                    }

                    if (stream[6].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr1 = stream[6].Trim();
                    }

                    if (stream[7].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Note = stream[7].Trim();
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr2 = stream[8].Trim();
                    }

                    if (stream[9].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Addr3 = stream[9].Trim();
                    }

                    if (stream[10].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].City = stream[10].Trim();
                    }

                    if (stream[11].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].State = stream[11].Trim();
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].PostalCode = stream[12].Trim();
                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        m_salesOrderAdd.ShipAddress[0].Country = stream[13].Trim();
                    }
                    if (stream[21].Trim() != string.Empty)
                    {
                        this.AmountAdjusted = stream[21].ToString();
                    }
                    if (stream[18].Trim() != string.Empty) // Item Service Cost
                    {
                        this.serviceCost = stream[18].ToString();
                    }
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    // The same field layout again, written to the invoice, including the customer
                    // lookup, the auto-numbering override and the two stored amounts.
                    m_invoiceAdd.InvoiceLineAdd.Clear();
                    if (stream[2].Trim() != string.Empty)
                    {
                        CustomerQuery(stream);
                        m_invoiceAdd.CustomerRef.FullName = stream[2].Trim();
                    }

                    if (stream[3].Trim() != string.Empty)
                    {
                        m_invoiceAdd.RefNumber = stream[3].Trim();
                        RefNumber = stream[3].Trim();
                    }
                    if (CommonUtilities.GetInstance().IsAutoNumbering)
                    {
                        m_invoiceAdd.RefNumber = null;
                        RefNumber = null;
                    }

                    if (stream[4].Trim() != string.Empty)
                    {
                        var setStreamValue = stream[4].Trim().Replace("T", " ").Replace("Z", " ");

                        m_invoiceAdd.TxnDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");
                    }

                    if (stream[5].Trim() != string.Empty)
                    {
                        var setStreamValue = stream[5].Trim().Replace("T", " ").Replace("Z", " ");

                        m_invoiceAdd.ShipDate = setStreamValue == string.Empty ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(setStreamValue).ToString("yyyy-MM-dd");
                    }

                    if (stream[6].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr1 = stream[6].Trim();
                    }

                    if (stream[7].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Note = stream[7].Trim();
                    }
                    if (stream[8].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr2 = stream[8].Trim();
                    }

                    if (stream[9].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Addr3 = stream[9].Trim();
                    }

                    if (stream[10].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].City = stream[10].Trim();
                    }

                    if (stream[11].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].State = stream[11].Trim();
                    }

                    if (stream[12].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].PostalCode = stream[12].Trim();
                    }
                    if (stream[13].Trim() != string.Empty)
                    {
                        m_invoiceAdd.ShipAddress[0].Country = stream[13].Trim();
                    }
                    if (stream[21].Trim() != string.Empty)
                    {
                        this.AmountAdjusted = stream[21].ToString();
                    }
                    if (stream[18].Trim() != string.Empty) // Item Service Cost
                    {
                        this.serviceCost = stream[18].ToString();
                    }
                }
                // Returns true whenever the record is long enough, even if the clicked item
                // matched none of the three kinds, so the failure exception in Parse is never
                // raised from here.
                return true;
            }
            else
            {
                throw new Exception("Attachment is not in correct format.");
            }
        }

        void CreateItem(string[] stream)
        {

            // Creates each level of a colon-separated item path that an item query does not find,
            // top level first, so a parent exists before its child is added. Every exception from
            // a lookup, an add or a malformed response ends up logged, so a failed item never
            // stops the line that called this method.
            try
            {
                DataProcessingBlocks.DefaultAccountSettings objDefAccountSettings = new DataProcessingBlocks.DefaultAccountSettings();
                // The default account settings give the item kind (Type), the sales tax code and
                // the income, cost-of-goods and asset accounts used for every item created here.
                objDefAccountSettings = objDefAccountSettings.GetDefaultAccountSettings();
                string itemString = stream[3].Trim();
                // The 15-slot array is only kept when the name has no colon: slot 0 holds the
                // name, and the other slots stay null and are skipped. With colons, Split supplies
                // one entry per level, so Parts:Bolts:M6 gives three levels.
                string[] itemNameArray = new string[15];
                if (itemString.Contains(":"))
                {
                    itemNameArray = itemString.Split(':');
                }
                else
                    itemNameArray[0] = stream[3].Trim();
                for (int i = 0; i < itemNameArray.Length; i++)
                {
                    // Empty levels, as from Parts::Bolts or a trailing colon, are skipped. Later
                    // levels still include them in their full path and parent name.
                    if (itemNameArray[i] != null && itemNameArray[i] != string.Empty)
                    {
                        //Set field value for FullName
                        XmlDocument inputXMLDoc = new XmlDocument();
                        inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
                        // The processing instruction carries the qbXML version from
                        // CommonUtilities.SuportedVersion, as every request built in this class
                        // does.
                        inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                        XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
                        inputXMLDoc.AppendChild(qbXML);
                        XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
                        qbXML.AppendChild(qbXMLMsgsRq);
                        // stopOnError tells the request processor to stop at the first failing
                        // request in the message set; each set here holds a single request.
                        qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                        XmlElement itemQueryRq = inputXMLDoc.CreateElement("ItemQueryRq");
                        qbXMLMsgsRq.AppendChild(itemQueryRq);
                        itemQueryRq.SetAttribute("requestID", "1");

                        // For Parts:Bolts:M6 the query at i = 1 asks for Parts:Bolts and the one
                        // at i = 2 for Parts:Bolts:M6.
                        XmlElement itemFullName = inputXMLDoc.CreateElement("FullName");
                        // Each level is looked up by its full path, so a same-named item
                        // elsewhere does not count as existing.
                        itemFullName.InnerText = string.Join(":", itemNameArray, 0, i + 1);
                        itemQueryRq.AppendChild(itemFullName);
                        //End

                        string inputXML;
                        inputXML = inputXMLDoc.OuterXml;
                        string resp = string.Empty;
                        try
                        {
                            try
                            {
                                // Ends whatever session the shared ticket holds, ignoring any
                                // failure, then begins a new one on CompanyFileName and stores its
                                // ticket back in CommonUtilities. Every request in this class ends
                                // the previous session and begins a new one before sending, so the
                                // shared ticket always belongs to the latest call.
                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            }
                            catch
                            {
                            }
                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                            resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);
                        }
                        catch (Exception exc)
                        {
                            CommonUtilities.WriteErrorLog(exc.Message);
                            CommonUtilities.WriteErrorLog(exc.StackTrace);
                        }
                        finally
                        {
                            // Runs in finally, so a response is read even when the request logged
                            // an exception. An empty response means nothing came back, and no item
                            // is created for this level.
                            if (resp != string.Empty)
                            {
                                XmlDocument responseDoc = new XmlDocument();
                                responseDoc.LoadXml(resp);
                                string statusSeverity = string.Empty;
                                foreach (XmlNode node in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemQueryRs"))
                                {
                                    // With a single ItemQueryRq the loop sees one status. A
                                    // missing statusSeverity attribute throws, which the outer
                                    // handler catches, ending the remaining levels.
                                    statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                                }
                                responseDoc.RemoveAll();

                                // Both Error and Warn count as not found. Any other severity, such
                                // as Info for a match, leaves the item as it is.
                                if (statusSeverity == "Error" || statusSeverity == "Warn")
                                {
                                    // The item kind comes from the default settings; a Type other
                                    // than NonInventoryPart, Service or InventoryPart creates
                                    // nothing.
                                    if (objDefAccountSettings.Type == "NonInventoryPart")
                                    {
                                        #region Non-InventoryPart
                                        //Set field value for FullName
                                        XmlDocument inputXMLDocAddREQ = new XmlDocument();
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateXmlDeclaration("1.0", null, null));
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                        XmlElement qbXMLAddREQ = inputXMLDocAddREQ.CreateElement("QBXML");
                                        inputXMLDocAddREQ.AppendChild(qbXMLAddREQ);
                                        XmlElement qbXMLMsgsRqAddReSq = inputXMLDocAddREQ.CreateElement("QBXMLMsgsRq");
                                        qbXMLAddREQ.AppendChild(qbXMLMsgsRqAddReSq);
                                        qbXMLMsgsRqAddReSq.SetAttribute("onError", "stopOnError");
                                        XmlElement ItemNonInventoryAddRq = inputXMLDocAddREQ.CreateElement("ItemNonInventoryAddRq");
                                        qbXMLMsgsRqAddReSq.AppendChild(ItemNonInventoryAddRq);
                                        ItemNonInventoryAddRq.SetAttribute("requestID", "1");
                                        XmlElement CustomerAdd = inputXMLDocAddREQ.CreateElement("ItemNonInventoryAdd");
                                        ItemNonInventoryAddRq.AppendChild(CustomerAdd);

                                        XmlElement Name = inputXMLDocAddREQ.CreateElement("Name");
                                        // Name holds only this level's own text. The path above it
                                        // goes in ParentRef.
                                        Name.InnerText = itemNameArray[i];
                                        CustomerAdd.AppendChild(Name);

                                        // Level 1 gets its parent's single name, and level 2 gets
                                        // the two-part path: M6 at i = 2 gets ParentRef
                                        // Parts:Bolts. Level 0 is added at the top, and levels
                                        // from index 3 on are added without a ParentRef.
                                        if (i > 0 && i <= 2)
                                        {
                                            if (itemNameArray[i] != null && itemNameArray[i] != string.Empty)
                                            {
                                                XmlElement parentRef = inputXMLDocAddREQ.CreateElement("ParentRef");
                                                CustomerAdd.AppendChild(parentRef);
                                                if (i == 2)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 2] + ":" + itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }
                                                else if (i == 1)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }
                                            }
                                        }
                                        // The default tax code is sent only when it is non-empty
                                        // and shorter than four characters; otherwise the item is
                                        // added without SalesTaxCodeRef.
                                        if (objDefAccountSettings.TaxCode != string.Empty && objDefAccountSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCodeRef = inputXMLDocAddREQ.CreateElement("SalesTaxCodeRef");
                                            CustomerAdd.AppendChild(salesTaxCodeRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.TaxCode;
                                            salesTaxCodeRef.AppendChild(FullName);
                                        }
                                        // SalesOrPurchase is appended only after a child has been
                                        // put in it, so a line with no description, no price and
                                        // no income account sends no empty block.
                                        XmlElement SalesOrPurchase = inputXMLDocAddREQ.CreateElement("SalesOrPurchase");
                                        bool IsSalesOrPurchaseExists = false;
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement Desc = inputXMLDocAddREQ.CreateElement("Desc");
                                            Desc.InnerText = stream[4].Trim().ToString();
                                            SalesOrPurchase.AppendChild(Desc);
                                            IsSalesOrPurchaseExists = true;
                                        }

                                        // Price comes from the record's raw field 6, the same text
                                        // AddeBay2 uses for the line rate, and is not converted
                                        // from gross to net here.
                                        if (stream[6].Trim() != string.Empty)
                                        {
                                            XmlElement Price = inputXMLDocAddREQ.CreateElement("Price");
                                            Price.InnerText = stream[6].Trim();
                                            SalesOrPurchase.AppendChild(Price);
                                            IsSalesOrPurchaseExists = true;
                                        }
                                        if (objDefAccountSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement accountRef = inputXMLDocAddREQ.CreateElement("AccountRef");
                                            SalesOrPurchase.AppendChild(accountRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.IncomeAccount;
                                            accountRef.AppendChild(FullName);
                                            IsSalesOrPurchaseExists = true;
                                        }
                                        if (IsSalesOrPurchaseExists)
                                        {
                                            CustomerAdd.AppendChild(SalesOrPurchase);
                                        }

                                        string inputXMLAddREQ;
                                        inputXMLAddREQ = inputXMLDocAddREQ.OuterXml;
                                        string respAdd = string.Empty;

                                        try
                                        {
                                            try
                                            {
                                                // Same session pattern as the lookup above. A thrown
                                                // error is logged, and the loop goes on to the next
                                                // level.
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {
                                            }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            respAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLAddREQ);
                                        }
                                        catch (Exception exc)
                                        {
                                            CommonUtilities.WriteErrorLog(exc.Message);
                                            CommonUtilities.WriteErrorLog(exc.StackTrace);
                                        }

                                        #endregion
                                    }
                                    else if (objDefAccountSettings.Type == "Service")
                                    {
                                        #region Service

                                        //Set field value for FullName
                                        XmlDocument inputXMLDocAddREQ = new XmlDocument();
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateXmlDeclaration("1.0", null, null));
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                        XmlElement qbXMLAddREQ = inputXMLDocAddREQ.CreateElement("QBXML");
                                        inputXMLDocAddREQ.AppendChild(qbXMLAddREQ);
                                        XmlElement qbXMLMsgsRqAddReSq = inputXMLDocAddREQ.CreateElement("QBXMLMsgsRq");
                                        qbXMLAddREQ.AppendChild(qbXMLMsgsRqAddReSq);
                                        qbXMLMsgsRqAddReSq.SetAttribute("onError", "stopOnError");
                                        // Built exactly like the non-inventory request except for
                                        // the ItemServiceAddRq and ItemServiceAdd element names.
                                        XmlElement ItemServiceAddRq = inputXMLDocAddREQ.CreateElement("ItemServiceAddRq");
                                        qbXMLMsgsRqAddReSq.AppendChild(ItemServiceAddRq);
                                        ItemServiceAddRq.SetAttribute("requestID", "1");
                                        XmlElement CustomerAdd = inputXMLDocAddREQ.CreateElement("ItemServiceAdd");
                                        ItemServiceAddRq.AppendChild(CustomerAdd);

                                        XmlElement Name = inputXMLDocAddREQ.CreateElement("Name");
                                        Name.InnerText = itemNameArray[i];
                                        CustomerAdd.AppendChild(Name);

                                        if (i > 0 && i <= 2)
                                        {
                                            if (itemNameArray[i] != null && itemNameArray[i] != string.Empty)
                                            {
                                                XmlElement parentRef = inputXMLDocAddREQ.CreateElement("ParentRef");
                                                CustomerAdd.AppendChild(parentRef);
                                                if (i == 2)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 2] + ":" + itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }
                                                else if (i == 1)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }

                                            }
                                        }
                                        if (objDefAccountSettings.TaxCode != string.Empty && objDefAccountSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCodeRef = inputXMLDocAddREQ.CreateElement("SalesTaxCodeRef");
                                            CustomerAdd.AppendChild(salesTaxCodeRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.TaxCode;
                                            salesTaxCodeRef.AppendChild(FullName);
                                        }
                                        XmlElement SalesOrPurchase = inputXMLDocAddREQ.CreateElement("SalesOrPurchase");
                                        bool IsSalesOrPurchaseExists = false;
                                        // Description, price and income account again sit inside
                                        // SalesOrPurchase, which is appended only when it has a
                                        // child.
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement Desc = inputXMLDocAddREQ.CreateElement("Desc");
                                            Desc.InnerText = stream[4].Trim();
                                            SalesOrPurchase.AppendChild(Desc);
                                            IsSalesOrPurchaseExists = true;
                                        }

                                        if (stream[6].Trim() != string.Empty)
                                        {
                                            XmlElement Price = inputXMLDocAddREQ.CreateElement("Price");
                                            Price.InnerText = stream[6].Trim();
                                            SalesOrPurchase.AppendChild(Price);
                                            IsSalesOrPurchaseExists = true;
                                        }
                                        if (objDefAccountSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement accountRef = inputXMLDocAddREQ.CreateElement("AccountRef");
                                            SalesOrPurchase.AppendChild(accountRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.IncomeAccount;
                                            accountRef.AppendChild(FullName);
                                            IsSalesOrPurchaseExists = true;
                                        }
                                        if (IsSalesOrPurchaseExists)
                                        {
                                            CustomerAdd.AppendChild(SalesOrPurchase);
                                        }
                                        string inputXMLAddREQ;
                                        inputXMLAddREQ = inputXMLDocAddREQ.OuterXml;
                                        string respAdd = string.Empty;

                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {
                                            }
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            respAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLAddREQ);
                                        }
                                        catch (Exception exc)
                                        {
                                            CommonUtilities.WriteErrorLog(exc.Message);
                                            CommonUtilities.WriteErrorLog(exc.StackTrace);
                                        }

                                        #endregion
                                    }
                                    else if (objDefAccountSettings.Type == "InventoryPart")
                                    {
                                        #region Inventory Part
                                        //Set field value for FullName
                                        XmlDocument inputXMLDocAddREQ = new XmlDocument();
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateXmlDeclaration("1.0", null, null));
                                        inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                                        XmlElement qbXMLAddREQ = inputXMLDocAddREQ.CreateElement("QBXML");
                                        inputXMLDocAddREQ.AppendChild(qbXMLAddREQ);
                                        XmlElement qbXMLMsgsRqAddReSq = inputXMLDocAddREQ.CreateElement("QBXMLMsgsRq");
                                        qbXMLAddREQ.AppendChild(qbXMLMsgsRqAddReSq);
                                        qbXMLMsgsRqAddReSq.SetAttribute("onError", "stopOnError");
                                        // Inventory items are requested with ItemInventoryAddRq.
                                        // Unlike the other two kinds, they carry description,
                                        // price and accounts directly on ItemInventoryAdd.
                                        XmlElement ItemInventoryAddRq = inputXMLDocAddREQ.CreateElement("ItemInventoryAddRq");
                                        qbXMLMsgsRqAddReSq.AppendChild(ItemInventoryAddRq);
                                        ItemInventoryAddRq.SetAttribute("requestID", "1");
                                        XmlElement CustomerAdd = inputXMLDocAddREQ.CreateElement("ItemInventoryAdd");
                                        ItemInventoryAddRq.AppendChild(CustomerAdd);

                                        XmlElement Name = inputXMLDocAddREQ.CreateElement("Name");
                                        Name.InnerText = itemNameArray[i];
                                        CustomerAdd.AppendChild(Name);

                                        if (i > 0 && i <= 2)
                                        {
                                            if (itemNameArray[i] != null && itemNameArray[i] != string.Empty)
                                            {
                                                XmlElement parentRef = inputXMLDocAddREQ.CreateElement("ParentRef");
                                                CustomerAdd.AppendChild(parentRef);
                                                if (i == 2)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 2] + ":" + itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }
                                                else if (i == 1)
                                                {
                                                    XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                                    FullName.InnerText = itemNameArray[i - 1];
                                                    parentRef.AppendChild(FullName);
                                                }

                                            }
                                        }
                                        if (objDefAccountSettings.TaxCode != string.Empty && objDefAccountSettings.TaxCode.Length < 4)
                                        {
                                            XmlElement salesTaxCodeRef = inputXMLDocAddREQ.CreateElement("SalesTaxCodeRef");
                                            CustomerAdd.AppendChild(salesTaxCodeRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.TaxCode;
                                            salesTaxCodeRef.AppendChild(FullName);
                                        }

                                        // SalesDesc and SalesPrice take fields 4 and 6 unchanged,
                                        // each only when it is non-blank.
                                        if (stream[4].Trim() != string.Empty)
                                        {
                                            XmlElement SalesDesc = inputXMLDocAddREQ.CreateElement("SalesDesc");
                                            SalesDesc.InnerText = stream[4].Trim();
                                            CustomerAdd.AppendChild(SalesDesc);
                                        }

                                        if (stream[6].Trim() != string.Empty)
                                        {
                                            XmlElement SalesPrice = inputXMLDocAddREQ.CreateElement("SalesPrice");
                                            SalesPrice.InnerText = stream[6].Trim();
                                            CustomerAdd.AppendChild(SalesPrice);
                                        }
                                        if (objDefAccountSettings.IncomeAccount != string.Empty)
                                        {
                                            XmlElement incomeAccountRef = inputXMLDocAddREQ.CreateElement("IncomeAccountRef");
                                            CustomerAdd.AppendChild(incomeAccountRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.IncomeAccount;
                                            incomeAccountRef.AppendChild(FullName);
                                        }
                                        // The cost-of-goods and asset accounts are sent only for
                                        // inventory items, each only when the default settings
                                        // give one.
                                        if (objDefAccountSettings.COGSAccount != string.Empty)
                                        {
                                            XmlElement cogsAccountRef = inputXMLDocAddREQ.CreateElement("COGSAccountRef");
                                            CustomerAdd.AppendChild(cogsAccountRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.COGSAccount;
                                            cogsAccountRef.AppendChild(FullName);
                                        }
                                        if (objDefAccountSettings.AssetAccount != string.Empty)
                                        {
                                            XmlElement AssetAccountRef = inputXMLDocAddREQ.CreateElement("AssetAccountRef");
                                            CustomerAdd.AppendChild(AssetAccountRef);
                                            XmlElement FullName = inputXMLDocAddREQ.CreateElement("FullName");
                                            FullName.InnerText = objDefAccountSettings.AssetAccount;
                                            AssetAccountRef.AppendChild(FullName);
                                        }

                                        string inputXMLAddREQ;
                                        inputXMLAddREQ = inputXMLDocAddREQ.OuterXml;
                                        string respAdd = string.Empty;

                                        try
                                        {
                                            try
                                            {
                                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                                            }
                                            catch
                                            {
                                            }
                                            // A failure here is logged, and the loop moves on to
                                            // the next level, whose ParentRef then names an item
                                            // that may not exist.
                                            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                            respAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLAddREQ);
                                        }
                                        catch (Exception exc)
                                        {
                                            CommonUtilities.WriteErrorLog(exc.Message);
                                            CommonUtilities.WriteErrorLog(exc.StackTrace);
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Anything thrown outside the inner request handlers ends the remaining levels for
                // this line but is only logged. The caller still sets ItemRef to the full name.
                CommonUtilities.WriteErrorLog(e.Message.ToString());
                CommonUtilities.WriteErrorLog(e.StackTrace.ToString());
            }
        }
        /// <summary>
        /// This method is used for adding the items in the transaction entity and to
        ///             convert the price from gross to net if it is in Gross condition and having tax code
        /// </summary>
        /// <param name="stream"></param>
        /// The value of the particular message is passed to here
        /// <returns></returns>
        bool AddeBay2(string[] stream)
        {

            // Settings are read again for every item record. GrossToNet and TaxCode decide whether
            // the line price is converted from gross to net.
            DataProcessingBlocks.DefaultAccountSettings objDefAccountSettings = new DataProcessingBlocks.DefaultAccountSettings();
            objDefAccountSettings = objDefAccountSettings.GetDefaultAccountSettings();
            string salesTaxRate = string.Empty;
            string salesTaxFullName = string.Empty;

            // A rate is looked up only when GrossToNet is "1" and a default tax code exists: the
            // code gives an item sales tax full name, and that name gives the rate text. An empty
            // rate leaves the price untouched.
            if (objDefAccountSettings.GrossToNet == "1" && objDefAccountSettings.TaxCode != string.Empty)
            {
                salesTaxFullName = QBCommonUtilities.GetItemSaleTaxFullName(CommonUtilities.GetInstance().CompanyFile, objDefAccountSettings.TaxCode);
                salesTaxRate = QBCommonUtilities.GetTaxRateFromSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, salesTaxFullName);
            }
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                SalesReceiptLineAdd salesReceiptLineItem = new SalesReceiptLineAdd();
                // Other1 takes field 2, and only when field 1 is non-blank.
                if (stream[1].Trim() != string.Empty)
                {
                    salesReceiptLineItem.Other1 = stream[2].Trim();
                }
                if (stream[3].Trim() != string.Empty)
                {
                    // The item path is cut to its first 31 characters and written back into
                    // stream[3], so CreateItem and ItemRef use the same shortened name. The limit
                    // applies to the whole colon path, so a long last level loses its end.
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    // CreateItem runs before ItemRef is set, so each level of the path exists in
                    // the company file by the time the transaction refers to it.
                    CreateItem(stream);
                    salesReceiptLineItem.ItemRef.FullName = stream[3].Trim();
                }

                if (stream[4].Trim() != string.Empty)
                {
                    salesReceiptLineItem.Desc = stream[4].Trim();
                }

                if (stream[5].Trim() != string.Empty)
                {
                    // Quantity is passed on as text without parsing or checking.
                    salesReceiptLineItem.Quantity = stream[5].Trim();
                }
                if (stream[6].Trim() != string.Empty)
                {
                    // When a rate exists, AU, UK and CA company files get the gross price divided
                    // by 1 plus rate/100. For example, 110 at 10 gives 100, and 19.99 at 20 gives
                    // 16.658333…, rounded to 16.65833. Other country versions keep the gross
                    // price. The price is parsed with the current culture and the rate with the
                    // invariant culture.
                    if (salesTaxRate != string.Empty)
                    {
                        decimal rate = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(stream[6].Trim());
                            decimal tax = Convert.ToDecimal(salesTaxRate, CultureInfo.InvariantCulture);
                            rate = ratewithouttax / (1 + tax / 100);
                            // Math.Round to five places keeps more precision than the two-place
                            // amounts on shipping and discount lines. ToString formats with the
                            // current culture.
                            salesReceiptLineItem.Rate = Math.Round(rate, 5).ToString();
                        }
                        else
                            salesReceiptLineItem.Rate = stream[6].Trim();
                    }
                    else
                        salesReceiptLineItem.Rate = stream[6].Trim();
                }
                // Lines are appended in record order after the last header's clear, ahead of the
                // shipping and discount lines added later.
                m_salesReceiptAdd.SalesReceiptLineAdd.Add(salesReceiptLineItem);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                // The sales order branch repeats the receipt logic step for step on a
                // SalesOrderLineAdd.
                SalesOrderLineAdd salesOrderLineItem = new SalesOrderLineAdd();
                if (stream[1].Trim() != string.Empty)
                {
                    salesOrderLineItem.Other1 = stream[2].Trim();
                }
                if (stream[3].Trim() != string.Empty)
                {
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    CreateItem(stream);
                    salesOrderLineItem.ItemRef.FullName = stream[3].Trim();
                }

                if (stream[4].Trim() != string.Empty)
                {
                    salesOrderLineItem.Desc = stream[4].Trim();
                }

                if (stream[5].Trim() != string.Empty)
                {
                    salesOrderLineItem.Quantity = stream[5].Trim();
                }
                if (stream[6].Trim() != string.Empty)
                {
                    if (salesTaxRate != string.Empty)
                    {
                        decimal rate = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(stream[6].Trim());
                            decimal tax = Convert.ToDecimal(salesTaxRate, CultureInfo.InvariantCulture);
                            rate = ratewithouttax / (1 + tax / 100);
                            salesOrderLineItem.Rate = Math.Round(rate,5).ToString();
                        }
                        else
                            salesOrderLineItem.Rate = stream[6].Trim();
                    }
                    else
                        salesOrderLineItem.Rate = stream[6].Trim();
                }
                m_salesOrderAdd.SalesOrderLineAdd.Add(salesOrderLineItem);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                // The invoice branch repeats the same steps on an InvoiceLineAdd.
                InvoiceLineAdd salesInvoiceLineItem = new InvoiceLineAdd();
                if (stream[1].Trim() != string.Empty)
                {
                    salesInvoiceLineItem.Other1 = stream[2].Trim();
                }

                if (stream[3].Trim() != string.Empty)
                {
                    if (stream[3].Trim().Length > 31)
                    {
                        stream[3] = stream[3].Trim().Remove(31, stream[3].Trim().Length - 31);
                    }
                    CreateItem(stream);
                    salesInvoiceLineItem.ItemRef.FullName = stream[3].Trim();
                }

                if (stream[4].Trim() != string.Empty)
                {
                    salesInvoiceLineItem.Desc = stream[4].Trim();
                }

                if (stream[5].Trim() != string.Empty)
                {
                    salesInvoiceLineItem.Quantity = stream[5].Trim();
                }
                if (stream[6].Trim() != string.Empty)
                {
                    if (salesTaxRate != string.Empty)
                    {
                        decimal rate = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(stream[6].Trim());
                            decimal tax = Convert.ToDecimal(salesTaxRate, CultureInfo.InvariantCulture);
                            rate = ratewithouttax / (1 + tax / 100);
                            salesInvoiceLineItem.Rate = Math.Round(rate, 5).ToString();
                        }
                        else
                            salesInvoiceLineItem.Rate = stream[6].Trim();
                    }
                    else
                        salesInvoiceLineItem.Rate = stream[6].Trim();
                }
                m_invoiceAdd.InvoiceLineAdd.Add(salesInvoiceLineItem);
            }
            // Always true, so Parse's failure message for item records is never raised from here.
            // Parse errors in Convert.ToDecimal propagate instead.
            return true;
        }
        /// <summary>
        /// This method is also used for adding the items in the transaction entity with
        ///             discount and shipping values
        /// </summary>
        /// <returns></returns>
        bool AddeBay2Shipping()
        {
            // Runs once per attachment after every record, using the last values the header
            // records left in serviceCost and AmountAdjusted. It appends the shipping line and
            // then the discount line, each only when its amount is non-zero and its item is named.
            string taxRate = string.Empty;
            string salesTaxFullName = string.Empty;
            DataProcessingBlocks.DefaultAccountSettings objDefAccountSettings = new DataProcessingBlocks.DefaultAccountSettings();
            objDefAccountSettings = objDefAccountSettings.GetDefaultAccountSettings();
            // For shipping, the tax rate comes from the sales tax code of the shipping item
            // itself, looked up by GetSalesTaxCode, not from the default code that item lines use.
            // An item without a code leaves taxRate empty.
            if (objDefAccountSettings.GrossToNet == "1")
            {
                string taxCode = GetSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, ShippingItem.Trim());
                if (taxCode.Trim() != string.Empty)
                {
                    salesTaxFullName = QBCommonUtilities.GetItemSaleTaxFullName(CommonUtilities.GetInstance().CompanyFile, taxCode.Trim());
                    taxRate = QBCommonUtilities.GetTaxRateFromSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, salesTaxFullName);
                }
            }
            // A blank, zero or unset amount, or a blank item name, skips the line. Text that is
            // not a number throws from Convert.ToDecimal.
            if (serviceCost != null && serviceCost.Trim() != string.Empty && Convert.ToDecimal(serviceCost) != 0 && ShippingItem != null && ShippingItem.Trim() != string.Empty)
            {
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    SalesReceiptLineAdd salesReceiptLineItem = new SalesReceiptLineAdd();
                    salesReceiptLineItem.ItemRef.FullName = ShippingItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        // The conversion matches the item lines but keeps two decimals: 11.00 at
                        // 10 gives 10.00, and 12.50 at 12.5 gives 11.111…, written as 11.11.
                        // Outside AU, UK and CA the cost is posted as given.
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(serviceCost.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(serviceCost);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        // Without a rate, the cost is posted unconverted and formatted to two
                        // decimals with the current culture's separator.
                        decimal amount1 = Convert.ToDecimal(serviceCost);
                        salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                    }
                    // The shipping line follows all item lines.
                    m_salesReceiptAdd.SalesReceiptLineAdd.Add(salesReceiptLineItem);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    SalesOrderLineAdd salesReceiptLineItem = new SalesOrderLineAdd();
                    salesReceiptLineItem.ItemRef.FullName = ShippingItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(serviceCost.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(serviceCost);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        decimal amount1 = Convert.ToDecimal(serviceCost);
                        salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                    }
                    m_salesOrderAdd.SalesOrderLineAdd.Add(salesReceiptLineItem);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    InvoiceLineAdd salesReceiptLineItem = new InvoiceLineAdd();
                    salesReceiptLineItem.ItemRef.FullName = ShippingItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(serviceCost.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(serviceCost);
                            salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        decimal amount1 = Convert.ToDecimal(serviceCost);
                        salesReceiptLineItem.Amount = string.Format("{0:0.00}", amount1);
                    }
                    m_invoiceAdd.InvoiceLineAdd.Add(salesReceiptLineItem);
                }
            }
            if (objDefAccountSettings.GrossToNet == "1")
            {
                // If the discount item has no tax code, taxRate stays empty and the amount is not
                // converted.
                taxRate = string.Empty;
                string taxCode = GetSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, DiscountItem.Trim());
                if (taxCode.Trim() != string.Empty)
                {
                    salesTaxFullName = QBCommonUtilities.GetItemSaleTaxFullName(CommonUtilities.GetInstance().CompanyFile, taxCode.Trim());
                    taxRate = QBCommonUtilities.GetTaxRateFromSalesTaxCode(CommonUtilities.GetInstance().CompanyFile, salesTaxFullName);
                }
            }
            // Same rules as for shipping. The amount keeps its sign, so -5.50 at a rate of 10
            // becomes -5.00.
            if (AmountAdjusted != null && AmountAdjusted.Trim() != string.Empty && Convert.ToDecimal(AmountAdjusted) != 0 && DiscountItem != null && DiscountItem.Trim() != string.Empty)
            {
                if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                {
                    SalesReceiptLineAdd objsales = new SalesReceiptLineAdd();
                    objsales.ItemRef.FullName = DiscountItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(AmountAdjusted.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            objsales.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                            objsales.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                        objsales.Amount = string.Format("{0:0.00}", amount1);
                    }
                    // The discount line is appended last, after the shipping line.
                    m_salesReceiptAdd.SalesReceiptLineAdd.Add(objsales);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                {
                    SalesOrderLineAdd objsales = new SalesOrderLineAdd();
                    objsales.ItemRef.FullName = DiscountItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(AmountAdjusted.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            objsales.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                            objsales.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                        objsales.Amount = string.Format("{0:0.00}", amount1);
                    }
                    m_salesOrderAdd.SalesOrderLineAdd.Add(objsales);
                }
                else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                {
                    InvoiceLineAdd objsales = new InvoiceLineAdd();
                    objsales.ItemRef.FullName = DiscountItem;
                    if (taxRate != string.Empty)
                    {
                        decimal amount = new decimal();
                        if (CommonUtilities.GetInstance().CountryVersion == "AU" || CommonUtilities.GetInstance().CountryVersion == "UK" || CommonUtilities.GetInstance().CountryVersion == "CA")
                        {
                            decimal ratewithouttax = Convert.ToDecimal(AmountAdjusted.Trim());
                            decimal tax = Convert.ToDecimal(taxRate, CultureInfo.InvariantCulture);
                            amount = ratewithouttax / (1 + tax / 100);
                            objsales.Amount = string.Format("{0:0.00}", amount);
                        }
                        else
                        {
                            decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                            objsales.Amount = string.Format("{0:0.00}", amount1);
                        }
                    }
                    else
                    {
                        decimal amount1 = Convert.ToDecimal(AmountAdjusted);
                        objsales.Amount = string.Format("{0:0.00}", amount1);
                    }
                    m_invoiceAdd.InvoiceLineAdd.Add(objsales);
                }
            }
            return true;
        }
        /// <summary>
        /// This method is used for message parsing
        /// </summary>
        /// <param name="attachmentContent">
        /// This is having the value for the particular attachment to upload data to
        ///         quickbook
        /// </param>
        public void Parse(string attachmentContent, string appName)
        {
            QuickBooks Export = new QuickBooks(m_messageId);
            // CompanyFileName must be set before the first record, because CustomerQuery and
            // CreateItem begin their sessions on it.
            this.CompanyFileName = appName;
            // One empty address is put on the transaction so header records can write to
            // ShipAddress[0]. This needs the object the messageID constructor created; otherwise
            // the assignment throws.
            QuickBookEntities.ShipAddress objSeShipAddress = new QuickBookEntities.ShipAddress();
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
            {
                m_salesReceiptAdd.ShipAddress = new System.Collections.ObjectModel.Collection<QuickBookEntities.ShipAddress>();
                m_salesReceiptAdd.ShipAddress.Add(objSeShipAddress);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
            {
                m_salesOrderAdd.ShipAddress = new System.Collections.ObjectModel.Collection<QuickBookEntities.ShipAddress>();
                m_salesOrderAdd.ShipAddress.Add(objSeShipAddress);
            }
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
            {
                m_invoiceAdd.ShipAddress = new System.Collections.ObjectModel.Collection<QuickBookEntities.ShipAddress>();
                m_invoiceAdd.ShipAddress.Add(objSeShipAddress);
            }
            
            // Parsing starts after the first line break, so the first line is skipped. With no
            // line break at all, IndexOf gives -1, startIndex becomes 0, and the whole text is
            // parsed as one record.
            int startIndex = attachmentContent.IndexOf("\n") + "\n".Length;
            int intIndex = attachmentContent.IndexOf("\n", startIndex);

            // A last line without a trailing line break ends at the end of the text.
            intIndex = intIndex == -1 ? attachmentContent.Length : intIndex;
            string description = string.Empty;
            int failedCount = 0;
            int passedCount = 0;
            // An empty table, handed unchanged to DisplaySummary.
            DataTable dtDisplaySummary = new DataTable();
            while (intIndex <= attachmentContent.Length)
            {
                // Fields are split on every | with no quoting. A Windows line ending leaves \r on
                // the last field, which the Trim calls on each field ignore.
                string[] stream = attachmentContent.Substring(startIndex, intIndex - startIndex).Split("|".ToCharArray());
                // The tag in field 0 is matched exactly after trimming; records with any other tag
                // are skipped without error.
                if (stream[0].Trim().Equals("eBay1"))
                {
                    if (!AddeBay1(stream))
                    {
                        throw new Exception("Error in parsing eBay stream in the attachment.");
                    }
                    
                }
                else if (stream[0].Trim().Equals("eBay2"))
                {
                    if (!AddeBay2(stream))
                    {
                        throw new Exception("Error in parsing the eBay Item stream in the attachment.");
                    }
                }
              

                // Moves past the line break. For text that ends in a line break, the next start
                // equals the length, and the loop stops without an empty record.
                startIndex = intIndex + "\n".Length;

                if (startIndex >= attachmentContent.Length)
                { 
                    break;
                }
                else
                {
                    intIndex = attachmentContent.IndexOf("\n", startIndex);
                    intIndex = intIndex == -1 ? attachmentContent.Length : intIndex;
                }
            }
            // Shipping and discount lines are added once, after all records, so they come last in
            // the transaction.
            AddeBay2Shipping();
            // A null RefNumber means auto numbering is on, and an empty one means no header gave
            // one. No duplicate lookup is done and the transaction is always added.
            if (string.IsNullOrEmpty(RefNumber))
            {
                // Adds a new transaction; description collects any error text from the response.
                if (!ExportToQuickBooks(ref description, appName))
                {
                    failedCount = failedCount + 1;
                }
                else
                {
                    passedCount = passedCount + 1;
                }
            }
            else
            {
                // Only a non-empty RefNumber reaches this branch.
                if (RefNumber != string.Empty)
                {
                    // Looks for an existing transaction with this number in
                    // CommonUtilities.CompanyFile. An empty table, which is also returned when the
                    // lookup fails, leads to an add, and one entry leads to a modify.
                    Hashtable htResult = CheckAndGetIDExistsInQuickBooks(RefNumber, CommonUtilities.GetInstance().CompanyFile);
                    if (htResult.Count == 0)
                    {
                        if (!ExportToQuickBooks(ref description, appName))
                        {
                            failedCount = failedCount + 1;
                        }
                        else
                        {
                            passedCount = passedCount + 1;
                        }
                    }
                    else if (htResult.Count > 0)
                    {
                        string txnID = string.Empty;
                        string EditSequence = string.Empty;
                        string requestText = string.Empty;
                        // The table has at most one entry, so the loop just copies its TxnID and
                        // EditSequence.
                        foreach (DictionaryEntry objEntry in htResult)
                        {
                            txnID = objEntry.Key.ToString();
                            EditSequence = objEntry.Value.ToString();
                        }
                        // Sends the modify with row number 1, using the TxnID and EditSequence the
                        // lookup just returned.
                        if (!UpdateSalesRecieptQuickBooks(ref description, ref requestText, 1, CommonUtilities.GetInstance().CompanyFile, txnID, EditSequence))
                        {
                            failedCount = failedCount + 1;
                        }
                        else
                        {
                            passedCount = passedCount + 1;
                        }
                    }
                }
            }
            StringBuilder statusMessage = new StringBuilder();
            // The collected error text; it stays empty when the request succeeded and reported no
            // errors.
            statusMessage.Append(description);

            // Inbound runs log the status and count the message once in the shared failure or
            // processed total. Interactive runs show the summary instead.
            if (CommonUtilities.GetInstance().IsInboundFlag)
            {
                CommonUtilities.WriteErrorLog(statusMessage.ToString());
                if (failedCount > 0)
                {
                    CommonUtilities.GetInstance().FailureCount = CommonUtilities.GetInstance().FailureCount + 1;
                }
                else if (passedCount > 0)
                {
                    CommonUtilities.GetInstance().ProcessedCount = CommonUtilities.GetInstance().ProcessedCount + 1;
                }
            }
            else
            {
                CommonUtilities.GetInstance().DisplaySummary(failedCount, passedCount, statusMessage, dtDisplaySummary, 0);
            }
            // Exactly one of the two counters is 1 after the branches above. The message and its
            // attachment are therefore marked either import-failed, with the description logged,
            // or imported.
            if (failedCount > 0)
            {
                new EDI.Message.MessageController().ChangeMessageStatus(m_messageId, EDI.Constant.Constants.MessageStatus.IMPORTFAILED);
                new EDI.Message.MessageController().ChangeAttachmentStatus(m_messageId, EDI.Constant.Constants.MessageStatus.IMPORTFAILED);
                CommonUtilities.WriteErrorLog(description);
            }
            else
            {
                new EDI.Message.MessageController().ChangeMessageStatus(m_messageId, EDI.Constant.Constants.MessageStatus.IMPORTED);
                new EDI.Message.MessageController().ChangeAttachmentStatus(m_messageId, EDI.Constant.Constants.MessageStatus.IMPORTED);
            }
           
           
        }

        public bool ExportToQuickBooks(ref string statusMessage, string AppName)
        {
            // The clicked item becomes the qbXML type prefix, giving element names such as
            // SalesOrderAddRq and SalesOrderAddRs below.
            string transType = string.Empty;
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                transType = "SalesReceipt";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                transType = "SalesOrder";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                transType = "Invoice";
            // The object is serialized to a file in the startup folder named after the current
            // tick count, read back and deleted. A save failure returns false and leaves
            // statusMessage unchanged.
            string appPath = System.Windows.Forms.Application.StartupPath;
            string xmlPath = appPath + System.IO.Path.DirectorySeparatorChar.ToString() +
            DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<QuickBooks>.Save(this, xmlPath);
            }
            catch
            {
                return false;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlPath);
            // Keeps only the inner XML of the serializer's root, dropping the SalesReceiptAddRq
            // name so the transaction element can be placed inside the matching AddRq.
            string querySeedRq = xmlDoc.DocumentElement.InnerXml;
            xmlDoc = new XmlDocument();
            System.IO.File.Delete(xmlPath);
            // The declaration names ISO-8859-1, and the processing instruction carries the qbXML
            // version from CommonUtilities.SuportedVersion.
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = xmlDoc.CreateElement("QBXML");
            xmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = xmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // No requestID attribute is set on this request, so the requestID read in the response
            // handler falls back to empty when the response carries none.
            XmlElement customerAddRq = xmlDoc.CreateElement(transType + "AddRq");
            qbXMLMsgsRq.AppendChild(customerAddRq);

            // Removes the REM wrapper tags as text. Open and close tags go, and whatever they
            // wrapped stays in place, while the self-closing form written for an empty wrapper
            // disappears entirely.
            querySeedRq = querySeedRq.Replace("<" + transType + "LineAddREM />", string.Empty);
            querySeedRq = querySeedRq.Replace("<" + transType + "LineAddREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</" + transType + "LineAddREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("<ShipAddressREM />", string.Empty);
            querySeedRq = querySeedRq.Replace("<ShipAddressREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</ShipAddressREM>", string.Empty);

            // Assigning InnerXml parses the text, so malformed output throws here, outside any
            // handler.
            customerAddRq.InnerXml = querySeedRq;
            foreach (XmlNode node in xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + transType + "AddRq/" + transType + "Add"))
            {
                if (node.SelectSingleNode("RefNumber") != null)
                {
                    string refNumber = node.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            string inputXML;

            inputXML = xmlDoc.OuterXml;

            string resp = string.Empty;
            try
            {
                // A failed EndSession is ignored. BeginSession opens AppName, and a failure there
                // or in ProcessRequest is logged and leaves resp empty.
                try
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDoc.OuterXml);
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                // Runs even after a logged exception, and only response elements for this
                // transaction type are examined.
                if (resp != string.Empty)
                {
                    XmlDocument ResponsexmlDoc = new XmlDocument();
                    ResponsexmlDoc.LoadXml(resp);
                    foreach (XmlNode node in ResponsexmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + transType + "AddRs"))
                    {
                        // Each Error status adds its message split at periods, with each non-empty
                        // piece ending in a period and a line break. For example, Bad ref. No
                        // name. gives Bad ref.\n No name.\n, followed by The Error location is and
                        // the request ID.
                        if (node.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string requestID = string.Empty;
                            try
                            {
                                // A missing requestID attribute throws inside the try and leaves
                                // the location empty.
                                requestID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] statusMessages = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string message in statusMessages)
                            {
                                if (message != "") statusMessage = statusMessage + message + ".\n";
                                if (message == "") statusMessage = statusMessage + message;
                            }
                            statusMessage = statusMessage + "The Error location is " + requestID;
                        }
                    }
                }
            }
            // An empty response means the request never completed. The validation messages from
            // CommonUtilities for this transaction type are appended, and the call fails.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                if (transType.Equals("SalesReceipt"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesReceipt(this);
                else if (transType.Equals("SalesOrder"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesOrder(this);
                else if (transType.Equals("Invoice"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInvoice(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
        public void CustomerQuery(string[] stream)
        {
            // Looks the customer up by trimmed full name. When the lookup reports Error or Warn,
            // the customer is added with the header's ship address. Failures of the request calls
            // are logged or ignored and never thrown from here.
            if (stream[2].Trim() != string.Empty)
            {
                //Set field value for FullName
                XmlDocument inputXMLDoc = new XmlDocument();
                inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", null, null));
                inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
                inputXMLDoc.AppendChild(qbXML);
                XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
                qbXML.AppendChild(qbXMLMsgsRq);
                qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
                XmlElement CustomerQueryRq = inputXMLDoc.CreateElement("CustomerQueryRq");
                qbXMLMsgsRq.AppendChild(CustomerQueryRq);
                CustomerQueryRq.SetAttribute("requestID", "1");

                XmlElement FullName = inputXMLDoc.CreateElement("FullName");
                FullName.InnerText = stream[2].Trim();
                CustomerQueryRq.AppendChild(FullName);
                //End

                string inputXML;
                inputXML = inputXMLDoc.OuterXml;
                string resp = string.Empty;
                try
                {
                    // The previous session is ended with any failure ignored. The new session and
                    // the query are then tried together, and a failure logs only its message.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                }
                catch
                {
                }
                try
                {
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);
                }
                catch (Exception exc)
                {
                    CommonUtilities.WriteErrorLog(exc.Message);
                }
                finally
                {
                    if (resp != string.Empty)
                    {
                        XmlDocument responseDoc = new XmlDocument();
                        responseDoc.LoadXml(resp);
                        string statusSeverity = string.Empty;
                        foreach (XmlNode node in responseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerQueryRs"))
                        {
                            statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        responseDoc.RemoveAll();
                        // Error and Warn both mean the customer was not found, so a new one is
                        // added. Any other severity leaves the customer unchanged.
                        if (statusSeverity == "Error" || statusSeverity == "Warn")
                        {

                            XmlDocument inputXMLDocAddREQ = new XmlDocument();
                            inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateXmlDeclaration("1.0", null, null));
                            inputXMLDocAddREQ.AppendChild(inputXMLDocAddREQ.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

                            XmlElement qbXMLAddREQ = inputXMLDocAddREQ.CreateElement("QBXML");
                            inputXMLDocAddREQ.AppendChild(qbXMLAddREQ);
                            XmlElement qbXMLMsgsRqAddReSq = inputXMLDocAddREQ.CreateElement("QBXMLMsgsRq");
                            qbXMLAddREQ.AppendChild(qbXMLMsgsRqAddReSq);
                            qbXMLMsgsRqAddReSq.SetAttribute("onError", "stopOnError");
                            XmlElement CustomerAddRq = inputXMLDocAddREQ.CreateElement("CustomerAddRq");
                            qbXMLMsgsRqAddReSq.AppendChild(CustomerAddRq);
                            CustomerAddRq.SetAttribute("requestID", "1");
                            XmlElement CustomerAdd = inputXMLDocAddREQ.CreateElement("CustomerAdd");
                            CustomerAddRq.AppendChild(CustomerAdd);

                            XmlElement Name = inputXMLDocAddREQ.CreateElement("Name");
                            // Name is the raw field 2 text, and the address fields below are also
                            // sent untrimmed.
                            Name.InnerText = stream[2].ToString();
                            CustomerAdd.AppendChild(Name);

                            // ShipAddress is always present, even when empty. Its children follow
                            // a fixed sequence with Note last, although Note comes from field 7.
                            // qbXML requests are checked against a set element order, so new
                            // fields belong in their schema position.
                            XmlElement shipAddress = inputXMLDocAddREQ.CreateElement("ShipAddress");
                            CustomerAdd.AppendChild(shipAddress);

                            if (stream[6].ToString().Trim() != string.Empty)
                            {
                                XmlElement Addr1 = inputXMLDocAddREQ.CreateElement("Addr1");
                                Addr1.InnerText = stream[6].ToString();
                                shipAddress.AppendChild(Addr1);
                            }
                            if (stream[8].ToString().Trim() != string.Empty)
                            {
                                XmlElement Addr2 = inputXMLDocAddREQ.CreateElement("Addr2");
                                Addr2.InnerText = stream[8].ToString();
                                shipAddress.AppendChild(Addr2);
                            }
                            if (stream[9].ToString().Trim() != string.Empty)
                            {
                                XmlElement Addr3 = inputXMLDocAddREQ.CreateElement("Addr3");
                                Addr3.InnerText = stream[9].ToString();
                                shipAddress.AppendChild(Addr3);
                            }
                            if (stream[10].ToString().Trim() != string.Empty)
                            {
                                XmlElement City = inputXMLDocAddREQ.CreateElement("City");
                                City.InnerText = stream[10].ToString();
                                shipAddress.AppendChild(City);
                            }
                            if (stream[11].ToString().Trim() != string.Empty)
                            {
                                XmlElement State = inputXMLDocAddREQ.CreateElement("State");
                                State.InnerText = stream[11].ToString();
                                shipAddress.AppendChild(State);
                            }
                            if (stream[12].ToString().Trim() != string.Empty)
                            {
                                XmlElement PostalCode = inputXMLDocAddREQ.CreateElement("PostalCode");
                                PostalCode.InnerText = stream[12].ToString();
                                shipAddress.AppendChild(PostalCode);
                            }
                            if (stream[13].ToString().Trim() != string.Empty)
                            {
                                XmlElement Country = inputXMLDocAddREQ.CreateElement("Country");
                                Country.InnerText = stream[13].ToString();
                                shipAddress.AppendChild(Country);
                            }
                            if (stream[7].ToString().Trim() != string.Empty)
                            {
                                XmlElement Note = inputXMLDocAddREQ.CreateElement("Note");
                                Note.InnerText = stream[7].ToString();
                                shipAddress.AppendChild(Note);
                            }
                            string inputXMLAddREQ;
                            inputXMLAddREQ = inputXMLDocAddREQ.OuterXml;
                            string respAdd = string.Empty;
                            try
                            {
                                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                            }
                            catch
                            {
                            }
                            try
                            {
                                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CompanyFileName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                                // An exception from the add is swallowed without logging; only an
                                // Error status in the response is logged.
                                respAdd = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLAddREQ);
                            }
                            catch
                            {

                            }
                            finally
                            {
                                if (respAdd != string.Empty)
                                {
                                    XmlDocument responseDocAddREQ = new XmlDocument();
                                    responseDocAddREQ.LoadXml(respAdd);

                                    foreach (XmlNode node in responseDocAddREQ.SelectNodes("/QBXML/QBXMLMsgsRs/CustomerAddRs"))
                                    {
                                        if (node.Attributes["statusSeverity"].Value.ToString() == "Error")
                                        {
                                            CommonUtilities.WriteErrorLog("New Customer could not be created into QuickBooks \n " + node.Attributes["statusMessage"].Value.ToString() + "\n");
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        public static string GetSalesTaxCode(string QBFileName, string name)
        {
            // Returns the sales tax code full name of the item called name, or an empty string
            // when the item has none or the response is empty. The session is begun on
            // CommonUtilities.CompanyFile.
            string taxcode = string.Empty;
            XmlDocument inputXMLDoc1 = new XmlDocument();
            inputXMLDoc1.AppendChild(inputXMLDoc1.CreateXmlDeclaration("1.0", null, null));
            inputXMLDoc1.AppendChild(inputXMLDoc1.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc1.CreateElement("QBXML");
            inputXMLDoc1.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc1.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement CustomerQueryRq = inputXMLDoc1.CreateElement("ItemQueryRq");
            qbXMLMsgsRq.AppendChild(CustomerQueryRq);
            CustomerQueryRq.SetAttribute("requestID", "1");
            XmlElement FullName = inputXMLDoc1.CreateElement("FullName");
            FullName.InnerText = name;
            CustomerQueryRq.AppendChild(FullName);
            string inputXML = inputXMLDoc1.OuterXml;
            string rsp = string.Empty;
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

            }
            catch
            {

            }
            // BeginSession sits outside any handler, so a failure there reaches the caller. So
            // does a COM error from ProcessRequest, which is rethrown as a plain Exception with
            // the same message.
            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(CommonUtilities.GetInstance().CompanyFile, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
            try
            {
                rsp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXML);

            }
            catch (System.Runtime.InteropServices.COMException e)
            {
                throw new Exception(e.Message);
            }
            XmlDocument xmlDoc1 = new XmlDocument();
            if (rsp != string.Empty)
            {
                xmlDoc1.LoadXml(rsp);
                // GetElementsByTagName searches the whole response, so if several SalesTaxCodeRef
                // elements appear, the FullName of the last one wins.
                foreach (XmlNode node1 in xmlDoc1.GetElementsByTagName("SalesTaxCodeRef"))
                {
                    foreach (XmlNode node2 in node1.ChildNodes)
                    {
                        if (node2.Name.Equals("FullName"))
                        {
                            taxcode = node2.InnerText;

                        }
                    }
                }
            }
            return taxcode;
        }
        public Hashtable CheckAndGetIDExistsInQuickBooks(string RefNumber, string AppName)
        {
            string transType = string.Empty;
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                transType = "SalesReceipt";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                transType = "SalesOrder";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                transType = "Invoice";
            // The table holds at most one TxnID to EditSequence pair; an empty table means no
            // usable match.
            Hashtable htHist = new Hashtable();
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = xmlDoc.CreateElement("QBXML");
            xmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = xmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            // Queries by RefNumber within the transaction type chosen from the clicked item.
            XmlElement invoiceQueryRq = xmlDoc.CreateElement(transType + "QueryRq");
            qbXMLMsgsRq.AppendChild(invoiceQueryRq);

            //Set field value for RefNumber
            XmlElement refNumber = xmlDoc.CreateElement("RefNumber");
            refNumber.InnerText = RefNumber;
            invoiceQueryRq.AppendChild(refNumber);
            //End of field value

            string inputXML;
            inputXML = xmlDoc.OuterXml;

            string resp = string.Empty;
            // A failure in EndSession is not ignored here. Any failure in the three calls is
            // logged and returns the empty table, which Parse treats as no match, so it adds a new
            // transaction.
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDoc.OuterXml);
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
                return htHist;
            }
            // An empty response, an Error, or a Warn, which a query with no match returns, all
            // yield the empty table.
            if (resp == string.Empty)
            {
                return htHist;
            }
            else if (resp.Contains("statusSeverity=\"Error\""))
            {
                return htHist;
            }
            else if (resp.Contains("statusSeverity=\"Warn\""))
            {
                return htHist;
            }
            else
            {
                string TxnId = string.Empty;
                string EditSequence = string.Empty;
                XmlDocument responseXmlDoc = new XmlDocument();
                responseXmlDoc.LoadXml(resp);
                // If several transactions share the number, the TxnID and EditSequence of the last
                // one returned are kept.
                foreach (XmlNode node in responseXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + transType + "QueryRs/" + transType+ "Ret"))
                {
                    if (node.SelectSingleNode("TxnID") != null)
                    {
                        TxnId = node.SelectSingleNode("TxnID").InnerText.ToString();
                    }
                    if (node.SelectSingleNode("EditSequence") != null)
                    {
                        EditSequence = node.SelectSingleNode("EditSequence").InnerText.ToString();
                    }
                }
                // An entry is added only when both values were found.
                if (TxnId != string.Empty && EditSequence != string.Empty)
                    htHist.Add(TxnId, EditSequence);
                return htHist;
            }

        }
        public bool UpdateSalesRecieptQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string txnID, string editSequence)
        {
            string transType = string.Empty;
            if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Receipt"))
                transType = "SalesReceipt";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Sales Order"))
                transType = "SalesOrder";
            else if (CommonUtilities.GetInstance().EDIClickedItem.Equals("Invoice"))
                transType = "Invoice";
            string appPath = System.Windows.Forms.Application.StartupPath;
            string xmlPath = appPath + System.IO.Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            // Serializes the same way as ExportToQuickBooks, but a save failure also appends a
            // message about invalid mapping data before returning false.
            try
            {
                DataProcessingBlocks.ObjectXMLSerializer<QuickBooks>.Save(this, xmlPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlPath);
            string querySeedRq = xmlDoc.DocumentElement.InnerXml;
            xmlDoc = new XmlDocument();
            // The temporary file is deleted once its inner XML has been read.
            System.IO.File.Delete(xmlPath);
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmlDoc.AppendChild(xmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = xmlDoc.CreateElement("QBXML");
            xmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = xmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement transModRq = xmlDoc.CreateElement(transType + "ModRq");
            qbXMLMsgsRq.AppendChild(transModRq);

            XmlElement tranMod = xmlDoc.CreateElement(transType + "Mod");
            transModRq.AppendChild(tranMod);

            // The Add wrapper and REM tags are stripped as text, so the transaction's fields sit
            // directly inside the Mod element created above.
            querySeedRq = querySeedRq.Replace("<SalesReceiptPerItemREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</SalesReceiptPerItemREM>", string.Empty);

            querySeedRq = querySeedRq.Replace("<SalesReceiptAdd>", string.Empty);
            querySeedRq = querySeedRq.Replace("</SalesReceiptAdd>", string.Empty);

            querySeedRq = querySeedRq.Replace("<SalesOrderAdd>", string.Empty);
            querySeedRq = querySeedRq.Replace("</SalesOrderAdd>", string.Empty);

            querySeedRq = querySeedRq.Replace("<InvoiceAdd>", string.Empty);
            querySeedRq = querySeedRq.Replace("</InvoiceAdd>", string.Empty);

            querySeedRq = querySeedRq.Replace("<SalesReceiptLineAddREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</SalesReceiptLineAddREM>", string.Empty);

            querySeedRq = querySeedRq.Replace("<SalesOrderLineAddREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</SalesOrderLineAddREM>", string.Empty);

            querySeedRq = querySeedRq.Replace("<InvoiceLineAddREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</InvoiceLineAddREM>", string.Empty);

            // Line elements are renamed from Add to Mod so they fit the modify request.
            querySeedRq = querySeedRq.Replace("<SalesReceiptLineAdd>", "<SalesReceiptLineMod>");
            querySeedRq = querySeedRq.Replace("</SalesReceiptLineAdd>", "</SalesReceiptLineMod>");

            querySeedRq = querySeedRq.Replace("<SalesOrderLineAdd>", "<SalesOrderLineMod>");
            querySeedRq = querySeedRq.Replace("</SalesOrderLineAdd>", "</SalesOrderLineMod>");

            querySeedRq = querySeedRq.Replace("<InvoiceLineAdd>", "<InvoiceLineMod>");
            querySeedRq = querySeedRq.Replace("</InvoiceLineAdd>", "</InvoiceLineMod>");

            querySeedRq = querySeedRq.Replace("<ShipAddressREM>", string.Empty);
            querySeedRq = querySeedRq.Replace("</ShipAddressREM>", string.Empty);

            // Each line gets a TxnLineID of -1 ahead of its ItemRef, which qbXML reads as a new
            // line to add to the existing transaction.
            querySeedRq = querySeedRq.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");

            string refNumber = string.Empty;
            // The request ID names the reference number and row when a RefNumber is found in the
            // Mod element, and only the row otherwise.
            foreach (XmlNode node1 in xmlDoc.SelectNodes("/QBXML/QBXMLMsgsRq/" + transType + "ModRq/" + transType + "Mod"))
            {
                if (node1.SelectSingleNode("RefNumber") != null)
                {
                    refNumber = node1.SelectSingleNode("RefNumber").InnerText.ToString();
                }
            }
            if (refNumber != string.Empty)
            {
                transModRq.SetAttribute("requestID", "RefNumber :" + refNumber + " RowNumber (By RefNumber) : " + rowcount.ToString());

            }
            else
            {
                transModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());

            }
            // requestText is taken before the body is inserted, so it holds the envelope as it
            // stands at this point.
            requestText = xmlDoc.OuterXml;

            // The stripped body becomes the content of the Mod element, which parses it as XML and
            // throws on malformed text.
            tranMod.InnerXml = querySeedRq;

            //Set field value for TxnID and EditSequence
            XmlNode oldNode = xmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + transType + "ModRq/" + transType + "Mod/CustomerRef");
            // TxnID is inserted before CustomerRef, and EditSequence right after TxnID, putting
            // both ahead of the other fields. Without a CustomerRef, InsertBefore with a null
            // reference appends TxnID at the end.
            XmlElement th = xmlDoc.CreateElement("TxnID");
            xmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + transType + "ModRq/" + transType + "Mod").InsertBefore(th, oldNode).InnerText = txnID;
            XmlElement td = xmlDoc.CreateElement("EditSequence");
            xmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + transType + "ModRq/" + transType + "Mod").InsertAfter(td, th).InnerText = editSequence;

            //End of field value

            string inputXML;
            inputXML = xmlDoc.OuterXml;

            string resp = string.Empty;
            // EndSession has no handler of its own here. If it throws, the new session is never
            // begun, resp stays empty, and the call fails with the validation messages.
            try
            {
                CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmlDoc.OuterXml);
            }
            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                if (resp != string.Empty)
                {
                    XmlDocument responseDocModRs = new XmlDocument();
                    responseDocModRs.LoadXml(resp);
                    // A missing statusSeverity attribute leaves the severity empty, and the node
                    // is not treated as an error.
                    foreach (XmlNode node in responseDocModRs.SelectNodes("/QBXML/QBXMLMsgsRs/"+transType+"ModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statusSeverity == "Error")
                        {
                            string requestId = string.Empty;
                            try
                            {
                                requestId = node.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The error text is built the same way as in ExportToQuickBooks: split
                            // at periods and ending with the request ID as the location.
                            string[] statusMessages = node.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string message in statusMessages)
                            {
                                if (message != "") statusMessage = statusMessage + message + ".\n";
                                if (message == "") statusMessage = statusMessage + message;
                            }
                            statusMessage = statusMessage + "The Error location is " + requestId;
                        }
                    }
                }
            }
            // The return rules match ExportToQuickBooks: no response or any Error severity fails,
            // and anything else succeeds.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                if (transType.Equals("SalesReceipt"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesReceipt(this);
                else if (transType.Equals("SalesOrder"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofSalesOrder(this);
                else if (transType.Equals("Invoice"))
                    statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofInvoice(this);
                statusMessage = statusMessage + "\n ";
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
