/*
 * Runs as a Windows service that polls the eBay Trading API for seller transactions and stores
 * each order as a pipe-delimited text message in an ODBC database. A thread-pool timer calls
 * DoWork, which reads the trading partner's stored last-update time and passes it to
 * GetOrderByTradingPartner. That method requests transactions modified from that time until five
 * minutes after now and parses the XML reply into 24 fields per transaction. A transaction without
 * a containing OrderID is saved at once, and the rest are collected into a table that
 * GetMultipleSku sorts and merges into one message per orderID. SaveOrder inserts a message row,
 * attaches the text as bytes and moves the partner's LastUpdatedDate forward, which the next tick
 * reads as its start; errors are appended to a log stream in each catch block.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Net;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace Monitor
{
    /// <summary>
    /// Service class whose instance fields are read on every tick by DoWork,
    /// GetOrderByTradingPartner and SaveOrder. Only the timer and the lock are static, so those two
    /// are shared by every instance in the process.
    /// </summary>
    public class eBay : ServiceBase
    {
        /// <summary>
        /// Kept in a static field so the timer stays referenced for as long as the service runs; a
        /// System.Threading.Timer with no live reference can be garbage-collected and then stops
        /// firing.
        /// </summary>
        static System.Threading.Timer monitorTimer = null;
        /// <summary>
        /// Static lock object guarding DoWork, so at most one poll-and-save pass runs at a time in
        /// the process even though the timer fires every 2000 ms on pool threads.
        /// </summary>
        static readonly object workLock = new object();
        /// <summary>
        /// ODBC connection string used to open a fresh connection in DoWork and again on each call
        /// to SaveOrder.
        /// </summary>
        string connectionString = string.Empty;
        /// <summary>
        /// Trading partner key: it selects the row whose LastUpdatedDate starts each poll, is
        /// written into every inserted message row, and picks the row that SaveOrder moves forward
        /// after each save.
        /// </summary>
        string tpID = string.Empty;
        /// <summary>
        /// Value stored in the MailProtocolId column of each message row that SaveOrder inserts.
        /// </summary>
        string mailID = string.Empty;
        /// <summary>
        /// Compared case-sensitively with the exact text SandBox to pick the sandbox endpoint and
        /// header set; any other value selects the production endpoint and headers.
        /// </summary>
        string eBayType = string.Empty;

        /// <summary>
        /// Sets the service flags. AutoLog makes the service base class write start, stop, pause
        /// and continue entries to the Application event log on its own.
        /// </summary>
        public eBay()
        {
            this.ServiceName = string.Empty;
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            this.AutoLog = true;
        }

        /// <summary>
        /// Only schedules the timer, so OnStart returns at once and the service manager sees the
        /// start succeed; all polling then happens on pool threads. If creating the timer throws,
        /// the exception is appended to the log and no polling runs.
        /// </summary>
        protected override void OnStart(string[] args)
        {
           
            try
            {
                // First tick comes after 1000 ms and then one every 2000 ms.
                // System.Threading.Timer runs each callback on a thread-pool thread whether or not
                // the previous callback has returned; DoWork returns at once while an earlier run
                // still holds workLock.
                monitorTimer = new Timer(new TimerCallback(DoWork), null, 1000, 2000);
            }
            catch (Exception ex)
            {
                // Opens the log with OpenOrCreate and then seeks to the end, so each entry is
                // appended after what is already there instead of overwriting the file from its
                // start.
                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                // A timestamp line and a dashed separator close each entry; every catch block in
                // this class writes the same two lines.
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();
            }
            
        }

        /// <summary>
        /// Timer callback for one poll cycle: reads the partner's stored last-update time, falls
        /// back to five minutes before now when no non-null value is stored, and hands the time to
        /// GetOrderByTradingPartner, which does the request, parsing and saving.
        /// </summary>
        private void DoWork(object state)
        {
            // TryEnter with no timeout returns false immediately when another tick holds the lock,
            // so overlapping ticks are dropped rather than queued; a dropped tick does no work at
            // all.
            if (!System.Threading.Monitor.TryEnter(workLock)) return;
            try
            {
                // A new connection per tick; it is opened only for this read and closed before the
                // HTTP call, so no database connection is held during the request.
                OdbcConnection odbccon = new OdbcConnection();
                odbccon.ConnectionString = connectionString;
                OdbcCommand odbccmd = new OdbcCommand();
                odbccmd.Connection = odbccon;
                // The ? placeholder is positional in ODBC, so the single parameter added below
                // binds to it by order; its name plays no part in the match.
                odbccmd.CommandText = "SELECT LastUpdatedDate FROM trading_partner_schema WHERE TradingPartnerID=?";
                // The null-coalescing operator keeps a null tpID from being bound as a null
                // parameter value.
                odbccmd.Parameters.AddWithValue("TradingPartnerID", tpID ?? "");
                odbccon.Open();
                OdbcDataReader dr = odbccmd.ExecuteReader();
                string date = string.Empty;
                // Fallback start time is five minutes before now, e.g. a tick at 10:07:30 gives
                // 10:02:30. With ModTimeTo set to now plus five minutes, a partner with no stored
                // date gets a ten-minute window.
                DateTime updatedDate = DateTime.Now; updatedDate = updatedDate.AddMinutes(-5);
                // The fallback is turned into text in the current culture's default format, so it
                // and a stored value both pass through the same Convert.ToDateTime parse below.
                date = updatedDate.ToString();
                // When several rows match, the last one read wins. When the column is DB NULL,
                // the value is skipped and the fallback start time is kept.
                while (dr.Read())
                {
                    if (!dr.IsDBNull(0)) date = dr[0].ToString();
                }
                dr.Close();
                odbccon.Close();
                // Convert.ToDateTime parses with the current culture; a stored value in a format
                // it cannot read throws FormatException, which the catch below logs, and no
                // request is sent that tick.
                this.GetOrderByTradingPartner(Convert.ToDateTime(date));
            }
            catch(Exception ex)
            {
                // Any exception thrown out of GetOrderByTradingPartner or GetMultipleSku lands in
                // this catch, so a failing tick is logged and the next tick starts over with a
                // fresh read of LastUpdatedDate.
                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);
                sw.WriteLine(ex.Message.ToString());
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();
            }
            finally
            {
                // Released in finally so an exception cannot leave workLock held; otherwise
                // TryEnter would fail on every later tick and polling would stop for good.
                System.Threading.Monitor.Exit(workLock);
            }


                
        }

        /// <summary>
        /// Calls GetSellerTransactions for the window from updatedDate to five minutes after now,
        /// turns each Transaction element into 24 fields, saves transactions without a containing
        /// OrderID at once, and passes the rest in dtOrder to GetMultipleSku. It returns early,
        /// skipping GetMultipleSku, when the request fails or the reply carries an error that is
        /// not a warning.
        /// </summary>
        private void GetOrderByTradingPartner(DateTime updatedDate)
        {

            // sb and msgHeader hold the message being built for one stand-alone transaction; both
            // are reset after each SaveOrder call so messages do not run into each other.
            StringBuilder sb = new StringBuilder();
            string msgHeader = string.Empty;
            string[] lineItemsArray = null;
            string orderId = string.Empty;

            #region ForXml
            // Both times are converted to UTC before being formatted with a literal trailing Z.
            string strXmlRequest = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" +
            "<GetSellerTransactionsRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
            "<RequesterCredentials>" +
            "<eBayAuthToken>" + orderId + "</eBayAuthToken>" +
            "</RequesterCredentials>" +
            "<IncludeContainingOrder>true</IncludeContainingOrder>" +
            "<ModTimeFrom>" + updatedDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeFrom>" +
            "<ModTimeTo>" + DateTime.UtcNow.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeTo>" +
            "</GetSellerTransactionsRequest>";
            #endregion

            // The buffer is sized by the UTF-8 byte count, not the character count, so characters
            // that take several bytes still fit, and ContentLength below matches exactly what is
            // written.
            Byte[] aBytes = new Byte[new UTF8Encoding().GetByteCount(strXmlRequest)];
            System.Text.Encoding.UTF8.GetBytes(strXmlRequest, 0, strXmlRequest.Length, aBytes, 0);
            HttpWebRequest objRequest = null;
            // The same eBayType test is repeated for the headers below, so the endpoint and the
            // identity headers always come from the same environment.
            if (eBayType.Equals("SandBox"))
                objRequest = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            else
                objRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            objRequest.Method = "POST";
            objRequest.ContentType = "text/xml";
            // HttpWebRequest requires exactly ContentLength bytes to be written to the request
            // stream before GetResponse; writing fewer or more throws.
            objRequest.ContentLength = aBytes.Length;
            if (eBayType.Equals("SandBox"))
            {
                objRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_DEV_ID");
                objRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
                objRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
            }
            else
            {
                objRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_DEV_ID");
                objRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_APP_ID");
                objRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_CERT_ID");
            }


            // Fixed call headers: the compatibility level and call name tell the API which schema
            // and operation the XML body is for, and the site ID header is sent as 0 on every
            // call.
            objRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 647");
            objRequest.Headers.Add("X-EBAY-API-CALL-NAME: GetSellerTransactions");
            objRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            // Timeout is in milliseconds, so 15000 is 15 seconds for GetRequestStream and
            // GetResponse; an expired wait raises WebException with status Timeout, which is
            // handled below.
            objRequest.Timeout = 15000;
            Stream newStream = null;
            try
            {
                // Closing the request stream completes the body before GetResponse; the same
                // variable is then reused to hold the response stream read below.
                newStream = objRequest.GetRequestStream();
                newStream.Write(aBytes, 0, aBytes.Length);
                newStream.Close();
                // GetResponse throws WebException for a non-success HTTP status as well as for
                // network failures, so such replies are logged below and never parsed.
                newStream = objRequest.GetResponse().GetResponseStream();
            }
            catch (WebException ex)
            {
                // Only WebException is caught here; an exception of any other type from the
                // request propagates to DoWork's catch.
                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);

                // Response for Request TImeout
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    // Timeout is the only status given its own text; every other WebException
                    // status logs just the exception message.
                    sw.WriteLine(ex.Message.ToString() + "\n\nRequest Timed-Out.");
                }
                else
                {
                    sw.WriteLine(ex.Message.ToString());
                }
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();
                // Returning here skips parsing and GetMultipleSku, and no SaveOrder call runs, so
                // LastUpdatedDate stays as it was and the next tick asks for the same window start
                // again.
                return;
            }

            #region Reading Response
            // The whole reply is read into memory and parsed at once; malformed XML makes LoadXml
            // throw, which nothing in this method catches, so it reaches DoWork's catch.
            StreamReader rd = new StreamReader(newStream);
            XmlDocument xdoc = new XmlDocument();
            DataTable dtOrder = new DataTable();
            xdoc.LoadXml(rd.ReadToEnd());
            rd.Close();
            newStream.Close();

            // The name indexer returns the root element only when it is named
            // GetSellerTransactionsResponse; for any other root node1 is null and the test below
            // throws, ending the tick in DoWork's catch.
            XmlNode node1 = xdoc["GetSellerTransactionsResponse"];
            // Passed as the partner name to SaveOrder and GetMultipleSku, where it becomes the
            // second field of each eBay header line, the FromAddress column and part of the
            // attachment name.
            string emailid = string.Empty;
            // Only the first Errors element is logged, unless it is only a warning, and then the
            // data is read. Each of its ErrorCode, ShortMessage and LongMessage children must be
            // present, or the indexer returns null and InnerText throws.
            if (node1["Errors"] != null && (node1["Errors"]["SeverityCode"] == null || node1["Errors"]["SeverityCode"].InnerText != "Warning"))
            {
                string code = node1["Errors"]["ErrorCode"].InnerText;
                string shortMsg = node1["Errors"]["ShortMessage"].InnerText;
                string LongMsg = node1["Errors"]["LongMessage"].InnerText;

                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);
                // Both lines are prefixed with the error code, so the short and long text of one
                // error can be matched in the log.
                sw.WriteLine(code + " ERROR: " + shortMsg);
                sw.WriteLine(code + " ERROR: " + LongMsg);
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();
                // Like the WebException path, an error reply leaves LastUpdatedDate unchanged, so
                // the same start time is requested again on the next tick.
                return;
            }
            #endregion

            try
            {
                /***********Adding table column in a table for order level***************/
                dtOrder.Columns.Add("orderID");
                // Columns are added without a type, so each holds strings. Their order fixes the
                // indexes used by rowValueInitialize and by every Rows[j][n] lookup in
                // GetMultipleSku, e.g. 1 is amount paid, 18 the sales record number, 19 the item
                // ID and 23 the transaction price; inserting or moving a column shifts all of
                // them.
                dtOrder.Columns.Add("amountPaid");
                dtOrder.Columns.Add("buyerUserID");
                dtOrder.Columns.Add("createdTime");
                dtOrder.Columns.Add("shippedTime");
                dtOrder.Columns.Add("shippingAddressName");
                dtOrder.Columns.Add("shippingAddressPhone");
                dtOrder.Columns.Add("shippingAddressStreet1");
                dtOrder.Columns.Add("shippingAddressStreet2");
                dtOrder.Columns.Add("shippingAddressCityName");
                dtOrder.Columns.Add("shippingAddressStateOrProvince");
                dtOrder.Columns.Add("shippingAddressPostalCode");
                dtOrder.Columns.Add("shippingAddressCountryName");
                dtOrder.Columns.Add("shippingDetailsInsuranceFee");
                dtOrder.Columns.Add("shippingDetailsServiceOptionShippingServiceCost");
                dtOrder.Columns.Add("shippingDetailsServiceOptionShippingInsuranceCost");
                dtOrder.Columns.Add("shippingDetailsServiceOptionShippingServiceAdditionalCost");
                dtOrder.Columns.Add("shippingAdjustmentAmount");
                dtOrder.Columns.Add("sellingManagerSalesRecordId");
                dtOrder.Columns.Add("itemId");
                dtOrder.Columns.Add("sku");
                dtOrder.Columns.Add("title");
                dtOrder.Columns.Add("quantityPurchased");
                dtOrder.Columns.Add("transactionPrice");

                // Walks the document's top-level nodes (the XML declaration and the root element)
                // and their direct children, so only a TransactionArray directly under the root is
                // read; one at a deeper level is not visited.
                foreach (XmlNode orderNode in xdoc.ChildNodes)
                {
                    foreach (XmlNode node in orderNode.ChildNodes)
                    {
                        // Name is the qualified name and Equals is case-sensitive; the reply's
                        // default namespace adds no prefix, so element names match the bare local
                        // names tested throughout this loop.
                        if (node.Name.Equals("TransactionArray"))
                        {
                            // Each child of TransactionArray is handled on its own: a Transaction
                            // yields one dtOrder row or one stand-alone message, and any other
                            // element only writes a no-orders entry to the log.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                // All fields start empty for every transaction, so a value missing
                                // from the XML is written as an empty field rather than carried
                                // over from the previous transaction.
                                string orderIDInitialize = string.Empty,
                                    amtPaidInitialize = string.Empty,
                                    buyerUserIDInitialize = string.Empty,
                                    createdTimeInitialize = string.Empty,
                                    shippedTimeInitialize = string.Empty,
                                    shippingAddressNameInitialize = string.Empty,
                                    shippingAddressPhoneInitialize = string.Empty,
                                    shippingAddressStreet1Initialize = string.Empty,
                                    shippingAddressStreet2Initialize = string.Empty,
                                    shippingAddressCityNameInitialize = string.Empty,
                                    shippingAddressStateOrProvinceInitialize = string.Empty,
                                    shippingAddressPostalCodeInitialize = string.Empty,
                                    shippingAddressCountryNameInitialize = string.Empty,
                                    shippingDetailsInsuranceFeeInitialize = string.Empty,
                                    shippingDetailsServiceOptionShippingServiceCostInitialize = string.Empty,
                                    shippingDetailsServiceOptionShippingInsuranceCostInitialize = string.Empty,
                                    shippingDetailsServiceOptionShippingServiceAdditionalCostInitialize = string.Empty,
                                    shippingAdjustmentAmountInitialize = string.Empty,
                                    sellingManagerSalesRecordIdInitialize = string.Empty;
                                // One slot per dtOrder column, filled in column order at the
                                // moment the OrderID is found.
                                object[] rowValueInitialize = new object[24];
                                if (childNode.Name.Equals("Transaction"))
                                {
                                    // Sized by the Transaction's child count as an upper bound,
                                    // though at most one line item is written per transaction
                                    // below; null slots are skipped when the message is assembled.
                                    lineItemsArray = new string[childNode.ChildNodes.Count];
                                    // Counts the line items written into lineItemsArray for this
                                    // transaction; it rises to at most 1.
                                    int i = 0;
                                    string itemId = string.Empty,
                                        itemSKU = string.Empty,
                                        itemTitle = string.Empty,
                                        itemQuantityPurchased = string.Empty,
                                        itemTransactionPrice = string.Empty;
                                    // Every child element is tested against each name with
                                    // independent ifs, not else-if, so a ContainingOrder node runs
                                    // through both of its blocks below in the same pass. If a name
                                    // repeats, the later element's text wins.
                                    foreach (XmlNode eachNode in childNode.ChildNodes)
                                    {
                                        // InnerText is the element's text content only; attributes
                                        // on the element are not read into any field.
                                        if (eachNode.Name.Equals("AdjustmentAmount"))
                                        {
                                            shippingAdjustmentAmountInitialize = eachNode.InnerText;
                                        }
                                        // Buyer is searched two levels deep: UserID directly under
                                        // it, and the eight address fields under BuyerInfo then
                                        // ShippingAddress.
                                        if (eachNode.Name.Equals("Buyer"))
                                        {
                                            foreach (XmlNode buyerNode in eachNode.ChildNodes)
                                            {
                                                if (buyerNode.Name.Equals("UserID"))
                                                {
                                                    buyerUserIDInitialize = buyerNode.InnerText;
                                                }
                                                if (buyerNode.Name.Equals("BuyerInfo"))
                                                {
                                                    foreach (XmlNode buyeInfoNode in buyerNode.ChildNodes)
                                                    {
                                                        if (buyeInfoNode.Name.Equals("ShippingAddress"))
                                                        {
                                                            foreach (XmlNode shpAddNode in buyeInfoNode.ChildNodes)
                                                            {
                                                                if (shpAddNode.Name.Equals("Name"))
                                                                {
                                                                    shippingAddressNameInitialize= shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("Phone"))
                                                                {
                                                                    shippingAddressPhoneInitialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("Street1"))
                                                                {
                                                                    shippingAddressStreet1Initialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("Street2"))
                                                                {
                                                                    shippingAddressStreet2Initialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("CityName"))
                                                                {
                                                                    shippingAddressCityNameInitialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("StateOrProvince"))
                                                                {
                                                                    shippingAddressStateOrProvinceInitialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("PostalCode"))
                                                                {
                                                                    shippingAddressPostalCodeInitialize = shpAddNode.InnerText;
                                                                }
                                                                if (shpAddNode.Name.Equals("CountryName"))
                                                                {
                                                                    shippingAddressCountryNameInitialize = shpAddNode.InnerText;
                                                                }

                                                            }
                                                        }

                                                    }
                                                }

                                            }
                                        }
                                        if (eachNode.Name.Equals("AmountPaid"))
                                        {
                                            amtPaidInitialize = eachNode.InnerText;
                                        }
                                        if (eachNode.Name.Equals("CreatedDate"))
                                        {
                                            createdTimeInitialize= eachNode.InnerText;
                                        }
                                        if (eachNode.Name.Equals("ShippedTime"))
                                        {
                                            shippedTimeInitialize = eachNode.InnerText;
                                        }

                                        // The record number read here is replaced by the one under
                                        // ContainingOrder's ShippingDetails when that element
                                        // comes later in document order; whichever of the two
                                        // appears last is kept.
                                        if (eachNode.Name.Equals("ShippingDetails"))
                                        {
                                            foreach (XmlNode shippingDetailNode in eachNode.ChildNodes)
                                            {
                                                if (shippingDetailNode.Name.Equals("InsuranceFee"))
                                                {
                                                    shippingDetailsInsuranceFeeInitialize = shippingDetailNode.InnerText;
                                                }
                                                if (shippingDetailNode.Name.Equals("SellingManagerSalesRecordNumber"))
                                                {
                                                    sellingManagerSalesRecordIdInitialize = shippingDetailNode.InnerText;
                                                }
                                            }
                                        }
                                        // This first ContainingOrder block only takes the
                                        // order-level sales record number; the second block
                                        // further down runs for the same node afterwards and adds
                                        // the row, so the record number is already updated when
                                        // the row is built.
                                        if (eachNode.Name.Equals("ContainingOrder"))
                                        {
                                            foreach (XmlNode containingnode in eachNode.ChildNodes)
                                            {
                                                if (containingnode.Name.Equals("ShippingDetails"))
                                                {
                                                    foreach (XmlNode containingShippingDetailNode in containingnode.ChildNodes)
                                                    {
                                                        if (containingShippingDetailNode.Name.Equals("SellingManagerSalesRecordNumber"))
                                                        {
                                                            sellingManagerSalesRecordIdInitialize = containingShippingDetailNode.InnerText;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Item supplies item ID, SKU and title for columns 19 to
                                        // 21; QuantityPurchased and TransactionPrice are read from
                                        // the Transaction itself, not from Item.
                                        if (eachNode.Name.Equals("Item"))
                                        {
                                            foreach (XmlNode itemNode in eachNode.ChildNodes)
                                            {
                                                if (itemNode.Name.Equals("ItemID"))
                                                {
                                                    itemId = itemNode.InnerText;
                                                }
                                                if (itemNode.Name.Equals("SKU"))
                                                {
                                                    itemSKU = itemNode.InnerText;
                                                }
                                                if (itemNode.Name.Equals("Title"))
                                                {
                                                    itemTitle = itemNode.InnerText;
                                                }

                                            }
                                        }
                                        if (eachNode.Name.Equals("QuantityPurchased"))
                                        {
                                            itemQuantityPurchased = eachNode.InnerText;
                                        }
                                        if (eachNode.Name.Equals("TransactionPrice"))
                                        {
                                            itemTransactionPrice = eachNode.InnerText;
                                        }
                                        // ShippingServiceSelected supplies the three service cost
                                        // values that fill columns 14 to 16.
                                        if (eachNode.Name.Equals("ShippingServiceSelected"))
                                        {
                                            foreach (XmlNode shSSNode in eachNode.ChildNodes)
                                            {
                                                if (shSSNode.Name.Equals("ShippingServiceCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingServiceCostInitialize = shSSNode.InnerText;
                                                }
                                                if (shSSNode.Name.Equals("ShippingInsuranceCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingInsuranceCostInitialize = shSSNode.InnerText;
                                                }
                                                if (shSSNode.Name.Equals("ShippingServiceAdditionalCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingServiceAdditionalCostInitialize = shSSNode.InnerText;
                                                }

                                            }


                                        }
                                        // The row is snapshotted when OrderID is seen, so it holds
                                        // only values read from elements before ContainingOrder in
                                        // document order; values from later siblings are read but
                                        // never reach this row. If ContainingOrder holds several
                                        // OrderID children, each one adds its own row.
                                        if (eachNode.Name.Equals("ContainingOrder"))
                                        {
                                            foreach (XmlNode containingOrdernode in eachNode.ChildNodes)
                                            {
                                                if (containingOrdernode.Name.Equals("OrderID"))
                                                {
                                                    orderIDInitialize = containingOrdernode.InnerText;
                                                    rowValueInitialize[0] = orderIDInitialize;
                                                    rowValueInitialize[1] = amtPaidInitialize;
                                                    rowValueInitialize[2] = buyerUserIDInitialize;
                                                    rowValueInitialize[3] = createdTimeInitialize;
                                                    rowValueInitialize[4] = shippedTimeInitialize;
                                                    rowValueInitialize[5] = shippingAddressNameInitialize;
                                                    rowValueInitialize[6] = shippingAddressPhoneInitialize;
                                                    rowValueInitialize[7] = shippingAddressStreet1Initialize;
                                                    rowValueInitialize[8] = shippingAddressStreet2Initialize;
                                                    rowValueInitialize[9] = shippingAddressCityNameInitialize;
                                                    rowValueInitialize[10] = shippingAddressStateOrProvinceInitialize;
                                                    rowValueInitialize[11] = shippingAddressPostalCodeInitialize;
                                                    rowValueInitialize[12] = shippingAddressCountryNameInitialize;
                                                    rowValueInitialize[13] = shippingDetailsInsuranceFeeInitialize;
                                                    rowValueInitialize[14] = shippingDetailsServiceOptionShippingServiceCostInitialize;
                                                    rowValueInitialize[15] = shippingDetailsServiceOptionShippingInsuranceCostInitialize;
                                                    rowValueInitialize[16] = shippingDetailsServiceOptionShippingServiceAdditionalCostInitialize;
                                                    rowValueInitialize[17] = shippingAdjustmentAmountInitialize;
                                                    rowValueInitialize[18] = sellingManagerSalesRecordIdInitialize;
                                                    rowValueInitialize[19] = itemId;
                                                    rowValueInitialize[20] = itemSKU;
                                                    rowValueInitialize[21] = itemTitle;
                                                    rowValueInitialize[22] = itemQuantityPurchased;
                                                    rowValueInitialize[23] = itemTransactionPrice;
                                                    // With no primary key on dtOrder, LoadDataRow always
                                                    // appends a new row; false leaves it in the Added
                                                    // state, and the table is only read and copied
                                                    // later.
                                                    dtOrder.LoadDataRow(rowValueInitialize, false);

                                                }
                                            }

                                        }
                                    }
                                    // A transaction with no OrderID under ContainingOrder is saved
                                    // here as a one-transaction message; one with an OrderID was
                                    // put into dtOrder instead and is saved later by
                                    // GetMultipleSku, grouped with others of the same order.
                                    if(orderIDInitialize== string.Empty)
                                    {
                                        // Appending to a null slot works because null concatenates
                                        // as an empty string, so the slot becomes the eBay2 line,
                                        // e.g. eBay2|record|item|sku|title|qty|price. Only a
                                        // transaction with an item ID gets a line; the header is
                                        // written either way.
                                        if (itemId != string.Empty)
                                        {
                                            lineItemsArray[i] += "eBay2|" + sellingManagerSalesRecordIdInitialize + "|" + itemId + "|" + itemSKU + "|";
                                            lineItemsArray[i] += itemTitle + "|" + itemQuantityPurchased + "|" + itemTransactionPrice + "\n";
                                            i++;
                                        }
                                        //header info
                                        msgHeader += "eBay|" + emailid + "|" + sellingManagerSalesRecordIdInitialize + "\n";
                                        // The eBay1 line has the field order shared with
                                        // GetMultipleSku: amount paid, buyer, record number,
                                        // created, shipped, eight address fields, insurance fee,
                                        // three empty fields, three service costs and the
                                        // adjustment amount, 21 fields after the tag.
                                        msgHeader += "eBay1|" + amtPaidInitialize + "|" + buyerUserIDInitialize + "|" + sellingManagerSalesRecordIdInitialize + "|" + createdTimeInitialize + "|" + shippedTimeInitialize + "|";
                                        msgHeader += shippingAddressNameInitialize + "|" + shippingAddressPhoneInitialize + "|" + shippingAddressStreet1Initialize + "|";
                                        msgHeader += shippingAddressStreet2Initialize + "|" + shippingAddressCityNameInitialize + "|" + shippingAddressStateOrProvinceInitialize + "|";
                                        msgHeader += shippingAddressPostalCodeInitialize + "|" + shippingAddressCountryNameInitialize + "|" + shippingDetailsInsuranceFeeInitialize + "|";
                                        msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                                        msgHeader += shippingDetailsServiceOptionShippingServiceCostInitialize + "|" + shippingDetailsServiceOptionShippingInsuranceCostInitialize + "|" + shippingDetailsServiceOptionShippingServiceAdditionalCostInitialize + "|" + shippingAdjustmentAmountInitialize + "\n";
                                        // AppendLine after text that already ends in a newline
                                        // leaves a blank line between the header block and the
                                        // first line item.
                                        sb.AppendLine(msgHeader);
                                        // Adds each filled slot after the header; for a
                                        // stand-alone transaction that is at most the single item
                                        // line.
                                        foreach (string lines in lineItemsArray)
                                        {
                                            if (lines != null && lines != string.Empty)
                                            {
                                                sb.AppendLine(lines);
                                            }
                                        }
                                        // The sales record number is passed as the order key, so
                                        // the subject is Order followed by that number and the
                                        // attachment name ends with it.
                                        SaveOrder(sb, sellingManagerSalesRecordIdInitialize, emailid);
                                        msgHeader = string.Empty;
                                        // A fresh builder per transaction, so the next message
                                        // does not repeat this one's text.
                                        sb = new StringBuilder();
                                    }

                                }
                                else
                                {

                                    // Written once for each non-Transaction child of
                                    // TransactionArray, so an array made only of Transaction
                                    // elements, or an empty one, logs nothing here.
                                    StreamWriter sw =
                                    new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                                    sw.BaseStream.Seek(0, SeekOrigin.End);
                                    sw.WriteLine(" There are no orders available on EBay Server \n");
                                    sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                                    sw.WriteLine("\n------------------------------------------------------------\n");
                                    sw.Close();
                                }

                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // A failure while parsing is logged and then GetMultipleSku still runs on the rows
                // loaded before the failure, so those orders are still saved.
                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);

                sw.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();

            }
            // Called outside the try, so an exception in GetMultipleSku, such as a price that
            // Convert.ToDecimal cannot parse, is logged by DoWork's catch instead of here.
            this.GetMultipleSku(dtOrder, emailid);
        }

        /// <summary>
        /// Stores one message: inserts a message_schema row, reads its generated ID, inserts the
        /// text as a mail_attachment blob tied to that ID, and sets the partner's LastUpdatedDate
        /// to the time captured before the insert. The three writes are separate statements with no
        /// transaction around them, so a failure after the first leaves the earlier rows in place.
        /// </summary>
        private void SaveOrder(StringBuilder sb, string orderId, string tradingPartnerName)
        {
            OdbcConnection odbccon = new OdbcConnection();
            odbccon.ConnectionString = connectionString;
            OdbcCommand odbccmd = new OdbcCommand();
            odbccmd.Connection = odbccon;
            // Opened before the try, so a connection failure is not logged in this method; from
            // GetMultipleSku it reaches DoWork's catch, and from the stand-alone loop it ends that
            // loop through GetOrderByTradingPartner's catch.
            odbccon.Open();
            MemoryStream memoryStream = null;
            // The attachment name is eBay, two spaces, the partner name, a space and the order
            // key; e.g. partner P and key 123 give the name eBay  P 123.
            string filename = "eBay  "+tradingPartnerName+" " + orderId;

            try
            {
                string s = sb.ToString();
                // Encoded as UTF-8, so names, addresses or titles outside 0–127 are kept.
                memoryStream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(s));
                // Reading the stream's full length gives back exactly the bytes just encoded; they
                // become the binary value bound at the attachment insert.
                BinaryReader br = new BinaryReader(memoryStream);
                // Captured once and used both as the message date and as the new LastUpdatedDate,
                // in a 24-hour format that DoWork's Convert.ToDateTime reads back on the next
                // tick.
                string currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // The parameter's name is not matched to anything; it binds to the third ? of the
                // attachment insert only because it is added third.
                OdbcParameter fileParameter = new OdbcParameter("parameterName", br.ReadBytes((int)memoryStream.Length));
                
                // Status and ReadFlag are fixed literals; the five ? markers bind in order to the
                // five parameters added below, so the AddWithValue calls must keep this column
                // order.
                string query = "INSERT INTO message_schema (MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolId) " +
                    "VALUES (?,'10',?,?,0,?,?)";
                

                odbccmd.CommandText = query;
                odbccmd.Parameters.AddWithValue("MessageDate", currentTime);
                odbccmd.Parameters.AddWithValue("FromAddress", tradingPartnerName);
                odbccmd.Parameters.AddWithValue("Subject", "Order " + orderId);
                odbccmd.Parameters.AddWithValue("TradingPartnerID", tpID);
                odbccmd.Parameters.AddWithValue("MailProtocolId", mailID);
                // Inserts the message header row; the attachment is a separate row linked to it
                // only by MessageID.
                odbccmd.ExecuteNonQuery();
                odbccmd.Dispose();

                OdbcCommand cmdMessageId = new OdbcCommand();
                cmdMessageId.Connection = odbccon;
                // Asked on the connection that made the insert, so it is the ID of the row just
                // inserted, even when another writer inserts into message_schema meanwhile.
                cmdMessageId.CommandText = "SELECT LAST_INSERT_ID()";

                object messageId = cmdMessageId.ExecuteScalar();
                cmdMessageId.Dispose();
                // Closed right after reading the ID; the attachment insert and the update each
                // reopen the same connection object.
                odbccon.Close();
                string queryForAttachment = string.Empty;
                // ExecuteScalar returns null only when no row comes back, which this query never
                // does, so the insert below always runs.
                if (messageId != null)
                    queryForAttachment = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (?,?,?,'10')";

                OdbcCommand cmdForAttachment = new OdbcCommand();
                odbccon.Open();
                cmdForAttachment.Connection = odbccon;
                cmdForAttachment.CommandText = queryForAttachment;
                // MessageID is bound as whatever object ExecuteScalar returned, passed through
                // without conversion.
                cmdForAttachment.Parameters.AddWithValue("MessageID", messageId);
                cmdForAttachment.Parameters.AddWithValue("AttachName", filename);
                cmdForAttachment.Parameters.Add(fileParameter);
                cmdForAttachment.ExecuteNonQuery();
                odbccon.Close();

                br.Close();
                memoryStream.Close();

                // Moves the partner's start time to this message's time; DoWork reads it on the
                // next tick, so the next request starts from the last save. Each SaveOrder call
                // moves it again, so with several orders in one tick the last call's time is kept.
                string sqlUpdateTradePartnerData = " UPDATE trading_partner_schema SET LastUpdatedDate = ? WHERE TradingPartnerID =?";
                OdbcCommand updateCmd = new OdbcCommand();
                odbccon.Open();
                updateCmd.Connection = odbccon;
                updateCmd.CommandText = sqlUpdateTradePartnerData;
                // The same currentTime value is written to MessageDate, so the message row and the
                // partner row carry the same time.
                updateCmd.Parameters.AddWithValue("LastUpdatedDate", currentTime);
                updateCmd.Parameters.AddWithValue("TradingPartnerID", tpID ?? "");
                updateCmd.ExecuteNonQuery();
                updateCmd.Dispose();
                odbccon.Close();

            }
            catch (Exception ex)
            {
                // Any failure after the connection opened is logged here and not rethrown, so the
                // caller goes on with the next order.
                StreamWriter sw = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                sw.BaseStream.Seek(0, SeekOrigin.End);

                sw.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                sw.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                sw.WriteLine("\n------------------------------------------------------------\n");
                sw.Close();
            }
        }

        /// <summary>
        /// Turns dtOrder rows into messages, one per orderID: rows are sorted so equal IDs are
        /// adjacent, then a single pass collects line items for the current run of equal IDs and
        /// saves when the ID changes or the table ends. A table with no rows saves nothing, and a
        /// table with one row is saved as its own message.
        /// </summary>
        private void GetMultipleSku(DataTable dataTable, string tradingPartnerName)
        {
            
            // The sort compares orderID as text, so 10 comes before 9; ToTable copies the rows in
            // that order, and every index below refers to this sorted copy.
            DataView dv = dataTable.DefaultView;
            dv.Sort = "orderID";
            dataTable = dv.ToTable();

            string msgHeader = string.Empty;
            StringBuilder sb = new StringBuilder();
            // One slot per row, so any row index can serve as a slot; slots stay null unless a
            // line item is written, and null or empty slots are skipped when the message is
            // assembled.
            string[] lineItemsArray = new string[dataTable.Rows.Count];
            // A single row is written as its own message and the method returns before the loop,
            // whose last-row branch reads row j - 1, which would not exist in a one-row table.
            if (dataTable.Rows.Count == 1)
            {
                // Only a row with an item ID contributes an eBay2 line; a row without one still
                // gets the two header lines.
                if (dataTable.Rows[0][19].ToString() != string.Empty)
                {
                    lineItemsArray[0] += "eBay2|" + dataTable.Rows[0][18].ToString() + "|" + dataTable.Rows[0][19].ToString() + "|" + dataTable.Rows[0][20].ToString() + "|";
                    lineItemsArray[0] += dataTable.Rows[0][21].ToString() + "|" + dataTable.Rows[0][22].ToString() + "|" + dataTable.Rows[0][23].ToString() + "\n";
                }
                // The single-row header takes column 1, amountPaid, as its amount field; the
                // multi-row paths below put the running sum of transaction prices there instead.
                msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[0][18].ToString() + "\n";
                msgHeader += "eBay1|" + dataTable.Rows[0][1].ToString() + "|" + dataTable.Rows[0][2].ToString() + "|" + dataTable.Rows[0][18].ToString() + "|" + dataTable.Rows[0][3].ToString() + "|" + dataTable.Rows[0][4].ToString() + "|";
                msgHeader += dataTable.Rows[0][5].ToString() + "|" + dataTable.Rows[0][6].ToString() + "|" + dataTable.Rows[0][7].ToString() + "|";
                msgHeader += dataTable.Rows[0][8].ToString() + "|" + dataTable.Rows[0][9].ToString() + "|" + dataTable.Rows[0][10].ToString() + "|";
                msgHeader += dataTable.Rows[0][11].ToString() + "|" + dataTable.Rows[0][12].ToString() + "|" + dataTable.Rows[0][13].ToString() + "|";
                msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                msgHeader += dataTable.Rows[0][14].ToString() + "|" + dataTable.Rows[0][15].ToString() + "|" + dataTable.Rows[0][16].ToString() + "|" + dataTable.Rows[0][17].ToString() + "\n";
                sb.AppendLine(msgHeader);
                foreach (string lines in lineItemsArray)
                {
                    if (lines != null && lines != string.Empty)
                    {
                        sb.AppendLine(lines);
                    }
                }
                // The order key is column 18, the sales record number.
                SaveOrder(sb, dataTable.Rows[0][18].ToString(), tradingPartnerName);
                msgHeader = string.Empty;
                sb = new StringBuilder();
                lineItemsArray = new string[dataTable.Rows.Count];
                return;
            }

            // Running total of column 23, the transaction price, over rows with an item ID in the
            // current orderID run; it fills the amount field of the eBay1 line and is reset after
            // every save. Example: prices 10.00 and 5.50 in one run give 15.50.
            decimal shippingAdjustmentPriceAmount = default(decimal);
            // Trace for sorted orderIDs A, A, B with prices 10.00, 5.50, 7.25: j = 0 adds 10.00; j
            // = 1 matches A and adds 5.50; j = 2 is last and differs, so A is saved with 15.50 and
            // two item lines, then B is saved alone with its amountPaid.
            for (int j = 0; j < dataTable.Rows.Count; j++)
            {
                // Last-row branch: it always ends by saving, either the previous run and then this
                // row alone, or this row as the end of the current run. Row j - 1 exists here
                // because a one-row table returned above.
                if (j == dataTable.Rows.Count - 1)
                {
                    // The orderID changed on the last row: first the run that ended at row j - 1
                    // is saved, with its buyer, dates and address taken from row j - 1.
                    if (dataTable.Rows[j][0].ToString() != dataTable.Rows[j - 1][0].ToString())
                    {
                        msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j - 1][18].ToString() + "\n";
                        msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j - 1][2].ToString() + "|" + dataTable.Rows[j - 1][18].ToString() + "|" + dataTable.Rows[j - 1][3].ToString() + "|" + dataTable.Rows[j - 1][4].ToString() + "|";
                        msgHeader += dataTable.Rows[j - 1][5].ToString() + "|" + dataTable.Rows[j - 1][6].ToString() + "|" + dataTable.Rows[j - 1][7].ToString() + "|";
                        msgHeader += dataTable.Rows[j - 1][8].ToString() + "|" + dataTable.Rows[j - 1][9].ToString() + "|" + dataTable.Rows[j - 1][10].ToString() + "|";
                        msgHeader += dataTable.Rows[j - 1][11].ToString() + "|" + dataTable.Rows[j - 1][12].ToString() + "|" + dataTable.Rows[j - 1][13].ToString() + "|";
                        msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                        msgHeader += dataTable.Rows[j - 1][14].ToString() + "|" + dataTable.Rows[j - 1][15].ToString() + "|" + dataTable.Rows[j - 1][16].ToString() + "|" + dataTable.Rows[j - 1][17].ToString() + "\n";
                        // The finished run goes out with its collected item lines, in slot order,
                        // which follows row order.
                        sb.AppendLine(msgHeader);

                        foreach (string lines in lineItemsArray)
                        {
                            if (lines != null && lines != string.Empty)
                            {
                                sb.AppendLine(lines);
                            }
                        }

                        // Saved under row j - 1's sales record number, column 18.
                        SaveOrder(sb, dataTable.Rows[j - 1][18].ToString(), tradingPartnerName);
                        msgHeader = string.Empty;
                        sb = new StringBuilder();
                        shippingAdjustmentPriceAmount = default(decimal);
                        // Fresh slots before building the last row's own message; its line item
                        // goes to slot 0.
                        lineItemsArray = new string[dataTable.Rows.Count];
                        if (dataTable.Rows[j][19].ToString() != string.Empty)
                        {
                            lineItemsArray[0] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                            lineItemsArray[0] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                        }
                        //for the lastRecord
                        msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j][18].ToString() + "\n";
                        // The last row standing alone takes its amountPaid column as the amount,
                        // as in the one-row case, not a price sum.
                        msgHeader += "eBay1|" + dataTable.Rows[j][1].ToString() + "|" + dataTable.Rows[j][2].ToString() + "|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][3].ToString() + "|" + dataTable.Rows[j][4].ToString() + "|";
                        msgHeader += dataTable.Rows[j][5].ToString() + "|" + dataTable.Rows[j][6].ToString() + "|" + dataTable.Rows[j][7].ToString() + "|";
                        msgHeader += dataTable.Rows[j][8].ToString() + "|" + dataTable.Rows[j][9].ToString() + "|" + dataTable.Rows[j][10].ToString() + "|";
                        msgHeader += dataTable.Rows[j][11].ToString() + "|" + dataTable.Rows[j][12].ToString() + "|" + dataTable.Rows[j][13].ToString() + "|";
                        msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                        msgHeader += dataTable.Rows[j][14].ToString() + "|" + dataTable.Rows[j][15].ToString() + "|" + dataTable.Rows[j][16].ToString() + "|" + dataTable.Rows[j][17].ToString() + "\n";
                        sb.AppendLine(msgHeader);
                        foreach (string lines in lineItemsArray)
                        {
                            if (lines != null && lines != string.Empty)
                            {
                                sb.AppendLine(lines);
                            }
                        }
                        SaveOrder(sb, dataTable.Rows[j][18].ToString(), tradingPartnerName);
                        msgHeader = string.Empty;
                        sb = new StringBuilder();
                        shippingAdjustmentPriceAmount = default(decimal);
                        lineItemsArray = new string[dataTable.Rows.Count];
                    }
                    else
                    {
                        // The last row continues the current run, so its item and price are added
                        // and the run is saved with header fields from row j.
                        if (dataTable.Rows[j][0].ToString() == dataTable.Rows[j - 1][0].ToString())
                        {
                            if (dataTable.Rows[j][19].ToString() != string.Empty)
                            {
                                // Convert.ToDecimal parses with the current culture; an empty or
                                // non-numeric price throws, and nothing in this method catches it,
                                // so the remaining rows are not saved that tick.
                                shippingAdjustmentPriceAmount += Convert.ToDecimal(dataTable.Rows[j][23].ToString());
                                lineItemsArray[j] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                                lineItemsArray[j] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                            }
                            // Header fields come from the run's last row, so buyer, dates or
                            // address that differ in earlier rows of the same order are not
                            // written.
                            msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j][18].ToString() + "\n";
                            msgHeader += "eBay1|" + shippingAdjustmentPriceAmount + "|" + dataTable.Rows[j][2].ToString() + "|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][3].ToString() + "|" + dataTable.Rows[j][4].ToString() + "|";
                            msgHeader += dataTable.Rows[j][5].ToString() + "|" + dataTable.Rows[j][6].ToString() + "|" + dataTable.Rows[j][7].ToString() + "|";
                            msgHeader += dataTable.Rows[j][8].ToString() + "|" + dataTable.Rows[j][9].ToString() + "|" + dataTable.Rows[j][10].ToString() + "|";
                            msgHeader += dataTable.Rows[j][11].ToString() + "|" + dataTable.Rows[j][12].ToString() + "|" + dataTable.Rows[j][13].ToString() + "|";
                            msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            msgHeader += dataTable.Rows[j][14].ToString() + "|" + dataTable.Rows[j][15].ToString() + "|" + dataTable.Rows[j][16].ToString() + "|" + dataTable.Rows[j][17].ToString() + "\n";
                            sb.AppendLine(msgHeader);

                            foreach (string lines in lineItemsArray)
                            {
                                if (lines != null && lines != string.Empty)
                                {
                                    sb.AppendLine(lines);
                                }
                            }

                            SaveOrder(sb, dataTable.Rows[j][18].ToString(), tradingPartnerName);
                            msgHeader = string.Empty;
                            sb = new StringBuilder();
                            shippingAdjustmentPriceAmount = default(decimal);
                            lineItemsArray = new string[dataTable.Rows.Count];
                        }
                        else
                        {
                            msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j - 1][18].ToString() + "\n";
                            msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j - 1][2].ToString() + "|" + dataTable.Rows[j - 1][18].ToString() + "|" + dataTable.Rows[j - 1][3].ToString() + "|" + dataTable.Rows[j - 1][4].ToString() + "|";
                            msgHeader += dataTable.Rows[j - 1][5].ToString() + "|" + dataTable.Rows[j - 1][6].ToString() + "|" + dataTable.Rows[j - 1][7].ToString() + "|";
                            msgHeader += dataTable.Rows[j - 1][8].ToString() + "|" + dataTable.Rows[j - 1][9].ToString() + "|" + dataTable.Rows[j - 1][10].ToString() + "|";
                            msgHeader += dataTable.Rows[j - 1][11].ToString() + "|" + dataTable.Rows[j - 1][12].ToString() + "|" + dataTable.Rows[j - 1][13].ToString() + "|";
                            msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            msgHeader += dataTable.Rows[j - 1][14].ToString() + "|" + dataTable.Rows[j - 1][15].ToString() + "|" + dataTable.Rows[j - 1][16].ToString() + "|" + dataTable.Rows[j - 1][17].ToString() + "\n";
                            sb.AppendLine(msgHeader);

                            foreach (string lines in lineItemsArray)
                            {
                                if (lines != null && lines != string.Empty)
                                {
                                    sb.AppendLine(lines);
                                }
                            }

                            SaveOrder(sb, dataTable.Rows[j - 1][18].ToString(), tradingPartnerName);
                            msgHeader = string.Empty;
                            sb = new StringBuilder();
                            shippingAdjustmentPriceAmount = default(decimal);
                            lineItemsArray = new string[dataTable.Rows.Count];
                            if (dataTable.Rows[j][19].ToString() != string.Empty)
                            {
                                shippingAdjustmentPriceAmount += Convert.ToDecimal(dataTable.Rows[j][23].ToString());
                                lineItemsArray[0] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                                lineItemsArray[0] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                            }

                            //for the lastRecord
                            msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j][18].ToString() + "\n";
                            msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j][2].ToString() + "|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][3].ToString() + "|" + dataTable.Rows[j][4].ToString() + "|";
                            msgHeader += dataTable.Rows[j][5].ToString() + "|" + dataTable.Rows[j][6].ToString() + "|" + dataTable.Rows[j][7].ToString() + "|";
                            msgHeader += dataTable.Rows[j][8].ToString() + "|" + dataTable.Rows[j][9].ToString() + "|" + dataTable.Rows[j][10].ToString() + "|";
                            msgHeader += dataTable.Rows[j][11].ToString() + "|" + dataTable.Rows[j][12].ToString() + "|" + dataTable.Rows[j][13].ToString() + "|";
                            msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            msgHeader += dataTable.Rows[j][14].ToString() + "|" + dataTable.Rows[j][15].ToString() + "|" + dataTable.Rows[j][16].ToString() + "|" + dataTable.Rows[j][17].ToString() + "\n";
                            sb.AppendLine(msgHeader);

                            foreach (string lines in lineItemsArray)
                            {
                                if (lines != null && lines != string.Empty)
                                {
                                    sb.AppendLine(lines);
                                }
                            }

                            SaveOrder(sb, dataTable.Rows[j][18].ToString(), tradingPartnerName);
                            msgHeader = string.Empty;
                            sb = new StringBuilder();
                            shippingAdjustmentPriceAmount = default(decimal);
                            lineItemsArray = new string[dataTable.Rows.Count];
                        }
                    }
                    
                }
                else
                {
                    // The first row starts the first run: only its line item and price are
                    // recorded and nothing is saved yet.
                    if (j == 0)
                    {
                        if (dataTable.Rows[j][19].ToString() != string.Empty)
                        {
                            // The price is added only when the row has an item ID, matching the
                            // rows that produce an eBay2 line.
                            shippingAdjustmentPriceAmount += Convert.ToDecimal(dataTable.Rows[j][23].ToString());
                            lineItemsArray[j] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                            lineItemsArray[j] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                        }
                    }
                    else
                    {
                        // A middle row with the same orderID as the one before extends the current
                        // run; its item line goes in slot j and its price into the total.
                        if (dataTable.Rows[j][0].ToString() == dataTable.Rows[j - 1][0].ToString())
                        {
                            if (dataTable.Rows[j][19].ToString() != string.Empty)
                            {
                                shippingAdjustmentPriceAmount += Convert.ToDecimal(dataTable.Rows[j][23].ToString());
                                lineItemsArray[j] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                                lineItemsArray[j] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                            }

                            if (j == dataTable.Rows.Count - 1)
                            {
                                msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j][18].ToString() + "\n";
                                msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j][2].ToString() + "|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][3].ToString() + "|" + dataTable.Rows[j][4].ToString() + "|";
                                msgHeader += dataTable.Rows[j][5].ToString() + "|" + dataTable.Rows[j][6].ToString() + "|" + dataTable.Rows[j][7].ToString() + "|";
                                msgHeader += dataTable.Rows[j][8].ToString() + "|" + dataTable.Rows[j][9].ToString() + "|" + dataTable.Rows[j][10].ToString() + "|";
                                msgHeader += dataTable.Rows[j][11].ToString() + "|" + dataTable.Rows[j][12].ToString() + "|" + dataTable.Rows[j][13].ToString() + "|";
                                msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                                msgHeader += dataTable.Rows[j][14].ToString() + "|" + dataTable.Rows[j][15].ToString() + "|" + dataTable.Rows[j][16].ToString() + "|" + dataTable.Rows[j][17].ToString() + "\n";
                                sb.AppendLine(msgHeader);
                                foreach (string lines in lineItemsArray)
                                {
                                    if (lines != null && lines != string.Empty)
                                    {
                                        sb.AppendLine(lines);
                                    }
                                }
                                SaveOrder(sb, dataTable.Rows[j][18].ToString(), tradingPartnerName);
                                msgHeader = string.Empty;
                                sb = new StringBuilder();
                                shippingAdjustmentPriceAmount = default(decimal);
                                lineItemsArray = new string[dataTable.Rows.Count];
                            }
                        }
                        else
                        {
                            // A middle row with a new orderID first saves the run that ended at
                            // row j - 1, then starts a new run with this row.
                            if (dataTable.Rows.Count > 1)
                            {
                                msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j - 1][18].ToString() + "\n";
                                msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j - 1][2].ToString() + "|" + dataTable.Rows[j - 1][18].ToString() + "|" + dataTable.Rows[j - 1][3].ToString() + "|" + dataTable.Rows[j - 1][4].ToString() + "|";
                                msgHeader += dataTable.Rows[j - 1][5].ToString() + "|" + dataTable.Rows[j - 1][6].ToString() + "|" + dataTable.Rows[j - 1][7].ToString() + "|";
                                msgHeader += dataTable.Rows[j - 1][8].ToString() + "|" + dataTable.Rows[j - 1][9].ToString() + "|" + dataTable.Rows[j - 1][10].ToString() + "|";
                                msgHeader += dataTable.Rows[j - 1][11].ToString() + "|" + dataTable.Rows[j - 1][12].ToString() + "|" + dataTable.Rows[j - 1][13].ToString() + "|";
                                msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                                msgHeader += dataTable.Rows[j - 1][14].ToString() + "|" + dataTable.Rows[j - 1][15].ToString() + "|" + dataTable.Rows[j - 1][16].ToString() + "|" + dataTable.Rows[j - 1][17].ToString() + "\n";
                                sb.AppendLine(msgHeader);
                                foreach (string lines in lineItemsArray)
                                {
                                    if (lines != null && lines != string.Empty)
                                    {
                                        sb.AppendLine(lines);
                                    }
                                }
                                // This save passes column 0, the orderID, as the order key, so the
                                // subject and attachment name carry the orderID; the other save
                                // calls in this method pass column 18, the sales record number.
                                SaveOrder(sb, dataTable.Rows[j - 1][0].ToString(), tradingPartnerName);
                                msgHeader = string.Empty;
                                sb = new StringBuilder();
                                shippingAdjustmentPriceAmount = default(decimal);
                                // Slots, total and builders are reset so the new run starts empty
                                // before this row's item is added.
                                lineItemsArray = new string[dataTable.Rows.Count];
                            }

                            // The new run's first item goes to slot j of the fresh array; slots
                            // before j stay null and are skipped when the message is assembled.
                            if (dataTable.Rows[j][19].ToString() != string.Empty)
                            {
                                shippingAdjustmentPriceAmount += Convert.ToDecimal(dataTable.Rows[j][23].ToString());
                                lineItemsArray[j] += "eBay2|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][19].ToString() + "|" + dataTable.Rows[j][20].ToString() + "|";
                                lineItemsArray[j] += dataTable.Rows[j][21].ToString() + "|" + dataTable.Rows[j][22].ToString() + "|" + dataTable.Rows[j][23].ToString() + "\n";
                            }

                            if (j == dataTable.Rows.Count - 1)
                            {
                                msgHeader += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[j][18].ToString() + "\n";
                                msgHeader += "eBay1|" + shippingAdjustmentPriceAmount.ToString() + "|" + dataTable.Rows[j][2].ToString() + "|" + dataTable.Rows[j][18].ToString() + "|" + dataTable.Rows[j][3].ToString() + "|" + dataTable.Rows[j][4].ToString() + "|";
                                msgHeader += dataTable.Rows[j][5].ToString() + "|" + dataTable.Rows[j][6].ToString() + "|" + dataTable.Rows[j][7].ToString() + "|";
                                msgHeader += dataTable.Rows[j][8].ToString() + "|" + dataTable.Rows[j][9].ToString() + "|" + dataTable.Rows[j][10].ToString() + "|";
                                msgHeader += dataTable.Rows[j][11].ToString() + "|" + dataTable.Rows[j][12].ToString() + "|" + dataTable.Rows[j][13].ToString() + "|";
                                msgHeader += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                                msgHeader += dataTable.Rows[j][14].ToString() + "|" + dataTable.Rows[j][15].ToString() + "|" + dataTable.Rows[j][16].ToString() + "|" + dataTable.Rows[j][17].ToString() + "\n";
                                sb.AppendLine(msgHeader);

                                foreach (string lines in lineItemsArray)
                                {
                                    if (lines != null && lines != string.Empty)
                                    {
                                        sb.AppendLine(lines);
                                    }
                                }
                                SaveOrder(sb, dataTable.Rows[j][18].ToString(), tradingPartnerName);
                                msgHeader = string.Empty;
                                sb = new StringBuilder();
                                shippingAdjustmentPriceAmount = default(decimal);
                                lineItemsArray = new string[dataTable.Rows.Count];
                            }
                        }
                    }
                }
            }
        }
    }
}
