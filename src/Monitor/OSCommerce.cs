/*
 * Runs as a Windows service that polls an online-store MySQL database for changed orders and files
 * each order as a message with an attachment in a separate ODBC database. A timer calls DoWork,
 * which reads the trading partner's last-updated time over ODBC and passes it to
 * GetOrderByTradingPartner. That method confirms the orders table exists with CheckOrderV2, lists
 * orders modified since that time, loads each order's product rows and turns them into
 * pipe-delimited lines, with GetShippingDetails and GetTotal supplying extra values. SaveOrder
 * then stores the text, moves the partner's last-updated time forward and calls
 * UpdatePendingStatus to change the order's status in the store. When sshHostName is set, every
 * store query goes through the shared SSH session field, so CheckOrderV2 must run before the other
 * store queries in that mode.
 */
using DataAccessLayer;
using GemBox.Spreadsheet;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.OAuth2PlatformClient;
using Intuit.Ipp.QueryFilter;
using Monitor;
using MySql.Data.MySqlClient;
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Tamir.SharpSsh.jsch;
namespace Monitor
{
    /// <summary>
    /// Holds the connection settings as instance fields and shares a single SSH session field
    /// between its methods; each method builds its own MySQL or ODBC connection and closes it after
    /// one query.
    /// </summary>
    public class OSCommerce : System.ServiceProcess.ServiceBase
    {
        #region Variable Declarations
        /// <summary>
        /// ODBC connection string for the message database, used by DoWork to read the last-updated
        /// time and by SaveOrder to write messages.
        /// </summary>
        string connectionString = string.Empty;
        /// <summary>
        /// Static so the timer stays reachable for the life of the service; a
        /// System.Threading.Timer with no live reference can be collected and stop firing.
        /// </summary>
        static System.Threading.Timer monitorTimer;
        /// <summary>
        /// Trading partner key, used to filter and update trading_partner_schema and written with
        /// each message; a null value is sent as an empty string.
        /// </summary>
        String tpID = string.Empty;
        /// <summary>
        /// Written to the MailProtocolId column of each inserted message, with null sent as an
        /// empty string.
        /// </summary>
        string mailID = string.Empty;

        /// <summary>
        /// MySQL host; in tunnel mode this is the host the SSH server forwards to, and the client
        /// itself connects to localhost.
        /// </summary>
        String dbHostName = string.Empty;
        /// <summary>
        /// MySQL port; an empty value or "3306" leaves the port out of direct connection strings,
        /// and in tunnel mode it becomes the local end of the forward.
        /// </summary>
        String dbPort = string.Empty;
        String dbUserName = string.Empty;
        String dbPassword = string.Empty;
        String dbName = string.Empty;

        /// <summary>
        /// A non-empty value switches every store-query method to the SSH tunnel branch; an empty
        /// or null value uses a direct MySQL connection.
        /// </summary>
        String sshHostName = string.Empty;
        /// <summary>
        /// Despite the SSH prefix, this is passed as the remote port of the local forward, so it
        /// should hold the database port as seen from the SSH server; the SSH login itself uses
        /// port 22.
        /// </summary>
        String sshPortNo = string.Empty;
        String sshUserName = string.Empty;
        String sshPassword = string.Empty;

        /// <summary>
        /// Shared SSH session: CheckOrderV2 and UpdatePendingStatus assign a new one, the other
        /// query methods only test and use it, and GetOrderByTradingPartner disconnects it when it
        /// ends.
        /// </summary>
        Session session = null;
        /// <summary>
        /// Single JSch instance that creates every SSH session this class opens.
        /// </summary>
        JSch jsch = new JSch();

        /// <summary>
        /// Prepended to every store table name, so "x_" turns "orders" into "x_orders"; most
        /// queries trim it, while the table-existence check compares it untrimmed.
        /// </summary>
        string dbPrefix = string.Empty;
        /// <summary>
        /// Busy flag for DoWork, 0 when idle and 1 while a poll runs, changed only through
        /// Interlocked calls.
        /// </summary>
        int workRunning = 0;
        #endregion


        #region Constructor
        /// <summary>
        /// Sets the service flags; AutoLog makes ServiceBase record start and stop events in the
        /// event log.
        /// </summary>
        public OSCommerce()
        {
            this.ServiceName = string.Empty;
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            this.AutoLog = true;
        }
        #endregion

        /// <summary>
        /// Starts polling only; the work runs on timer threads, so OnStart returns at once.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                // First tick after 1000 ms and then every 2000 ms; ticks that arrive while a poll
                // is still running return at once through the workRunning check in DoWork.
                monitorTimer = new System.Threading.Timer(new System.Threading.TimerCallback(this.DoWork), null, 1000, 2000);
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                // OpenOrCreate opens the file at position 0, so seeking to the end makes each
                // entry append rather than overwrite earlier text.
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
            }
        }
        /// <summary>
        /// One poll: reads the partner's LastUpdatedDate from the message database and hands it to
        /// GetOrderByTradingPartner as the start of the order window. Any exception is logged here,
        /// so a failed tick never stops the timer.
        /// </summary>
        private void DoWork(object state)
        {
            // Sets workRunning from 0 to 1 atomically; if another tick already holds it, the call
            // sees 1 and this tick returns without doing anything.
            if (Interlocked.CompareExchange(ref workRunning, 1, 0) != 0)
                return;
            try
            {
                OdbcConnection conn = new OdbcConnection();
                conn.ConnectionString = this.connectionString;
                OdbcCommand myCommand1 = new OdbcCommand();
                myCommand1.Connection = conn;
                myCommand1.CommandText = "SELECT LastUpdatedDate FROM trading_partner_schema WHERE TradingPartnerID=?";
                // ODBC binds "?" placeholders by position, so the name given here is only a label
                // and the order of added parameters is what counts.
                myCommand1.Parameters.AddWithValue("TradingPartnerID", tpID ?? string.Empty);
                conn.Open();
                OdbcDataReader oDR = myCommand1.ExecuteReader();

                // Fallback when no row or only null values come back; the window then runs from
                // now to now, so few or no orders match.
                String ChangedDate = DateTime.Now.ToString();

                // If several rows match, the last one with a non-null value wins.
                while (oDR.Read())
                {
                    if (!oDR.IsDBNull(0)) ChangedDate = oDR[0].ToString();
                }
                oDR.Close();
                myCommand1.Dispose();
                conn.Close();

                // The value is text from the reader or DateTime.Now.ToString(), parsed back with
                // the current culture; a value that cannot be parsed throws into the catch below
                // and the tick ends.
                GetOrderByTradingPartner(Convert.ToDateTime(ChangedDate));
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString());
                errorLog.WriteLine(ex.StackTrace.ToString());
                errorLog.WriteLine(ex.TargetSite.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
            }
            finally
            {
                // In finally so the flag is cleared even after an exception; without it every
                // later tick would return at the guard.
                Interlocked.Exchange(ref workRunning, 0);
            }
        }
        /// <summary>
        /// Returns true when the store database has a table named dbPrefix + "orders";
        /// GetOrderByTradingPartner stops when it is false. In tunnel mode it also opens the SSH
        /// session and port forward that later queries reuse, and leaves them open when it
        /// succeeds.
        /// </summary>
        public bool CheckOrderV2()
        {
            MySqlConnection conn;
            MySqlCommand myCmd;

            try
            {
                conn = new MySqlConnection();
                myCmd = new MySqlCommand();

                if (!string.IsNullOrEmpty(sshHostName))
                {
                    // SSH login port, fixed at 22 whatever sshPortNo holds.
                    int port = 22;
                    #region using tunnelling
                    try
                    {
                        // Replaces the session field, so later calls to isConnected() test this
                        // new session.
                        session = jsch.getSession(sshUserName, sshHostName, port);
                        session.setHost(sshHostName);
                        session.setPassword(sshPassword);
                        // Supplies the answers JSch asks for during connect; see MyUserInfo below.
                        UserInfo ui = new MyUserInfo();
                        session.setUserInfo(ui);
                        session.connect();
                        // Forwards local port dbPort to dbHostName:sshPortNo through the SSH
                        // server, which is why the connection string below points at
                        // localhost:dbPort.
                        session.setPortForwardingL(Convert.ToInt32(dbPort), dbHostName, Convert.ToInt32(sshPortNo));
                        if (session.isConnected())
                        {
                            try
                            {
                                conn = new MySqlConnection();
                                myCmd = new MySqlCommand();
                                // Goes through the forward set up above; in this branch the port
                                // is always included, even when it is 3306.
                                conn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                                conn.Open();
                                myCmd = new MySqlCommand();
                                myCmd.Connection = conn;
                                // Lists the tables of dbName; the first column of each row is a
                                // table name.
                                myCmd.CommandText = "SHOW TABLES IN " + dbName;
                                MySqlDataReader MRead = myCmd.ExecuteReader();
                                // Starts true, becomes false on each non-matching name and true
                                // again with a break on a match. Tables "x_customers, x_orders"
                                // with prefix "x_" give false then true and stop, returning true;
                                // no tables at all leaves it true.
                                bool tableexists = true;
                                while (MRead.Read())
                                {
                                    // Only the table name is lowercased, so the match works only
                                    // when dbPrefix is lowercase.
                                    if (MRead[0].ToString().ToLower() == (dbPrefix + "orders"))
                                    {
                                        tableexists = true;
                                        break;
                                    }
                                    else
                                        tableexists = false;
                                }
                                MRead.Close();
                                myCmd.Dispose();
                                conn.Close();
                                return tableexists;
                            }
                            catch (System.Net.Sockets.SocketException so)
                            {
                                // Closes the tunnel on failure, so a later session.isConnected()
                                // in this poll reports false.
                                session.disconnect();
                                System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                                System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                                swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                                swErrorwriter.Close();
                                fiWrite.Close();
                                return false;
                            }
                            catch (Exception ex)
                            {
                                session.disconnect();
                                System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                                System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                                swErrorwriter.WriteLine(ex.Message);
                                swErrorwriter.Close();
                                fiWrite.Close();
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        session.disconnect();
                        System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                        System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                        swErrorwriter.WriteLine(ex.Message);
                        swErrorwriter.Close();
                        fiWrite.Close();
                        return false;
                    }
                    #endregion
                }
                else
                {
                    conn = new MySqlConnection();
                    string conString = string.Empty;
                    // An empty port or "3306" leaves Port out, so the driver uses its default; any
                    // other value is written into the string.
                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    else
                    {
                        conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    conn.ConnectionString = conString;
                    myCmd = new MySqlCommand();
                    myCmd.Connection = conn;
                    myCmd.CommandText = "SHOW TABLES IN " + dbName;
                    conn.Open();
                    MySqlDataReader myRead = myCmd.ExecuteReader();
                    bool tableexists = true;
                    while (myRead.Read())
                    {
                        if (myRead[0].ToString().ToLower() == (dbPrefix + "orders"))
                        {
                            tableexists = true;
                            break;
                        }
                        else
                            tableexists = false;
                    }
                    myRead.Close();
                    myCmd.Dispose();
                    conn.Close();
                    return tableexists;
                }
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
                return false;
            }
            // Reached when the tunnel session connects but isConnected() then reports false, since
            // neither inner block returns.
            return false;
        }
        /// <summary>
        /// Same table check as CheckOrderV2 but reuses the existing session instead of opening one,
        /// so in tunnel mode it relies on a session already connected.
        /// </summary>
        public bool CheckOrderV3()
        {
            try
            {
                MySqlCommand myCmd = new MySqlCommand();
                MySqlConnection conn = new MySqlConnection();
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    conn = new MySqlConnection();
                    myCmd = new MySqlCommand();
                    // If session is still null this throws, and the outer catch logs it and
                    // returns false.
                    if (session.isConnected())
                    {
                        try
                        {
                            conn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            conn.Open();
                            myCmd = new MySqlCommand();
                            myCmd.Connection = conn;
                            myCmd.CommandText = "SHOW TABLES IN " + dbName;
                            MySqlDataReader myRead = myCmd.ExecuteReader();
                            bool tableexists = true;
                            while (myRead.Read())
                            {
                                if (myRead[0].ToString().ToLower() == (dbPrefix + "orders"))
                                {
                                    tableexists = true;
                                    break;
                                }
                                else
                                    tableexists = false;
                            }
                            myRead.Close();
                            myCmd.Dispose();
                            conn.Close();
                            return tableexists;
                        }
                        catch (System.Net.Sockets.SocketException so)
                        {
                            session.disconnect();
                            System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                            System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                            swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                            swErrorwriter.Close();
                            fiWrite.Close();
                            return false;
                        }
                    }
                }
                else
                {
                    conn = new MySqlConnection();
                    string conString = string.Empty;
                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    else
                    {
                        conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    conn.ConnectionString = conString;
                    myCmd = new MySqlCommand();
                    myCmd.Connection = conn;
                    myCmd.CommandText = "SHOW TABLES IN " + dbName;
                    conn.Open();
                    MySqlDataReader myRead = myCmd.ExecuteReader();
                    bool tableexists = true;
                    while (myRead.Read())
                    {
                        if (myRead[0].ToString().ToLower() == (dbPrefix + "orders"))
                        {
                            tableexists = true;
                            break;
                        }
                        else
                            tableexists = false;
                    }
                    myRead.Close();
                    myCmd.Dispose();
                    conn.Close();
                    return tableexists;
                }
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
                return false;
            }
            // Reached when the tunnel session is not connected.
            return false;
        }
        /// <summary>
        /// Returns the title and value of the order's first ot_shipping row from orders_total, as
        /// [0] title and [1] value. It returns null when no such row exists, and in tunnel mode it
        /// returns the two-null array when the session is down or a non-socket error is swallowed.
        /// </summary>
        public string[] GetShippingDetails(int version, string orderID)
        {
            // Both entries stay null unless a row is read, which the caller checks to tell "no
            // data" apart from real values.
            String[] shippingDetails = new String[2];
            if (!string.IsNullOrEmpty(sshHostName))
            {
                try
                {
                    if (session.isConnected())
                    {
                        try
                        {
                            #region last web service updated time

                            MySqlConnection MyConn = new MySqlConnection();
                            MySqlCommand myCmd = new MySqlCommand();
                            MyConn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            MyConn.Open();
                            myCmd = new MySqlCommand();
                            myCmd.Connection = MyConn;

                            string orderShippingDetailsQuery = string.Empty;

                            // The order id is bound as a parameter, while the table name is built
                            // from the trimmed prefix.
                            orderShippingDetailsQuery = "SELECT title,value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_shipping'";
                            myCmd.CommandText = orderShippingDetailsQuery;
                            myCmd.Parameters.AddWithValue("@orderID", orderID);
                            MySqlDataAdapter MyAdapter = new MySqlDataAdapter(myCmd);
                            DataSet DtSet = new DataSet();
                            MyAdapter.Fill(DtSet);

                            if (DtSet == null)
                                return null;
                            // Fill adds a table even when no rows match, so an empty result shows
                            // up as a row count of 0.
                            if (DtSet.Tables[0].Rows.Count == 0)
                                return null;

                            shippingDetails[0] = DtSet.Tables[0].Rows[0][0].ToString();
                            shippingDetails[1] = DtSet.Tables[0].Rows[0][1].ToString();

                            myCmd.Dispose();
                            MyConn.Close();

                            #endregion
                        }
                        catch (System.Net.Sockets.SocketException so)
                        {
                            // Socket failures end the tunnel and are logged; the empty catches
                            // below swallow every other error and the method returns the unfilled
                            // array.
                            session.disconnect();
                            System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                            System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                            swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                            swErrorwriter.Close();
                            fiWrite.Close();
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
                #region last web service updated time

                // The direct branch has no try, so its exceptions reach the caller, whose
                // per-order catch logs them.
                MySqlConnection MyConn = new MySqlConnection();
                string conString = string.Empty;
                if (dbPort == string.Empty || dbPort == "3306")
                {
                    conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }
                else
                {
                    conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }
                MyConn.ConnectionString = conString;
                MySqlCommand myCmd = new MySqlCommand();
                myCmd.Connection = MyConn;

                string orderShippingDetailsQuery = string.Empty;

                orderShippingDetailsQuery = "SELECT title,value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_shipping'";
                myCmd.CommandText = orderShippingDetailsQuery;
                myCmd.Parameters.AddWithValue("@orderID", orderID);
                MyConn.Open();
                MySqlDataAdapter MyAdapter = new MySqlDataAdapter(myCmd);
                DataSet DtSet = new DataSet();
                MyAdapter.Fill(DtSet);
                myCmd.Dispose();
                MyConn.Close();

                if (DtSet == null)
                    return null;
                if (DtSet.Tables[0].Rows.Count == 0)
                    return null;

                shippingDetails[0] = DtSet.Tables[0].Rows[0][0].ToString();
                shippingDetails[1] = DtSet.Tables[0].Rows[0][1].ToString();

                #endregion
            }
            return shippingDetails;
        }
        /// <summary>
        /// Returns the value of the order's ot_total row from orders_total as text; the caller
        /// appends it to every product line of the order.
        /// </summary>
        public string GetTotal(int version, string orderID)
        {
            // Returned unchanged when the tunnel is down or an error is swallowed, so the caller
            // gets an empty string in those cases.
            string orderTotal = string.Empty;

            if (!string.IsNullOrEmpty(sshHostName))
            {
                try
                {
                    if (session.isConnected())
                    {
                        try
                        {
                            #region last web service updated time
                            MySqlConnection MyConn = new MySqlConnection();
                            MySqlCommand myCmd = new MySqlCommand();
                            MyConn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            MyConn.Open();
                            myCmd = new MySqlCommand();
                            myCmd.Connection = MyConn;

                            string orderTotalQuery = string.Empty;

                            orderTotalQuery = "SELECT value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_total'";
                            myCmd.CommandText = orderTotalQuery;
                            myCmd.Parameters.AddWithValue("@orderID", orderID);
                            MySqlDataAdapter MyAdapter = new MySqlDataAdapter(myCmd);
                            DataSet DtSet = new DataSet();
                            MyAdapter.Fill(DtSet);

                            if (DtSet == null)
                                return null;
                            // The tunnel branch returns null when there is no total row and the
                            // direct branch returns an empty string; both become an empty field
                            // when concatenated into a line.
                            if (DtSet.Tables[0].Rows.Count == 0)
                                return null;

                            orderTotal = DtSet.Tables[0].Rows[0][0].ToString();

                            myCmd.Dispose();
                            MyConn.Close();
                            #endregion
                        }
                        catch (System.Net.Sockets.SocketException so)
                        {
                            session.disconnect();
                            System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                            System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                            swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                            swErrorwriter.Close();
                            fiWrite.Close();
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
                #region last web service updated time

                MySqlConnection MyConn = new MySqlConnection();
                string conString = string.Empty;
                if (dbPort == string.Empty || dbPort == "3306")
                {
                    conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }
                else
                {
                    conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                }
                MyConn.ConnectionString = conString;
                MySqlCommand myCmd = new MySqlCommand();
                myCmd.Connection = MyConn;

                string orderTotalQuery = string.Empty;

                orderTotalQuery = "SELECT value FROM " + dbPrefix.Trim() + "orders_total WHERE orders_id = @orderID AND class='ot_total'";
                myCmd.CommandText = orderTotalQuery;
                myCmd.Parameters.AddWithValue("@orderID", orderID);
                MyConn.Open();
                MySqlDataAdapter MyAdapter = new MySqlDataAdapter(myCmd);
                DataSet DtSet = new DataSet();
                MyAdapter.Fill(DtSet);
                myCmd.Dispose();
                MyConn.Close();

                if (DtSet == null)
                    return string.Empty;
                if (DtSet.Tables[0].Rows.Count == 0)
                    return string.Empty;

                orderTotal = DtSet.Tables[0].Rows[0][0].ToString();

                #endregion
            }
            return orderTotal;
        }
        /// <summary>
        /// Collects orders whose last_modified falls between updatedDate and now, loads each one's
        /// product rows and builds one message per order for SaveOrder. Failures on one order are
        /// logged and the loop moves on, except a socket error in tunnel mode, which ends the whole
        /// poll.
        /// </summary>
        private void GetOrderByTradingPartner(DateTime updatedDate)
        {
            MySqlConnection MyConn = new MySqlConnection();

            DataSet DtSet = new DataSet();
            DataSet DtListSet = new DataSet();

            // Always ends up 2 and is passed to the shipping and total lookups.
            int version = 2;
            // In tunnel mode this call also opens the session used below; when it returns false
            // the method returns before the try, so the finally below does not run.
            if (CheckOrderV2())
            {
                version = 2;
            }
            else
            {
                return;
            }

            StringBuilder _sb = new StringBuilder();
            string To = string.Empty;

            string orderListQuery = string.Empty;
            // Both bounds are inclusive and written as "yyyy-MM-dd HH:mm:ss" text, so an order
            // modified in the same second as updatedDate is picked up again.
            orderListQuery = "SELECT orders_id from " + dbPrefix.Trim() + "orders WHERE last_modified >= '" + updatedDate.ToString("yyyy-MM-dd HH:mm:ss")
                             + "' AND last_modified <= '" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            try
            {
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    #region last web service updated time
                    MyConn = new MySqlConnection();
                    // If the tunnel is down the query is skipped and DtSet stays the empty DataSet
                    // created above, so Tables[0] below throws into the outer catch, which logs
                    // and returns.
                    if (session.isConnected())
                    {
                        try
                        {
                            MyConn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            MySqlCommand MyCommand1 = new MySqlCommand();
                            MyCommand1.Connection = MyConn;
                            MyCommand1.CommandText = orderListQuery;
                            MyConn.Open();
                            MySqlDataAdapter MyAdapter = new MySqlDataAdapter(MyCommand1);
                            DtSet = new DataSet();
                            MyAdapter.Fill(DtSet);
                            MyCommand1.Dispose();
                            MyConn.Close();
                        }
                        catch (System.Net.Sockets.SocketException so)
                        {
                            session.disconnect();
                            System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                            System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                            swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                            swErrorwriter.Close();
                            fiWrite.Close();
                            // A socket error ends the whole poll; the finally still runs and
                            // disconnects the session.
                            return;
                        }
                        catch
                        {
                        }
                    }
                    #endregion
                }
                else
                {
                    #region last web service updated time

                    MyConn = new MySqlConnection();
                    string conString = string.Empty;
                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    else
                    {
                        conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    MyConn.ConnectionString = conString;
                    MySqlCommand MyCommand1 = new MySqlCommand();
                    MyCommand1.Connection = MyConn;
                    MyCommand1.CommandText = orderListQuery;
                    MyConn.Open();
                    MySqlDataAdapter MyAdapter = new MySqlDataAdapter(MyCommand1);
                    DtSet = new DataSet();
                    MyAdapter.Fill(DtSet);
                    MyCommand1.Dispose();
                    MyConn.Close();
                    #endregion
                }
                if (DtSet == null)
                    return;
                // No orders modified in the window, so there is nothing to send.
                if (DtSet.Tables[0].Rows.Count == 0)
                    return;

                DataView view = DtSet.Tables[0].DefaultView;
                view.Sort = "orders_id";
                // One pass per order id from the list; each pass runs its own query and builds and
                // saves at most one message.
                for (int k = 0; k < view.Table.Rows.Count; k++)
                {
                    string orderQuery = string.Empty;
                    // Returns one row per product of the order with columns 0 orders_id, 1–7
                    // delivery name, street, suburb, city, postcode, state, country, 8 telephone,
                    // 9 payment_method, 10 date_purchased, 11 orders_status, 12
                    // orders_date_finished, 13 comments, 14 products_name, 15 price, 16
                    // final_price, 17 tax, 18 quantity, 19 model. The WHERE on pd and osh keeps
                    // only rows with a language 1 description and the order's latest
                    // status-history entry, so an order lacking either returns no rows.
                    orderQuery = "SELECT ordr.orders_id,ordr.delivery_name,ordr.delivery_street_address,ordr.delivery_suburb,ordr.delivery_city,ordr.delivery_postcode,ordr.delivery_state,ordr.delivery_country,ordr.customers_telephone,ordr.payment_method,ordr.date_purchased,ordr.orders_status,ordr.orders_date_finished,osh.comments,pd.products_name,op.products_price,op.final_price,op.products_tax,op.products_quantity,op.products_model " + "FROM " + dbPrefix.Trim() + "orders ordr LEFT OUTER join " + dbPrefix.Trim() + "orders_products op on ordr.orders_id = op.orders_id LEFT OUTER join " + dbPrefix.Trim() + "products_description pd on op.products_id = pd.products_id LEFT OUTER join " + dbPrefix.Trim() + "orders_status_history osh on ordr.orders_id = osh.orders_id  WHERE pd.language_id=1 and osh.orders_status_history_id = (SELECT MAX(orders_status_history_id) FROM " + dbPrefix.Trim() + "orders_status_history where orders_id = @orderId) AND ordr.orders_id = @orderId";
                    try
                    {
                        if (!string.IsNullOrEmpty(sshHostName))
                        {
                            #region last web service updated time

                            MyConn = new MySqlConnection();
                            if (session.isConnected())
                            {
                                try
                                {
                                    MyConn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                                    MySqlCommand MyCommand = new MySqlCommand();
                                    MyCommand.Connection = MyConn;
                                    MyCommand.CommandText = orderQuery;
                                    // The same id fills both @orderId placeholders, the history
                                    // subquery and the outer filter.
                                    MyCommand.Parameters.AddWithValue("@orderId", view.Table.Rows[k][0].ToString());
                                    MyConn.Open();
                                    MySqlDataAdapter MyAdapter = new MySqlDataAdapter(MyCommand);
                                    DtListSet = new DataSet();
                                    MyAdapter.Fill(DtListSet);
                                    MyCommand.Dispose();
                                    MyConn.Close();
                                }
                                catch (System.Net.Sockets.SocketException so)
                                {
                                    session.disconnect();
                                    System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                                    System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                                    swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                                    swErrorwriter.Close();
                                    fiWrite.Close();
                                    // Socket error: the rest of the order list is abandoned for
                                    // this poll.
                                    return;
                                }
                                catch
                                {
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            #region last web service updated time

                            MyConn = new MySqlConnection();
                            string conString = string.Empty;
                            if (dbPort == string.Empty || dbPort == "3306")
                            {
                                conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            }
                            else
                            {
                                conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                            }
                            MyConn.ConnectionString = conString;
                            MySqlCommand MyCommand = new MySqlCommand();
                            MyCommand.Connection = MyConn;
                            MyCommand.CommandText = orderQuery;
                            MyCommand.Parameters.AddWithValue("@orderId", view.Table.Rows[k][0].ToString());
                            MyConn.Open();
                            MySqlDataAdapter MyAdapter = new MySqlDataAdapter(MyCommand);
                            DtListSet = new DataSet();
                            MyAdapter.Fill(DtListSet);
                            MyCommand.Dispose();
                            MyConn.Close();

                            #endregion
                        }
                        // DtListSet is set to null after every order, so when the tunnel branch
                        // skips its query this check skips the order instead of reusing the
                        // previous order's rows.
                        if (DtListSet == null)
                            continue;
                        if (DtListSet.Tables[0].Rows.Count == 0)
                            continue;

                        string _strOrder = string.Empty;
                        // One slot per product row; each slot holds an "OSCommerce2" line until
                        // the last row writes the message.
                        string[] lineSegment = new string[DtListSet.Tables[0].Rows.Count];
                        for (int i = 0; i < DtListSet.Tables[0].Rows.Count; i++)
                        {
                            string[] shippingDetails = new string[2];
                            // Rows whose orders_id is empty produce no line and are left out of
                            // the message.
                            if (DtListSet.Tables[0].Rows[i][0].ToString() != string.Empty)
                            {
                                // Both lookups run once per product row, so an order with three
                                // products queries shipping and total three times.
                                shippingDetails = GetShippingDetails(version, DtListSet.Tables[0].Rows[i][0].ToString());
                                string orderTotal = GetTotal(version, DtListSet.Tables[0].Rows[i][0].ToString());
                                //Fill the elements in the Order Table
                                if (i == DtListSet.Tables[0].Rows.Count - 1)
                                {
                                    // The last product row closes the order: it adds its own
                                    // product line, builds the header lines and saves. For an
                                    // order with rows 0 and 1, row 0 only fills lineSegment[0] in
                                    // the else branch, and row 1 fills lineSegment[1] and then
                                    // writes and saves the whole message.
                                    lineSegment[i] = lineSegment[i] + "OSCommerce2" + "|" + DtListSet.Tables[0].Rows[i][0].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][19].ToString() + "|" + DtListSet.Tables[0].Rows[i][14].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][15].ToString() + "|";
                                    // Product line layout is
                                    // OSCommerce2|orderId|model|name|price|final_price|tax|quantity|orderTotal,
                                    // ending in "\n".
                                    lineSegment[i] = lineSegment[i] + DtListSet.Tables[0].Rows[i][16].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][17].ToString() + "|" + DtListSet.Tables[0].Rows[i][18].ToString() + "|" +
                                             orderTotal + "\n";

                                    // First header line, OSCommerce|To|orderId; To is a local that
                                    // starts empty and is not changed in this method.
                                    _strOrder = _strOrder + "OSCommerce" + "|" + To + "|" + DtListSet.Tables[0].Rows[i][0].ToString() + "\n";

                                    // Second header line begins
                                    // OSCommerce1|orderId|name|street|suburb|city| and continues
                                    // below with postcode, state, country, telephone, payment
                                    // method and purchase date.
                                    _strOrder = _strOrder + "OSCommerce1" + "|" + DtListSet.Tables[0].Rows[i][0].ToString() + "|" +
                                     DtListSet.Tables[0].Rows[i][1].ToString() + "|" + DtListSet.Tables[0].Rows[i][2].ToString() + "|" +
                                     DtListSet.Tables[0].Rows[i][3].ToString() + "|" + DtListSet.Tables[0].Rows[i][4].ToString() + "|";

                                    _strOrder = _strOrder + DtListSet.Tables[0].Rows[i][5].ToString() + "|" +
                                    DtListSet.Tables[0].Rows[i][6].ToString() + "|" + DtListSet.Tables[0].Rows[i][7].ToString() + "|";

                                    _strOrder = _strOrder + DtListSet.Tables[0].Rows[i][8].ToString() + "|" +
                                     DtListSet.Tables[0].Rows[i][9].ToString() + "|" + DtListSet.Tables[0].Rows[i][10].ToString() + "|";

                                    #region Delivery Service
                                    // Both a null result (no shipping row) and a two-null array
                                    // (tunnel lookup failed) give two empty fields, so the field
                                    // count of the line stays the same.
                                    if (shippingDetails != null)
                                    {
                                        if (shippingDetails[0] == null && shippingDetails[1] == null)
                                        {
                                            _strOrder = _strOrder + string.Empty + "|" +
                                               string.Empty + "|" + DtListSet.Tables[0].Rows[i][11].ToString() + "|";
                                        }
                                        else
                                        {
                                            // Writes value before title, the reverse of their
                                            // order in the array, followed by the order status.
                                            _strOrder = _strOrder + (shippingDetails == null ? string.Empty : shippingDetails[1].ToString()) + "|" +
                                              (shippingDetails == null ? string.Empty : shippingDetails[0].ToString()) + "|" + DtListSet.Tables[0].Rows[i][11].ToString() + "|";
                                        }
                                    }
                                    else
                                    {
                                        _strOrder = _strOrder + string.Empty + "|" +
                                           string.Empty + "|" + DtListSet.Tables[0].Rows[i][11].ToString() + "|";
                                    }
                                    #endregion

                                    // Ends the OSCommerce1 line with the finish date and the
                                    // latest status-history comment.
                                    _strOrder = _strOrder + DtListSet.Tables[0].Rows[i][12].ToString() + "|" + DtListSet.Tables[0].Rows[i][13].ToString();

                                    _strOrder += "\n";

                                    // _strOrder already ends in "\n" and AppendLine adds a line
                                    // break of its own, so blank lines appear between entries in
                                    // the saved text.
                                    _sb.AppendLine(_strOrder);
                                    // Adds the product lines in row order; slots for rows with an
                                    // empty orders_id are still null and are skipped.
                                    foreach (string item1 in lineSegment)
                                    {
                                        if (item1 != null && item1 != string.Empty)
                                            _sb.AppendLine(item1);
                                    }

                                    // Saves the message under the id from the last row, the same
                                    // order id as every other row of this result.
                                    SaveOrder(_sb, DtListSet.Tables[0].Rows[i][0].ToString(), To);

                                    _strOrder = string.Empty;
                                    _sb = new StringBuilder();
                                    // Resets the builders so nothing from this order reaches the
                                    // next one.
                                    lineSegment = new string[DtListSet.Tables[0].Rows.Count];
                                }
                                else
                                {
                                    // Rows before the last only store their product line; nothing
                                    // is saved until the last row.
                                    lineSegment[i] = lineSegment[i] + "OSCommerce2" + "|" + DtListSet.Tables[0].Rows[i][0].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][19].ToString() + "|" + DtListSet.Tables[0].Rows[i][14].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][15].ToString() + "|";
                                    lineSegment[i] = lineSegment[i] + DtListSet.Tables[0].Rows[i][16].ToString() + "|" +
                                            DtListSet.Tables[0].Rows[i][17].ToString() + "|" + DtListSet.Tables[0].Rows[i][18].ToString() + "|" +
                                            orderTotal + "\n";
                                }
                            }
                        }
                        // Cleared after each order so the null check at the top of the next pass
                        // can detect a skipped query.
                        DtListSet = null;
                    }
                    catch (Exception ex)
                    {
                        // Logs the failure of this one order and lets the loop continue with the
                        // next id.
                        StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                        errorLog.BaseStream.Seek(0, SeekOrigin.End);
                        errorLog.WriteLine(ex.Message.ToString());
                        errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                        errorLog.WriteLine("\n------------------------------------------------------------\n");
                        errorLog.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
                return;
            }
            finally
            {
                // Runs on every path after CheckOrderV2 succeeds, so each poll ends without a
                // tunnel and the next one's CheckOrderV2 opens a fresh session.
                if (session != null)
                    session.disconnect();
            }
        }
        /// <summary>
        /// Writes one order to the message database in four steps: insert a message_schema row,
        /// read its new id, insert the order text as a mail_attachment row under that id, and set
        /// the partner's LastUpdatedDate to the save time. It then marks the order as Processing in
        /// the store through UpdatePendingStatus.
        /// </summary>
        private void SaveOrder(StringBuilder sb, string orderId, string tradingPartnerName)
        {
            OdbcConnection myConnection = new OdbcConnection();
            myConnection.ConnectionString = connectionString;
            OdbcCommand myCommand = new OdbcCommand();
            myCommand.Connection = myConnection;

            // Opened outside the try, so a failure to connect reaches the caller's per-order catch
            // instead of the one below.
            myConnection.Open();
            MemoryStream orderfile = null;
            // Attachment name: a fixed "eBay" label, two spaces, the partner name, a space and the
            // order id.
            string fileName = "eBay  " + tradingPartnerName + " " + orderId;
            try
            {
                string filetocompress = sb.ToString();
                // The message text is stored as UTF-8 bytes; the reader below reads back exactly
                // orderfile.Length bytes, the whole buffer.
                orderfile = new MemoryStream(Encoding.UTF8.GetBytes(filetocompress));
                BinaryReader reader = new BinaryReader(orderfile);
                string orderdate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Its name is never used: it binds to the third "?" of the attachment insert only
                // because it is the third parameter added.
                OdbcParameter parameter = new OdbcParameter("parameterName", reader.ReadBytes((int)orderfile.Length));

                // Five placeholders filled in the order below: MessageDate, FromAddress, Subject,
                // TradingPartnerID, MailProtocolId; Status '10' and ReadFlag 0 are fixed in the
                // text.
                string commandInsert = "INSERT INTO message_schema (MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolId) VALUES (?,'10',?,?,0,?,?)";

                myCommand.CommandText = commandInsert;
                // The date is sent as "yyyy-MM-dd HH:mm:ss" text; the same value is later stored
                // as the partner's LastUpdatedDate.
                myCommand.Parameters.AddWithValue("MessageDate", orderdate);
                myCommand.Parameters.AddWithValue("FromAddress", tradingPartnerName ?? string.Empty);
                myCommand.Parameters.AddWithValue("Subject", "Order " + orderId);
                myCommand.Parameters.AddWithValue("TradingPartnerID", tpID ?? string.Empty);
                myCommand.Parameters.AddWithValue("MailProtocolId", mailID ?? string.Empty);
                myCommand.ExecuteNonQuery();
                myCommand.Dispose();

                //Find the MessageID this connection's insert made
                OdbcCommand cmd = new OdbcCommand();
                cmd.Connection = myConnection;
                // MySQL's LAST_INSERT_ID() is kept per connection, so it has to run on the
                // connection that did the insert and before it closes, or it would not return this
                // message's id.
                cmd.CommandText = "SELECT LAST_INSERT_ID()";
                object retVal = cmd.ExecuteScalar();
                cmd.Dispose();
                // The same connection object is reopened for each of the next two statements.
                myConnection.Close();

                String attachmentCommandInsert = string.Empty;
                // The attachment insert text is set only when the id query returned a value.
                if (retVal != null)
                {
                    attachmentCommandInsert = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (?,?,?,'10')";
                }

                OdbcCommand myCommand1 = new OdbcCommand();
                myConnection.Open();
                myCommand1.Connection = myConnection;
                myCommand1.CommandText = attachmentCommandInsert;
                myCommand1.Parameters.AddWithValue("MessageID", retVal);
                myCommand1.Parameters.AddWithValue("AttachName", fileName);
                // Parameters are added in the order of the placeholders: MessageID, AttachName,
                // then the byte content.
                myCommand1.Parameters.Add(parameter);

                myCommand1.ExecuteNonQuery();
                myConnection.Close();
                reader.Close();
                orderfile.Close();

                // Moves the partner's window start to the save time, so the next DoWork queries
                // orders modified from that moment on.
                String updateTradingPartner = " UPDATE trading_partner_schema SET LastUpdatedDate = ? WHERE TradingPartnerID = ?";
                OdbcCommand updateLastUpdatedCommand = new OdbcCommand();
                myConnection.Open();
                updateLastUpdatedCommand.Connection = myConnection;
                updateLastUpdatedCommand.CommandText = updateTradingPartner;
                updateLastUpdatedCommand.Parameters.AddWithValue("LastUpdatedDate", orderdate);
                updateLastUpdatedCommand.Parameters.AddWithValue("TradingPartnerID", tpID ?? string.Empty);
                updateLastUpdatedCommand.ExecuteNonQuery();
                updateLastUpdatedCommand.Dispose();
                myConnection.Close();

                // Runs only after all three database writes succeed; an earlier failure skips both
                // the timestamp update and the status change.
                UpdatePendingStatus(orderId);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller goes on with the next order.
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
            }
        }
        /// <summary>
        /// Finds the id of the store status named 'Processing' and sets the given order's
        /// orders_status to it, returning true on success. In tunnel mode it opens a new SSH
        /// session and forward and stores it in the session field, which the following orders'
        /// queries then use.
        /// </summary>
        public bool UpdatePendingStatus(string orderID)
        {
            MySqlConnection conn;
            MySqlCommand myCmd;

            conn = new MySqlConnection();
            myCmd = new MySqlCommand();
            try
            {
                if (!string.IsNullOrEmpty(sshHostName))
                {
                    int port = 22;
                    #region using tunnelling
                    try
                    {
                        // Overwrites the shared session; the session GetOrderByTradingPartner was
                        // using is no longer held by the field.
                        session = jsch.getSession(sshUserName, sshHostName, port);
                        session.setHost(sshHostName);
                        session.setPassword(sshPassword);
                        UserInfo ui = new MyUserInfo();
                        session.setUserInfo(ui);
                        session.connect();
                        session.setPortForwardingL(Convert.ToInt32(dbPort), dbHostName, Convert.ToInt32(sshPortNo));
                        if (session.isConnected())
                        {
                            try
                            {
                                conn = new MySqlConnection();
                                myCmd = new MySqlCommand();
                                conn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                                conn.Open();
                                #region Get the Order status id for Processing

                                myCmd = new MySqlCommand();
                                myCmd.Connection = conn;
                                // Reads from dbPrefix + "order_status" by the name 'Processing'.
                                myCmd.CommandText = " SELECT order_status_id FROM " + dbPrefix.Trim() + "order_status WHERE order_status_name = 'Processing'";
                                MySqlDataReader MRead = myCmd.ExecuteReader();
                                // Stays 0 when no row matches; if several match, the last one read
                                // wins.
                                int statusId = 0;

                                while (MRead.Read())
                                {
                                    statusId = Convert.ToInt32(MRead[0].ToString());
                                }
                                MRead.Close();
                                myCmd.Dispose();
                                conn.Close();

                                #endregion

                                #region Update the order status

                                conn = new MySqlConnection();
                                myCmd = new MySqlCommand();
                                conn.ConnectionString = "Server=localhost;Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                                conn.Open();
                                myCmd = new MySqlCommand();
                                myCmd.Connection = conn;
                                // The status id is written into the SQL text as an integer and the
                                // order id is bound as a parameter; with no 'Processing' row the
                                // order's status becomes 0.
                                myCmd.CommandText = "UPDATE " + dbPrefix.Trim() + "orders SET orders_status = " + statusId + " WHERE orders_id = @orderID";
                                myCmd.Parameters.AddWithValue("@orderID", orderID);
                                myCmd.ExecuteNonQuery();
                                myCmd.Dispose();
                                conn.Close();
                                #endregion

                                // Returns with the tunnel still open; the finally in
                                // GetOrderByTradingPartner disconnects it after the loop.
                                return true;
                            }
                            catch (System.Net.Sockets.SocketException so)
                            {
                                session.disconnect();
                                System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                                System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                                swErrorwriter.WriteLine(so.Message + "\n Socket Exception.Please try again.");
                                swErrorwriter.Close();
                                fiWrite.Close();
                                return false;
                            }
                            catch (Exception ex)
                            {
                                session.disconnect();
                                System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                                System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                                swErrorwriter.WriteLine(ex.Message);
                                swErrorwriter.Close();
                                fiWrite.Close();
                                return false;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failure while opening the session or forward: the session is closed and
                        // false is returned.
                        session.disconnect();
                        System.IO.FileStream fiWrite = new System.IO.FileStream(String.Empty, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                        System.IO.StreamWriter swErrorwriter = new System.IO.StreamWriter(fiWrite);
                        swErrorwriter.WriteLine(ex.Message);
                        swErrorwriter.Close();
                        fiWrite.Close();
                        return false;
                    }
                    #endregion
                }
                else
                {
                    // Direct mode runs the status lookup and the update over two separate
                    // connections built from the same string.
                    conn = new MySqlConnection();
                    string conString = string.Empty;
                    if (dbPort == string.Empty || dbPort == "3306")
                    {
                        conString = "Server=" + dbHostName + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    else
                    {
                        conString = "Server=" + dbHostName + ";Port=" + dbPort + ";User id=" + dbUserName + ";Pwd=" + dbPassword + ";Database=" + dbName + ";Connection Timeout = 30;";
                    }
                    conn.ConnectionString = conString;
                    myCmd = new MySqlCommand();
                    myCmd.Connection = conn;
                    conn.Open();

                    #region Get the Order status id for Processing

                    myCmd.CommandText = "SELECT order_status_id FROM " + dbPrefix.Trim() + "order_status WHERE order_status_name = 'Processing'";
                    MySqlDataReader MRead = myCmd.ExecuteReader();
                    int statusId = 0;

                    while (MRead.Read())
                    {
                        statusId = Convert.ToInt32(MRead[0].ToString());
                    }
                    MRead.Close();
                    myCmd.Dispose();
                    conn.Close();

                    #endregion

                    #region Update the order status

                    conn = new MySqlConnection();
                    myCmd = new MySqlCommand();
                    // Reuses the string built above, so both statements go to the same host, port
                    // and database.
                    conn.ConnectionString = conString;
                    conn.Open();
                    myCmd = new MySqlCommand();
                    myCmd.Connection = conn;
                    // Same update as the tunnel branch; statusId is 0 when no 'Processing' row
                    // exists.
                    myCmd.CommandText = "UPDATE " + dbPrefix.Trim() + "orders SET orders_status = " + statusId + " WHERE orders_id = @orderID";
                    myCmd.Parameters.AddWithValue("@orderID", orderID);
                    myCmd.ExecuteNonQuery();
                    myCmd.Dispose();
                    conn.Close();
                    #endregion

                    return true;
                }
            }
            catch (Exception ex)
            {
                StreamWriter errorLog = new StreamWriter(new FileStream(String.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                errorLog.BaseStream.Seek(0, SeekOrigin.End);
                errorLog.WriteLine(ex.Message.ToString() + "\n\n" + ex.StackTrace.ToString());
                errorLog.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                errorLog.WriteLine("\n------------------------------------------------------------\n");
                errorLog.Close();
                return false;
            }
            // Reached only in tunnel mode when the new session reports not connected after
            // connect.
            return false;
        }

        /// <summary>
        /// Answers JSch's interactive callbacks during session.connect(); the password itself comes
        /// from session.setPassword, not from this class.
        /// </summary>
        public class MyUserInfo : UserInfo
        {
            /// <summary>
            /// Not assigned in this class, so getPassword returns null.
            /// </summary>
            String passwd;
            public String getPassword() { return passwd; }
            public bool promptYesNo(String str)
            {
                // Returns true to every yes/no question the SSH library asks, so connect goes
                // ahead without waiting for input.
                return true;
            }

            /// <summary>
            /// Returns null, so no key passphrase is supplied.
            /// </summary>
            public String getPassphrase() { return null; }
            public bool promptPassphrase(String message) { return true; }

            /// <summary>
            /// Returns true without collecting anything; the password given to setPassword is the
            /// one sent.
            /// </summary>
            public bool promptPassword(String message) { return true; }
            public void showMessage(String message)
            {
            }
        }
    }
}
