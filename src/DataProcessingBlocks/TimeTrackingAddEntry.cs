/*
 * Represents one time-tracking record that is serialized to XML and sent to QuickBooks as either
 * an add or a modify request. Each export method serializes the entry to a temporary file, reads
 * back the child elements, deletes the file and wraps those elements in a QBXML envelope. The
 * request goes through the shared CommonUtilities instance, either on a freshly begun session or
 * with a stored ticket, depending on a static flag on TransactionImporter. Errors in the response
 * are appended to statusMessage and the returned TxnID is stored on CommonUtilities. The methods
 * return true only when a response arrived and it contains no error severity.
 */
using System;
using System.IO;
using System.Xml;
using QuickBookEntities;
using System.Xml.Serialization;
using Interop.QBXMLRP2Lib;
using DataProcessingBlocks;
using TransactionImporter;

namespace DataProcessingBlocks
{
	/// <summary>
	/// 
	///Entry for a provider for a specified dat e and range of hours worked. 
	///This entry is used by a timer to calculate the number of hours/items worked.
	/// </summary>
	[XmlRootAttribute("TimeTrackingAddEntry", Namespace = "", IsNullable = false)]
	public class TimeTrackingAddEntry
	{


		#region Private Members

		/// <summary>
		/// Excluded from the serialized request because the TxnID property carries XmlIgnore.
		/// </summary>
		private String m_TxnID;
		/// <summary>
		/// Kept as raw text; the TxnDate getter hides it when it is unset or is not a date later
		/// than DateTime.MinValue.
		/// </summary>
		private String m_TxnDate;
		private EntityRef m_EntityRef;
		private CustomerRef m_CustomerRef;
		private ItemServiceRef m_ItemServiceRef;
		private String m_Duration;
		private ClassRef m_ClassRef;
		private PayrollItemWageRef m_PayrollItemWageRef;
		private String m_Notes;
		private String m_BillableStatus;
        private String m_IsBillable;
        /// <summary>
        /// Not serialized; the collection's FindTimeTrackingAddEntry matches entries by the day of
        /// this value.
        /// </summary>
        private DateTime m_TimeTrackingDate;
		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public TimeTrackingAddEntry()
		{
		}
		#endregion
		#region Public Properties

		/// <summary>
		/// TxnID  of  TimeTrackingAdd
		/// </summary>
		[XmlIgnoreAttribute()]
		public String TxnID
		{
			get { return m_TxnID; }
			set { m_TxnID = value; }
		}
		/// <summary>
		/// TxnDate  of  TimeTrackingAdd
		/// </summary>

		public String TxnDate
		{
			get
			{
				try
				{
                    // Convert.ToDateTime turns null into DateTime.MinValue, so an unset date
                    // yields null, and text such as "abc" throws and also yields null, which lets
                    // XmlSerializer leave the element out of the request.
                    if (Convert.ToDateTime(m_TxnDate) > DateTime.MinValue)
						return Convert.ToString(m_TxnDate);
					else
						return null;
				}
				catch
				{
					return null;
				}

			}
			set { m_TxnDate = value; }
		}
		/// <summary>
		/// EntityRef  of  TimeTrackingAdd
		/// </summary>

		public EntityRef EntityRef
		{
			get { return m_EntityRef; }
			set { m_EntityRef = value; }
		}
		/// <summary>
		/// CustomerRef  of  TimeTrackingAdd
		/// </summary>

		public CustomerRef CustomerRef
		{
			get { return m_CustomerRef; }
			set { m_CustomerRef = value; }
		}
		/// <summary>
		/// ItemServiceRef  of  TimeTrackingAdd
		/// </summary>

		public ItemServiceRef ItemServiceRef
		{
			get { return m_ItemServiceRef; }
			set { m_ItemServiceRef = value; }
		}
		/// <summary>
		/// Duration  of  TimeTrackingAdd
		/// </summary>

		public String Duration
		{
			get { return m_Duration; }
			set { m_Duration = value; }
		}
		/// <summary>
		/// ClassRef  of  TimeTrackingAdd
		/// </summary>

		public ClassRef ClassRef
		{
			get { return m_ClassRef; }
			set { m_ClassRef = value; }
		}
		/// <summary>
		/// PayrollItemWageRef  of  TimeTrackingAdd
		/// </summary>

		public PayrollItemWageRef PayrollItemWageRef
		{
			get { return m_PayrollItemWageRef; }
			set { m_PayrollItemWageRef = value; }
		}
		/// <summary>
		/// Notes  of  TimeTrackingAdd
		/// </summary>

		public String Notes
		{
			get { return m_Notes; }
			set { m_Notes = value; }
		}
		/// <summary>
		/// BillableStatus  of  TimeTrackingAdd
		/// </summary>

		public String BillableStatus
		{
			get { return m_BillableStatus; }
			set { m_BillableStatus = value; }
		}
        /// <summary>
        /// IsBillable  of  TimeTrackingAdd
        /// </summary>

        public String IsBillable
        {
            get { return m_IsBillable; }
            set { m_IsBillable = value; }
        }
		/// <summary>
		/// TimeTrackingDate  of  TimeTrackingAdd
		/// </summary>
		[XmlIgnoreAttribute()]
        public DateTime TimeTrackingDate
		{
			// Every branch returns the stored value unchanged.
			get
			{
				try
				{
					if (Convert.ToDateTime(m_TimeTrackingDate) <= DateTime.MinValue)
						return m_TimeTrackingDate;
                    return m_TimeTrackingDate;
				}
				catch
				{
					return m_TimeTrackingDate;
				}

			}
			set { m_TimeTrackingDate = value; }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Export Data to QuickBooks.
		/// </summary>
		public Boolean ExportToQuickBooks(ref String statusMessage, ref String requestText, int rowcount, string AppName)
		{
			// The temporary file name is the current tick count, so two calls in the same tick
			// would share a path.
			String filePath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The path under Program Files is moved to ProgramData, for example "C:\Program
                // Files (x86)\App\1.xml" becomes "C:\ProgramData\App\1.xml"; the x86 check runs
                // first because the plain replacement alone would leave "C:\ProgramData
                // (x86)\App\1.xml".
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
			try
			{
				// When serialization fails, nothing is sent, a mapping message is appended and the
				// method returns false.
				ObjectXMLSerializer<TimeTrackingAddEntry>.Save(this, filePath);
			}
			catch
			{

				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
				return false;
			}
			XmlDocument inputXmlDoc = new XmlDocument();
			inputXmlDoc.Load(filePath);
            // Only the child elements of the serialized root are kept; the document is then
            // replaced and the temporary file deleted, so the copy on disk lasts just for this
            // step.
            var inputXMLDocInnerXml = inputXmlDoc.DocumentElement.InnerXml;
            inputXmlDoc = new XmlDocument();
            File.Delete(filePath);
			// The envelope is built in order: an ISO-8859-1 declaration, a qbxml processing
			// instruction carrying the supported version, then QBXML and QBXMLMsgsRq, with
			// stopOnError set so processing halts at the first failing request.
			inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
			inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
			XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
			inputXmlDoc.AppendChild(qbXML);
			XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
			qbXML.AppendChild(qbXMLMsgsRq);
			qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
			XmlElement timeTrackingAddRq = inputXmlDoc.CreateElement("TimeTrackingAddRq");
			qbXMLMsgsRq.AppendChild(timeTrackingAddRq);
			XmlElement timeTrackingAdd = inputXmlDoc.CreateElement("TimeTrackingAdd");
			timeTrackingAddRq.AppendChild(timeTrackingAdd);
            // The serialized property elements become the children of TimeTrackingAdd.
            timeTrackingAdd.InnerXml = inputXMLDocInnerXml;
			// The requestID carries the source row so that a response error can name it, for
			// example rowcount 5 gives "Row Number : 5".
			timeTrackingAddRq.SetAttribute("requestID", "Row Number : " + rowcount.ToString());
			// Taken after requestID is set, so the caller receives the complete request text.
			requestText = inputXmlDoc.OuterXml;
			String cleanStrseq = string.Empty;
			string resBody = string.Empty;
            try
            {
                // The value returned here is passed to SaveResponseFile together with the response
                // further down.
                cleanStrseq = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                // With the flag set, the current session is ended and a new one begun under
                // AppName before each request; otherwise the stored ticketvalue is used as it is.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resBody = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    resBody = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
                }
            }

            catch (Exception exc)
            {
                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
			finally
			{
				// The finally block runs whether or not the send threw, but it parses the response
				// only when one actually arrived.
				if (resBody != String.Empty)
				{
					XmlDocument newxmldoc = new XmlDocument();
					newxmldoc.LoadXml(resBody);
					foreach (XmlNode statnote in newxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/TimeTrackingAddRs"))
					{
						if (statnote.Attributes["statusSeverity"].Value.ToString() == "Error")
						{
							string rowNumber = string.Empty;
							try
							{
								// requestID is optional here; when it is missing, the location
								// stays empty.
								rowNumber = statnote.Attributes["requestID"].Value.ToString();
							}
							catch
							{

							}

							string error1 = statnote.Attributes["statusMessage"].Value.ToString();
							// Splitting on periods puts each sentence on its own line, for example
							// "Bad date. Check it." gives "Bad date", " Check it" and "",
							// producing "Bad date.\n Check it.\n", while empty pieces add nothing.
							var getMessage = error1.Split('.');
							foreach (String mssg in getMessage)
							{
								if (mssg != "")
									statusMessage = statusMessage + mssg + ".\n";
								if (mssg == "")
									statusMessage = statusMessage + mssg;
							}
							statusMessage = statusMessage + "The Error location is " + rowNumber;

						}
					}
					foreach (XmlNode Txn in newxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/TimeTrackingAddRs/TimeTrackingRet"))
					{
						// If several TimeTrackingRet nodes come back, the last TxnID overwrites
						// the earlier ones.
						CommonUtilities.GetInstance().TxnId = Txn["TxnID"].InnerText;
					}
					// The response is saved only when it is non-empty.
					CommonUtilities.GetInstance().SaveResponseFile(resBody, cleanStrseq);
				}

			}
			// An empty response means the send failed or returned nothing, so a validation message
			// built from this entry is appended instead.
			if (resBody == String.Empty)
			{
				statusMessage = statusMessage + "\n ";
				statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTimeTracking(this);
				statusMessage = statusMessage + "\n ";
				return false;
			}
			// Success is judged by a text search of the raw response: any error severity gives
			// false, while other severities count as success.
			if (resBody.Contains("statusSeverity=\"Error\""))
				return false;
			else
				return true;
		}
		/// <summary>
		/// Sends the same serialized fields as a TimeTrackingMod aimed at txnID with editSequence,
		/// following the same file, envelope, session and response steps as ExportToQuickBooks, but
		/// without a requestID attribute.
		/// </summary>
		public Boolean UpdateTimeTrackingInQuickBooks(ref String statusMessage, ref String requestText, int rowcount, String AppName, String txnID, String editSequence)
		{
			String filePath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + DateTime.Now.Ticks.ToString() + ".xml";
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

            try
            {
                ObjectXMLSerializer<TimeTrackingAddEntry>.Save(this, filePath);
            }
            catch
            {

                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application cannot send data to QuickBooks.";
                return false;
            }
            XmlDocument inputXmlDoc = new XmlDocument();
            inputXmlDoc.Load(filePath);
            var inputXMLDocInnerXml = inputXmlDoc.DocumentElement.InnerXml;
            inputXmlDoc = new XmlDocument();
            File.Delete(filePath);
            inputXmlDoc.AppendChild(inputXmlDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            inputXmlDoc.AppendChild(inputXmlDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = inputXmlDoc.CreateElement("QBXML");
            inputXmlDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = inputXmlDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement timeTrackingModRq = inputXmlDoc.CreateElement("TimeTrackingModRq");
            qbXMLMsgsRq.AppendChild(timeTrackingModRq);
            XmlElement timeTrackingMod = inputXmlDoc.CreateElement("TimeTrackingMod");
            timeTrackingModRq.AppendChild(timeTrackingMod);
            // Any TimeTrackingAdd tags within the serialized fields are renamed so that they fit
            // inside the modify element.
            inputXMLDocInnerXml = inputXMLDocInnerXml.Replace("<TimeTrackingAdd>", "<TimeTrackingMod>");
            inputXMLDocInnerXml = inputXMLDocInnerXml.Replace("</TimeTrackingAdd>", "</TimeTrackingMod>");
            timeTrackingMod.InnerXml = inputXMLDocInnerXml;
            // requestText holds the request as it stands at this point, before TxnID and
            // EditSequence are inserted below.
            requestText = inputXmlDoc.OuterXml;
            // TxnID goes in before the first field and EditSequence directly after it, so the
            // modify element starts with those two; if there are no fields, the null reference
            // makes InsertBefore append instead.
            var node = inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TimeTrackingModRq/TimeTrackingMod").FirstChild;
            var docNode = inputXmlDoc.CreateElement("TxnID");//Create node
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TimeTrackingModRq/TimeTrackingMod")
            .InsertBefore(docNode, node).InnerText = txnID; //Set value

            var docNode1 = inputXmlDoc.CreateElement("EditSequence");//Create node
            inputXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/TimeTrackingModRq/TimeTrackingMod")
            .InsertAfter(docNode1, docNode).InnerText = editSequence; //Set value
            String cleanStrseq = string.Empty;
            string resBody = string.Empty;
            try
            {
                // As in the add path, this return value is passed on to SaveResponseFile.
                cleanStrseq = CommonUtilities.GetInstance().SaveRequestFile(inputXmlDoc);
                // Session handling follows the same flag as ExportToQuickBooks.
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    resBody = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, inputXmlDoc.OuterXml);
                }
                else
                {
                    resBody = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, inputXmlDoc.OuterXml);
                }
            }
            catch (Exception exc)
            {

                CommonUtilities.WriteErrorLog(exc.Message);
                CommonUtilities.WriteErrorLog(exc.StackTrace);
            }
            finally
            {
                if (resBody != String.Empty)
                {
                    XmlDocument newxmldoc = new XmlDocument();
                    newxmldoc.LoadXml(resBody);
                    foreach (XmlNode statnote in newxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/TimeTrackingModRs"))
                    {
						// Unlike the add path, a missing statusSeverity leaves status empty, and
						// the node is skipped instead of throwing.
						string status = string.Empty;
						try
						{
                    status = statnote.Attributes["statusSeverity"].Value.ToString();
						}
						catch
						{

						}
                    if (status == "Error")
                    {
						string rowNumber = string.Empty;
						try
						{
                        rowNumber = statnote.Attributes["requestID"].Value.ToString();
						}
						catch
						{

						}
                        string error1 = statnote.Attributes["statusMessage"].Value.ToString();
                        // The same period split as in ExportToQuickBooks, with each non-empty
                        // sentence on its own line.
                        var getMessage = error1.Split('.');
                        foreach (String mssg in getMessage)
                        {
                            if (mssg != "")
                                statusMessage = statusMessage + mssg + ".\n";
                            if (mssg == "")
                                statusMessage = statusMessage + mssg;
                        }
                        // rowNumber is usually empty here, because this request sets no requestID.
                        statusMessage = statusMessage + "The Error location is " + rowNumber;
                    }
                }
                foreach (XmlNode Txn in newxmldoc.SelectNodes("/QBXML/QBXMLMsgsRs/TimeTrackingModRs/TimeTrackingRet"))
					{
						// The last returned TxnID is the one kept.
						CommonUtilities.GetInstance().TxnId = Txn["TxnID"].InnerText;
					}
					CommonUtilities.GetInstance().SaveResponseFile(resBody, cleanStrseq);
				}
            
            }
            // With no response, the validation message for this entry is appended and false is
            // returned.
            if (resBody == String.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofTimeTracking(this);
			statusMessage = statusMessage + "\n ";
			return false;
		}
		// Any error severity anywhere in the response makes the update report failure.
		if (resBody.Contains("statusSeverity=\"Error\""))
			return false;
		else
			return true;
	}
	#endregion


}
}
