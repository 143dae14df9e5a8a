namespace SQLQueries
{
    /// <summary>
    /// The SQL texts of the program's own settings database (DBConnection/settings-schema.sql).
    /// They are format strings: each caller fills the {n} places with string.Format and escapes
    /// the text values itself.
    /// </summary>
    public static class Queries
    {
        #region Mail protocols and messages
        /// <summary>All mail protocols.</summary>
        public const string SQ002 = "SELECT MailProtocolID, MailProtocol FROM mail_protocol ORDER BY MailProtocolID";

        /// <summary>{0} message id: its mail protocol id.</summary>
        public const string SQ052 = "SELECT MailProtocolID FROM message_schema WHERE MessageID = {0}";

        /// <summary>{0} mail protocol id: its name.</summary>
        public const string SQ055 = "SELECT MailProtocol FROM mail_protocol WHERE MailProtocolID = {0}";

        /// <summary>Messages not imported yet (status 10, new).</summary>
        public const string SQ048 = "SELECT MessageID, MessageDate, Status, FromAddress, Subject, ReadFlag, TradingPartnerID, MailProtocolID FROM message_schema WHERE Status = 10 ORDER BY MessageID";

        /// <summary>{0} message id: its attachments.</summary>
        public const string SQ049 = "SELECT AttachID, MessageID, AttachName, AttachFile, Status FROM mail_attachment WHERE MessageID = {0}";

        /// <summary>{0} status, {1} message id: the message's status.</summary>
        public const string SQ059 = "UPDATE message_schema SET Status = {0} WHERE MessageID = {1}";

        /// <summary>{0} status, {1} message id: the status of the message's attachments.</summary>
        public const string SQ060 = "UPDATE mail_attachment SET Status = {0} WHERE MessageID = {1}";

        /// <summary>Messages not read yet.</summary>
        public const string SQLGetMsg = "SELECT MessageID, MessageDate, Status, FromAddress, Subject, ReadFlag, TradingPartnerID, MailProtocolID FROM message_schema WHERE ReadFlag = 0 ORDER BY MessageID";
        #endregion

        #region Mail setup
        /// <summary>Removes the mail setup before the new one is written.</summary>
        public const string SQ008 = "DELETE FROM mail_setup";

        /// <summary>{0} protocol id, {1} in port, {2} out port, {3} SSL, {4} incoming server, {5} outgoing server, {6} user, {7} email, {8} password, {9} automatic, {10} send, {11} receive, {12} minutes.</summary>
        public const string SQ006 = "INSERT INTO mail_setup (MailProtocolID, InPort, OutPort, IsSSL, IncomingServer, OutgoingServer, UserName, Email, Password, IsAuto, IsSend, IsReceive, ScheduleInMin) VALUES ({0}, {1}, {2}, {3}, '{4}', '{5}', '{6}', '{7}', '{8}', {9}, {10}, {11}, {12})";

        /// <summary>As SQ006 without the password: {8} automatic, {9} send, {10} receive, {11} minutes.</summary>
        public const string SQ007 = "INSERT INTO mail_setup (MailProtocolID, InPort, OutPort, IsSSL, IncomingServer, OutgoingServer, UserName, Email, IsAuto, IsSend, IsReceive, ScheduleInMin) VALUES ({0}, {1}, {2}, {3}, '{4}', '{5}', '{6}', '{7}', {8}, {9}, {10}, {11})";

        /// <summary>The mail setup.</summary>
        public const string SQ015 = "SELECT MailProtocolID, InPort, OutPort, IsSSL, IncomingServer, OutgoingServer, UserName, Email, Password, IsAuto, IsSend, IsReceive, ScheduleInMin FROM mail_setup";
        #endregion

        #region Trading partners
        /// <summary>{0} name, {1} protocol id, {2} email, {3} alternate email, {4} client id, {5} schema location.</summary>
        public const string SQ003 = "INSERT INTO trading_partner_schema (TPName, MailProtocolID, EmailID, AlternateEmailID, ClientID, XSDLocation) VALUES ('{0}', {1}, '{2}', '{3}', '{4}', '{5}')";

        /// <summary>As SQ003, {6} the partner to change.</summary>
        public const string SQ038 = "UPDATE trading_partner_schema SET TPName = '{0}', MailProtocolID = {1}, EmailID = '{2}', AlternateEmailID = '{3}', ClientID = '{4}', XSDLocation = '{5}' WHERE TradingPartnerID = {6}";

        /// <summary>{0} email, {1} partner id: how many other partners have the address.</summary>
        public const string SQ004 = "SELECT COUNT(*) FROM trading_partner_schema WHERE (EmailID = '{0}' OR AlternateEmailID = '{0}') AND TradingPartnerID <> {1}";

        /// <summary>{0} email, {1} alternate email, {2} partner id: how many other partners have either address.</summary>
        public const string SQ005 = "SELECT COUNT(*) FROM trading_partner_schema WHERE (EmailID IN ('{0}', '{1}') OR AlternateEmailID IN ('{0}', '{1}')) AND TradingPartnerID <> {2}";

        /// <summary>The partners with their protocol names.</summary>
        public const string SQ022 = "SELECT t.TradingPartnerID, t.TPName, p.MailProtocol, t.EmailID, t.AlternateEmailID, t.ClientID, t.XSDLocation FROM trading_partner_schema t LEFT JOIN mail_protocol p ON p.MailProtocolID = t.MailProtocolID ORDER BY t.TPName";

        /// <summary>The partners that mail through POP3.</summary>
        public const string SQ022POP3 = "SELECT t.TradingPartnerID, t.TPName, p.MailProtocol, t.EmailID, t.AlternateEmailID, t.ClientID, t.XSDLocation FROM trading_partner_schema t JOIN mail_protocol p ON p.MailProtocolID = t.MailProtocolID WHERE p.MailProtocol = 'POP3/Email' ORDER BY t.TPName";

        /// <summary>The partners' ids and names.</summary>
        public const string TPSQ040 = "SELECT TradingPartnerID, TPName FROM trading_partner_schema ORDER BY TPName";

        /// <summary>{0} partner id.</summary>
        public const string SQ039 = "DELETE FROM trading_partner_schema WHERE TradingPartnerID = {0}";

        /// <summary>The partners with their email address (the message rules' choice).</summary>
        public const string SQ041 = "SELECT TradingPartnerID, TPName, EmailID FROM trading_partner_schema ORDER BY TPName";

        /// <summary>The eBay partners, with their protocol's id and name.</summary>
        public const string eBaySQL0006 = "SELECT t.TradingPartnerID, t.TPName, p.MailProtocolID, p.MailProtocol FROM trading_partner_schema t JOIN mail_protocol p ON p.MailProtocolID = t.MailProtocolID WHERE p.MailProtocol = 'eBay' ORDER BY t.TPName";

        /// <summary>{0} name, {1} protocol id, {2} user, {3} password, {4} token, {5} developer id, {6} certificate id, {7} application id, {8} item mapping, {9} item name, {10} discount item, {11} type, {12} last updated.</summary>
        public const string eBaySQL0001 = "INSERT INTO trading_partner_schema (TPName, MailProtocolID, UserName, Password, eBayAuthToken, eBayDevId, eBayCertID, eBayAppId, eBayItemMapping, eBayItemName, eBayDiscountItem, eBayType, LastUpdatedDate) VALUES ('{0}', {1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}')";

        /// <summary>{0} name, {1} protocol id, {2} user, {3} password, {4} token, {5} item mapping, {6} item name, {7} discount item, {8} type, {9} last updated, {10} the partner to change.</summary>
        public const string eBaySQL0005 = "UPDATE trading_partner_schema SET TPName = '{0}', MailProtocolID = {1}, UserName = '{2}', Password = '{3}', eBayAuthToken = '{4}', eBayItemMapping = '{5}', eBayItemName = '{6}', eBayDiscountItem = '{7}', eBayType = '{8}', LastUpdatedDate = '{9}' WHERE TradingPartnerID = {10}";

        /// <summary>A web store partner: {0} name, {1} protocol id, {2} user, {3} password, {4} store address, {5} port, {6} database, {7} shipping item, {8} SSH host, {9} SSH port, {10} SSH user, {11} SSH password, {12} table prefix, {13} last updated.</summary>
        public const string ZenCartSQL001 = "INSERT INTO trading_partner_schema (TPName, MailProtocolID, UserName, Password, OSCWebStoreUrl, OSCPort, OSCDatabase, ShippingItem, SSHHostName, SSHPortNo, SSHUserName, SSHPassword, DBPrefix, LastUpdatedDate) VALUES ('{0}', {1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}', '{13}')";

        /// <summary>As ZenCartSQL001, {14} the partner to change.</summary>
        public const string ZenCartSQL0003 = "UPDATE trading_partner_schema SET TPName = '{0}', MailProtocolID = {1}, UserName = '{2}', Password = '{3}', OSCWebStoreUrl = '{4}', OSCPort = '{5}', OSCDatabase = '{6}', ShippingItem = '{7}', SSHHostName = '{8}', SSHPortNo = '{9}', SSHUserName = '{10}', SSHPassword = '{11}', DBPrefix = '{12}', LastUpdatedDate = '{13}' WHERE TradingPartnerID = {14}";

        public const string OSCommerceSQL0001 = ZenCartSQL001;
        public const string OSCommerceSQL0003 = ZenCartSQL0003;
        public const string XCartSQL0001 = ZenCartSQL001;
        public const string XCartSQL0003 = ZenCartSQL0003;

        /// <summary>{0} name, {1} protocol id, {2} account number, {3} account code, {4} state, {5} company, {6} phone, {7} type, {8} consignment note number.</summary>
        public const string AlliedExpressSQL0001 = "INSERT INTO trading_partner_schema (TPName, MailProtocolID, AccountNumber, AccountCode, AEState, CompanyName, CompanyPhone, AEType, CannoteNumber) VALUES ('{0}', {1}, '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}')";

        /// <summary>As AlliedExpressSQL0001, {9} the partner to change.</summary>
        public const string AlliedExpressSQL0003 = "UPDATE trading_partner_schema SET TPName = '{0}', MailProtocolID = {1}, AccountNumber = '{2}', AccountCode = '{3}', AEState = '{4}', CompanyName = '{5}', CompanyPhone = '{6}', AEType = '{7}', CannoteNumber = '{8}' WHERE TradingPartnerID = {9}";

        /// <summary>{0} name, {1} account number, {2} account code, {3} state, {4} company, {5} phone, {6} type, {7} consignment note number, {8} the protocol id of the partner to change.</summary>
        public const string AlliedExpressSQL0004 = "UPDATE trading_partner_schema SET TPName = '{0}', AccountNumber = '{1}', AccountCode = '{2}', AEState = '{3}', CompanyName = '{4}', CompanyPhone = '{5}', AEType = '{6}', CannoteNumber = '{7}' WHERE MailProtocolID = {8}";
        #endregion

        #region Message rules and statuses
        /// <summary>The message statuses.</summary>
        public const string SQ042 = "SELECT StatusId, Name FROM message_status ORDER BY StatusId";

        /// <summary>The message statuses.</summary>
        public const string SQ054 = SQ042;

        /// <summary>{0} name, {1} trading partner, {2} message exact match, {3} message word match, {4} file exact match, {5} file word match, {6} transaction type, {7} mapping, {8} success status, {9} error status, {10} rule status, {11} chime, {12} alarm.</summary>
        public const string SQ043 = "INSERT INTO message_rule (Name, TradingPartner, MsgExactMatch, MsgSpecificWordMatch, FileExactMatch, FileSpecificWordMatch, TransactionType, UseMapping, SuccessStatus, ErrorStatus, RuleStatus, SoundChime, SoundAlarm) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', {11}, {12})";

        /// <summary>As SQ043, {13} the rule to change.</summary>
        public const string SQ044 = "UPDATE message_rule SET Name = '{0}', TradingPartner = '{1}', MsgExactMatch = '{2}', MsgSpecificWordMatch = '{3}', FileExactMatch = '{4}', FileSpecificWordMatch = '{5}', TransactionType = '{6}', UseMapping = '{7}', SuccessStatus = '{8}', ErrorStatus = '{9}', RuleStatus = '{10}', SoundChime = {11}, SoundAlarm = {12} WHERE RuleId = {13}";

        /// <summary>The rules.</summary>
        public const string SQ045 = "SELECT RuleId, Name, TradingPartner, MsgExactMatch, MsgSpecificWordMatch, FileExactMatch, FileSpecificWordMatch, TransactionType, UseMapping, SuccessStatus, ErrorStatus, RuleStatus, SoundChime, SoundAlarm FROM message_rule ORDER BY Name";

        /// <summary>{0} rule id.</summary>
        public const string SQ046 = "DELETE FROM message_rule WHERE RuleId = {0}";

        /// <summary>{0} name, {1} rule id: how many other rules have the name.</summary>
        public const string SQ047 = "SELECT COUNT(*) FROM message_rule WHERE Name = '{0}' AND RuleId <> {1}";

        /// <summary>The active rules.</summary>
        public const string SQ050 = "SELECT RuleId, Name, TradingPartner, MsgExactMatch, MsgSpecificWordMatch, FileExactMatch, FileSpecificWordMatch, TransactionType, UseMapping, SuccessStatus, ErrorStatus, RuleStatus, SoundChime, SoundAlarm FROM message_rule WHERE RuleStatus = 'Active' ORDER BY Name";
        #endregion

        #region Message monitoring services
        /// <summary>{0} name, {1} folder, {2} period, {3} active (1 or 0).</summary>
        public const string SQMS28 = "INSERT INTO message_monitor (Name, Folder, Period, IsActive) VALUES ('{0}', '{1}', '{2}', {3})";

        /// <summary>As SQMS28, {4} the service to change.</summary>
        public const string SQMS29 = "UPDATE message_monitor SET Name = '{0}', Folder = '{1}', Period = '{2}', IsActive = {3} WHERE MonitorId = {4}";

        /// <summary>Removes the service whose id is bound to the ? marker.</summary>
        public const string SQMS30 = "DELETE FROM message_monitor WHERE MonitorId = ?";

        /// <summary>{0} name: the service.</summary>
        public const string SQMS31 = "SELECT MonitorId, Name, Folder, Period, IsActive FROM message_monitor WHERE Name = '{0}'";

        /// <summary>{0} name: how many services have it.</summary>
        public const string SQMS32 = "SELECT COUNT(*) FROM message_monitor WHERE Name = '{0}'";

        /// <summary>The services.</summary>
        public const string SQMS33 = "SELECT MonitorId, Name, Folder, Period, IsActive FROM message_monitor ORDER BY Name";

        /// <summary>{0} name: the service's id.</summary>
        public const string SQMS34 = "SELECT MonitorId FROM message_monitor WHERE Name = '{0}'";

        /// <summary>The services' ids and names (the message rules' choice).</summary>
        public const string SQMServiceName = "SELECT MonitorId, Name FROM message_monitor ORDER BY Name";
        #endregion

        #region Export filters
        /// <summary>{0} data type: whether it was exported before.</summary>
        public const string SQ016 = "SELECT COUNT(*) FROM export_filter WHERE DataType = '{0}'";
        #endregion
    }
}
