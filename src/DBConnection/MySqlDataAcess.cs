/*
 * Runs SQL text against a MySQL database over ODBC and reads and writes per-user import and export
 * options in the Windows registry under HKEY_CURRENT_USER\SOFTWARE. Each database helper gets a
 * fresh connection from Open, passes it with the command to OdbcHelper, turns failures into
 * exceptions carrying text from MessageCodes, and calls Close in a finally block, so callers never
 * hold a connection themselves. Those helpers share one static connection field, so Close acts on
 * whichever connection was assigned to it last. The registry helpers come in set/get pairs:
 * setters write bool values, which the registry stores as the strings "True" or "False", and
 * getters return true only when the stored value is exactly "True". Registry permission errors are
 * shown in a message box instead of being thrown.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using OB.ApplicationBlocks.Data;
using System.Data.SqlClient;
using TransactionImporter;
using Microsoft.Win32;
using SQLQueries;
using DataProcessingBlocks;
using EDI.Constant;
using System.Security;

namespace DBConnection
{
    /// <summary>
    /// For establishing the connection with MySQL Database
    /// </summary>
    public class MySqlDataAcess
    {

        /// <summary>
        /// Shared by Open, Close and TestConnection; each Open or TestConnection call replaces it
        /// with a new connection object, and Close always works on the one currently held here.
        /// </summary>
        static OdbcConnection connection;

        /// <summary>
        /// To open the MySQL Database Connection
        /// </summary>
        /// <returns></returns>
        static OdbcConnection Open()
        {          
            // A new connection object is built on every call from the connection string read from
            // the registry value named MySQLConnectionString, so settings changed there take
            // effect on the next query without a restart.
            connection = new OdbcConnection(TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString"));
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }


                // Open returns the connection only when it actually reached the Open state;
                // otherwise it returns null, and that null is what the helper methods then pass on
                // to OdbcHelper.
                if (connection.State == ConnectionState.Open)
                {
                    return connection;
                }
                else
                {
                    return null;
                }
            }
            catch (OdbcException)
            {
                // Only ODBC failures are translated here into the ER016 message; any other
                // exception from building or opening the connection passes to the caller
                // unchanged.
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER016"));
            }
        }

        /// <summary>
        /// To close the DB Connection
        /// </summary>
        /// <returns></returns>
        static OdbcConnection Close()
        {
            // Close is called from the finally blocks of the query helpers, so an exception thrown
            // here replaces any result or earlier exception of the query that called it.
            try
            {
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }


                // When the connection reports Closed it is handed back; when it is still not
                // closed after Close, it is disposed and null is returned. Callers in this class
                // ignore the return value.
                if (connection.State == ConnectionState.Closed)
                {
                    return connection;
                }
                else
                {
                    connection.Dispose();
                    return null;
                }
            }
            catch
            {
                // Every failure while closing, of any type, surfaces as a single exception
                // carrying the ER017 message text.
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER017"));
            }
        }

        /// <summary>
        /// Test the DB connection
        /// </summary>
        public static void TestConnection()
        {
            try
            {
                // Opens a connection to check that the registry connection string works and leaves
                // it open in the shared field; the next Open replaces the field, and a later Close
                // only acts on whatever the field holds at that time.
                connection = new OdbcConnection(TransactionImporter.TransactionImporter.GetConnectionValueFromReg("MySQLConnectionString"));
                connection.Open();
            }
            catch (Exception)
            {
                // Any failure, not only an ODBC one, is reported with the same ER016 message that
                // Open uses, so callers cannot tell the failure kinds apart.
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER016"));
            }
        }

        /// <summary>
        /// Execute the Non Query
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static int ExecuteNonQuery(string commandText)
        {
            try
            {
                // The command is sent as plain text with no parameters, so any values in
                // commandText must already be formatted and escaped by the caller.
                return OdbcHelper.ExecuteNonQuery(Open(), CommandType.Text, commandText);
            }
            catch (OdbcException)
            {
                // Only OdbcException is wrapped with the ER018 message; other exceptions, such as
                // those from OdbcHelper itself, reach the caller as they are.
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
            finally
            {
                // Runs after the return value has been computed, so the row count is already known
                // when the connection is closed.
                Close();
            }
        }

        /// <summary>
        /// Fetching mail Protocol Id for the entered message Id
        /// </summary>
        /// <param name="messageID"></param>
        /// <returns></returns>
        public static int GetMailProtocolID(int messageID)
        {
            // The message id is inserted into the SQ052 query template; as an int it can only
            // contribute digits and a minus sign to the SQL.
            string strSQL = string.Format(Queries.SQ052, messageID);
            try
            {
                // Convert.ToInt32 turns a null result into 0, while a DBNull result throws
                // InvalidCastException, which the next handler also maps to 0.
                return Convert.ToInt32(ExecuteScaler(strSQL));
            }
            catch (InvalidCastException)
            {
                return 0;
            }
            catch (NullReferenceException)
            {
                return 0;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Fetching mail Protocol for the entered mail Protocol Id
        /// </summary>
        /// <param name="mailPrototcolId"></param>
        /// <returns></returns>
        public static string GetMailProtocol(int mailPrototcolId)
        {
            // The protocol id is formatted into the SQ055 query template and the single scalar
            // result is read back as text.
            string strSQL = string.Format(Queries.SQ055, mailPrototcolId);
            try
            {
                // A null scalar result makes ToString throw NullReferenceException, which is
                // caught below, so a missing row yields an empty string; a DBNull result also
                // converts to an empty string.
                return ExecuteScaler(strSQL).ToString();
            }
            catch (InvalidCastException)
            {
                return string.Empty;
            }
            catch (NullReferenceException)
            {
                return string.Empty;
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
        }
        /// <summary>
        ///    Fetching the data from database and returing as dataset
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static DataSet ExecuteDataset(string commandText)
        {
            try
            {
                // A DataSet holds its rows in memory, so the data filled here stays usable after
                // the finally block closes the connection.
                return OdbcHelper.ExecuteDataset(Open(), CommandType.Text, commandText);
            }
            catch (OdbcException)
            {
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Runs commandText as plain text through OdbcHelper.ExecuteDataset1 on a freshly opened
        /// connection, wraps ODBC failures with the ER018 message, and closes the shared connection
        /// in finally, the same way ExecuteDataset does.
        /// </summary>
        public static DataSet ExecuteDataset1(string commandText)
        {
            try
            {
                return OdbcHelper.ExecuteDataset1(Open(), CommandType.Text, commandText);
            }
            catch (OdbcException)
            {
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// To test scalar Query's execution in database
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public static object ExecuteScaler(string commandText)
        {
            try
            {
                // The raw scalar object is returned unconverted; callers such as GetMailProtocolID
                // and UpdateExprotFilter convert it and handle null and DBNull themselves.
                return OdbcHelper.ExecuteScalar(Open(), CommandType.Text, commandText);
            }

            catch
            {
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Runs one parameterized non-query, with the single odbcparam bound to the command text,
        /// and returns the count reported by OdbcHelper; the connection handling and error wrapping
        /// match ExecuteNonQuery.
        /// </summary>
        public static int InsertISMFile(string commandText, OdbcParameter odbcparam)
        {
            try
            {
                return OdbcHelper.ExecuteNonQuery(Open(), CommandType.Text, commandText, odbcparam);
            }
            catch (OdbcException)
            {
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
            finally
            {
                Close();
            }
        }
        /// <summary>
        /// Updates Export Filteration Details to the database
        /// </summary>
        /// <param name="date"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        public static bool UpdateExprotFilter(DateTime date, string dataType)
        {
            try
            {
                // Builds the current time without zero padding, so at 09:05:03 this gives "9:5:3";
                // it is appended after the date's own "HH:mm" part to form the stored string.
                string time = DateTime.Now.TimeOfDay.Hours.ToString() + ":" + DateTime.Now.TimeOfDay.Minutes.ToString() + ":" + DateTime.Now.TimeOfDay.Seconds.ToString();
                // Backslashes are doubled and single quotes doubled before the value is placed in
                // the SQ016 query, so a data type of a'b\c becomes a''b\\c; a null data type stays
                // null.
                string safeDataType = dataType == null ? null : dataType.Replace("\\", "\\\\").Replace("'", "''");
                string strsql = string.Format(Queries.SQ016, safeDataType);
                int count = 0;
                // Failures of the count query are swallowed here, leaving count at 0, so a
                // database problem makes the method return false instead of throwing.
                try
                {
                    count = Convert.ToInt32(ExecuteScaler(strsql));
                }
                catch
                {

                }
                // Both branches store the same registry value, so the export date is recorded
                // whatever the count is; the raw dataType, not the escaped copy, is used as the
                // registry value name.
                if (count.Equals(0))
                {
                    StoreExportRegistry(dataType, date.ToString("yyyy-MM-dd HH:mm") + " " + time);
                }
                else
                {
                    StoreExportRegistry(dataType, date.ToString("yyyy-MM-dd HH:mm") + " " + time);

                }
                // The result only reports whether the SQ016 query found a positive count, for
                // example 3 gives true and 0 or a failed query gives false.
                if (count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                throw new Exception(MessageCodes.GetValue("Weltevia Axis ER018"));
            }
        }

        /// <summary>
        /// Records one value under HKEY_CURRENT_USER\SOFTWARE\Weltevia Systems\Connection, named by
        /// exportType and holding exportDate as a string; UpdateExprotFilter calls it with a
        /// "yyyy-MM-dd HH:mm" date followed by the current time.
        /// </summary>
        public static void StoreExportRegistry(string exportType, string exportDate)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // CreateSubKey opens the key when it already exists and creates it otherwise, so
                // repeated calls reuse the same key and overwrite the value of the same name.
                RegistryKey key1 = adminkey.CreateSubKey("Weltevia Systems" + "\\" + "Connection");
                key1.SetValue(exportType, exportDate);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to export.Need administrative privileges.");
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to export.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Storing wheather DB exist or not
        /// </summary>
        /// <param name="isExist"></param>
        public static void StoreEDIRegistry(bool isExist)
        {
            // The bool is written through SetValue, which stores it as the string "True" or
            // "False" under the DBExist subkey, overwriting any earlier value.
            try
            {
                Microsoft.Win32.RegistryKey adminkey1 = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                RegistryKey key1 = adminkey1.CreateSubKey("Weltevia Systems" + "\\" + "DBExist");
                key1.SetValue("IsDBExist", isExist);
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to export.Need administrative privileges.");
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to export.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Storing the Import Option Status Details
        /// </summary>
        /// <param name="isAutoNumbering"></param>
        /// <param name="isUpdateAddress"></param>
        public static void StoreStatusDetailsRegistry(string connectedSoftware, bool isAutoNumbering, bool isUpdateAddress)
        {
            // The two software names are checked independently; any other name, including
            // differences in letter case, writes nothing, and a null name throws
            // NullReferenceException, which these handlers do not catch.
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    // The subkey is opened writable first and created only when missing; both
                    // paths write the same two values, stored as "True" or "False" strings, which
                    // GetAutoNumberingStatus and GetAddressDetailsStatus later compare against
                    // "True".
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Numbering_UpdateAddress", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("IsAutoNumbering", isAutoNumbering);
                        adminkey1.SetValue("IsUpdateAddressDetails", isUpdateAddress);
                    }
                    else
                    {
                        RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBooks\\Import\\Numbering_UpdateAddress");
                        key.SetValue("IsAutoNumbering", isAutoNumbering);
                        key.SetValue("IsUpdateAddressDetails", isUpdateAddress);
                    }
                }
                // Xero settings go to a separate subkey, so they never affect the QuickBooks
                // values read by the getters below.
                if (connectedSoftware.Equals("Xero"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\Xero\\Import\\Numbering_UpdateAddress", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("IsAutoNumbering", isAutoNumbering);
                        adminkey1.SetValue("IsUpdateAddressDetails", isUpdateAddress);
                    }
                    else
                    {
                        RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\Xero\\Import\\Numbering_UpdateAddress");
                        key.SetValue("IsAutoNumbering", isAutoNumbering);
                        key.SetValue("IsUpdateAddressDetails", isUpdateAddress);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }
        /// <summary>
        /// Retrieving the autonumbering status
        /// </summary>
        /// <returns></returns>
        public static bool GetAutoNumberingStatus(string connectedSoftware)
        {
            try
            {
                // The SOFTWARE key is opened with write access even though this method only reads;
                // that request can raise the permission exceptions handled below.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // Only "QuickBooks" is looked up here; for any other name control falls through to
                // the final return and the result is false.
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Numbering_UpdateAddress", true);

                    if (adminkey1 != null)
                        {
                            object value = adminkey1.GetValue("IsAutoNumbering");
                        // Comparing with "True" as a string matches what
                        // StoreStatusDetailsRegistry writes; a missing value gives null and so
                        // false, as does "False" or a value in any other type or spelling.
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }


        /// <summary>
        /// Retrieving the status of updating customer / vendor addresses
        /// </summary>
        /// <returns></returns>
        public static bool GetAddressDetailsStatus(string connectedSoftware)
        {
            try
            {
                // Reads the IsUpdateAddressDetails value written by StoreStatusDetailsRegistry
                // from the same QuickBooks subkey, following the same false-on-absence rules as
                // GetAutoNumberingStatus.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Numbering_UpdateAddress", true);
                    if (adminkey1 != null)
                        {
                            object value = adminkey1.GetValue("IsUpdateAddressDetails");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }
        /// <summary>
        /// Storing the Transaction Option Status Details
        /// </summary>
        /// <param name="isSkip"></param>
        /// <param name="isOverwrite"></param>
        /// <param name="isAppend"></param>
        public static void StoreTransactionOptionStatus(string connectedSoftware, bool isDuplicate, bool isSkip, bool isOverwrite, bool isAppend)
        {
            // Writes the four transaction options only for "QuickBooks"; any other software name
            // leaves the registry untouched, and a null name throws NullReferenceException, which
            // is not caught.
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    // The four flags are written together under Trans_Options, each as a "True" or
                    // "False" string; the getters for duplicate, skip and overwrite read them back
                    // one at a time.
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("IsDuplicate", isDuplicate);
                        adminkey1.SetValue("IsSkip", isSkip);
                        adminkey1.SetValue("IsOverwrite", isOverwrite);
                        adminkey1.SetValue("IsAppend", isAppend);
                    }
                    else
                    {
                        RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options");
                        key.SetValue("IsDuplicate", isDuplicate);
                        key.SetValue("IsSkip", isSkip);
                        key.SetValue("IsOverwrite", isOverwrite);
                        key.SetValue("IsAppend", isAppend);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }
        /// <summary>
        /// Retrieving the Duplicate status
        /// </summary>
        /// <returns></returns>
        public static bool GetDuplicateStatus(string connectedSoftware)
        {
            // Reads IsDuplicate from the QuickBooks Trans_Options subkey; the result is false when
            // the name is not "QuickBooks", the key or value is missing, or the value is anything
            // but the string "True".
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                        {
                            object value = adminkey1.GetValue("IsDuplicate");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }
        /// <summary>
        /// Retrieving the Skip status
        /// </summary>
        /// <returns></returns>
        public static bool GetSkipStatus(string connectedSoftware)
        {
            // Reads IsSkip from the same subkey written by StoreTransactionOptionStatus, returning
            // false in the same cases as GetDuplicateStatus.
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                        {
                            object value = adminkey1.GetValue("IsSkip");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }
        /// <summary>
        /// Retrieving the Overwrite status
        /// </summary>
        /// <returns></returns>
        public static bool GetOverwriteStatus(string connectedSoftware)
        {
            // Reads IsOverwrite from the same subkey written by StoreTransactionOptionStatus,
            // returning false in the same cases as GetDuplicateStatus.
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                        {
                            object value = adminkey1.GetValue("IsOverwrite");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reports the GrossToNet flag written by SetGrossToNetStatus, returning true only when the
        /// stored value is the string "True".
        /// </summary>
        public static bool GetGrossToNetStatus(string connectedSoftware)
        {
            try
            {
                // The key path here is fixed to Weltevia Systems\QuickBook\Import\Trans_Options,
                // which is the path SetGrossToNetStatus writes; if the SOFTWARE key itself cannot
                // be opened, the chained OpenSubKey throws NullReferenceException, which is not
                // caught.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true).OpenSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options", true);
                if (adminkey != null)
                {
                    object value = adminkey.GetValue("GrossToNet");
                    if ("True".Equals(value))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
        }

        /// <summary>
        /// Retrieving the Vendor Part Number Lookup status
        /// </summary>
        /// <returns></returns>
        public static bool GetVendorPartNumberLookupStatus(string connectedSoftware)
        {
            try
            {
                // Reads IsVendorPartNumberLookup, written by SetVendorPartNumberLookupStatus, from
                // the QuickBooks Trans_Options subkey shared with the transaction options.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                    {
                        object value = adminkey1.GetValue("IsVendorPartNumberLookup");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Retrieving the Prism ALU Lookup status
        /// </summary>
        /// <returns></returns>
        public static bool GetALULookupStatus(string connectedSoftware)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // This lookup is keyed to the name "QuickBooks POS" and reads from the
                // QuickBookPOS subkey, the same pair SetALULookupStatus uses; any other name
                // returns false.
                if (connectedSoftware.Equals("QuickBooks POS"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                    {
                        object value = adminkey1.GetValue("ALULookup");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Retrieving the Prism UPC Lookup status
        /// </summary>
        /// <returns></returns>
        public static bool GetUPCLookupStatus(string connectedSoftware)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // Uses the same "QuickBooks POS" name and QuickBookPOS subkey as
                // SetUPCLookupStatus, so a value stored there is read back here.
                if (connectedSoftware.Equals("QuickBooks POS"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options", true);

                    if (adminkey1 != null)
                    {
                        object value = adminkey1.GetValue("UPCLookup");
                        if ("True".Equals(value))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    return false;
                }
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            return false;
        }

        /// <summary>
        /// Retrieving the Retail SKU Lookup status
        /// </summary>
        /// <returns></returns>
        public static bool GetSKULookupStatus(string connectedSoftware)
        {
            try
            {
                // The path is fixed to the QuickBook Trans_Options subkey, which is where
                // SetSKULookupStatus writes when called with "QuickBooks POS"; a missing key or
                // value yields false.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true).OpenSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options", true);
                if (adminkey != null)
                {
                    object value = adminkey.GetValue("SKULookup");
                    if ("True".Equals(value))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
                return false;
            }
        }

        /// <summary>
        /// Setting the Vendor Part Number Lookup status
        /// </summary>
        /// <returns></returns>
        public static void SetVendorPartNumberLookupStatus(string connectedSoftware, bool value)
        {
            try
            {
                // The value is written only when the name is "QuickBooks"; the subkey is opened
                // writable first and created if absent, and the bool is stored as a "True" or
                // "False" string.
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                if (connectedSoftware.Equals("QuickBooks"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("IsVendorPartNumberLookup", value);
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBooks\\Import\\Trans_Options");
                        key.SetValue("IsVendorPartNumberLookup", value);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Setting the Prism ALU Lookup status
        /// </summary>
        /// <returns></returns>
        public static void SetALULookupStatus(string connectedSoftware, bool value)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);

                // Only "QuickBooks POS" writes anything, under the QuickBookPOS Trans_Options
                // subkey that GetALULookupStatus reads.
                if (connectedSoftware.Equals("QuickBooks POS"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("ALULookup", value);
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options");
                        key.SetValue("ALULookup", value);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Setting the Prism UPC Lookup status
        /// </summary>
        /// <returns></returns>
        public static void SetUPCLookupStatus(string connectedSoftware, bool value)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);

                // Only "QuickBooks POS" writes anything, under the same QuickBookPOS subkey that
                // GetUPCLookupStatus reads.
                if (connectedSoftware.Equals("QuickBooks POS"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("UPCLookup", value);
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBookPOS\\Import\\Trans_Options");
                        key.SetValue("UPCLookup", value);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Setting the Retail SKU Lookup status
        /// </summary>
        /// <returns></returns>
        public static void SetSKULookupStatus(string connectedSoftware, bool value)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // The name check is "QuickBooks POS" but the value goes under the QuickBook
                // Trans_Options subkey, the fixed path GetSKULookupStatus reads from.
                if (connectedSoftware.Equals("QuickBooks POS"))
                {
                    Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options", true);
                    if (adminkey1 != null)
                    {
                        adminkey1.SetValue("SKULookup", value);
                    }
                    else
                    {
                        Microsoft.Win32.RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options");
                        key.SetValue("SKULookup", value);
                    }
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }

        /// <summary>
        /// Writes the GrossToNet flag for any software name, because no name check is made; the
        /// value lands in the QuickBook Trans_Options subkey that GetGrossToNetStatus reads.
        /// </summary>
        public static void SetGrossToNetStatus(string connectedSoftware, bool value)
        {
            try
            {
                Microsoft.Win32.RegistryKey adminkey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
                // The writable open returns null when the subkey is missing, and the CreateSubKey
                // branch then creates it, so the first call on a new profile still stores the
                // value.
                Microsoft.Win32.RegistryKey adminkey1 = adminkey.OpenSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options", true);
                if (adminkey1 != null)
                {
                    adminkey1.SetValue("GrossToNet", value);
                }
                else
                {
                    Microsoft.Win32.RegistryKey key = adminkey.CreateSubKey("Weltevia Systems\\QuickBook\\Import\\Trans_Options");
                    key.SetValue("GrossToNet", value);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges." + e.Message.ToString());
            }
            catch (SecurityException)
            {
                MessageBox.Show("Unauthorized user do not have permission to access registry.Need administrative privileges.");
            }
        }

    }

}
