/*
 * Holds one mail account's settings (protocol, servers, ports, SSL flag, credentials, send and
 * receive flags and a schedule in minutes) and writes them to the MySQL database. Static readers
 * fetch the mail setup, new mail, attachments and unread messages as DataSets. The constructor
 * turns the protocol name into an ID through TradingPartner.GetProtocolId, so
 * TradingPartner.GetMailProtocol() must have loaded the protocol table first. Every call goes
 * through DBConnection.MySqlDataAcess with query text from SQLQueries.Queries, and failures come
 * back as false or null rather than exceptions.
 */
using System;
using System.Data;

namespace MailSettings
{
    public class MailSetup
    {
        #region Private Variables

        /// <summary>
        /// Stays 0 when the protocol name is not found, because GetProtocolId returns 0 for an
        /// unknown name.
        /// </summary>
        private int m_MailProtcolID = 0;
        private int m_InPort;
        private int m_OutPort;
        private string m_IncommingServer;
        private string m_OutgoingServer;
        private string m_UserName;
        private string m_Email;
        private string m_Password;
        /// <summary>
        /// Neither constructor sets this, so it stays false until the property is assigned. It
        /// decides whether SaveMailSetupDetails stores m_Password.
        /// </summary>
        private bool m_IsPasswordRemembered;
        private bool m_IsSSL;
        private bool m_IsAuto;
        private bool m_IsSend;
        private bool m_IsRecieve;
        private int m_scheduleInMin;
        #endregion Private Variables

        #region Constructors

        public MailSetup(string mProtocol, string inServer, string outServer, string inPort, string outPort, bool isSSL,
                        string userName, string email, string Pass, bool isAuto, bool isSend, bool isReceive, int inMin)
        {
            m_MailProtcolID = TradingPartner.GetProtocolId(mProtocol);
            // Convert.ToInt16 turns a null string into 0. Non-numeric text throws FormatException,
            // and a value outside -32768..32767 throws OverflowException.
            m_InPort = Convert.ToInt16(inPort);
            m_OutPort = Convert.ToInt16(outPort);
            m_IsSSL = isSSL;
            m_IncommingServer = inServer;
            m_OutgoingServer = outServer;
            m_UserName = userName;
            m_Email = email;
            m_Password = Pass;
            m_IsAuto = isAuto;
            m_IsSend = isSend;
            m_IsRecieve = isReceive;
            m_scheduleInMin = inMin;
        }

        /// <summary>
        /// Leaves every field at its default: null strings, 0 and false. A later save then writes
        /// null text as empty, because EscapeSql passes null through and string.Format renders null
        /// as nothing.
        /// </summary>
        public MailSetup()
        {
        }

        #endregion Constructors

        #region Get Set Properties

        public bool IsPasswordRemembered
        {
            set { m_IsPasswordRemembered = value; }
            get { return m_IsPasswordRemembered; }
        }

        #endregion Get Set Properties

        #region Public Methods

        public bool SaveMailSetupDetails()
        {
            // SQ008 runs before the save statement and its row count is ignored. Only the second
            // statement decides the return value.
            string sqry = SQLQueries.Queries.SQ008;
            string strQuery = string.Empty;
            // SQ006 takes the escaped password at index 8. SQ007 has no password slot, so m_IsAuto
            // moves into index 8 and every later argument shifts down by one.
            if (IsPasswordRemembered == true)
            {
                strQuery = string.Format(SQLQueries.Queries.SQ006, m_MailProtcolID, m_InPort, m_OutPort, m_IsSSL, TradingPartner.EscapeSql(m_IncommingServer),
                                        TradingPartner.EscapeSql(m_OutgoingServer), TradingPartner.EscapeSql(m_UserName), TradingPartner.EscapeSql(m_Email), TradingPartner.EscapeSql(m_Password), m_IsAuto, m_IsSend, m_IsRecieve, m_scheduleInMin);
            }
            else
            {
                strQuery = string.Format(SQLQueries.Queries.SQ007, m_MailProtcolID, m_InPort, m_OutPort, m_IsSSL, TradingPartner.EscapeSql(m_IncommingServer),
                                         TradingPartner.EscapeSql(m_OutgoingServer), TradingPartner.EscapeSql(m_UserName), TradingPartner.EscapeSql(m_Email), m_IsAuto, m_IsSend, m_IsRecieve, m_scheduleInMin);
            }
            try
            {
                DBConnection.MySqlDataAcess.ExecuteNonQuery(sqry);
                // Returns true only when the save statement affects at least one row. An exception
                // from either statement returns false.
                if (DBConnection.MySqlDataAcess.ExecuteNonQuery(strQuery) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// This and each reader below return the query's DataSet, or null when the query throws, so
        /// callers must check for null.
        /// </summary>
        public static DataSet GetMailSetupDetails()
        {
            string sqry = SQLQueries.Queries.SQ015;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static DataSet GetNewMail()
        {
            string sqry = SQLQueries.Queries.SQ048;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static DataSet GetAttchmentById(int Id)
        {
            string sqry = string.Format(SQLQueries.Queries.SQ049, Id);
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static DataSet GetUnReadMail()
        {
            string sqry = SQLQueries.Queries.SQLGetMsg;
            try
            {
                return (DBConnection.MySqlDataAcess.ExecuteDataset(sqry));
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion Public Methods
    }
}
