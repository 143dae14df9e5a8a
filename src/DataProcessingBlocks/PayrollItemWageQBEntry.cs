/*
 * Holds a QuickBooks payroll wage item (name, active flag, wage type, expense account) and sends
 * it as a qbXML PayrollItemWageAdd request through the shared CommonUtilities request processor.
 * ExportToQuickBooks serializes the object to a temporary file, reads back its inner XML and wraps
 * it in a new QBXML request. It tags the request with a requestID built from Name and the row
 * number, sends it, and reads error text and the new ListID from the response. The collection
 * class adds a lookup by Name.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using TransactionImporter ;
using QuickBookEntities;
namespace DataProcessingBlocks
{
    [XmlRootAttribute("PayrollItemWageQBEntry", Namespace = "", IsNullable = false)]
    public class PayrollItemWageQBEntry
    {
        private string m_Name;
        private string m_IsActive;
        private string m_WageType;
        private string m_ExpenseAccountFullName;
        /// <summary>
        /// Serialized as an ExpenseAccountRef element holding CurrencyRef's own members, next to
        /// ExpenseAccountFullName. When left null it is omitted from the request.
        /// </summary>
        private CurrencyRef m_ExpenseAccountRef; 
        //------PayrollItemWage---------//
        public PayrollItemWageQBEntry()
        {

        }
        
        // This Name will be used while adding new record in the PayrollItemWage entity
        public  string Name
        {
            get { return m_Name; }
            set { m_Name = value;}
        }
        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }
        public string WageType
        {
            get { return m_WageType; }
            set { m_WageType = value; }
        }
        public string ExpenseAccountFullName
        {
            get { return m_ExpenseAccountFullName; }
            set { m_ExpenseAccountFullName = value; }
        }
        public CurrencyRef ExpenseAccountRef
        {
            get { return m_ExpenseAccountRef; }
            set { m_ExpenseAccountRef = value; }
        }
        //--------------PayrollItemWage----------------//
        ///<summary>
        ///Function for sending the data to Quickbooks .Only for Desktop Edition
        ///</summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public bool ExportToQuickBooks(ref string statusMessage,ref string requestText,int rowcount, string AppName)
        {
            // The MethodImpl attribute above turns off JIT optimization for this method only. The
            // temp path is built from the startup folder and tick count, then redirected from
            // Program Files to ProgramData as in the other-name entries.
            string apppath = System.Windows.Forms.Application.StartupPath;
            string filename = apppath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch { }

            // A serialization failure is reported as invalid mapping data and ends the export with
            // false before anything is sent.
            try { ObjectXMLSerializer<PayrollItemWageQBEntry>.Save(this, filename); }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data." + "Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument doc_itemrec = new XmlDocument();
            doc_itemrec.Load(filename);

            string data = doc_itemrec.DocumentElement.InnerXml;

            doc_itemrec = new XmlDocument();

            try
            {
                // The temp file is removed once read; a failed delete is ignored.
                File.Delete(filename);
            }
            catch (Exception) { }

            doc_itemrec.AppendChild(doc_itemrec.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc_itemrec.AppendChild(doc_itemrec.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement Qbxml = doc_itemrec.CreateElement("QBXML");
            doc_itemrec.AppendChild(Qbxml);

            XmlElement QbXmlMsgsRq1 = doc_itemrec.CreateElement("QBXMLMsgsRq");
            Qbxml.AppendChild(QbXmlMsgsRq1);
            QbXmlMsgsRq1.SetAttribute("onError", "stopOnError");

            XmlElement PayrollItemWageAddRq = doc_itemrec.CreateElement("PayrollItemWageAddRq");
            QbXmlMsgsRq1.AppendChild(PayrollItemWageAddRq);

            XmlElement Payroll = doc_itemrec.CreateElement("PayrollItemWageAdd");
            PayrollItemWageAddRq.AppendChild(Payroll);

            // The serialized fields go into PayrollItemWageAdd as they are; this type has no
            // wrapper tags to strip.
            Payroll.InnerXml = data;
            string strErrorMesssage = string.Empty;

            string tagName = string.Empty;

            // Reads Name back from the built request. There is one PayrollItemWageAdd node, so the
            // loop runs once, and a missing Name element leaves tagName empty.
            XmlNodeList nodeList = doc_itemrec.SelectNodes("/QBXML/QBXMLMsgsRq/PayrollItemWageAddRq/PayrollItemWageAdd");
            foreach (XmlNode node in nodeList)
            {
                if (node.SelectSingleNode("Name") != null)
                {
                    tagName = node.SelectSingleNode("Name").InnerText.ToString();

                }
            }
            // Example: Name "Hourly" with rowcount 7 gives "Name :Hourly RowNumber (By
            // PayrollItemWageName) : 7", and without a Name it gives "Row Number : 7". The
            // response's requestID is what the error text below reports as the location.
            if (tagName != string.Empty)
            {
                PayrollItemWageAddRq.SetAttribute("requestID", "Name :" + tagName + " RowNumber (By PayrollItemWageName) : " + rowcount);
            }
            else
            {
                PayrollItemWageAddRq.SetAttribute("requestID", "Row Number : " + rowcount);
            }

            requestText = doc_itemrec.OuterXml;

            string requestID = string.Empty;
            string responseXml = string.Empty;
            try
            {
                // The request is saved before sending, and its ID is used to store the response.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(doc_itemrec);
                // In one mode the session is restarted under AppName before sending; otherwise the
                // existing ticketvalue is used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc_itemrec.OuterXml);
                }
                else
                {
                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc_itemrec.OuterXml);
                }
            }
            catch (Exception eeeee)
            {
                CommonUtilities.WriteErrorLog(eeeee.Message);
                CommonUtilities.WriteErrorLog(eeeee.StackTrace);
                // Besides being logged, a send failure is shown in a message box, which blocks
                // until the user dismisses it.
                MessageBox.Show(eeeee.Message);
            }
            finally
            {
                // Runs even after a failed send, but only parses when a response arrived.
                if (responseXml != string.Empty)
                {
                    XmlDocument doc_itemrec1 = new XmlDocument();
                    doc_itemrec1.LoadXml(responseXml);
                    
                    // Each PayrollItemWageAddRs with statusSeverity Error appends its
                    // sentence-split message and its requestID to statusMessage.
                    foreach (XmlNode aNode in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/PayrollItemWageAddRs"))
                    {

                        string strStatus = string.Empty;
                        try
                        {
                            strStatus = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (strStatus == "Error")
                        {

                            string strErrorMesssage1 = string.Empty;
                            try
                            {
                                strErrorMesssage1 = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            String[] spearator = { "." };
                            foreach (String strVariable in aNode.Attributes["statusMessage"].Value.ToString().Split(spearator, StringSplitOptions.RemoveEmptyEntries))
                            {


                                if (strVariable != "")
                                {
                                    statusMessage = statusMessage + strVariable + ".\n";
                                }
                                if (strVariable == "")
                                {
                                    statusMessage = statusMessage + strVariable;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + strErrorMesssage1;
                        }

                    }
                    // TxnId takes the ListID of the last PayrollItemWageRet returned, if any.
                    foreach (XmlNode aNode1 in doc_itemrec1.SelectNodes("/QBXML/QBXMLMsgsRs/PayrollItemWageAddRs/PayrollItemWageRet"))
                    {
                        
                         CommonUtilities.GetInstance().TxnId = aNode1["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, requestID);

                }
            }
            // An empty response adds the text from ValidMessageofPayrollItemWage for this record
            // and returns false.
            if (responseXml == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofPayrollItemWage(this);
                statusMessage = statusMessage + "\n ";
               return false;
            }

            // Only error severity fails the export; warnings still return true.
            if (responseXml.Contains("statusSeverity=\"Error\""))
            {

                return false;

            }
            return true;
        }

    }

    public class PayrollItemWageQBEntryCollection : Collection<PayrollItemWageQBEntry>
   {
       //--------Payroll Item Wage----------//
       public PayrollItemWageQBEntry FindPayrollItemWageEntry(string name)
       {
           // Linear scan that returns the first entry whose Name equals name, using case-sensitive
           // ordinal comparison. It returns null when none match, and a null name matches an entry
           // whose Name is null.
           foreach (PayrollItemWageQBEntry item in this)
           {
               if (item.Name == name)
               {
                   return item;
               }
           }
           return null;

       }
   }
}
