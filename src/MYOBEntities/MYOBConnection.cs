using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using DataProcessingBlocks;

namespace MYOBEntities
{
    /// <summary>
    /// Reads and writes the open MYOB company file through ODBC. The company file is reached as
    /// the database named after it (its file name without extension), on the server, driver and
    /// user saved in the settings (MYOBServer, MYOBSocket, MYOBDriver, MYOBUser, MYOBPassword), by
    /// default the local MariaDB through its ODBC driver and its socket, as the signed-in user.
    /// </summary>
    public class MYOBConnection
    {
        #region Member Variables
        private static MYOBConnection m_MYOBConnection;
        #endregion

        #region Constructor
        private MYOBConnection()
        {
        }

        public static MYOBConnection GetInstance()
        {
            if (m_MYOBConnection == null)
            {
                m_MYOBConnection = new MYOBConnection();
            }
            return m_MYOBConnection;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The ODBC connection string of the open company file.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder();
                builder.Driver = Setting("MYOBDriver", "MariaDB Unicode");
                builder["Server"] = Setting("MYOBServer", "localhost");
                builder["Socket"] = Setting("MYOBSocket", "/run/mysqld/mysqld.sock");
                builder["Database"] = Path.GetFileNameWithoutExtension(CommonUtilities.GetInstance().MyobCompanyFile ?? string.Empty);
                builder["User"] = Setting("MYOBUser", Environment.UserName);
                builder["Password"] = Setting("MYOBPassword", string.Empty);
                return builder.ConnectionString;
            }
        }
        #endregion

        #region Methods
        private static string Setting(string name, string defaultValue)
        {
            string value = TransactionImporter.TransactionImporter.GetConnectionValueFromReg(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        private OdbcCommand CreateCommand(string sql, object[] values)
        {
            OdbcConnection connection = new OdbcConnection(ConnectionString);
            connection.Open();
            OdbcCommand command = new OdbcCommand(sql, connection);
            foreach (object value in values)
            {
                command.Parameters.AddWithValue("?", value ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Runs a query and returns its rows, or null when it fails.
        /// </summary>
        public DataSet GetData(string sql)
        {
            DataSet data = new DataSet();
            try
            {
                using (OdbcCommand command = CreateCommand(sql, new object[0]))
                using (command.Connection)
                {
                    new OdbcDataAdapter(command).Fill(data);
                }
                return data;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Runs a query and returns its first table, or null when it fails.
        /// </summary>
        public DataTable GetItemData(string sql)
        {
            DataSet data = GetData(sql);
            return data == null || data.Tables.Count == 0 ? null : data.Tables[0];
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row; null when there is no
        /// value. The values are bound to the query's ? markers in order.
        /// </summary>
        public object GetSingleValues(string sql, params object[] values)
        {
            using (OdbcCommand command = CreateCommand(sql, values))
            using (command.Connection)
            {
                object value = command.ExecuteScalar();
                return value == DBNull.Value ? null : value;
            }
        }

        /// <summary>
        /// Runs a statement; returns an empty string when it succeeds, else the error message.
        /// The values are bound to the statement's ? markers in order.
        /// </summary>
        public string MYOBExecuteNonQuery(string sql, params object[] values)
        {
            try
            {
                using (OdbcCommand command = CreateCommand(sql, values))
                using (command.Connection)
                {
                    command.ExecuteNonQuery();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                return ex.Message + Environment.NewLine;
            }
        }
        #endregion
    }
}
