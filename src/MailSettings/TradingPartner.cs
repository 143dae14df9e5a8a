/*
 * Stores trading-partner records in MySQL: plain e-mail partners plus several shop and shipping
 * partner types, each with its own Save method and query pair. A static table of mail protocols
 * translates between protocol names and IDs. GetMailProtocol() loads and filters that table, and
 * GetProtocolId, GetMailProtocol(int) and both constructors read it, so it must run before any of
 * them. Most Save methods choose an insert query when the partner ID is -1 and an update keyed by
 * the ID otherwise. They escape string values with EscapeSql and format them into
 * SQLQueries.Queries text. Database errors are caught and returned as false, 0 or null.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace MailSettings
{
    public class TradingPartner
    {
        #region Private Variables

        /// <summary>
        /// -1 marks a partner not yet saved. The Save methods insert for -1 and update by this ID
        /// for any other value.
        /// </summary>
        private long m_TradingPartnetID;
        private string m_Name;
        /// <summary>
        /// Stays 0 when the protocol name is not in the loaded table.
        /// </summary>
        private int m_MailProtocolID = 0;
        private string m_EmailAddress;
        private string m_ClientID;
        private string m_SchemaLocation;
        private string m_AlternateEmail;
        /// <summary>
        /// Shared by every instance and thread; GetMailProtocol overwrites it, so the protocol
        /// lookups read whichever protocol table was loaded last.
        /// </summary>
        private static DataTable m_dtProtocol;
        private const string appID = "YOUR_EBAY_APP_ID";
        private const string devID = "YOUR_EBAY_DEV_ID";
        private const string certID = "YOUR_EBAY_CERT_ID";
        #endregion Private Variables

        #region Constructors

        /// <summary>
        /// Resolves the protocol name once, at construction, so a later reload of the static table
        /// does not change m_MailProtocolID.
        /// </summary>
        public TradingPartner(long Id, string name, string protocol, string email, string altEmail, string clientID, string schemaLoacation)
        {
            m_TradingPartnetID = Id;
            m_Name = name;
            m_MailProtocolID = GetProtocolId(protocol);
            m_EmailAddress = email;
            m_ClientID = clientID;
            m_SchemaLocation = schemaLoacation;
            m_AlternateEmail = altEmail;
        }

        /// <summary>
        /// Sets only the ID and protocol, leaving name, e-mail and the other strings null. This
        /// fits the partner-specific Save methods, which take their values as arguments.
        /// </summary>
        public TradingPartner(long Id, string protocol)
        {
            m_TradingPartnetID = Id;
            m_MailProtocolID = GetProtocolId(protocol);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Escapes the value with MySqlHelper.EscapeString so it can be embedded in formatted query
        /// text. Null comes back as null, which string.Format then renders as empty.
        /// </summary>
        internal static string EscapeSql(string value)
        {
            return value == null ? null : MySqlHelper.EscapeString(value);
        }

        public bool Equal(TradingPartner trdPartner)
        {


            // This instance's string fields must be non-null, as the seven-argument constructor
            // sets them. The other partner's fields may be null because they are only passed to
            // Equals as arguments.
            if (trdPartner == null)
            {
                return false;
            }
            if (m_TradingPartnetID.Equals(trdPartner.m_TradingPartnetID) && m_Name.Equals(trdPartner.m_Name) && m_MailProtocolID.Equals(trdPartner.m_MailProtocolID)
                && m_EmailAddress.Equals(trdPartner.m_EmailAddress) && m_AlternateEmail.Equals(trdPartner.m_AlternateEmail)
                && m_ClientID.Equals(trdPartner.m_ClientID) && m_SchemaLocation.Equals(trdPartner.m_SchemaLocation))
            { return true; }
            else return false;
        }

        public static DataTable GetMailProtocol()
        {
            string sqry = SQLQueries.Queries.SQ002;
            try
            {
                // Replaces the shared table on each successful load.
                m_dtProtocol = DBConnection.MySqlDataAcess.ExecuteDataset(sqry).Tables[0];
                // Walks backwards so that a row removed at once by Delete does not shift the index
                // of rows still to visit. Only rows whose MailProtocol is exactly POP3/Email or
                // SMTP are kept.
                for (int k = m_dtProtocol.Rows.Count - 1; k >= 0; k--)
                {
                    DataRow dr = m_dtProtocol.Rows[k];
                    if ((dr["MailProtocol"].ToString() != "POP3/Email") && (dr["MailProtocol"].ToString() != "SMTP"))
                    {
                        dr.Delete();
                    }
                }
                // Delete only marks loaded rows as deleted, and reading a column of such a row
                // throws. AcceptChanges drops them, so the lookup loops below see only the kept
                // rows.
                m_dtProtocol.AcceptChanges();
            }
            catch (Exception ex)
            {
            }
            // If the query throws, the table loaded earlier is returned and kept. Before any
            // successful load, that table is null.
            return m_dtProtocol;
        }

        /// <summary>
        /// Returns null when the query throws.
        /// </summary>
        public static DataTable GeteBayTradingPartner()
        {
            string sqry = SQLQueries.Queries.eBaySQL0006;
            DataTable dtPartner = null;
            try
            {
                // Loaded into its own table so the protocol cache is left as it is.
                dtPartner = DBConnection.MySqlDataAcess.ExecuteDataset(sqry).Tables[0];
            }
            catch (Exception ex)
            {
            }
            return dtPartner;
        }

        public static int GetProtocolId(String mailProtocol)
        {
            int mProtocolId = 0;
            // Throws NullReferenceException if GetMailProtocol() has not loaded the table. Once it
            // is loaded, an unknown name returns 0. Names match ordinally, so "smtp" does not find
            // "SMTP".
            foreach (DataRow dr in m_dtProtocol.Rows)
            {
                if (dr[DataProcessingBlocks.MailProtocolColumns.MailProtocol.ToString()].ToString() == mailProtocol)
                {
                    mProtocolId = Convert.ToInt32(dr[DataProcessingBlocks.MailProtocolColumns.MailProtocolID.ToString()]);
                    break;
                }
            }
            return mProtocolId;
        }

        public static string GetMailProtocol(int Id)
        {
            string mailProtocol = string.Empty;
            // Needs the same loaded table as GetProtocolId. An unknown ID returns an empty string.
            foreach (DataRow dr in m_dtProtocol.Rows)
            {
                if (Convert.ToInt32(dr[DataProcessingBlocks.MailProtocolColumns.MailProtocolID.ToString()]) == Id)
                {
                    mailProtocol = dr[DataProcessingBlocks.MailProtocolColumns.MailProtocol.ToString()].ToString();
                    break;
                }
            }
            return mailProtocol;
        }

        public bool SaveTradingPartnerDetail()
        {
            string sqry = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                sqry = string.Format(SQLQueries.Queries.SQ003, EscapeSql(m_Name), m_MailProtocolID, EscapeSql(m_EmailAddress), EscapeSql(m_AlternateEmail), EscapeSql(m_ClientID), EscapeSql(m_SchemaLocation));
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.SQ038, EscapeSql(m_Name), m_MailProtocolID, EscapeSql(m_EmailAddress), EscapeSql(m_AlternateEmail), EscapeSql(m_ClientID), EscapeSql(m_SchemaLocation), m_TradingPartnetID);
            }
            try
            {
                // Returns true only when at least one row is affected, so an update that matches
                // no partner ID reports false.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool SaveeBayTradingPartner(String tpName, String eBayUsername, String eBayPassword, String eBayAuthToken, String eBayItemMapping, String eBayItemName, String eBayDiscountItem, String lastUpdatedDate, String eBayType)
        {
            string sqry = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                // The insert passes devID, certID and appID in slots 5 to 7. The update query
                // takes none of them and puts the partner ID last.
                sqry = string.Format(SQLQueries.Queries.eBaySQL0001, EscapeSql(tpName), m_MailProtocolID, EscapeSql(eBayUsername), EscapeSql(eBayPassword), EscapeSql(eBayAuthToken), devID, certID, appID, EscapeSql(eBayItemMapping), EscapeSql(eBayItemName), EscapeSql(eBayDiscountItem), EscapeSql(eBayType), EscapeSql(lastUpdatedDate));
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.eBaySQL0005, EscapeSql(tpName), m_MailProtocolID, EscapeSql(eBayUsername), EscapeSql(eBayPassword), EscapeSql(eBayAuthToken), EscapeSql(eBayItemMapping), EscapeSql(eBayItemName), EscapeSql(eBayDiscountItem), EscapeSql(eBayType), EscapeSql(lastUpdatedDate), m_TradingPartnetID.ToString());
            }
            try
            {
                // Unlike SaveTradingPartnerDetail, the test is >= 0. Any statement that does not
                // throw returns true, including an update that matches no row.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool SaveZenCartTradingPartner(String tpName, String zenUsername, String zenPassword, String zenWebStore, String PortNo, String dbName, String zencartShippingItem, String ssh_Url, String ssh_PortNo, String ssh_Username, String ssh_Password, String lastUpdatedDate, String db_Prefix)
        {
            string sqry = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                // Arguments follow the query's slot order, not the parameter order: db_Prefix
                // fills {12} and lastUpdatedDate fills {13}.
                sqry = string.Format(SQLQueries.Queries.ZenCartSQL001, EscapeSql(tpName), m_MailProtocolID, EscapeSql(zenUsername), EscapeSql(zenPassword), EscapeSql(zenWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(zencartShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(db_Prefix), EscapeSql(lastUpdatedDate));
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.ZenCartSQL0003, EscapeSql(tpName), m_MailProtocolID, EscapeSql(zenUsername), EscapeSql(zenPassword), EscapeSql(zenWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(zencartShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(db_Prefix), EscapeSql(lastUpdatedDate), m_TradingPartnetID.ToString());
            }
            try
            {
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Within this class, only this Save method writes the exception message and stack
                // trace to the error log before returning false.
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                return false;
            }
        }

        public bool SaveOSCommerceTradingPartner(String tpName, String oscUsername, String oscPassword, String oscWebStore, String PortNo, String dbName, String oscShippingItem, String ssh_Url, String ssh_PortNo, String ssh_Username, String ssh_Password, String lastUpdatedDate, String db_Prefix)
        {
            string sqry = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                // Uses the same slot layout as SaveZenCartTradingPartner, with db_Prefix at {12}
                // and lastUpdatedDate at {13}.
                sqry = string.Format(SQLQueries.Queries.OSCommerceSQL0001, EscapeSql(tpName), m_MailProtocolID, EscapeSql(oscUsername), EscapeSql(oscPassword), EscapeSql(oscWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(oscShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(db_Prefix), EscapeSql(lastUpdatedDate));
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.OSCommerceSQL0003, EscapeSql(tpName), m_MailProtocolID, EscapeSql(oscUsername), EscapeSql(oscPassword), EscapeSql(oscWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(oscShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(db_Prefix), EscapeSql(lastUpdatedDate), m_TradingPartnetID.ToString());
            }
            try
            {
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool SaveAlliedExpressTradingPartner(string tpName, string accountNumber, string accountCode, string AEState, string companyName, string CompanyPhone, string AExpressType, string cannoteNumber)
        {
            string sqry = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                sqry = string.Format(SQLQueries.Queries.AlliedExpressSQL0001, EscapeSql(tpName), m_MailProtocolID, EscapeSql(accountNumber), EscapeSql(accountCode),
                                     EscapeSql(AEState), EscapeSql(companyName), EscapeSql(CompanyPhone), EscapeSql(AExpressType), EscapeSql(cannoteNumber));
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.AlliedExpressSQL0003, EscapeSql(tpName), m_MailProtocolID, EscapeSql(accountNumber), EscapeSql(accountCode),
                                     EscapeSql(AEState), EscapeSql(companyName), EscapeSql(CompanyPhone), EscapeSql(AExpressType), EscapeSql(cannoteNumber), m_TradingPartnetID.ToString());
            }
            try
            {
                // Like SaveTradingPartnerDetail, this needs more than 0 affected rows to return
                // true.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        public bool UpdateAlliedExpressTradingPartner(string tpName, string accountNumber, string accountCode, string AEState, string companyName, string companyPhone, string AExpressType, string cannoteNumber)
        {
            string sqry = string.Empty;
            // Always runs an update, whatever the partner ID. The escaped strings fill {0} to {7},
            // and m_MailProtocolID is the last argument; no partner ID is passed.
            sqry = string.Format(SQLQueries.Queries.AlliedExpressSQL0004, EscapeSql(tpName), EscapeSql(accountNumber), EscapeSql(accountCode), EscapeSql(AEState), EscapeSql(companyName), EscapeSql(companyPhone), EscapeSql(AExpressType), EscapeSql(cannoteNumber), m_MailProtocolID);

            try
            {
                // A statement that runs without an exception returns true even if it matched no
                // row.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry) >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// This and the next two readers return the query's DataSet, or null when the query throws.
        /// </summary>
        public static DataSet GetTradingPartnerDetails()
        {
            string sqry = SQLQueries.Queries.SQ022;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static DataSet GetTradingPartnerAddressDetails()
        {
            string sqry = SQLQueries.Queries.SQ022POP3;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static DataSet GetTradingPartner()
        {
            string sqry = SQLQueries.Queries.TPSQ040;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static bool IsExistEmail(string email, string altEmail, long ID)
        {
            string sqry = string.Empty;
            // altEmail must not be null: Equals is called on it before the try block, so null
            // throws NullReferenceException. An empty altEmail selects SQ004 with only the e-mail;
            // otherwise SQ005 checks both addresses. ID goes last in both queries.
            if (altEmail.Equals(string.Empty))
            {
                sqry = string.Format(SQLQueries.Queries.SQ004, EscapeSql(email), ID);
            }
            else
            {
                sqry = string.Format(SQLQueries.Queries.SQ005, EscapeSql(email), EscapeSql(altEmail), ID);
            }

            try
            {
                // The scalar is converted to an int, and any value above 0 counts as found. A
                // query error returns false, which looks the same to the caller as no match.
                if (Convert.ToInt32(DBConnection.MySqlDataAcess.ExecuteScaler(sqry)) > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the affected row count, or 0 when the query throws, so 0 does not tell a failure
        /// apart from an ID that matched nothing.
        /// </summary>
        public static int DeleteTPByID(int Id)
        {
            string sqry = string.Format(SQLQueries.Queries.SQ039, Id);
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry));
            }
            catch (Exception ex)
            {
                return 0;
            }
        }


        public bool SaveXCartTradingPartner(String tpName, String oscUsername, String oscPassword, String oscWebStore, String PortNo, String dbName, String xcartShippingItem,
                                           String ssh_Url, String ssh_PortNo, String ssh_Username, String ssh_Password, String dbPrefix, String lastUpdatedDate)
        {
            string strQuery = string.Empty;
            if (m_TradingPartnetID == -1)
            { //// if New Trading Partner  
                // Here dbPrefix and lastUpdatedDate are declared in slot order, filling {12} and
                // {13}.
                strQuery = string.Format(SQLQueries.Queries.XCartSQL0001, EscapeSql(tpName), m_MailProtocolID, EscapeSql(oscUsername), EscapeSql(oscPassword), EscapeSql(oscWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(xcartShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(dbPrefix), EscapeSql(lastUpdatedDate));
            }
            else
            {
                strQuery = string.Format(SQLQueries.Queries.XCartSQL0003, EscapeSql(tpName), m_MailProtocolID, EscapeSql(oscUsername), EscapeSql(oscPassword), EscapeSql(oscWebStore), EscapeSql(PortNo), EscapeSql(dbName), EscapeSql(xcartShippingItem), EscapeSql(ssh_Url), EscapeSql(ssh_PortNo), EscapeSql(ssh_Username), EscapeSql(ssh_Password), EscapeSql(dbPrefix), EscapeSql(lastUpdatedDate), m_TradingPartnetID.ToString());
            }
            try
            {
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(strQuery) >= 0)
                {
                    return true;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion Public Methods
    }
}
