/*
 * Models a QuickBooks other-charge item and sends it as a qbXML add or modify request. Each send
 * serializes the entry to a temporary file, reads back the root's inner XML and reshapes it: list
 * wrapper tags are stripped, and for a modify the line elements are renamed and ListID and
 * EditSequence are put first. The body is then wrapped in a QBXML envelope. It is passed to the
 * request processor held by the CommonUtilities instance, either under a freshly begun session or
 * an existing ticket, and the request and response are saved through the same helper. Response
 * errors are appended to the caller's statusMessage, a returned ListID is stored in the shared
 * TxnId, and true comes back only for a non-empty response without an Error severity.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Holds the description, price or price percentage, and account for an other-charge item;
    /// nested inside ItemOtherChargeQBEntry it is written as an array item named after the type, so
    /// this XmlRoot name matters only when it is serialized on its own.
    /// </summary>
    [XmlRoot("SalesOrPurchase", Namespace = "", IsNullable = false)]
    public class SalesOrPurchase
    {
        string m_Desc;
        string m_Price;
        string m_PricePercent;
        AccountRef m_AccountRef;

        public SalesOrPurchase()
        { }

        public string Desc
        {
            get { return this.m_Desc; }
            set { this.m_Desc = value; }
        }

        /// <summary>
        /// Price and PricePercent are plain strings copied into the XML as set; nothing here checks
        /// that they are numbers or which of the two is filled.
        /// </summary>
        public string Price
        {
            get { return this.m_Price; }
            set { this.m_Price = value; }
        }

        public string PricePercent
        {
            get { return this.m_PricePercent; }
            set { this.m_PricePercent = value; }
        }

        public AccountRef AccountRef
        {
            get { return this.m_AccountRef; }
            set { this.m_AccountRef = value; }
        }
    }

    /// <summary>
    /// Sales details (description, price, income account) alongside purchase details (description,
    /// cost, tax code, expense account, preferred vendor); like SalesOrPurchase it appears as array
    /// items named after the type when nested in an entry.
    /// </summary>
    [XmlRoot("SalesAndPurchase", Namespace = "", IsNullable = false)]
    public class SalesAndPurchase
    {
        string m_SalesDesc;
        string m_SalesPrice;
        IncomeAccountRef m_IncomeAccountRef;
        string m_PurchaseDesc;
        string m_PurchaseCost;
        PurchaseTaxCodeRef m_PurchaseTaxCodeRef;
        ExpenseAccountRef m_ExpenseAccountRef;
        PrefVendorRef m_PrefVendorRef;

        public SalesAndPurchase()
        { }

        public string SalesDesc
        {
            get { return this.m_SalesDesc; }
            set { this.m_SalesDesc = value; }
        }

        public string SalesPrice
        {
            get { return this.m_SalesPrice; }
            set { this.m_SalesPrice = value; }
        }

        public IncomeAccountRef IncomeAccountRef
        {
            get { return this.m_IncomeAccountRef; }
            set { this.m_IncomeAccountRef = value; }
        }

        public string PurchaseDesc
        {
            get { return this.m_PurchaseDesc; }
            set { this.m_PurchaseDesc = value; }
        }

        /// <summary>
        /// Kept as a string, so the cost text reaches QuickBooks without any numeric check here.
        /// </summary>
        public string PurchaseCost
        {
            get { return this.m_PurchaseCost; }
            set { this.m_PurchaseCost = value; }
        }
        public PurchaseTaxCodeRef PurchaseTaxCodeRef
        {
            get { return this.m_PurchaseTaxCodeRef; }
            set { this.m_PurchaseTaxCodeRef = value; }
        }

        public ExpenseAccountRef ExpenseAccountRef
        {
            get { return this.m_ExpenseAccountRef; }
            set { this.m_ExpenseAccountRef = value; }
        }

        public PrefVendorRef PrefVendorRef
        {
            get { return this.m_PrefVendorRef; }
            set { this.m_PrefVendorRef = value; }
        }
    }

    /// <summary>
    /// Root object serialized into the body of an ItemOtherChargeAdd or ItemOtherChargeMod request;
    /// the root element itself is discarded after serialization and only its child elements are
    /// sent.
    /// </summary>
    [XmlRoot("ItemOtherChargeQBEntry", Namespace = "", IsNullable = false)]
    public class ItemOtherChargeQBEntry
    {
        string m_Name;
        BarCode m_BarCode;
        string m_IsActive;
        ParentRef m_ParentRef;
        string m_IsTaxIncluded;
        SalesTaxCodeRef m_SalesTaxCodeRef;
        ClassRef m_ClassRef;
        /// <summary>
        /// Both line collections start empty rather than null, so an entry with no lines serializes
        /// an empty wrapper element, which the send methods then strip; setting a collection to
        /// null leaves the wrapper out entirely.
        /// </summary>
        Collection<SalesOrPurchase> m_SalesOrPurchase = new Collection<SalesOrPurchase>();
        Collection<SalesAndPurchase> m_SalesAndPurchase = new Collection<SalesAndPurchase>();

        public ItemOtherChargeQBEntry()
        { }

        public string Name
        {
            get { return this.m_Name; }
            set { this.m_Name = value; }
        }

        public BarCode BarCode
        {
            get { return this.m_BarCode; }
            set { this.m_BarCode = value; }
        }
        /// <summary>
        /// IsActive and IsTaxIncluded are strings, so whatever text is set, for example true or
        /// false, goes into the XML unchanged.
        /// </summary>
        public string IsActive
        {
            get { return this.m_IsActive; }
            set { this.m_IsActive = value; }
        }

        public ClassRef ClassRef
        {
            get { return this.m_ClassRef; }
            set { this.m_ClassRef = value; }
        }



        public ParentRef ParentRef
        {
            get { return this.m_ParentRef; }
            set { this.m_ParentRef = value; }
        }



        public string IsTaxIncluded
        {
            get { return this.m_IsTaxIncluded; }
            set { this.m_IsTaxIncluded = value; }
        }

        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return this.m_SalesTaxCodeRef; }
            set { this.m_SalesTaxCodeRef = value; }
        }

        /// <summary>
        /// The wrapper names SalesOrPurchaseREM and SalesAndPurchaseREM are matched by exact text
        /// in both send methods, so renaming either here means changing those Replace calls too.
        /// </summary>
        [XmlArray("SalesOrPurchaseREM")]
        public Collection<SalesOrPurchase> SalesOrPurchase
        {
            get { return this.m_SalesOrPurchase; }
            set { this.m_SalesOrPurchase = value; }
        }

        [XmlArray("SalesAndPurchaseREM")]
        public Collection<SalesAndPurchase> SalesAndPurchase
        {
            get { return this.m_SalesAndPurchase; }
            set { this.m_SalesAndPurchase = value; }
        }

        /// <summary>
        /// Sends this entry as an ItemOtherChargeAdd request. statusMessage is only appended to,
        /// never reset, and requestText receives the full request XML; false comes back when
        /// serialization fails, when no response arrives, or when the response text contains an
        /// Error severity.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            string tempFolder = Application.StartupPath;
            char seperator = Path.DirectorySeparatorChar;
            //Create a new request xml file.
            string tempFilePath = tempFolder + seperator + DateTime.Now.Ticks + ".xml";
            // Moves the temp file out of an installation folder: C:\Program Files
            // (x86)\App\123.xml becomes C:\ProgramData\App\123.xml. The (x86) form is tested first
            // because replacing only Program Files there would leave ProgramData (x86); a path
            // with neither segment is unchanged.
            try
            {
                if (tempFilePath.Contains("Program Files (x86)"))
                {
                    tempFilePath = tempFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {

                    tempFilePath = tempFilePath.Replace("Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            // Any serialization exception is reported as invalid mapping data and the method
            // returns before a request is built or sent, leaving requestText untouched.
            try
            {
                ObjectXMLSerializer<ItemOtherChargeQBEntry>.Save(this, tempFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Reading the file back and taking the root's InnerXml drops the
            // ItemOtherChargeQBEntry element itself, so only the property elements become the body
            // of ItemOtherChargeAdd.
            XmlDocument versionDoc = new XmlDocument();
            versionDoc.Load(tempFilePath);
            string innerObjectData = versionDoc.DocumentElement.InnerXml;

            XmlDocument requestXmlDoc = new XmlDocument();

            // The temporary file is not needed once loaded; a failed delete is ignored and does
            // not stop the export.
            try { System.IO.File.Delete(tempFilePath); }
            catch (Exception)
            { }

            //Add the Prolog
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The qbXML version comes from CommonUtilities.SuportedVersion, so both send methods
            // here declare the same version.
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Add the root element
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");


            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError asks QuickBooks to stop processing the message set at the first request
            // that fails.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemOtherChargeAddRq = requestXmlDoc.CreateElement("ItemOtherChargeAddRq");
            qbXMLMsgsRq.AppendChild(itemOtherChargeAddRq);

            XmlElement itemOtherChargeAdd = requestXmlDoc.CreateElement("ItemOtherChargeAdd");
            itemOtherChargeAddRq.AppendChild(itemOtherChargeAdd);

            // Removes the SalesOrPurchaseREM and SalesAndPurchaseREM wrappers, both the empty
            // self-closing form and the open and close tags, so each SalesOrPurchase or
            // SalesAndPurchase element sits directly inside ItemOtherChargeAdd.
            innerObjectData = innerObjectData.Replace("<SalesOrPurchaseREM />", @"");
            innerObjectData = innerObjectData.Replace("<SalesOrPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("</SalesOrPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("<SalesAndPurchaseREM />", @"");
            innerObjectData = innerObjectData.Replace("<SalesAndPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("</SalesAndPurchaseREM>", @"");
            
           
            // Assigning InnerXml parses the reshaped text into child elements of
            // ItemOtherChargeAdd.
            itemOtherChargeAdd.InnerXml = innerObjectData;
            // requestText gets the complete request, prolog included, before it is saved or sent,
            // so the caller has it even when sending fails.
            requestText = requestXmlDoc.OuterXml;
            string reqXML = string.Empty;
            string resXML = string.Empty;
            try
            {
                // The value returned by SaveRequestFile is kept in reqXML and later paired with
                // the response in SaveResponseFile.
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                #region Session Begin

                // With the desktop option set, the current session is ended and a new one is begun
                // for AppName against whichever company file is open, and the new ticket replaces
                // QBSessionTicket for later calls; otherwise the stored ticketvalue is reused.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }

                #endregion
                
            }
            catch (Exception ex)
            {
                // A failure while saving or sending is only logged; resXML stays empty, which the
                // checks after the finally block turn into a false result with a validation
                // message.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
               
            }
            finally
            {
                // Runs whether or not sending threw; an empty response means there is nothing to
                // parse or save.
                if (resXML != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resXML);
                    // Each ItemOtherChargeAddRs whose statusSeverity is Error adds its message to
                    // statusMessage; a missing statusSeverity or requestID attribute is treated as
                    // empty.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemOtherChargeAddRs"))
                    {
                        string st = string.Empty;
                        try
                        {
                            st = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (st == "Error")
                        {

                            string reqID = string.Empty;
                            try
                            {
                                reqID = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The message is split on periods and each non-empty piece gets a
                            // period and newline back: Name is missing. Try again. splits into
                            // Name is missing, " Try again" and a trailing empty piece, giving
                            // "Name is missing.\n Try again.\n"; empty pieces add nothing.
                            string[] codes = aNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string s in codes)
                            {
                                if (s != "")
                                {

                                    statusMessage += (s + ".\n");
                                }
                                if (s == "")
                                {

                                    statusMessage += s;
                                }

                            }
                            // The requestID, empty if absent, follows the last message line
                            // directly, with no newline after it.
                            statusMessage += ("The Error location is " + reqID);
                        }
                    }
                    // The ListID of each returned item is written to the shared TxnId; if there
                    // were several, the last one would remain.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemOtherChargeAddRs/ItemOtherChargeRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = aNode["ListID"].InnerText;
                    }
                   
                    // The raw response is saved together with the request reference obtained
                    // earlier from SaveRequestFile.
                    CommonUtilities.GetInstance().SaveResponseFile(resXML, reqXML);
                }
            }
            // No response at all is reported with the ValidMessageofItemOtherCharge text for this
            // entry, framed by newlines.
            if (resXML == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofItemOtherCharge(this);
                statusMessage += "\n ";
                return false;
            }
            else if (resXML.Contains("statusSeverity=\"Error\""))
            {
                // Any occurrence of the text statusSeverity="Error" fails the call, even though it
                // was already reported above; Warn or Info severities still return true.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as ExportToQuickBooks but builds an ItemOtherChargeModRq for the existing item
        /// given by listID, with editSequence placed in the body; response handling reads the Mod
        /// element names instead of the Add ones.
        /// </summary>
        public bool UpdateItemOtherChargeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            string tempFolder = Application.StartupPath;
            char seperator = Path.DirectorySeparatorChar;
            //Create a new request xml file.
            string tempFilePath = tempFolder + seperator + DateTime.Now.Ticks + ".xml";
            // Same ProgramData rewrite as in ExportToQuickBooks, with the (x86) form tested first.
            try
            {
                if (tempFilePath.Contains("Program Files (x86)"))
                {
                    tempFilePath = tempFilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {

                    tempFilePath = tempFilePath.Replace("Program Files", @"ProgramData");
                }
            }
            catch
            {
            }
            try
            {
                ObjectXMLSerializer<ItemOtherChargeQBEntry>.Save(this, tempFilePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument versionDoc = new XmlDocument();
            versionDoc.Load(tempFilePath);
            string innerObjectData = versionDoc.DocumentElement.InnerXml;

            XmlDocument requestXmlDoc = new XmlDocument();
           
            try { System.IO.File.Delete(tempFilePath); }
            catch (Exception)
            { }

            //Add the Prolog
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Add the root element
            XmlElement qbXML = requestXmlDoc.CreateElement("QBXML");


            requestXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = requestXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");

            XmlElement itemOtherChargeModRq = requestXmlDoc.CreateElement("ItemOtherChargeModRq");
            qbXMLMsgsRq.AppendChild(itemOtherChargeModRq);

            XmlElement itemOtherChargeMod = requestXmlDoc.CreateElement("ItemOtherChargeMod");
            itemOtherChargeModRq.AppendChild(itemOtherChargeMod);
            // Strips the list wrappers exactly as the add path does, leaving the line elements
            // directly under ItemOtherChargeMod.
            innerObjectData = innerObjectData.Replace("<SalesOrPurchaseREM />", @"");
            innerObjectData = innerObjectData.Replace("<SalesOrPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("</SalesOrPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("<SalesAndPurchaseREM />", @"");
            innerObjectData = innerObjectData.Replace("<SalesAndPurchaseREM>", @"");
            innerObjectData = innerObjectData.Replace("</SalesAndPurchaseREM>", @"");
            
            // Renames each line element with a Mod suffix for the modify request, e.g.
            // <SalesOrPurchase><Desc>x</Desc></SalesOrPurchase> becomes
            // <SalesOrPurchaseMod><Desc>x</Desc></SalesOrPurchaseMod>.
            innerObjectData = innerObjectData.Replace("<SalesAndPurchase>", @"<SalesAndPurchaseMod>");
            innerObjectData = innerObjectData.Replace("</SalesAndPurchase>", @"</SalesAndPurchaseMod>");
            innerObjectData = innerObjectData.Replace("<SalesAndPurchase></SalesAndPurchase>", @"");
            innerObjectData = innerObjectData.Replace("<SalesOrPurchase>", @"<SalesOrPurchaseMod>");
            innerObjectData = innerObjectData.Replace("</SalesOrPurchase>", @"</SalesOrPurchaseMod>");
            innerObjectData = innerObjectData.Replace("<SalesOrPurchase></SalesOrPurchase>", @"");
            
            itemOtherChargeMod.InnerXml = innerObjectData;
            // requestText is taken here, so the ListID and EditSequence elements added next are
            // not part of the copy the caller receives.
            requestText = requestXmlDoc.OuterXml;

            // ListID goes in front of the first serialized property and EditSequence directly
            // after it, so the Mod element starts with ListID, EditSequence, then the properties;
            // if the body is empty, FirstChild is null and InsertBefore appends ListID instead.
            XmlNode oNode = requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemOtherChargeModRq/ItemOtherChargeMod").FirstChild;
            XmlElement newLISTID = requestXmlDoc.CreateElement("ListID");
            requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemOtherChargeModRq/ItemOtherChargeMod").InsertBefore(newLISTID, oNode).InnerText = listID;

            XmlElement newEditSequence = requestXmlDoc.CreateElement("EditSequence");
            requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemOtherChargeModRq/ItemOtherChargeMod").InsertAfter(newEditSequence, newLISTID).InnerText = editSequence;
           
            string reqXML = string.Empty;
            string resXML = string.Empty;
            try
            {
                reqXML = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                #region Session Begin

                // Same session handling as the add path: a new session per call when the desktop
                // option is set, the stored ticket otherwise.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    resXML = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, requestXmlDoc.OuterXml);
                }

                #endregion

            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
              
            }
            finally
            {

                if (resXML != string.Empty)
                {

                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(resXML);
                    // Error collection mirrors the add path but reads ItemOtherChargeModRs nodes.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemOtherChargeModRs"))
                    {
                        string st = string.Empty;
                        try
                        {
                            st = aNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (st == "Error")
                        {

                            string reqID = string.Empty;
                            try
                            {
                                reqID = aNode.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] codes = aNode.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string s in codes)
                            {
                                if (s != "")
                                {

                                    statusMessage += (s + ".\n");
                                }
                                if (s == "")
                                {

                                    statusMessage += s;
                                }

                            }
                            statusMessage += ("The Error location is " + reqID);
                        }
                    }
                    // The modified item's ListID from ItemOtherChargeRet is stored in TxnId.
                    foreach (XmlNode aNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemOtherChargeModRs/ItemOtherChargeRet"))
                    {
                        CommonUtilities.GetInstance().TxnId = aNode["ListID"].InnerText;
                    }
                    
                    CommonUtilities.GetInstance().SaveResponseFile(resXML, reqXML);
                }
            }
            // Outcome rules match ExportToQuickBooks: no response gives false with the validation
            // message, and an Error severity anywhere in the response gives false.
            if (resXML == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofItemOtherCharge(this);
                statusMessage += "\n ";
                return false;
            }
            else if (resXML.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }

            return true;
        }

    }
}
