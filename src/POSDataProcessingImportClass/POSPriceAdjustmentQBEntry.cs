/*
 * Sends one point-of-sale price adjustment to QuickBooks Point of Sale, either as a new entry or
 * as a change to an existing one identified by a transaction ID. Each send method saves this
 * object as XML to a temporary file with ObjectXMLSerializer, reads back the inner XML of its root
 * element and deletes the file. It then places that XML inside a hand-built QBPOSXML 3.0 request
 * envelope. The request goes out through the shared CommonUtilities instance, which also supplies
 * the session ticket and stores the request and response files. The response is checked for errors
 * and for the returned TxnID, and the static TransactionImporter.testFlag is set along the way.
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
    /// The root element gets this name when serialized, but only the root's inner XML is copied
    /// into the request, so the name never reaches QuickBooks.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("POSPriceAdjustmentQBEntry", Namespace = "", IsNullable = false)]
    public class POSPriceAdjustmentQBEntry
    {
        #region Private Members

        private string m_PriceAdjustmentName;

        private string m_Comments;

        private string m_Associate;

        private string m_PriceLevelNumber;

        /// <summary>
        /// Starts as an empty collection rather than null. When serialized, its items are wrapped
        /// in a PriceAdjustmentItemAddREM element that the send methods strip out again, so each
        /// item ends up as a direct child of the add or modify element.
        /// </summary>
        private Collection<PriceAdjustmentItemAdd> m_PriceAdjustmentItemAdd = new Collection<PriceAdjustmentItemAdd>();
        #endregion

        #region Public Properties
        public string PriceAdjustmentName
        {
            get { return m_PriceAdjustmentName; }
            set { m_PriceAdjustmentName = value; }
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

        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        /// <summary>
        /// The wrapper name set here must match the literal tags removed by the string replacements
        /// in both send methods; if this name changes and those strings do not, the wrapper element
        /// stays in the request.
        /// </summary>
        [System.Xml.Serialization.XmlArray("PriceAdjustmentItemAddREM")]
        public Collection<PriceAdjustmentItemAdd> PriceAdjustmentItemAdd
        {
            get { return m_PriceAdjustmentItemAdd; }
            set { m_PriceAdjustmentItemAdd = value; }
        }

        #endregion

        /// <summary>
        /// Returns true only when a non-empty response arrives and contains no
        /// statusSeverity="Error" text anywhere. statusMessage is only appended to, never cleared,
        /// so messages from earlier rows add up in the caller's string. requestText receives the
        /// full outgoing request XML.
        /// </summary>
        public Boolean ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            string filepath = Application.StartupPath;

            // XML Serializer can not serialize Collection items so we need to 
            // polish the object model after loading it from the serializer.
            string xmlFilePath = filepath + Path.DirectorySeparatorChar + DateTime.Now.Ticks + ".xml";

            try
            {
                // The "(x86)" form has to be tested first: replacing plain "Program Files" inside
                // "C:\Program Files (x86)\App\<ticks>.xml" would give "C:\ProgramData
                // (x86)\App\<ticks>.xml". Checked in this order, it gives
                // "C:\ProgramData\App\<ticks>.xml". A path containing neither text comes back from
                // Replace unchanged.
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
                // If saving fails, a fixed message is appended and the method returns false before
                // any request is built or sent.
                ObjectXMLSerializer<POSPriceAdjustmentQBEntry>.Save(this, xmlFilePath);
            }
            catch (Exception ex)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument priceAdjustmentXmlDoc = new XmlDocument();

            priceAdjustmentXmlDoc.Load(xmlFilePath);
            // InnerXml leaves out the root element itself and keeps only its child elements, one
            // per property that was written, which are later placed under PriceAdjustmentAdd.
            string priceAdjustmentXmlDocInnerXml = priceAdjustmentXmlDoc.DocumentElement.InnerXml;

            // The variable is reused for a new, empty document that becomes the request; the
            // temporary file is deleted as soon as its content is held in the string above.
            priceAdjustmentXmlDoc = new XmlDocument();
            File.Delete(xmlFilePath);
            /*Code to Qbposxml version 3.0*/

            priceAdjustmentXmlDoc.AppendChild(priceAdjustmentXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            // The request starts with an XML declaration using ISO-8859-1 encoding, followed by
            // the qbposxml processing instruction declaring version 3.0, then the QBPOSXML root.
            priceAdjustmentXmlDoc.AppendChild(priceAdjustmentXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"3.0\""));
            XmlElement qbPOSXmlNode = priceAdjustmentXmlDoc.CreateElement("QBPOSXML");

            priceAdjustmentXmlDoc.AppendChild(qbPOSXmlNode);
            XmlElement priceAdjustmentMsgsRqNode = priceAdjustmentXmlDoc.CreateElement("QBPOSXMLMsgsRq");

            qbPOSXmlNode.AppendChild(priceAdjustmentMsgsRqNode);
            // stopOnError applies to the whole message set, which here holds only the single add
            // request.
            priceAdjustmentMsgsRqNode.SetAttribute("onError", "stopOnError");

            XmlElement priceAdjustmentAddRqNode = priceAdjustmentXmlDoc.CreateElement("PriceAdjustmentAddRq");
            priceAdjustmentMsgsRqNode.AppendChild(priceAdjustmentAddRqNode);
            // The fixed requestID "1" is what the error branch below reads back from the response
            // and reports as "The Error location is 1".
            priceAdjustmentAddRqNode.SetAttribute("requestID", "1");

            XmlElement priceAdjustmentAddNode = priceAdjustmentXmlDoc.CreateElement("PriceAdjustmentAdd");
            priceAdjustmentAddRqNode.AppendChild(priceAdjustmentAddNode);


            // The self-closing form occurs when the item collection was empty; the open and close
            // tags occur when it has items. Removing all three forms leaves the item elements
            // directly inside PriceAdjustmentAdd.
            priceAdjustmentXmlDocInnerXml = priceAdjustmentXmlDocInnerXml.Replace("<PriceAdjustmentItemAddREM />", string.Empty);
            priceAdjustmentXmlDocInnerXml = priceAdjustmentXmlDocInnerXml.Replace("<PriceAdjustmentItemAddREM>", string.Empty);
            priceAdjustmentXmlDocInnerXml = priceAdjustmentXmlDocInnerXml.Replace("</PriceAdjustmentItemAddREM>", string.Empty);

            // Setting InnerXml parses the edited string, so text that is no longer well-formed XML
            // throws here, outside any try block.
            priceAdjustmentAddNode.InnerXml = priceAdjustmentXmlDocInnerXml;

            requestText = priceAdjustmentXmlDoc.OuterXml;
            string resp = string.Empty;
            string responseString = string.Empty;
            try
            {
                // The value returned when saving the request file is passed to SaveResponseFile
                // later, which links the two saved files.
                resp = CommonUtilities.GetInstance().SaveRequestFile(priceAdjustmentXmlDoc);
                // The static rdbQBPOSbutton flag selects which ticket is sent: QBSessionTicket
                // when it is true, ticketvalue otherwise.
                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, priceAdjustmentXmlDoc.OuterXml);
                }
                else
                {
                  responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, priceAdjustmentXmlDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // After a failure responseString is still empty, so the finally block skips
                // parsing and the method ends in the empty-response branch below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            finally
            {
                // The finally block runs after both a successful call and a logged exception;
                // parsing happens only when text actually came back.
                if (responseString != string.Empty)
                {
                    string status = string.Empty;
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseString);
                    XmlNodeList nodeListss = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceAdjustmentAddRs");
                    foreach (XmlNode erroNode in nodeListss)
                    {
                        try
                        {
                            // If the attribute is missing, the exception is swallowed and status
                            // keeps the value it had before this node.
                            status = erroNode.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch (Exception ex)
                        {
                        }
                        // The shared flag is set to true for each response node and set back to
                        // false only when that node reports an error.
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
                            // The message is split on periods and each non-empty piece gets a
                            // period and a newline. For example, "Name missing. Try again." splits
                            // into "Name missing", " Try again" and "", which adds "Name
                            // missing.\n Try again.\n"; the trailing empty piece adds nothing.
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
                    // status holds the severity of the last response node read, so this test
                    // follows that node alone.
                    if (status != "Error")
                    {
                        XmlNodeList nodeLists;
                        nodeLists = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceAdjustmentAddRs/PriceAdjustmentRet");
                        foreach (XmlNode n in nodeLists)
                        {
                            // Each returned PriceAdjustmentRet writes its TxnID to the shared
                            // instance, so when there are several the last one is the value kept.
                            CommonUtilities.GetInstance().TxnId = n["TxnID"].InnerText;
                        }
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseString, resp);
                }
            }

            // An empty response, whether the call failed or returned nothing, leads to a message
            // built by POSValidMessageofPriceAdjustment from this object's values.
            if (responseString == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().POSValidMessageofPriceAdjustment(this);
                statusMessage = statusMessage + "\n ";

                return false;
            }

            // This plain text search decides the result, separately from the status variable used
            // above.
            if (responseString.Contains("statusSeverity=\"Error\""))
            { return false; }
            else { return true; }
        }

        #region for UpdateImport Entries
        /// <summary>
        /// Works like ExportToQuickBooks, but builds a PriceAdjustmentModRq for the existing entry
        /// whose transaction ID is txnID. The item elements are renamed to modify form and carry an
        /// added TxnLineID. The same statusMessage, requestText and return-value rules apply.
        /// </summary>
        public bool UpdatePriceAdjustmentInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string txnID)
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
                ObjectXMLSerializer<POSPriceAdjustmentQBEntry>.Save(this, xmlFilePath);
            }
            catch (Exception ex)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }

            XmlDocument PriceAdjustmentEntryXmlDoc = new XmlDocument();

            PriceAdjustmentEntryXmlDoc.Load(xmlFilePath);
            string PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDoc.DocumentElement.InnerXml;

            PriceAdjustmentEntryXmlDoc = new XmlDocument();
            File.Delete(xmlFilePath);
            /*Code to Qbposxml version 3.0*/
            PriceAdjustmentEntryXmlDoc.AppendChild(PriceAdjustmentEntryXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            PriceAdjustmentEntryXmlDoc.AppendChild(PriceAdjustmentEntryXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"3.0\""));
            XmlElement qbPOSXmlNode = PriceAdjustmentEntryXmlDoc.CreateElement("QBPOSXML");

            PriceAdjustmentEntryXmlDoc.AppendChild(qbPOSXmlNode);
            XmlElement PriceAdjustmentEntryMsgsRqNode = PriceAdjustmentEntryXmlDoc.CreateElement("QBPOSXMLMsgsRq");

            qbPOSXmlNode.AppendChild(PriceAdjustmentEntryMsgsRqNode);
            PriceAdjustmentEntryMsgsRqNode.SetAttribute("onError", "stopOnError");

            // Unlike the add request, this request element gets no requestID attribute.
            XmlElement PriceAdjustmentEntryAddRqNode = PriceAdjustmentEntryXmlDoc.CreateElement("PriceAdjustmentModRq");
            PriceAdjustmentEntryMsgsRqNode.AppendChild(PriceAdjustmentEntryAddRqNode);

            XmlElement PriceAdjustmentEntryAddNode = PriceAdjustmentEntryXmlDoc.CreateElement("PriceAdjustmentMod");
            PriceAdjustmentEntryAddRqNode.AppendChild(PriceAdjustmentEntryAddNode);


            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("<PriceAdjustmentItemAddREM />", string.Empty);
            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("<PriceAdjustmentItemAddREM>", string.Empty);
            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("</PriceAdjustmentItemAddREM>", string.Empty);
            // The add item tags are renamed to modify item tags after the wrapper is removed, so
            // the serialized item type can be reused for a modify request.
            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("<PriceAdjustmentItemAdd>", "<PriceAdjustmentItemMod>");
            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("</PriceAdjustmentItemAdd>", "</PriceAdjustmentItemMod>");
            // Inserts a TxnLineID element with the value -1 ahead of each "<NewPrice>" opening tag
            // in the text. A NewPrice written as a self-closing "<NewPrice />" does not match, and
            // its item gets no TxnLineID.
            PriceAdjustmentEntryXmlDocInnerXml = PriceAdjustmentEntryXmlDocInnerXml.Replace("<NewPrice>", "<TxnLineID>-1</TxnLineID><NewPrice>");

            PriceAdjustmentEntryAddNode.InnerXml = PriceAdjustmentEntryXmlDocInnerXml;

            requestText = PriceAdjustmentEntryXmlDoc.OuterXml;

            // The TxnID element is placed before the first existing child, so it becomes the first
            // child of PriceAdjustmentMod. If PriceAdjustmentMod has no children, refNode is null
            // and InsertBefore appends the element instead. InsertBefore returns the inserted
            // node, so its text is set to txnID in the same statement.
            XmlNode refNode = PriceAdjustmentEntryXmlDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/PriceAdjustmentModRq/PriceAdjustmentMod").FirstChild;
            XmlElement newItem = PriceAdjustmentEntryXmlDoc.CreateElement("TxnID");
            PriceAdjustmentEntryXmlDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRq/PriceAdjustmentModRq/PriceAdjustmentMod").InsertBefore(newItem, refNode).InnerText = txnID;

            string resp = string.Empty;
            string responseString = string.Empty;
            try
            {

                resp = CommonUtilities.GetInstance().SaveRequestFile(PriceAdjustmentEntryXmlDoc);

                if (TransactionImporter.TransactionImporter.rdbQBPOSbutton == true)
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, PriceAdjustmentEntryXmlDoc.OuterXml);
                }
                else
                {
                    responseString = CommonUtilities.GetInstance().QBPOSRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, PriceAdjustmentEntryXmlDoc.OuterXml);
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
                    // Modify responses are read from PriceAdjustmentModRs nodes; the error and
                    // status handling matches the add path.
                    XmlNodeList nodeListss = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceAdjustmentModRs");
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
                        // On success the TxnID of the modified adjustment is stored in the shared
                        // instance, the last one winning as in the add path.
                        nodeLists = outputXMLDoc.SelectNodes("/QBPOSXML/QBPOSXMLMsgsRs/PriceAdjustmentModRs/PriceAdjustmentRet");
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
                // The same validation message helper as the add path is used when no response
                // arrives.
                statusMessage = statusMessage + CommonUtilities.GetInstance().POSValidMessageofPriceAdjustment(this);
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
