using System;
using System.IO;
using System.Xml;
using POSDataProcessingImportClass;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The QuickBooks Point of Sale state and the sending of Point of Sale records.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Point of Sale state
        /// <summary>
        /// The department of the item the current row names (ItemInventory's Department).
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Look up items by their ALU where a row gives one.
        /// </summary>
        public bool ALULookup { get; set; }

        /// <summary>
        /// Look up items by their UPC where a row gives one.
        /// </summary>
        public bool UPCLookup { get; set; }
        #endregion

        #region Point of Sale requests
        /// <summary>
        /// Sends a Point of Sale record as the qbposXML Add request of its type: the entry's
        /// serialized elements inside {type}AddRq/{type}Add. Returns false where the entry can
        /// not be serialized, QuickBooks gives no answer or answers with an error, with the
        /// reason added to statusMessage; on success TxnId holds the new record's ID.
        /// </summary>
        public bool SendPOSAddRequest<T>(T entry, string recordType, ref string statusMessage, ref string requestText)
        {
            string xmlFilePath = Path.Combine(Path.GetTempPath(), DateTime.Now.Ticks + ".xml");
            try
            {
                ObjectXMLSerializer<T>.Save(entry, xmlFilePath);
            }
            catch (Exception)
            {
                statusMessage = statusMessage + "\n Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument entryXmlDoc = new XmlDocument();
            entryXmlDoc.Load(xmlFilePath);
            File.Delete(xmlFilePath);

            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbposxml", "version=\"" + SuportedVersion + "\""));
            XmlElement msgsRq = (XmlElement)requestXmlDoc.AppendChild(requestXmlDoc.CreateElement("QBPOSXML")).AppendChild(requestXmlDoc.CreateElement("QBPOSXMLMsgsRq"));
            msgsRq.SetAttribute("onError", "stopOnError");
            XmlElement addRq = (XmlElement)msgsRq.AppendChild(requestXmlDoc.CreateElement(recordType + "AddRq"));
            addRq.SetAttribute("requestID", "1");
            addRq.AppendChild(requestXmlDoc.CreateElement(recordType + "Add")).InnerXml = entryXmlDoc.DocumentElement.InnerXml;
            requestText = requestXmlDoc.OuterXml;

            string responseString = string.Empty;
            string requestFile = string.Empty;
            try
            {
                requestFile = SaveRequestFile(requestXmlDoc);
                responseString = QBPOSRequestProcessor.ProcessRequest(TransactionImporter.TransactionImporter.rdbQBPOSbutton ? QBSessionTicket : ticketvalue, requestXmlDoc.OuterXml);
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex.Message);
                WriteErrorLog(ex.StackTrace);
            }
            if (string.IsNullOrEmpty(responseString))
            {
                statusMessage = statusMessage + "\n " + ValidMessage(recordType, entry) + "\n ";
                return false;
            }
            SaveResponseFile(responseString, requestFile);
            XmlDocument responseXmlDoc = new XmlDocument();
            responseXmlDoc.LoadXml(responseString);
            XmlElement addRs = (XmlElement)responseXmlDoc.SelectSingleNode("/QBPOSXML/QBPOSXMLMsgsRs/" + recordType + "AddRs");
            if (addRs == null || addRs.GetAttribute("statusSeverity") == "Error")
            {
                statusMessage = statusMessage + (addRs == null ? "QuickBooks gave no " + recordType + "AddRs." : addRs.GetAttribute("statusMessage") + "\nThe Error location is " + addRs.GetAttribute("requestID"));
                return false;
            }
            XmlNode id = addRs.SelectSingleNode(recordType + "Ret/TxnID | " + recordType + "Ret/ListID");
            if (id != null)
            {
                TxnId = id.InnerText;
            }
            return true;
        }
        #endregion

        #region Point of Sale validation messages
        public string POSValidMessageofPriceDiscount(POSPriceDiscountQBEntry entry)
        {
            return ValidMessage("Price discount", entry);
        }

        public string POSValidMessageofPriceAdjustment(POSPriceAdjustmentQBEntry entry)
        {
            return ValidMessage("Price adjustment", entry);
        }

        public string ValidateMessageOfPOSDataExt(POSDataExtQBEntry entry, string requestType)
        {
            return ValidMessage("Custom field value (" + requestType + ")", entry);
        }

        public string ValidateMessageOfPOSDataExtDef(POSDataExtQBEntry entry, string requestType)
        {
            return ValidMessage("Custom field (" + requestType + ")", entry);
        }
        #endregion
    }
}
