/*
 * Turns one vehicle trip into a qbXML VehicleMileageAdd request and sends it through the shared
 * CommonUtilities request processor. The trip is first written by ObjectXMLSerializer to a
 * temporary file in the log folder and read back, and the children of its root are copied into the
 * request, so property order sets element order. The reply is searched for error responses, whose
 * text is appended to the caller's statusMessage, and for the new TxnID, which is left in
 * CommonUtilities.TxnId. Request and response are saved as files, the response under the name
 * SaveRequestFile returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// One trip of a vehicle, serialized and sent to QuickBooks as a VehicleMileageAdd request.
    /// QuickBooks keeps trips as they are added: qbXML has no request to change one.
    /// </summary>
    [XmlRoot("VehicleMileageQBEntry", Namespace = "", IsNullable = false)]
    public class VehicleMileageQBEntry
    {
        #region Private Member Variables
        /// <summary>
        /// Reference fields become nested elements named after their properties, and XmlSerializer
        /// leaves a null member out, so an unset reference or text field adds no element to the
        /// body.
        /// </summary>
        private VehicleRef m_VehicleRef;
        private CustomerRef m_CustomerRef;
        private ItemRef m_ItemRef;
        private ClassRef m_ClassRef;
        /// <summary>
        /// Dates, odometer readings and miles are kept as text and copied into the request as
        /// written; nothing here parses or range-checks them, so a bad value only shows up in
        /// QuickBooks' reply.
        /// </summary>
        private string m_TripStartDate;
        private string m_TripEndDate;
        private string m_OdometerStart;
        private string m_OdometerEnd;
        private string m_TotalMiles;
        private string m_Notes;
        private string m_BillableStatus;
        #endregion

        #region Constructor
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create and handle this type.
        /// </summary>
        public VehicleMileageQBEntry()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Properties serialize in declaration order, and that order becomes the element order
        /// inside VehicleMileageAdd, which qbXML checks, so new or moved properties must keep it.
        /// </summary>
        public VehicleRef VehicleRef
        {
            get { return m_VehicleRef; }
            set { m_VehicleRef = value; }
        }

        public CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }

        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public string TripStartDate
        {
            get { return m_TripStartDate; }
            set { m_TripStartDate = value; }
        }

        public string TripEndDate
        {
            get { return m_TripEndDate; }
            set { m_TripEndDate = value; }
        }

        public string OdometerStart
        {
            get { return m_OdometerStart; }
            set { m_OdometerStart = value; }
        }

        public string OdometerEnd
        {
            get { return m_OdometerEnd; }
            set { m_OdometerEnd = value; }
        }

        public string TotalMiles
        {
            get { return m_TotalMiles; }
            set { m_TotalMiles = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string BillableStatus
        {
            get { return m_BillableStatus; }
            set { m_BillableStatus = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sends a VehicleMileageAddRq for this trip. Returns false when the trip can not be
        /// serialized, when QuickBooks gives no answer or answers with an error; the reasons go
        /// to statusMessage. The new TxnID is kept in CommonUtilities.TxnId.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            // The file name is the current tick count, and the file is deleted in finally whether
            // serializing and loading worked or not.
            string filePath = System.IO.Path.Combine(CommonUtilities.GetInstance().logDirectoryPath, DateTime.Now.Ticks.ToString() + ".xml");
            XmlDocument body = new XmlDocument();
            try
            {
                ObjectXMLSerializer<VehicleMileageQBEntry>.Save(this, filePath);
                body.Load(filePath);
            }
            catch (Exception)
            {
                // Serializing or loading failed: nothing is sent and the reason is appended after
                // a line break.
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            finally
            {
                // A failed delete is ignored so it cannot change the result of the export.
                try
                {
                    System.IO.File.Delete(filePath);
                }
                catch (Exception)
                {
                }
            }

            // The request is built by hand: an ISO-8859-1 declaration, then the qbxml processing
            // instruction carrying the version from SuportedVersion.
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.AppendChild(requestXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            requestXmlDoc.AppendChild(requestXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXMLMsgsRq = (XmlElement)requestXmlDoc.AppendChild(requestXmlDoc.CreateElement("QBXML")).AppendChild(requestXmlDoc.CreateElement("QBXMLMsgsRq"));
            // stopOnError makes QuickBooks stop at the first failing request in this message.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement vehicleMileageAddRq = (XmlElement)qbXMLMsgsRq.AppendChild(requestXmlDoc.CreateElement("VehicleMileageAddRq"));
            // For rowcount 7 the ID is "Row Number : 7", which the error text below quotes back as
            // the error location.
            vehicleMileageAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
            // Only the inner XML is copied, so the VehicleMileageQBEntry root is dropped and its
            // children sit directly under VehicleMileageAdd.
            vehicleMileageAddRq.AppendChild(requestXmlDoc.CreateElement("VehicleMileageAdd")).InnerXml = body.DocumentElement.InnerXml;
            // requestText is handed back before sending, so the caller has it even when sending
            // fails.
            requestText = requestXmlDoc.OuterXml;

            string resp = string.Empty, requestFile = string.Empty;
            try
            {
                // The saved request's name is used again to store the response at the end.
                requestFile = CommonUtilities.GetInstance().SaveRequestFile(requestXmlDoc);
                CommonUtilities common = CommonUtilities.GetInstance();
                // In desktop mode the current session is ended and a new one begun before each
                // request; otherwise the existing ticketvalue is used as it is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    common.QBRequestProcessor.EndSession(common.QBSessionTicket);
                    common.QBSessionTicket = common.QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resp = common.QBRequestProcessor.ProcessRequest(common.QBSessionTicket, requestXmlDoc.OuterXml);
                }
                else
                {
                    resp = common.QBRequestProcessor.ProcessRequest(common.ticketvalue, requestXmlDoc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Send errors are only logged; resp stays empty and is handled just below.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
            // No reply: the vehicle mileage validation text is appended between line breaks and
            // false is returned without saving a response file.
            if (resp == string.Empty)
            {
                statusMessage = statusMessage + "\n";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofVehicleMileage(this);
                statusMessage = statusMessage + "\n";
                return false;
            }
            XmlDocument result = new XmlDocument();
            result.LoadXml(resp);
            // For an error reply the message is split at periods, empty pieces dropped and each
            // piece ended with ".\n"; "Bad date. Retry." gives "Bad date.\n Retry.\n", then the
            // request ID follows.
            foreach (XmlNode ndResult in result.SelectNodes("/QBXML/QBXMLMsgsRs/VehicleMileageAddRs"))
            {
                if (ndResult.Attributes["statusSeverity"].Value == "Error")
                {
                    string requstID = ndResult.Attributes["requestID"] == null ? string.Empty : ndResult.Attributes["requestID"].Value;
                    foreach (string item in ndResult.Attributes["statusMessage"].Value.Split('.'))
                    {
                        if (item != "")
                        {
                            statusMessage = statusMessage + item + ".\n";
                        }
                    }
                    statusMessage = statusMessage + "The Error location is " + requstID;
                }
            }
            // When no VehicleMileageRet comes back, as on an error, TxnId keeps whatever it held
            // before.
            foreach (XmlNode node in result.SelectNodes("/QBXML/QBXMLMsgsRs/VehicleMileageAddRs/VehicleMileageRet"))
            {
                CommonUtilities.GetInstance().TxnId = node["TxnID"].InnerText;
            }
            // The response is stored next to the request file saved earlier.
            CommonUtilities.GetInstance().SaveResponseFile(resp, requestFile);
            // Success is judged on the raw reply text: any statusSeverity="Error" gives false,
            // while warnings and info count as success.
            return !resp.Contains("statusSeverity=\"Error\"");
        }
        #endregion
    }

    /// <summary>
    /// The trips read from a file.
    /// </summary>
    public class VehicleMileageQBEntryCollection : Collection<VehicleMileageQBEntry>
    {
    }
}
