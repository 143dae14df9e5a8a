/*
 * Runs one synchronisation pass as soon as an instance is constructed, because every constructor
 * stores its settings and then calls backgroundWorkerSend. That method first sends stored draft
 * mails when the outbound flag is set, reads the mailbox message count and then branches on
 * Service. With "eBay" it posts a GetSellerTransactions call and turns the transactions into
 * pipe-delimited order texts. With "OsCommerce" it reads changed orders from a MySQL store
 * database, either directly or through an SSH tunnel, and builds the same kind of texts. Any other
 * value downloads mail over POP3. Each order text is stored as a message_schema row plus a
 * mail_attachment row, and the trading partner's LastUpdatedDate is set to the current time.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Data.Odbc;
using EDI.Mail;
using EDI.Message;
using TransactionImporter;
using System.Net;
using System.Xml;
using MySql.Data.MySqlClient;
using System.Data;
using System.Text;
using Tamir.SharpSsh.jsch;
using DataProcessingBlocks;

using System.Windows;
using System.Xml.Linq;
using System.Linq;


namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the settings for one sync run in fields. The constructor that was used decides which
    /// fields are filled and, through Service, which branch backgroundWorkerSend takes. The whole
    /// run happens synchronously inside the constructor, so creating an instance blocks the caller
    /// until sending, receiving or order import has finished. The SSH session is shared state
    /// across methods: CheckOrderV2 opens it, and the later store queries expect it to be
    /// connected.
    /// </summary>
    public class AutomaticSendRecieve
    {
        /// <summary>
        /// Number of draft messages counted when the mail constructor runs; the other constructors
        /// leave it at 0.
        /// </summary>
        int m_totalSend;
        /// <summary>
        /// Message count reported by m_outlook.GetMessageCount in backgroundWorkerSend.
        /// backgroundWorkerRecieve uses it as the upper bound of its 1-based message loop. It stays
        /// 0 if the count call throws on a new instance.
        /// </summary>
        int m_totalRecieve;
        string m_connected;
        private string showCount;
        /// <summary>
        /// Mail client used both for sending drafts and for the POP3 download; only the mail
        /// constructor assigns it.
        /// </summary>
        Outlook m_outlook;

        /// <summary>
        /// Start of the eBay modification window. The request subtracts five minutes from it before
        /// sending.
        /// </summary>
        System.DateTime eBayUpdatedDate;
        /// <summary>
        /// Auth token placed inside RequesterCredentials in the eBay request body.
        /// </summary>
        string eBayToken;
        /// <summary>
        /// Trading partner name written into each eBay header line. It is also the key used to look
        /// up TradingPartnerID when orders are stored.
        /// </summary>
        string eBaytradingPartnerName;

        /// <summary>
        /// Last MySQL connection string built by CheckOrderV2, CheckOrderV3 or the order import.
        /// The import passes it on to GetTotal and GetShippingDetails for each product row.
        /// </summary>
        string osCommerceConnectionString;
        /// <summary>
        /// Lower bound of the last_modified window in the store order query; the upper bound is
        /// always the current time.
        /// </summary>
        System.DateTime osCommerceUpdatedDate;
        /// <summary>
        /// Trading partner name used to load the store connection settings from
        /// trading_partner_schema. It is also written into each OSCommerce header line and used
        /// when saving.
        /// </summary>
        string osCommerceTradingPartnerName;

        DefaultAccountSettings m_accountSettings = null;

        string m_growLabel = null;

        /// <summary>
        /// Selects the branch taken at the end of backgroundWorkerSend: "eBay", "OsCommerce", or
        /// any other value for the POP3 receive. It starts as string.Empty, so the Equals calls
        /// there have an instance to run on when the mail constructor leaves it untouched.
        /// </summary>
        string Service = string.Empty;
        /// <summary>
        /// MySQL settings for the store database. backgroundWorkerOsCommerceService replaces the
        /// host, user, password, port, prefix and name from the trading partner row before the
        /// first query. An empty dbPort or "3306" leaves Port out of direct connection strings. On
        /// the SSH path, dbPort is the local forwarded port on localhost.
        /// </summary>
        string dbHostName = string.Empty;
        string dbPort = string.Empty;
        string dbUserName = string.Empty;
        string dbPassword = string.Empty;
        string dbName = string.Empty;
        /// <summary>
        /// Table name prefix. It is trimmed and prepended to every store table name in the queries,
        /// and CheckOrderV2 compares it against lower-cased table names.
        /// </summary>
        string dbPrefix = string.Empty;

        /// <summary>
        /// SSH tunnel settings. A non-empty sshHostName switches every store query to
        /// localhost:dbPort through the session. When the forward is set up, sshPortNo is used as
        /// the remote port on dbHostName, while the SSH connection itself always uses port 22.
        /// </summary>
        string sshHostName = string.Empty;
        string sshPortNo = string.Empty;
        string sshUserName = string.Empty;
        string sshPassword = string.Empty;
        /// <summary>
        /// SSH session opened by CheckOrderV2 and reused by GetTotal, GetShippingDetails,
        /// CheckOrderV3 and the order loop. backgroundWorkerOsCommerceService sets it to null
        /// before its check and disconnects it in its finally block.
        /// </summary>
        Session session;
        /// <summary>
        /// Library entry point that CheckOrderV2 uses to create the SSH session.
        /// </summary>
        JSch jsch = new JSch();
        int rPort = -1;
        string host;

        /// <summary>
        /// Picks the eBay endpoint and the matching credential headers. The eBay constructor stores
        /// "SandBox" when it is given null or empty. Any other value, compared case-sensitively,
        /// selects production.
        /// </summary>
        string eBayType = string.Empty;

        /// <summary>
        /// Mail constructor: counts drafts, keeps the default account settings when settings are
        /// passed, stores the mail client and runs the pass. Service stays empty here, so
        /// backgroundWorkerSend ends in backgroundWorkerRecieve.
        /// </summary>
        public AutomaticSendRecieve(Outlook outlook, string connectedSoftware, DefaultAccountSettings accountSettings, string growLabel)
        {
            // The draft count is taken before the pass runs, so it reflects drafts waiting before
            // any are sent.
            this.m_totalSend = new MessageController().GetDraftMessageCount();
            this.m_connected = connectedSoftware;
            this.m_growLabel = growLabel;

            if (accountSettings != null)
            {
                // The object passed in is not kept as given: the result of its
                // GetDefaultAccountSettings call is stored. A null argument leaves
                // m_accountSettings null.
                this.m_accountSettings = accountSettings.GetDefaultAccountSettings();
            }

            // m_outlook must be set before backgroundWorkerSend runs, because both the send loop
            // and the message count call go through it.
            this.m_outlook = outlook;
            this.backgroundWorkerSend();
            
        }
        /// <summary>
        /// eBay constructor: stores the service name, window start, token, partner name and
        /// environment, then runs the pass. ebay_Service must equal "eBay" exactly for the eBay
        /// branch to be taken.
        /// </summary>
        public AutomaticSendRecieve(string ebay_Service,System.DateTime eBay_updatedDate,string eBay_Token,string eBay_tradingPartnerName,string eBayType)
        {
            Service = ebay_Service;
            eBayUpdatedDate = eBay_updatedDate;
            eBayToken = eBay_Token;
            eBaytradingPartnerName = eBay_tradingPartnerName;
            // A missing environment defaults to the sandbox, so production is reached only when a
            // value other than "SandBox" is passed.
            if (string.IsNullOrEmpty(eBayType))
            {
                this.eBayType = "SandBox";
            }
            else
            {
                this.eBayType = eBayType;
            }

            this.backgroundWorkerSend();
            
        }
        /// <summary>
        /// OsCommerce constructor: stores the window start and partner name, then runs the pass.
        /// The server, user, password and database values stored here are replaced from the partner
        /// row by backgroundWorkerOsCommerceService before any query runs. osCommerce_service must
        /// equal "OsCommerce" exactly for that branch to be taken.
        /// </summary>
        public AutomaticSendRecieve(string osCommerce_service, System.DateTime commerce_UpdatedDate,
                                    string commerce_oscommerceServer,string os_userName,string os_password,
                                    string os_dbName, string os_tradingPartnerName)
        {
            Service = osCommerce_service;
            osCommerceUpdatedDate = commerce_UpdatedDate;
            dbHostName = commerce_oscommerceServer;
            dbUserName = os_userName;
            dbPassword = os_password;
            dbName = os_dbName;
            osCommerceTradingPartnerName = os_tradingPartnerName;

            this.backgroundWorkerSend();
        }
        /// <summary>
        /// Runs the whole pass in a fixed order: drafts are sent first, then the mailbox count is
        /// read, then exactly one of the three receive branches runs. Both the send block and the
        /// count call swallow every exception, so a mail failure does not stop the eBay or
        /// OsCommerce import that follows.
        /// </summary>
        private void backgroundWorkerSend()
        {
            // Drafts are sent only when the shared outbound flag is set; otherwise the method goes
            // straight to the message count.
            if (CommonUtilities.GetInstance().IsOutboundFlag)
            {
               
            int i = 1;
            try
            {
                // Each row of the first table is handed to m_outlook.Send in turn. A null DataSet
                // or an empty first table sends nothing, and the first exception ends the loop
                // through the empty catch.
                DataSet dataSet = new MessageController().GetDraftMails();

                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        this.m_outlook.Send(row);
                        i++;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            }

            try
            {
                // The count is read here, before the branch, because backgroundWorkerRecieve loops
                // up to it. If the call fails, m_totalRecieve keeps its previous value.
                m_totalRecieve = m_outlook.GetMessageCount();
            }
            catch
            {
            }

            // Service is compared case-sensitively. Each service branch returns, so the POP3
            // receive at the end runs only for other values.
            if (this.Service.Equals("eBay"))
            {
                this.backgroundWorkerEbayService();
                return;
            }
            if (this.Service.Equals("OsCommerce"))
            {
                this.backgroundWorkerOsCommerceService();
                return;
            }
            this.backgroundWorkerRecieve();
        }

        /// <summary>
        /// Downloads every message counted earlier: it connects once, saves messages 1 to
        /// m_totalRecieve through the same client, then disconnects. POP3 message numbers start at
        /// 1, which is why the loop does too. With a count of 0 only the connect and disconnect
        /// happen.
        /// </summary>
        private void backgroundWorkerRecieve()
        {
            try
            {
                Pop3MailClient pop3MailClient = null;
                try
                {
                    // A failed connect is swallowed and leaves pop3MailClient null; the Save loop
                    // still runs, passing that value on.
                    pop3MailClient = this.m_outlook.Connect();
                }
                catch
                {
                    
                }

                // Messages are saved in order of their number. An exception from any one of them
                // ends the loop through the outer catch, which also skips the disconnect.
                for (int i = 1; i <= this.m_totalRecieve; i++)
                {
                    this.m_outlook.Save(pop3MailClient, i);
                }
                try
                {
                    this.m_outlook.Disconnect(pop3MailClient);
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
            }
            // Waits half a second before control returns to the constructor's caller.
            Thread.Sleep(500);
            

        }
        /// <summary>
        /// Fetches eBay seller transactions for the stored window and turns them into stored
        /// orders. Transactions without a ContainingOrder OrderID are saved one by one during the
        /// parse. The others become rows of dtEbay, which GetMultipleSku groups by order ID at the
        /// end. A WebException or an error response ends the method before anything is stored.
        /// </summary>
        private void backgroundWorkerEbayService()
        {
            string str = string.Empty;
            string[] str_suppEdi = null;
            StringBuilder sb_Msg = new StringBuilder();


            // The window is widened by five minutes on each side. For example, with
            // eBayUpdatedDate at 10:00 and the clock at 12:00, ModTimeFrom is 09:55 and ModTimeTo
            // is 12:05. The T and the Z in the format string are not format specifiers, so they
            // are written literally.
            string strRequest = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" +
                                "<GetSellerTransactionsRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                "<RequesterCredentials><eBayAuthToken>" + eBayToken + "</eBayAuthToken></RequesterCredentials>" +
                                "<IncludeContainingOrder>1</IncludeContainingOrder>" +
                                "<ModTimeFrom>" + eBayUpdatedDate.AddMinutes(-5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeFrom>" +
                                "<ModTimeTo>" + System.DateTime.Now.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeTo>" +
                                "</GetSellerTransactionsRequest>";
            // The buffer is sized from the UTF-8 byte count rather than the character count.
            // ContentLength therefore matches the bytes actually written even when the token holds
            // multi-byte characters.
            byte[] bytes = new byte[new System.Text.UTF8Encoding().GetByteCount(strRequest)];
            System.Text.Encoding.UTF8.GetBytes(strRequest, 0, strRequest.Length, bytes, 0);
            HttpWebRequest HttpWReq = null;
            // Only the exact value "SandBox" selects the sandbox endpoint; every other eBayType
            // goes to production.
            if (eBayType.Equals("SandBox"))
            {
                HttpWReq = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            }
            else
            {
                HttpWReq = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            }
            HttpWReq.Method = "POST";
            HttpWReq.ContentType = "text/xml";
            HttpWReq.ContentLength = bytes.Length;
            // The credential headers use the same SandBox test as the endpoint, so the identifiers
            // sent always belong to the environment being called.
            if (eBayType.Equals("SandBox"))
            {
                HttpWReq.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                HttpWReq.Headers.Add("X-EBAY-API-APP-NAME: YOUR_EBAY_SANDBOX_APP_ID");
                HttpWReq.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_EBAY_SANDBOX_CERT_ID");
            }
            else
            {
                HttpWReq.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                HttpWReq.Headers.Add("X-EBAY-API-APP-NAME: YOUR_EBAY_PRODUCTION_APP_ID");
                HttpWReq.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_EBAY_PRODUCTION_CERT_ID");
            }
            // The call name header must name the same call as the root element of the request
            // body. The compatibility level and site ID are sent as fixed values.
            HttpWReq.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 647");
            HttpWReq.Headers.Add("X-EBAY-API-CALL-NAME: GetSellerTransactions");
            HttpWReq.Headers.Add("X-EBAY-API-SITEID: 0");
            // Fifteen seconds, in milliseconds, covering both getting the request stream and
            // getting the response. A timeout surfaces as a WebException and is handled by the
            // catch that follows.
            HttpWReq.Timeout = 15000;
            Stream stream = null;

            try
            {
                // The request stream must be written and closed before GetResponse is called.
                // After that, the same variable holds the response stream.
                stream = HttpWReq.GetRequestStream();
                stream.Write(bytes, 0, bytes.Length);
                stream.Close();
                stream = HttpWReq.GetResponse().GetResponseStream();
            }
            catch (WebException ex)
            {
                // Only WebException is caught: it is logged and the method returns. HTTP error
                // statuses returned by GetResponse also arrive as WebException.
                CommonUtilities.WriteErrorLog(ex.Message);
                return;
            }

            StreamReader Stmreader = new StreamReader(stream);

            XmlDocument xmlResponse = new XmlDocument();
            DataTable dtEbay = new DataTable();

            // The whole response body is read into memory and loaded before the reader and stream
            // are closed.
            xmlResponse.LoadXml(Stmreader.ReadToEnd());
            Stmreader.Close();
            stream.Close();

            // The XmlNode indexer returns the first child element with the given name, so only the
            // first Errors element is examined.
            XmlNode parent = xmlResponse["GetSellerTransactionsResponse"];
            string errorId = string.Empty;
            // An Errors element stops processing unless its SeverityCode is exactly "Warning". A
            // missing SeverityCode counts as an error. A response with only warnings carries on to
            // the parse.
            if (parent["Errors"] != null && (parent["Errors"]["SeverityCode"] == null || parent["Errors"]["SeverityCode"].InnerText != "Warning"))
            {
                string errorCode = parent["Errors"]["ErrorCode"].InnerText;
                string shortMsg = parent["Errors"]["ShortMessage"].InnerText;
                string longMsg = parent["Errors"]["LongMessage"].InnerText;

                // The code and messages are logged three times: the short text, the long text,
                // then both combined. The method then returns without calling GetMultipleSku.
                CommonUtilities.WriteErrorLog(errorCode + "\n " + shortMsg);
                CommonUtilities.WriteErrorLog(errorCode + "\n " + longMsg);
                CommonUtilities.WriteErrorLog(errorCode + "\n " + shortMsg + "\n\n" + errorCode + "\n " + longMsg);
                return;
            }
            else
            {
                try
                {
                    // This column order defines the index layout used by rowItemList and
                    // GetMultipleSku: 0 orderID, 1 amountPaid, 2 buyer, 3 created time, 4 shipped
                    // time, 5 to 12 shipping address, 13 to 17 fees and adjustment, 18 sales
                    // record number, 19 to 23 item ID, SKU, title, quantity and price. Columns
                    // added by name only are string columns, so the later sort on orderID compares
                    // text.
                    dtEbay.Columns.Add("orderID");
                    dtEbay.Columns.Add("amountPaid");
                    dtEbay.Columns.Add("buyerUserID");
                    dtEbay.Columns.Add("createdTime");
                    dtEbay.Columns.Add("shippedTime");

                    dtEbay.Columns.Add("shippingAddressName");
                    dtEbay.Columns.Add("shippingAddressPhone");
                    dtEbay.Columns.Add("shippingAddressStreet1");
                    dtEbay.Columns.Add("shippingAddressStreet2");
                    dtEbay.Columns.Add("shippingAddressCityName");
                    dtEbay.Columns.Add("shippingAddressStateOrProvince");
                    dtEbay.Columns.Add("shippingAddressPostalCode");
                    dtEbay.Columns.Add("shippingAddressCountryName");

                    dtEbay.Columns.Add("shippingDetailsInsuranceFee");
                    dtEbay.Columns.Add("shippingDetailsServiceOptionShippingServiceCost");
                    dtEbay.Columns.Add("shippingDetailsServiceOptionShippingInsuranceCost");
                    dtEbay.Columns.Add("shippingDetailsServiceOptionShippingServiceAdditionalCost");
                    dtEbay.Columns.Add("shippingAdjustmentAmount");
                    dtEbay.Columns.Add("sellingManagerSalesRecordId");

                    dtEbay.Columns.Add("itemId");
                    dtEbay.Columns.Add("sku");
                    dtEbay.Columns.Add("title");
                    dtEbay.Columns.Add("quantityPurchased");
                    dtEbay.Columns.Add("transactionPrice");
                    int m_tCount = 0;
                    // Scans the document's top-level nodes and their children for
                    // TransactionArray, so the array is found only as a direct child of the
                    // response root.
                    foreach (XmlNode parentNode in xmlResponse.ChildNodes)
                    {
                        foreach (XmlNode tNode in parentNode.ChildNodes)
                        {
                            if (tNode.Name.Equals("TransactionArray"))
                            {
                                foreach (XmlNode child in tNode.ChildNodes)
                                {
                                    // All per-transaction fields are reset for each
                                    // TransactionArray child, so values from one transaction never
                                    // carry into the next.
                                    string amountPaid = string.Empty;
                                    string userId = string.Empty;
                                    string orderId = string.Empty;
                                    string createdDate = string.Empty;
                                    string shippedTime = string.Empty;

                                    string shippingAddressName = string.Empty;
                                    string shippingAddressPhone = string.Empty;
                                    string shippingAddressStreet1 = string.Empty;
                                    string shippingAddressStreet2 = string.Empty;
                                    string shippingAddressCityName = string.Empty;
                                    string shippingAddressStateOrProvince = string.Empty;
                                    string shippingAddressPostalCode = string.Empty;
                                    string shippingAddressCountryName = string.Empty;

                                    string shippingDetailsInsuranceFee = string.Empty;
                                    string shippingDetailsServiceOptionShippingServiceCost = string.Empty;
                                    string shippingDetailsServiceOptionShippingInsuranceCost = string.Empty;
                                    string shippingDetailsServiceOptionShippingServiceAdditionalCost = string.Empty;
                                    string shippingAdjustmentAmount = string.Empty;
                                    string sellingManagerSalesRecordId = string.Empty;

                                    // Sized to match the 24 columns of dtEbay; LoadDataRow maps
                                    // its positions to columns in order.
                                    object[] rowItemList = new object[24];

                                    m_tCount++;

                                    // Only elements named Transaction are parsed; any other child
                                    // of TransactionArray goes to the else branch and contributes
                                    // no order data.
                                    if (child.Name.Equals("Transaction"))
                                    {
                                        // Has one slot per child element of the Transaction. Only
                                        // slot 0 is ever filled, because twoCounter is incremented
                                        // at most once per Transaction.
                                        str_suppEdi = new string[child.ChildNodes.Count];
                                        int twoCounter = 0;
                                        string itemId1 = string.Empty;
                                        string sku1 = string.Empty;
                                        string title1 = string.Empty;
                                        string quantityPurchased1 = string.Empty;
                                        string transactionPrice1 = string.Empty;

                                        // Child elements are matched by name in document order.
                                        // When a field is set twice, the value from the later
                                        // element replaces the earlier one.
                                        foreach (XmlNode subChild in child.ChildNodes)
                                        {

                                            if (subChild.Name.Equals("AdjustmentAmount"))
                                            {
                                                shippingAdjustmentAmount = subChild.InnerText;
                                            }

                                            // The buyer's UserID and the ShippingAddress parts
                                            // under BuyerInfo are read from nested levels. Any
                                            // address part that is absent stays an empty string.
                                            if (subChild.Name.Equals("Buyer"))
                                            {
                                                foreach (XmlNode subNode in subChild.ChildNodes)
                                                {
                                                    if (subNode.Name.Equals("UserID"))
                                                        userId = subNode.InnerText;

                                                    if (subNode.Name.Equals("BuyerInfo"))
                                                    {
                                                        foreach (XmlNode node in subNode.ChildNodes)
                                                        {
                                                            if (node.Name.Equals("ShippingAddress"))
                                                            {
                                                                foreach (XmlNode chNode in node.ChildNodes)
                                                                {

                                                                    if (chNode.Name.Equals("Name"))
                                                                    {
                                                                        shippingAddressName = chNode.InnerText;
                                                                    }


                                                                    if (chNode.Name.Equals("Phone"))
                                                                    {
                                                                        shippingAddressPhone = chNode.InnerText;
                                                                    }
                                                                    if (chNode.Name.Equals("Street1"))
                                                                    {
                                                                        shippingAddressStreet1 = chNode.InnerText;
                                                                    }
                                                                    if (chNode.Name.Equals("Street2"))
                                                                    {
                                                                        shippingAddressStreet2 = chNode.InnerText;
                                                                    }

                                                                    if (chNode.Name.Equals("CityName"))
                                                                    {
                                                                        shippingAddressCityName = chNode.InnerText;
                                                                    }

                                                                    if (chNode.Name.Equals("StateOrProvince"))
                                                                    {
                                                                        shippingAddressStateOrProvince = chNode.InnerText;
                                                                    }
                                                                    if (chNode.Name.Equals("PostalCode"))
                                                                    {
                                                                        shippingAddressPostalCode = chNode.InnerText;
                                                                    }
                                                                    if (chNode.Name.Equals("CountryName"))
                                                                    {
                                                                        shippingAddressCountryName = chNode.InnerText;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // AmountPaid is kept as text; it fills the eBay1
                                            // amount directly here and column 1 of the row, which
                                            // GetMultipleSku uses for orders with a single row.
                                            if (subChild.Name.Equals("AmountPaid"))
                                            {
                                                amountPaid = subChild.InnerText;
                                            }

                                            if (subChild.Name.Equals("CreatedDate"))
                                            {
                                                createdDate = subChild.InnerText;
                                            }
                                            if (subChild.Name.Equals("ShippedTime"))
                                            {
                                                shippedTime = subChild.InnerText;
                                            }


                                            // ShippingDetails supplies the insurance fee and a
                                            // first SellingManagerSalesRecordNumber. A
                                            // ContainingOrder element later in the transaction
                                            // replaces that record number.
                                            if (subChild.Name.Equals("ShippingDetails"))
                                            {
                                                foreach (XmlNode shippingDetails in subChild.ChildNodes)
                                                {
                                                    if (shippingDetails.Name.Equals("InsuranceFee"))
                                                    {
                                                        shippingDetailsInsuranceFee = shippingDetails.InnerText;
                                                    }

                                                    if (shippingDetails.Name.Equals("SellingManagerSalesRecordNumber"))
                                                    {
                                                        sellingManagerSalesRecordId = shippingDetails.InnerText;
                                                    }
                                                }
                                            }

                                            // This ContainingOrder pass only takes the sales
                                            // record number from the order's ShippingDetails. It
                                            // runs before the OrderID pass further down for the
                                            // same element, so the row built there already carries
                                            // this record number.
                                            if (subChild.Name.Equals("ContainingOrder"))
                                            {


                                                foreach (XmlNode containing in subChild.ChildNodes)
                                                {
                                                    if (containing.Name.Equals("ShippingDetails"))
                                                    {
                                                        foreach (XmlNode shippingDetails in containing.ChildNodes)
                                                        {
                                                            if (shippingDetails.Name.Equals("SellingManagerSalesRecordNumber"))
                                                            {
                                                                sellingManagerSalesRecordId = shippingDetails.InnerText;
                                                            }
                                                        }
                                                    }

                                                }

                                            }

                                            // Item supplies ItemID, SKU and Title. A non-empty
                                            // ItemID later decides whether an eBay2 item line is
                                            // written for the transaction.
                                            if (subChild.Name.Equals("Item"))
                                            {

                                                foreach (XmlNode itemNode in subChild.ChildNodes)
                                                {
                                                    if (itemNode.Name.Equals("ItemID"))
                                                    {
                                                        itemId1 = itemNode.InnerText;
                                                    }
                                                    if (itemNode.Name.Equals("SKU"))
                                                    {
                                                        sku1 = itemNode.InnerText;
                                                    }
                                                    if (itemNode.Name.Equals("Title"))
                                                    {
                                                        title1 = itemNode.InnerText;
                                                    }
                                                }
                                            }
                                            // Quantity and price are kept as text; GetMultipleSku
                                            // later parses the price as a decimal when it sums an
                                            // order.
                                            if (subChild.Name.Equals("QuantityPurchased"))
                                            {
                                                quantityPurchased1 = subChild.InnerText;


                                            }
                                            if (subChild.Name.Equals("TransactionPrice"))
                                            {
                                                transactionPrice1 = subChild.InnerText;
                                            }

                                            // ShippingServiceSelected supplies the three service
                                            // costs, which fill columns 14 to 16 and the last
                                            // fields of the eBay1 line.
                                            if (subChild.Name.Equals("ShippingServiceSelected"))
                                            {

                                                foreach (XmlNode shippingDetails in subChild.ChildNodes)
                                                {
                                                    if (shippingDetails.Name.Equals("ShippingServiceCost"))
                                                    {
                                                        shippingDetailsServiceOptionShippingServiceCost = shippingDetails.InnerText;
                                                    }
                                                    if (shippingDetails.Name.Equals("ShippingInsuranceCost"))
                                                    {
                                                        shippingDetailsServiceOptionShippingInsuranceCost = shippingDetails.InnerText;
                                                    }

                                                    if (shippingDetails.Name.Equals("ShippingServiceAdditionalCost"))
                                                    {
                                                        shippingDetailsServiceOptionShippingServiceAdditionalCost = shippingDetails.InnerText;
                                                    }
                                                }
                                            }


                                            // Reaching OrderID copies every field parsed so far
                                            // into a new dtEbay row. Only values from elements
                                            // that come before ContainingOrder in the Transaction
                                            // are included. Elements after it still change the
                                            // local variables, but not the row already loaded.
                                            if (subChild.Name.Equals("ContainingOrder"))
                                            {

                                                foreach (XmlNode containing in subChild.ChildNodes)
                                                {

                                                    if (containing.Name.Equals("OrderID"))
                                                    {
                                                        orderId = containing.InnerText;

                                                        rowItemList[0] = orderId;
                                                        rowItemList[1] = amountPaid;
                                                        rowItemList[2] = userId;
                                                        rowItemList[3] = createdDate;
                                                        rowItemList[4] = shippedTime;

                                                        rowItemList[5] = shippingAddressName;
                                                        rowItemList[6] = shippingAddressPhone;
                                                        rowItemList[7] = shippingAddressStreet1;
                                                        rowItemList[8] = shippingAddressStreet2;
                                                        rowItemList[9] = shippingAddressCityName;
                                                        rowItemList[10] = shippingAddressStateOrProvince;
                                                        rowItemList[11] = shippingAddressPostalCode;
                                                        rowItemList[12] = shippingAddressCountryName;

                                                        rowItemList[13] = shippingDetailsInsuranceFee;
                                                        rowItemList[14] = shippingDetailsServiceOptionShippingServiceCost;
                                                        rowItemList[15] = shippingDetailsServiceOptionShippingInsuranceCost;
                                                        rowItemList[16] = shippingDetailsServiceOptionShippingServiceAdditionalCost;
                                                        rowItemList[17] = shippingAdjustmentAmount;
                                                        rowItemList[18] = sellingManagerSalesRecordId;

                                                        rowItemList[19] = itemId1;
                                                        rowItemList[20] = sku1;
                                                        rowItemList[21] = title1;
                                                        rowItemList[22] = quantityPurchased1;
                                                        rowItemList[23] = transactionPrice1;

                                                        // Passing false adds the row without accepting
                                                        // changes. dtEbay has no primary key, so every call
                                                        // appends a new row and nothing is matched or
                                                        // replaced.
                                                        dtEbay.LoadDataRow(rowItemList, false);
                                                    }
                                                }
                                            }
                                        }
                                        // A Transaction with no OrderID inside ContainingOrder is
                                        // written and stored here on its own, instead of being
                                        // grouped later by GetMultipleSku.
                                        if (orderId == string.Empty)
                                        {
                                            if (itemId1 != string.Empty)
                                            {
                                                str_suppEdi[twoCounter] += "eBay2|" + sellingManagerSalesRecordId + "|" + itemId1 + "|" +
                                                                            sku1 + "|" + title1 + "|" +
                                                                            quantityPurchased1 + "|" + transactionPrice1 + "\n";
                                                twoCounter++;
                                            }

                                            // Message layout: a header line of eBay, partner and
                                            // record number; then an eBay1 line with amount paid,
                                            // buyer, record number, created and shipped times, the
                                            // eight address fields, the insurance fee, three empty
                                            // fields, the three service costs and the adjustment
                                            // amount; then one eBay2 line per item. GetMultipleSku
                                            // writes the same layout from the dtEbay columns.
                                            str += "eBay|" + eBaytradingPartnerName + "|" + sellingManagerSalesRecordId + "\n";
                                            str += "eBay1|" + amountPaid + "|" + userId + "|" + sellingManagerSalesRecordId + "|" + createdDate + "|" + shippedTime + "|";
                                            str += shippingAddressName + "|" + shippingAddressPhone + "|" + shippingAddressStreet1 + "|";
                                            str += shippingAddressStreet2 + "|" + shippingAddressCityName + "|" + shippingAddressStateOrProvince + "|";
                                            str += shippingAddressPostalCode + "|" + shippingAddressCountryName + "|" + shippingDetailsInsuranceFee + "|";
                                            str += "" + "|" + "" + "|" + "" + "|";
                                            str += shippingDetailsServiceOptionShippingServiceCost + "|" + shippingDetailsServiceOptionShippingInsuranceCost + "|" + shippingDetailsServiceOptionShippingServiceAdditionalCost + "|" + shippingAdjustmentAmount + "\n";

                                            // str already ends in a newline, so AppendLine leaves
                                            // an empty line between the eBay1 line and the item
                                            // lines.
                                            sb_Msg.AppendLine(str);

                                            // Empty and null slots are skipped, so only the item
                                            // line in slot 0 is appended when an ItemID was
                                            // present.
                                            foreach (string str_sWork in str_suppEdi)
                                            {
                                                if (str_sWork != null && str_sWork != string.Empty)
                                                {
                                                    sb_Msg.AppendLine(str_sWork);
                                                }
                                            }

                                            // The sales record number, not the order ID, is passed
                                            // as the order key for the subject. The buffers are
                                            // then reset so the next transaction starts empty.
                                            this.SaveOrder(sb_Msg, sellingManagerSalesRecordId, eBaytradingPartnerName);
                                            str = string.Empty;
                                            sb_Msg = new StringBuilder();
                                        }
                                    }
                                    else
                                    {
                                        StreamWriter sw_SW;
                                        FileStream fs_log = new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write);
                                        sw_SW = new StreamWriter(fs_log);
                                        sw_SW.BaseStream.Seek(0, SeekOrigin.End);
                                        sw_SW.WriteLine(" There are no orders available on EBay Server \n");
                                        sw_SW.WriteLine("Log Date :" + System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                                        sw_SW.WriteLine("\n------------------------------------------------------------\n");
                                        sw_SW.Close();
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }
            }
            // Runs after the parse whether or not the parse threw, because the catch swallows
            // everything. Any rows loaded before a failure are still grouped and stored.
            this.GetMultipleSku(dtEbay, eBaytradingPartnerName);


        }
        /// <summary>
        /// Stores one eBay order text as a message with an attachment. A single ODBC connection is
        /// opened and closed around each step: look up the partner ID, insert the message_schema
        /// row, read LAST_INSERT_ID, insert the mail_attachment row with the UTF-8 text, then stamp
        /// LastUpdatedDate on the partner. The lookup runs outside the try, so its failures reach
        /// the caller; later failures are logged and the connection is closed.
        /// </summary>
        private void SaveOrder(StringBuilder sb, string orderId, string tradingPartnerName)
        {
            OdbcConnection myConnection = new OdbcConnection();
            // The connection string comes from the registry value that TransactionImporter reads.
            myConnection.ConnectionString = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString");
            OdbcCommand myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            myCommand.CommandText = "SELECT TradingPartnerID FROM trading_partner_schema WHERE TPName=?";
            // ODBC binds ? placeholders by position, so parameter names are only labels and the
            // order of the AddWithValue calls must match the placeholders. A null partner name is
            // sent as an empty string.
            myCommand.Parameters.AddWithValue("TPName", tradingPartnerName ?? string.Empty);
            myConnection.Open();
            OdbcDataReader myReader = myCommand.ExecuteReader();

            string tradingPartnerID = string.Empty;
            // If several rows share the name, the last one read wins. With no match the ID stays
            // empty and is still used in the inserts that follow.
            while (myReader.Read())
            {
                tradingPartnerID = myReader[0].ToString();
            }

            myReader.Close();
            myCommand.Dispose();
            myConnection.Close();

            MemoryStream memoryStream = null;

            // Attachment name: "eBay", two spaces, the partner name, one space and the order key.
            string subject = "eBay" + "  " + tradingPartnerName + " " + orderId;

            try
            {
                myConnection.Open();

                string str = sb.ToString();
                // The order text is stored as its UTF-8 bytes. Reading the MemoryStream back
                // through BinaryReader yields that same byte array for the attachment parameter.
                memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str));
                BinaryReader br = new BinaryReader(memoryStream);
                string curDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                OdbcParameter paramImgBinary = new OdbcParameter("parameterName", br.ReadBytes((int)memoryStream.Length));
                string imgSqlString = string.Empty;

                // Status, ReadFlag and MailProtocolID are literals in the SQL. Only date, sender,
                // subject and partner ID are bound, in that placeholder order.
                imgSqlString = "INSERT INTO message_schema (" +
                                    "MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolID) VALUES (?,'3',?,?,0,?,'4')";


                myCommand.Connection = myConnection;
                myCommand.CommandText = imgSqlString;
                myCommand.Parameters.Clear();
                // MessageDate is bound as text in yyyy-MM-dd HH:mm:ss, 24-hour local time. The
                // same curDate value is written to LastUpdatedDate at the end.
                myCommand.Parameters.AddWithValue("MessageDate", curDate);
                myCommand.Parameters.AddWithValue("FromAddress", tradingPartnerName ?? string.Empty);
                myCommand.Parameters.AddWithValue("Subject", "Order " + orderId);
                myCommand.Parameters.AddWithValue("TradingPartnerID", tradingPartnerID);
                myCommand.ExecuteNonQuery();
                myCommand.Dispose();

                OdbcCommand myCommand1 = new OdbcCommand();
                myCommand1.Connection = myConnection;
                // MySQL keeps LAST_INSERT_ID per connection, so this must run on the connection
                // that did the insert, before that connection is closed.
                myCommand1.CommandText = "SELECT LAST_INSERT_ID()";
                object lastMessageID = myCommand1.ExecuteScalar();
                myCommand1.Dispose();
                myConnection.Close();

                string myString = string.Empty;
                // The attachment insert text is assigned only when an ID came back from the query.
                if (lastMessageID != null)
                {
                    myString = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (?,?,?,'3')";
                }

                OdbcCommand myCmd = new OdbcCommand();

                myConnection.Open();
                myCmd.Connection = myConnection;
                myCmd.CommandText = myString;
                // The attachment row links to the new message through MessageID, bound in its
                // string form; the parameter order matches the three placeholders.
                myCmd.Parameters.AddWithValue("MessageID", Convert.ToString(lastMessageID));
                myCmd.Parameters.AddWithValue("AttachName", subject);
                myCmd.Parameters.Add(paramImgBinary);
                myCmd.ExecuteNonQuery();
                myConnection.Close();

                br.Close();
                memoryStream.Close();

                // Records the import time on the partner row, using the same timestamp as the
                // message.
                string lastDate = " UPDATE trading_partner_schema SET LastUpdatedDate = ? WHERE TradingPartnerID = ?";

                OdbcCommand lastCmd = new OdbcCommand();
                lastCmd.Connection = myConnection;
                myConnection.Open();
                lastCmd.CommandText = lastDate;
                lastCmd.Parameters.AddWithValue("LastUpdatedDate", curDate);
                lastCmd.Parameters.AddWithValue("TradingPartnerID", tradingPartnerID);
                lastCmd.ExecuteNonQuery();
                lastCmd.Dispose();
                myConnection.Close();


            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                myConnection.Close();
            }
        }
        /// <summary>
        /// Turns the eBay rows into stored orders, one message per order ID. The table is sorted by
        /// orderID so that rows of one order sit next to each other. The rows are then walked while
        /// a running amtPaid and a set of eBay2 item lines collect the current order. When the
        /// order ID changes, or the last row is reached, the collected order is written with
        /// SaveOrder and the buffers are reset. An empty table stores nothing.
        /// </summary>
        private void GetMultipleSku(DataTable dataTable, string tradingPartnerName)
        {

            // DefaultView.Sort followed by ToTable copies the rows in orderID text order, and that
            // copy replaces the parameter for the rest of the method.
            DataView view = dataTable.DefaultView;
            decimal amtPaid = 0;
            view.Sort = "orderID";
            dataTable = view.ToTable();
            int count = 0;
            string str = string.Empty;


            StringBuilder sb_Msg = new StringBuilder();

            // Item lines go into slots by row index, or into slot 0 in some branches. The array is
            // reallocated at full row count after every save, so any index stays in range, and
            // empty slots are skipped when lines are appended.
            string[] str_suppEdi = new string[dataTable.Rows.Count];

            // A single row is written as it is: its own amountPaid column (1) fills the eBay1
            // amount, rather than a sum of prices.
            if (dataTable.Rows.Count == 1)

            {
                // Column 19 is the item ID; an eBay2 line is written only when it is non-empty.
                if (dataTable.Rows[0][19].ToString() != string.Empty)
                {
                    str_suppEdi[0] += "eBay2|" + dataTable.Rows[0][18].ToString() + "|" + dataTable.Rows[0][19].ToString() + "|" +
                                                dataTable.Rows[0][20].ToString() + "|" + dataTable.Rows[0][21].ToString() + "|" +
                                                dataTable.Rows[0][22].ToString() + "|" + dataTable.Rows[0][23].ToString() + "\n";

                }

                // Same layout as the transactions saved during parsing, filled from columns 1 to
                // 18 in the order the parse would use.
                str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[0][18].ToString() + "\n";
                str += "eBay1|" + dataTable.Rows[0][1].ToString() + "|" + dataTable.Rows[0][2].ToString() + "|" + dataTable.Rows[0][18].ToString() + "|" + dataTable.Rows[0][3].ToString() + "|" + dataTable.Rows[0][4].ToString() + "|";
                str += dataTable.Rows[0][5].ToString() + "|" + dataTable.Rows[0][6].ToString() + "|" + dataTable.Rows[0][7].ToString() + "|";
                str += dataTable.Rows[0][8].ToString() + "|" + dataTable.Rows[0][9].ToString() + "|" + dataTable.Rows[0][10].ToString() + "|";
                str += dataTable.Rows[0][11].ToString() + "|" + dataTable.Rows[0][12].ToString() + "|" + dataTable.Rows[0][13].ToString() + "|";
                str += "" + "|" + "" + "|" + "" + "|";
                str += dataTable.Rows[0][14].ToString() + "|" + dataTable.Rows[0][15].ToString() + "|" + dataTable.Rows[0][16].ToString() + "|" + dataTable.Rows[0][17].ToString() + "\n";
                sb_Msg.AppendLine(str);

                foreach (string str_s in str_suppEdi)
                {
                    if (str_s != null && str_s != string.Empty)
                    {
                        sb_Msg.AppendLine(str_s);
                    }
                }
               
                // Saved under column 18, the sales record number.
                this.SaveOrder(sb_Msg, dataTable.Rows[0][18].ToString(), tradingPartnerName);
                str = string.Empty;
                sb_Msg = new StringBuilder();
                count = 0;
                str_suppEdi = new string[dataTable.Rows.Count];

            }
            else
            {
                // With two or more rows, amtPaid sums column 23 (transaction price) over the
                // order's rows that have an item ID, and that sum replaces column 1 in the eBay1
                // line. For example, rows A, A, B with prices 5.00, 7.50 and 3.00 give order A an
                // amount of 12.50. The last row B, being alone, is written with its own column 1.
                for (int iIndex = 0; iIndex < dataTable.Rows.Count; iIndex++)
                {
                    // On the last row, the group it belongs to is settled first. Either the
                    // previous order is closed and this row is written alone, or this row is added
                    // to the previous order before it is closed.
                    if (iIndex == dataTable.Rows.Count - 1)
                    {
                        // The order ID changed on the last row. The previous group is written from
                        // row iIndex-1's fields with the accumulated amtPaid, and then this row is
                        // written as a one-row order.
                        if (dataTable.Rows[iIndex][0].ToString() != dataTable.Rows[iIndex - 1][0].ToString())
                        {
                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid.ToString() + "|" + dataTable.Rows[iIndex - 1][2].ToString() + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "|" + dataTable.Rows[iIndex - 1][3].ToString() + "|" + dataTable.Rows[iIndex - 1][4].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][5].ToString() + "|" + dataTable.Rows[iIndex - 1][6].ToString() + "|" + dataTable.Rows[iIndex - 1][7].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][8].ToString() + "|" + dataTable.Rows[iIndex - 1][9].ToString() + "|" + dataTable.Rows[iIndex - 1][10].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][11].ToString() + "|" + dataTable.Rows[iIndex - 1][12].ToString() + "|" + dataTable.Rows[iIndex - 1][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex - 1][14].ToString() + "|" + dataTable.Rows[iIndex - 1][15].ToString() + "|" + dataTable.Rows[iIndex - 1][16].ToString() + "|" + dataTable.Rows[iIndex - 1][17].ToString() + "\n";

                            sb_Msg.AppendLine(str);

                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex - 1][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];

                            // The standalone last row puts its own item line in slot 0 and, in the
                            // eBay1 line that follows, uses its own column 1 amount.
                            if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                            {
                                str_suppEdi[0] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";

                            }

                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex][18].ToString() + "\n";
                            str += "eBay1|" + dataTable.Rows[iIndex][1].ToString() + "|" + dataTable.Rows[iIndex][2].ToString() + "|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][3].ToString() + "|" + dataTable.Rows[iIndex][4].ToString() + "|";
                            str += dataTable.Rows[iIndex][5].ToString() + "|" + dataTable.Rows[iIndex][6].ToString() + "|" + dataTable.Rows[iIndex][7].ToString() + "|";
                            str += dataTable.Rows[iIndex][8].ToString() + "|" + dataTable.Rows[iIndex][9].ToString() + "|" + dataTable.Rows[iIndex][10].ToString() + "|";
                            str += dataTable.Rows[iIndex][11].ToString() + "|" + dataTable.Rows[iIndex][12].ToString() + "|" + dataTable.Rows[iIndex][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex][14].ToString() + "|" + dataTable.Rows[iIndex][15].ToString() + "|" + dataTable.Rows[iIndex][16].ToString() + "|" + dataTable.Rows[iIndex][17].ToString() + "\n";

                            sb_Msg.AppendLine(str);


                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }
                        else if (dataTable.Rows[iIndex][0].ToString() == dataTable.Rows[iIndex - 1][0].ToString())
                        {

                            if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                            {

                                // Convert.ToDecimal parses with the current culture, so the price
                                // text must be in a form that culture accepts. This method has no
                                // catch, so a parse failure travels up through
                                // backgroundWorkerEbayService to the constructor's caller.
                                amtPaid += Convert.ToDecimal(dataTable.Rows[iIndex][23].ToString());

                                str_suppEdi[iIndex] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";


                            }

                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid + "|" + dataTable.Rows[iIndex][2].ToString() + "|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][3].ToString() + "|" + dataTable.Rows[iIndex][4].ToString() + "|";
                            str += dataTable.Rows[iIndex][5].ToString() + "|" + dataTable.Rows[iIndex][6].ToString() + "|" + dataTable.Rows[iIndex][7].ToString() + "|";
                            str += dataTable.Rows[iIndex][8].ToString() + "|" + dataTable.Rows[iIndex][9].ToString() + "|" + dataTable.Rows[iIndex][10].ToString() + "|";
                            str += dataTable.Rows[iIndex][11].ToString() + "|" + dataTable.Rows[iIndex][12].ToString() + "|" + dataTable.Rows[iIndex][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex][14].ToString() + "|" + dataTable.Rows[iIndex][15].ToString() + "|" + dataTable.Rows[iIndex][16].ToString() + "|" + dataTable.Rows[iIndex][17].ToString() + "\n";
                            sb_Msg.AppendLine(str);

                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }
                        else
                        {

                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid.ToString() + "|" + dataTable.Rows[iIndex - 1][2].ToString() + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "|" + dataTable.Rows[iIndex - 1][3].ToString() + "|" + dataTable.Rows[iIndex - 1][4].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][5].ToString() + "|" + dataTable.Rows[iIndex - 1][6].ToString() + "|" + dataTable.Rows[iIndex - 1][7].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][8].ToString() + "|" + dataTable.Rows[iIndex - 1][9].ToString() + "|" + dataTable.Rows[iIndex - 1][10].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][11].ToString() + "|" + dataTable.Rows[iIndex - 1][12].ToString() + "|" + dataTable.Rows[iIndex - 1][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex - 1][14].ToString() + "|" + dataTable.Rows[iIndex - 1][15].ToString() + "|" + dataTable.Rows[iIndex - 1][16].ToString() + "|" + dataTable.Rows[iIndex - 1][17].ToString() + "\n";
                            sb_Msg.AppendLine(str);


                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex - 1][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                            if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                            {
                                amtPaid += Convert.ToDecimal(dataTable.Rows[iIndex][23].ToString());

                                str_suppEdi[0] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";

                            }

                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid.ToString() + "|" + dataTable.Rows[iIndex][2].ToString() + "|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][3].ToString() + "|" + dataTable.Rows[iIndex][4].ToString() + "|";
                            str += dataTable.Rows[iIndex][5].ToString() + "|" + dataTable.Rows[iIndex][6].ToString() + "|" + dataTable.Rows[iIndex][7].ToString() + "|";
                            str += dataTable.Rows[iIndex][8].ToString() + "|" + dataTable.Rows[iIndex][9].ToString() + "|" + dataTable.Rows[iIndex][10].ToString() + "|";
                            str += dataTable.Rows[iIndex][11].ToString() + "|" + dataTable.Rows[iIndex][12].ToString() + "|" + dataTable.Rows[iIndex][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex][14].ToString() + "|" + dataTable.Rows[iIndex][15].ToString() + "|" + dataTable.Rows[iIndex][16].ToString() + "|" + dataTable.Rows[iIndex][17].ToString() + "\n";
                            sb_Msg.AppendLine(str);


                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex][18].ToString(), tradingPartnerName);

                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }
                    }
                    else if (iIndex == 0)
                    {
                        if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                        {
                            amtPaid += Convert.ToDecimal(dataTable.Rows[iIndex][23].ToString());

                            str_suppEdi[iIndex] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";

                        }
                    }
                    else if (dataTable.Rows[iIndex][0].ToString() == dataTable.Rows[iIndex - 1][0].ToString())
                    {
                        if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                        {
                            amtPaid += Convert.ToDecimal(dataTable.Rows[iIndex][23].ToString());

                            str_suppEdi[iIndex] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";

                            count++;
                        }

                        if (iIndex == dataTable.Rows.Count - 1)
                        {
                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid + "|" + dataTable.Rows[iIndex][2].ToString() + "|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][3].ToString() + "|" + dataTable.Rows[iIndex][4].ToString() + "|";
                            str += dataTable.Rows[iIndex][5].ToString() + "|" + dataTable.Rows[iIndex][6].ToString() + "|" + dataTable.Rows[iIndex][7].ToString() + "|";
                            str += dataTable.Rows[iIndex][8].ToString() + "|" + dataTable.Rows[iIndex][9].ToString() + "|" + dataTable.Rows[iIndex][10].ToString() + "|";
                            str += dataTable.Rows[iIndex][11].ToString() + "|" + dataTable.Rows[iIndex][12].ToString() + "|" + dataTable.Rows[iIndex][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex][14].ToString() + "|" + dataTable.Rows[iIndex][15].ToString() + "|" + dataTable.Rows[iIndex][16].ToString() + "|" + dataTable.Rows[iIndex][17].ToString() + "\n";

                            sb_Msg.AppendLine(str);

                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }
                    }
                    else
                    {
                        if (dataTable.Rows.Count > 1)
                        {
                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid.ToString() + "|" + dataTable.Rows[iIndex - 1][2].ToString() + "|" + dataTable.Rows[iIndex - 1][18].ToString() + "|" + dataTable.Rows[iIndex - 1][3].ToString() + "|" + dataTable.Rows[iIndex - 1][4].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][5].ToString() + "|" + dataTable.Rows[iIndex - 1][6].ToString() + "|" + dataTable.Rows[iIndex - 1][7].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][8].ToString() + "|" + dataTable.Rows[iIndex - 1][9].ToString() + "|" + dataTable.Rows[iIndex - 1][10].ToString() + "|";
                            str += dataTable.Rows[iIndex - 1][11].ToString() + "|" + dataTable.Rows[iIndex - 1][12].ToString() + "|" + dataTable.Rows[iIndex - 1][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex - 1][14].ToString() + "|" + dataTable.Rows[iIndex - 1][15].ToString() + "|" + dataTable.Rows[iIndex - 1][16].ToString() + "|" + dataTable.Rows[iIndex - 1][17].ToString() + "\n";

                            sb_Msg.AppendLine(str);

                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            // This save passes column 0, the eBay order ID, as the order key. The
                            // other saves in this method pass column 18, the sales record number.
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex - 1][0].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }

                        // The new group's first price and item line come from this row after the
                        // reset, so the reset does not clear them.
                        if (dataTable.Rows[iIndex][19].ToString() != string.Empty)
                        {
                            amtPaid += Convert.ToDecimal(dataTable.Rows[iIndex][23].ToString());

                            str_suppEdi[iIndex] += "eBay2|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][19].ToString() + "|" +
                                                            dataTable.Rows[iIndex][20].ToString() + "|" + dataTable.Rows[iIndex][21].ToString() + "|" +
                                                            dataTable.Rows[iIndex][22].ToString() + "|" + dataTable.Rows[iIndex][23].ToString() + "\n";

                        }
                        if (iIndex == dataTable.Rows.Count - 1)
                        {
                            str += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[iIndex][18].ToString() + "\n";
                            str += "eBay1|" + amtPaid.ToString() + "|" + dataTable.Rows[iIndex][2].ToString() + "|" + dataTable.Rows[iIndex][18].ToString() + "|" + dataTable.Rows[iIndex][3].ToString() + "|" + dataTable.Rows[iIndex][4].ToString() + "|";
                            str += dataTable.Rows[iIndex][5].ToString() + "|" + dataTable.Rows[iIndex][6].ToString() + "|" + dataTable.Rows[iIndex][7].ToString() + "|";
                            str += dataTable.Rows[iIndex][8].ToString() + "|" + dataTable.Rows[iIndex][9].ToString() + "|" + dataTable.Rows[iIndex][10].ToString() + "|";
                            str += dataTable.Rows[iIndex][11].ToString() + "|" + dataTable.Rows[iIndex][12].ToString() + "|" + dataTable.Rows[iIndex][13].ToString() + "|";
                            str += "" + "|" + "" + "|" + "" + "|";
                            str += dataTable.Rows[iIndex][14].ToString() + "|" + dataTable.Rows[iIndex][15].ToString() + "|" + dataTable.Rows[iIndex][16].ToString() + "|" + dataTable.Rows[iIndex][17].ToString() + "\n";

                            sb_Msg.AppendLine(str);


                            foreach (string str_s in str_suppEdi)
                            {
                                if (str_s != null && str_s != string.Empty)
                                {
                                    sb_Msg.AppendLine(str_s);
                                }
                            }
                            this.SaveOrder(sb_Msg, dataTable.Rows[iIndex][18].ToString(), tradingPartnerName);
                            str = string.Empty;
                            sb_Msg = new StringBuilder();
                            count = 0;
                            amtPaid = 0;
                            str_suppEdi = new string[dataTable.Rows.Count];
                        }
                    }

                }

            }


        }


        /// <summary>
        /// Returns the value column of the store's orders_total row with class ot_total for one
        /// order. Over SSH it connects to localhost on dbPort, which works only once CheckOrderV2
        /// has opened the session and the forward; there it returns null when no row matches, and
        /// any failure leaves the result empty. On the direct path the connection string is built
        /// from the fields, and a missing row gives an empty string.
        /// </summary>
        public string GetTotal(string connectionString, int version, string orderID)
        {
            string strTotal = string.Empty;

            if (!string.IsNullOrEmpty(sshHostName))
            {
                try
                {
                    // The session must already exist and be connected; this method never creates
                    // it.
                    if (session.isConnected())
                    {
                        try
                        {
                            MySqlConnection myConnection = new MySqlConnection();
                            MySqlCommand dCommand = new MySqlCommand();
                            myConnection.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout =30;";

                            myConnection.Open();

                            dCommand = new MySqlCommand();
                            dCommand.Connection = myConnection;

                            string strQuery = string.Empty;
                            // Only the prefix is concatenated into the SQL; the order ID is bound
                            // as @orderID. If several ot_total rows exist, the first one returned
                            // is used.
                            strQuery = "SELECT value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_total'";

                            dCommand.CommandText = strQuery;
                            dCommand.Parameters.AddWithValue("@orderID", orderID);
                            MySqlDataAdapter dAdapter = new MySqlDataAdapter(dCommand);
                            DataSet dayaSet = new DataSet();
                            dAdapter.Fill(dayaSet);

                            if (dayaSet == null)
                            {
                                return null;
                            }
                            if (dayaSet.Tables[0].Rows.Count == 0)
                            {
                                return null;
                            }


                            strTotal = dayaSet.Tables[0].Rows[0][0].ToString();

                            dCommand.Dispose();
                            myConnection.Close();
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.\n" + e.Message);
                            session.disconnect();
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                MySqlConnection myConnection = new MySqlConnection();

                // makeshift for DatabasePort name
                if (dbPort == string.Empty || dbPort == "3306")
                {
                    connectionString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }
                else
                {
                    connectionString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }


                myConnection.ConnectionString = connectionString;

                MySqlCommand dCommand = new MySqlCommand();
                dCommand.Connection = myConnection;

                string strQuery = string.Empty;
                strQuery = "SELECT value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_total'";

                dCommand.CommandText = strQuery;
                dCommand.Parameters.AddWithValue("@orderID", orderID);
                myConnection.Open();
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(dCommand);
                DataSet dayaSet = new DataSet();
                dAdapter.Fill(dayaSet);
                dCommand.Dispose();
                myConnection.Close();

                // An order without an ot_total row gives an empty string here, whereas the SSH
                // path returns null. The import concatenates either one as an empty total field.
                if (dayaSet == null)
                {
                    return string.Empty;
                }
                if (dayaSet.Tables[0].Rows.Count == 0)
                {
                    return string.Empty;
                }


                strTotal = dayaSet.Tables[0].Rows[0][0].ToString();
            }

            return strTotal;
        }
        /// <summary>
        /// Checks that the store database holds the prefixed orders table. On the SSH path it also
        /// opens the session and port forward that the later store queries reuse. It returns true
        /// when the table is found and false on connection errors. On success the session is left
        /// open; the import's finally block closes it.
        /// </summary>
        public bool CheckOrderV2(string oscServer, string userName, string password, string databaseName)
        {
            try
            {
                MySqlConnection myConnection = new MySqlConnection();
                MySqlCommand myCommand = new MySqlCommand();
                if (!String.IsNullOrEmpty(sshHostName))
                {
                    // The SSH server is always reached on port 22.
                    int port = 22;
                    try
                    {
                        // The session is created fresh here and stored in the field, replacing
                        // whatever session was held before.
                        session = jsch.getSession(sshUserName, sshHostName, port);
                        session.setHost(sshHostName);
                        session.setPassword(sshPassword);
                        // MyUserInfo answers yes to every yes/no prompt from the library, such as
                        // a host key confirmation, so connect proceeds without user interaction.
                        UserInfo ui = new MyUserInfo();
                        session.setUserInfo(ui);
                        session.connect();
                        // Local forward: connections to localhost:dbPort are carried through the
                        // SSH server to dbHostName on port sshPortNo. Both ports go through
                        // Convert.ToInt32, so a non-numeric value throws and ends in the catch
                        // that disconnects and returns false.
                        session.setPortForwardingL(Convert.ToInt32(dbPort), dbHostName, Convert.ToInt32(sshPortNo));
                        if (session.isConnected())
                        {
                            try
                            {
                                MySqlConnection myConnection1 = new MySqlConnection();
                                MySqlCommand myCommand1 = new MySqlCommand();

                                // The database is reached through the forward, so the server is
                                // localhost and the port is always written, even when it is 3306.
                                myConnection1.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                                if (myConnection1.State != ConnectionState.Open)
                                {
                                    myConnection1.Open();
                                }

                                myCommand1 = new MySqlCommand();
                                myCommand1.Connection = myConnection1;
                                // Remembers the tunnel connection string for GetTotal and
                                // GetShippingDetails.
                                osCommerceConnectionString = myConnection1.ConnectionString;
                                myCommand1.CommandText = "SHOW TABLES IN " + dbName; ;
                                MySqlDataReader myReader = myCommand1.ExecuteReader();
                                bool verify = true;
                                // Stops at the first table whose lower-cased name equals the
                                // trimmed prefix plus "orders". Only the table name is
                                // lower-cased, so a prefix containing capitals never matches.
                                // verify is false only when rows were read and none of them
                                // matched.
                                while (myReader.Read())
                                {
                                    if (myReader[0].ToString().ToLower() == dbPrefix.Trim() + "orders")
                                    {
                                        verify = true;
                                        break;
                                    }
                                    else
                                        verify = false;
                                }
                                myReader.Close();
                                myCommand1.Dispose();

                                if (myConnection1.State != ConnectionState.Closed)
                                {
                                    myConnection1.Close();
                                }
                                // Returns with the session still connected, because the import's
                                // later queries run through it.
                                return verify;
                            }
                            catch (System.Net.Sockets.SocketException e)
                            {
                                CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.");
                                session.disconnect();
                                return false;
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch (System.Net.Sockets.SocketException e)
                    {
                        session.disconnect();
                        return false;
                    }
                    catch (Exception e)
                    {
                        // Any other failure while opening the tunnel or running the check
                        // disconnects the session and reports false.
                        session.disconnect();
                        return false;
                    }
                }
                else
                {
                    myConnection = new MySqlConnection();
                    string connectionString = string.Empty;

                    // Same port rule as GetTotal: an empty or default dbPort is left out of the
                    // direct connection string.
                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        connectionString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                    }
                    else
                    {
                        connectionString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }

                    myConnection.ConnectionString = connectionString;
                    myCommand = new MySqlCommand();
                    myCommand.Connection = myConnection;
                    osCommerceConnectionString = connectionString;
                    // On the direct path the table list is read from databaseName, while the
                    // connection string uses dbName.
                    myCommand.CommandText = "SHOW TABLES IN " + databaseName; ;
                    myConnection.Open();
                    MySqlDataReader myReader = myCommand.ExecuteReader();

                    bool verify = true;

                    while (myReader.Read())
                    {
                        if (myReader[0].ToString().ToLower() == dbPrefix.Trim() + "orders")
                        {
                            verify = true;
                            break;
                        }
                        else
                            verify = false;
                    }
                    myReader.Close();
                    myCommand.Dispose();
                    myConnection.Close();
                    return verify;
                }

            }
            catch (System.Exception)
            {
                return false;
            }
            return false;
        }
        /// <summary>
        /// Runs the same check as CheckOrderV2, but for the prefixed osc_orders table. It never
        /// opens a session, so on the SSH path it relies on the one CheckOrderV2 left connected.
        /// Connection failures are logged and return false.
        /// </summary>
        public bool CheckOrderV3(string oscServer, string userName, string password, string databaseName)
        {
            try
            {

                MySqlCommand myCommand = new MySqlCommand();
                MySqlConnection myConnection = new MySqlConnection();

                if (!String.IsNullOrEmpty(sshHostName))
                {
                    if (session.isConnected())
                    {
                        try
                        {
                            MySqlConnection myConnection1 = new MySqlConnection();
                            MySqlCommand myCommand1 = new MySqlCommand();
                            myConnection1.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                            if (myConnection1.State != System.Data.ConnectionState.Open)
                            {
                                myConnection1.Open();
                            }

                            myCommand1 = new MySqlCommand();
                            myCommand1.Connection = myConnection1;

                            osCommerceConnectionString = myConnection1.ConnectionString;

                            myCommand1.CommandText = "SHOW TABLES IN " + dbName; ;
                            MySqlDataReader myReader = myCommand1.ExecuteReader();
                            bool verify = true;
                            while (myReader.Read())
                            {
                                // Compared against the prefix plus "osc_orders", with the same
                                // lower-casing rule as CheckOrderV2.
                                if (myReader[0].ToString().ToLower() == dbPrefix.Trim() + "osc_orders")
                                {
                                    verify = true;
                                    break;
                                }
                                else
                                    verify = false;
                            }
                            myReader.Close();
                            myCommand1.Dispose();

                            if (myConnection1.State != System.Data.ConnectionState.Closed)
                            {
                                myConnection1.Close();
                            }
                            return verify;
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.\n" + e.Message);
                            session.disconnect();
                            return false;
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    myConnection = new MySqlConnection();
                    string connectionString = string.Empty;

                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        connectionString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                    }
                    else
                    {
                        connectionString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }

                    myConnection.ConnectionString = connectionString;
                    myCommand = new MySqlCommand();
                    myCommand.Connection = myConnection;
                    osCommerceConnectionString = connectionString;
                    myCommand.CommandText = "SHOW TABLES IN " + dbName; ;
                    myConnection.Open();
                    MySqlDataReader myReader = myCommand.ExecuteReader();

                    bool verify = true;

                    while (myReader.Read())
                    {
                        if (myReader[0].ToString().ToLower() == dbPrefix.Trim() + "osc_orders")
                        {
                            verify = true;
                            break;
                        }
                        else
                            verify = false;
                    }
                    myReader.Close();
                    myCommand.Dispose();
                    myConnection.Close();
                    return verify;
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // A socket failure on the direct path is logged and the session dropped, then the
                // method falls through to return false.
                CommonUtilities.WriteErrorLog("Test Connection Failed.Please enter the correct details & try again.");
                session.disconnect();
            }
            catch (System.Exception ex)
            {
                CommonUtilities.WriteErrorLog("Test Connection Failed.Please enter the correct details & try again.");
                if (session != null)
                {
                    session.disconnect();
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns the title and value of the order's ot_shipping row from orders_total, in slots 0
        /// and 1, or null when there is no such row. On the SSH path it needs the session from
        /// CheckOrderV2; if the session is down or a query fails, it returns the array with both
        /// slots null. On the direct path it uses the connectionString argument as given.
        /// </summary>
        public string[] GetShippingDetails(string connectionString, int version, string orderID)
        {

            string[] returnStr = new string[2];
            if (!string.IsNullOrEmpty(sshHostName))
            {
                try
                {
                    if (session.isConnected())
                    {
                        try
                        {
                            MySqlConnection myConnection = new MySqlConnection();
                            MySqlCommand dCommand = new MySqlCommand();
                            myConnection.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                            if (myConnection.State != ConnectionState.Open)
                            {
                                myConnection.Open();
                            }

                            dCommand = new MySqlCommand();
                            dCommand.Connection = myConnection;

                            string strQuery = string.Empty;

                            strQuery = "SELECT title,value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_shipping'";
                            dCommand.CommandText = strQuery;
                            dCommand.Parameters.AddWithValue("@orderID", orderID);
                            MySqlDataAdapter dAdapter = new MySqlDataAdapter(dCommand);
                            DataSet dayaSet = new DataSet();
                            dAdapter.Fill(dayaSet);

                            if (dayaSet == null)
                            {
                                return null;
                            }
                            if (dayaSet.Tables[0].Rows.Count == 0)
                            {
                                return null;
                            }

                            // Slot 0 is the title and slot 1 the value. The import writes the
                            // value first in the OSCommerce1 line.
                            returnStr[0] = dayaSet.Tables[0].Rows[0][0].ToString();
                            returnStr[1] = dayaSet.Tables[0].Rows[0][1].ToString();

                            dCommand.Dispose();

                            if (myConnection.State != System.Data.ConnectionState.Closed)
                            {
                                myConnection.Close();
                            }

                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.\n" + e.Message);
                            session.disconnect();
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
            else
            {
                MySqlConnection myConnection = new MySqlConnection();

                myConnection.ConnectionString = connectionString;

                MySqlCommand dCommand = new MySqlCommand();
                dCommand.Connection = myConnection;

                string strQuery = string.Empty;
                strQuery = "SELECT title,value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_shipping'";
                dCommand.CommandText = strQuery;
                dCommand.Parameters.AddWithValue("@orderID", orderID);
                myConnection.Open();
                MySqlDataAdapter dAdapter = new MySqlDataAdapter(dCommand);
                DataSet dayaSet = new DataSet();
                dAdapter.Fill(dayaSet);
                dCommand.Dispose();
                myConnection.Close();

            
                // A missing ot_shipping row returns null, which the import treats the same as two
                // empty slots.
                if(dayaSet == null)
                {
                    return null;
                }
                if(dayaSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
            
                returnStr[0] = dayaSet.Tables[0].Rows[0][0].ToString();
                returnStr[1] = dayaSet.Tables[0].Rows[0][1].ToString();

            
            }



            return returnStr;
        }

        /// <summary>
        /// Uses the same storage sequence as SaveOrder for an OSCommerce order: partner lookup,
        /// message_schema insert, LAST_INSERT_ID on the same open connection, mail_attachment
        /// insert with the UTF-8 order text, then LastUpdatedDate. The differences are the
        /// OSCommerce attachment-name prefix and the MailProtocolID literal.
        /// </summary>
        private void Save(StringBuilder respData, string orderId, string tradingPartnerName)
        {

            OdbcConnection myConnection = new OdbcConnection();
            myConnection.ConnectionString = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString");
            OdbcCommand myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;
            myCommand.CommandText = "SELECT TradingPartnerID FROM trading_partner_schema WHERE TPName=?";
            myCommand.Parameters.AddWithValue("TPName", tradingPartnerName ?? string.Empty);
            myConnection.Open();
            OdbcDataReader myReader = myCommand.ExecuteReader();

            string tradingPartnerID = string.Empty;
            while (myReader.Read())
            {
                tradingPartnerID = myReader[0].ToString();
            }

            myReader.Close();
            myCommand.Dispose();
            myConnection.Close();

            MemoryStream memoryStream = null;

            // Attachment name: "OSCommerce", two spaces, the partner name, one space and the store
            // order ID.
            string subject = "OSCommerce" + "  " + tradingPartnerName + " " + orderId;

            try
            {
                myConnection.Open();

                string str = respData.ToString();
                memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str));
                BinaryReader br = new BinaryReader(memoryStream);
                string curDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                OdbcParameter paramImgBinary = new OdbcParameter("parameterName", br.ReadBytes((int)memoryStream.Length));
                string imgSqlString = string.Empty;

                // Apart from the attachment name, MailProtocolID is the only stored value whose
                // literal differs from SaveOrder's insert.
                imgSqlString = "INSERT INTO message_schema (" +
                                    "MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolID) VALUES (?,'3',?,?,0,?,'5')";


                myCommand.Connection = myConnection;
                myCommand.CommandText = imgSqlString;
                myCommand.Parameters.Clear();
                myCommand.Parameters.AddWithValue("MessageDate", curDate);
                myCommand.Parameters.AddWithValue("FromAddress", tradingPartnerName ?? string.Empty);
                myCommand.Parameters.AddWithValue("Subject", "Order " + orderId);
                myCommand.Parameters.AddWithValue("TradingPartnerID", tradingPartnerID);
                myCommand.ExecuteNonQuery();
                myCommand.Dispose();

                OdbcCommand myCommand1 = new OdbcCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandText = "SELECT LAST_INSERT_ID()";
                // Read before Close for the same reason as in SaveOrder: LAST_INSERT_ID belongs to
                // the connection that did the insert.
                object lastMessageID = myCommand1.ExecuteScalar();
                myCommand1.Dispose();
                myConnection.Close();

                string myString = string.Empty;
                if (lastMessageID != null)
                {
                    myString = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (?,?,?,'3')";
                }

                OdbcCommand myCmd = new OdbcCommand();

                myConnection.Open();
                myCmd.Connection = myConnection;
                myCmd.CommandText = myString;
                myCmd.Parameters.AddWithValue("MessageID", Convert.ToString(lastMessageID));
                myCmd.Parameters.AddWithValue("AttachName", subject);
                myCmd.Parameters.Add(paramImgBinary);
                myCmd.ExecuteNonQuery();
                myConnection.Close();

                br.Close();
                memoryStream.Close();

                string lastDate = " UPDATE trading_partner_schema SET LastUpdatedDate = ? WHERE TradingPartnerID = ?";

                OdbcCommand lastCmd = new OdbcCommand();
                lastCmd.Connection = myConnection;
                myConnection.Open();
                lastCmd.CommandText = lastDate;
                lastCmd.Parameters.AddWithValue("LastUpdatedDate", curDate);
                lastCmd.Parameters.AddWithValue("TradingPartnerID", tradingPartnerID);
                lastCmd.ExecuteNonQuery();
                lastCmd.Dispose();
                myConnection.Close();


            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                myConnection.Close();
            }
        }

        /// <summary>
        /// Imports store orders changed since osCommerceUpdatedDate. It loads the partner's
        /// connection settings, calls CheckOrderV2 to confirm the schema and open any SSH session,
        /// then lists the changed order IDs. For each order it reads the product lines joined with
        /// customer and status data, builds one OSCommerce message and stores it with Save. A
        /// failure in one order is logged and the loop moves on, and the session is disconnected in
        /// finally.
        /// </summary>
        private void backgroundWorkerOsCommerceService()
        {
            int version = 0;
            OdbcCommand myCommand = new OdbcCommand();
            OdbcConnection myConnection = new OdbcConnection();
            MySqlConnection sqlConnection = new MySqlConnection();
            MySqlCommand sqlCommand = new MySqlCommand();
            DataSet dataSetOrders = new DataSet();

            DataSet dataSetCustomer = null;
            DataSet dataSetTradingPatner = null;
            myConnection = new OdbcConnection();
            // The local application database holds the trading partner row; its connection string
            // comes from the same registry value that Save uses.
            myConnection.ConnectionString = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString");

            myCommand = new OdbcCommand();
            // Loads every column of the partner row. Rows[0] is read without a row-count check, so
            // the partner name must match a row.
            myCommand.CommandText = "SELECT * FROM trading_partner_schema WHERE TPName=?";
            myCommand.Parameters.AddWithValue("TPName", osCommerceTradingPartnerName ?? string.Empty);
            myCommand.Connection = myConnection;
            dataSetTradingPatner = new DataSet();
            OdbcDataAdapter myAdapter = new OdbcDataAdapter(myCommand);
            myAdapter.Fill(dataSetTradingPatner, "trading_partner_schema");

            if (dataSetTradingPatner != null)
            {
                // Several partner columns carry store settings under other names: eBayAuthToken
                // holds the port, XSDLocation the table prefix, eBayItemMapping the SSH host,
                // eBayDevId the forwarded remote port, eBayCertID the SSH user and eBayAppId the
                // SSH password.
                dbHostName = dataSetTradingPatner.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString();
                dbUserName = dataSetTradingPatner.Tables[0].Rows[0]["UserName"].ToString();
                dbPassword = dataSetTradingPatner.Tables[0].Rows[0]["Password"].ToString();

                // A password containing a semicolon is wrapped in single quotes, so the connection
                // string parser does not split it at that semicolon.
                if (dbPassword.Contains(";"))
                {
                    dbPassword = "'" + dbPassword + "'";
                }

                dbPort = dataSetTradingPatner.Tables[0].Rows[0]["eBayAuthToken"].ToString();
                dbPrefix = dataSetTradingPatner.Tables[0].Rows[0]["XSDLocation"].ToString();
                dbName = dataSetTradingPatner.Tables[0].Rows[0]["OSCDatabase"].ToString();

                // SSH settings are read only when eBayItemMapping is non-empty. Otherwise the SSH
                // fields keep their defaults and every query connects directly.
                if (!string.IsNullOrEmpty(dataSetTradingPatner.Tables[0].Rows[0]["eBayItemMapping"].ToString()))
                {
                    sshHostName = dataSetTradingPatner.Tables[0].Rows[0]["eBayItemMapping"].ToString();
                    sshPortNo = dataSetTradingPatner.Tables[0].Rows[0]["eBayDevId"].ToString();
                    sshUserName = dataSetTradingPatner.Tables[0].Rows[0]["eBayCertID"].ToString();
                    sshPassword = dataSetTradingPatner.Tables[0].Rows[0]["eBayAppId"].ToString();
                    if (sshPassword.Contains(";"))
                    {
                        sshPassword = "'" + sshPassword + "'";
                    }
                }

            }

            myCommand.Dispose();
            myConnection.Close();
            // Cleared so that CheckOrderV2 builds a fresh session for this run.
            session = null;

            // Only a true result lets the import continue; version is then 2 and is passed to
            // GetTotal and GetShippingDetails.
            if (CheckOrderV2(dbHostName, dbUserName, dbPassword, dbName))
            {
                version = 2;
            }
            else
            {
                return;
            }

            StringBuilder respData = new StringBuilder();
            string cmd = string.Empty;

            // The window on last_modified includes both ends, running from osCommerceUpdatedDate
            // to the current time, with both formatted into the SQL text as yyyy-MM-dd HH:mm:ss.
            // For example, an updated time of 08:00 and a clock of 09:30 select orders modified
            // from 08:00:00 to 09:30:00.
            cmd = "SELECT orders_id from " + dbPrefix.Trim() + "orders WHERE last_modified >= '" + osCommerceUpdatedDate.ToString("yyyy-MM-dd HH:mm:ss") + "' AND last_modified <= '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            try
            {
                // Over SSH the query goes to localhost:dbPort through the forward. A socket error
                // is logged, drops the session and ends the import.
                if (!String.IsNullOrEmpty(sshHostName))
                {
                    sqlConnection = new MySqlConnection();
                    sqlCommand = new MySqlCommand();
                    if (session.isConnected())
                    {
                        try
                        {
                            sqlConnection.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            osCommerceConnectionString = sqlConnection.ConnectionString;
                            MySqlCommand sqlCommand1 = new MySqlCommand();
                            sqlCommand1.Connection = sqlConnection;
                            sqlCommand1.CommandText = cmd;
                            sqlConnection.Open();
                            MySqlDataAdapter sqldataAdapter1 = new MySqlDataAdapter(sqlCommand1);
                            dataSetOrders = new DataSet();
                            sqldataAdapter1.Fill(dataSetOrders);
                            sqlCommand1.Dispose();
                            sqlConnection.Close();
                        }
                        catch (System.Net.Sockets.SocketException e)
                        {
                            CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.\n" + e.Message);
                            session.disconnect();
                            return;
                        }
                        catch
                        {
                        }
                    }
                }
                else
                {
                    // The direct connection uses the same port rule as the other methods, and its
                    // string is kept in osCommerceConnectionString for the per-order lookups.
                    sqlConnection = new MySqlConnection();

                    string connectionString = string.Empty;

                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        connectionString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                    }
                    else
                    {
                        connectionString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    sqlConnection.ConnectionString = connectionString; ;
                    osCommerceConnectionString = sqlConnection.ConnectionString;
                    MySqlCommand sqlCommand1 = new MySqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandText = cmd;
                    sqlConnection.Open();
                    MySqlDataAdapter sqldataAdapter1 = new MySqlDataAdapter(sqlCommand1);
                    dataSetOrders = new DataSet();
                    sqldataAdapter1.Fill(dataSetOrders);
                    sqlCommand1.Dispose();
                    sqlConnection.Close();
                }

                if (dataSetOrders != null)
                {
                    int Count = dataSetOrders.Tables[0].Rows.Count;
                }

                // A sort is set on the view, but the loop reads view.Table, which is the view's
                // source table, so orders are visited in the order the query returned them.
                DataView view = dataSetOrders.Tables[0].DefaultView;
                view.Sort = "orders_id";

                for (int i = 0; i < view.Table.Rows.Count; i++)
                {
                    string cmdQuery = string.Empty;
                    // Returns one row per product in the order. Columns 0 to 13 come from orders
                    // and the latest orders_status_history entry, 14 from products_description
                    // with language_id 1, and 15 to 19 from orders_products. The WHERE conditions
                    // on pd and osh drop rows where those joins found nothing. The single @orderId
                    // parameter serves both the subquery and the outer filter.
                    cmdQuery = "SELECT ordr.orders_id,ordr.delivery_name,ordr.delivery_street_address,ordr.delivery_suburb,ordr.delivery_city,ordr.delivery_postcode,ordr.delivery_state,ordr.delivery_country,ordr.customers_telephone,ordr.payment_method,ordr.date_purchased,ordr.orders_status,ordr.orders_date_finished,osh.comments,pd.products_name,op.products_price,op.final_price,op.products_tax,op.products_quantity,op.products_model FROM " + dbPrefix.Trim() + "orders ordr LEFT OUTER join " + dbPrefix.Trim() + "orders_products op on ordr.orders_id = op.orders_id LEFT OUTER join " + dbPrefix.Trim() + "products_description pd on op.products_id = pd.products_id LEFT OUTER join " + dbPrefix.Trim() + "orders_status_history osh on ordr.orders_id = osh.orders_id  WHERE pd.language_id=1 and osh.orders_status_history_id = (SELECT MAX(orders_status_history_id) FROM " + dbPrefix.Trim() + "orders_status_history where orders_id = @orderId) AND ordr.orders_id = @orderId";

                    try
                    {
                        if (!String.IsNullOrEmpty(sshHostName))
                        {
                            sqlConnection = new MySqlConnection();
                            sqlCommand = new MySqlCommand();
                            if (session.isConnected())
                            {
                                try
                                {
                                    sqlConnection.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                                    osCommerceConnectionString = sqlConnection.ConnectionString;
                                    MySqlCommand sqlCommand1 = new MySqlCommand();
                                    sqlCommand1.Connection = sqlConnection;
                                    sqlCommand1.CommandText = cmdQuery;
                                    // The order ID comes from column 0 of the changed-orders
                                    // result and is bound, not concatenated.
                                    sqlCommand1.Parameters.AddWithValue("@orderId", view.Table.Rows[i][0].ToString());
                                    sqlConnection.Open();
                                    MySqlDataAdapter sqldataAdapter1 = new MySqlDataAdapter(sqlCommand1);
                                    dataSetCustomer = new DataSet();
                                    sqldataAdapter1.Fill(dataSetCustomer);
                                    sqlCommand1.Dispose();
                                    sqlConnection.Close();
                                }
                                catch (System.Net.Sockets.SocketException ex)
                                {
                                    CommonUtilities.WriteErrorLog("Connection timeout for the OSCommerce.Please try again.\n" + ex.Message);
                                    session.disconnect();
                                    return;
                                }
                                catch
                                {
                                }
                            }
                        }
                        else
                        {
                            sqlConnection = new MySqlConnection();

                            string connectionString = string.Empty;

                            // makeshift for DatabasePort name
                            if (dbPort == string.Empty || dbPort == "3306")
                            {
                                connectionString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";

                            }
                            else
                            {
                                connectionString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            }


                            sqlConnection.ConnectionString = connectionString;
                            osCommerceConnectionString = connectionString;

                            MySqlCommand sqlCommand1 = new MySqlCommand();

                            sqlCommand1.Connection = sqlConnection;
                            sqlCommand1.CommandText = cmdQuery;
                            sqlCommand1.Parameters.AddWithValue("@orderId", view.Table.Rows[i][0].ToString());
                            sqlConnection.Open();
                            MySqlDataAdapter sqldataAdapter1 = new MySqlDataAdapter(sqlCommand1);
                            dataSetCustomer = new DataSet();
                            sqldataAdapter1.Fill(dataSetCustomer);
                            sqlCommand1.Dispose();
                            sqlConnection.Close();
                        }

                        // An order with no matching rows, or one whose query was skipped because
                        // the session was down, is passed over without storing anything.
                        if (dataSetCustomer == null)
                        {
                            continue;
                        }

                        if (dataSetCustomer.Tables[0].Rows.Count == 0)
                        {
                            continue;
                        }

                        string module = string.Empty;
                        // One slot per product row. Each row adds its OSCommerce2 item line at its
                        // own index, and the last row triggers writing the whole order.
                        string[] str_order1 = new string[dataSetCustomer.Tables[0].Rows.Count];

                        for (int j = 0; j < dataSetCustomer.Tables[0].Rows.Count; j++)
                        {
                            string[] ship_info = new string[2];

                            // A row with an empty order ID adds nothing; if that row is the last
                            // one, the order is not written.
                            if (dataSetCustomer.Tables[0].Rows[j][0].ToString() != string.Empty)
                            {
                                // Shipping and total are fetched once per product row, because the
                                // calls sit inside the row loop; all rows of one order query the
                                // same order ID.
                                ship_info = this.GetShippingDetails(osCommerceConnectionString, version, dataSetCustomer.Tables[0].Rows[j][0].ToString());
                                string total = this.GetTotal(osCommerceConnectionString, version, dataSetCustomer.Tables[0].Rows[j][0].ToString());

                                if (j == dataSetCustomer.Tables[0].Rows.Count - 1)
                                {
                                    // Item line fields: order ID, model (19), product name (14),
                                    // price (15), final price (16), tax (17), quantity (18), then
                                    // the order total from GetTotal.
                                    str_order1[j] += "OSCommerce2|" + dataSetCustomer.Tables[0].Rows[j][0].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][19].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][14].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][15].ToString() + "|";
                                    str_order1[j] += dataSetCustomer.Tables[0].Rows[j][16].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][17].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][18].ToString() + "|" + total + "\n";
                                    // The header lines use the last row's customer fields: first
                                    // OSCommerce, partner and order ID; then OSCommerce1 with
                                    // order ID, delivery name, street, suburb, city, postcode,
                                    // state, country, telephone, payment method, purchase date,
                                    // shipping value, shipping title, status, finish date and the
                                    // latest status comment.
                                    module += "OSCommerce|" + osCommerceTradingPartnerName + "|" + dataSetCustomer.Tables[0].Rows[j][0].ToString() + "\n";

                                    module += "OSCommerce1|" + dataSetCustomer.Tables[0].Rows[j][0].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][1].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][2].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][3].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][4].ToString() + "|";
                                    module += dataSetCustomer.Tables[0].Rows[j][5].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][6].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][7].ToString() + "|";
                                    module += dataSetCustomer.Tables[0].Rows[j][8].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][9].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][10].ToString() + "|";

                                    // Missing shipping data, whether a null array or two null
                                    // slots, leaves both shipping fields empty while keeping the
                                    // status field in place.
                                    if (ship_info != null)
                                    {
                                        if (ship_info[0] == null && ship_info[1] == null)
                                            module += string.Empty + "|" + string.Empty + "|" + dataSetCustomer.Tables[0].Rows[j][11].ToString() + "|";
                                        else
                                            module += (ship_info == null ? string.Empty : ship_info[1].ToString()) + "|" + (ship_info == null ? string.Empty : ship_info[0].ToString()) + "|" + dataSetCustomer.Tables[0].Rows[j][11].ToString() + "|";
                                    }
                                    else
                                    {
                                        module += string.Empty + "|" + string.Empty + "|" + dataSetCustomer.Tables[0].Rows[j][11].ToString() + "|";
                                    }

                                    module += dataSetCustomer.Tables[0].Rows[j][12].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][13].ToString() + "\n";
                                    // module ends in a newline, so AppendLine adds an empty line
                                    // before the item lines.
                                    respData.AppendLine(module);

                                    foreach (string str_s in str_order1)
                                    {
                                        if (str_s != null && str_s != string.Empty)
                                        {
                                            respData.AppendLine(str_s);
                                        }
                                    }
                                    // One Save per order, keyed by the store order ID. The buffers
                                    // are reset so nothing carries into the next order.
                                    this.Save(respData, dataSetCustomer.Tables[0].Rows[j][0].ToString(), osCommerceTradingPartnerName);
                                    module = string.Empty;
                                    respData = new StringBuilder();
                                    str_order1 = new string[dataSetCustomer.Tables[0].Rows.Count];
                                }
                                else
                                {
                                    str_order1[j] += "OSCommerce2|" + dataSetCustomer.Tables[0].Rows[j][0].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][19].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][14].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][15].ToString() + "|";
                                    str_order1[j] += dataSetCustomer.Tables[0].Rows[j][16].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][17].ToString() + "|" + dataSetCustomer.Tables[0].Rows[j][18].ToString() + "|" + total + "\n";
                                }

                            }
                        }
                        // Cleared so that a skipped query for the next order cannot reuse this
                        // order's rows.
                        dataSetCustomer = null;
                    }
                    catch (Exception ex)
                    {
                        // Errors for one order are logged, and the loop continues with the next
                        // order ID.
                        CommonUtilities.WriteErrorLog(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // Runs on every exit from the try, including the early returns after socket
                // errors, so the tunnel opened by CheckOrderV2 is closed when the import ends.
                if (session != null)
                {
                    session.disconnect();
                }
            }
            return;
        }
        
        /// <summary>
        /// Gives non-interactive answers to the SSH library's prompts: every yes/no, password and
        /// passphrase prompt is answered with true, and messages are discarded. The password itself
        /// is supplied through session.setPassword in CheckOrderV2.
        /// </summary>
        public class MyUserInfo : UserInfo
        {
            private String passwd;

            public String getPassword() { return passwd; }
            public bool promptYesNo(String str)
            {
                // Answering true accepts host key questions, including those for a host that has
                // not been seen before.
                return true;
            }

            public String getPassphrase() { return null; }
            public bool promptPassphrase(String message) { return true; }
            public bool promptPassword(String message) { return true; }
            public void showMessage(String message) { }
        }
    }
}
