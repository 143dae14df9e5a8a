using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using DataProcessingBlocks.OnlineConnection;
using Interop.QBXMLRP2Lib;
using Intuit.Ipp.Core;
using Intuit.Ipp.Security;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The program's shared state and helpers: the open QuickBooks session, the import's progress
    /// and results, the row dialog, the error log and the saved request and response files.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Private Members
        private static CommonUtilities m_CommonUtilities;
        private static readonly object m_LogLock = new object();
        #endregion

        #region Constructor
        public CommonUtilities()
        {
        }

        /// <summary>
        /// Static method Create Instance for Singleton class
        /// </summary>
        public static CommonUtilities GetInstance()
        {
            if (m_CommonUtilities == null)
            {
                m_CommonUtilities = new CommonUtilities();
            }
            return m_CommonUtilities;
        }
        #endregion

        #region QuickBooks session
        /// <summary>
        /// The request processor of the open company file.
        /// </summary>
        public RequestProcessor2 QBRequestProcessor { get; set; }

        /// <summary>
        /// The request processor of QuickBooks Point of Sale.
        /// </summary>
        public Interop.QBPOSXMLRPLib.RequestProcessor QBPOSRequestProcessor { get; set; }

        /// <summary>
        /// The ticket of the current session.
        /// </summary>
        public string QBSessionTicket { get; set; }

        /// <summary>
        /// The ticket used where sessions are not reopened for each request.
        /// </summary>
        public string ticketvalue { get; set; }

        /// <summary>
        /// Path of the open company file.
        /// </summary>
        public string CompanyFile { get; set; }

        /// <summary>
        /// The qbXML version the requests are written for.
        /// </summary>
        public string SuportedVersion { get; set; } = "13.0";

        /// <summary>
        /// The company file's country edition: "US", "CA", "UK", "AU" ...
        /// </summary>
        public string CountryVersion { get; set; } = "US";

        /// <summary>
        /// The value of the named app setting of the program's configuration file (QBFILE: the
        /// company file), or null when it has none.
        /// </summary>
        public static string GetAppSettingValue(string name)
        {
            return System.Configuration.ConfigurationManager.AppSettings[name];
        }
        #endregion

        #region QuickBooks Online
        /// <summary>
        /// The saved sign-in of the QuickBooks Online company.
        /// </summary>
        public ConnectionDetails QBOConnectionDetails { get; set; }

        /// <summary>
        /// The service context of the QuickBooks Online company of the given, or else the saved,
        /// sign-in.
        /// </summary>
        public static Task<ServiceContext> GetQBOServiceContext(ConnectionDetails connectionDetails = null)
        {
            ConnectionDetails details = connectionDetails ?? GetInstance().QBOConnectionDetails;
            return Task.FromResult(new ServiceContext(details.RealmID, IntuitServicesType.QBO, new OAuth2RequestValidator(details.AccessToken)));
        }
        #endregion

        #region Import state and results
        /// <summary>
        /// "i of N records" for the row being read.
        /// </summary>
        public string ValidateRowCount { get; set; }

        /// <summary>
        /// ListID or TxnID of the record added or changed last.
        /// </summary>
        public string TxnId { get; set; }

        /// <summary>
        /// ListID and FullName of each class added, so later rows can name it as a parent.
        /// </summary>
        public List<Tuple<string, string>> listParentClass { get; set; } = new List<Tuple<string, string>>();
        #endregion

        #region Dialogs
        /// <summary>
        /// Asks what to do with a row that QuickBooks can not take as it is. Returns Cancel (skip
        /// the row), No (stop the import), Ignore (go on) or Abort (go on and ask no more). Shown
        /// on the main window's thread where one is open.
        /// </summary>
        public static DialogResult ShowMessage(string message, MessageBoxIcon icon)
        {
            Form owner = Application.OpenForms["TransactionImporter"];
            Func<DialogResult> show = () =>
            {
                using (MessageDialog dialog = new MessageDialog(message, icon))
                {
                    return dialog.ShowDialog(owner);
                }
            };
            if (owner != null && owner.InvokeRequired)
            {
                return (DialogResult)owner.Invoke(show);
            }
            return show();
        }
        #endregion

        #region Logging and request files
        /// <summary>
        /// The folder of the error log and the saved requests and responses.
        /// </summary>
        public string logDirectoryPath
        {
            get
            {
                string path = Path.Combine(Constants.xpmsgPath, "Axis", "Log");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Error texts gathered while data is read from QuickBooks.
        /// </summary>
        public StringBuilder sb { get; set; } = new StringBuilder();

        /// <summary>
        /// Appends a line with the time to a log file of the log folder.
        /// </summary>
        private static void AppendLog(string fileName, string message)
        {
            lock (m_LogLock)
            {
                File.AppendAllText(Path.Combine(GetInstance().logDirectoryPath, fileName), DateTime.Now.ToString("s") + " " + message + Environment.NewLine);
            }
        }

        /// <summary>
        /// Appends a line to the error log.
        /// </summary>
        public static void WriteErrorLog(string message)
        {
            AppendLog("ErrorLog.txt", message);
        }

        /// <summary>
        /// Appends a line to the log of invoice and list exports.
        /// </summary>
        public void writeInvoiceErrorLog(string message)
        {
            AppendLog("InvoiceErrorLog.txt", message);
        }

        /// <summary>
        /// Appends a line to the log of received payments.
        /// </summary>
        public void writeReceivePaymentErrorLog(string message)
        {
            AppendLog("ReceivePaymentErrorLog.txt", message);
        }

        /// <summary>
        /// Saves a request before it is sent and returns the file's path.
        /// </summary>
        public string SaveRequestFile(XmlDocument request)
        {
            string path = Path.Combine(logDirectoryPath, "Request_" + DateTime.Now.Ticks + ".xml");
            File.WriteAllText(path, request.OuterXml);
            return path;
        }

        /// <summary>
        /// Saves the response to a request beside the request file.
        /// </summary>
        public void SaveResponseFile(string response, string requestFilePath)
        {
            if (string.IsNullOrEmpty(requestFilePath))
            {
                return;
            }
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(requestFilePath), Path.GetFileName(requestFilePath).Replace("Request_", "Response_")), response);
        }
        #endregion

        #region Validation messages
        /// <summary>
        /// The text added to a row's status where QuickBooks gave no answer: the record kind and
        /// the values that were sent.
        /// </summary>
        private static string ValidMessage(string recordKind, object entry)
        {
            StringBuilder text = new StringBuilder(recordKind + " could not be sent to QuickBooks. Values: ");
            foreach (PropertyInfo property in entry.GetType().GetProperties())
            {
                object value = property.GetValue(entry, null);
                if (value is string && (string)value != string.Empty)
                {
                    text.Append(property.Name + "=" + value + "; ");
                }
                else if (value != null && value.GetType().GetProperty("FullName") != null)
                {
                    text.Append(property.Name + "=" + value.GetType().GetProperty("FullName").GetValue(value, null) + "; ");
                }
            }
            return text.ToString();
        }

        public string ValidMessageofClass(ClassQBEntry entry)
        {
            return ValidMessage("Class", entry);
        }

        public string ValidMessageofCustomer(CustomerQBEntry entry)
        {
            return ValidMessage("Customer", entry);
        }
        #endregion
    }
}
