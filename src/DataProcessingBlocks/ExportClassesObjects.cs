/*
 * Turns one price level and its per-item prices into a qbXML request, sends it to QuickBooks, and
 * reads the reply. The entry is written to a temporary XML file with ObjectXMLSerializer, read
 * back, and its child elements are placed inside a PriceLevelAddRq or PriceLevelModRq envelope.
 * The send goes through the shared CommonUtilities request processor, which holds the session
 * ticket, ticketvalue and TxnId. The query method returns the ListID and EditSequence of an
 * existing price level by name. The update method needs those two values as its listID and
 * editSequence inputs.
 */
#region Using Directives

using DataProcessingBlocks;

#endregion

namespace DataProcessingBlocks
{
    /// <summary>
    /// Only the inner XML of this root is used later, so the root name itself never appears in the
    /// request sent to QuickBooks.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("PriceLevelAddEntry", Namespace = "", IsNullable = false)]
    public class PriceLevelAddEntry
    {
        #region Private Members

        private string m_Name;
        /// <summary>
        /// Left null unless assigned; XmlSerializer omits null reference members, so no CurrencyRef
        /// element is sent in that case.
        /// </summary>
        private QuickBookEntities.CurrencyRef m_CurrencyRef;
        /// <summary>
        /// Starts as an empty collection, so callers can add items without creating it first.
        /// </summary>
        private System.Collections.ObjectModel.Collection<PriceLevelPerItem> m_PriceLevelPerItemAdd = new System.Collections.ObjectModel.Collection<PriceLevelPerItem>();

        public PriceLevelAddEntry()
        {

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Becomes the Name child of the request; it is read back to build the requestID, and the
        /// update method inserts ListID just before it.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }

        /// <summary>
        /// PriceLevelPerItems element
        /// </summary>
        [System.Xml.Serialization.XmlArray("PriceLevelPerItemREM")]
        public System.Collections.ObjectModel.Collection<PriceLevelPerItem> PriceLevelPerItem
        {
            get 
            {
                // Serialized inside a PriceLevelPerItemREM wrapper, with one PriceLevelPerItem
                // element per item; both request builders strip the wrapper later.
                return m_PriceLevelPerItemAdd;
            }
            set
            {
                m_PriceLevelPerItemAdd = value;
            }
        }

        public QuickBookEntities.CurrencyRef CurrencyRef
        {
            get
            {
                return this.m_CurrencyRef;
            }
            set
            {
                this.m_CurrencyRef = value;
            }
        }

        #endregion

        /// <summary>
        /// This member will export price level object to QB
        /// </summary>
        /// <param name="statusMessage">Displays status message.</param>
        /// <param name="requestText">Request Xml text.</param>
        /// <returns>True or False depending upon success of the operation.</returns>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            #region Local Variables

            // The temporary file is named by the current tick count, e.g. "<startup
            // folder>\638000000000000000.xml", so each call gets its own name.
            string executingFolderPath = System.Windows.Forms.Application.StartupPath;
            string filePath = executingFolderPath + System.IO.Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The "(x86)" form is tested first because "Program Files" is a prefix of it.
                // Replacing the shorter text first would turn "Program Files (x86)" into
                // "ProgramData (x86)".
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

        #endregion
            try
            {
                // If serialization throws, the method appends a message and returns false before
                // any request reaches QuickBooks.
                ObjectXMLSerializer<PriceLevelAddEntry>.Save(this, filePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            // The file is reloaded only to take the root's inner XML, which is the list of child
            // elements without the PriceLevelAddEntry wrapper.
            xmldoc.Load(filePath);

            string innerXml = xmldoc.DocumentElement.InnerXml;
            // A new document is started so the request carries only the qbXML envelope and the
            // copied children.
            xmldoc = new System.Xml.XmlDocument();

            try
            {
                // A failed delete is ignored, so a leftover temporary file does not stop the
                // export.
                System.IO.File.Delete(filePath);
            }
            catch (System.Exception)
            {
            }
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            // The qbXML version comes from CommonUtilities.SuportedVersion, so every request built
            // here uses the same version string.
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerXml = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(outerXml);

            System.Xml.XmlElement qbXML = xmldoc.CreateElement("QBXMLMsgsRq");
            outerXml.AppendChild(qbXML);
            // stopOnError tells QuickBooks to stop at the first failing request in this message
            // set.
            qbXML.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement priceLevelAddRq = xmldoc.CreateElement("PriceLevelAddRq");
            qbXML.AppendChild(priceLevelAddRq);
            System.Xml.XmlElement priceLevelAdd = xmldoc.CreateElement("PriceLevelAdd");
            priceLevelAddRq.AppendChild(priceLevelAdd);
            // Removing the wrapper tags leaves each PriceLevelPerItem element as a direct child of
            // PriceLevelAdd. The self-closing form is what an empty collection serializes to, so
            // that case leaves nothing behind.
            innerXml = innerXml.Replace("<PriceLevelPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</PriceLevelPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("<PriceLevelPerItemREM />", string.Empty);
            // Setting InnerXml parses the string into child nodes; malformed text would throw
            // here.
            priceLevelAdd.InnerXml = innerXml;
            string PriceLevel = string.Empty;
            // There is exactly one PriceLevelAdd node, so this loop sets PriceLevel at most once.
            foreach (System.Xml.XmlNode node in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRq/PriceLevelAddRq/PriceLevelAdd"))
            {
                if (node.SelectSingleNode("Name") != null)
                {
                    PriceLevel = node.SelectSingleNode("Name").InnerText.ToString();
                }

            }
            if (PriceLevel != string.Empty)
            {

                // With Name "Wholesale" and rowcount 5, the requestID becomes "Name :Wholesale
                // RowNumber (By PricelevelName) : 5"; QuickBooks echoes it back in the error text.
                priceLevelAddRq.SetAttribute("requestID", "Name :" + PriceLevel + " RowNumber (By PricelevelName) : " + rowcount.ToString());
            }
            else
            {
                priceLevelAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // The caller receives the request text before it is sent, even if the send later
            // fails.
            requestText = xmldoc.OuterXml;

            string FileName = string.Empty;
            string responseXmlStr = string.Empty;
            try
            {

                // The saved request file name is kept so the response can be stored next to it.
                FileName = CommonUtilities.GetInstance().SaveRequestFile(xmldoc);
                // When this flag is set, the current session is ended and a new one is begun with
                // AppName before each request, and the new ticket is stored back on
                // CommonUtilities. Otherwise the existing ticketvalue is used as is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldoc.OuterXml);
                }
                else
                {
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldoc.OuterXml);
                }

            }
            catch(System.Exception Err)
            {
                CommonUtilities.WriteErrorLog(Err.Message);
                CommonUtilities.WriteErrorLog(Err.StackTrace);
            }

            finally
            {
                // The finally block parses the reply only when one arrived; after an exception it
                // does nothing.
                if (responseXmlStr != string.Empty)
                {
                    System.Xml.XmlDocument outputXmlDoc = new System.Xml.XmlDocument();
                    outputXmlDoc.LoadXml(responseXmlStr);
                    foreach (System.Xml.XmlNode NodeL in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/PriceLevelAddRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            // A missing attribute throws inside the try; severity then stays empty
                            // and the response is not treated as an error here.
                            statusSeverity = NodeL.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (statusSeverity == "Error")
                        {
                            string resStatusMessaeg = string.Empty;
                            try
                            {
                                resStatusMessaeg = NodeL.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            // The status text is split into sentences. For example, "Name is
                            // invalid. Check it." gives "Name is invalid", " Check it" and "",
                            // which produce "Name is invalid.\n Check it.\n" and nothing more for
                            // the empty last part.
                            string[] ArrStatusMessageforError = NodeL.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string statusMessageforError in ArrStatusMessageforError)
                            {
                                if (statusMessageforError != "")
                                {
                                    statusMessage = statusMessage + statusMessageforError + ".\n";
                                }
                                if (statusMessageforError == "")
                                {
                                    statusMessage = statusMessage + statusMessageforError;
                                }
                            }
                            // The echoed requestID is appended so the message names the row that
                            // failed.
                            statusMessage = statusMessage + "The Error location is " + resStatusMessaeg;


                        }
                    }
                    foreach (System.Xml.XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/PriceLevelAddRs/PriceLevelRet"))
                    {
                        // The created record's ListID is stored in the shared TxnId; if several
                        // PriceLevelRet nodes appear, the last one wins.
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXmlStr, FileName);
                }
            }
            // No response at all means the send failed. The status text then gets the validation
            // message that CommonUtilities builds from this entry.
            if (responseXmlStr == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofPriceLevel(this);
                statusMessage += "\n ";
                return false;
            }
            // This is a plain text search of the raw response, so only Error severity counts as
            // failure and a Warn response returns true.
            if (responseXmlStr.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Function to Check the priceLevel is in Quickbooks or Not.
        /// </summary>
        public System.Collections.Hashtable CheckAndGetIDPriceLevelExistsInQuickBooks(string pricelLevelName, string AppName)
        {
            #region local variable
            // Maps ListID to EditSequence. An empty table means no match, an error, or a warning,
            // and the caller cannot tell these apart.
            System.Collections.Hashtable items = new System.Collections.Hashtable();
            #endregion
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerXml = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(outerXml);

            System.Xml.XmlElement qbXML = xmldoc.CreateElement("QBXMLMsgsRq");
            outerXml.AppendChild(qbXML);
            qbXML.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement PriceLevelQueryRs = xmldoc.CreateElement("PriceLevelQueryRq");
            qbXML.AppendChild(PriceLevelQueryRs);

            // The query filters by FullName, so the given name must match the price level's full
            // name in QuickBooks.
            System.Xml.XmlElement FullName = xmldoc.CreateElement("FullName");
            FullName.InnerText = pricelLevelName;
            PriceLevelQueryRs.AppendChild(FullName);


            string responseXmlStr = string.Empty;
            try
            {
                // Uses the same session choice as the export: a fresh session in desktop mode,
                // otherwise the stored ticketvalue.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket , xmldoc.OuterXml);
                }
                else
                {
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldoc.OuterXml);
                }
            }
            catch (System.Exception excep)
            {
                CommonUtilities.WriteErrorLog(excep.Message);
                CommonUtilities.WriteErrorLog(excep.StackTrace);
                // On a failed send the exception is logged and an empty table is returned instead
                // of being thrown.
                return items;
            }
            if (responseXmlStr == string.Empty)
            {
                return items;
            }
            if (responseXmlStr.Contains("statusSeverity=\"Error\""))
            {
                return items;
            }
            // A Warn response also ends here with an empty table, so nothing is added unless the
            // query succeeds cleanly.
            if (responseXmlStr.Contains("statusSeverity=\"Warn\""))
            {
                return items;
            }
            /*Creating XML document */
            string listIDString = string.Empty;
            string editSeqStr = string.Empty;
            System.Xml.XmlDocument outputXmlDoc = new System.Xml.XmlDocument();
            outputXmlDoc.LoadXml(responseXmlStr);

            // If several PriceLevelRet nodes come back, each overwrites the last, and only the
            // final ListID and EditSequence are kept.
            foreach (System.Xml.XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/PriceLevelQueryRs/PriceLevelRet"))
            {
                if (node.SelectSingleNode("ListID") != null)
                {
                    listIDString = node.SelectSingleNode("ListID").InnerText.ToString();
                }
                if (node.SelectSingleNode("EditSequence") != null)
                {
                    editSeqStr = node.SelectSingleNode("EditSequence").InnerText.ToString();
                }

            }
            // An entry is added only when both values were found, so a present key always has a
            // non-empty edit sequence.
            if (listIDString != string.Empty && editSeqStr != string.Empty)
            {
                items.Add(listIDString, editSeqStr);
            }

            return items;
        }
        /// <summary>
        /// This member will be used to update Priceevel of QuickBooks
        /// </summary>
        /// <param name="statusMessage">Displays status message.</param>
        /// <param name="requestText">Request Xml text.</param>
        /// <returns>True or False depending upon sucess of the operation.</returns>
        public bool UpdatePriceLevelInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName,string listID , string editSequence)
        {
            #region Local Variables
            // Uses the same temporary file naming and Program Files to ProgramData redirection as
            // the export method.
            string executingFolderPath = System.Windows.Forms.Application.StartupPath;
            string filePath = executingFolderPath + System.IO.Path.DirectorySeparatorChar.ToString() + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (filePath.Contains("Program Files (x86)"))
                {
                    filePath = filePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filePath = filePath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            #endregion
            try
            {
                // A serialization failure returns false with the same mapping message as the
                // export path.
                ObjectXMLSerializer<PriceLevelAddEntry>.Save(this, filePath);
            }
            catch
            {
                statusMessage += "\n ";
                statusMessage += "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
            xmldoc.Load(filePath);
            string innerXml = xmldoc.DocumentElement.InnerXml;
            xmldoc = new System.Xml.XmlDocument();
            // Unlike the export path, this delete is not wrapped in try/catch, so an IO failure
            // propagates to the caller.
            System.IO.File.Delete(filePath);
            xmldoc.AppendChild(xmldoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            xmldoc.AppendChild(xmldoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            System.Xml.XmlElement outerXml = xmldoc.CreateElement("QBXML");
            xmldoc.AppendChild(outerXml);

            System.Xml.XmlElement qbXML = xmldoc.CreateElement("QBXMLMsgsRq");
            outerXml.AppendChild(qbXML);
            qbXML.SetAttribute("onError", "stopOnError");
            System.Xml.XmlElement priceLevelModRq = xmldoc.CreateElement("PriceLevelModRq");
            qbXML.AppendChild(priceLevelModRq);
            System.Xml.XmlElement priceLevelMod = xmldoc.CreateElement("PriceLevelMod");
            priceLevelModRq.AppendChild(priceLevelMod);
            // Removes the collection wrapper so the item elements sit directly under
            // PriceLevelMod, including the self-closing form left by an empty collection.
            innerXml = innerXml.Replace("<PriceLevelPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("</PriceLevelPerItemREM>", string.Empty);
            innerXml = innerXml.Replace("<PriceLevelPerItemREM />", string.Empty);
            priceLevelMod.InnerXml = innerXml;
            string PriceLevel = string.Empty;
            foreach (System.Xml.XmlNode node in xmldoc.SelectNodes("/QBXML/QBXMLMsgsRq/PriceLevelModRq/PriceLevelMod"))
            {
                if (node.SelectSingleNode("Name") != null)
                {
                    PriceLevel = node.SelectSingleNode("Name").InnerText.ToString();
                }

            }
            if (PriceLevel != string.Empty)
            {
               
                priceLevelModRq.SetAttribute("requestID", "Name :" + PriceLevel +" RowNumber (By PricelevelName) : "+rowcount.ToString());
            }
            else
            {
                priceLevelModRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            }
            // Captured before ListID and EditSequence are inserted, so the request text handed
            // back lacks those two elements while the request actually sent includes them.
            requestText = xmldoc.OuterXml;

            /* Getting sequence entries */
            System.Xml.XmlNode mainSequenceEntry = xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PriceLevelModRq/PriceLevelMod/Name");

            /* Adding Head's List ID node */
            System.Xml.XmlElement listIDElement = xmldoc.CreateElement("ListID");
            // InsertBefore returns the inserted node, so its text is set in the same statement.
            // ListID lands just before Name.
            xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PriceLevelModRq/PriceLevelMod").InsertBefore(listIDElement, mainSequenceEntry).InnerText = listID;

            /* Adding Head's Edit Sequence node */
            System.Xml.XmlElement editSequenceElement = xmldoc.CreateElement("EditSequence");
            // EditSequence goes right after ListID, giving the child order ListID, EditSequence,
            // Name and then the remaining children.
            xmldoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/PriceLevelModRq/PriceLevelMod").InsertAfter(editSequenceElement, listIDElement).InnerText = editSequence;


            string FileName = string.Empty;
            string responseXmlStr = string.Empty;
            try
            {

                // As in the export, the request is saved before sending, and its file name pairs
                // it with the saved response.
                FileName = CommonUtilities.GetInstance().SaveRequestFile(xmldoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, xmldoc.OuterXml);
                }
                else
                {
                    responseXmlStr = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, xmldoc.OuterXml);
                }

            }
            catch (System.Exception Err)
            {
                CommonUtilities.WriteErrorLog(Err.Message);
                CommonUtilities.WriteErrorLog(Err.StackTrace);
            }
            finally
            {
                if (responseXmlStr != string.Empty)
                {
                    System.Xml.XmlDocument outputXmlDoc = new System.Xml.XmlDocument();
                    outputXmlDoc.LoadXml(responseXmlStr);
                    foreach (System.Xml.XmlNode NodeL in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/PriceLevelModRs"))
                    {
                        string statusSeverity = string.Empty;
                        try
                        {
                            statusSeverity = NodeL.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch { }
                        if (statusSeverity == "Error")
                        {
                            string resStatusMessaeg = string.Empty;
                            try
                            {
                                resStatusMessaeg = NodeL.Attributes["requestID"].Value.ToString();
                            }
                            catch { }

                            // Error text is split on periods and rejoined one sentence per line,
                            // the same way as in the export method.
                            string[] ArrStatusMessageforError = NodeL.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string statusMessageforError in ArrStatusMessageforError)
                            {
                                if (statusMessageforError != "")
                                {
                                    statusMessage = statusMessage + statusMessageforError + ".\n";
                                }
                                if (statusMessageforError == "")
                                {
                                    statusMessage = statusMessage + statusMessageforError;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + resStatusMessaeg;


                        }
                    }
                    foreach (System.Xml.XmlNode node in outputXmlDoc.SelectNodes("/QBXML/QBXMLMsgsRs/PriceLevelModRs/PriceLevelRet"))
                    {
                        // After a successful modify, the shared TxnId holds the price level's
                        // ListID from the response.
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseXmlStr, FileName);
                }
            }
            if (responseXmlStr == string.Empty)
            {
                statusMessage += "\n ";
                statusMessage += CommonUtilities.GetInstance().ValidMessageofPriceLevel(this);
                statusMessage += "\n ";
                return false;
            }
            // Only Error severity fails; a Warn response to the modify still returns true.
            if (responseXmlStr.Contains("statusSeverity=\"Error\""))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Holds PriceLevelAddEntry items, with a lookup by name.
    /// </summary>
    public class PriceLevelCollection : System.Collections.ObjectModel.Collection<PriceLevelAddEntry>
    {
        /// <summary>
        /// Find a PriceLevelEntry with specified value.
        /// </summary>
        public PriceLevelAddEntry FindPriceLevelEntry(string name)
        {
            // Linear scan that returns the first entry whose Name matches by exact, case-sensitive
            // string equality, or null if none matches or the collection is empty.
            foreach (PriceLevelAddEntry PriceLevelEntry in this)
            {
                if (PriceLevelEntry.Name == name)
                {
                    return PriceLevelEntry;
                }
            }
            return null;
        }

    }
    /// <summary>
    /// The root name applies when an item is serialized on its own; inside PriceLevelAddEntry the
    /// element name comes from the array member's type name.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("PriceLevelPerItem", Namespace = "", IsNullable = false)]
    public class PriceLevelPerItem
    {
        /// <summary>
        /// Each of these members is sent as its own element when set, and omitted by XmlSerializer
        /// when null.
        /// </summary>
        private QuickBookEntities.ItemRef m_ItemRef;
        /// <summary>
        /// The price and adjustment values are strings passed through as text, with no numeric
        /// parsing or range check here.
        /// </summary>
        private string m_CustomPrice;
        private string m_AdjustPercentage;
        private string m_AdjustRelativeTo;

        public PriceLevelPerItem()
        {
        }

        #region Public Properties

        public QuickBookEntities.ItemRef ItemRef
        {
            get
            {
                return this.m_ItemRef;
            }
            set
            {
                this.m_ItemRef = value;
            }
        }

        public string CustomPrice
        {
            get
            {
                return this.m_CustomPrice;
            }
            set
            {
                this.m_CustomPrice = value;
            }
        }
        public string AdjustPercentage
        {
            get
            {
                return this.m_AdjustPercentage;
            }
            set
            {
                this.m_AdjustPercentage = value;
            }
        }
        public string AdjustRelativeTo
        {
            get
            {
                return this.m_AdjustRelativeTo;
            }
            set
            {
                this.m_AdjustRelativeTo = value;
            }
        }
        #endregion
    }
}
