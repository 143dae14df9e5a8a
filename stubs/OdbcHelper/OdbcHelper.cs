// Stands in for OdbcHelper of OB.ApplicationBlocks.Data, a data-access helper that no package
// registry serves. Only DBConnection.MySqlDataAcess uses it: these are the calls it makes, each
// running one command on the open connection it is given, over System.Data.Odbc.
using System.Data;
using System.Data.Odbc;

namespace OB.ApplicationBlocks.Data
{
    /// <summary>
    /// Runs a command on an open ODBC connection and returns its count, rows or first value.
    /// </summary>
    public static class OdbcHelper
    {
        #region Private Methods
        private static OdbcCommand CreateCommand(OdbcConnection connection, CommandType commandType, string commandText, OdbcParameter[] commandParameters)
        {
            OdbcCommand command = new OdbcCommand(commandText, connection);
            command.CommandType = commandType;
            if (commandParameters != null)
            {
                command.Parameters.AddRange(commandParameters);
            }
            return command;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Runs a command with its parameters (bound to the ? markers in order) and returns the
        /// number of rows it changed.
        /// </summary>
        public static int ExecuteNonQuery(OdbcConnection connection, CommandType commandType, string commandText, params OdbcParameter[] commandParameters)
        {
            using (OdbcCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs a query and returns its rows, one table per result.
        /// </summary>
        public static DataSet ExecuteDataset(OdbcConnection connection, CommandType commandType, string commandText, params OdbcParameter[] commandParameters)
        {
            using (OdbcCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                DataSet dataSet = new DataSet();
                new OdbcDataAdapter(command).Fill(dataSet);
                return dataSet;
            }
        }

        /// <summary>
        /// The same as ExecuteDataset; no caller tells the two apart.
        /// </summary>
        public static DataSet ExecuteDataset1(OdbcConnection connection, CommandType commandType, string commandText, params OdbcParameter[] commandParameters)
        {
            return ExecuteDataset(connection, commandType, commandText, commandParameters);
        }

        /// <summary>
        /// Runs a query and returns the first column of its first row, or null where it has none.
        /// </summary>
        public static object ExecuteScalar(OdbcConnection connection, CommandType commandType, string commandText, params OdbcParameter[] commandParameters)
        {
            using (OdbcCommand command = CreateCommand(connection, commandType, commandText, commandParameters))
            {
                return command.ExecuteScalar();
            }
        }
        #endregion
    }
}
