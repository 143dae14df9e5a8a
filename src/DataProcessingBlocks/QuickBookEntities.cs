/*
 * Builds qbXML requests for accounts and bank transfers and sends them to QuickBooks, reporting
 * the outcome back to the caller. Each entry class serializes itself with ObjectXMLSerializer to a
 * temporary file under ProgramData. It reloads that file so the root element can be dropped, then
 * wraps the remaining field elements in a QBXML envelope. The envelope holds an XML declaration, a
 * qbxml version instruction and one Add or Mod request. The request goes through the shared
 * CommonUtilities request processor, which in desktop mode starts a new session for every call.
 * Error text from the response is appended to the caller's statusMessage, and the returned ListID
 * or TxnID is stored in CommonUtilities.TxnId. The collection classes look entries up with a
 * linear scan, by name or by date.
 */
#region Using Directives
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using Interop.QBXMLRP2Lib;
using DataProcessingBlocks;
#endregion

namespace DataProcessingBlocks
{
    #region Account Entity

    #region AccountQBEntry Class

    /// <summary>
    /// Account entry that is sent to QuickBooks as an AccountAdd or AccountMod request.
    /// </summary>
    [XmlRootAttribute("AccountQBEntry", Namespace = "", IsNullable = false)]
    public class AccountQBEntry
    {
        /// <summary>
        /// All values are kept as strings in the form they will take in the XML, so no numeric,
        /// boolean or date checks happen here. A field left null is omitted by XmlSerializer, so
        /// only the fields that were set reach the request.
        /// </summary>
        private string m_Name;
        private string m_IsActive;
        private string m_AccountType;
        private string m_AccountNumber;
        private string m_BankNumber;
        private string m_Desc;
        private string m_OpenBalance;
        private string m_TaxLineID;
        /// <summary>
        /// CurrencyRef and the references in ParentRef are types from QuickBookEntities. A null
        /// CurrencyRef produces no element at all.
        /// </summary>
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        /// <summary>
        /// Starts as an empty collection, so callers can add parents without a null check. When
        /// empty, it serializes as a self-closing ParentRef element, which BuildAccountRequest
        /// strips out.
        /// </summary>
        private Collection<QuickBookEntities.ParentRef> m_ParentRef = new Collection<QuickBookEntities.ParentRef>();

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public AccountQBEntry()
        {
        }

        /// <summary>
        /// The serialized Name is read back from the built request to label requestID.
        /// FindAccountEntry also matches on this property.
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string IsActive
        {
            get
            {
                return m_IsActive;
            }
            set
            {
                m_IsActive = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes this collection as an outer ParentRef element holding one inner
        /// ParentRef per item. BuildAccountRequest flattens that nesting with string replacements.
        /// </summary>
        public Collection<QuickBookEntities.ParentRef> ParentRef
        {
            get
            {
                return m_ParentRef;
            }
            set
            {
                m_ParentRef = value;
            }
        }

        public string AccountType
        {
            get
            {
                return m_AccountType;
            }
            set
            {
                m_AccountType = value;
            }
        }

        public string AccountNumber
        {
            get
            {
                return m_AccountNumber;
            }
            set
            {
                m_AccountNumber = value;
            }
        }

        public string BankNumber
        {
            get
            {
                return m_BankNumber;
            }
            set
            {
                m_BankNumber = value;
            }
        }

        public string Desc
        {
            get
            {
                return m_Desc;
            }
            set
            {
                m_Desc = value;
            }
        }

        /// <summary>
        /// Passed through as text, so the format of the opening balance is whatever the mapping
        /// supplied.
        /// </summary>
        public string OpenBalance
        {
            get
            {
                return m_OpenBalance;
            }
            set
            {
                m_OpenBalance = value;
            }
        }

        public string TaxLineID
        {
            get
            {
                return m_TaxLineID;
            }
            set
            {
                m_TaxLineID = value;
            }
        }

        public QuickBookEntities.CurrencyRef CurrencyRef
        {
            get
            {
                return m_CurrencyRef;
            }
            set
            {
                m_CurrencyRef = value;
            }
        }

        /// <summary>
        /// Serializes this account and wraps it into a qbXML request of the given type.
        /// Returns null when the mapping can not be serialized.
        /// </summary>
        private XmlDocument BuildAccountRequest(string requestName, string entryName, ref string statusMessage, out XmlElement requestElement)
        {
            // Assigned first so that every return path, including the early null return, leaves
            // the out parameter defined.
            requestElement = null;
            // The current time in ticks gives each temporary file its own name next to the
            // executable, for example 638000000000000000.xml.
            string strFileWithPath = Application.StartupPath + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // Moves the temporary file from the install folder to ProgramData. The x86 name is
                // tested first because replacing just "Program Files" inside "Program Files (x86)"
                // would leave " (x86)" behind. For example, C:\Program Files (x86)\App\1.xml
                // becomes C:\ProgramData\App\1.xml, and paths containing neither name stay
                // unchanged.
                if (strFileWithPath.Contains("Program Files (x86)"))
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            try
            {
                // Any exception while saving is reported as invalid mapping data. The null return
                // tells both callers to stop before any request is built or sent.
                ObjectXMLSerializer<AccountQBEntry>.Save(this, strFileWithPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return null;
            }

            XmlDocument inputXMLDoc = new XmlDocument();
            // XmlDocument.Load drops whitespace-only nodes by default, so InnerXml comes out
            // compact. The ParentRef replacements below match that compact form.
            inputXMLDoc.Load(strFileWithPath);
            // Taking the inner XML of the root drops the AccountQBEntry wrapper, leaving only the
            // field elements for the Add or Mod element.
            string inputXML = inputXMLDoc.DocumentElement.InnerXml;

            // The loaded document has served its purpose, and a new one is started as the request
            // envelope.
            inputXMLDoc = new XmlDocument();
            // Removing the serialized file from the specified path
            try
            {
                // Failure to delete is ignored, so a leftover temporary file never stops the
                // request.
                File.Delete(strFileWithPath);
            }
            catch (Exception)
            {
            }

            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbxml version comes from CommonUtilities.SuportedVersion, so every request built
            // here uses the same version.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // With stopOnError, QuickBooks stops processing the message set at the first request
            // that fails.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The request element goes back through the out parameter so the callers can add a
            // requestID attribute to it.
            requestElement = inputXMLDoc.CreateElement(requestName);
            qbXMLMsgsRq.AppendChild(requestElement);
            XmlElement entryElement = inputXMLDoc.CreateElement(entryName);
            requestElement.AppendChild(entryElement);

            // Flatten the serialized parent collection and drop empty parents
            inputXML = inputXML.Replace("<ParentRef><ParentRef>", "<ParentRef>");
            // Worked example: one parent serialized as
            // <ParentRef><ParentRef><FullName>A</FullName></ParentRef></ParentRef> becomes
            // <ParentRef><FullName>A</FullName></ParentRef>. With two parents, the inner
            // </ParentRef><ParentRef> boundary is untouched, so the result is two sibling
            // ParentRef elements.
            inputXML = inputXML.Replace("</ParentRef></ParentRef>", "</ParentRef>");
            // An empty collection leaves a self-closing element. Both spellings are removed, so no
            // empty parent reference reaches QuickBooks.
            inputXML = inputXML.Replace("<ParentRef />", string.Empty);
            inputXML = inputXML.Replace("<ParentRef/>", string.Empty);
            // Setting InnerXml parses the string, so text that is not well formed throws here
            // instead of producing a null return.
            entryElement.InnerXml = inputXML;

            return inputXMLDoc;
        }

        /// <summary>
        /// Posts the request to QuickBooks, collects error messages and returns the response XML.
        /// </summary>
        private string SendAccountRequest(XmlDocument inputXMLDoc, string AppName, string responseName, ref string statusMessage)
        {
            // Both strings start empty. An empty response is the signal CheckAccountResponse
            // treats as a failed send.
            string strRequestXML = string.Empty;
            string strResponseXML = string.Empty;

            try
            {
                // Save Request XML file to output folder
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXMLDoc);
                // When TransactionImporter.rdbdesktopbutton is set, the current session is ended
                // and a new one is begun for this single request. The new ticket is stored in the
                // shared CommonUtilities instance. Otherwise the existing ticketvalue is used as
                // it is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc.OuterXml);
                }
                else
                {
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Failures while saving or sending are only logged. The caller sees them as an
                // empty response rather than as an exception.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Response parsing runs only when something came back. The empty case is reported
                // later by CheckAccountResponse.
                if (strResponseXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponseXML);
                    // Every response element of the requested type is checked, not just the first.
                    foreach (XmlNode accountNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + responseName))
                    {
                        string severity = string.Empty;
                        try
                        {
                            // If the statusSeverity attribute is missing, severity stays empty and
                            // the node is not treated as an error.
                            severity = accountNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (severity == "Error")
                        {
                            string retid = string.Empty;
                            try
                            {
                                // requestID echoes the label the caller set on the request, so the
                                // error text can point to the source row. It stays empty if the
                                // attribute is absent.
                                retid = accountNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // One sentence of the QuickBooks message per line
                            foreach (string sentence in accountNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' }))
                            {
                                // Split leaves empty pieces. For example, "Name is empty. Too
                                // long." splits into "Name is empty", " Too long" and "". Skipping
                                // the empty piece avoids a stray period, so the result is "Name is
                                // empty.\n Too long.\n".
                                if (sentence != string.Empty)
                                {
                                    statusMessage = statusMessage + sentence + ".\n";
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + retid;
                        }
                    }

                    // If several AccountRet elements come back, the last ListID wins. The value is
                    // shared state that other code reads through CommonUtilities.TxnId.
                    foreach (XmlNode accountRet in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/" + responseName + "/AccountRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = accountRet["ListID"].InnerText;
                    }
                    //Save interactive request XML and response XML file
                    CommonUtilities.GetInstance().SaveResponseFile(strResponseXML, strRequestXML);
                }
            }

            // Returns the raw response text, or an empty string when nothing was received.
            return strResponseXML;
        }

        /// <summary>
        /// Turns the response XML into the result of the operation.
        /// </summary>
        private bool CheckAccountResponse(string strResponseXML, ref string statusMessage)
        {
            // With no response, ValidMessageofAccount builds the explanation from this entry's
            // values, with newlines on both sides.
            if (strResponseXML == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofAccount(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // This is a plain substring test. Any Error severity anywhere in the response gives
            // false, while Info or Warning severities count as success.
            return !strResponseXML.Contains("statusSeverity=\"Error\"");
        }

        /// <summary>
        ///  This ExportToQuickBooks() adds the account to the desktop or offline version of QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Error message to be thrown to user.</param>
        /// <param name="requestText">Request xml to be posted to Quick Books.</param>
        /// <param name="rowcount">Row where the error has occurred.</param>
        /// <returns>Boolean result of operation true/false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            XmlElement accountAddRq;
            // Builds the AccountAdd envelope. A null document means serialization failed, and
            // statusMessage already says why.
            XmlDocument inputXMLDoc = BuildAccountRequest("AccountAddRq", "AccountAdd", ref statusMessage, out accountAddRq);
            if (inputXMLDoc == null)
            {
                return false;
            }

            string accountName = string.Empty;
            // The name is read from the built request rather than from the Name property, so the
            // label matches exactly what is sent.
            foreach (XmlNode accountNode in inputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRq/AccountAddRq/AccountAdd"))
            {
                if (accountNode.SelectSingleNode("Name") != null)
                {
                    accountName = accountNode.SelectSingleNode("Name").InnerText.ToString();
                }
            }
            if (accountName != string.Empty)
            {
                // For example, Name "Savings" on row 5 gives the requestID "Name :Savings
                // RowNumber (By AccountName) : 5". QuickBooks echoes this back in the response.
                accountAddRq.SetAttribute("requestID", "Name :" + accountName + " RowNumber (By AccountName) : " + rowcount.ToString());
            }
            else
            {
                // Without a name, row 5 is labelled "Row Number : 5".
                accountAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // The caller receives the complete envelope before sending, whatever the outcome of
            // the send.
            requestText = inputXMLDoc.OuterXml;

            // Sending and response parsing are shared with the update path; only the response
            // element name differs.
            string strResponseXML = SendAccountRequest(inputXMLDoc, AppName, "AccountAddRs", ref statusMessage);
            return CheckAccountResponse(strResponseXML, ref statusMessage);
        }

        /// <summary>
        ///  This UpdateAccountInQuickBooks() modifies an existing account in the desktop or offline version of QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Error message to be thrown to user.</param>
        /// <param name="requestText">Request xml to be posted to Quick Books.</param>
        /// <param name="rowcount">Row where the error has occurred.</param>
        /// <param name="listID">ListID of the account to modify.</param>
        /// <param name="editSequence">Current edit sequence of the account.</param>
        /// <returns>Boolean result of operation true/false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public bool UpdateAccountInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, string noteID)
        {
            XmlElement accountModRq;
            // Uses the same envelope as the add path, but with AccountModRq and AccountMod and
            // without a requestID attribute.
            XmlDocument inputXMLDoc = BuildAccountRequest("AccountModRq", "AccountMod", ref statusMessage, out accountModRq);
            if (inputXMLDoc == null)
            {
                return false;
            }

            requestText = inputXMLDoc.OuterXml;
            XmlNode accountMod = inputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/AccountModRq/AccountMod");
            // ListID is placed before the first serialized field and EditSequence right after it,
            // so the two lead the AccountMod element in that order. If nothing was serialized,
            // FirstChild is null, InsertBefore appends, and only ListID and EditSequence remain.
            XmlNode firstNode = accountMod.FirstChild;
            XmlElement listIDElement = inputXMLDoc.CreateElement("ListID");
            accountMod.InsertBefore(listIDElement, firstNode).InnerText = listID;
            XmlElement editSequenceElement = inputXMLDoc.CreateElement("EditSequence");
            // InsertAfter returns the node it inserted, so InnerText is set on the new
            // EditSequence element.
            accountMod.InsertAfter(editSequenceElement, listIDElement).InnerText = editSequence;

            string strResponseXML = SendAccountRequest(inputXMLDoc, AppName, "AccountModRs", ref statusMessage);
            return CheckAccountResponse(strResponseXML, ref statusMessage);
        }
    }

    #endregion

    #region AccountQBEntryCollection Class

    /// <summary>
    /// Collection class for AccountQBEntry entries.
    /// </summary>
    public class AccountQBEntryCollection : Collection<AccountQBEntry>
    {
        /// <summary>
        /// Finds the account entry by its name.
        /// </summary>
        /// <param name="name">string containing name</param>
        /// <returns>matched account</returns>
        public AccountQBEntry FindAccountEntry(string name)
        {
            // Scans in order and returns the first entry whose Name is equal under ordinal,
            // case-sensitive string comparison. Returns null when no entry matches. A null name
            // matches an entry whose Name was never set.
            foreach (AccountQBEntry account in this)
            {
                if (account.Name == name)
                {
                    return account;
                }
            }
            return null;
        }
    }

    #endregion

    #endregion
    #region Applied To Transaction Entity

    #region AppliedToTxnAdd class
    /// <summary>
    /// Transaction a payment is applied to, with its discount and credits.
    /// </summary>
    [XmlRootAttribute("AppliedToTxnAdd", Namespace = "", IsNullable = false)]
    public class AppliedToTxnAdd
    {
        /// <summary>
        /// Amounts are kept as text and serialized exactly as given. Null fields are left out of
        /// the XML.
        /// </summary>
        private string m_TxnID;
        private string m_PaymentAmount;
        private string m_DiscountAmount;
        /// <summary>
        /// DiscountAccountRef comes from QuickBookEntities, while DiscountClassRef is the class
        /// defined later in this file.
        /// </summary>
        private QuickBookEntities.DiscountAccountRef m_DiscountAccountRef;
        private DiscountClassRef m_DiscountClassRef;
        /// <summary>
        /// Starts empty, so credits can be added without a null check.
        /// </summary>
        private Collection<SetCredit> m_SetCredit = new Collection<SetCredit>();

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public AppliedToTxnAdd()
        {
        }

        public string TxnID
        {
            get
            {
                return m_TxnID;
            }
            set
            {
                m_TxnID = value;
            }
        }

        public string PaymentAmount
        {
            get
            {
                return m_PaymentAmount;
            }
            set
            {
                m_PaymentAmount = value;
            }
        }

        /// <summary>
        /// XmlArray renames the wrapper element. The collection serializes as &lt;SetCreditREM&gt;
        /// holding one &lt;SetCredit&gt; element per item, and an empty collection gives a
        /// self-closing SetCreditREM.
        /// </summary>
        [XmlArray("SetCreditREM")]
        public Collection<SetCredit> SetCredit
        {
            get
            {
                return m_SetCredit;
            }
            set
            {
                m_SetCredit = value;
            }
        }

        public string DiscountAmount
        {
            get
            {
                return m_DiscountAmount;
            }
            set
            {
                m_DiscountAmount = value;
            }
        }

        public QuickBookEntities.DiscountAccountRef DiscountAccountRef
        {
            get
            {
                return m_DiscountAccountRef;
            }
            set
            {
                m_DiscountAccountRef = value;
            }
        }

        public DiscountClassRef DiscountClassRef
        {
            get
            {
                return m_DiscountClassRef;
            }
            set
            {
                m_DiscountClassRef = value;
            }
        }
    }
    #endregion

    #region SetCredit class
    /// <summary>
    /// SetCredit is the child element inside AppliedToTxn entity which contains fields like 
    /// CreditTxnID, AppliedAmount and Override
    /// </summary>
    /// 
    [XmlRootAttribute("SetCredit", Namespace = "", IsNullable = false)]
    public class SetCredit
    {
        /// <summary>
        /// Each value is a string serialized as its own element, and any value left null is
        /// omitted.
        /// </summary>
        private string m_CreditTxnID;
        private string m_AppliedAmount;
        private string m_Override;


        /// <summary>
        /// Reference ID of the Credit transaction to apply. Either CreditTxnID or CreditRemagIdx is required for SetCredit aggregate in request messages unless this is an undeposited credit.
        /// </summary>
        public string CreditTxnID
        {
            get
            {
                return m_CreditTxnID;
            }
            set
            {
                m_CreditTxnID = value;
            }
        }

        /// <summary>
        /// Amount to be applied to this credit. Present only when TxnToPayType is Credit Card Credit.
        /// </summary>
        public string AppliedAmount
        {
            get
            {
                return m_AppliedAmount;
            }
            set
            {
                m_AppliedAmount = value;
            }
        }

        /// <summary>
        /// Indicates whether to override the AppliedAmount in case the AppliedAmount is overbilling.
        /// </summary>
        public string Override
        {
            get
            {
                return m_Override;
            }
            set
            {
                m_Override = value;
            }
        }

    }

    #endregion

    #region DiscountClassRef class
    /// <summary>
    /// Class reference of the discount applied to a transaction.
    /// </summary>
    /// 
    [XmlRootAttribute("DiscountClassRef", Namespace = "", IsNullable = false)]
    public class DiscountClassRef
    {
        private string m_ListID;
        private string m_FullName;
       

        #region Constructors

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the class when reading
        /// XML.
        /// </summary>
        public DiscountClassRef()
        {
        }
        /// <summary>
        /// An empty string leaves the field null, so XmlSerializer omits that element. For example,
        /// ("", "Retail") serializes only FullName. A null argument also leaves the field null.
        /// </summary>
        public DiscountClassRef(string listID, string fullName)
        {
            if (listID != string.Empty)
            {
                m_ListID = listID;
            }
            if (fullName != string.Empty)
            {
                m_FullName = fullName;
            }
        }
        /// <summary>
        /// Sets only FullName, and ListID stays null. An empty fullName leaves the object with no
        /// values.
        /// </summary>
        public DiscountClassRef(string fullName)
        {
            if (fullName != string.Empty)
            {
                m_FullName = fullName;
            }
        }

        #endregion

        // Property to hold m_ListID
        public string ListID
        {
            get
            {
                return m_ListID;
            }
            set
            {
                m_ListID = value;
            }
        }

        public string FullName
        {
            get
            {
                return m_FullName;
            }
            set
            {
                m_FullName = value;
            }
        }

       

    }

    #endregion

    #endregion
    #region Bank Transactions Entity
    #region BankTransfersQBEntry Class
    /// <summary>
    /// Bank transfer entry that is sent to QuickBooks as a TransferAdd or TransferMod request.
    /// </summary>

    [XmlRootAttribute("BankTransfersQBEntry", Namespace = "", IsNullable = false)]
    public class BankTransfersQBEntry
    {
        /// <summary>
        /// TxnDate holds the raw text from the mapping and is only checked when the property is
        /// read.
        /// </summary>
        private string m_TxnDate;
        /// <summary>
        /// Kept in memory only, because its property is marked XmlIgnore.
        /// </summary>
        private string m_TxnID;
        private QuickBookEntities.TransferFromAccountRef m_TransferFromAccountRef;
        private QuickBookEntities.TransferToAccountRef m_TransferToAccountRef;
        /// <summary>
        /// ClassRef, like the two account references, is a QuickBookEntities type. It is omitted
        /// from the XML when null.
        /// </summary>
        private QuickBookEntities.ClassRef m_classRef;
        private string m_Amount;
        private string m_Memo;

        /// <summary>
        /// Backs TransferDate, the value FindTransferEntry compares. It is never sent to
        /// QuickBooks.
        /// </summary>
        private DateTime m_transaferDate;

        /// <summary>
        /// Constructor of the class
        /// </summary>
        public BankTransfersQBEntry()
        {
        }

        /// <summary>
        ///  Property to hold m_TxnID
        /// </summary>
        [XmlIgnore]
        public string TxnID
        {
            get
            {
                return m_TxnID;
            }
            set
            {
                m_TxnID = value;
            }
        }

        /// <summary>
        /// DataType string makes the serializer write the value as plain text rather than as a
        /// formatted date.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string TxnDate
        {
            get
            {
                try
                {
                    // Convert.ToDateTime(null) returns DateTime.MinValue, so an unset date yields
                    // null. Text that cannot be parsed, such as "" or "abc", throws and also
                    // yields null. A null value makes XmlSerializer omit TxnDate, so QuickBooks
                    // falls back to its own default date.
                    if (Convert.ToDateTime(m_TxnDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    else
                    {
                        // The original text is returned, not the parsed value, so its format is
                        // sent unchanged.
                        return Convert.ToString(m_TxnDate);
                    }

                }
                catch
                {
                    return null;
                }
            }
            set
            {
                m_TxnDate = value;
            }
        }

        /// <summary>
        /// Transfer From Account property .
        /// </summary>
        public QuickBookEntities.TransferFromAccountRef TransferFromAccountRef
        {
            get
            {
                return m_TransferFromAccountRef;
            }
            set
            {
                m_TransferFromAccountRef = value;
            }
        }

        /// <summary>
        /// Transfer To Account property .
        /// </summary>
        public QuickBookEntities.TransferToAccountRef TransferToAccountRef
        {
            get
            {
                return m_TransferToAccountRef;
            }
            set
            {
                m_TransferToAccountRef = value;
            }
        }

        /// <summary>
        /// Class Reference of the specific bank transfer instance.
        /// </summary>
        /// 
        public QuickBookEntities.ClassRef ClassRef
        {
            // No conversion or check here; the reference is sent as assigned.
            get { return m_classRef; }
            set { m_classRef = value; }
        }
        /// <summary>
        ///  Amount of the bank transfer.
        /// </summary>
        public string Amount
        {
            get
            {
                return m_Amount;
            }
            set
            {
                m_Amount = value;
            }
        }


        /// <summary>
        /// Memo associated with the bank transfer.
        /// </summary>
        public string Memo
        {
            get
            {
                return m_Memo;
            }
            set
            {
                m_Memo = value;
            }
        }

        /// <summary>
        ///  Property to hold m_TransferDate
        /// </summary>
        [XmlIgnore]
        public DateTime TransferDate
        {
            // Defaults to DateTime.MinValue when never set. FindTransferEntry compares against
            // this value.
            get
            {
                return m_transaferDate;
            }
            set
            {
                m_transaferDate = value;
            }
        }



        /// <summary>
        ///  This ExportToQuickBooks() adds the transfer to the desktop or offline version of QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Error message to be thrown to user.</param>
        /// <param name="requestText">Request xml to be posted to Quick Books.</param>
        /// <param name="rowcount">Row where the error has occurred.</param>
        /// <returns>Boolean result of operation true/false.</returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            #region Initialization

            string strFileWithPath;
            XmlDocument inputXMLDoc;

            //Creating the object serialized XML file
            string strApplicationPath = Application.StartupPath;

            char chr = Path.DirectorySeparatorChar;
            String tempPath = chr.ToString();
            // The current time in ticks gives the temporary file a unique name in the application
            // folder.
            strFileWithPath = strApplicationPath + tempPath + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The same ProgramData redirection as the account path. The x86 form is tested
                // first so that " (x86)" does not survive the replacement.
                if (strFileWithPath.Contains("Program Files (x86)"))
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // On failure, statusMessage gets the invalid-mapping text and the method returns
                // false before building anything.
                ObjectXMLSerializer<BankTransfersQBEntry>.Save(this, strFileWithPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Object Serialization to convert the Specfic template into XML request
            inputXMLDoc = new XmlDocument();
            // Reloading compacts the XML, and the root's inner XML below drops the
            // BankTransfersQBEntry wrapper.
            inputXMLDoc.Load(strFileWithPath);

            #endregion

            string inputXML;
            inputXML = inputXMLDoc.DocumentElement.InnerXml;

            inputXMLDoc = new XmlDocument();
            // Removing the serailized file from the specified path
            try
            {
                // A failed delete is ignored and does not stop the transfer.
                System.IO.File.Delete(strFileWithPath);
            }
            catch (Exception)
            {
            }

            // Add the XML declaration and the qbxml processing instruction
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // Uses the same version and envelope layout as the account requests.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // Processing stops at the first failing request in the message set.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement transferAddRq = inputXMLDoc.CreateElement("TransferAddRq");
            qbXMLMsgsRq.AppendChild(transferAddRq);
            XmlElement transferAdd = inputXMLDoc.CreateElement("TransferAdd");
            transferAddRq.AppendChild(transferAdd);

            // The serialized fields are inserted as they are, with no string rewriting.
            transferAdd.InnerXml = inputXML;
            // For example, row 3 gives the label "Row Number : 3", which returns in the response
            // as requestID.
            transferAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            // The caller receives the full request text before it is sent.
            requestText = inputXMLDoc.OuterXml;
            string strRequestXML = string.Empty;
            string strResponseXML = string.Empty;

            #region try

            try
            {
                // Save Request XML file to output folder
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXMLDoc);
                // In desktop mode, the session is restarted for each transfer and the new ticket
                // is stored in CommonUtilities. Otherwise ticketvalue is reused.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc.OuterXml);
                }
                else
                {
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc.OuterXml);
                }
                // Passed the request to Quickbooks
            }
            catch (Exception ex)
            {
                // Send failures are logged and surface only as an empty response.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (strResponseXML != string.Empty)
                {
                    //Getting Response and write to Output Template
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponseXML);
                    // Every TransferAddRs element in the response is examined.
                    foreach (XmlNode BankNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/TransferAddRs"))
                    {
                        if (BankNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string retid = String.Empty;
                            try
                            {
                                retid = BankNode.Attributes["requestID"].Value.ToString();

                            }
                            catch
                            {
                            }
                            // The resulting text is a blank line, then "The Error location is Row
                            // Number : 3", a newline, and then QuickBooks' whole message without
                            // splitting.
                            statusMessage = statusMessage + "\n ";

                            statusMessage = statusMessage + "\nThe Error location is " + retid + "\n";
                            statusMessage = statusMessage + BankNode.Attributes["statusMessage"].Value.ToString();

                        }

                    }

                    foreach (XmlNode checkNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/TransferAddRs/TransferRet"))
                    {
                        // The TxnID of the last TransferRet becomes the shared
                        // CommonUtilities.TxnId.
                        CommonUtilities.GetInstance().TxnId = checkNode["TxnID"].InnerText;
                    }
                    //Save interactive request XML and response XML file
                    CommonUtilities.GetInstance().SaveResponseFile(strResponseXML, strRequestXML);
                }
            }

            #endregion

            // With no response, ValidMessageofTransfer builds the explanation from this entry.
            if (strResponseXML == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTransfer(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // Any Error severity in the response text gives false. Info and Warning severities
                // count as success.
                if (strResponseXML.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        ///  This UpdateTransferInQuickBooks() modifies an existing transfer in the desktop or offline version of QuickBooks.
        /// </summary>
        /// <param name="statusMessage">Error message to be thrown to user.</param>
        /// <param name="requestText">Request xml to be posted to Quick Books.</param>
        /// <param name="rowcount">Row where the error has occurred.</param>
        /// <returns>Boolean result of operation true/false.</returns>
        public bool UpdateTransferInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            #region Initializaiton
            string strFileWithPath;
            XmlDocument inputXMLDoc;

            //Creating the object serialized XML file
            string strApplicationPath = Application.StartupPath;

            char chr = Path.DirectorySeparatorChar;
            String tempPath = chr.ToString();
            // Uses the same tick-based temporary file naming as ExportToQuickBooks.
            strFileWithPath = strApplicationPath + tempPath + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {
                // The same ProgramData redirection as the add path, x86 form first.
                if (strFileWithPath.Contains("Program Files (x86)"))
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strFileWithPath = strFileWithPath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {

            }
            try
            {
                // If serialization fails, the method returns false with the invalid-mapping
                // message, and no request is sent.
                ObjectXMLSerializer<BankTransfersQBEntry>.Save(this, strFileWithPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Object Serialization to convert the Specfic template into XML request
            inputXMLDoc = new XmlDocument();
            inputXMLDoc.Load(strFileWithPath);

            #endregion

            string inputXML;
            // The compact inner XML is taken without the root wrapper, as in the add path.
            inputXML = inputXMLDoc.DocumentElement.InnerXml;

            inputXMLDoc = new XmlDocument();
            // Removing the serailized file from the specified path
            try
            {
                File.Delete(strFileWithPath);
            }
            catch (Exception)
            {
            }

            // Add the XML declaration and the qbxml processing instruction
            inputXMLDoc.AppendChild(inputXMLDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // Uses the same declaration, qbxml version and envelope as the add request.
            inputXMLDoc.AppendChild(inputXMLDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXMLDoc.CreateElement("QBXML");
            inputXMLDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXMLDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The variable names match the add path, but the elements built here are TransferModRq
            // and TransferMod.
            XmlElement transferAddRq = inputXMLDoc.CreateElement("TransferModRq");
            qbXMLMsgsRq.AppendChild(transferAddRq);
            XmlElement transferAdd = inputXMLDoc.CreateElement("TransferMod");
            transferAddRq.AppendChild(transferAdd);

            // Any TransferAdd tags present in the serialized text are renamed to TransferMod
            // before insertion.
            inputXML = inputXML.Replace("<TransferAdd>", "<TransferMod>");
            inputXML = inputXML.Replace("</TransferAdd>", "</TransferMod>");

            transferAdd.InnerXml = inputXML;
            requestText = inputXMLDoc.OuterXml;
            // TxnID goes before the first serialized field and EditSequence right after it, so
            // both lead TransferMod. The listID parameter supplies the TxnID text. If nothing was
            // serialized, FirstChild is null and both are simply appended.
            XmlNode firstNode = inputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferModRq/TransferMod").FirstChild;
            XmlElement txnID = inputXMLDoc.CreateElement("TxnID");
            inputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferModRq/TransferMod").InsertBefore(txnID, firstNode).InnerText = listID;
            XmlElement timeNow = inputXMLDoc.CreateElement("EditSequence");
            // InsertAfter returns the new node, so its InnerText receives editSequence.
            inputXMLDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TransferModRq/TransferMod").InsertAfter(timeNow, txnID).InnerText = editSequence;
            string strRequestXML = string.Empty;

            string strResponseXML = string.Empty;

            #region try
            try
            {
                // Save Request XML file to output folder
                strRequestXML = CommonUtilities.GetInstance().SaveRequestFile(inputXMLDoc);
                // Same session handling as the add path: a new session per request in desktop
                // mode, otherwise the existing ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXMLDoc.OuterXml);
                }
                else
                {
                    strResponseXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXMLDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, leaving an empty response for the check at the end.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (strResponseXML != string.Empty)
                {
                    //Getting Response and write to Output Template
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(strResponseXML);
                    foreach (XmlNode BankNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/TransferModRs"))
                    {
                        // If statusSeverity is missing, Severity stays empty and the node is not
                        // reported as an error.
                        string Severity = String.Empty;
                        try
                        {
                            Severity = BankNode.Attributes["statusSeverity"].Value.ToString();

                        }
                        catch
                        {
                        }
                        if (Severity == "Error")
                        {
                            string retid = String.Empty;
                            try
                            {
                                retid = BankNode.Attributes["requestID"].Value.ToString();

                            }
                            catch
                            {
                            }
                            statusMessage = statusMessage + "\n ";

                            // The format matches the add path: the location line, then QuickBooks'
                            // full message.
                            statusMessage = statusMessage + "\nThe Error location is " + retid + "\n";
                            statusMessage = statusMessage + BankNode.Attributes["statusMessage"].Value.ToString();

                        }
                    }

                    foreach (XmlNode checkNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/TransferModRs/TransferRet"))
                    {
                        // The TxnID of the last TransferRet is stored in the shared
                        // CommonUtilities.TxnId.
                        CommonUtilities.GetInstance().TxnId = checkNode["TxnID"].InnerText;
                    }
                    //Save interactive request XML and response XML file
                    CommonUtilities.GetInstance().SaveResponseFile(strResponseXML, strRequestXML);
                }
            }

            #endregion

            // With no response, the message comes from ValidMessageofTransfer and the method
            // returns false.
            if (strResponseXML == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTransfer(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // A substring test, as in the add path: any Error severity gives false.
                if (strResponseXML.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

    }
    #endregion
    #region BankTransfersQBEntryCollection Class

    /// <summary>
    /// Collection class for BankTransfersQBEntry entries.
    /// </summary>
    /// 
    public class BankTransfersQBEntryCollection : Collection<BankTransfersQBEntry>
    {
        /// <summary>
        /// FindTransferEntry finds the transfer entry by its transfer date.
        /// </summary>
        /// <param name="date">date of the transfer</param>
        /// <returns>Transfer found by date</returns>
        public BankTransfersQBEntry FindTransferEntry(DateTime date)
        {
            foreach (BankTransfersQBEntry Bank in this)
            {
                // Compares only the date parts, so the time of day is ignored. The first match is
                // returned, or null when none matches. Entries never given a TransferDate hold
                // DateTime.MinValue and match only that value.
                if (Bank.TransferDate.Date == date.Date)
                {
                    return Bank;
                }
            }
            return null;
        }

    }

    #endregion


    #endregion
}
