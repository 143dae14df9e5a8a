/*
 * Builds qbXML add and modify requests for inventory and non-inventory items and sends them to
 * QuickBooks through the QBXMLRP2 request processor. Each send method serializes its entry to a
 * temporary XML file and reads back the child elements of the root. It wraps them in a
 * QBXML/QBXMLMsgsRq envelope and, for a modify, puts ListID and EditSequence in front. The request
 * is saved and processed through the CommonUtilities singleton, whose session ticket, ticketvalue,
 * TxnId and request and response file helpers are shared by all four send methods. Error responses
 * are appended to the caller's statusMessage, and a method returns true only when a response came
 * back with no error severity in it.
 */
using Interop.QBXMLRP2Lib;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using TransactionImporter;


namespace DataProcessingBlocks
{
    /// <summary>
    /// The root name set here is the element whose children are copied into the request body, so it
    /// must match the name the send methods expect to strip. Each property that is not null becomes
    /// one child element, and XmlSerializer writes properties in their declared order. Property
    /// names and order therefore decide the qbXML element names and their sequence inside
    /// ItemInventoryAdd or ItemInventoryMod.
    /// </summary>
    [XmlRoot("ItemInventoryQBEntry", Namespace = "", IsNullable = false)]
    public class ItemInventoryQBEntry
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to handle this type, which
        /// ObjectXMLSerializer uses when saving.
        /// </summary>
        public ItemInventoryQBEntry()
        { }

        #region Member Variables

        /// <summary>
        /// Every field starts as null. XmlSerializer writes no element for a null reference, so any
        /// value the mapping never sets is left out of the request entirely rather than sent empty.
        /// </summary>
        private string m_Name;
        private QuickBookEntities.BarCode m_BarCode;
        private string m_IsActive;
        private QuickBookEntities.ParentRef m_ParentRef;
        private string m_ManufacturerPartNumber;
        private QuickBookEntities.UnitOfMeasureSetRef m_UnitOfMeasureSetRef;
        private string m_IsTaxIncluded;
        private QuickBookEntities.SalesTaxCodeRef m_SalesTaxCodeRef;
        private string m_SalesDesc;
        /// <summary>
        /// Prices, costs, quantities, flags and the inventory date are all kept as strings. They
        /// are copied verbatim into element text, and nothing in this class parses them or checks
        /// their range or format.
        /// </summary>
        private string m_SalesPrice;
        private QuickBookEntities.IncomeAccountRef m_IncomeAccountRef;
        private string m_PurchaseDesc;
        private string m_PurchaseCost;
        private QuickBookEntities.PurchaseTaxCodeRef m_PurchaseTaxCodeRef;
        private QuickBookEntities.COGSAccountRef m_COGSAccountRef;
        private QuickBookEntities.PrefVendorRef m_PrefVendorRef;
        private QuickBookEntities.AssetAccountRef m_AssetAccountRef;
        private string m_ReorderPoint;
        private string m_Max;
        private string m_QuantityOnHand;
        private string m_TotalValue;
        private string m_InventoryDate;
        private QuickBookEntities.ClassRef m_ClassRef;

        #endregion

        #region Public Properties



        /// <summary>
        /// Name is the key that FindItemInventoryEntry matches on, and it becomes the Name element
        /// of the request.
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

        public QuickBookEntities.BarCode BarCode
        {
            get
            {
                return m_BarCode;
            }
            set
            {
                m_BarCode = value;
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
        /// ClassRef is declared as a property right after IsActive, so its element follows IsActive
        /// in the request even though its backing field is declared last. Property order, not field
        /// order, drives serialization.
        /// </summary>
        public QuickBookEntities.ClassRef ClassRef
        {
            get
            {
                return m_ClassRef;
            }
            set
            {
                m_ClassRef = value;
            }
        }
        public QuickBookEntities.ParentRef ParentRef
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
        public string ManufacturerPartNumber
        {
            get
            {
                return m_ManufacturerPartNumber;
            }
            set
            {
                m_ManufacturerPartNumber = value;
            }
        }
        public QuickBookEntities.UnitOfMeasureSetRef UnitOfMeasureSetRef
        {
            get
            {
                return m_UnitOfMeasureSetRef;
            }
            set
            {
                m_UnitOfMeasureSetRef = value;
            }
        }
        public string IsTaxIncluded
        {
            get
            {
                return m_IsTaxIncluded;
            }
            set
            {
                m_IsTaxIncluded = value;
            }
        }
        public QuickBookEntities.SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return m_SalesTaxCodeRef;
            }
            set
            {
                m_SalesTaxCodeRef = value;
            }
        }
        public string SalesDesc
        {
            get
            {
                return m_SalesDesc;
            }

            set
            {
                m_SalesDesc = value;
            }
        }


        public string SalesPrice
        {
            get
            {
                return m_SalesPrice;
            }

            set
            {
                m_SalesPrice = value;
            }
        }
        public QuickBookEntities.IncomeAccountRef IncomeAccountRef
        {
            get
            {
                return m_IncomeAccountRef;
            }

            set
            {
                m_IncomeAccountRef = value;
            }
        }
        public string PurchaseDesc
        {
            get
            {
                return m_PurchaseDesc;
            }

            set
            {
                m_PurchaseDesc = value;
            }
        }
        public string PurchaseCost
        {
            get
            {
                return m_PurchaseCost;
            }
            set
            {
                m_PurchaseCost = value;
            }
        }
        public QuickBookEntities.PurchaseTaxCodeRef PurchaseTaxCodeRef
        {
            get
            {
                return m_PurchaseTaxCodeRef;
            }
            set
            {
                m_PurchaseTaxCodeRef = value;
            }
        }
        public QuickBookEntities.COGSAccountRef COGSAccountRef
        {
            get
            {
                return m_COGSAccountRef;
            }
            set
            {
                m_COGSAccountRef = value;
            }
        }
        public QuickBookEntities.PrefVendorRef PrefVendorRef
        {
            get
            {
                return m_PrefVendorRef;
            }
            set
            {
                m_PrefVendorRef = value;
            }
        }

        public QuickBookEntities.AssetAccountRef AssetAccountRef
        {
            get
            {
                return m_AssetAccountRef;
            }
            set
            {
                m_AssetAccountRef = value;
            }
        }
        /// <summary>
        /// ReorderPoint, Max, QuantityOnHand, TotalValue and InventoryDate pass through as strings,
        /// like the price fields above.
        /// </summary>
        public string ReorderPoint
        {
            get
            {
                return m_ReorderPoint;
            }
            set
            {
                m_ReorderPoint = value;
            }
        }
        public string Max
        {
            get
            {
                return m_Max;
            }
            set
            {
                m_Max = value;
            }
        }
        public string QuantityOnHand
        {
            get
            {
                return m_QuantityOnHand;
            }
            set
            {
                m_QuantityOnHand = value;
            }
        }
        public string TotalValue
        {
            get
            {
                return m_TotalValue;
            }
            set
            {
                m_TotalValue = value;
            }
        }
        public string InventoryDate
        {
            get
            {
                return m_InventoryDate;
            }
            set
            {
                m_InventoryDate = value;
            }
        }








        #endregion

        #region Public Methods
        /// <summary>
        /// Sends this entry as a new inventory item. The flow is serialize, copy the body into an
        /// ItemInventoryAddRq envelope, process it, then parse the response. statusMessage is only
        /// ever appended to, never cleared, so the caller can gather messages from many rows.
        /// requestText receives the full request XML whenever serialization succeeds, even if
        /// sending fails later.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {

            // The temporary file is named after the current tick count inside the application's
            // startup folder. For example, C:\Program Files (x86)\App plus ticks
            // 638000000000000000 gives C:\Program Files (x86)\App\638000000000000000.xml before
            // the folder rewrite below.
            string strPath = Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;

            strPath = strPath + c + DateTime.Now.Ticks.ToString() + @".xml";
            try
            {
                // "Program Files (x86)" is checked first because replacing only "Program Files"
                // would leave " (x86)" behind and produce "ProgramData (x86)". With the example
                // path, the result is C:\ProgramData\App\638000000000000000.xml. Paths outside
                // Program Files are left unchanged.
                if (strPath.Contains("Program Files (x86)"))
                {
                    strPath = strPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strPath = strPath.Replace("Program Files", "ProgramData");

                }
            }
            catch { }

            try
            {
                // Serialization writes the whole entry to the temp file. If it fails for any
                // reason, the method adds the invalid-mapping line and returns false before
                // anything is sent.
                ObjectXMLSerializer<ItemInventoryQBEntry>.Save(this, strPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            // InnerXml of the root holds only its child elements, without the root tag or any
            // attributes on it. Those children are the item fields in the order the serializer
            // wrote them.
            string strInnerXml = doc.DocumentElement.InnerXml;
            // Replacing the document drops the loaded copy; the string strInnerXml is the only
            // thing carried forward.
            doc = new XmlDocument();
            try
            {
                // A failed delete is ignored, so the temp file may stay on disk while the request
                // still goes ahead.
                File.Delete(strPath);
            }
            catch (Exception ex) { }
            XmlDocument inputXmlDoc = new XmlDocument();
            // The prolog is a declaration followed by the qbxml processing instruction. The
            // version comes from the shared SuportedVersion setting, so every request built here
            // uses the same qbXML version.
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError asks the processor to halt at the first failing request in the message
            // set. This envelope holds exactly one request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemInventoryAddRq = inputXmlDoc.CreateElement("ItemInventoryAddRq");
            qbXMLMsgsRq.AppendChild(itemInventoryAddRq);
            XmlElement itemInventoryAdd = inputXmlDoc.CreateElement("ItemInventoryAdd");
            itemInventoryAddRq.AppendChild(itemInventoryAdd);
            // Assigning InnerXml parses the serialized string as a fragment inside this document,
            // so the item fields become real child nodes of ItemInventoryAdd. Malformed text would
            // throw here.
            itemInventoryAdd.InnerXml = strInnerXml;

            string statusCode = string.Empty;

            // requestText is the complete envelope as one string, handed back through the ref
            // parameter for display or logging by the caller.
            requestText = inputXmlDoc.OuterXml;

            string filename = string.Empty;
            string response = string.Empty;
            try
            {

                // SaveRequestFile returns the file name that SaveResponseFile later uses to pair
                // the response with this request. If an exception is thrown before it returns,
                // filename stays empty.
                filename = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                // In desktop mode the current session is ended and a new one is opened before
                // every request. The new ticket is stored back on the singleton so later calls
                // reuse it. In the other mode the stored ticketvalue is used as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    // No session handling happens on this path; ticketvalue must already hold a
                    // valid ticket when this method is called.
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);

                }
                
            }
            catch (Exception ex) 
            {
                // Any failure while saving or processing is only logged. response stays empty,
                // which leads to the validation message and a false return below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
             
                // This block runs whether or not the send threw. It parses the response only when
                // one arrived, so an empty response skips straight to the checks after it.
                if(response!=string.Empty)
                {

                    System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();

                    doc1.LoadXml(response);

                    // Each ItemInventoryAddRs carries the status of one request. A missing
                    // statusSeverity attribute leaves the severity empty, so that response is
                    // treated as not being an error.
                    foreach (System.Xml.XmlNode node in doc1.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemInventoryAddRs"))
                    {

                        string statusSeverity = string.Empty;

                        try
                        {
                            statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }

                        if (statusSeverity == "Error")
                        {

                            string requestID = string.Empty;

                            try
                            {

                                requestID = node.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            // The status text is split on periods, and each non-empty piece gets
                            // its period back plus a newline. Empty pieces add nothing. For
                            // example, "Name is blank. Check data." splits into "Name is blank", "
                            // Check data" and "", which yields "Name is blank.\n Check data.\n".
                            foreach (string strerr in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (strerr != "")
                                {
                                    statusMessage = statusMessage + strerr + ".\n";
                                   
                                }
                                if (strerr == "")
                                {
                                    statusMessage = statusMessage + strerr;

                                }
                            }
                            // The requestID is appended with no newline after it, or as an empty
                            // string if the attribute was missing.
                            statusMessage = statusMessage + "The Error location is " + requestID;

                        }

                    }
                    foreach (System.Xml.XmlNode node in doc1.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemInventoryAddRs/ItemInventoryRet"))
                    {
                        // TxnId on the shared instance receives the ListID of each returned item.
                        // With several Ret nodes, the last one is the one kept.
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;

                    }

                

                    // The raw response is stored next to the saved request through the filename
                    // returned earlier. This happens for error responses too.
                    CommonUtilities.GetInstance().SaveResponseFile(response, filename);

                    
                }
               

            }
            // An empty response means nothing was received, usually because the send threw. The
            // message appended here comes from ValidMessageofItemInventory for this entry, wrapped
            // in newlines.
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            // This is a plain text search of the raw response, so any element anywhere that
            // carries statusSeverity="Error" makes the call fail. Warning or Info severities still
            // return true.
            if (response.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Same flow as ExportToQuickBooks, but the request is built as
        /// ItemInventoryModRq/ItemInventoryMod, with listID and editSequence placed in front of the
        /// serialized fields. editSequence must be the value QuickBooks last returned for that
        /// ListID, because it becomes the EditSequence element sent with the modify.
        /// </summary>
        public bool UpdateItemInventoryInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            string strPath = Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;

            strPath = strPath + c + DateTime.Now.Ticks.ToString() + @".xml";
            try
            {
                if (strPath.Contains("Program Files (x86)"))
                {
                    strPath = strPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strPath = strPath.Replace("Program Files", "ProgramData");

                }
            }
            catch { }

            try
            {
                // Failures here end the method before any request file is written or any session
                // is touched.
                ObjectXMLSerializer<ItemInventoryQBEntry>.Save(this, strPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            string strInnerXml = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                File.Delete(strPath);
            }
            catch (Exception ex) { }
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The variable names say Add, but the elements created here are the Mod request and
            // body. The body receives the same serialized fields as an add.
            XmlElement itemInventoryAddRq = inputXmlDoc.CreateElement("ItemInventoryModRq");
            qbXMLMsgsRq.AppendChild(itemInventoryAddRq);
            XmlElement itemInventoryAdd = inputXmlDoc.CreateElement("ItemInventoryMod");
            itemInventoryAddRq.AppendChild(itemInventoryAdd);
            itemInventoryAdd.InnerXml = strInnerXml;

            string statusCode = string.Empty;

            // requestText is captured at this point, so the copy handed back to the caller does
            // not include the ListID and EditSequence elements inserted below. The request that is
            // actually sent does include them.
            requestText = inputXmlDoc.OuterXml;

            // tmpNode is the first serialized field. If the entry serialized to no elements at
            // all, tmpNode is null, and InsertBefore then appends ListID as the only child.
            XmlNode tmpNode = inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemInventoryModRq/ItemInventoryMod").FirstChild;

            //Create new <ListID> element and insert it in front of the first child:

            XmlElement newListIDElement = inputXmlDoc.CreateElement("ListID");

            // InsertBefore returns the node it inserted, which lets the ListID text be set on the
            // same line.
            inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemInventoryModRq/ItemInventoryMod").InsertBefore(newListIDElement, tmpNode).InnerText = listID;

            //Create new <EditSequence> element and insert it after the node "ListId":

            XmlElement newEditSequence = inputXmlDoc.CreateElement("EditSequence");

            // Inserting after ListID gives the final order ListID, EditSequence and then the
            // serialized fields, for example
            // <ItemInventoryMod><ListID>…</ListID><EditSequence>…</EditSequence><Name>…</Name>…
            inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemInventoryModRq/ItemInventoryMod").InsertAfter(newEditSequence, newListIDElement).InnerText = editSequence;
            string filename = string.Empty;
            string response = string.Empty;
            try
            {

                filename = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {

                    // Desktop mode restarts the session here just as the add method does. The new
                    // ticket replaces QBSessionTicket on the shared instance.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);

                }
                
            }
            catch (Exception ex) 
            {
                // As with the add, a failure leaves response empty. The method then returns false
                // with the inventory validation message.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
               
            
                 if(response!=string.Empty)
                 {

                     System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();

                     doc2.LoadXml(response);

                    

                     // Only ItemInventoryModRs nodes are examined here, and each error one adds
                     // its split status text and request id to statusMessage.
                     foreach (System.Xml.XmlNode node in doc2.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemInventoryModRs"))
                     {
                         string statusSeverity = string.Empty;
                         try
                         {
                             statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                         }
                         catch { }
                         if (statusSeverity == "Error")
                         {
                             string requestID = string.Empty;
                             try
                             {
                                 requestID = node.Attributes["requestID"].Value.ToString();
                             }
                             catch { }
                             // The same split-on-period formatting as in the add method. A missing
                             // statusMessage attribute is not guarded by a try here.
                             foreach (string strerr in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                             {
                                 if (strerr != "")
                                 {
                                    
                                     statusMessage = statusMessage + strerr + ".\n";
                                    
                                 }
                                 if (strerr == "")
                                 {
                                     statusMessage = statusMessage + strerr;

                                 }
                             }
                             statusMessage = statusMessage + "The Error location is " + requestID;

                         }

                     }

                     // The ListID of the modified item is read from ItemInventoryRet and stored in
                     // TxnId. The last node wins if there are several.
                     foreach (System.Xml.XmlNode node in doc2.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemInventoryModRs/ItemInventoryRet"))
                     {
                         CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;

                     }

                     CommonUtilities.GetInstance().SaveResponseFile(response, filename);

                     
                 }

            }
            // The success rules match the add method: an empty response is false, any
            // statusSeverity="Error" text is false, and anything else is true.
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (response.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }
        #endregion
    }
    #region Collection Classes

    /// <summary>
    /// An ordered list of inventory entries with a lookup by item name.
    /// </summary>
    public class ItemInventoryQBEntryCollection : Collection<ItemInventoryQBEntry>
    {
        /// <summary>
        /// Scans the entries in insertion order and returns the first whose Name equals the
        /// argument, or null when none match. With duplicate names, the later entries are never
        /// returned.
        /// </summary>
        public ItemInventoryQBEntry FindItemInventoryEntry(string name)
        {

            foreach (ItemInventoryQBEntry entry in this)
            {

                // String equality here is ordinal and case-sensitive, so "Widget" does not match
                // "widget". A null name matches an entry whose Name is also null.
                if (entry.Name == name)
                    return entry;
            }
            return null;
        }
    }
    #endregion

    /// <summary>
    /// A non-inventory item entry. It shares the identity and tax fields of the inventory entry and
    /// adds two repeating groups, SalesOrPurchase and SalesAndPurchase, which are serialized inside
    /// wrapper elements that the send methods remove afterwards.
    /// </summary>
    [XmlRoot("ItemNonInventoryQBEntry", Namespace = "", IsNullable = false)]
    public class ItemNonInventoryQBEntry
    {

        public ItemNonInventoryQBEntry()
        { }


        #region Member Variables

        private string m_Name;
        private QuickBookEntities.BarCode m_BarCode;
        private string m_IsActive;
        private QuickBookEntities.ParentRef m_ParentRef;
        private string m_ManufacturerPartNumber;
        private QuickBookEntities.UnitOfMeasureSetRef m_UnitOfMeasureSetRef;
        private string m_IsTaxIncluded;
        private QuickBookEntities.SalesTaxCodeRef m_SalesTaxCodeRef;
        /// <summary>
        /// Both collections start empty rather than null, so the serializer always writes their
        /// wrapper element. An empty wrapper comes out self-closing and is stripped by the Replace
        /// calls in the send methods.
        /// </summary>
        private Collection<SalesOrPurchase> m_SalesOrPurchase = new Collection<SalesOrPurchase>();
        private Collection<SalesAndPurchase> m_SalesAndPurchase = new Collection<SalesAndPurchase>();
        private QuickBookEntities.ClassRef m_ClassRef;

        #endregion

        #region Public Properties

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

        public QuickBookEntities.BarCode BarCode
        {
            get
            {
                return m_BarCode;
            }
            set
            {
                m_BarCode = value;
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
        public QuickBookEntities.ClassRef ClassRef
        {
            get
            {
                return m_ClassRef;
            }
            set
            {
                m_ClassRef = value;
            }
        }
        public QuickBookEntities.ParentRef ParentRef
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
        public string ManufacturerPartNumber
        {
            get
            {
                return m_ManufacturerPartNumber;
            }
            set
            {
                m_ManufacturerPartNumber = value;
            }
        }
        public QuickBookEntities.UnitOfMeasureSetRef UnitOfMeasureSetRef
        {
            get
            {
                return m_UnitOfMeasureSetRef;
            }
            set
            {
                m_UnitOfMeasureSetRef = value;
            }
        }
        public string IsTaxIncluded
        {
            get
            {
                return m_IsTaxIncluded;
            }
            set
            {
                m_IsTaxIncluded = value;
            }
        }
        public QuickBookEntities.SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return m_SalesTaxCodeRef;
            }
            set
            {
                m_SalesTaxCodeRef = value;
            }
        }

        /// <summary>
        /// XmlArray puts the items inside a SalesOrPurchaseREM wrapper element. That wrapper name
        /// exists only so the send methods can find it and delete it by exact text.
        /// </summary>
        [XmlArray("SalesOrPurchaseREM")]
        public Collection<SalesOrPurchase> SalesOrPurchase
        {
            get
            {
                return m_SalesOrPurchase;
            }
            set
            {
                m_SalesOrPurchase = value;
            }
        }

        /// <summary>
        /// Works like SalesOrPurchase above. The wrapper is named SalesAndPurchaseREM and is
        /// removed the same way.
        /// </summary>
        [XmlArray("SalesAndPurchaseREM")]
        public Collection<SalesAndPurchase> SalesAndPurchase
        {
            get
            {
                return m_SalesAndPurchase;
            }
            set
            {
                m_SalesAndPurchase = value;
            }
        }



        #endregion

        /// <summary>
        /// Sends this entry as a new non-inventory item through ItemNonInventoryAddRq. The steps
        /// are the same as the inventory add, plus removal of the collection wrapper tags before
        /// the body is set.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {

            string strPath = Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;

            strPath = strPath + c + DateTime.Now.Ticks.ToString() + @".xml";
            try
            {
                if (strPath.Contains("Program Files (x86)"))
                {
                    strPath = strPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strPath = strPath.Replace("Program Files", "ProgramData");

                }
            }
            catch { }

            try
            {
                // The generic argument selects this class, so the temp file's root is
                // ItemNonInventoryQBEntry and its children become the body.
                ObjectXMLSerializer<ItemNonInventoryQBEntry>.Save(this, strPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            string strInnerXml = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                File.Delete(strPath);
            }
            catch (Exception ex) { }
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemNonInventoryAddRq = inputXmlDoc.CreateElement("ItemNonInventoryAddRq");
            qbXMLMsgsRq.AppendChild(itemNonInventoryAddRq);
            XmlElement itemInventoryAdd = inputXmlDoc.CreateElement("ItemNonInventoryAdd");
            itemNonInventoryAddRq.AppendChild(itemInventoryAdd);
            // Each wrapper form is removed by exact text: the self-closing empty form, the opening
            // tag and the closing tag. The items end up directly under ItemNonInventoryAdd. For
            // example,
            // <SalesOrPurchaseREM><SalesOrPurchase>…</SalesOrPurchase></SalesOrPurchaseREM>
            // becomes <SalesOrPurchase>…</SalesOrPurchase>. A wrapper written with attributes or
            // other spacing would not match.
            strInnerXml = strInnerXml.Replace("<SalesOrPurchaseREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesAndPurchaseREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesAndPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesAndPurchaseREM>", string.Empty);
            // The body is set only after the wrappers are stripped, because assigning InnerXml
            // parses the text at that moment.
            itemInventoryAdd.InnerXml = strInnerXml;

            string statusCode = string.Empty;

            requestText = inputXmlDoc.OuterXml;

            string filename = string.Empty;
            string response = string.Empty;
            try
            {

                filename = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    // The session restart in desktop mode matches the inventory methods, and the
                    // new ticket is stored on the shared instance.
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);

                }
                

            }
            catch (Exception ex) 
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
              
                 if(response!=string.Empty)
                 {

                     System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();

                     doc1.LoadXml(response);

                     // Error statuses are read from ItemNonInventoryAddRs, the response element
                     // for this request type.
                     foreach (System.Xml.XmlNode node in doc1.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs"))
                     {

                         string statusSeverity = string.Empty;

                         try
                         {
                             statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                         }
                         catch { }

                         if (statusSeverity == "Error")
                         {

                             string requestID = string.Empty;

                             try
                             {

                                 requestID = node.Attributes["requestID"].Value.ToString();
                             }
                             catch { }

                             foreach (string strerr in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                             {
                                 if (strerr != "")
                                 {
                                     statusMessage = statusMessage + strerr + ".\n";
                                   
                                 }
                                 if (strerr == "")
                                 {
                                     statusMessage = statusMessage + strerr;

                                 }
                             }
                             statusMessage = statusMessage + "The Error location is " + requestID;

                         }

                     }

                     // The new item's ListID is stored in the shared TxnId. The last returned node
                     // is the one kept.
                     foreach (System.Xml.XmlNode node in doc1.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemNonInventoryAddRs/ItemNonInventoryRet"))
                     {
                         CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;

                     }
                     CommonUtilities.GetInstance().SaveResponseFile(response, filename);
                 }

            }
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // An empty response uses the non-inventory validation message from
                // ValidMessageofItemNonInventory.
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemNonInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (response.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// Modifies an existing non-inventory item. The wrappers are stripped as in the add, each
        /// item element is renamed to its Mod form, and ListID and editSequence are then inserted
        /// ahead of the fields.
        /// </summary>
        public bool UpdateItemNonInventoryInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            string strPath = Application.StartupPath;
            char c = System.IO.Path.DirectorySeparatorChar;

            strPath = strPath + c + DateTime.Now.Ticks.ToString() + @".xml";

            try
            {
                if (strPath.Contains("Program Files (x86)"))
                {
                    strPath = strPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    strPath = strPath.Replace("Program Files", "ProgramData");

                }
            }
            catch { }
            
            try
            {
                ObjectXMLSerializer<ItemNonInventoryQBEntry>.Save(this, strPath);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(strPath);
            string strInnerXml = doc.DocumentElement.InnerXml;
            doc = new XmlDocument();
            try
            {
                File.Delete(strPath);
            }
            catch (Exception ex) { }
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement itemInventoryAddRq = inputXmlDoc.CreateElement("ItemNonInventoryModRq");
            qbXMLMsgsRq.AppendChild(itemInventoryAddRq);
            XmlElement itemInventoryAdd = inputXmlDoc.CreateElement("ItemNonInventoryMod");
            itemInventoryAddRq.AppendChild(itemInventoryAdd);
            // Removing the wrappers first leaves the item tags bare for the renames below. The
            // wrapper tags themselves cannot match the renames, because "<SalesAndPurchaseREM>"
            // does not contain "<SalesAndPurchase>".
            strInnerXml = strInnerXml.Replace("<SalesOrPurchaseREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesOrPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesAndPurchaseREM />", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesAndPurchaseREM>", string.Empty);
            strInnerXml = strInnerXml.Replace("</SalesAndPurchaseREM>", string.Empty);

            // Renaming covers only the exact opening and closing tags. For example,
            // <SalesAndPurchase><Desc>x</Desc></SalesAndPurchase> becomes
            // <SalesAndPurchaseMod><Desc>x</Desc></SalesAndPurchaseMod>.
            strInnerXml = strInnerXml.Replace("<SalesAndPurchase>", "<SalesAndPurchaseMod>");
            strInnerXml = strInnerXml.Replace("</SalesAndPurchase>", "</SalesAndPurchaseMod>");
            strInnerXml = strInnerXml.Replace("<SalesAndPurchase></SalesAndPurchase>", string.Empty);
            strInnerXml = strInnerXml.Replace("<SalesOrPurchase>", "<SalesOrPurchaseMod>");
            strInnerXml = strInnerXml.Replace("</SalesOrPurchase>", "</SalesOrPurchaseMod>");
            strInnerXml = strInnerXml.Replace("<SalesOrPurchase></SalesOrPurchase>", string.Empty);
            // The renamed text is parsed into the ItemNonInventoryMod element in one step, so it
            // must be well-formed after all the Replace calls.
            itemInventoryAdd.InnerXml = strInnerXml;

            string statusCode = string.Empty;

            // As in the inventory update, requestText is taken before ListID and EditSequence are
            // added.
            requestText = inputXmlDoc.OuterXml;

            // If the body is empty, tmpNode is null and ListID is appended as the only child.
            // EditSequence still follows it.
            XmlNode tmpNode = inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemNonInventoryModRq/ItemNonInventoryMod").FirstChild;

            //Create new <ListID> element and insert it in front of the first child:

            XmlElement newListIDElement = inputXmlDoc.CreateElement("ListID");

            // The inserted ListID node is returned and given the listID text in the same
            // statement.
            inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemNonInventoryModRq/ItemNonInventoryMod").InsertBefore(newListIDElement, tmpNode).InnerText = listID;

            //Create new <EditSequence> element and insert it after the node "ListId":

            XmlElement newEditSequence = inputXmlDoc.CreateElement("EditSequence");

            // The result begins
            // <ItemNonInventoryMod><ListID>…</ListID><EditSequence>…</EditSequence>, followed by
            // the converted fields.
            inputXmlDoc.SelectSingleNode(@"/QBXML/QBXMLMsgsRq/ItemNonInventoryModRq/ItemNonInventoryMod").InsertAfter(newEditSequence, newListIDElement).InnerText = editSequence;

            string filename = string.Empty;
            string response = string.Empty;
            try
            {

                filename = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    // The request is processed with the new session ticket when desktop mode is
                    // on, and with ticketvalue otherwise.
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    response = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);

                }               
            }
            catch (Exception ex) 
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
              

                    if(response!=string.Empty)
                    {

                        System.Xml.XmlDocument doc2 = new System.Xml.XmlDocument();

                        doc2.LoadXml(response);

                        // Status is read from ItemNonInventoryModRs nodes, and only an Error
                        // severity adds text to statusMessage.
                        foreach (System.Xml.XmlNode node in doc2.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemNonInventoryModRs"))
                        {
                            string statusSeverity = string.Empty;
                            try
                            {
                                statusSeverity = node.Attributes["statusSeverity"].Value.ToString();
                            }
                            catch { }
                            if (statusSeverity == "Error")
                            {
                                string requestID = string.Empty;
                                try
                                {
                                    requestID = node.Attributes["requestID"].Value.ToString();
                                }
                                catch { }
                                // A status such as "Item not found. " yields "Item not found.\n"
                                // and then " " followed by ".\n", because only exactly empty
                                // pieces are skipped.
                                foreach (string strerr in node.Attributes["statusMessage"].Value.ToString().Split('.'))
                                {
                                    if (strerr != "")
                                    {
                                        statusMessage = statusMessage + strerr + ".\n";

                                    }
                                    if (strerr == "")
                                    {
                                        statusMessage = statusMessage + strerr;

                                    }
                                }
                                statusMessage = statusMessage + "The Error location is " + requestID;

                            }

                        }

                        // The modified item's ListID from ItemNonInventoryRet is stored in the
                        // shared TxnId.
                        foreach (System.Xml.XmlNode node in doc2.SelectNodes(@"/QBXML/QBXMLMsgsRs/ItemNonInventoryModRs/ItemNonInventoryRet"))
                        {
                            CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;

                        }
                        CommonUtilities.GetInstance().SaveResponseFile(response, filename);

                       
                    }
                

            }
            if (response == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // When no response arrived, the non-inventory validation text is appended between
                // newlines and the method returns false.
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemNonInventory(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            if (response.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;

        }

    }
    /// <summary>
    /// A plain ordered list of non-inventory entries. Unlike the inventory collection, it adds no
    /// lookup of its own.
    /// </summary>
    public class ItemNonInventoryQBEntryCollection : Collection<ItemNonInventoryQBEntry>
    {
    }

}
