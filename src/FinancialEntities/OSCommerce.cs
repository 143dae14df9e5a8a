/*
 * Reads orders from an osCommerce-style MySQL store database and files each order as
 * pipe-delimited text, with an attachment, in a local database over ODBC; it also writes shipped
 * or pending status back to the store. GetOrderByTradingPartner picks the table naming with
 * CheckOrderV2 and CheckOrderV3. It then reads the new order IDs and runs one detail query per
 * order. GetShippingDetails and GetTotal add the shipping and total values, and Save stores each
 * order's text. UpdateStatus and UpdatePendingStatus load one trading partner row into instance
 * fields, which the private helpers then read. On the SSH path the order of calls matters: the
 * status lookup opens the session and port forward that the following update or insert reuses.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using TradingPartnerDetails;
using DBConnection;
using SQLQueries;
using TransactionImporter;
using DataProcessingBlocks;
using Tamir.SharpSsh.jsch;
using Tamir.SharpSsh.java;


namespace FinancialEntities
{
    /// <summary>
    /// Each instance keeps one set of store and tunnel settings in its fields. GetInstance hands
    /// out a single shared instance, so values loaded by one status call stay in those fields for
    /// the next call on that instance.
    /// </summary>
    public class OSCommerce : General
    {
        ///Private data Members
        string oscWebStoreUrl;
        string oscUserName;
        string oscPassword;
        string databaseName;
        DateTime lastUpdated;

        #region SQLProperties

        /// <summary>
        /// Each of these properties reads and writes its backing field directly, with no checks on
        /// the value.
        /// </summary>
        public string WebStoreUrl
        {
            get { return this.oscWebStoreUrl; }
            set { this.oscWebStoreUrl = value; }
        }

        public string UserName
        {
            get { return this.oscUserName; }
            set { this.oscUserName = value; }
        }

        public string Password
        {
            get { return this.oscPassword; }
            set { this.oscPassword = value; }
        }

        public string DatabaseName
        {
            get { return this.databaseName; }
            set { this.databaseName = value; }
        }

        public DateTime LastUpdated
        {
            get { return this.lastUpdated; }
            set { this.lastUpdated = value; }
        }

        #endregion

        #region Members

        /// <summary>
        /// Holds the last connection string built by a check, an import or a direct-connection
        /// status method. GetOrderByTradingPartner sets it just before it passes it to
        /// GetShippingDetails and GetTotal, so those helpers query the same server and database as
        /// the order query.
        /// </summary>
        string osCommerceConnectionString = string.Empty;
        /// <summary>
        /// The shared instance that GetInstance returns; it is created on the first request.
        /// </summary>
        static OSCommerce m_OSCommerce;
        /// SSH Details         

        private Session session;

        /// Internal Database Connections
        private string dbHostName = string.Empty;
        /// <summary>
        /// UpdateStatus and UpdatePendingStatus fill these from the trading partner row. dbPort is
        /// both the port for a direct connection and the local end of the SSH forward. dbPrefix is
        /// put in front of table names in the status queries and in the orders-table check.
        /// </summary>
        private string dbPort = string.Empty;
        private string dbUserName = string.Empty;
        private string dbPassword = string.Empty;
        private string dbPrefix = string.Empty;
        private string dbName = string.Empty;

        /// External Database Connections
        private string sshHostName = string.Empty;
        /// <summary>
        /// SSH settings, also filled from the trading partner row. A non-empty sshHostName sends
        /// the private status helpers down the tunnel branch. sshPortNo is the remote port the
        /// forward targets, while the SSH login itself always uses port 22.
        /// </summary>
        private string sshPortNo = string.Empty;
        private string sshUserName = string.Empty;
        private string sshPassword = string.Empty;

        /// <summary>
        /// A single JSch object per instance; every SSH session in this class is created from it.
        /// </summary>
        JSch jsch = new JSch();

        #endregion

        public OSCommerce()
        {

        }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards.
        /// The constructor is still public, so a caller that uses new gets an instance with its own
        /// separate field state.
        /// </summary>
        public static OSCommerce GetInstance()
        {
            if (m_OSCommerce == null)
            {
                m_OSCommerce = new OSCommerce();
            }
            return m_OSCommerce;
        }

        #region public functions

        #region CheckConnection

        /// <summary>
        /// Checking database connection
        /// </summary>

        public bool CheckConnection(string oscServer, string userName, string password, string databaseName, string port)
        {
            // Builds a connection string with a 30-second timeout and returns true only if Open
            // succeeds. The connection is closed straight away and nothing is queried, so a true
            // result says only that the login and database name were accepted.
            MySqlConnection conn = new MySqlConnection();
            try
            {
                // An empty port or 3306 leaves out the Port entry, so the driver uses its default
                // port. For example, port "3307" gives "Server=h;Port=3307;...", while "3306" and
                // "" both give the same string without Port.
                if (port == string.Empty || port == "3306")
                {
                    conn.ConnectionString = "Server=" + oscServer + ";User id=" + userName + ";Pwd=" + password + ";Database=" + databaseName + ";Connection Timeout = 30;";
                }
                else
                {
                    conn.ConnectionString = "Server=" + oscServer + ";Port=" + port + ";User id=" + userName + ";Pwd=" + password + ";Database=" + databaseName + ";Connection Timeout = 30;";
                }
            }
            catch (ArgumentException e)
            {
                // Assigning ConnectionString parses it, so a malformed value shows up here as an
                // ArgumentException instead of at Open. It is logged and reported as false.
                CommonUtilities.WriteErrorLog(e.Message);
                return false;
            }
            try
            {
                // Any failure to open, such as a wrong host, password or database, is logged with
                // its stack trace and reported as false.
                conn.Open();
            }
            catch (Exception e)
            {
                CommonUtilities.WriteErrorLog(e.Message.ToString());
                CommonUtilities.WriteErrorLog(e.StackTrace.ToString());
                return false;
            }
            conn.Close();
            return true;
        }

        #endregion



        #region CheckOrderV2


        /// <summary>
        /// Decides whether the store database has a table named dbPrefix plus "orders". It lists
        /// every table and compares each lower-cased name with that string. On the way it leaves
        /// the connection string in osCommerceConnectionString for later helpers.
        /// </summary>
        public bool CheckOrderV2(string oscServer, string userName, string password, string databaseName, string port)
        {
            try
            {
                MySqlConnection conn = new MySqlConnection();
                string connectionString = string.Empty;
                if (port == string.Empty || port == "3306")
                {
                    connectionString = "Server=" + oscServer + ";Database=" + databaseName + ";User Id=" + userName + ";Pwd=" + password + ";";
                }
                else
                {
                    connectionString = "Server=" + oscServer + ";Port=" + port + ";Database=" + databaseName + ";User Id=" + userName + ";Pwd=" + password + ";";
                }
                try
                {
                    conn.ConnectionString = connectionString;
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    return false;
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = conn;
                // The string is stored before the query runs, so the field is updated even when
                // the check then fails.
                osCommerceConnectionString = connectionString;                
                // SHOW TABLES returns one table name per row, read from column 0. The database
                // name is placed straight into the statement text, not bound as a parameter.
                cmd.CommandText = "SHOW TABLES IN " + databaseName;
                conn.Open();
                MySqlDataReader rdr = cmd.ExecuteReader();
                // The flag starts true. Each non-matching name sets it false, and a match sets it
                // true and stops the loop. Trace: tables customers, orders give false then true,
                // so the result is true; tables customers, products give false. A database with no
                // tables never enters the loop and keeps true.
                bool isv2 = true;
                while (rdr.Read())
                {
                    // dbPrefix here is the field, not a parameter. It holds the prefix the last
                    // UpdateStatus or UpdatePendingStatus call on this instance loaded. The prefix
                    // is trimmed but not lower-cased, while the table name is lower-cased.
                    if (rdr[0].ToString().ToLower() == dbPrefix.Trim() + "orders")
                    {
                        isv2 = true;
                        break;
                    }
                    else
                    {
                        isv2 = false;
                    }
                }
                rdr.Close();
                cmd.Dispose();
                conn.Close();
                return isv2;
            }
            catch (Exception ex)
            {
                // Any failure, including a refused connection, is logged and read as false, so
                // GetOrderByTradingPartner goes on to the version-3 check.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
                return false;
            }

        }
        #endregion

        #region CheckOrderV3

        /// <summary>
        /// The same check as CheckOrderV2, but against the fixed name osc_orders with no prefix. A
        /// true result makes GetOrderByTradingPartner switch every query to the osc_-prefixed
        /// tables.
        /// </summary>
        public bool CheckOrderV3(string oscServer, string userName, string password, string databaseName, string port)
        {
            try
            {
                MySqlConnection conn = new MySqlConnection();
                string connectionString = string.Empty;
                if (port == string.Empty || port == "3306")
                {
                    connectionString = "Server=" + oscServer + ";Database=" + databaseName + ";User Id=" + userName + ";Pwd=" + password + ";";
                }
                else
                {
                    connectionString = "Server=" + oscServer + ";Port=" + port + ";Database=" + databaseName + ";User Id=" + userName + ";Pwd=" + password + ";";
                }
                try
                {
                    conn.ConnectionString = connectionString;
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    return false;
                }
                MySqlCommand cmd = new MySqlCommand();
                cmd.Connection = conn;
                osCommerceConnectionString = connectionString;                
                cmd.CommandText = "SHOW TABLES IN " + databaseName;
                conn.Open();
                MySqlDataReader rdr = cmd.ExecuteReader();
                // As in CheckOrderV2, true means either that osc_orders was found or that the
                // database listed no tables at all.
                bool isv2 = true;
                while (rdr.Read())
                {
                    if (rdr[0].ToString().ToLower() == "osc_orders")
                    {
                        isv2 = true;
                        break;
                    }
                    else
                    {
                        isv2 = false;
                    }
                }
                rdr.Close();
                cmd.Dispose();
                conn.Close();
                return isv2;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
                return false;
            }

        }
        #endregion



        #region GetShippingDetails

        /// <summary>
        /// Returns the first ot_shipping row of the order totals table for one order as [title,
        /// value]. It returns null when there is no shipping row, and a two-element array of nulls
        /// when the connection string is rejected.
        /// </summary>
        public string[] GetShippingDetails(string connectionString, int version, string orderID)
        {
            string[] reader = new string[2];
            MySqlConnection conn = new MySqlConnection();
            try
            {
                conn.ConnectionString = connectionString;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                return reader;
            }
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = conn;
            string cmdString = string.Empty;
            // Version 2 reads the unprefixed orders_total table; any other number reads
            // osc_orders_total.
            if (version == 2)
            {
                cmdString = "SELECT title,value FROM orders_total WHERE orders_id =@orderID AND class='ot_shipping'";
            }
            else
            {
                cmdString = "SELECT title,value FROM osc_orders_total WHERE orders_id =@orderID AND class='ot_shipping'";
            }
            cmd.CommandText = cmdString;
            // The order ID is bound as a parameter, so it needs no escaping here.
            cmd.Parameters.AddWithValue("@orderID", orderID);
            conn.Open();
            MySqlDataAdapter dataAdapter = new MySqlDataAdapter(cmd);
            DataSet dataSet = new DataSet();
            // The adapter fills from the connection that is already open. The connection is closed
            // right after Fill, and the DataSet is then read from memory.
            dataAdapter.Fill(dataSet);
            cmd.Dispose();
            conn.Close();
            if (dataSet == null)
            {
                return null;
            }
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            // Only the first matching row is used. If an order has several shipping rows, the
            // result holds the title and value of whichever row the server returns first.
            reader[0] = dataSet.Tables[0].Rows[0][0].ToString();
            reader[1] = dataSet.Tables[0].Rows[0][1].ToString();
            return reader;
        }
        #endregion

        #region GetTotal

        /// <summary>
        /// Returns the value of the order's ot_total row as a string, choosing the table by version
        /// the same way GetShippingDetails does. A rejected connection string and a missing total
        /// row both give an empty string, so callers cannot tell the two cases apart.
        /// </summary>
        public string GetTotal(string connectionString, int version, string orderID)
        {
            string totalReader = string.Empty;
            MySqlConnection conn = new MySqlConnection();

            /// Try to make the connection
            try
            {
                conn.ConnectionString = connectionString;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                return totalReader;
            }

            // Get the order total
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = conn;
            string cmdString = string.Empty;
            if (version == 2)
            {
                cmdString = "SELECT value FROM orders_total WHERE orders_id =@orderID AND class='ot_total'";
            }
            else
            {
                cmdString = "SELECT value FROM osc_orders_total WHERE orders_id =@orderID AND class='ot_total'";
            }
            cmd.CommandText = cmdString;
            cmd.Parameters.AddWithValue("@orderID", orderID);
            conn.Open();
            MySqlDataAdapter dataAdapter = new MySqlDataAdapter(cmd);
            DataSet dataSet = new DataSet();
            dataAdapter.Fill(dataSet);
            cmd.Dispose();
            conn.Close();
            if (dataSet == null)
            {
                return string.Empty;
            }
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                return string.Empty;
            }
            totalReader = dataSet.Tables[0].Rows[0][0].ToString();
            return totalReader;
        }
        #endregion


        #region GetOrderByTradingPartner
        /// <summary>
        /// Getting order from OsCommerce based on trading parner id
        /// </summary>
        /// <returns>errorMessage</returns>
        public string GetOrderByTradingPartner(DateTime updatedDate, string oscommerceServer, string userName, string password, string dbName, string tradingPartnerName, string port)
        {
            // Version starts at 2 and changes to 3 only when the V2 check fails and the V3 check
            // succeeds. If both checks fail, the unprefixed table names are still used. Each check
            // opens its own connection before any order is read.
            int version = 2;
            if (CheckOrderV2(oscommerceServer, userName, password, dbName, port) == true)
            {
                version = 2;
            }
            else if (CheckOrderV3(oscommerceServer, userName, password, dbName, port) == true)
            {
                version = 3;
            }
            #region Building orders query
            StringBuilder respData = new StringBuilder();
            string qCmdstr = string.Empty;
            if (version == 2)
            {
                // Selects the IDs of orders purchased from updatedDate up to the current local
                // time, with both ends included. Times are written in 24-hour yyyy-MM-dd HH:mm:ss
                // form inside quotes, so 2:07:09 in the afternoon becomes 14:07:09.
                qCmdstr = string.Format("SELECT orders_id from orders WHERE date_purchased >= '{0}' AND date_purchased <= '{1}'", updatedDate.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            else
            {
                qCmdstr = string.Format("SELECT orders_id from osc_orders WHERE date_purchased >= '{0}' AND date_purchased <= '{1}'", updatedDate.ToString("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            #endregion
            try
            {
                #region get orders
                // The connection string is rebuilt here from the parameters, with the same port
                // rule as CheckConnection, and copied to osCommerceConnectionString.
                MySqlConnection conn1 = new MySqlConnection();
                try
                {
                    string connectionString = string.Empty;
                    if (port == string.Empty || port == "3306")
                    {
                        connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                    }
                    else
                    {
                        connectionString = "Server=" + oscommerceServer + ";Port=" + port + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                    }
                    conn1.ConnectionString = connectionString;
                    osCommerceConnectionString = conn1.ConnectionString;
                }
                catch (Exception ex)
                {
                    CommonUtilities.WriteErrorLog(ex.Message);
                    return string.Empty;
                }
                MySqlCommand cmd1 = new MySqlCommand();
                cmd1.Connection = conn1;
                cmd1.CommandText = qCmdstr;
                conn1.Open();
                MySqlDataAdapter dataAdapter1 = new MySqlDataAdapter(cmd1);
                DataSet dataSet1 = new DataSet();
                dataAdapter1.Fill(dataSet1);
                cmd1.Dispose();
                conn1.Close();
                // When no orders match, the method returns an empty string, the same value as a
                // fully successful run.
                if (dataSet1 == null)
                {
                    return string.Empty;
                }
                if (dataSet1.Tables[0].Rows.Count == 0)
                {
                    return string.Empty;
                }
                /// Sorting the orders Id
                DataView dv = dataSet1.Tables[0].DefaultView;
                dv.Sort = "orders_id";
                // Each order ID gets its own detail query, its own connection and its own saved
                // message. An exception while handling one order stops the whole loop and returns
                // that exception's message.
                for (int j = 0; j < dv.Table.Rows.Count; j++)
                {
                    #region parsing
                    string cmdstr = string.Empty;
                    if (version == 2)
                    {
                        // Returns one row per ordered product, joined to the order header, the
                        // product description and the status history. The WHERE clause needs
                        // pd.language_id=1 and osh.orders_status_id=1, so an order without a
                        // product, without a description row for that language, or without a
                        // history row of that status ID gives no rows and is skipped. Indexes 0 to
                        // 13 are order fields and 14 to 19 are product fields; the code below
                        // reads them by position.
                        cmdstr = "SELECT ordr.orders_id,ordr.delivery_name,ordr.delivery_street_address,ordr.delivery_suburb,ordr.delivery_city,ordr.delivery_postcode,ordr.delivery_state,ordr.delivery_country,ordr.customers_telephone,ordr.payment_method,ordr.date_purchased,ordr.orders_status,ordr.orders_date_finished,osh.comments,pd.products_name,op.products_price,op.final_price,op.products_tax,op.products_quantity,op.products_model FROM orders ordr LEFT OUTER join orders_products op on ordr.orders_id = op.orders_id LEFT OUTER join products_description pd on op.products_id = pd.products_id LEFT OUTER join orders_status_history osh on ordr.orders_id = osh.orders_id  WHERE pd.language_id=1 and osh.orders_status_id = 1 AND ordr.orders_id = @orderID";
                    }
                    else
                    {
                        // The version-3 query selects no final_price, so products_tax,
                        // products_quantity and products_model sit at indexes 16, 17 and 18
                        // instead of 17, 18 and 19. It also joins osc_orders_total, which repeats
                        // each product row once for every total line the order has.
                        cmdstr = "SELECT ordr.orders_id,ordr.delivery_name,ordr.delivery_street_address,ordr.delivery_suburb,ordr.delivery_city,ordr.delivery_postcode,ordr.delivery_state,ordr.delivery_country,ordr.customers_telephone,ordr.payment_method,ordr.date_purchased,ordr.orders_status,ordr.orders_date_finished,osh.comments,pd.products_name,op.products_price,op.products_tax,op.products_quantity,op.products_model FROM osc_orders ordr LEFT OUTER join osc_orders_products op on ordr.orders_id = op.orders_id LEFT OUTER join osc_products_description pd on op.products_id = pd.products_id LEFT OUTER join osc_orders_total ot on ordr.orders_id = ot.orders_id LEFT OUTER join osc_orders_status_history osh on ordr.orders_id = osh.orders_id WHERE pd.language_id=1 and osh.orders_status_id = 1 and ordr.orders_id = @orderID";
                    }
                    #endregion
                    try
                    {
                        MySqlConnection conn = new MySqlConnection();
                        try
                        {
                            string connectionString = string.Empty;
                            if (port == string.Empty || port == "3306")
                            {
                                connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                            }
                            else
                            {
                                connectionString = "Server=" + oscommerceServer + ";Port=" + port + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                            }
                            conn.ConnectionString = connectionString;
                            // Set again on each pass, just before the helper calls below read it.
                            osCommerceConnectionString = connectionString;
                        }
                        catch (Exception ex)
                        {
                            CommonUtilities.WriteErrorLog(ex.Message);
                            return string.Empty;
                        }
                        MySqlCommand cmd = new MySqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandText = cmdstr;
                        // The order ID comes from the first column of row j of the ID query and is
                        // bound as a parameter.
                        cmd.Parameters.AddWithValue("@orderID", dv.Table.Rows[j][0].ToString());
                        conn.Open();
                        MySqlDataAdapter dataAdapter = new MySqlDataAdapter(cmd);
                        DataSet dataSet = new DataSet();
                        dataAdapter.Fill(dataSet);
                        cmd.Dispose();
                        conn.Close();
                        if (dataSet == null)
                        {
                            continue;
                        }
                        // No detail rows means the order failed the join filters; it is skipped
                        // and no message is saved for it.
                        if (dataSet.Tables[0].Rows.Count == 0)
                        {
                            continue;
                        }
                        string determinePath = string.Empty;
                        // One slot per detail row; slot i holds the product line built from row i.
                        string[] shippingReader = new string[dataSet.Tables[0].Rows.Count];
                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            string[] reader = new string[2];
                            // A row whose orders_id column is empty adds nothing, not even a
                            // product line.
                            if (dataSet.Tables[0].Rows[i][0].ToString() != string.Empty)
                            {
                                #region  GetShippingDetails
                                // Shipping and total are fetched again for every product row of
                                // the same order, each fetch on its own connection. Only the
                                // values from the last row reach the order line, while each
                                // product line carries the total fetched for its own row.
                                reader = GetShippingDetails(osCommerceConnectionString, version, dataSet.Tables[0].Rows[i][0].ToString());
                                #endregion
                                #region  GetTotal
                                string total = GetTotal(osCommerceConnectionString, version, dataSet.Tables[0].Rows[i][0].ToString());
                                #endregion
                                // The last detail row closes the order: it writes its own product
                                // line, then builds the two order lines and saves everything as
                                // one message. Earlier rows only fill their product slots. For
                                // three rows, rows 0 and 1 fill slots 0 and 1, and row 2 fills
                                // slot 2 and saves the two order lines plus three product lines.
                                if (i == dataSet.Tables[0].Rows.Count - 1)
                                {
                                    #region parsing2
                                    if (version == 2)
                                    {
                                        // Product line:
                                        // OSCommerce2|orders_id|products_name|products_price|final_price|products_tax|products_quantity|order
                                        // total. Using += on a null slot treats the null as an
                                        // empty string, so the line starts clean.
                                        shippingReader[i] += "OSCommerce2" + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "|" + dataSet.Tables[0].Rows[i][14].ToString() + "|" + dataSet.Tables[0].Rows[i][15].ToString() + "|";
                                        shippingReader[i] = shippingReader[i] + dataSet.Tables[0].Rows[i][16].ToString() + "|" + dataSet.Tables[0].Rows[i][17].ToString() + "|" + dataSet.Tables[0].Rows[i][18].ToString() + "|" + total + "\n";
                                    }
                                    else
                                    {
                                        // The version-3 product line has the same number of
                                        // fields. Its fifth field is left empty, and indexes 17
                                        // and 18 here hold products_quantity and products_model.
                                        shippingReader[i] = shippingReader[i] + "OSCommerce2" + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "|" + dataSet.Tables[0].Rows[i][14].ToString() + "|" + dataSet.Tables[0].Rows[i][15].ToString() + "|";
                                        shippingReader[i] = shippingReader[i] + string.Empty + "|" + dataSet.Tables[0].Rows[i][17].ToString() + "|" + dataSet.Tables[0].Rows[i][18].ToString() + "|" + total + "\n";
                                    }
                                    // The first order line names the trading partner and the
                                    // order: OSCommerce|partner|orders_id.
                                    determinePath += "OSCommerce" + "|" + tradingPartnerName + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "\n";
                                    // The second order line starts with OSCommerce1, then
                                    // orders_id, delivery name, street, suburb, city, postcode,
                                    // state, country, telephone, payment method and purchase date.
                                    // Shipping value, shipping title, orders_status, date finished
                                    // and comments follow.
                                    determinePath += "OSCommerce1" + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "|" + dataSet.Tables[0].Rows[i][1].ToString() + "|" + dataSet.Tables[0].Rows[i][2].ToString() + "|" + dataSet.Tables[0].Rows[i][3].ToString() + "|" + dataSet.Tables[0].Rows[i][4].ToString() + "|";
                                    determinePath = determinePath + dataSet.Tables[0].Rows[i][5].ToString() + "|" + dataSet.Tables[0].Rows[i][6].ToString() + "|" + dataSet.Tables[0].Rows[i][7].ToString() + "|";
                                    determinePath = determinePath + dataSet.Tables[0].Rows[i][8].ToString() + "|" + dataSet.Tables[0].Rows[i][9].ToString() + "|" + dataSet.Tables[0].Rows[i][10].ToString() + "|";
                                    // With no shipping row, both shipping fields stay empty but
                                    // the number of pipes is the same, so this line always has the
                                    // same number of fields.
                                    if (reader == null)
                                    {
                                        determinePath += string.Empty + "|" + string.Empty + "|" + dataSet.Tables[0].Rows[i][11].ToString() + "|";
                                    }
                                    else
                                    {
                                        // The shipping value (reader[1]) comes before the shipping
                                        // title (reader[0]), the reverse of the order
                                        // GetShippingDetails returns them in.
                                        determinePath += ((reader == null) ? string.Empty : reader[1].ToString()) + "|" + ((reader == null) ? string.Empty : reader[0].ToString()) + "|" + dataSet.Tables[0].Rows[i][11].ToString() + "|";
                                    }
                                    determinePath = determinePath + dataSet.Tables[0].Rows[i][12].ToString() + "|" + dataSet.Tables[0].Rows[i][13].ToString() + "\n";
                                    // AppendLine adds a line break after the text's own trailing
                                    // newline; it does the same for each product line below.
                                    respData.AppendLine(determinePath);
                                    #endregion
                                    // Null or empty slots, left by rows with an empty orders_id,
                                    // are skipped.
                                    foreach (string respString in shippingReader)
                                    {
                                        if (respString != null && respString != string.Empty)
                                        {
                                            respData.AppendLine(respString);
                                        }
                                    }
                                    // Save runs once per order, so each order becomes its own
                                    // message. The buffers are then reset for the next order.
                                    Save(respData, dataSet.Tables[0].Rows[i][0].ToString(), tradingPartnerName);
                                    determinePath = string.Empty;
                                    respData = new StringBuilder();
                                    shippingReader = new string[dataSet.Tables[0].Rows.Count];
                                }
                                else
                                {
                                    if (version == 2)
                                    {
                                        shippingReader[i] += "OSCommerce2" + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "|" + dataSet.Tables[0].Rows[i][14].ToString() + "|" + dataSet.Tables[0].Rows[i][15].ToString() + "|";
                                        shippingReader[i] = shippingReader[i] + dataSet.Tables[0].Rows[i][16].ToString() + "|" + dataSet.Tables[0].Rows[i][17].ToString() + "|" + dataSet.Tables[0].Rows[i][18].ToString() + "|" + total + "\n";
                                    }
                                    else
                                    {
                                        shippingReader[i] = shippingReader[i] + "OSCommerce2" + "|" + dataSet.Tables[0].Rows[i][0].ToString() + "|" + dataSet.Tables[0].Rows[i][14].ToString() + "|" + dataSet.Tables[0].Rows[i][15].ToString() + "|";
                                        shippingReader[i] = shippingReader[i] + string.Empty + "|" + dataSet.Tables[0].Rows[i][17].ToString() + "|" + dataSet.Tables[0].Rows[i][18].ToString() + "|" + total + "\n";
                                    }
                                } // End of else
                            }
                        }
                        dataSet = null;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message.ToString());
                        CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
                        // A failure while handling one order returns its message to the caller.
                        // Orders saved before it stay saved, and later orders are not read.
                        return ex.Message;
                    }
                }
                #endregion
                // An empty string here covers both a complete run and the case where there were no
                // orders.
                return string.Empty;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
                // Failures outside the per-order block, such as the ID query itself failing, are
                // logged and return an empty string, unlike per-order failures, which return their
                // message.
                return string.Empty;
            }
        }


        #endregion

        #region Save
        /// <summary>
        /// Saving the data into database - Message table.
        /// </summary>
        private void Save(StringBuilder respData, string orderId, string tradingPartnerName)
        {
            // Files one order's text in the local database in four steps: look up the partner ID
            // by name, insert a message_schema row, insert the text as an attachment linked to
            // that row's ID, then set the partner's LastUpdatedDate. The connection string comes
            // from TransactionImporter.GetConnectionValueFromReg.
            OdbcConnection connectionOdbc = new OdbcConnection();
            try
            {
                connectionOdbc.ConnectionString = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString");
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                return;
            }
            OdbcCommand odbcCommand = new OdbcCommand();
            odbcCommand.Connection = connectionOdbc;
            // ODBC binds ? placeholders by position, so the names given to AddWithValue are only
            // labels and the order of the Add calls is what counts.
            odbcCommand.CommandText = "SELECT TradingPartnerID FROM trading_partner_schema WHERE TPName=?";
            odbcCommand.Parameters.AddWithValue("TPName", tradingPartnerName);
            // This lookup sits outside the try below, so a failure here reaches the per-order
            // catch in GetOrderByTradingPartner, which returns the error message.
            connectionOdbc.Open();
            OdbcDataReader tradingPartnerReader = odbcCommand.ExecuteReader();
            string tpID = string.Empty;
            // If several partners share the name, the last row's ID wins. If none match, tpID
            // stays empty and is still used in the inserts and the update below.
            while (tradingPartnerReader.Read())
            {
                tpID = tradingPartnerReader[0].ToString();
            }
            tradingPartnerReader.Close();
            odbcCommand.Dispose();
            connectionOdbc.Close();
            MemoryStream dataStream = null;
            BinaryReader dataReader = null;
            // Attachment name: "OSCommerce", two spaces, the partner name, a space and the order
            // ID. For partner ShopA and order 42 that is "OSCommerce  ShopA 42".
            string fileName = "OSCommerce  " + tradingPartnerName + " " + orderId;
            try
            {
                // Opened again after the lookup closed it; the insert and the LAST_INSERT_ID query
                // below both run on this one open connection.
                connectionOdbc.Open();
                string str = respData.ToString();
                // UTF-8 encoding keeps non-ASCII characters, such as accented names.
                dataStream = new MemoryStream(Encoding.UTF8.GetBytes(str));
                dataReader = new BinaryReader(dataStream);
                // The time is taken once and used for both MessageDate and LastUpdatedDate, so the
                // message and the partner row carry the same local time.
                string msgDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // ReadBytes with the stream's full length returns the whole UTF-8 encoding of the
                // text; that byte array is bound later as the attachment content.
                OdbcParameter paramData = new OdbcParameter("parameterName", dataReader.ReadBytes((int)dataStream.Length));
                string queryString = string.Empty;


                // Status '10', ReadFlag 0 and MailProtocolID '5' are fixed values. The four ?
                // placeholders take the date, sender, subject and partner ID, in that order. The
                // subject is "Order " followed by the ID.
                queryString = "INSERT INTO message_schema (MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolID) VALUES (?,'10',?,?,0,?,'5')";
                odbcCommand.Connection = connectionOdbc;
                odbcCommand.CommandText = queryString;
                odbcCommand.Parameters.Clear();
                odbcCommand.Parameters.AddWithValue("MessageDate", msgDate);
                odbcCommand.Parameters.AddWithValue("FromAddress", tradingPartnerName);
                odbcCommand.Parameters.AddWithValue("Subject", "Order " + orderId);
                odbcCommand.Parameters.AddWithValue("TradingPartnerID", tpID);
                odbcCommand.ExecuteNonQuery();
                odbcCommand.Dispose();

                /// Getting Primary Key in the Message ID
                OdbcCommand odbcCommand1 = new OdbcCommand();
                odbcCommand1.Connection = connectionOdbc;
                // The attachment is linked to the MessageID that this connection's insert just
                // made.
                odbcCommand1.CommandText = "SELECT LAST_INSERT_ID()";
                object messageId = odbcCommand1.ExecuteScalar();
                odbcCommand1.Dispose();
                connectionOdbc.Close();
                string strAtt = string.Empty;
                // The message ID is written into the SQL text itself; when it is null, strAtt
                // stays empty.
                if (messageId != null)
                {
                    strAtt = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (" + messageId.ToString() + ",?,?,'10')";
                }
                OdbcCommand odbcAttachCommand = new OdbcCommand();
                connectionOdbc.Open();
                odbcAttachCommand.Connection = connectionOdbc;
                odbcAttachCommand.CommandText = strAtt;
                // AttachName binds to the first ? and the byte parameter to the second, matching
                // the column order in the statement.
                odbcAttachCommand.Parameters.AddWithValue("AttachName", fileName);
                odbcAttachCommand.Parameters.Add(paramData);
                odbcAttachCommand.ExecuteNonQuery();
                connectionOdbc.Close();
                // The reader and stream are closed only on the success path; an exception before
                // this point skips these lines.
                dataReader.Close();
                dataStream.Close();
                /// LastUpdated Date 
                string sqlCommand = " UPDATE trading_partner_schema SET LastUpdatedDate = ? WHERE TradingPartnerID = ?";
                OdbcCommand command1 = new OdbcCommand();
                command1.Connection = connectionOdbc;
                connectionOdbc.Open();
                command1.CommandText = sqlCommand;
                command1.Parameters.AddWithValue("LastUpdatedDate", msgDate);
                command1.Parameters.AddWithValue("TradingPartnerID", tpID);
                command1.ExecuteNonQuery();
                command1.Dispose();
                connectionOdbc.Close();
            }
            catch (Exception ex)
            {
                // Any failure in the insert, attachment or update steps is logged and swallowed.
                // Steps that already ran are not undone, so a message row can exist without its
                // attachment, or an attachment without the date update.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
            }
        }

        #endregion

        #region UpdateStatus
        /// <summary>
        /// Update status in OSCommerce for a shipped order.
        /// </summary>
        public bool UpdateStatus(string orderID, string tradingPartnerID, DateTime ShippedTime, string consignmentNote)
        {
            // Clears the shared session so the status lookup below starts a new one. The steps
            // are: load partner settings into the fields, read the order's highest status ID
            // (which also opens the SSH tunnel when one is configured), then update or insert a
            // status history row.
            session = null;
            bool blnStatus = false;
            string status = string.Empty;

            // The consignment note is wrapped in a fixed sentence ending in a full stop before it
            // is written to the store.
            consignmentNote = "Shipped via Allied Express Consignment note " + consignmentNote + ".";

            /// Get the Internal and External Database connection Details
            DataSet dataSetTPDetails = MySqlDataAcess.ExecuteDataset(string.Format(Queries.TPWithOSCommerce, tradingPartnerID));
            // Only a null result is checked. An empty table makes Rows[0] throw, and this method
            // has no catch, so that exception reaches the caller.
            if (dataSetTPDetails != null)
            {
                /// Get the host Name & port based on the connection use
                dbHostName = dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString();
                dbUserName = dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString();
                dbPassword = dataSetTPDetails.Tables[0].Rows[0]["Password"].ToString();
                // The table prefix is read from the XSDLocation column and the port from the
                // eBayAuthToken column.
                dbPrefix = dataSetTPDetails.Tables[0].Rows[0]["XSDLocation"].ToString();
                // A password containing a semicolon is wrapped in single quotes so the connection
                // string parser reads it as one value instead of splitting it at the semicolon.
                // This quoted copy goes to GetMaxStatusID; the update helpers get the raw column
                // and quote it themselves.
                if (dbPassword.Contains(";"))
                {
                    dbPassword = "'" + dbPassword + "'";
                }
                dbPort = dataSetTPDetails.Tables[0].Rows[0]["eBayAuthToken"].ToString();
                // The SSH fields and dbName are assigned only when eBayItemMapping is non-empty.
                // Otherwise they keep what an earlier call on this instance stored, and
                // sshHostName alone decides whether the helpers use the tunnel.
                if ((!string.IsNullOrEmpty(dataSetTPDetails.Tables[0].Rows[0]["eBayItemMapping"].ToString())))
                {
                    /// External Database
                    sshHostName = dataSetTPDetails.Tables[0].Rows[0]["eBayItemMapping"].ToString();
                    /// External database connection port.
                    sshPortNo = dataSetTPDetails.Tables[0].Rows[0]["eBayDevId"].ToString();
                    sshUserName = dataSetTPDetails.Tables[0].Rows[0]["eBayCertID"].ToString();
                    sshPassword = dataSetTPDetails.Tables[0].Rows[0]["eBayAppId"].ToString();
                    if (sshPassword.Contains(";"))
                    {
                        sshPassword = "'" + sshPassword + "'";
                    }
                    dbName = dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString();
                }
                // Column index 2 must equal "5" for anything to be written. Any other value
                // returns false without touching the store.
                if (dataSetTPDetails.Tables[0].Rows[0][2].ToString() == "5")
                {
                    int statusId = GetMaxStatusID(orderID, dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString(), dbPassword, dbPort);
                    #region if Condition
                    // A highest status of 3 updates the existing row through
                    // UpdateOSCommerceStatus. Any other value, including the 0 a failed lookup
                    // returns, inserts a new history row through InsertOrderStatusHistory.
                    if (statusId == 3)
                    {
                        blnStatus = UpdateOSCommerceStatus(orderID, statusId, ShippedTime, consignmentNote, dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["Password"].ToString(), dbPort);
                    }
                    else
                    {
                        blnStatus = InsertOrderStatusHistory(orderID, statusId, ShippedTime, consignmentNote, dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["Password"].ToString(), dbPort);
                    #endregion
                    }
                }
            }
            // True only when the chosen helper finished its statement.
            return blnStatus;
        }
        #endregion

        #region UpdatePendingStatus
        /// <summary>
        /// Update pending status in OSCommerce
        /// </summary>
        public bool UpdatePendingStatus(string orderID, string tradingPartnerID)
        {
            // Loads and checks the partner row the same way UpdateStatus does. It then reads a
            // status ID from the pending-status query and passes it to
            // UpdateOSCommercePendingStatus. GetStatusID must run first, because on the tunnel
            // path it opens the SSH session the update reuses.
            session = null;
            bool blnStatus = false;
            string status = string.Empty;
            /// Get the Internal and External Database connection Details
            DataSet dataSetTPDetails = MySqlDataAcess.ExecuteDataset(string.Format(Queries.TPWithOSCommerce, tradingPartnerID));
            if (dataSetTPDetails != null)
            {
                /// Get the host Name & port based on the connection use
                dbHostName = dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString();
                dbUserName = dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString();
                dbPassword = dataSetTPDetails.Tables[0].Rows[0]["Password"].ToString();
                dbPrefix = dataSetTPDetails.Tables[0].Rows[0]["XSDLocation"].ToString();
                if (dbPassword.Contains(";"))
                {
                    dbPassword = "'" + dbPassword + "'";
                }
                dbPort = dataSetTPDetails.Tables[0].Rows[0]["eBayAuthToken"].ToString();
                if ((!string.IsNullOrEmpty(dataSetTPDetails.Tables[0].Rows[0]["eBayItemMapping"].ToString())))
                {
                    /// External Database
                    sshHostName = dataSetTPDetails.Tables[0].Rows[0]["eBayItemMapping"].ToString();
                    /// External database connection port.
                    sshPortNo = dataSetTPDetails.Tables[0].Rows[0]["eBayDevId"].ToString();
                    sshUserName = dataSetTPDetails.Tables[0].Rows[0]["eBayCertID"].ToString();
                    sshPassword = dataSetTPDetails.Tables[0].Rows[0]["eBayAppId"].ToString();
                    if (sshPassword.Contains(";"))
                    {
                        sshPassword = "'" + sshPassword + "'";
                    }
                    dbName = dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString();
                }
                if (dataSetTPDetails.Tables[0].Rows[0][2].ToString() == "5")
                {
                    int statusId = GetStatusID(dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString(), dbPassword, dbPort);
                    // GetStatusID above gets the already-quoted dbPassword, while this helper gets
                    // the raw Password column and quotes it itself when needed.
                    blnStatus = UpdateOSCommercePendingStatus(orderID, statusId, dataSetTPDetails.Tables[0].Rows[0]["OSCWebStoreUrl"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["OSCDatabase"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["UserName"].ToString(), dataSetTPDetails.Tables[0].Rows[0]["Password"].ToString(), dbPort);
                }
            }
            return blnStatus;
        }
        #endregion

        #endregion
        #region private functions

        #region GetMaxStatusID
        /// <summary>
        /// Get Max status ID
        /// </summary>
        private int GetMaxStatusID(string orderID, string oscommerceServer, string dbName, string userName, string password, string newport)
        {
            // Returns the value of Queries.OSCommerceMaxStatusID for one order, or 0 on any
            // failure. When a tunnel is configured, it opens the SSH session and port forward that
            // the later update helpers depend on, and leaves them open.
            int statusId = 0;
            try
            {
                #region External connection configuration
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    // The SSH login always uses port 22; sshPortNo serves only as the remote port
                    // of the forward.
                    int sshPort = 22;
                    session = jsch.getSession(sshUserName, sshHostName, sshPort);
                    session.setHost(sshHostName);
                    session.setPassword(sshPassword);
                    
                    UserInfo userInfo = new MyUserInfo();
                    session.setUserInfo(userInfo);
                    session.connect();
                    // Local port dbPort is forwarded through the SSH server to dbHostName on port
                    // sshPortNo. For dbPort "3307" and sshPortNo "3306", a connection to
                    // localhost:3307 reaches dbHostName:3306 as the SSH server sees it. Values
                    // that are not numbers make Convert.ToInt32 throw; that is caught below and
                    // gives 0.
                    session.setPortForwardingL(Convert.ToInt32(dbPort), dbHostName, Convert.ToInt32(sshPortNo));
                    if (session.isConnected())
                    {
                        MySqlConnection internalConn = new MySqlConnection();
                        MySqlCommand internalCmd = new MySqlCommand();
                        // The tunnel connection uses the fields, not the method's parameters, and
                        // always names Port, because dbPort is the forwarded local port.
                        string internalString = @"Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                        internalConn.ConnectionString = internalString;
                        internalConn.Open();
                        internalCmd.Connection = internalConn;
                        // The trimmed prefix and the escaped order ID are put into the query text
                        // with string.Format.
                        internalCmd.CommandText = string.Format(Queries.OSCommerceMaxStatusID, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID));
                        statusId = Convert.ToInt32(internalCmd.ExecuteScalar());
                        internalConn.Close();
                    }
                    #endregion
                }
                else
                {
                    #region Internal database connection
                    MySqlConnection conn = new MySqlConnection();
                    try
                    {
                        string connectionString = string.Empty;
                        if (newport == string.Empty || newport == "3306")
                        {
                            connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        else
                        {
                            connectionString = "Server=" + oscommerceServer + ";Port=" + newport + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        conn.ConnectionString = connectionString;
                        osCommerceConnectionString = conn.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message);
                        return statusId;
                    }
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = string.Format(Queries.OSCommerceMaxStatusID, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID));
                    conn.Open();
                    // ExecuteScalar returns the first column of the first row; Convert.ToInt32
                    // turns a null reference into 0.
                    statusId = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Dispose();
                    conn.Close();
                    #endregion
                }
                return statusId;
            }
            catch (SocketException socketException)
            {
                CommonUtilities.WriteErrorLog(socketException.Message);
                CommonUtilities.WriteErrorLog(socketException.StackTrace);
                // A socket error closes the SSH session so the next status call starts a new one.
                session.disconnect();
                return 0;
            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
                // Other errors are logged and give 0, which UpdateStatus then treats like any
                // status other than 3.
                return 0;
            }
        }
        #endregion

        #region GetStatusID
        /// <summary>
        /// Getting the Status
        /// </summary>
        private int GetStatusID(string oscommerceServer, string dbName, string userName, string password, string newport)
        {

            // Returns the ID from Queries.SelectPendingStatus, formatted with the prefix only.
            // Connection setup, the tunnel and the error handling work as in GetMaxStatusID.
            int returncmd = 0;
            try
            {

                #region External connection configuration
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    int sshPort = 22;
                    session = jsch.getSession(sshUserName, sshHostName, sshPort);
                    session.setHost(sshHostName);
                    session.setPassword(sshPassword);
                    UserInfo userInfo = new MyUserInfo();
                    session.setUserInfo(userInfo);
                    session.connect();
                    session.setPortForwardingL(Convert.ToInt32(dbPort), dbHostName, Convert.ToInt32(sshPortNo));
                    if (session.isConnected())
                    {
                        MySqlConnection internalConn = new MySqlConnection();
                        MySqlCommand internalCmd = new MySqlCommand();
                        string internalString = @"Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                        internalConn.ConnectionString = internalString;
                        internalConn.Open();
                        internalCmd.Connection = internalConn;
                        internalCmd.CommandText = string.Format(Queries.SelectPendingStatus, dbPrefix.Trim());
                        MySqlDataReader rdr = internalCmd.ExecuteReader();
                        // Each row overwrites the value, so the first column of the last row wins:
                        // rows 1 then 4 give 4, and no rows leave 0.
                        while (rdr.Read())
                        {
                            returncmd = Convert.ToInt32(rdr[0].ToString());
                        }
                        rdr.Close();
                        internalConn.Close();
                    }
                    #endregion
                }
                else
                {
                    #region Internal database connection
                    MySqlConnection conn = new MySqlConnection();
                    try
                    {
                        string connectionString = string.Empty;
                        if (newport == string.Empty || newport == "3306")
                        {
                            connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        else
                        {
                            connectionString = "Server=" + oscommerceServer + ";Port=" + newport + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        conn.ConnectionString = connectionString;
                        osCommerceConnectionString = conn.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message);
                        return returncmd;
                    }
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = string.Format(Queries.SelectPendingStatus, dbPrefix.Trim());
                    conn.Open();
                    MySqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        // Same rule as the tunnel branch: the last row read sets the value.
                        returncmd = Convert.ToInt32(rdr[0].ToString());
                    }
                    rdr.Close();
                    cmd.Dispose();
                    conn.Close();
                    #endregion
                }
                return returncmd;
            }
            catch (SocketException socketException)
            {
                CommonUtilities.WriteErrorLog(socketException.Message);
                CommonUtilities.WriteErrorLog(socketException.StackTrace);
                session.disconnect();
                return 0;
            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
                return 0;
            }
        }
        #endregion

        #region UpdateOSCommerceStatus
        /// <summary>
        /// Update status in OSCommerce
        /// </summary>
        private bool UpdateOSCommerceStatus(string orderID, int orderstatusID, DateTime ShippedTime, string consignmentNote,string oscommerceServer, string dbName, string userName, string password, string port)
        {
            try
            {
                #region External connection status update
                // The tunnel branch needs the session opened by GetMaxStatusID. If that session is
                // not connected, the method returns false without writing anything.
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    if (session.isConnected())
                    {
                        MySqlConnection conn = new MySqlConnection();
                        MySqlCommand cmd = new MySqlCommand();
                        /// Check (;) symbol contains means wrap with single quotes
                        if (password.Contains(";"))
                        {
                            password = "'" + password + "'";
                        }
                        string internalString = string.Empty;
                        // The tunnel branch connects to the tunnel's local port and takes the
                        // dbPassword field, not the parameters. The quoted copy of password
                        // made just above is never used.
                        internalString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                        conn.ConnectionString = internalString;
                        conn.Open();
                        cmd = new MySqlCommand();
                        cmd.Connection = conn;
                        // Queries.UpdateStatus is filled with the trimmed prefix, the shipped
                        // time, the escaped note, the escaped order ID and the literal "3", in
                        // that order.
                        cmd.CommandText = string.Format(Queries.UpdateStatus, dbPrefix.Trim(), ShippedTime.ToString("yyyy-MM-dd HH:mm:ss"), MySqlHelper.EscapeString(consignmentNote), MySqlHelper.EscapeString(orderID), "3");
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        cmd.Dispose();
                        // The session is left open after the update; the next status call sets
                        // session to null and builds a new one.
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    #endregion
                }
                else
                {
                    #region  Internal database connection
                    MySqlConnection conn = new MySqlConnection();
                    /// Check (;) symbol contains means wrap with single quotes
                    if (password.Contains(";"))
                    {
                        password = "'" + password + "'";
                    }
                    try
                    {
                        string connectionString = string.Empty;
                        // Same port rule as CheckConnection: an empty value or 3306 leaves out the
                        // Port entry.
                        if (port == string.Empty || port == "3306")
                        {
                            connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        else
                        {
                            connectionString = "Server=" + oscommerceServer + ";Port=" + port + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        conn.ConnectionString = connectionString;
                        osCommerceConnectionString = conn.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message);
                        return false;
                    }
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    // Same format arguments as the tunnel branch; only the connection differs.
                    cmd.CommandText = string.Format(Queries.UpdateStatus, dbPrefix.Trim(), ShippedTime.ToString("yyyy-MM-dd HH:mm:ss"), MySqlHelper.EscapeString(consignmentNote), MySqlHelper.EscapeString(orderID), "3");
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    return true;
                }
                #endregion
            }
            catch (SocketException socketException)
            {
                CommonUtilities.WriteErrorLog(socketException.Message);
                CommonUtilities.WriteErrorLog(socketException.StackTrace);
                // A socket error closes the shared session, so a later tunnel call has to open a
                // new one.
                session.disconnect();
                return false;
            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
                return false;
            }
        }
        #endregion

        #region UpdateOSCommercePendingStatus
        /// <summary>
        /// Update pending status in OSCommerce
        /// </summary>
        private bool UpdateOSCommercePendingStatus(string orderID, int orderstatusID, string oscommerceServer, string dbName, string userName, string password, string port)
        {
            // Writes the pending status through Queries.UpdatePendingStatus, formatted with the
            // trimmed prefix, the escaped order ID and the literal "3". It chooses between tunnel
            // and direct connection by sshHostName, as UpdateOSCommerceStatus does.
            try
            {
                #region External connection status update
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    // Needs the session opened by GetStatusID; if that session is not connected,
                    // the method returns false with no write.
                    if (session.isConnected())
                    {
                        MySqlConnection conn = new MySqlConnection();
                        MySqlCommand cmd = new MySqlCommand();
                        /// Check (;) symbol contains means wrap with single quotes
                        if (password.Contains(";"))
                        {
                            password = "'" + password + "'";
                        }
                        string internalString = string.Empty;
                        // As in UpdateOSCommerceStatus, the tunnel connection takes dbPort,
                        // dbUserName and dbPassword from the fields.
                        internalString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                        conn.ConnectionString = internalString;
                        conn.Open();
                        cmd = new MySqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandText = string.Format(Queries.UpdatePendingStatus, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID), "3");
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        cmd.Dispose();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    #endregion
                }
                else
                {
                    #region  Internal database connection
                    MySqlConnection conn = new MySqlConnection();
                    /// Check (;) symbol contains means wrap with single quotes
                    if (password.Contains(";"))
                    {
                        password = "'" + password + "'";
                    }
                    try
                    {
                        string connectionString = string.Empty;
                        // Same port rule as CheckConnection.
                        if (port == string.Empty || port == "3306")
                        {
                            connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        else
                        {
                            connectionString = "Server=" + oscommerceServer + ";Port=" + port + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        conn.ConnectionString = connectionString;
                        osCommerceConnectionString = conn.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message);
                        return false;
                    }
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = string.Format(Queries.UpdatePendingStatus, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID), "3");
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    return true;
                }
                #endregion
            }
            catch (SocketException socketException)
            {
                CommonUtilities.WriteErrorLog(socketException.Message);
                CommonUtilities.WriteErrorLog(socketException.StackTrace);
                session.disconnect();
                return false;
            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
                return false;
            }
        }
        #endregion  UpdateOSCommercePendingStatus

        #region InsertOrderStatusHistory

        /// <summary>
        /// Adds a status history row through Queries.InsertStatus, formatted with the trimmed
        /// prefix, the escaped order ID, the literal "3", the shipped time and the escaped note, in
        /// that order. The connection choice and the return values match UpdateOSCommerceStatus.
        /// </summary>
        private bool InsertOrderStatusHistory(string orderID, int orderstatusID, DateTime ShippedTime, string consignmentNote, string oscommerceServer, string dbName, string userName, string password, string port)
        {
            try
            {
                #region External connection status Insert
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    // Needs the session opened by GetMaxStatusID; if that session is not
                    // connected, the method returns false with no insert.
                    if (session.isConnected())
                    {
                        MySqlConnection conn = new MySqlConnection();
                        MySqlCommand cmd = new MySqlCommand();
                        /// Check (;) symbol contains means wrap with single quotes
                        if (password.Contains(";"))
                        {
                            password = "'" + password + "'";
                        }
                        string internalString = string.Empty;
                        internalString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                        conn.ConnectionString = internalString;
                        conn.Open();
                        cmd = new MySqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandText = string.Format(Queries.InsertStatus, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID), "3", ShippedTime.ToString("yyyy-MM-dd HH:mm:ss"), MySqlHelper.EscapeString(consignmentNote));
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        cmd.Dispose();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                    #endregion
                }
                else
                {
                    #region  Internal database connection
                    MySqlConnection conn = new MySqlConnection();
                    /// Check (;) symbol contains means wrap with single quotes
                    if (password.Contains(";"))
                    {
                        password = "'" + password + "'";
                    }
                    try
                    {
                        string connectionString = string.Empty;
                        // Same port rule as CheckConnection.
                        if (port == string.Empty || port == "3306")
                        {
                            connectionString = "Server=" + oscommerceServer + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        else
                        {
                            connectionString = "Server=" + oscommerceServer + ";Port=" + port + ";Database=" + dbName + ";User Id=" + userName + ";Pwd=" + password + ";";
                        }
                        conn.ConnectionString = connectionString;
                        osCommerceConnectionString = conn.ConnectionString;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message);
                        return false;
                    }
                    MySqlCommand cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = string.Format(Queries.InsertStatus, dbPrefix.Trim(), MySqlHelper.EscapeString(orderID), "3", ShippedTime.ToString("yyyy-MM-dd HH:mm:ss"), MySqlHelper.EscapeString(consignmentNote));
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                    return true;
                }
                #endregion
            }
            catch (SocketException socketException)
            {
                CommonUtilities.WriteErrorLog(socketException.Message);
                CommonUtilities.WriteErrorLog(socketException.StackTrace);
                // A socket error closes the shared session and reports false.
                session.disconnect();
                return false;
            }
            catch (Exception exception)
            {
                CommonUtilities.WriteErrorLog(exception.Message);
                CommonUtilities.WriteErrorLog(exception.StackTrace);
                return false;
            }
        }

        #endregion 

        #region TestConnection
        /// <summary>
        /// test connection 
        /// </summary>
        public bool CheckOrderV2Test(string db_Port, string OscHostName, string OscUserName, string OscPassword, string OscDatabaseName, string OscPort, string SSHHostname, string SSHPassword, string SSHPortNo, string SSHUsername,string dbPrefix)
        {
            // Tests store settings and returns true when a table named dbPrefix plus "orders" is
            // found, with the same flag rule as CheckOrderV2. Here the prefix comes from the
            // parameter, not the field. Some SSH failures also show a message box.
            try
            {
                MySqlConnection conn = new MySqlConnection();
                MySqlCommand cmd = new MySqlCommand();

                // When an SSH host is given, the SSH login must succeed first. No port forward is
                // set up, and the MySQL connection goes straight to OscHostName with no Port
                // entry, so the driver's default port is used.
                if (!string.IsNullOrEmpty(SSHHostname))
                {
                    /// External database 
                    int port = 22;
                    
                    try
                    {
                        session = jsch.getSession(SSHUsername, SSHHostname, port);
                        session.setHost(SSHHostname);
                        session.setPassword(SSHPassword);
                        
                        UserInfo userInfo = new MyUserInfo();
                        session.setUserInfo(userInfo);
                        session.connect();
                        if (session.isConnected())
                        {
                            try
                            {
                                MySqlConnection conn1 = new MySqlConnection();
                                MySqlCommand cmd1 = new MySqlCommand();
                                string connectionString = "Server=" + OscHostName + ";User id=" // ServerName
                                    + OscUserName + ";Pwd=" //UserName
                                    + OscPassword + ";Database=" //password
                                    + OscDatabaseName + ";Connection Timeout = 30;"; //Database
                                conn1.ConnectionString = connectionString;
                                if (conn1.State != ConnectionState.Open)
                                {
                                    conn1.Open();
                                }
                                cmd1 = new MySqlCommand();
                                cmd1.Connection = conn1;
                                osCommerceConnectionString = conn1.ConnectionString;
                                
                                // The database name is placed straight into the SHOW TABLES text,
                                // as in CheckOrderV2.
                                cmd1.CommandText = "SHOW TABLES IN " + OscDatabaseName;
                                MySqlDataReader rdr = cmd1.ExecuteReader();
                                bool isv2 = true;
                                while (rdr.Read())
                                {
                                    if (rdr[0].ToString().ToLower() == dbPrefix.Trim() + "orders")
                                    {
                                        isv2 = true;
                                        break;
                                    }
                                    else
                                    {
                                        isv2 = false;
                                    }
                                }
                                rdr.Close();
                                cmd1.Dispose();
                                
                                if (conn1.State != ConnectionState.Closed)
                                {
                                    conn1.Close();
                                }
                                return isv2;
                            }
                            catch (SocketException)
                            {
                                // A socket error during the MySQL step shows a timeout dialog,
                                // closes the session and returns false.
                                MessageBox.Show("Connection timeout for the OSCommerce.Please try again.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                session.disconnect();
                                return false;

                            }
                            catch
                            {

                            }
                        }
                    }
                    catch (SocketException se)
                    {
                        // SSH login failures are logged, show a dialog, close the session and
                        // return false.
                        CommonUtilities.WriteErrorLog(se.Message + se.StackTrace);
                        MessageBox.Show("Test Connection Failed.Please enter the correct details & try again.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        session.disconnect();
                        return false;
                    }
                    catch (Exception ex)
                    {
                        CommonUtilities.WriteErrorLog(ex.Message + ex.StackTrace);
                        MessageBox.Show("Test Connection Failed.Please enter the correct details & try again.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        session.disconnect();
                        return false;
                    }
                    // Reached when the MySQL step threw some other error, which the bare catch
                    // above swallowed, or when the session did not report connected. The session
                    // is closed, and the method ends with the final false.
                    session.disconnect();
                }
                else
                {
                    /// Internal database connection
                    conn = new MySqlConnection();
                    string connectionString = string.Empty;
                    // The direct branch uses the same port rule as CheckConnection, with a
                    // 30-second timeout.
                    if (OscPort == string.Empty || OscPort == "3306")
                    {
                        connectionString = "Server=" + OscHostName + ";User id=" + OscUserName + ";Pwd=" + OscPassword + ";Database=" + OscDatabaseName + ";Connection Timeout = 30;";
                    }
                    else
                    {
                        connectionString = "Server=" + OscHostName + ";Port=" + OscPort + ";User id=" + OscUserName + ";Pwd=" + OscPassword + ";Database=" + OscDatabaseName + ";Connection Timeout = 30;";
                    }
                    conn.ConnectionString = connectionString;
                    cmd = new MySqlCommand();
                    cmd.Connection = conn;
                    osCommerceConnectionString = connectionString;                   
                    cmd.CommandText = "SHOW TABLES IN " + OscDatabaseName;
                    conn.Open();
                    MySqlDataReader rdr = cmd.ExecuteReader();
                    bool isv2 = true;
                    while (rdr.Read())
                    {
                        if (rdr[0].ToString().ToLower() == dbPrefix.Trim() + "orders")
                        {
                            isv2 = true;
                            break;
                        }
                        else
                        {
                            isv2 = false;
                        }
                    }
                    rdr.Close();
                    cmd.Dispose();
                    conn.Close();
                    return isv2;
                }

            }
            catch (Exception ex)
            {
                // In the direct branch, any failure is logged and gives false, with no dialog.
                CommonUtilities.WriteErrorLog(ex.Message.ToString());
                CommonUtilities.WriteErrorLog(ex.StackTrace.ToString());
                return false;
            }
            return false;
        }

        #endregion

        #endregion
    }
}
