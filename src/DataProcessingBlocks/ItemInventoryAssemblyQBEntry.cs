/*
 * Builds QBXML add and modify requests for an inventory assembly item and sends them to QuickBooks
 * through the shared CommonUtilities request processor. Both send methods follow the same path.
 * They serialize the entry to a temporary file, read back the inner XML of its root, delete the
 * file, and wrap that XML in a QBXML envelope. They then send it with a session ticket and scan
 * the response for error messages, which are appended to the caller's status text. Any returned
 * ListID is stored in CommonUtilities.TxnId. A collection subclass finds entries by name.
 */
using System;



using System.Xml.Serialization;

using System.Collections.ObjectModel;

using Interop.QBXMLRP2Lib;

using System.Windows.Forms;

using System.Xml;

using EDI.Constant;

using System.IO;

using Streams;

using System.Xml.Schema;




namespace DataProcessingBlocks

{
    /// <summary>
    /// The root element name never reaches QuickBooks, because the send methods keep only the
    /// root's inner XML and re-wrap it in an Add or Mod element.
    /// </summary>
    [XmlRoot("ItemInventoryAssemblyQBEntry", Namespace = "", IsNullable = false)]

    public class ItemInventoryAssemblyQBEntry

    {

        private string m_Name;

        private QuickBookEntities.BarCode m_BarCode;

        private string m_IsActive;

        private QuickBookEntities.ParentRef m_ParentRef;

        private QuickBookEntities.UnitOfMeasureSetRef m_UnitOfMeasureSetRef;

        private string m_IsTaxIncluded;

        private QuickBookEntities.SalesTaxCodeRef m_SalesTaxCodeRef;

        private string m_SalesDesc;

        private string m_SalesPrice;

        private QuickBookEntities.IncomeAccountRef m_IncomeAccountRef;

        private string m_PurchaseDesc;

        private string m_PurchaseCost;

        private QuickBookEntities.PurchaseTaxCodeRef m_PurchaseTaxCodeRef;

        private QuickBookEntities.COGSAccountRef m_COGSAccountRef;

        private QuickBookEntities.PrefVendorRef m_PrefVendorRef;

        private QuickBookEntities.AssetAccountRef m_AssetAccountRef;

        private string m_BuildPoint;

        private string m_QuantityOnHand;

        private string m_TotalValue;

        private string m_InventoryDate;

        private QuickBookEntities.ClassRef m_ClassRef;

        private string m_Max;

        private string m_ManufacturerPartNumber;

        /// <summary>
        /// Starts as an empty collection, so component lines can be added without first assigning
        /// the property.
        /// </summary>
        private Collection<ItemInventoryAssemblyLine> m_ItemInventoryAssemblyLine = new Collection<ItemInventoryAssemblyLine>();

        public ItemInventoryAssemblyQBEntry()

        {

        }




        public string Name

        {

            get { return m_Name; }

            set { m_Name = value; }

        }


        public QuickBookEntities.BarCode BarCode

        {

            get { return m_BarCode; }

            set { m_BarCode = value; }

        }


        public string IsActive

        {

            get { return m_IsActive; }

            set { m_IsActive = value; }

        }


        public QuickBookEntities.ClassRef ClassRef

        {

            get { return m_ClassRef; }

            set { m_ClassRef = value; }

        }


        public QuickBookEntities.ParentRef ParentRef

        {

            get { return m_ParentRef; }

            set { m_ParentRef = value; }

        }


        public string ManufacturerPartNumber

        {

            get { return m_ManufacturerPartNumber; }

            set { m_ManufacturerPartNumber = value; }

        }


        public QuickBookEntities.UnitOfMeasureSetRef UnitOfMeasureSetRef

        {

            get { return m_UnitOfMeasureSetRef; }

            set { m_UnitOfMeasureSetRef = value; }

        }


        public string IsTaxIncluded

        {

            get { return m_IsTaxIncluded; }

            set { m_IsTaxIncluded = value; }

        }


        public QuickBookEntities.SalesTaxCodeRef SalesTaxCodeRef

        {

            get { return m_SalesTaxCodeRef; }

            set { m_SalesTaxCodeRef = value; }

        }

        public string SalesDesc

        {

            get { return m_SalesDesc; }

            set { m_SalesDesc = value; }

        }


        public string SalesPrice

        {

            get { return m_SalesPrice; }

            set { m_SalesPrice = value; }

        }


        public QuickBookEntities.IncomeAccountRef IncomeAccountRef

        {

            get { return m_IncomeAccountRef; }

            set { m_IncomeAccountRef = value; }

        }


        public string PurchaseDesc

        {

            get { return m_PurchaseDesc; }

            set { m_PurchaseDesc = value; }

        }


        public string PurchaseCost

        {

            get { return m_PurchaseCost; }

            set { m_PurchaseCost = value; }

        }


        public QuickBookEntities.PurchaseTaxCodeRef PurchaseTaxCodeRef

        {

            get { return m_PurchaseTaxCodeRef; }

            set { m_PurchaseTaxCodeRef = value; }

        }


        public QuickBookEntities.COGSAccountRef COGSAccountRef

        {

            get { return m_COGSAccountRef; }

            set { m_COGSAccountRef = value; }

        }


        public QuickBookEntities.PrefVendorRef PrefVendorRef

        {

            get { return m_PrefVendorRef; }

            set { m_PrefVendorRef = value; }

        }


        public QuickBookEntities.AssetAccountRef AssetAccountRef

        {

            get { return m_AssetAccountRef; }

            set { m_AssetAccountRef = value; }

        }






        public string BuildPoint

        {

            get { return m_BuildPoint; }

            set { m_BuildPoint = value; }

        }


        public string Max

        {

            get { return m_Max; }

            set { m_Max = value; }

        }


        public string QuantityOnHand

        {

            get { return m_QuantityOnHand; }

            set { m_QuantityOnHand = value; }

        }


        public string TotalValue

        {

            get { return m_TotalValue; }

            set { m_TotalValue = value; }

        }


        public string InventoryDate

        {

            get { return m_InventoryDate; }

            set { m_InventoryDate = value; }

        }


        /// <summary>
        /// The serializer wraps all component lines in this element. The send methods strip its
        /// tags so each ItemInventoryAssemblyLine element sits directly inside the Add or Mod
        /// element.
        /// </summary>
        [XmlArray("ItemInventoryAssemblyLineREM")]

        public Collection<ItemInventoryAssemblyLine> ItemInventoryAssemblyLine

        {

            get { return m_ItemInventoryAssemblyLine; }

            set { m_ItemInventoryAssemblyLine = value; }

        }




        /// <summary>
        /// Sends this entry as an ItemInventoryAssemblyAddRq. It returns true only when a response
        /// came back with no statusSeverity="Error" anywhere in it. statusMessage is appended to
        /// rather than replaced. requestText receives the full request XML.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)

        {



            string ents = System.Windows.Forms.Application.StartupPath;

            char appendDirDir = Path.DirectorySeparatorChar;

            // Tick count gives a file name that is unique per call, e.g.
            // StartupPath\638000000000000000.xml.
            string file = ents + appendDirDir + DateTime.Now.Ticks.ToString() + ".xml";

            try

            {

                // Moves the temporary file from an install folder under Program Files to the
                // matching path under ProgramData. The x86 form is checked first, because
                // replacing "Program Files" alone would leave " (x86)" in the path.
                if (file.Contains("Program Files (x86)"))

                {

                    file = file.Replace("Program Files (x86)", "ProgramData");

                }

                else

                {

                    file = file.Replace("Program Files", "ProgramData");

                }

            }

            catch


            {

            }



            try

            {

                // Null string and reference properties are left out by XmlSerializer, so unset
                // fields produce no element in the request.
                ObjectXMLSerializer<ItemInventoryAssemblyQBEntry>.Save(this, file);

            }

            catch

            {

                // A serialization failure ends the call before anything is sent or any file is
                // read.
                statusMessage += "\n ";

                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;

            }





            XmlDocument doc = new XmlDocument();

            doc.Load(file);





            // Only the child elements are kept. The ItemInventoryAssemblyQBEntry root tag itself
            // is dropped.
            string strinnerdata = doc.DocumentElement.InnerXml;



            // The same variable is reused for the outgoing request, which is built from scratch.
            doc = new XmlDocument();

            try

            {

                // The temporary file is deleted once its content is in memory, and a failed delete
                // does not stop the send.
                System.IO.File.Delete(file);

            }

            catch (Exception ex)

            {

            }





            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            // The qbxml version in the processing instruction comes from
            // CommonUtilities.SuportedVersion.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" +

            CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = doc.CreateElement("QBXML");

            doc.AppendChild(outer);

            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");

            outer.AppendChild(inner);

            // Asks QuickBooks to stop processing this message set at the first request that fails.
            inner.SetAttribute("onError", "stopOnError");

            XmlElement ItemInventoryAssemblyAddRq = doc.CreateElement("ItemInventoryAssemblyAddRq");

            inner.AppendChild(ItemInventoryAssemblyAddRq);

            XmlElement ItemInventoryAssemblyAdd = doc.CreateElement("ItemInventoryAssemblyAdd");

            ItemInventoryAssemblyAddRq.AppendChild(ItemInventoryAssemblyAdd);





            // All three forms are removed. An empty line list serialized as
            // <ItemInventoryAssemblyLineREM /> disappears entirely.
            // <ItemInventoryAssemblyLineREM><ItemInventoryAssemblyLine>…</ItemInventoryAssemblyLine></ItemInventoryAssemblyLineREM>
            // becomes just the ItemInventoryAssemblyLine elements.
            strinnerdata = strinnerdata.Replace("<ItemInventoryAssemblyLineREM />", string.Empty);

            strinnerdata = strinnerdata.Replace("<ItemInventoryAssemblyLineREM>", string.Empty);

            strinnerdata = strinnerdata.Replace("</ItemInventoryAssemblyLineREM>", string.Empty);



            // Assigning InnerXml parses the string into child nodes of the Add element.
            ItemInventoryAssemblyAdd.InnerXml = strinnerdata;



            string message = string.Empty;

            // The caller gets the request text before any send is attempted, so it is set even if
            // the send fails.
            requestText = doc.OuterXml;

            string requestXML = string.Empty;

            string responseXml = string.Empty;

            try

            {

                // The value returned here is passed back to SaveResponseFile so that the request
                // and response records are saved together.
                requestXML = CommonUtilities.GetInstance().SaveRequestFile(doc);

                // In desktop mode the current session is ended and a new one is begun under
                // AppName before every request. Other modes reuse CommonUtilities.ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)

                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);

                }

                else

                {

                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);

                }

            }

            catch (System.Exception ex)

            {

                // Send errors are only logged, so responseXml stays empty and the empty-response
                // branch below reports the failure.
                CommonUtilities.WriteErrorLog(ex.Message);

                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }

            finally

            {

                // Runs after both a successful send and a logged exception. The response is parsed
                // only when one arrived.
                if (responseXml != string.Empty)

                {

                    XmlDocument outputXMLDoc = new XmlDocument();

                    outputXMLDoc.LoadXml(responseXml);

                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAssemblyAddRs"))

                    {




                        string strstatuscode = string.Empty;

                        try

                        {

                            // A missing statusSeverity attribute leaves the code empty, so that
                            // response is not treated as an error.
                            strstatuscode = oNode.Attributes["statusSeverity"].Value.ToString();

                        }

                        catch

                        { }

                        if (strstatuscode == "Error")

                        {


                            string strMesssage = string.Empty;

                            try

                            {

                                // Without a requestID attribute the error location is reported as
                                // an empty string.
                                strMesssage = oNode.Attributes["requestID"].Value.ToString();

                            }

                            catch

                            {


                            }



                            // The status message is split at periods and each non-empty piece is
                            // written as its own line. For example, "Name is missing. Check
                            // mapping." becomes "Name is missing.\n Check mapping.\n", because the
                            // empty trailing piece adds nothing.
                            string[] ErrorStatus = oNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });

                            foreach (string message1 in ErrorStatus)

                            {

                                if (message1 != "")

                                {

                                    statusMessage += message1 + ".\n";

                                }

                                if (message1 == "")

                                {

                                    statusMessage = statusMessage + message1;

                                }

                            }

                            // The error location text is appended directly after the last message
                            // line, with no line break of its own.
                            statusMessage += "The Error location is " + strMesssage;





                        }





                    }

                    // Each returned ListID overwrites TxnId, so with several Ret nodes the last
                    // one is kept.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAssemblyAddRs/ItemInventoryAssemblyRet"))

                    {

                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;


                    }


                    // The response is saved only when one was received.
                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, requestXML);

                }

            }



            // No response at all adds the text from ValidMessageofItemInventoryAssembly for this
            // entry, wrapped in line breaks, and counts as failure.
            if (responseXml == string.Empty)

            {

                statusMessage = statusMessage + "\n ";

                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemInventoryAssembly(this);

                statusMessage = statusMessage + "\n ";

                return false;

            }

            // A plain substring test on the raw response. It fails the call on any error status,
            // while a warning or info status still returns true.
            if (responseXml.Contains("statusSeverity=\"Error\""))

                return false;




            else

                return true;

        }



        /// <summary>
        /// Sends this entry as an ItemInventoryAssemblyModRq against an existing item. It follows
        /// the same steps and result rules as ExportToQuickBooks, but inserts the supplied listID
        /// and editSequence as the first two elements of the Mod element.
        /// </summary>
        public bool UpdateItemInventoryAssemblyInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)

        {



            string ents = System.Windows.Forms.Application.StartupPath;

            char appendDirDir = Path.DirectorySeparatorChar;

            string file = ents + appendDirDir + DateTime.Now.Ticks.ToString() + ".xml";

            try

            {

                if (file.Contains("Program Files (x86)"))

                {

                    file = file.Replace("Program Files (x86)", "ProgramData");

                }

                else

                {

                    file = file.Replace("Program Files", "ProgramData");

                }

            }

            catch


            {

            }



            try

            {

                ObjectXMLSerializer<ItemInventoryAssemblyQBEntry>.Save(this, file);

            }

            catch

            {

                statusMessage += "\n ";

                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";

                return false;

            }





            XmlDocument doc = new XmlDocument();

            doc.Load(file);





            string strinnerdata = doc.DocumentElement.InnerXml;



            doc = new XmlDocument();

            try

            {

                System.IO.File.Delete(file);

            }

            catch (Exception ex)

            {

            }





            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" +

            CommonUtilities.GetInstance().SuportedVersion + "\""));

            XmlElement outer = doc.CreateElement("QBXML");

            doc.AppendChild(outer);

            XmlElement inner = doc.CreateElement("QBXMLMsgsRq");

            outer.AppendChild(inner);

            inner.SetAttribute("onError", "stopOnError");

            XmlElement ItemInventoryAssemblyModRq = doc.CreateElement("ItemInventoryAssemblyModRq");

            inner.AppendChild(ItemInventoryAssemblyModRq);

            XmlElement ItemInventoryAssemblyMod = doc.CreateElement("ItemInventoryAssemblyMod");

            ItemInventoryAssemblyModRq.AppendChild(ItemInventoryAssemblyMod);





            // Removes the line list's wrapper tags exactly as the add request does, leaving the
            // line elements directly under the Mod element.
            strinnerdata = strinnerdata.Replace("<ItemInventoryAssemblyLineREM />", string.Empty);

            strinnerdata = strinnerdata.Replace("<ItemInventoryAssemblyLineREM>", string.Empty);

            strinnerdata = strinnerdata.Replace("</ItemInventoryAssemblyLineREM>", string.Empty);



            ItemInventoryAssemblyMod.InnerXml = strinnerdata;



            string message = string.Empty;

            // requestText is captured at this point, so it holds the Mod request without the
            // ListID and EditSequence elements inserted below.
            requestText = doc.OuterXml;


            // The first serialized field is the insertion point. It is null when the entry
            // serialized no fields.
            XmlNode node = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemInventoryAssemblyModRq/ItemInventoryAssemblyMod").FirstChild;


            XmlElement ListID = doc.CreateElement("ListID");

            // With a null reference node, InsertBefore appends, so ListID still ends up as the
            // first child of an empty Mod element.
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemInventoryAssemblyModRq/ItemInventoryAssemblyMod").InsertBefore(ListID, node).InnerText = listID;


            XmlElement EditSequence = doc.CreateElement("EditSequence");

            // Placing EditSequence right after ListID gives the order ListID, EditSequence, then
            // the serialized fields. For example, Mod holds ListID, EditSequence, Name, and so on.
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/ItemInventoryAssemblyModRq/ItemInventoryAssemblyMod").InsertAfter(EditSequence, ListID).InnerText = editSequence;







            string requestXML = string.Empty;

            string responseXml = string.Empty;

            try

            {

                requestXML = CommonUtilities.GetInstance().SaveRequestFile(doc);

                // Same session handling as the add request: desktop mode restarts the session, and
                // other modes use ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)

                {

                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);

                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);

                }

                else

                {

                    responseXml = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);

                }

            }

            catch (System.Exception ex)

            {

                // As with the add request, a logged exception leaves responseXml empty, so the
                // call reports failure below.
                CommonUtilities.WriteErrorLog(ex.Message);

                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }

            finally

            {

                if (responseXml != string.Empty)

                {

                    XmlDocument outputXMLDoc = new XmlDocument();

                    outputXMLDoc.LoadXml(responseXml);

                    // Error text is collected from ItemInventoryAssemblyModRs nodes in the same
                    // way as for the add response.
                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAssemblyModRs"))

                    {




                        string strstatuscode = string.Empty;

                        try

                        {

                            strstatuscode = oNode.Attributes["statusSeverity"].Value.ToString();

                        }

                        catch

                        { }

                        if (strstatuscode == "Error")

                        {


                            string strMesssage = string.Empty;

                            try

                            {

                                strMesssage = oNode.Attributes["requestID"].Value.ToString();

                            }

                            catch

                            {


                            }



                            // Uses the same period split as the add request. Each non-empty piece
                            // becomes its own line ending in ".\n".
                            string[] ErrorStatus = oNode.Attributes["statusMessage"].Value.ToString().Split(new char[] { '.' });

                            foreach (string message1 in ErrorStatus)

                            {

                                if (message1 != "")

                                {

                                    statusMessage += message1 + ".\n";

                                }

                                if (message1 == "")

                                {

                                    statusMessage = statusMessage + message1;

                                }

                            }

                            statusMessage += "The Error location is " + strMesssage;





                        }





                    }

                    foreach (XmlNode oNode in outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/ItemInventoryAssemblyModRs/ItemInventoryAssemblyRet"))

                    {

                        // The ListID of the modified item overwrites TxnId, so with several Ret
                        // nodes the last one is kept.
                        CommonUtilities.GetInstance().TxnId = oNode["ListID"].InnerText;


                    }


                    CommonUtilities.GetInstance().SaveResponseFile(responseXml, requestXML);

                }

            }



            // The empty-response message is the same validation text that the add request uses.
            if (responseXml == string.Empty)

            {

                statusMessage = statusMessage + "\n ";

                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofItemInventoryAssembly(this);

                statusMessage = statusMessage + "\n ";

                return false;

            }

            // Any error severity in the modify response makes the call return false.
            if (responseXml.Contains("statusSeverity=\"Error\""))

                return false;




            else

                return true;

        }

    }







    /// <summary>
    /// A list of assembly entries that can be searched by item name.
    /// </summary>
    public class ItemInventoryAssemblyQBEntryCollection : Collection<ItemInventoryAssemblyQBEntry>

    {

        /// <summary>
        /// Returns the first entry whose Name equals the argument with a case-sensitive ordinal
        /// comparison. It returns null when nothing matches or the collection is empty.
        /// </summary>
        public ItemInventoryAssemblyQBEntry FindItemInventoryAssemblyEntry(string name)

        {

            foreach (ItemInventoryAssemblyQBEntry estimateEntry in this)

            {

                if (estimateEntry.Name == name)

                {

                    return estimateEntry;

                }

            }

            return null;

        }

    }



}
