/*
 * Sends one point-of-sale price discount to QuickBooks Point of Sale, either as a new discount or
 * as a change to an existing one identified by a transaction ID. Every field is held as a string.
 * The start and stop dates are passed on only when they parse as real dates, so invalid ones are
 * left out of the serialized XML. Each send method saves the object to a temporary XML file, reads
 * back the inner XML of its root, deletes the file and wraps that XML in a QBPOSXML 3.0 request
 * envelope. The request goes through the shared CommonUtilities instance. The response is checked
 * for errors and the returned TxnID, and the static TransactionImporter.testFlag is updated.
 */
using DataProcessingBlocks;
using QBPOSEntities;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using TransactionImporter;
using System.Xml;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// Has no XmlRoot attribute, so the serializer names the root element after the class; the send
    /// methods drop that root and keep only its children.
    /// </summary>
    public class POSPriceDiscountQBEntry
    {
        #region Private Members

        private string m_PriceDiscountName;
        private string m_PriceDiscountReason;
        private string m_Comments;
        private string m_Associate;
        private string m_PriceDiscountType;
        private string m_IsInactive;
        /// <summary>
        /// Price levels, X and Y values and flags such as IsInactive are all plain strings and are
        /// written to the XML exactly as they were set.
        /// </summary>
        private string m_PriceDiscountPriceLevels;
        private string m_PriceDiscountXValue;
        private string m_PriceDiscountYValue;
        private string m_IsApplicableOverXValue;
        /// <summary>
        /// The raw date text as set. The StartDate and StopDate getters decide whether it is
        /// written to the XML at all.
        /// </summary>
        private string m_StartDate;
        private string m_StopDate;
        /// <summary>
        /// Starts as an empty collection. Its items are serialized under a PriceDiscountItemAddREM
        /// wrapper that the send methods remove.
        /// </summary>
        private Collection<PriceDiscountItemAdd> m_priceDiscountItemAdd = new Collection<PriceDiscountItemAdd>();
        #endregion

        #region Public Properties
        public string PriceDiscountName
        {
            get { return m_PriceDiscountName; }
            set { m_PriceDiscountName = value; }
        }
        public string PriceDiscountReason
        {
            get { return m_PriceDiscountReason; }
            set { m_PriceDiscountReason = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string PriceDiscountType
        {
            get { return m_PriceDiscountType; }
            set { m_PriceDiscountType = value; }
        }
        public string IsInactive
        {
            get { return m_IsInactive; }
            set { m_IsInactive = value; }
        }

        public string PriceDiscountPriceLevels
        {
            get { return m_PriceDiscountPriceLevels; }
            set { m_PriceDiscountPriceLevels = value; }
        }

        public string PriceDiscountXValue
        {
            get { return m_PriceDiscountXValue; }
            set { m_PriceDiscountXValue = value; }
        }

        public string PriceDiscountYValue
        {
            get { return m_PriceDiscountYValue; }
            set { m_PriceDiscountYValue = value; }
        }
        public string IsApplicableOverXValue
        {
            get { return m_IsApplicableOverXValue; }
            set { m_IsApplicableOverXValue = value; }
        }

        /// <summary>
        /// Property Fill StartDate
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string StartDate
        {
            get
            {
                try
                {
                    // Returns the stored text unchanged when it converts to a date later than
                    // DateTime.MinValue. A null value converts to MinValue and yields null. Text
                    // that cannot be parsed, such as "abc", throws FormatException and also yields
                    // null. A null result means the serializer writes no StartDate element.
                    if (Convert.ToDateTime(m_StartDate) > DateTime.MinValue)
                        return Convert.ToString(m_StartDate);
                    else
                        return null;
                }
                catch
                {
                    return null;
                }
            }
            set { m_StartDate = value; }
        }

        /// <summary>
        /// Property Fill StopDate
        /// </summary>
        [System.Xml.Serialization.XmlElement(DataType = "string")]
        public string StopDate
        {
            get
            {
                try
                {
                    // Follows the same rules as StartDate: the stored text is returned unchanged
                    // only when it parses to a date after DateTime.MinValue, and otherwise null,
                    // which leaves StopDate out of the serialized XML.
                    if (Convert.ToDateTime(m_StopDate) > DateTime.MinValue)
                    {
                        return Convert.ToString(m_StopDate);
                    }
                    else
                        return null;                    
                }
                catch
                {
                    return null;
                }
            }
            set { m_StopDate = value; }
        }

        /// <summary>
        /// The wrapper name set here must match the literal tags removed in both send methods.
        /// </summary>
        [System.Xml.Serialization.XmlArray("PriceDiscountItemAddREM")]

        public Collection<PriceDiscountItemAdd> PriceDiscountItemAdd
        {
            get { return m_priceDiscountItemAdd; }
            set { m_priceDiscountItemAdd = value; }
        }
        #endregion


        /// <summary>
        /// Returns true only when a non-empty response arrives and contains no
        /// statusSeverity="Error" text. statusMessage is only appended to, and requestText receives
        /// the full outgoing request XML.
        /// </summary>
        public Boolean ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            string filepath = Application.StartupPath;

            // XML Serializer can not serialize Collection items so we need to 
            // polish the object model after loading it from the serializer.
            string xmlFilePath = filepath + Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
            try
            {
                // "(x86)" is tested first so that "C:\Program Files (x86)\App\<ticks>.xml" becomes
                // "C:\ProgramData\App\<ticks>.xml" and not "C:\ProgramData (x86)\App\<ticks>.xml".
                // Paths with neither text stay unchanged.
                if (xmlFilePath.Contains("Program Files (x86)"))
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files (x86)", "ProgramData");

                }
                else
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files", "ProgramData");

                }
            }
            catch (Exception ex)
            {

            }

            try
            {
                // A failed save appends a fixed message and returns false before anything is sent.
                ObjectXMLSerializer<POSPriceDiscountQBEntry>.Save(this, xmlFilePath);
            }
            catch (Exception ex)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument discountXmlDoc = new XmlDocument();

            discountXmlDoc.Load(xmlFilePath);
            // Only the child elements of the serialized root are kept; these become the content of
            // PriceDiscountAdd.
            string discountXmlDocInnerXml = discountXmlDoc.DocumentElement.InnerXml;

            discountXmlDoc = new XmlDocument();
            // The temporary file is deleted right after its content is read into the string above.
            File.Delete(xmlFilePath);
            /*Code to Qbposxml version 3.0*/

            discountXmlDoc.AppendChild(discountXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The request opens with an ISO-8859-1 XML declaration and the qbposxml processing
            // instruction for version 3.0.
            discountXmlDoc.AppendChild(discountXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"3.0\""));
            XmlElement qbPOSXmlNode = discountXmlDoc.CreateElement("QBPOSXML");

            discountXmlDoc.AppendChild(qbPOSXmlNode);
            XmlElement discountMsgsRqNode = discountXmlDoc.CreateElement("QBPOSXMLMsgsRq");

            qbPOSXmlNode.AppendChild(discountMsgsRqNode);
            // stopOnError covers the message set, which holds just the one add request.
            discountMsgsRqNode.SetAttribute("onError", "stopOnError");

            XmlElement discountAddRqNode = discountXmlDoc.CreateElement("PriceDiscountAddRq");
            discountMsgsRqNode.AppendChild(discountAddRqNode);
            // The fixed requestID "1" comes back in error responses and is reported as the error
            // location.
            discountAddRqNode.SetAttribute("requestID", "1");

            XmlElement discountAddNode = discountXmlDoc.CreateElement("PriceDiscountAdd");
            discountAddRqNode.AppendChild(discountAddNode);


            // The empty collection serializes as the self-closing form, and a filled one as open
            // and close tags. Removing all three forms leaves each discount item directly under
            // PriceDiscountAdd.
            discountXmlDocInnerXml = discountXmlDocInnerXml.Replace("<PriceDiscountItemAddREM />", string.Empty);
            discountXmlDocInnerXml = discountXmlDocInnerXml.Replace("<PriceDiscountItemAddREM>", string.Empty);
            discountXmlDocInnerXml = discountXmlDocInnerXml.Replace("</PriceDiscountItemAddREM>", string.Empty);

            // Setting InnerXml parses the edited text, and it throws if that text is not
            // well-formed.
            discountAddNode.InnerXml = discountXmlDocInnerXml;

            requestText = discountXmlDoc.OuterXml;
            string resp = string.Empty;
            string responseString = string.Empty;
            try
            {
                // The saved-request result is kept so that SaveResponseFile can pair the response
                // with it.
                resp = CommonUtilities.GetInstance().SaveRequestFile(discountXmlDoc);
                // Sends QBSessionTicket when rdbQBPOSbutton is true, and ticketvalue otherwise.
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, discountXmlDoc.OuterXml);
                }
                else
                {
                  responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, discountXmlDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // responseString stays empty after a failure, which leads to the validation
                // message branch further down.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // Runs whether or not the call threw; parsing happens only when a response was
                // received.
                if (responseString != string.Empty)
                {
                    string status = string.Empty;
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseString);
                    XmlNodeList nodeListss = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceDiscountAddRs");
                    foreach (XmlNode erroNode in nodeListss)
                    {
                        try
                        {
                            // A missing statusSeverity attribute leaves status at its previous
                            // value.
                            status = erroNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch (Exception ex)
                        {
                        }
                        // Set to true for every response node, and reset to false when that node
                        // is an error.
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (status == "Error")
                        {
                            string getRequestID = string.Empty;
                            try
                            {
                                getRequestID = erroNode.Attributes["requestID"].Value.ToString();
                            }
                            catch (Exception ex)
                            {
                            }
                            // Splitting on periods turns "Bad value. See list." into "Bad value.\n
                            // See list.\n"; empty pieces, such as the one after the last period,
                            // add nothing.
                            foreach (string errorMessage in erroNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (errorMessage != "")
                                {
                                    statusMessage = statusMessage + errorMessage + ".\n";
                                }
                                if (errorMessage == "")
                                {
                                    statusMessage = statusMessage + errorMessage;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + getRequestID;

                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    // status comes from the last response node, so only that node's severity is
                    // tested here.
                    if (status != "Error")
                    {
                        XmlNodeList nodeLists;
                        nodeLists = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceDiscountAddRs/PriceDiscountRet");
                        foreach (XmlNode n in nodeLists)
                        {
                            // The TxnID of each returned PriceDiscountRet is written to the shared
                            // instance, and the last one is kept.
                            CommonUtilities.GetInstance().TxnId = n["TxnID"].InnerText;
                        }
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseString, resp);
                }
            }

            // With no response, the message comes from POSValidMessageofPriceDiscount, built from
            // this object's values.
            if (responseString == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().POSValidMessageofPriceDiscount(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }

            // The return value depends only on this text search of the raw response.
            if (responseString.Contains("statusSeverity=\"Error\""))
            { return false; }
            else { return true; }
        }

        #region for UpdateImport Entries
        /// <summary>
        /// Builds a PriceDiscountModRq for the existing discount whose transaction ID is txnID. The
        /// item elements are renamed to modify form and TxnLineID elements are added. Apart from
        /// that, it follows the same steps and return rules as ExportToQuickBooks.
        /// </summary>
        public bool UpdatePriceDiscountInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string txnID)
        {
            string filepath = Application.StartupPath;

            // XML Serializer can not serialize Collection items so we need to 
            // polish the object model after loading it from the serializer.
            string xmlFilePath = filepath + Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";
            try
            {
                if (xmlFilePath.Contains("Program Files (x86)"))
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files (x86)", "ProgramData");

                }
                else
                {
                    xmlFilePath = xmlFilePath.Replace("Program Files", "ProgramData");

                }
            }
            catch (Exception ex)
            {

            }

            try
            {
                ObjectXMLSerializer<POSPriceDiscountQBEntry>.Save(this, xmlFilePath);
            }
            catch (Exception ex)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument DiscountEntryXmlDoc = new XmlDocument();

            DiscountEntryXmlDoc.Load(xmlFilePath);
            string DiscountEntryXmlDocInnerXml = DiscountEntryXmlDoc.DocumentElement.InnerXml;

            DiscountEntryXmlDoc = new XmlDocument();
            File.Delete(xmlFilePath);
            /*Code to Qbposxml version 3.0*/
            DiscountEntryXmlDoc.AppendChild(DiscountEntryXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            DiscountEntryXmlDoc.AppendChild(DiscountEntryXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"3.0\""));
            XmlElement qbPOSXmlNode = DiscountEntryXmlDoc.CreateElement("QBPOSXML");

            DiscountEntryXmlDoc.AppendChild(qbPOSXmlNode);
            XmlElement DiscountEntryMsgsRqNode = DiscountEntryXmlDoc.CreateElement("QBPOSXMLMsgsRq");

            qbPOSXmlNode.AppendChild(DiscountEntryMsgsRqNode);
            DiscountEntryMsgsRqNode.SetAttribute("onError", "stopOnError");

            // The modify request element gets no requestID attribute, unlike the add request.
            XmlElement DiscountEntryAddRqNode = DiscountEntryXmlDoc.CreateElement("PriceDiscountModRq");
            DiscountEntryMsgsRqNode.AppendChild(DiscountEntryAddRqNode);

            XmlElement DiscountEntryAddNode = DiscountEntryXmlDoc.CreateElement("PriceDiscountMod");
            DiscountEntryAddRqNode.AppendChild(DiscountEntryAddNode);


            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("<PriceDiscountItemAddREM />", string.Empty);
            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("<PriceDiscountItemAddREM>", string.Empty);
            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("</PriceDiscountItemAddREM>", string.Empty);
            // The item tags are renamed from add to modify form after the wrapper is removed.
            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("<PriceDiscountItemAdd>", "<PriceDiscountItemMod>");
            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("</PriceDiscountItemAdd>", "</PriceDiscountItemMod>");
            // Adds a TxnLineID of -1 after every "</ListID>" closing tag anywhere in the text, not
            // only inside item elements. A ListID written self-closing as "<ListID />" is not
            // matched.
            DiscountEntryXmlDocInnerXml = DiscountEntryXmlDocInnerXml.Replace("</ListID>", "</ListID><TxnLineID>-1</TxnLineID>");

            DiscountEntryAddNode.InnerXml = DiscountEntryXmlDocInnerXml;

            requestText = DiscountEntryXmlDoc.OuterXml;

            // TxnID is inserted before the first child so it leads the PriceDiscountMod content.
            // If there are no children, refNode is null and InsertBefore appends it. The returned
            // node has its text set to txnID.
            XmlNode refNode = DiscountEntryXmlDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/PriceDiscountModRq/PriceDiscountMod").FirstChild;
            XmlElement newItem = DiscountEntryXmlDoc.CreateElement("TxnID");
            DiscountEntryXmlDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/PriceDiscountModRq/PriceDiscountMod").InsertBefore(newItem, refNode).InnerText = txnID;

            string resp = string.Empty;
            string responseString = string.Empty;
            try
            {

                resp = CommonUtilities.GetInstance().SaveRequestFile(DiscountEntryXmlDoc);

                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, DiscountEntryXmlDoc.OuterXml);
                }
                else
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, DiscountEntryXmlDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                if (responseString != string.Empty)
                {
                    string status = string.Empty;
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseString);
                    // Modify responses are read from PriceDiscountModRs nodes, with the same error
                    // handling as the add path.
                    XmlNodeList nodeListss = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceDiscountModRs");
                    foreach (XmlNode erroNode in nodeListss)
                    {
                        try
                        {
                            status = erroNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch (Exception ex)
                        {
                        }
                        TransactionImporter.TransactionImporter.testFlag = true;
                        if (status == "Error")
                        {
                            string getRequestID = string.Empty;
                            try
                            {
                                getRequestID = erroNode.Attributes["requestID"].Value.ToString();
                            }
                            catch (Exception ex)
                            {
                            }
                            foreach (string errorMessage in erroNode.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (errorMessage != "")

                                {
                                    statusMessage = statusMessage + errorMessage + ".\n";
                                }
                                if (errorMessage == "")
                                {
                                    statusMessage = statusMessage + errorMessage;
                                }
                            }
                            statusMessage = statusMessage + "The Error location is " + getRequestID;

                            TransactionImporter.TransactionImporter.testFlag = false;
                        }
                    }
                    if (status != "Error")
                    {
                        XmlNodeList nodeLists;
                        // On success the modified discount's TxnID is taken from each
                        // PriceDiscountRet under PriceDiscountModRs.
                        nodeLists = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceDiscountModRs/PriceDiscountRet");
                        foreach (XmlNode n in nodeLists)
                        {
                            CommonUtilities.GetInstance().TxnId = n["TxnID"].InnerText;
                        }
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseString, resp);
                }
            }

            if (responseString == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                // The same validation helper as the add path supplies the message when no response
                // arrives.
                statusMessage = statusMessage + CommonUtilities.GetInstance().POSValidMessageofPriceDiscount(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }

            // Any statusSeverity="Error" text in the response makes the update return false.
            if (responseString.Contains("statusSeverity=\"Error\""))
            { return false; }
            else { return true; }
            
        } 
        #endregion
    }
}
