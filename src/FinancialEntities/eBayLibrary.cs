/*
 * Talks to eBay's XML Trading API over HTTPS and turns a seller's transactions into stored order
 * messages for a trading partner. Sign-in takes two steps. First, GetSessionID gets a session ID
 * from GetSession and opens the eBay sign-in page in a browser. Then GetEBayAuthToken exchanges
 * that session ID for a token kept in the instance. GetOrderByTradingPartner fetches recently
 * modified transactions: those without a containing order ID go straight to SaveOrder, and the
 * rest go into a 24-column table that GetMultipleSku groups by order before calling SaveOrder once
 * per group. SaveOrder writes the pipe-delimited order text as a message row, an attachment row
 * and a partner timestamp through ODBC, and CompleteSale reports shipment tracking back to eBay.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using DBConnection;
using SQLQueries;
using TransactionImporter;
namespace FinancialEntities
{
    /// <summary>
    /// Holds the eBay settings and token, and implements each eBay call used here. GetInstance
    /// hands out one shared object, but the public constructor still allows separate instances,
    /// each with its own token field. Each request is built as a string, sent as UTF-8 with
    /// developer, application and certificate headers chosen for sandbox or production, and posted
    /// with a 150-second timeout.
    /// </summary>
    public class eBayLibrary : General
    {
        #region Properties

        private string version;
        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        private string appId;
        public string AppID
        {
            get { return appId; }
            set { appId = value; }
        }

        private string devId;
        public string DevID
        {
            get { return devId; }
            set { devId = value; }
        }

        private string certificateId;
        public string CertificateID
        {
            get { return certificateId; }
            set { certificateId = value; }
        }

        private int siteId;
        public int SiteID
        {
            get { return siteId; }
            set { siteId = value; }
        }

        private string serverId;
        public string ServerID
        {
            get { return serverId; }
            set { serverId = value; }
        }

        private string itemMapping;
        public string ItemMapping
        {
            get { return itemMapping; }
            set { itemMapping = value; }
        }

        /// <summary>
        /// Filled by GetEBayAuthToken when FetchToken succeeds, and returned from that method. An
        /// Errors reply leaves it unchanged, so that method then returns whatever token was held
        /// before, or null on an instance that never had one.
        /// </summary>
        private string eBayAuthToken;
        public string EBayAuthToken
        {
            get { return eBayAuthToken; }
            set { eBayAuthToken = value; }
        }

        private DateTime lastUpdated;
        public DateTime LastUpdated
        {
            get { return lastUpdated; }
            set { lastUpdated = value; }
        }
        #endregion
        /// <summary>
        /// The instance created by the first GetInstance call and returned by every later one.
        /// </summary>
        static eBayLibrary m_eBay;
        private string[] orderIDArray;
        public eBayLibrary()
        { }

        /// <summary>
        /// Creates the shared instance only on the first call; later calls get the same object. A
        /// token stored through one caller is therefore visible to every other caller that goes
        /// through GetInstance.
        /// </summary>
        public static eBayLibrary GetInstance()
        {
            if (m_eBay == null)
            {
                m_eBay = new eBayLibrary();
            }
            return m_eBay;

        }

        /// <summary>
        /// Get eBay Session ID
        /// </summary>
        /// <param name="userName">User Name</param>
        /// <param name="password">Password</param>
        public string GetSessionID(string userName, string password, string eBayType)
        {
            // An exception from GetSession (it has no catch of its own), from parsing its reply,
            // or from starting the browser lands in the catch below. That catch logs it and
            // returns an empty string, the same value used when no session was granted.
            try
            {
                // The sign-in name is chosen by an exact, case-sensitive match on "SandBox" or
                // "Production". Any other eBayType leaves it empty, and the empty value is still
                // passed on to GetSession.
                string runame = string.Empty;
                if (eBayType == "SandBox")
                   {
                    runame = "YOUR_SANDBOX_RUNAME";
                   }
                else if (eBayType == "Production")
                    {
                    runame = "YOUR_PRODUCTION_RUNAME";
                   }
                // GetSession returns the session ID, or an empty string when the network call
                // fails or eBay answers with an Errors element. In both of those cases no browser
                // is opened.
                string sessionID = GetSession(runame, eBayType);
            
                if (string.IsNullOrEmpty(sessionID))
                {
                    return string.Empty;
                }
                else
                {
                    // The sign-in site is picked by comparing with "Production", while GetSession
                    // picks its endpoint by comparing with "SandBox". For the two expected values
                    // they agree. For any other value the session comes from the production
                    // endpoint but the browser opens the sandbox sign-in.
                    if (eBayType == "Production")
                    {

                        // The message box is modal, so the browser is started only after the user
                        // closes it.
                        MessageBox.Show("Please sign in eBay site with your Production Username and password for varification of Production account.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Starts IExplore.exe on eBay's sign-in page, passing the sign-in name and
                        // the new session ID as query values. The user signs in there, and the
                        // same session ID is what GetEBayAuthToken later sends in its FetchToken
                        // request.
                        System.Diagnostics.Process.Start("IExplore.exe", "https://signin.ebay.com/ws/eBayISAPI.dll?SignIn&runame=" + runame + "&SessID=" + sessionID);
                    }
                    else
                    {
                        MessageBox.Show("Please sign in eBay site with your SandBox Username and password for varification of SandBox account.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        System.Diagnostics.Process.Start("IExplore.exe", "https://signin.sandbox.ebay.com/ws/eBayISAPI.dll?SignIn&runame=" + runame + "&SessID=" + sessionID);
                    }
                    // The caller keeps this value and hands it to GetEBayAuthToken once the user
                    // has finished signing in.
                    return sessionID;
                }
            }
            catch (Exception Ex)
            {
                // Message and stack trace are logged as two separate entries, and the empty return
                // tells the caller that no session is available.
                CommonUtilities.WriteErrorLog(Ex.Message.ToString());
                CommonUtilities.WriteErrorLog(Ex.StackTrace.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Get eBay Authentication Token
        /// </summary>
        /// <param name="sessionID">Session ID</param>
        public string GetEBayAuthToken(string sessionID, string eBayType)
        {
            // Exchanges a session ID from GetSessionID for an auth token with the FetchToken call.
            // Network failures and malformed replies give an empty string. An eBay Errors reply is
            // written to the console, and the method then returns the current value of the token
            // field.
            try
            {
                // The session ID is inserted between the tags as given. The body's Version 551
                // matches the compatibility level sent in the header below.
                string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" + "<FetchTokenRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                "<Version>551</Version>" +
                "<SessionID>" + sessionID + "</SessionID>" +
                "</FetchTokenRequest>";

                // The buffer is sized with GetByteCount, not the string length, because UTF-8 uses
                // two or more bytes for non-ASCII characters: an "é" adds one character but two
                // bytes. ContentLength below is taken from this array, so the header and the bytes
                // written agree.
                byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
                Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);

                HttpWebRequest webRequest = null;
                // Only exactly "SandBox" selects the sandbox endpoint; every other value,
                // "Production" included, goes to production. A null eBayType throws here and ends
                // in the outer catch with an empty result.
                if (eBayType.Equals("SandBox"))
                {
                    webRequest = (HttpWebRequest) WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
                }
                else
                {
                    webRequest = (HttpWebRequest) WebRequest.Create("https://api.ebay.com/ws/api.dll");
                }
                webRequest.Method = "POST";
                webRequest.ContentType = "text/xml";
                webRequest.ContentLength = requestBytes.Length;

                // The application and certificate names must belong to the same environment as the
                // endpoint chosen above, so both choices use the same test on eBayType.
                if (eBayType.Equals("SandBox"))
                {
                    webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                    webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
                    webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
                }
                else
                {
                    webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                    webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
                    webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
                }
                // Level 551 is also sent by SetRuName and GetRuName, while GetSession,
                // GetOrderByTradingPartner and CompleteSale send 647. Every call here uses site 0.
                webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 551");
                webRequest.Headers.Add("X-EBAY-API-CALL-NAME: FetchToken");
                webRequest.Headers.Add("X-EBAY-API-SITEID: 0");

                // 150000 milliseconds is 150 seconds. HttpWebRequest applies this limit to getting
                // the request stream and to GetResponse; when it runs out, a WebException with
                // status Timeout is thrown.
                webRequest.Timeout = 150000;
                Stream requestStream = null;

                try
                {
                    // The body must be fully written and its stream closed before GetResponse,
                    // which completes the request and waits for the reply. The same variable is
                    // then reused to hold the response stream.
                    requestStream = webRequest.GetRequestStream();
                    requestStream.Write(requestBytes, 0, requestBytes.Length);
                    requestStream.Close();

                    requestStream = webRequest.GetResponse().GetResponseStream();
                }
                catch (WebException Ex)
                {
                    // Timeouts and other web errors are told apart only for the console text; both
                    // end with an empty result.
                    if (Ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Request Timed-Out.");
                    }
                    else
                    {
                        Console.WriteLine(Ex.Message);
                    }

                    Console.WriteLine("Press Enter to Continue...");
                    // Waits for a line on standard input before returning the empty string.
                    Console.ReadLine();
                    return string.Empty;
                }
                StreamReader reader = new StreamReader(requestStream);
                XmlDocument xmlDocument = new XmlDocument();
                // The whole reply is read as text first. LoadXml throws on a body that is not
                // well-formed XML, which the outer catch turns into an empty result.
                xmlDocument.LoadXml(reader.ReadToEnd());
                reader.Close();
                requestStream.Close();

                // Indexing by element name gives null when the root is not FetchTokenResponse, and
                // the next line then throws into the outer catch.
                XmlNode getSessionResponse = xmlDocument["FetchTokenResponse"];
                // Only the first Errors child is read. A warning-level Errors element also takes
                // this branch, so no token is read from that reply.
                if (getSessionResponse["Errors"] != null)
                {
                    String eBayErrorCode = getSessionResponse["Errors"]["ErrorCode"].InnerText;
                    String eBayErrorShortMessage = getSessionResponse["Errors"]["ShortMessage"].InnerText;
                    String eBayErrorLongMessage = getSessionResponse["Errors"]["LongMessage"].InnerText;
                    Console.WriteLine(eBayErrorCode + " ERROR: " + eBayErrorShortMessage);
                    Console.WriteLine(eBayErrorLongMessage + "\n");
                }
                else
                {
                    eBayAuthToken = getSessionResponse["eBayAuthToken"].InnerText;

                }
                return eBayAuthToken;
            }
            catch (Exception Ex)
            {
                CommonUtilities.WriteErrorLog(Ex.Message.ToString());
                CommonUtilities.WriteErrorLog(Ex.StackTrace.ToString());
                return string.Empty;
            }
        }
        /// <summary>
        /// Get eBay SessionID
        /// </summary>
        public string GetSession(string ruName, string eBayType)
        {
            // Asks eBay for a new session ID for the given sign-in name. Unlike GetEBayAuthToken,
            // it has no outer catch: a null ruName, a malformed reply or a missing element throws
            // to the caller, and GetSessionID catches and logs it. Trim removes surrounding spaces
            // from the name before it is embedded.
            string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" + "<GetSessionIDRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                    "<RuName>" + ruName.Trim() + "</RuName>" +
                                    "</GetSessionIDRequest>";

            byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
            Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);

            HttpWebRequest webRequest = null;
            if (eBayType.Equals("SandBox"))
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            }
            else
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            }
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.ContentLength = requestBytes.Length;

            if (eBayType.Equals("SandBox"))
            {
            webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
            webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
            webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
            }
            else
            {
            webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
            webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
            webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
            }
           
            // This call sends compatibility level 647, while the FetchToken request that later
            // uses the session sends 551. Each header only has to match its own request.
            webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 647");
            webRequest.Headers.Add("X-EBAY-API-CALL-NAME: GetSessionID");
            webRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            webRequest.Timeout = 150000;
            Stream requestStream = null;
            try
            {
                requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
                requestStream = webRequest.GetResponse().GetResponseStream();
            }
            catch (WebException)
            {
                // Any WebException, timeout included, gives an empty string without logging.
                // GetSessionID reads that as no session and opens no browser.
                return string.Empty;
            }
            StreamReader reader = new StreamReader(requestStream);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(reader.ReadToEnd());
            reader.Close();
            requestStream.Close();

            XmlNode getSessionResponse = xmlDocument["GetSessionIDResponse"];
            // Despite its name, this local holds the session ID read from the reply. It stays
            // empty when eBay answers with Errors, which the caller treats as failure.
            string runame = string.Empty;
            // eBay's error code and messages go only to the console here; nothing is written to
            // the error log.
            if (getSessionResponse["Errors"] != null)
            {
                String eBayErrorCode = getSessionResponse["Errors"]["ErrorCode"].InnerText;
                String eBayErrorShortMessage = getSessionResponse["Errors"]["ShortMessage"].InnerText;
                String eBayErrorLongMessage = getSessionResponse["Errors"]["LongMessage"].InnerText;
                Console.WriteLine(eBayErrorCode + " ERROR: " + eBayErrorShortMessage);
                Console.WriteLine(eBayErrorLongMessage + "\n");
            }
            else
            {
                runame = getSessionResponse["SessionID"].InnerText;
            }
            return runame;
        }


        /// <summary>
        /// Registers the sign-in name, its accept and reject pages, and FetchToken as the token
        /// return method through SetReturnURL, authenticated by user name and password. It returns
        /// an empty string on a network error and the exact short message when eBay reports invalid
        /// credentials. In every other case it returns the fixed sign-in name, including when eBay
        /// reports some other error.
        /// </summary>
        public string SetRuName(string username, string password, string eBayType)
        {
            // Credentials and the AuthenticationEntry travel in one body. Action Add asks eBay to
            // add this entry, and the display name and Desktop Client type describe the
            // application to eBay.
            string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" +
                                 "<SetReturnURLRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                 "<RequesterCredentials>" +
                                 "<Username>" + username + "</Username>" +
                                 "<Password>" + password + "</Password>" +
                                 "</RequesterCredentials>" +
                                 "<Version>551</Version>" +
                                 "<AuthenticationEntry>" +
                                 "<AcceptURL>https://arribada.ebay.com/aw-secure/auth_auth_thanks.html</AcceptURL>" +
                                 "<RejectURL>https://arribada.ebay.com/aw-secure/auth_auth_cancel.html</RejectURL>" +
                                 "<RuName>YOUR_RUNAME</RuName>" +
                                 "<TokenReturnMethod>FetchToken</TokenReturnMethod>" +
                                 "</AuthenticationEntry>" +
                                 "<ApplicationDisplayName>Axis 5 Application</ApplicationDisplayName>" +
                                 "<ApplicationType>Desktop Client</ApplicationType>" +
                                 "<Action>Add</Action>" +
                                 "</SetReturnURLRequest>";

            byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
            Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);

            HttpWebRequest webRequest = null;
            if (eBayType.Equals("SandBox"))
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            }
            else
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            }
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.ContentLength = requestBytes.Length;

            if (eBayType.Equals("SandBox"))
            {
                webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
                webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
            }
            else
            {
                webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
                webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
            }
            webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 551");
            webRequest.Headers.Add("X-EBAY-API-CALL-NAME: SetReturnURL");
            webRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            webRequest.Timeout = 150000;
            Stream requestStream = null;

            try
            {
                requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
                requestStream = webRequest.GetResponse().GetResponseStream();
            }
            catch (WebException)
            {
                // A network failure returns an empty string without logging, which the caller can
                // tell apart from both the sign-in name and the invalid-credentials text.
                return string.Empty;
            }
            StreamReader reader = new StreamReader(requestStream);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(reader.ReadToEnd());
            reader.Close();
            requestStream.Close();

            XmlNode getSessionResponse = xmlDocument["SetReturnURLResponse"];
            // Returned when eBay reports no error, or an error other than invalid credentials.
            string runame = "YOUR_RUNAME";
            if (getSessionResponse["Errors"] != null)
            {
                String eBayErrorCode = getSessionResponse["Errors"]["ErrorCode"].InnerText;
                String eBayErrorShortMessage = getSessionResponse["Errors"]["ShortMessage"].InnerText;
                String eBayErrorLongMessage = getSessionResponse["Errors"]["LongMessage"].InnerText;
                // Unlike the console output in GetSession and GetRuName, these error parts go to
                // the error log as three separate entries.
                CommonUtilities.WriteErrorLog(eBayErrorCode);
                CommonUtilities.WriteErrorLog(eBayErrorShortMessage);
                CommonUtilities.WriteErrorLog(eBayErrorLongMessage);
                // Exact, case-sensitive match on eBay's short message. Any other wording, even a
                // change in punctuation, falls through and returns the fixed sign-in name.
                if (eBayErrorShortMessage == "Invalid user name or password.")
                {
                    return eBayErrorShortMessage;
                }
                
            }
            return runame;
        }

        /// <summary>
        /// Get RuName Codeform eBay for validating UserName and Password.
        /// </summary>
        public string GetRuName(string username, string password, string eBayType)
        {
            // Reads the sign-in name settings back with GetReturnURL, using user name and
            // password. Any Errors reply only goes to the console. Whenever a reply arrives, the
            // value returned is the fixed sign-in name, whatever the reply said; after a network
            // failure it is an empty string.
            string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" +
                                    "<GetReturnURLRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                    "<RequesterCredentials>" +
                                    "<Username>" + username + "</Username>" +
                                    "<Password>" + password + "</Password>" +
                                    "</RequesterCredentials>" +
                                    "<Version>551</Version>" + "</GetReturnURLRequest>";

            byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
            Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);
            HttpWebRequest webRequest = null;
            if (eBayType.Equals("SandBox"))
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            }
            else
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            }
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.ContentLength = requestBytes.Length;

            if (eBayType.Equals("SandBox"))
            {
                webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
                webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
            }
            else
            {
                webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
                webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
                webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
            }
            webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 551");
            webRequest.Headers.Add("X-EBAY-API-CALL-NAME: GetReturnURL");
            webRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            webRequest.Timeout = 150000;
            Stream requestStream = null;

            try
            {
                requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
                requestStream = webRequest.GetResponse().GetResponseStream();
            }
            catch (WebException Ex)
            {
                if (Ex.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Request Timed-Out.");
                }
                else
                {
                    Console.WriteLine(Ex.Message);
                }

                Console.WriteLine("Press Enter to Continue...");
                Console.ReadLine();
                return string.Empty;
            }
            // There is no surrounding catch here, so a malformed reply, or an Errors element
            // missing ErrorCode, ShortMessage or LongMessage, throws to the caller.
            StreamReader reader = new StreamReader(requestStream);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(reader.ReadToEnd());
            reader.Close();
            requestStream.Close();

            XmlNode getSessionResponse = xmlDocument["GetReturnURLResponse"];
            string runame = "YOUR_RUNAME";
            if (getSessionResponse["Errors"] != null)
            {
                String eBayErrorCode = getSessionResponse["Errors"]["ErrorCode"].InnerText;
                String eBayErrorShortMessage = getSessionResponse["Errors"]["ShortMessage"].InnerText;
                String eBayErrorLongMessage = getSessionResponse["Errors"]["LongMessage"].InnerText;
                Console.WriteLine(eBayErrorCode + " ERROR: " + eBayErrorShortMessage);
                Console.WriteLine(eBayErrorLongMessage + "\n");
               
            }
            return runame;
        }

        /// <summary>
        /// Get eBay orders with tradingPartner Name
        /// </summary>
        /// <returns>message text</returns>
        public string GetOrderByTradingPartner(DateTime updatedDate, string eBayToken, string tradingPartnerName)
        {
            // Downloads the seller's transactions and saves them as order messages for
            // tradingPartnerName. A transaction without a containing order ID is saved as soon as
            // it has been parsed. Transactions with one become rows of dataTable and are grouped
            // by order in GetMultipleSku after the walk ends.
            string messageLine = string.Empty;
            string parseError = string.Empty;

            // This local, not the field with the same name, is what the parser below fills.
            string[] orderIDArray = null;
            StringBuilder messageText = new StringBuilder();

            // ModTimeFrom is updatedDate minus five minutes, converted to UTC; ModTimeTo is the
            // current UTC time, and both carry a literal T and Z. A local 10:00:00 on a UTC+2
            // machine gives 07:55:00.000Z. The overlap fetches again any transaction changed in
            // the five minutes before updatedDate.
            string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" +
                                    "<GetSellerTransactionsRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                    "<RequesterCredentials>" +
                                    "<eBayAuthToken>" + eBayToken + "</eBayAuthToken>" +
                                    "</RequesterCredentials>" +
                                    "<IncludeContainingOrder>1</IncludeContainingOrder>" +
                                    "<ModTimeFrom>" + updatedDate.AddMinutes(-5).ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeFrom>" +
                                    "<ModTimeTo>" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ModTimeTo>" +
                                    "</GetSellerTransactionsRequest>";

            byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
            Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);

            // This call always uses the production endpoint and production credentials; the method
            // takes no eBayType.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.ContentLength = requestBytes.Length;

            webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
            webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
            webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
            webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 647");
            webRequest.Headers.Add("X-EBAY-API-CALL-NAME: GetSellerTransactions");
            webRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            webRequest.Timeout = 150000;
            Stream requestStream = null;
            try
            {
                requestStream = webRequest.GetRequestStream();
                requestStream.Write(requestBytes, 0, requestBytes.Length);
                requestStream.Close();
                requestStream = webRequest.GetResponse().GetResponseStream();
            }
            catch (WebException Ex)
            {
                // The exception message becomes the result, so the caller sees a non-empty string;
                // nothing is parsed or saved.
                CommonUtilities.WriteErrorLog(Ex.Message.ToString());
                CommonUtilities.WriteErrorLog(Ex.StackTrace.ToString());
                return Ex.Message;
            }

            StreamReader reader = new StreamReader(requestStream);
            XmlDocument xmlDocument = new XmlDocument();
            // Receives only transactions that carry a ContainingOrder OrderID; this is the table
            // GetMultipleSku sorts and groups.
            System.Data.DataTable dataTable = new System.Data.DataTable();
            xmlDocument.LoadXml(reader.ReadToEnd());
            reader.Close();
            requestStream.Close();

            XmlNode getSellerTransactionsResponse = xmlDocument["GetSellerTransactionsResponse"];

            // Only the first Errors element is read. On an eBay error nothing is parsed or saved;
            // a warning-level one does not stop the data from being read.
            if (getSellerTransactionsResponse["Errors"] != null && (getSellerTransactionsResponse["Errors"]["SeverityCode"] == null || getSellerTransactionsResponse["Errors"]["SeverityCode"].InnerText != "Warning"))
            {
                String eBayErrorCode = getSellerTransactionsResponse["Errors"]["ErrorCode"].InnerText;
                String eBayErrorShortMessage = getSellerTransactionsResponse["Errors"]["ShortMessage"].InnerText;
                String eBayErrorLongMessage = getSellerTransactionsResponse["Errors"]["LongMessage"].InnerText;
                CommonUtilities.WriteErrorLog(eBayErrorCode + "\n " + eBayErrorShortMessage);
                CommonUtilities.WriteErrorLog(eBayErrorCode + "\n " + eBayErrorLongMessage);
                return eBayErrorLongMessage;
            }
            try
            {
                // Column order is a contract. dtRow below fills the row by the same indexes, and
                // GetMultipleSku and GetMultipleOrderID read by number: 0 order ID, 1 amount paid,
                // 18 sales record number, 19 item ID, 23 transaction price. Each column has the
                // default string type, so all values are stored as text.
                dataTable.Columns.Add("orderID");
                dataTable.Columns.Add("amountPaid");
                dataTable.Columns.Add("buyerUserID");
                dataTable.Columns.Add("createdTime");
                dataTable.Columns.Add("shippedTime");
                dataTable.Columns.Add("shippingAddressName");
                dataTable.Columns.Add("shippingAddressPhone");
                dataTable.Columns.Add("shippingAddressStreet1");
                dataTable.Columns.Add("shippingAddressStreet2");
                dataTable.Columns.Add("shippingAddressCityName");
                dataTable.Columns.Add("shippingAddressStateOrProvince");
                dataTable.Columns.Add("shippingAddressPostalCode");
                dataTable.Columns.Add("shippingAddressCountryName");
                dataTable.Columns.Add("shippingDetailsInsuranceFee");
                dataTable.Columns.Add("shippingDetailsServiceOptionShippingServiceCost");
                dataTable.Columns.Add("shippingDetailsServiceOptionShippingInsuranceCost");
                dataTable.Columns.Add("shippingDetailsServiceOptionShippingServiceAdditionalCost");
                dataTable.Columns.Add("shippingAdjustmentAmount");
                dataTable.Columns.Add("sellingManagerSalesRecordId");
                dataTable.Columns.Add("itemId");
                dataTable.Columns.Add("sku");
                dataTable.Columns.Add("title");
                dataTable.Columns.Add("quantityPurchased");
                dataTable.Columns.Add("transactionPrice");

                // The document's top level holds the XML declaration and the response root. The
                // declaration has no children, so only TransactionArray elements directly under
                // the root are reached.
                foreach (var item in xmlDocument.ChildNodes)
                {
                    foreach (XmlNode node in ((XmlNode)item).ChildNodes)
                    {
                        if (node.Name.Equals("TransactionArray"))
                        {
                            foreach (XmlNode subNode in node.ChildNodes)
                            {
                                // Every field is reset for each child of TransactionArray, so
                                // values never carry over from one transaction to the next.
                                string orderID = string.Empty;
                                string amountPaid = string.Empty;
                                string buyeruserID = string.Empty;
                                string createdTime = string.Empty;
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
                                string itemID = string.Empty;
                                string sku = string.Empty;
                                string title = string.Empty;
                                string quantityPurchased = string.Empty;
                                string transactionPrice = string.Empty;

                                object[] dtRow = new object[24];

                                if (subNode.Name.Equals("Transaction"))
                                {
                                    // Sized by the transaction's number of child elements, but
                                    // step rises at most once per transaction, so only the first
                                    // slot is ever filled.
                                    orderIDArray = new string[subNode.ChildNodes.Count];

                                    int step = 0;
                                    // Children are read in document order. An element name that
                                    // appears more than once keeps its last value, and a missing
                                    // one leaves its field empty.
                                    foreach (XmlNode subNode1 in subNode.ChildNodes)
                                    {
                                        // The adjustment amount ends up in column 17 and as the
                                        // last field of the summary line.
                                        if (subNode1.Name.Equals("AdjustmentAmount"))
                                        {
                                            shippingAdjustmentAmount = subNode1.InnerText;
                                        }
                                        if (subNode1.Name.Equals("Buyer"))
                                        {
                                            foreach (XmlNode subNode2 in subNode1.ChildNodes)
                                            {
                                                if (subNode2.Name.Equals("UserID"))
                                                {
                                                    buyeruserID = subNode2.InnerText;
                                                }
                                                // The shipping address is taken from Buyer, then
                                                // BuyerInfo, then ShippingAddress; the buyer's user
                                                // ID is read directly under Buyer.
                                                if (subNode2.Name.Equals("BuyerInfo"))
                                                {
                                                    foreach (XmlNode subNode3 in subNode2.ChildNodes)
                                                    {
                                                        if (subNode3.Name.Equals("ShippingAddress"))
                                                        {
                                                            foreach (XmlNode subNode4 in subNode3.ChildNodes)
                                                            {
                                                                if (subNode4.Name.Equals("Name"))
                                                                {
                                                                    shippingAddressName = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("Phone"))
                                                                {
                                                                    shippingAddressPhone = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("Street1"))
                                                                {
                                                                    shippingAddressStreet1 = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("Street2"))
                                                                {
                                                                    shippingAddressStreet2 = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("CityName"))
                                                                {
                                                                    shippingAddressCityName = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("StateOrProvince"))
                                                                {
                                                                    shippingAddressStateOrProvince = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("PostalCode"))
                                                                {
                                                                    shippingAddressPostalCode = subNode4.InnerText;
                                                                }
                                                                if (subNode4.Name.Equals("CountryName"))
                                                                {
                                                                    shippingAddressCountryName = subNode4.InnerText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Converted amounts are kept as text and not checked here;
                                        // only GetMultipleSku later converts transaction prices to
                                        // numbers.
                                        if (subNode1.Name.Equals("ConvertedAmountPaid"))
                                        {
                                            amountPaid = subNode1.InnerText;
                                        }
                                        if (subNode1.Name.Equals("CreatedDate"))
                                        {
                                            createdTime = subNode1.InnerText;
                                        }
                                        if (subNode1.Name.Equals("ShippedTime"))
                                        {
                                            shippedTime = subNode1.InnerText;
                                        }
                                        // The sales record number is first read from the
                                        // transaction's own ShippingDetails.
                                        if (subNode1.Name.Equals("ShippingDetails"))
                                        {
                                            foreach (XmlNode subNode2 in subNode1.ChildNodes)
                                            {
                                                if (subNode2.Name.Equals("InsuranceFee"))
                                                {
                                                    shippingDetailsInsuranceFee = subNode2.InnerText;
                                                }
                                                if (subNode2.Name.Equals("SellingManagerSalesRecordNumber"))
                                                {
                                                    sellingManagerSalesRecordId = subNode2.InnerText;
                                                }
                                            }
                                        }
                                        // A sales record number inside ContainingOrder overwrites
                                        // the transaction-level one, so all rows of one order
                                        // carry the order's record number.
                                        if (subNode1.Name.Equals("ContainingOrder"))
                                        {
                                            foreach (XmlNode subNode3 in subNode1.ChildNodes)
                                            {
                                                if (subNode3.Name.Equals("ShippingDetails"))
                                                {
                                                    foreach (XmlNode subNode4 in subNode3.ChildNodes)
                                                    {
                                                        if (subNode4.Name.Equals("SellingManagerSalesRecordNumber"))
                                                        {
                                                            sellingManagerSalesRecordId = subNode4.InnerText;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        if (subNode1.Name.Equals("Item"))
                                        {
                                            foreach (XmlNode subNode2 in subNode1.ChildNodes)
                                            {
                                                if (subNode2.Name.Equals("ItemID"))
                                                {
                                                    itemID = subNode2.InnerText;
                                                }
                                                if (subNode2.Name.Equals("SKU"))
                                                {
                                                    sku = subNode2.InnerText;
                                                }
                                                if (subNode2.Name.Equals("Title"))
                                                {
                                                    title = subNode2.InnerText;
                                                }
                                            }
                                        }
                                        if (subNode1.Name.Equals("QuantityPurchased"))
                                        {
                                            quantityPurchased = subNode1.InnerText;
                                        }
                                        if (subNode1.Name.Equals("ConvertedTransactionPrice"))
                                        {
                                            transactionPrice = subNode1.InnerText;
                                        }
                                        // The three selected shipping service costs fill columns
                                        // 14 to 16 and the matching summary fields.
                                        if (subNode1.Name.Equals("ShippingServiceSelected"))
                                        {
                                            foreach (XmlNode subNode2 in subNode1.ChildNodes)
                                            {
                                                if (subNode2.Name.Equals("ShippingServiceCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingServiceCost = subNode2.InnerText;
                                                }
                                                if (subNode2.Name.Equals("ShippingInsuranceCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingInsuranceCost = subNode2.InnerText;
                                                }
                                                if (subNode2.Name.Equals("ShippingServiceAdditionalCost"))
                                                {
                                                    shippingDetailsServiceOptionShippingServiceAdditionalCost = subNode2.InnerText;
                                                }
                                            }
                                        }

                                        // The row is stored as soon as ContainingOrder's OrderID
                                        // is seen, using the values collected so far. A field that
                                        // appears later among the transaction's children is not in
                                        // the row. This check follows the first ContainingOrder
                                        // check in the same pass, so the order's sales record
                                        // number is already set.
                                        if (subNode1.Name.Equals("ContainingOrder"))
                                        {
                                            foreach (XmlNode subNode2 in subNode1.ChildNodes)
                                            {
                                                if (subNode2.Name.Equals("OrderID"))
                                                {
                                                    orderID = subNode2.InnerText;
                                                    dtRow[0] = orderID;
                                                    dtRow[1] = amountPaid;
                                                    dtRow[2] = buyeruserID;
                                                    dtRow[3] = createdTime;
                                                    dtRow[4] = shippedTime;
                                                    dtRow[5] = shippingAddressName;
                                                    dtRow[6] = shippingAddressPhone;
                                                    dtRow[7] = shippingAddressStreet1;
                                                    dtRow[8] = shippingAddressStreet2;
                                                    dtRow[9] = shippingAddressCityName;
                                                    dtRow[10] = shippingAddressStateOrProvince;
                                                    dtRow[11] = shippingAddressPostalCode;
                                                    dtRow[12] = shippingAddressCountryName;
                                                    dtRow[13] = shippingDetailsInsuranceFee;
                                                    dtRow[14] = shippingDetailsServiceOptionShippingServiceCost;
                                                    dtRow[15] = shippingDetailsServiceOptionShippingInsuranceCost;
                                                    dtRow[16] = shippingDetailsServiceOptionShippingServiceAdditionalCost;
                                                    dtRow[17] = shippingAdjustmentAmount;
                                                    dtRow[18] = sellingManagerSalesRecordId;
                                                    dtRow[19] = itemID;
                                                    dtRow[20] = sku;
                                                    dtRow[21] = title;
                                                    dtRow[22] = quantityPurchased;
                                                    dtRow[23] = transactionPrice;
                                                    // With no primary key on the table, LoadDataRow
                                                    // always appends a new row; false leaves the row in
                                                    // the Added state.
                                                    dataTable.LoadDataRow(dtRow, false);
                                                }
                                            }
                                        }
                                    }

                                    // No ContainingOrder OrderID was found, so this transaction is
                                    // saved as its own message right away, without going through
                                    // dataTable.
                                    if (orderID == string.Empty)
                                    {
                                        if (itemID != string.Empty)
                                        {
                                            // Item line layout: eBay2|sales record|item
                                            // ID|SKU|title|quantity|price. It is written only when
                                            // the transaction has an item ID.
                                            orderIDArray[step] += "eBay2|" + sellingManagerSalesRecordId + "|" + itemID + "|" + sku + "|";
                                            orderIDArray[step] += title + "|" + quantityPurchased + "|" + transactionPrice + "\n";
                                            step++;
                                        }
                                        // First comes the header line eBay|partner|sales record.
                                        // Then comes the eBay1 summary line with 21 fields: amount
                                        // paid, buyer, sales record, created and shipped times,
                                        // eight address fields, insurance fee, three empty fields,
                                        // three shipping service costs and the adjustment amount.
                                        messageLine += "eBay|" + tradingPartnerName + "|" + sellingManagerSalesRecordId + "\n";
                                        messageLine += "eBay1|" + amountPaid + "|" + buyeruserID + "|" + sellingManagerSalesRecordId + "|" + createdTime + "|" + shippedTime + "|";
                                        messageLine += shippingAddressName + "|" + shippingAddressPhone + "|" + shippingAddressStreet1 + "|";
                                        messageLine += shippingAddressStreet2 + "|" + shippingAddressCityName + "|" + shippingAddressStateOrProvince + "|";
                                        messageLine += shippingAddressPostalCode + "|" + shippingAddressCountryName + "|" + shippingDetailsInsuranceFee + "|";
                                        // Every builder of the summary line writes these three
                                        // empty fields, so the later fields sit at the same
                                        // positions in every saved message.
                                        messageLine += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                                        messageLine += shippingDetailsServiceOptionShippingServiceCost + "|" + shippingDetailsServiceOptionShippingInsuranceCost + "|" + shippingDetailsServiceOptionShippingServiceAdditionalCost + "|" + shippingAdjustmentAmount + "\n";
                                        // messageLine already ends in a newline and AppendLine
                                        // adds another, so a blank line separates the summary from
                                        // the item lines.
                                        messageText.AppendLine(messageLine);
                                        foreach (string line in orderIDArray)
                                        {
                                            if (line != null && line != string.Empty)
                                            {
                                                messageText.AppendLine(line);
                                            }
                                        }
                                        // The sales record number is passed as the order ID, which
                                        // SaveOrder puts in the message subject and attachment
                                        // name.
                                        SaveOrder(messageText, sellingManagerSalesRecordId, tradingPartnerName);
                                        // Both buffers are reset so the next transaction's message
                                        // starts empty.
                                        messageLine = string.Empty;
                                        messageText = new StringBuilder();
                                    }
                                }
                                else
                                {
                                    StreamWriter sw1 = new StreamWriter(new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write));
                                    sw1.BaseStream.Seek(0, SeekOrigin.End);
                                    sw1.WriteLine(" There are no orders available on EBay Server \n");
                                    sw1.WriteLine("Log Date :" + DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss"));
                                    sw1.WriteLine("\n------------------------------------------------------------\n");
                                    sw1.Close();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // A parse exception stops the walk at that transaction. Rows already in dataTable
                // stay there and are still saved by GetMultipleSku below, and the message becomes
                // the returned text.
                CommonUtilities.WriteErrorLog(Ex.Message.ToString());
                CommonUtilities.WriteErrorLog(Ex.StackTrace.ToString());
                parseError = Ex.Message;
            }

            // Runs whether or not parsing failed; with no rows it saves nothing. It has no catch
            // of its own, so an exception from it, such as a price Convert.ToDecimal cannot read,
            // leaves this method instead of becoming the returned text.
            GetMultipleSku(dataTable, tradingPartnerName);

            // An empty string means success. Any other return value is an error text, taken from
            // the WebException, from eBay's LongMessage, or from a parse exception.
            return parseError;
        }

        /// <summary>
        /// Save order details extracted from eBay as mail messages
        /// </summary>
        private void SaveOrder(StringBuilder sb, string orderId, string tradingPartnerName)
        {
            // Stores one order text in four steps: look up the partner's ID by name, insert a
            // message row, insert the text as that message's attachment, and set the partner's
            // LastUpdatedDate. The writes are separate statements with no transaction, so a
            // failure in a later one leaves the earlier rows in place. Failures inside the try are
            // only logged.
            System.Data.Odbc.OdbcConnection connection = new System.Data.Odbc.OdbcConnection();
            connection.ConnectionString = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString");

            System.Data.Odbc.OdbcCommand commond = new System.Data.Odbc.OdbcCommand();
            commond.Connection = connection;
            // ODBC binds ? markers by position, so the name given to AddWithValue is ignored; a
            // null partner name is sent as an empty string.
            commond.CommandText = "SELECT TradingPartnerID FROM trading_partner_schema WHERE TPName=?";
            commond.Parameters.AddWithValue("TPName", tradingPartnerName ?? string.Empty);
            connection.Open();

            System.Data.Odbc.OdbcDataReader rdr = commond.ExecuteReader();
            string tradingPartnerId = string.Empty;
            // If several partners share the name, the last row read wins. If none matches, the ID
            // stays empty, and the later statements that embed it in their text fail and are
            // logged by the catch.
            while (rdr.Read())
            {
                tradingPartnerId = rdr[0].ToString();
            }
            rdr.Close();
            commond.Dispose();
            // The connection is opened and closed around each step. The lookup above is outside
            // the try, so a connection or query failure there propagates to the caller.
            connection.Close();

            MemoryStream stream = null;
            // Used as the attachment name, with two spaces after eBay; the message row's own
            // subject is "Order " followed by orderId.
            string subject = "eBay  " + tradingPartnerName + " " + orderId;
            try
            {
                connection.Open();
                string content = sb.ToString();
                // UTF-8 encoding keeps accented names or addresses as they are.
                stream = new MemoryStream(Encoding.UTF8.GetBytes(content));
                // Reads the whole stream back into a byte array, which becomes the value of the
                // AttachFile parameter added below.
                BinaryReader br = new BinaryReader(stream);

                
                // Local time to the second. The same value is written as the message date and as
                // the partner's LastUpdatedDate.
                string messageDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // eBay Mail Flag = 4
                System.Data.Odbc.OdbcParameter parms = new System.Data.Odbc.OdbcParameter("parameterName", br.ReadBytes((int)stream.Length));

                    string insertrecord = string.Empty;
                    // Status 10 and ReadFlag 0 are fixed, and the date and partner ID are embedded
                    // in the text. FromAddress and Subject are bound to the two ? markers in that
                    // order.
                    insertrecord = "INSERT INTO message_schema (MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolID) VALUES ('" + messageDate + "','10',?,?,0," + tradingPartnerId + ",'4')";
                    commond.Connection = connection;
                    commond.CommandText = insertrecord;
                    // Clear drops the TPName parameter left over from the lookup; without it,
                    // three values would be bound to two markers.
                    commond.Parameters.Clear();
                    commond.Parameters.AddWithValue("FromAddress", tradingPartnerName ?? string.Empty);
                    commond.Parameters.AddWithValue("Subject", "Order " + orderId);
                    commond.ExecuteNonQuery();
                    commond.Dispose();
                           System.Data.Odbc.OdbcCommand commond1 = new System.Data.Odbc.OdbcCommand();
            commond1.Connection = connection ;
            // The id of the message inserted just above, asked on the same connection, so an
            // insert into message_schema by another writer does not change it.
            commond1.CommandText = "SELECT LAST_INSERT_ID()";

          
            object messageId = commond1.ExecuteScalar();
            commond1.Dispose();
            // Closing here loses nothing, since the new message's ID is already held in messageId.
            connection.Close();
            string stmt4 = string.Empty;
            if (messageId != null)
            {
                // The attachment row links to the new message through that ID and also gets status
                // 10.
                stmt4 = "INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (" + messageId.ToString() + ",?,?,'10')";
            }

            System.Data.Odbc.OdbcCommand insertcommond = new System.Data.Odbc.OdbcCommand();
             connection.Open();
             

            insertcommond.Connection = connection;
            insertcommond.CommandText =stmt4 ;
            // AttachName must be added before the file bytes, because the two markers are filled
            // in the order the parameters were added.
            insertcommond.Parameters.AddWithValue("AttachName", subject);
            insertcommond.Parameters.Add(parms);
              insertcommond.ExecuteNonQuery();
            connection.Close();
            
            br.Close();
            stream.Close();

            // Embeds the date and partner ID in the statement text.
            string UpdQury = (" UPDATE trading_partner_schema SET LastUpdatedDate = '" + messageDate + "' WHERE TradingPartnerID =" + tradingPartnerId + "") ?? "";
            System.Data.Odbc.OdbcCommand updCmd = new System.Data.Odbc.OdbcCommand();
            updCmd.Connection = connection;
            connection.Open();
            updCmd.CommandText = UpdQury;
            updCmd.ExecuteNonQuery();
            updCmd.Dispose();
            connection.Close();
        }
            catch (Exception Ex)
            {
                // Everything after the partner lookup ends here on failure: the error is logged
                // and the caller is not told.
                CommonUtilities.WriteErrorLog(Ex.Message.ToString());
                CommonUtilities.WriteErrorLog(Ex.StackTrace.ToString());
            }
        }
        /// <summary>
        /// Creates mail messages with eBay order details
        /// </summary>
        private void GetMultipleOrderID(System.Data.DataTable dataTable, string tradingPartnerName)
        {
            // Builds one message for every row of dataTable. The header and summary come from the
            // first row, and an item line is added for each row that has an item ID. The first
            // row's sales record number serves as the order ID. An empty table throws on the first
            // row, and the error is only logged.
            try
            {
                string orderid = dataTable.Rows[0][18].ToString();
                int step = 0;
                int i = 0;

                string messageText = string.Empty;
                string[] strSku = new string[dataTable.Rows.Count];
                StringBuilder strBldrMsgTxt = new StringBuilder();

                // The summary amount is the first row's amount paid, not a sum over the rows.
                messageText += "eBay|" + tradingPartnerName + "|" + dataTable.Rows[i][18].ToString() + "\n";
                messageText += "eBay1|" + dataTable.Rows[i][1].ToString() + "|" + dataTable.Rows[i][2].ToString() + "|" + dataTable.Rows[i][18].ToString() + "|" + dataTable.Rows[i][3].ToString() + "|" + dataTable.Rows[i][4].ToString() + "|";
                messageText += dataTable.Rows[i][5].ToString() + "|" + dataTable.Rows[i][6].ToString() + "|" + dataTable.Rows[i][7].ToString() + "|";
                messageText += dataTable.Rows[i][8].ToString() + "|" + dataTable.Rows[i][9].ToString() + "|" + dataTable.Rows[i][10].ToString() + "|";
                messageText += dataTable.Rows[i][11].ToString() + "|" + dataTable.Rows[i][12].ToString() + "|" + dataTable.Rows[i][13].ToString() + "|";
                messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                messageText += dataTable.Rows[i][14].ToString() + "|" + dataTable.Rows[i][15].ToString() + "|" + dataTable.Rows[i][16].ToString() + "|" + dataTable.Rows[i][17].ToString() + "\n";
                strBldrMsgTxt.AppendLine(messageText);
                i = 0;
                for (; i < dataTable.Rows.Count; i++)
                {
                    if (dataTable.Rows[i][19].ToString() != string.Empty)
                    {
                        strSku[step] += "eBay2|" + dataTable.Rows[i][18].ToString() + "|" + dataTable.Rows[i][19].ToString() + "|" + dataTable.Rows[i][20].ToString() + "|";
                        strSku[step] += dataTable.Rows[i][21].ToString() + "|" + dataTable.Rows[i][22].ToString() + "|" + dataTable.Rows[i][23].ToString() + "\n";
                        step++;
                    }
                    // strSku is replaced after each row, so each item line is appended exactly
                    // once, even though this loop walks the whole array every time.
                    foreach (string line in strSku)
                    {
                        if (line != null && line != string.Empty)
                        {
                            strBldrMsgTxt.AppendLine(line);
                        }
                    }
                    strSku = new string[dataTable.Rows.Count];
                }
                // A single save covers all rows, whatever their order IDs.
                SaveOrder(strBldrMsgTxt, orderid, tradingPartnerName);
                messageText = string.Empty;
                strBldrMsgTxt = new StringBuilder();
            }
            catch (Exception eBayEx)
            {
                CommonUtilities.WriteErrorLog(eBayEx.Message);
            }
        }

        /// <summary>
        /// Confirm eBay that the item has been shipped
        /// </summary>
        public string CompleteSale(string ItemId,string OrderID,DateTime ShippedTime,bool status,string TransactionID,string eBayToken,string consignmentNote,string eBayType)
        {
            //SandBoxURL https://api.sandbox.ebay.com/ws/api.dll
            //Production URL https://api.ebay.com/ws/api.dll
            DateTime timestamp = new DateTime();
            // Reports a shipment for one transaction through CompleteSale, sending the tracking
            // number, a fixed carrier name, the shipped time and the shipped flag. Unlike most
            // calls here it has no catch, so network, parse and null-argument errors reach the
            // caller.
            timestamp = ShippedTime.ToUniversalTime();
            // ShippedTime is converted to UTC first. A value of unspecified kind counts as local,
            // so 18:30 on a UTC+10 machine is sent as 08:30:00.000Z. status is written as the
            // literal true or false.
            string requestString = "<?xml version=\"1.0\" encoding=\"iso88591_to_utf8\"?>" + "<CompleteSaleRequest xmlns=\"urn:ebay:apis:eBLBaseComponents\">" +
                                    "<RequesterCredentials>" +
                                    "<eBayAuthToken>" + eBayToken + "</eBayAuthToken>" +
                                    "</RequesterCredentials>" +
                                    "<ItemID>" + ItemId + "</ItemID>" +
                                    "<OrderID>" + OrderID + "</OrderID>" +
                                    "<Shipment>" +
                                    "<ShipmentTrackingDetails>" +
                                    "<ShipmentTrackingNumber>" + consignmentNote + "</ShipmentTrackingNumber>" +
                                    "<ShippingCarrierUsed>Allied Express</ShippingCarrierUsed>" +
                                    "</ShipmentTrackingDetails>" +
                                    "<ShippedTime>" + timestamp.ToString("yyyy-MM-ddTHH:mm:ss.fffZ") + "</ShippedTime>" +
                                    "</Shipment>" +
                                    "<Shipped>" + (status ? "true" : "false") + "</Shipped>" +
                                    "<TransactionID>" + TransactionID + "</TransactionID>" +
                                    "</CompleteSaleRequest>";

            byte[] requestBytes = new byte[new UTF8Encoding().GetByteCount(requestString)];
            Encoding.UTF8.GetBytes(requestString, 0, requestString.Length, requestBytes, 0);

            HttpWebRequest webRequest = null;
            if (eBayType.Equals("SandBox"))
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.sandbox.ebay.com/ws/api.dll");
            }
            else
            {
                webRequest = (HttpWebRequest)WebRequest.Create("https://api.ebay.com/ws/api.dll");
            }
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml";
            webRequest.ContentLength = requestBytes.Length;
            if (eBayType.Equals("SandBox"))
            {
            webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
            webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_SANDBOX_APP_ID");
            webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_SANDBOX_CERT_ID");
            }
            else
            {
            webRequest.Headers.Add("X-EBAY-API-DEV-NAME: YOUR_EBAY_DEV_ID");
            webRequest.Headers.Add("X-EBAY-API-APP-NAME: YOUR_PRODUCTION_APP_ID");
            webRequest.Headers.Add("X-EBAY-API-CERT-NAME: YOUR_PRODUCTION_CERT_ID");
            }
            webRequest.Headers.Add("X-EBAY-API-COMPATIBILITY-LEVEL: 647");
            webRequest.Headers.Add("X-EBAY-API-CALL-NAME: CompleteSale");
            webRequest.Headers.Add("X-EBAY-API-SITEID: 0");
            webRequest.Timeout = 150000;
            Stream requestStream = null;
            // Writes the body, closes the stream, then waits up to 150 seconds in GetResponse. A
            // WebException from either step reaches the caller.
            requestStream = webRequest.GetRequestStream();
            requestStream.Write(requestBytes, 0, requestBytes.Length);
            requestStream.Close();
            requestStream = webRequest.GetResponse().GetResponseStream();
         
            StreamReader reader = new StreamReader(requestStream);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(reader.ReadToEnd());
            reader.Close();
            requestStream.Close();

            XmlNode completeSaleResponse = xmlDocument["CompleteSaleResponse"];
            // Any Errors element counts here, including warning level, so a warning reply returns
            // its LongMessage rather than the Ack value.
            if (completeSaleResponse["Errors"] != null)
            {
                String eBayErrorCode = completeSaleResponse["Errors"]["ErrorCode"].InnerText;
                String eBayErrorShortMessage = completeSaleResponse["Errors"]["ShortMessage"].InnerText;
                String eBayErrorLongMessage = completeSaleResponse["Errors"]["LongMessage"].InnerText;
                CommonUtilities.WriteErrorLog(eBayErrorCode + "\n " + eBayErrorShortMessage);
                CommonUtilities.WriteErrorLog(eBayErrorCode + "\n " + eBayErrorLongMessage);
                return eBayErrorLongMessage;
            }
            // Returned as eBay sends it. The caller compares it to tell success from the error
            // text returned above.
            return completeSaleResponse["Ack"].InnerText;
        }

        /// <summary>
        /// Update message and Attachment status
        /// </summary>
        public void UpdateStatus(int messageID, int statusID)
        {
            // Both queries receive statusID as argument 0 and messageID as argument 1, and run in
            // this order as separate statements.
            MySqlDataAcess.ExecuteNonQuery(string.Format(Queries.SQ059, statusID.ToString(), messageID));
            MySqlDataAcess.ExecuteNonQuery(string.Format(Queries.SQ060, statusID.ToString(), messageID));
        }
        /// <summary>
        /// Creates mail messages with eBay order details
        /// </summary>
        private void GetMultipleSku(System.Data.DataTable dataTable, string tradingPartnerName)
        {
            // Groups the table's rows by order ID and saves one message per group. Sorting through
            // the default view and copying with ToTable puts rows of the same order next to each
            // other, comparing order IDs as text. Each message uses the details of its group's
            // last row. Except for a one-row table or a lone last row, the summary amount is the
            // sum of the prices of rows with an item ID.
            dataTable.DefaultView.Sort = "orderID";
            DataTable dt = dataTable.DefaultView.ToTable();
            int stepcounter = 0;
            // Running total of column 23 for the group being built; it is reset to 0 after each
            // save.
            decimal amountPaid = 0;

            string messageText = string.Empty;
            StringBuilder strBldrMsgTxt = new StringBuilder();
            // One slot per row, so a row's item line can be kept at the row's own index; a fresh
            // array replaces it after every save.
            string[] strSku = new string[dt.Rows.Count];

            // With a single row, the message is built directly from that row, using its amount
            // paid from column 1, and the method returns.
            if (dt.Rows.Count == 1)
            {
                if (dt.Rows[0][19].ToString() != string.Empty)
                {
                    strSku[0] += "eBay2|" + dt.Rows[0][18].ToString() + "|" + dt.Rows[0][19].ToString() + "|" + dt.Rows[0][20].ToString() + "|";
                    strSku[0] += dt.Rows[0][21].ToString() + "|" + 
                    dt.Rows[0][22].ToString() + "|" + dt.Rows[0][23].ToString() + "\n";
                }
                messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[0][18].ToString() + "\n";
                messageText += "eBay1|" + dt.Rows[0][1].ToString() + "|" + dt.Rows[0][2].ToString() + "|" + dt.Rows[0][18].ToString() + "|" + 
                    dt.Rows[0][3].ToString() + "|" + dt.Rows[0][4].ToString() + "|";
                messageText += dt.Rows[0][5].ToString() + "|" + dt.Rows[0][6].ToString() + "|" + dt.Rows[0][7].ToString() + "|";
                messageText += dt.Rows[0][8].ToString() + "|" + dt.Rows[0][9].ToString() + "|" + 
                    dt.Rows[0][10].ToString() + "|";
                messageText += dt.Rows[0][11].ToString() + "|" + dt.Rows[0][12].ToString() + "|"+ 
                    dt.Rows[0][13].ToString() + "|";
                messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                messageText += dt.Rows[0][14].ToString() + "|" + dt.Rows[0][15].ToString() + "|" + dt.Rows[0][16].ToString() + "|" +
                    dt.Rows[0][17].ToString() + "\n";
                strBldrMsgTxt.AppendLine(messageText);

                foreach (string line in strSku)
                {
                    if (line != null && line != string.Empty)
                    {
                        strBldrMsgTxt.AppendLine(line);
                    }
                }
                SaveOrder(strBldrMsgTxt, dt.Rows[0][18].ToString(), tradingPartnerName);
                messageText = string.Empty;
                strBldrMsgTxt = new StringBuilder();
                stepcounter = 0;
                strSku = new string[dt.Rows.Count];
                
                return;
            }
            // Each row is compared with the previous one to find group boundaries. Sorted IDs A,
            // A, B with prices 10, 5, 7: row 0 opens A with 10, and row 1 matches, making 15. Row
            // 2 is last and differs, so A is saved with 15 and both item lines, then B is saved
            // alone.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region Started Original Code
                // The last row is tested first, so none of the later branches ever sees it.
                if (i == dt.Rows.Count - 1)
                {
                    // The last row starts a new order. The previous group is saved from row i-1
                    // with the running total, then this row is saved alone.
                    if (dt.Rows[i][0].ToString() !=
                        dt.Rows[i - 1][0].ToString())
                    {
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i - 1][18].ToString() + "\n";
                        messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i - 1][2].ToString() + "|" + 
                            dt.Rows[i - 1][18].ToString() + "|" + dt.Rows[i - 1][3].ToString() + "|" + dt.Rows[i - 1][4].ToString() + "|";
                        messageText += dt.Rows[i - 1][5].ToString() + "|" +
                            dt.Rows[i - 1][6].ToString() + "|" + 
                            dt.Rows[i - 1][7].ToString() + "|";
                        messageText += dt.Rows[i - 1][8].ToString() + "|" +
                            dt.Rows[i - 1][9].ToString() + "|" +
                            dt.Rows[i - 1][10].ToString() + "|";
                        messageText += dt.Rows[i - 1][11].ToString() + "|" +
                            dt.Rows[i - 1][12].ToString() + "|" + 
                            dt.Rows[i - 1][13].ToString() + "|";
                        messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                        messageText += dt.Rows[i - 1][14].ToString() + "|" +
                                dt.Rows[i - 1][15].ToString() + "|" +
                                dt.Rows[i - 1][16].ToString() + "|" +
                                dt.Rows[i - 1][17].ToString() + "\n";
                        strBldrMsgTxt.AppendLine(messageText);

                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        // Saved with column 18, the sales record number, as the order ID.
                        SaveOrder(strBldrMsgTxt, dt.Rows[i - 1][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];

                        // A lone last row uses its own amount paid from column 1, not a summed
                        // price, and its item line goes in slot 0.
                        if (dt.Rows[i][19].ToString() != string.Empty)
                        {
                            strSku[0] += "eBay2|" + dt.Rows[i][18].ToString() + "|" + dt.Rows[i][19].ToString() + "|" +
                                dt.Rows[i][20].ToString() + "|";
                            strSku[0] += dt.Rows[i][21].ToString() + "|" +
                                dt.Rows[i][22].ToString() + "|" + dt.Rows[i][23].ToString() + "\n";
                        }
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i][18].ToString() + "\n";
                        messageText += "eBay1|" + dt.Rows[i][1].ToString() + "|" + dt.Rows[i][2].ToString() + "|" +
                            dt.Rows[i][18].ToString() + "|" + dt.Rows[i][3].ToString() + "|" + dt.Rows[i][4].ToString() + "|";
                        messageText += dt.Rows[i][5].ToString() + "|" + dt.Rows[i][6].ToString() + "|" + dt.Rows[i][7].ToString() + "|";
                        messageText += dt.Rows[i][8].ToString() + "|" + dt.Rows[i][9].ToString() + "|" +
                            dt.Rows[i][10].ToString() + "|";
                        messageText += dt.Rows[i][11].ToString() + "|" + dt.Rows[i][12].ToString() + "|" +
                            dt.Rows[i][13].ToString() + "|";
                        messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                        messageText += dt.Rows[i][14].ToString() + "|" +
                            dt.Rows[i][15].ToString() + "|" + 
                            dt.Rows[i][16].ToString() + "|" +
                                dt.Rows[i][17].ToString()+"\n";
                        strBldrMsgTxt.AppendLine(messageText);

                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }
                    else if (dt.Rows[i][0].ToString() == dt.Rows[i - 1][0].ToString())
                        {
                        // The last row belongs to the running group. Its price and item line are
                        // added, and the whole group is saved with this row's details.
                        if (dt.Rows[i][19].ToString() != string.Empty)
                        {
                            amountPaid += Convert.ToDecimal(dt.Rows[i][23].ToString());
                            strSku[i] += "eBay2|" + dt.Rows[i][18].ToString() + "|" + dt.Rows[i][19].ToString() + "|" + 
                                dt.Rows[i][20].ToString() + "|";
                            strSku[i] += dt.Rows[i][21].ToString() + "|" + 
                                dt.Rows[i][22].ToString() + "|" + dt.Rows[i][23].ToString() + "\n";
                        }
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i][18].ToString() + "\n";
                    
                            messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i][2].ToString() + "|" +
                                dt.Rows[i][18].ToString() + "|" + dt.Rows[i][3].ToString() + 
                                "|" + dt.Rows[i][4].ToString() + "|";
                            messageText += dt.Rows[i][5].ToString() + "|" + 
                                dt.Rows[i][6].ToString() + "|" + dt.Rows[i][7].ToString() + "|";
                            messageText += dt.Rows[i][8].ToString() + "|" +
                                dt.Rows[i][9].ToString() + "|" +
                                dt.Rows[i][10].ToString() + "|";
                            messageText += dt.Rows[i][11].ToString() + "|" + 
                                dt.Rows[i][12].ToString() + "|" + 
                                dt.Rows[i][13].ToString() + "|";
                            messageText += string.Empty + "|" + 
                                string.Empty + "|" + string.Empty + "|";
                            messageText += dt.Rows[i][14].ToString() + "|" + 
                                dt.Rows[i][15].ToString() + "|" +
                                dt.Rows[i][16].ToString() + "|" +
                                dt.Rows[i][17].ToString()+"\n";
                        strBldrMsgTxt.AppendLine(messageText);


                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }
                    else
                        {
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i - 1][18].ToString() + "\n";
                       
                            messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i - 1][2].ToString() + "|" +
                                dt.Rows[i - 1][18].ToString() + "|" +
                                dt.Rows[i - 1][3].ToString() + "|" + dt.Rows[i - 1][4].ToString() + "|";
                            messageText += dt.Rows[i - 1][5].ToString() + "|" +
                                dt.Rows[i - 1][6].ToString() + "|" + dt.Rows[i - 1][7].ToString() + "|";
                            messageText += dt.Rows[i - 1][8].ToString() + "|" +
                                dt.Rows[i - 1][9].ToString() + "|" + 
                                dt.Rows[i - 1][10].ToString() + "|";
                            messageText += dt.Rows[i - 1][11].ToString() + "|" +
                                dt.Rows[i - 1][12].ToString() + "|" +
                                dt.Rows[i - 1][13].ToString() + "|";
                            messageText += string.Empty + "|" + string.Empty + "|" + 
                                string.Empty + "|";
                            messageText += dt.Rows[i - 1][14].ToString() + "|" +
                                dt.Rows[i - 1][15].ToString() + "|" + dt.Rows[i - 1][16].ToString() + "|"
                                + dt.Rows[i - 1][17].ToString()+"\n"; strBldrMsgTxt.AppendLine(messageText);


                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i - 1][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];

                        if (dt.Rows[i][19].ToString() != string.Empty)
                        {
                            amountPaid += Convert.ToDecimal(dt.Rows[i][23].ToString());
                            strSku[0] += "eBay2|" + dt.Rows[i][18].ToString() + "|" +
                                    dt.Rows[i][19].ToString() + "|" +
                                    dt.Rows[i][20].ToString() + "|";
                            strSku[0] += dt.Rows[i][21].ToString() + "|" +
                                dt.Rows[i][22].ToString() + "|" + dt.Rows[i][23].ToString() + "\n";
                        }
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i][18].ToString() + "\n";
                        messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i][2].ToString() + "|" +
                            dt.Rows[i][18].ToString() + "|" + dt.Rows[i][3].ToString() + "|" + dt.Rows[i][4].ToString() + "|";
                        messageText += dt.Rows[i][5].ToString() + "|" + dt.Rows[i][6].ToString() + "|" + dt.Rows[i][7].ToString() + "|";
                        messageText += dt.Rows[i][8].ToString() + "|" + dt.Rows[i][9].ToString() + "|" + dt.Rows[i][10].ToString() + "|";
                        messageText += dt.Rows[i][11].ToString() + "|" + dt.Rows[i][12].ToString() + "|" + dt.Rows[i][13].ToString() + "|";
                        messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                        messageText += dt.Rows[i][14].ToString() + "|" + dt.Rows[i][15].ToString() + "|" + dt.Rows[i][16].ToString() + "|" + dt.Rows[i][17].ToString()+"\n";
                        strBldrMsgTxt.AppendLine(messageText);

                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }
                }
                else if (i == 0)
                {
                    // First row of a larger table: it opens the first group with its price and
                    // item line, and nothing is saved yet.
                    if (dt.Rows[i][19].ToString() != string.Empty)
                    {
                        // Convert.ToDecimal reads text with the current culture and throws on
                        // empty text, so any row with an item ID needs a readable price in column
                        // 23.
                        amountPaid += Convert.ToDecimal(dt.Rows[i][23].ToString());
                        strSku[i] += "eBay2|" + dt.Rows[i][18].ToString() + "|" +
                            dt.Rows[i][19].ToString() + "|" +
                            dt.Rows[i][20].ToString() + "|";
                        strSku[i] += dt.Rows[i][21].ToString() + "|" +
                            dt.Rows[i][22].ToString() + "|" +
                            dt.Rows[i][23].ToString() + "\n";
                    }
                    continue;
                }
                else if (dt.Rows[i][0].ToString() == dt.Rows[i - 1][0].ToString())
                {
                    // A middle row of the same order: its price and item line join the group, and
                    // saving waits until the group ends.
                    if (dt.Rows[i][19].ToString() != string.Empty)
                    {
                        amountPaid += Convert.ToDecimal(dt.Rows[i][23].ToString());
                        strSku[i] += "eBay2|" + dt.Rows[i][18].ToString() + "|" + dt.Rows[i][19].ToString() + "|" + 
                            dt.Rows[i][20].ToString() + "|";
                        strSku[i] += dt.Rows[i][21].ToString() + "|" + dt.Rows[i][22].ToString() + "|" + 
                            dt.Rows[i][23].ToString() + "\n";
                        stepcounter += 1;
                    }
                    if (i == dt.Rows.Count - 1)
                    {
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i][18].ToString() + "\n";
              
                            messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i][2].ToString() + "|" +
                                    dt.Rows[i][18].ToString() + "|" + dt.Rows[i][3].ToString() + "|" +
                                    dt.Rows[i][4].ToString() + "|";
                            messageText += dt.Rows[i][5].ToString() + "|" + dt.Rows[i][6].ToString() + "|" +
                            dt.Rows[i][7].ToString() + "|";
                            messageText += dt.Rows[i][8].ToString() + "|" + dt.Rows[i][9].ToString() + "|" +
                                dt.Rows[i][10].ToString() + "|";
                            messageText += dt.Rows[i][11].ToString() + "|" + dt.Rows[i][12].ToString() + "|" +
                                dt.Rows[i][13].ToString() + "|";
                            messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            messageText += dt.Rows[i][14].ToString() + "|" +
                                    dt.Rows[i][15].ToString() + "|" +
                                    dt.Rows[i][16].ToString() + "|" +
                                dt.Rows[i][17].ToString() + "\n";
                        strBldrMsgTxt.AppendLine(messageText);


                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }
                }
                else
                {
                    // A middle row that starts a new order: the finished group is saved first,
                    // from row i-1, with the running total.
                    if (dt.Rows.Count > 1)
                    {
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i - 1][18].ToString() + "\n";
                    
                            messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i - 1][2].ToString() + "|" +
                                dt.Rows[i - 1][18].ToString() + "|" +
                                dt.Rows[i - 1][3].ToString() + "|" + dt.Rows[i - 1][4].ToString() + "|";
                            messageText += dt.Rows[i - 1][5].ToString() + "|" +
                                dt.Rows[i - 1][6].ToString() + "|" + dt.Rows[i - 1][7].ToString() + "|";
                            messageText += dt.Rows[i - 1][8].ToString() + "|" +
                                dt.Rows[i - 1][9].ToString() + "|" + dt.Rows[i - 1][10].ToString() + "|";
                            messageText += dt.Rows[i - 1][11].ToString() + "|" +
                                dt.Rows[i - 1][12].ToString() + "|" +
                                dt.Rows[i - 1][13].ToString() + "|";
                            messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            messageText += dt.Rows[i - 1][14].ToString() + "|" +
                                    dt.Rows[i - 1][15].ToString() + "|" +
                                    dt.Rows[i - 1][16].ToString() + "|" + dt.Rows[i - 1][17].ToString() + "\n";
                        strBldrMsgTxt.AppendLine(messageText);


                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        // This save passes column 0, the eBay order ID, as the order ID. The other
                        // saves in this method pass the sales record number from column 18.
                        SaveOrder(strBldrMsgTxt, dt.Rows[i - 1][0].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }

                    // The current row then opens the next group, starting the total with its price
                    // and keeping its item line at its own index.
                    if (dt.Rows[i][19].ToString() != string.Empty)
                    {
                        amountPaid += Convert.ToDecimal(dt.Rows[i][23].ToString());
                        strSku[i] += "eBay2|" + dt.Rows[i][18].ToString() + "|" + dt.Rows[i][19].ToString() + "|" + 
                            dt.Rows[i][20].ToString() + "|";
                        strSku[i] += dt.Rows[i][21].ToString() + "|" + 
                            dt.Rows[i][22].ToString() + "|" +
                            dt.Rows[i][23].ToString() + "\n";
                    }
                    if (i == dt.Rows.Count - 1)
                    {
                        messageText += "eBay|" + tradingPartnerName + "|" + dt.Rows[i][18].ToString() + "\n";
                        
                            messageText += "eBay1|" + amountPaid.ToString() + "|" + dt.Rows[i][2].ToString() + "|" +
                                dt.Rows[i][18].ToString() + "|" + dt.Rows[i][3].ToString() + "|" + dt.Rows[i][4].ToString() + "|";
                            messageText += dt.Rows[i][5].ToString() + "|" + dt.Rows[i][6].ToString() + "|" + dt.Rows[i][7].ToString() + "|";
                            messageText += dt.Rows[i][8].ToString() + "|" + dt.Rows[i][9].ToString() + "|" + dt.Rows[i][10].ToString() + "|";
                            messageText += dt.Rows[i][11].ToString() + "|" + dt.Rows[i][12].ToString() + "|" + dt.Rows[i][13].ToString() + "|";
                            messageText += string.Empty + "|" + string.Empty + "|" + string.Empty + "|";
                            messageText += dt.Rows[i][14].ToString() + "|" +
                            dt.Rows[i][15].ToString() + "|" +
                            dt.Rows[i][16].ToString() + "|" + dt.Rows[i][17].ToString() + "\n";
                        strBldrMsgTxt.AppendLine(messageText);


                        foreach (string line in strSku)
                        {
                            if (line != null && line != string.Empty)
                            {
                                strBldrMsgTxt.AppendLine(line);
                            }
                        }
                        SaveOrder(strBldrMsgTxt, dt.Rows[i][18].ToString(), tradingPartnerName);
                        messageText = string.Empty;
                        strBldrMsgTxt = new StringBuilder();
                        stepcounter = 0;
                        amountPaid = 0;
                        strSku = new string[dt.Rows.Count];
                    }
                }
                #endregion Started Original Code
            }
        }

    }
}
