/*
 * Turns one credit card charge, held as serializable fields plus expense and item line
 * collections, into a qbXML request and sends it to QuickBooks through the shared request
 * processor. Each send method serializes the object to a temporary file, reads back the inner XML,
 * deletes the file, rewrites the text with string and regex replacements, then places it under an
 * Add or Mod element. The add path builds CreditCardChargeAddRq, while the update and append paths
 * build CreditCardChargeModRq, and append also lists the charge's existing line IDs. Session
 * tickets, the last returned TxnID and the saved request and response files all go through the
 * CommonUtilities singleton.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using QuickBookEntities;

namespace DataProcessingBlocks.CreditModule
{
    #region CreditCardChargeEntry Operations
    /// <summary>
    /// Represent the CreditCardCharge
    /// </summary> 
    [System.Xml.Serialization.XmlRootAttribute("CreditCardChargeEntry", Namespace = "", IsNullable = false)]
    public class CreditCardChargeEntry
    {
        #region Constructor
        /// <summary>
        /// Creates New Instance the CreditCardCharge Class
        /// </summary>
        public CreditCardChargeEntry()
        {
        }
        #endregion 
        #region Private Members
        /// <summary>
        /// Reference objects are serialized as child elements named after their properties, and the
        /// serializer leaves a null reference out of the XML entirely.
        /// </summary>
        private SalesRepRef m_SalesRepRef;
        private DataExt m_DataExt;
        private QuickBookEntities.AccountRef m_AccountRef;
        private PayeeEntityRef m_PayeeEntityRef;
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        /// <summary>
        /// Dates, flags and the exchange rate are held as strings and go into the request text
        /// exactly as set. Only TxnDate is checked, and only in its getter.
        /// </summary>
        private string m_TxnDate;
        private string m_RefNumber;
        private string m_Memo;
        private string m_IsTaxIncluded;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_ExchangeRate;
        /// <summary>
        /// Never written to the request, because its property carries XmlIgnore.
        /// </summary>
        private DateTime m_CreditCardChargeDate;


        /// <summary>
        /// Both line collections start empty rather than null, so a new instance serializes with
        /// its wrapper elements present before any line is added. The send methods strip or expand
        /// those wrappers in the serialized text.
        /// </summary>
        private Collection<ExpenseLineAdd> m_ExpenseLineAdd = new Collection<ExpenseLineAdd>();
        private Collection<ItemLineAdd> m_ItemLineAdd = new Collection<ItemLineAdd>();


        #endregion

        #region Public Properties

        /// <summary>
        /// Has no XML attribute, so it serializes under its own property name, and a null value
        /// drops the element.
        /// </summary>
        public QuickBookEntities.SalesRepRef SalesRepRef
        {
            get { return this.m_SalesRepRef; }
            set { this.m_SalesRepRef = value; }
        }
        /// <summary>
        /// Serialized as a DataExt element. The send methods later remove an empty &lt;DataExt
        /// /&gt; from the request text.
        /// </summary>
        public DataExt DataExt
        {
            get { return this.m_DataExt; }
            set { this.m_DataExt = value; }
        }

        ///<summary>
        ///Accunt associated with the current CreditCardCharge.
        ///</summary> 
        public AccountRef AccountRef
        {
            get { return this.m_AccountRef; }
            set { this.m_AccountRef = value; }
        }
        ///<summary>
        ///Payee associated with the current CreditCardCharge.
        ///</summary> 
        public PayeeEntityRef PayeeEntityRef
        {
            get { return this.m_PayeeEntityRef; }
            set { this.m_PayeeEntityRef = value; }
        }
        ///<summary>
        ///Currency of the current CreditCardCharge.
        ///</summary> 
        public CurrencyRef CurrencyRef
        {
            get { return this.m_CurrencyRef; }
            set { this.m_CurrencyRef = value; }
        }

        ///<summary>
        ///Transaction date of the current CreditCardCharge.
        ///</summary> 
        [System.Xml.Serialization.XmlElementAttribute(DataType = "string")]
        public string TxnDate
        {
            // The serializer reads this getter, so returning null keeps TxnDate out of the
            // request. A null field converts to DateTime.MinValue and returns null, and text that
            // Convert.ToDateTime cannot parse throws and also returns null. Any parseable value is
            // returned exactly as stored, with no reformatting.
            get
            {
                try
                { if (Convert.ToDateTime(this.m_TxnDate) <= DateTime.MinValue) return null; else return Convert.ToString(this.m_TxnDate); }
                catch { return null; }
            }
            set { this.m_TxnDate = value; }
        }


        ///<summary>
        ///Reference number of the current CreditCardCharge.
        /// This is equivalent to the "Number" column on the CreditCard Charge window. 
        /// The value is passed by the user or by Quickbooks depending on the preferences of the user
        ///</summary> 
        public string RefNumber
        {
            get { return this.m_RefNumber; }
            set { this.m_RefNumber = value; }
        }
        ///<summary>
        ///Private note of the current CreditCardCharge.
        ///This is equivalent to the "Memo" column on the CreditCard Charge window.
        ///Max Length is 4095 chars.
        ///</summary> 
        public string Memo
        {
            get { return this.m_Memo; }
            set { this.m_Memo = value; }
        }
        ///<summary>
        ///Flag to indicate whether tax is included in the current CreditCardCharge.
        ///</summary> 
        public string IsTaxIncluded
        {
            get { return this.m_IsTaxIncluded; }
            set { this.m_IsTaxIncluded = value; }
        }
        ///<summary>
        ///Sale tax code of the current CreditCardCharge.
        ///</summary> 
        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return this.m_SalesTaxCodeRef; }
            set { this.m_SalesTaxCodeRef = value; }
        }
        ///<summary>
        ///This element is used only when currency is enabled. 
        ///The exchange rate is written or read depending on the context of the ruest. 
        /// The exchange rate always indicates the number of units of the home currency that equal one unit of the 
        ///foreign currency in this transaction
        ///Must be positive and set to a value other than 1.0 if the CurrencyRef element is present on the add request.
        ///Is present only if currency is enabled. 
        ///</summary> 
        public string ExchangeRate
        {
            get { return this.m_ExchangeRate; }
            set { this.m_ExchangeRate = value; }
        }


        ///<summary>
        ///Quickbooks does not support Add,Mod and Query for this field
        /// If this field contains any data it will be ignored at the time of Export to Quickbooks.
        ///</summary> 
        [System.Xml.Serialization.XmlIgnore]
        public DateTime CreditCardChargeDate
        {
            // Returns the stored value in every branch, including the default DateTime.MinValue
            // when nothing was set.
            get
            {
                try { if (Convert.ToDateTime(this.m_CreditCardChargeDate) <= DateTime.MinValue) return this.m_CreditCardChargeDate; else return this.m_CreditCardChargeDate; }
                catch { return this.m_CreditCardChargeDate; }
            }
            set { this.m_CreditCardChargeDate = value; }
        }



        /// <summary>
        /// CreditCardCharge Line Collection. The maximum number of CreditChardChargeLineAdd repeating elements is 4000 
        /// </summary>
        [System.Xml.Serialization.XmlArray("ExpenseLineAddREM")]
        public Collection<ExpenseLineAdd> ExpenseLineAdd
        {
            // Serialized inside an ExpenseLineAddREM wrapper element. The send methods strip that
            // wrapper's tags so each ExpenseLineAdd sits directly under the charge element.
            // Setting the collection to null leaves the wrapper out of the serialized text.
            get { return this.m_ExpenseLineAdd; }
            set { this.m_ExpenseLineAdd = value; }
        }

        /// <summary>
        /// ItemLineAdd Collection 
        /// </summary>
        [System.Xml.Serialization.XmlArray("ItemLineAddREM")]
        public Collection<ItemLineAdd> ItemLineAdd
        {
            // Serialized inside an ItemLineAddREM wrapper, whose tags the send methods remove so
            // each ItemLineAdd becomes a direct child of the charge element.
            get { return this.m_ItemLineAdd; }
            set { this.m_ItemLineAdd = value; }
        }


        #endregion
        /// <summary>
        /// This Function handles all the operations for Exporting the CreditCard Charge to QuickBooks
        /// </summary> 
        ///  <param name="statusMessage">Status message for displaying the status message after Export</param> 
        /// <returns>
        /// Return true if Successfully Exports else returns false.
        /// </returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The temporary file sits in the start-up folder and is named with the current tick
            // count plus .xml, for example <start-up folder>\<ticks>.xml.
            string strCreditCardChargeFilePath = Application.StartupPath;

            XmlDocument CreditCardChargeDocument;
            string strNewLineValue;
            XmlElement qboXmlCreditCardCharge, creditCardChargeMessageRequest, creditCardChargeRequest, CreditCardCharge;

            string requestID;
            string responseData;

            strCreditCardChargeFilePath = strCreditCardChargeFilePath + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";


            try
            {

                // Moves the file from an install folder under Program Files to the same relative
                // folder under ProgramData. For example, C:\Program Files (x86)\App\123.xml
                // becomes C:\ProgramData\App\123.xml. The x86 form is checked first because
                // replacing plain "Program Files" inside it would leave " (x86)" behind. A path
                // outside Program Files is unchanged.
                if (strCreditCardChargeFilePath.Contains("Program Files (x86)"))
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files (x86)", "ProgramData");

                }
                else
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files", "ProgramData");

                }


            }
            catch { }


            try
            {
                // Writes this object, its references and both line collections as XML. If
                // serialization fails, the method appends a mapping message to statusMessage and
                // returns false before anything is sent.
                ObjectXMLSerializer<CreditCardChargeEntry>.Save(this, strCreditCardChargeFilePath);
            }
            catch
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + ("Mapping contains invalid data." + "Application can not send data to QuickBooks.");
                return false;
            }

            // Keeps only the inner XML of the root, so the CreditCardChargeEntry root element
            // itself is dropped. The variable is then reused for a fresh request document.
            CreditCardChargeDocument = new XmlDocument();
            CreditCardChargeDocument.Load(strCreditCardChargeFilePath);
            strNewLineValue = CreditCardChargeDocument.DocumentElement.InnerXml;
            CreditCardChargeDocument = new XmlDocument();

            try
            {
                // Removes the temporary file as soon as its text has been read. A failed delete is
                // ignored and does not stop the export.
                File.Delete(strCreditCardChargeFilePath);
            }
            catch (Exception) { }


            // Builds the envelope QBXML > QBXMLMsgsRq > CreditCardChargeAddRq >
            // CreditCardChargeAdd, taking the qbxml version from the shared SuportedVersion
            // setting. The message set is marked onError=stopOnError.
            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            qboXmlCreditCardCharge = CreditCardChargeDocument.CreateElement("QBXML");
            CreditCardChargeDocument.AppendChild(qboXmlCreditCardCharge);

            creditCardChargeMessageRequest = CreditCardChargeDocument.CreateElement("QBXMLMsgsRq");
            qboXmlCreditCardCharge.AppendChild(creditCardChargeMessageRequest);

            creditCardChargeMessageRequest.SetAttribute("onError", "stopOnError");

            creditCardChargeRequest = CreditCardChargeDocument.CreateElement("CreditCardChargeAddRq");
            creditCardChargeMessageRequest.AppendChild(creditCardChargeRequest);

            CreditCardCharge = CreditCardChargeDocument.CreateElement("CreditCardChargeAdd");
            creditCardChargeRequest.AppendChild(CreditCardCharge);


            // Removes the wrapper tags of both line collections so each ExpenseLineAdd and
            // ItemLineAdd becomes a direct child of CreditCardChargeAdd. Each Replace call removes
            // every occurrence of its tag in the string.
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            // Removes empty wrappers, which are written when a collection has no lines, in both
            // self-closing spellings. Empty line elements are removed as well.
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM/>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM/>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAdd />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAdd />", string.Empty);
            // For the US country setting, the IsTaxIncluded element is taken out completely. The
            // regex removes the element with any text between its tags, for example
            // <IsTaxIncluded>true</IsTaxIncluded>, and the following replaces clear the empty and
            // leftover forms. Other country settings keep the element as serialized.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                strNewLineValue = System.Text.RegularExpressions.Regex.Replace(strNewLineValue, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("<IsTaxIncluded/>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("<IsTaxIncluded />", string.Empty);
            }

            // Renames any element called DataExt1 or DataExt2 in the serialized text to DataExt,
            // so each custom-field entry goes out under that one name. An empty <DataExt /> is
            // dropped.
            strNewLineValue = strNewLineValue.Replace("<DataExt1>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt1>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt2>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt2>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt />", string.Empty);

            // Assigning InnerXml parses the rewritten text, so the replacements above must leave
            // well-formed XML or this assignment throws.
            CreditCardCharge.InnerXml = strNewLineValue;
            string _RefNumber = string.Empty;
            // Reads RefNumber from the charge element, if present, only to label the request ID
            // below. This loop does not change the charge XML.
            foreach (XmlNode reNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd"))
            {
                if (reNode.SelectSingleNode("RefNumber") != null)
                { _RefNumber = reNode.SelectSingleNode("RefNumber").InnerText.ToString(); }
            }
            foreach (XmlNode xNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd"))
            {
                if (xNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode SiteLocationRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/InventorySiteLocationRef");
                    xNode.ParentNode.RemoveChild(SiteLocationRef);
                    xNode.RemoveAll();
                }
            }
            foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd"))
            {
                // Detaches a CurrencyRef found directly under the charge element, so no currency
                // reference is sent even when CurrencyRef was set on this object.
                if (xn.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode CurRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/CurrencyRef");
                    CurRef.ParentNode.RemoveChild(CurRef);
                    CurRef.RemoveAll();
                }
            }
            // When the shared IsStatementFeature check is true, BillableStatus is removed from
            // each expense and item line that has no CustomerRef. Lines with a customer keep it.
            // Only direct children of each line are examined.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/ExpenseLineAdd"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }

                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/ItemLineAdd"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }
            }

            // The requestID attribute labels the request, and an error response echoes it back as
            // the error location. With RefNumber 1001 and row 5 it reads "RefNumber :1001
            // RowNumber (By Refnumber) : 5". Without a RefNumber it reads "Row Number : 5".
            if (_RefNumber != string.Empty)
            {
                creditCardChargeRequest.SetAttribute("requestID", "RefNumber :" + _RefNumber + " RowNumber (By Refnumber) : " + rowcount.ToString());
            }
            else
            {
                creditCardChargeRequest.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // Hands the full request text back to the caller through the ref parameter before
            // anything is sent.
            requestText = CreditCardChargeDocument.OuterXml;
            requestID = string.Empty;
            responseData = string.Empty;


            try
            {
                // Saves the request file before sending. The ID it returns later names the
                // matching response file.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(CreditCardChargeDocument);

                // In desktop mode, the current shared session is ended and a new one begun under
                // AppName with qbFileOpenDoNotCare, and the new ticket replaces QBSessionTicket
                // for later calls. Otherwise the request goes out on the existing ticketvalue and
                // the session is left as it is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, CreditCardChargeDocument.OuterXml);
                }
                else
                {
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, CreditCardChargeDocument.OuterXml);
                }
            }
            catch (Exception _Exception)
            {
                // Any failure while saving or sending is only logged. responseData stays empty,
                // and the checks after the finally block turn that into a false result.
                CommonUtilities.WriteErrorLog(_Exception.Message);
                CommonUtilities.WriteErrorLog(_Exception.StackTrace);
            }
            finally
            {
                // Runs whether or not the send threw. With no response there is nothing to parse,
                // so the block does nothing.
                if (responseData != string.Empty)
                {

                    XmlDocument xmlResponseDoc = new XmlDocument();
                    xmlResponseDoc.LoadXml(responseData);
                    XmlNodeList responseNodeList;
                    XmlNodeList CreditCardChargeAddRs = xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeAddRs");

                    foreach (XmlNode aNode in CreditCardChargeAddRs)
                    {
                        // Appends the status message sentence by sentence for each
                        // CreditCardChargeAddRs marked Error. Splitting "Bad account. Check list."
                        // on '.' gives "Bad account", " Check list" and "", which produce "Bad
                        // account.\n Check list.\n", and the empty piece adds nothing. The
                        // requestID attribute is then appended as the error location, or nothing
                        // if that attribute is missing.
                        if (aNode.Attributes["statusSeverity"].Value.ToString() == "Error")
                        {
                            string getLocation = string.Empty;
                            try
                            {
                                getLocation = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            string[] _arrr = aNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string _s in _arrr)
                            {
                                if (_s != "") statusMessage = statusMessage + _s + ".\n";
                                if (_s == "") statusMessage = statusMessage + _s;
                            }
                            statusMessage = statusMessage + "The Error location is " + getLocation;
                        }
                    }

                    // Writes each returned CreditCardChargeRet's TxnID to the shared TxnId, so
                    // when there are several, the last one is kept.
                    responseNodeList = xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeAddRs/CreditCardChargeRet");

                    foreach (XmlNode responseNode in responseNodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;

                    }

                    // Saves the response under the same request ID as the request file. This
                    // happens only when a response arrived.
                    CommonUtilities.GetInstance().SaveResponseFile(responseData, requestID);




                }
            }

            // An empty response means the send threw or nothing came back, so a validation message
            // built from this object is appended and false is returned. Otherwise, any Error
            // severity in the raw text gives false, and any other severity counts as success.
            if (responseData == string.Empty)
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + (CommonUtilities.GetInstance().ValidMessageofCreditCardCharge(this));
                statusMessage = statusMessage + ("\n ");
                return false;
            }
            if (responseData.Contains("statusSeverity=\"Error\"")) return false;
            return true;
        }
        /// <summary>
        /// Sends a CreditCardChargeQueryRq filtered by RefNo that asks for TxnID only, choosing the
        /// session the same way the send methods do. Returns the raw response text when it carries
        /// neither Error nor Warn severity. An exception, an empty response, an Error or a Warn
        /// each yields an empty string, so an empty result covers all of these cases.
        /// </summary>
        public string CheckAndGetRefNoExistsInQuickBooks(string RefNo, string AppName)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement qbXML = doc.CreateElement("QBXML");
            doc.AppendChild(qbXML);

            XmlElement qbXMLMsgsRq = doc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);

            // Builds the same envelope as the send methods, with stopOnError, but puts a query
            // request inside it.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement checkQueryRq = doc.CreateElement("CreditCardChargeQueryRq");
            qbXMLMsgsRq.AppendChild(checkQueryRq);

            // RefNo is set as element text, so characters such as & or < are escaped by the XML
            // writer and do not end up as markup.
            XmlElement nameRef = doc.CreateElement("RefNumber");
            nameRef.InnerText = RefNo;
            checkQueryRq.AppendChild(nameRef);

            // IncludeRetElement limits the returned charge data to TxnID.
            XmlElement includeRetElement = doc.CreateElement("IncludeRetElement");
            includeRetElement.InnerText = "TxnID";
            checkQueryRq.AppendChild(includeRetElement);
            string resp = string.Empty;
            try
            {


                // Uses the same session handling as the send methods: in desktop mode the shared
                // session is restarted and its ticket replaced, otherwise ticketvalue is used.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);


                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    resp = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);

                }
            }
            catch (Exception _Exception)
            {
                // Logs the failure and returns an empty string right away, so nothing below runs.
                CommonUtilities.WriteErrorLog(_Exception.Message);
                CommonUtilities.WriteErrorLog(_Exception.StackTrace);
                return string.Empty;
            }



            // Plain substring tests on the raw response text decide the result, so one Error or
            // Warn severity anywhere in it gives an empty string.
            if (resp == string.Empty) return string.Empty;
            if (resp.Contains("statusSeverity=\"Error\"")) return string.Empty;
            if (resp.Contains("statusSeverity=\"Warn\"")) return string.Empty;



            return resp;
        }


        /// <summary>
        /// This Function handles all the operations for updating the CreditCardCharge to QuickBooks
        /// </summary> 
        ///  <param name="statusMessage">Status message for displaying the status message after Export</param> 
        /// <returns>
        /// Return true if Successfully Exports else returns false.
        /// </returns>
        public bool UpdateCreditCardChargeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            // Sends this charge as a CreditCardChargeModRq for the transaction whose TxnID is
            // listID, at the given editSequence. Serialization and tag stripping follow the add
            // path. After that, each Add element name is renamed to its Mod form and each item and
            // expense line gets TxnLineID -1. Response handling and the true or false result match
            // ExportToQuickBooks.
            string strCreditCardChargeFilePath = Application.StartupPath;
            XmlDocument CreditCardChargeDocument;
            string strNewLineValue;
            XmlElement qboXmlCreditCardCharge, creditCardChargeMessageRequest, creditCardChargeRequest, CreditCardCharge;


            strCreditCardChargeFilePath = strCreditCardChargeFilePath + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";

            try
            {

                // Moves the temporary file from Program Files to ProgramData exactly as in
                // ExportToQuickBooks, checking the x86 spelling first.
                if (strCreditCardChargeFilePath.Contains("Program Files (x86)"))
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files (x86)", "ProgramData");

                }
                else
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files", "ProgramData");

                }


            }
            catch { }
            try
            {
                // A serialization failure appends the mapping message and returns false before any
                // request is built.
                ObjectXMLSerializer<CreditCardChargeEntry>.Save(this, strCreditCardChargeFilePath);
            }
            catch
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + ("Mapping contains invalid data." + "Application can not send data to QuickBooks.");
                return false;
            }
            // Keeps only the inner XML of the serialized root, then deletes the temporary file
            // once its text is read.
            CreditCardChargeDocument = new XmlDocument();
            CreditCardChargeDocument.Load(strCreditCardChargeFilePath);
            strNewLineValue = CreditCardChargeDocument.DocumentElement.InnerXml;
            CreditCardChargeDocument = new XmlDocument();
            File.Delete(strCreditCardChargeFilePath);


            // Builds the same envelope as the add path, except that the request and charge
            // elements are CreditCardChargeModRq and CreditCardChargeMod.
            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            qboXmlCreditCardCharge = CreditCardChargeDocument.CreateElement("QBXML");
            CreditCardChargeDocument.AppendChild(qboXmlCreditCardCharge);

            creditCardChargeMessageRequest = CreditCardChargeDocument.CreateElement("QBXMLMsgsRq");
            qboXmlCreditCardCharge.AppendChild(creditCardChargeMessageRequest);
            creditCardChargeMessageRequest.SetAttribute("onError", "stopOnError");

            creditCardChargeRequest = CreditCardChargeDocument.CreateElement("CreditCardChargeModRq");
            creditCardChargeMessageRequest.AppendChild(creditCardChargeRequest);

            CreditCardCharge = CreditCardChargeDocument.CreateElement("CreditCardChargeMod");
            creditCardChargeRequest.AppendChild(CreditCardCharge);


            // Strips wrapper tags as in the add path. CreditCardChargePerItemREM is also removed
            // here if it appears.
            strNewLineValue = strNewLineValue.Replace("<CreditCardChargePerItemREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</CreditCardChargePerItemREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM/>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM/>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM />", string.Empty);

            // Renames Add elements to their Mod counterparts. The ExpenseLineMod rename must run
            // before the TxnLineID insert two lines below, because that insert looks for the new
            // name.
            strNewLineValue = strNewLineValue.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strNewLineValue = strNewLineValue.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strNewLineValue = strNewLineValue.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strNewLineValue = strNewLineValue.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strNewLineValue = strNewLineValue.Replace("<CreditCardChargeLineAdd>", "<CreditCardChargeLineMod>");
            strNewLineValue = strNewLineValue.Replace("</CreditCardChargeLineAdd>", "</CreditCardChargeLineMod>");
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");
            // Places a TxnLineID of -1 just before each <ItemRef> tag and as the first child of
            // each ExpenseLineMod; -1 is the value qbXML uses for a line being added. For example,
            // <ItemLineMod><ItemRef> becomes <ItemLineMod><TxnLineID>-1</TxnLineID><ItemRef>.
            strNewLineValue = strNewLineValue.Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>");
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineMod>", "<ExpenseLineMod><TxnLineID>-1</TxnLineID>");
            // Drops empty line elements. The self-closing Add forms still match here because the
            // renames above only touched tags written with a separate closing tag.
            strNewLineValue = strNewLineValue.Replace("<ItemLineAdd />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAdd />", string.Empty);
            // As in the add path, the US country setting removes IsTaxIncluded elements with their
            // content and clears leftover closing or empty tags.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                strNewLineValue = System.Text.RegularExpressions.Regex.Replace(strNewLineValue, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("<IsTaxIncluded/>", string.Empty);
            }
            // Folds DataExt1 and DataExt2 into DataExt and drops an empty <DataExt />, matching
            // the add path.
            strNewLineValue = strNewLineValue.Replace("<DataExt1>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt1>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt2>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt2>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt />", string.Empty);

            // Parses the rewritten text into the Mod element, so it must be well-formed XML by
            // this point.
            CreditCardCharge.InnerXml = strNewLineValue;
            string _RefNumber = string.Empty;
            // Reads RefNumber from the Mod element, if present, only to label the request ID.
            foreach (XmlNode reNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod"))
            {
                if (reNode.SelectSingleNode("RefNumber") != null)
                { _RefNumber = reNode.SelectSingleNode("RefNumber").InnerText.ToString(); }
            }
            // Detaches a CurrencyRef found directly under the Mod element, so no currency
            // reference is sent with the change.
            foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod"))
            {
                if (xn.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode CurRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/CurrencyRef");
                    CurRef.ParentNode.RemoveChild(CurRef);
                    CurRef.RemoveAll();
                }
            }
            foreach (XmlNode xNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd"))
            {
                if (xNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode SiteLocationRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/InventorySiteLocationRef");
                    xNode.ParentNode.RemoveChild(SiteLocationRef);
                    xNode.RemoveAll();
                }
            }
            // Labels the request for error reporting. A RefNumber of 1001 on row 5 gives
            // "RefNumber :1001 RowNumber (By CreditCardChargeRefNumber) : 5".
            if (_RefNumber != string.Empty)
            {
                creditCardChargeRequest.SetAttribute("requestID", "RefNumber :" + _RefNumber + " RowNumber (By CreditCardChargeRefNumber) : " + rowcount.ToString());
            }
            else
            {
                creditCardChargeRequest.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }



            // When IsStatementFeature is true, BillableStatus is removed from each renamed
            // ExpenseLineMod and ItemLineMod that has no CustomerRef.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/ExpenseLineMod"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }
                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/ItemLineMod"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }
            }
            // requestText is captured here, before TxnID and EditSequence are inserted, so the
            // text handed back to the caller lacks those two elements while the saved and sent
            // document has them.
            requestText = CreditCardChargeDocument.OuterXml;

            // Inserts TxnID before the current first child, so the Mod element starts with TxnID
            // and listID supplies its text. If the element had no children, FirstChild is null and
            // InsertBefore appends instead.
            XmlNode parentTxnIDNode = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").FirstChild;
            XmlElement txnId = CreditCardChargeDocument.CreateElement("TxnID");
            XmlNode nodeTxnID = CreditCardChargeDocument.SelectSingleNode(

                      "/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").InsertBefore(txnId, parentTxnIDNode);
            nodeTxnID.InnerText = listID;

            XmlElement ediSequence = CreditCardChargeDocument.CreateElement("EditSequence");

            // Inserts EditSequence directly after TxnID, so the two lead the Mod element in that
            // order, ahead of the serialized fields.
            XmlNode nodeEditSequence = CreditCardChargeDocument.SelectSingleNode(

                      "/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").InsertAfter(ediSequence, txnId);

            nodeEditSequence.InnerText = editSequence;


            string requestID;
            string ExportedData;

            requestID = string.Empty;
            ExportedData = string.Empty;

            try
            {
                // Saves the request first, then sends it using the same desktop-mode session
                // restart or shared ticketvalue as the add path.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(CreditCardChargeDocument);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    ExportedData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, CreditCardChargeDocument.OuterXml);
                }
                else
                {
                    ExportedData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, CreditCardChargeDocument.OuterXml);
                }
            }
            catch (Exception _Exception)
            {
                // A failure is only logged, and the empty ExportedData later makes the method
                // return false.
                CommonUtilities.WriteErrorLog(_Exception.Message);
                CommonUtilities.WriteErrorLog(_Exception.StackTrace);
            }
            finally
            {
                // Runs even after an exception. Nothing happens unless a response arrived.
                if (ExportedData != string.Empty)
                {

                    XmlDocument xmlResponseDoc = new XmlDocument();
                    xmlResponseDoc.LoadXml(ExportedData);

                    foreach (XmlNode aNode in xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeModRs"))
                    {
                        string BillPaymentStatus = string.Empty;

                        // Reads statusSeverity inside a try, so a missing attribute leaves the
                        // status empty and that node is skipped.
                        try
                        {
                            BillPaymentStatus = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (BillPaymentStatus == "Error")
                        {
                            string getLocation = string.Empty;
                            try
                            {
                                getLocation = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            // Splits the error text on '.' and appends each non-empty piece with
                            // ".\n", then appends the requestID as the location, as in the add
                            // path.
                            string[] _arrr = aNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string _s in _arrr)
                            {
                                if (_s != "") statusMessage = statusMessage + _s + ".\n";
                                if (_s == "") statusMessage = statusMessage + _s;
                            }
                            statusMessage = statusMessage + "The Error location is " + getLocation;

                        }
                    }


                    // Stores the TxnID of each CreditCardChargeRet in the shared TxnId, so the
                    // last one returned wins. The response is then saved under the request's ID.
                    XmlNodeList modRsNodeList = xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeModRs/CreditCardChargeRet");
                    foreach (XmlNode responseNode in modRsNodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(ExportedData, requestID);




                }
            }

            // An empty response appends a validation message built from this object and returns
            // false. An Error severity anywhere in the raw text also returns false.
            if (ExportedData == string.Empty)
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + (CommonUtilities.GetInstance().ValidMessageofCreditCardCharge(this));
                statusMessage = statusMessage + ("\n ");
                return false;
            }
            if (ExportedData.Contains("statusSeverity=\"Error\"")) return false;

            return true;
        }


        /// <summary>
        /// This Function handles all the operations for appending the CreditCardCharge in QuickBooks
        /// </summary> 
        ///  <param name="statusMessage">Status message for displaying the status message after Export</param> 
        /// <returns>
        /// Return true if Successfully Exports else returns false.
        /// </returns>
        public bool AppendCreditCardChargeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence, System.Collections.Generic.List<string> ItemLineIDList, System.Collections.Generic.List<string> ExpLineIDList)
        {

            // Sends a CreditCardChargeModRq that lists the charge's existing lines by their
            // TxnLineIDs from ItemLineIDList and ExpLineIDList, followed by this object's lines as
            // new lines with TxnLineID -1. Apart from that line handling, serialization, envelope,
            // clean-up, response handling and the result follow
            // UpdateCreditCardChargeInQuickBooks.
            string strCreditCardChargeFilePath = Application.StartupPath;
            XmlDocument CreditCardChargeDocument;
            string strNewLineValue;
            XmlElement qboXmlCreditCardCharge, creditCardChargeMessageRequest, creditCardChargeRequest, CreditCardCharge;


            strCreditCardChargeFilePath = strCreditCardChargeFilePath + Path.DirectorySeparatorChar.ToString() + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {

                // Uses the same Program Files to ProgramData path change as the other send
                // methods.
                if (strCreditCardChargeFilePath.Contains("Program Files (x86)"))
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files (x86)", "ProgramData");

                }
                else
                {
                    strCreditCardChargeFilePath = strCreditCardChargeFilePath.Replace("Program Files", "ProgramData");

                }


            }
            catch { }
            try
            {
                // A serialization failure appends the mapping message and returns false before any
                // ID handling starts.
                ObjectXMLSerializer<CreditCardChargeEntry>.Save(this, strCreditCardChargeFilePath);
            }
            catch
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + ("Mapping contains invalid data." + "Application can not send data to QuickBooks.");
                return false;
            }
            // Keeps the serialized inner XML as text and deletes the temporary file.
            CreditCardChargeDocument = new XmlDocument();
            CreditCardChargeDocument.Load(strCreditCardChargeFilePath);
            strNewLineValue = CreditCardChargeDocument.DocumentElement.InnerXml;
            CreditCardChargeDocument = new XmlDocument();
            File.Delete(strCreditCardChargeFilePath);


            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            CreditCardChargeDocument.AppendChild(CreditCardChargeDocument.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            qboXmlCreditCardCharge = CreditCardChargeDocument.CreateElement("QBXML");
            CreditCardChargeDocument.AppendChild(qboXmlCreditCardCharge);

            creditCardChargeMessageRequest = CreditCardChargeDocument.CreateElement("QBXMLMsgsRq");
            qboXmlCreditCardCharge.AppendChild(creditCardChargeMessageRequest);
            creditCardChargeMessageRequest.SetAttribute("onError", "stopOnError");

            // Builds the same Mod envelope as UpdateCreditCardChargeInQuickBooks.
            creditCardChargeRequest = CreditCardChargeDocument.CreateElement("CreditCardChargeModRq");
            creditCardChargeMessageRequest.AppendChild(creditCardChargeRequest);

            CreditCardCharge = CreditCardChargeDocument.CreateElement("CreditCardChargeMod");
            creditCardChargeRequest.AppendChild(CreditCardCharge);


            // Counts non-null entries in each ID list. A count of zero skips the matching block
            // below, so a list holding only nulls adds no existing lines. The loops further down
            // still walk every entry of the list.
            int itemcnt = 0;
            int expcnt = 0;
            foreach (string val in ItemLineIDList)
            {
                if (val != null) itemcnt++;
            }
            foreach (string val in ExpLineIDList)
            {
                if (val != null) expcnt++;
            }

            if (itemcnt > 0)
            {
                // Splits the text at each </ItemRef>, so n item references give n+1 pieces. Each
                // piece except the last ends just before a closing ItemRef tag.
                string[] iLIValues = strNewLineValue.Split(new string[] { "</ItemRef>" }, StringSplitOptions.None);
                string strNewItemLineValue = "";
                string newItemValue = "";
                int k = 1;
                int m = 1;
                // For IDs A and B, ids becomes
                // <TxnLineID>A</TxnLineID></ItemLineMod><ItemLineMod><TxnLineID>B</TxnLineID></ItemLineMod><ItemLineMod>.
                // The close-then-open pairs depend on the enclosing <ItemLineAdd> being renamed to
                // <ItemLineMod> further down.
                string ids = "";
                for (int j = 0; j < ItemLineIDList.Count; j++)
                {
                    ids = ids + "<TxnLineID>" + ItemLineIDList[j] + "</TxnLineID></ItemLineMod><ItemLineMod>";
                }
                // Only the first piece (m == 1) gets ids in front of its ItemRef, and every
                // ItemRef gets TxnLineID -1. With IDs A and B and one new line, the result reads
                // <ItemLineMod><TxnLineID>A</TxnLineID></ItemLineMod><ItemLineMod><TxnLineID>B</TxnLineID></ItemLineMod><ItemLineMod><TxnLineID>-1</TxnLineID><ItemRef>.
                // Existing lines therefore come before the new ones. If this object has no item
                // lines, there is no <ItemRef> to replace and no existing item IDs are added.
                for (int i = 0; i < (iLIValues).Length; i++)
                {
                    if (itemcnt != 0)
                    {
                        if (m == 1)
                        {
                            newItemValue = iLIValues[i].Replace("<ItemRef>", ids + "<TxnLineID>-1</TxnLineID><ItemRef>");
                            m++;
                        }
                        else
                        { newItemValue = iLIValues[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>"); }
                    }
                    else { newItemValue = iLIValues[i].Replace("<ItemRef>", "<TxnLineID>-1</TxnLineID><ItemRef>"); }
                    // k counts pieces from 1, so the </ItemRef> removed by Split is put back after
                    // every piece except the last. For example, three pieces get it after the
                    // first two only.
                    if (k == iLIValues.Length) strNewItemLineValue += newItemValue;
                    else { strNewItemLineValue += newItemValue + "</ItemRef>"; }
                    k++;
                    itemcnt--;
                }
                // The rebuilt string replaces the serialized text, and all later replacements work
                // on it.
                strNewLineValue = strNewItemLineValue;
            }

            if (expcnt > 0)
            {
                // Turns each existing expense ID into its own
                // <ExpenseLineMod><TxnLineID>id</TxnLineID></ExpenseLineMod>. The result goes just
                // inside the ExpenseLineAddREM wrapper, so existing expense lines come before the
                // new ones.
                string expids = "";
                for (int j = 0; j < ExpLineIDList.Count; j++)
                {
                    expids = expids + "<ExpenseLineMod><TxnLineID>" + ExpLineIDList[j] + "</TxnLineID></ExpenseLineMod>";
                }
                // Expands a self-closing wrapper, which is written when this object has no expense
                // lines, so the opening tag can be found. 19 is the length of <ExpenseLineAddREM>,
                // which places the insert just inside it.
                strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM />", "<ExpenseLineAddREM></ExpenseLineAddREM>");
                strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM/>", "<ExpenseLineAddREM></ExpenseLineAddREM>");
                int s = strNewLineValue.IndexOf("<ExpenseLineAddREM>");
                strNewLineValue = strNewLineValue.Insert(s + 19, expids);
            }

            // Removes the wrapper tags only now, after the ID inserts above have used them as
            // anchors.
            strNewLineValue = strNewLineValue.Replace("<CreditCardChargePerItemREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</CreditCardChargePerItemREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("</ItemLineAddREM>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM/>", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM/>", string.Empty);

            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAddREM />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAddREM />", string.Empty);

            // Renames Add elements to Mod, which also closes the ItemLineMod pairs opened inside
            // ids. Unlike the update path, no -1 is added here, because item lines got theirs in
            // the split loop and expense lines get theirs below.
            strNewLineValue = strNewLineValue.Replace("<ItemLineAdd>", "<ItemLineMod>");
            strNewLineValue = strNewLineValue.Replace("</ItemLineAdd>", "</ItemLineMod>");
            strNewLineValue = strNewLineValue.Replace("<AppliedToTxnAdd>", "<AppliedToTxnMod>");
            strNewLineValue = strNewLineValue.Replace("</AppliedToTxnAdd>", "</AppliedToTxnMod>");
            strNewLineValue = strNewLineValue.Replace("<CreditCardChargeLineAdd>", "<CreditCardChargeLineMod>");
            strNewLineValue = strNewLineValue.Replace("</CreditCardChargeLineAdd>", "</CreditCardChargeLineMod>");
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAdd>", "<ExpenseLineMod>");
            strNewLineValue = strNewLineValue.Replace("</ExpenseLineAdd>", "</ExpenseLineMod>");

            // For the US country setting, IsTaxIncluded is removed with its content, along with
            // any leftover closing or empty tags.
            if (CommonUtilities.GetInstance().CountryVersion == "US")
            {
                strNewLineValue = System.Text.RegularExpressions.Regex.Replace(strNewLineValue, "<IsTaxIncluded>[^<]*</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("</IsTaxIncluded>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("<IsTaxIncluded/>", string.Empty);
                strNewLineValue = strNewLineValue.Replace("<IsTaxIncluded />", string.Empty);
            }

            // Folds DataExt1 and DataExt2 into DataExt, then drops empty DataExt and empty line
            // elements.
            strNewLineValue = strNewLineValue.Replace("<DataExt1>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt1>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt2>", "<DataExt>");
            strNewLineValue = strNewLineValue.Replace("</DataExt2>", "</DataExt>");
            strNewLineValue = strNewLineValue.Replace("<DataExt />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ItemLineAdd />", string.Empty);
            strNewLineValue = strNewLineValue.Replace("<ExpenseLineAdd />", string.Empty);

            // Parses the combined text, including the inserted existing-line entries, into the Mod
            // element, so it must be well-formed XML here.
            CreditCardCharge.InnerXml = strNewLineValue;
            string _RefNumber = string.Empty;
            // Reads RefNumber, if present, only for the request label.
            foreach (XmlNode reNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod"))
            {
                if (reNode.SelectSingleNode("RefNumber") != null)
                { _RefNumber = reNode.SelectSingleNode("RefNumber").InnerText.ToString(); }
            }
            // Detaches a CurrencyRef found directly under the Mod element before sending.
            foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod"))
            {
                if (xn.SelectSingleNode("CurrencyRef") != null)
                {
                    XmlNode CurRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/CurrencyRef");
                    CurRef.ParentNode.RemoveChild(CurRef);
                    CurRef.RemoveAll();
                }
            }
            foreach (XmlNode xNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd"))
            {
                if (xNode.SelectSingleNode("InventorySiteLocationRef") != null)
                {
                    XmlNode SiteLocationRef = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeAddRq/CreditCardChargeAdd/InventorySiteLocationRef");
                    xNode.ParentNode.RemoveChild(SiteLocationRef);
                    xNode.RemoveAll();
                }
            }
            // Labels the request for error reporting, as in UpdateCreditCardChargeInQuickBooks.
            if (_RefNumber != string.Empty)
            {
                creditCardChargeRequest.SetAttribute("requestID", "RefNumber :" + _RefNumber + " RowNumber (By CreditCardChargeRefNumber) : " + rowcount.ToString());
            }
            else
            {
                creditCardChargeRequest.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }


            // When IsStatementFeature is true, BillableStatus is removed from lines without a
            // CustomerRef. The ID-only entries inserted above have neither, so they are
            // unaffected.
            if (CommonUtilities.GetInstance().IsStatementFeature())
            {
                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/ExpenseLineMod"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }
                foreach (XmlNode xn in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/ItemLineMod"))
                {
                    if (xn.SelectSingleNode("CustomerRef") == null)
                    {
                        XmlNode BillableStatus = xn.SelectSingleNode("BillableStatus");
                        if (BillableStatus != null) xn.RemoveChild(BillableStatus);

                    }
                }
            }

            // Gives -1 as the first child to any ExpenseLineMod still without a TxnLineID. Here
            // that means each expense line from this object, because the inserted existing entries
            // already carry their IDs.
            foreach (XmlNode xNode in CreditCardChargeDocument.SelectNodes("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod/ExpenseLineMod"))
            {
                if (xNode.SelectSingleNode("TxnLineID") == null)
                {
                    System.Xml.XmlElement TxnLineID = CreditCardChargeDocument.CreateElement("TxnLineID");
                    xNode.PrependChild(TxnLineID).InnerText = "-1";
                }
            }

            // Captures requestText before TxnID and EditSequence are added, so the caller's copy
            // lacks them while the saved and sent document has them.
            requestText = CreditCardChargeDocument.OuterXml;

            // Puts TxnID, set to listID, first in the Mod element. EditSequence follows directly
            // after it.
            XmlNode parentTxnIDNode = CreditCardChargeDocument.SelectSingleNode("/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").FirstChild;
            XmlElement txnId = CreditCardChargeDocument.CreateElement("TxnID");
            XmlNode nodeTxnID = CreditCardChargeDocument.SelectSingleNode(

                      "/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").InsertBefore(txnId, parentTxnIDNode);
            nodeTxnID.InnerText = listID;

            XmlElement ediSequence = CreditCardChargeDocument.CreateElement("EditSequence");

            XmlNode nodeEditSequence = CreditCardChargeDocument.SelectSingleNode(

                      "/QBXML/QBXMLMsgsRq/CreditCardChargeModRq/CreditCardChargeMod").InsertAfter(ediSequence, txnId);

            nodeEditSequence.InnerText = editSequence;


            string requestID;
            string ExportedData;


            requestID = string.Empty;
            ExportedData = string.Empty;

            try
            {
                // Saves the request, then sends it using the desktop-mode session restart or the
                // shared ticketvalue.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(CreditCardChargeDocument);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);

                    ExportedData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, CreditCardChargeDocument.OuterXml);
                }
                else
                {
                    ExportedData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, CreditCardChargeDocument.OuterXml);
                }
            }
            catch (Exception _Exception)
            {
                // Only logs a failure. The empty ExportedData then produces the false result
                // below.
                CommonUtilities.WriteErrorLog(_Exception.Message);
                CommonUtilities.WriteErrorLog(_Exception.StackTrace);
            }
            finally
            {
                // Parses the response only when one arrived. Error responses add their sentences
                // and location to statusMessage.
                if (ExportedData != string.Empty)
                {

                    XmlDocument xmlResponseDoc = new XmlDocument();
                    xmlResponseDoc.LoadXml(ExportedData);

                    foreach (XmlNode aNode in xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeModRs"))
                    {
                        string BillPaymentStatus = string.Empty;

                        try
                        {
                            // Reads statusSeverity inside a try, so a response node without it is
                            // not treated as an error.
                            BillPaymentStatus = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (BillPaymentStatus == "Error")
                        {
                            string getLocation = string.Empty;
                            try
                            {
                                getLocation = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch { }
                            string[] _arrr = aNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });
                            foreach (string _s in _arrr)
                            {
                                if (_s != "") statusMessage = statusMessage + _s + ".\n";
                                if (_s == "") statusMessage = statusMessage + _s;
                            }
                            statusMessage = statusMessage + "The Error location is " + getLocation;

                        }
                    }


                    // Stores the last returned TxnID in the shared TxnId and saves the response
                    // under the request's ID.
                    XmlNodeList modRsNodeList = xmlResponseDoc.SelectNodes("/QBXML/QBXMLMsgsRs/CreditCardChargeModRs/CreditCardChargeRet");
                    foreach (XmlNode responseNode in modRsNodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = responseNode["TxnID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(ExportedData, requestID);




                }
            }

            // An empty response appends a validation message and returns false. Any Error severity
            // in the raw response also returns false, and anything else returns true.
            if (ExportedData == string.Empty)
            {
                statusMessage = statusMessage + ("\n ");
                statusMessage = statusMessage + (CommonUtilities.GetInstance().ValidMessageofCreditCardCharge(this));
                statusMessage = statusMessage + ("\n ");
                return false;
            }
            if (ExportedData.Contains("statusSeverity=\"Error\"")) return false;
            return true;
        }

    }
    #endregion
}
