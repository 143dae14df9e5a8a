/*
 * Models one employee as string fields and nested collections, serializes itself, and sends the
 * result to QuickBooks as a qbXML EmployeeAdd or EmployeeMod request. Both send methods follow the
 * same path: serialize to a timestamped temporary file, reload it to take the root's inner XML,
 * strip the REM collection wrappers by text replacement, and wrap the result in the QBXML
 * envelope. They then save the request through CommonUtilities, send it on a QuickBooks session
 * and parse the response. Shared state lives in the CommonUtilities singleton: the session tickets
 * and TxnId, which receives the returned ListID. The update method also needs a ListID and
 * EditSequence from the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using QuickBookEntities;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Only this element's children reach QuickBooks, because both send methods discard the root
    /// tag and use its inner XML.
    /// </summary>
    [XmlRoot("EmployeeQBEntry", Namespace = "", IsNullable = false)]
    public class EmployeeQBEntry
    {
        private string m_IsActive;
        private string m_Salutation;
        private string m_FirstName;
        private string m_MiddleName;
        private string m_LastName;
        /// <summary>
        /// A null reference here is left out of the serialized XML entirely, as with
        /// BillingRateRef.
        /// </summary>
        private SupervisorRef m_SupervisorRef;
        private string m_Department;
        private string m_Description;
        private string m_TargetBonus;
        /// <summary>
        /// Initialized empty rather than null, so serialization always writes an EmployeeAddressREM
        /// element, self-closing when the list is empty, which the send methods then remove.
        /// </summary>
        private Collection<EmployeeAddress> m_EmployeeAddress = new Collection<EmployeeAddress>();
        private string m_PrintAs;
        private string m_Phone;
        private string m_Mobile;
        private string m_Pager;
        private string m_PagerPIN;
        private string m_AltPhone;
        private string m_Fax;
        private string m_SSN;
        private string m_Email;
        private Collection<EmergencyContacts> m_EmergencyContacts = new Collection<EmergencyContacts>();
        private string m_EmployeeType;
        private string m_PartOrFullTime;
        private string m_Exempt;
        private string m_KeyEmployee;
        private string m_Gender;
        private string m_HiredDate;
        private string m_OriginalHireDate;
        private string m_AdjustedServiceDate;
        /// <summary>
        /// A public field rather than a property, but XmlSerializer writes public fields too, so it
        /// appears in the request like the other members.
        /// </summary>
        public ClassRef ClassRef;
        private string m_ReleasedDate;
        private string m_BirthDate;
        private string m_USCitizen;
        private string m_Ethnicity;
        private string m_Disabled;
        private string m_DisabilityDesc;
        private string m_OnFile;
        private string m_WorkAuthExpireDate;
        private string m_USVeteran;
        private string m_MilitaryStatus;
        private string m_AccountNumber;
        private string m_Notes;
        private BillingRateRef m_BillingRateRef;
        /// <summary>
        /// In the update request each item here is renamed EmployeePayrollInfoMod, and items left
        /// with no content are dropped.
        /// </summary>
        private Collection<EmployeePayrollInfo> m_EmployeePayrollInfo = new Collection<EmployeePayrollInfo>();
        public EmployeeQBEntry()
        {
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string Salutation
        {
            get { return m_Salutation; }
            set { m_Salutation = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string MiddleName
        {
            get { return m_MiddleName; }
            set { m_MiddleName = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public SupervisorRef SupervisorRef
        {
            get { return m_SupervisorRef; }
            set { m_SupervisorRef = value; }
        }
        
        public string Department
        {
            get { return m_Department; }
            set { m_Department = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string TargetBonus
        {
            get { return m_TargetBonus; }
            set { m_TargetBonus = value; }
        }

        [XmlArray("EmployeeAddressREM")]
        public Collection<EmployeeAddress> EmployeeAddress
        {
            get { return m_EmployeeAddress; }
            set { m_EmployeeAddress = value; }
        }

        public string PrintAs
        {
            get { return m_PrintAs; }
            set { m_PrintAs = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        public string Pager
        {
            get { return m_Pager; }
            set { m_Pager = value; }
        }

        public string PagerPIN
        {
            get { return m_PagerPIN; }
            set { m_PagerPIN = value; }
        }

        public string AltPhone
        {
            get { return m_AltPhone; }
            set { m_AltPhone = value; }
        }

        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        public string SSN
        {
            get { return m_SSN; }
            set { m_SSN = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        [XmlArray("EmergencyContactsREM")]
        public Collection<EmergencyContacts> EmergencyContacts
        {
            get { return m_EmergencyContacts; }
            set { m_EmergencyContacts = value; }
        }

        public string EmployeeType
        {
            get { return m_EmployeeType; }
            set { m_EmployeeType = value; }
        }

        public string PartOrFullTime
        {
            get { return m_PartOrFullTime; }
            set { m_PartOrFullTime = value; }
        }

        public string Exempt
        {
            get { return m_Exempt; }
            set { m_Exempt = value; }
        }

        public string KeyEmployee
        {
            get { return m_KeyEmployee; }
            set { m_KeyEmployee = value; }
        }

        public string Gender
        {
            get { return m_Gender; }
            set { m_Gender = value; }
        }

        public string HiredDate
        {
            get { return m_HiredDate; }
            set { m_HiredDate = value; }
        }

        public string OriginalHireDate
        {
            get { return m_OriginalHireDate; }
            set { m_OriginalHireDate = value; }
        }

        public string AdjustedServiceDate
        {
            get { return m_AdjustedServiceDate; }
            set { m_AdjustedServiceDate = value; }
        }

        public string ReleasedDate
        {
            get { return m_ReleasedDate; }
            set { m_ReleasedDate = value; }
        }

        public string BirthDate
        {
            get { return m_BirthDate; }
            set { m_BirthDate = value; }
        }

        public string USCitizen
        {
            get { return m_USCitizen; }
            set { m_USCitizen = value; }
        }

        public string Ethnicity
        {
            get { return m_Ethnicity; }
            set { m_Ethnicity = value; }
        }

        public string Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        public string DisabilityDesc
        {
            get { return m_DisabilityDesc; }
            set { m_DisabilityDesc = value; }
        }

        public string OnFile
        {
            get { return m_OnFile; }
            set { m_OnFile = value; }
        }

        public string WorkAuthExpireDate
        {
            get { return m_WorkAuthExpireDate; }
            set { m_WorkAuthExpireDate = value; }
        }

        public string USVeteran
        {
            get { return m_USVeteran; }
            set { m_USVeteran = value; }
        }

        public string MilitaryStatus
        {
            get { return m_MilitaryStatus; }
            set { m_MilitaryStatus = value; }
        }

        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public BillingRateRef BillingRateRef
        {
            get { return m_BillingRateRef; }
            set { m_BillingRateRef = value; }
        }

        [XmlArray("EmployeePayrollInfoREM")]
        public Collection<EmployeePayrollInfo> EmployeePayrollInfo
        {
            get { return m_EmployeePayrollInfo; }
            set { m_EmployeePayrollInfo = value; }
        }

        /// <summary>
        /// Sends this employee as an EmployeeAdd request and returns true only when a response came
        /// back with no Error severity in it. Messages are appended to statusMessage, never
        /// replaced. requestText receives the request XML, and AppName names the session when a new
        /// one is opened.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            
            // The temporary file is named from the startup folder plus the current tick count,
            // e.g. C:\Program Files (x86)\App\6380.xml, and is then moved under ProgramData by
            // path substitution.
            string codeBase = Application.StartupPath;
            string filename;
            filename = codeBase + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                // The (x86) form is tested first, because replacing plain Program Files in
                // C:\Program Files (x86)\App would give C:\ProgramData (x86)\App instead of
                // C:\ProgramData\App.
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            
            try
            {
                // Any exception while saving ends the method with false and a mapping error
                // appended to statusMessage. Nothing is sent.
                ObjectXMLSerializer<EmployeeQBEntry>.Save(this, filename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            // Reloading the file yields a root whose inner XML is the employee's child elements
            // without the EmployeeQBEntry tag. Load keeps no whitespace-only text by default, so
            // tags sit next to each other for the exact-text replacements below.
            XmlDocument oDoc = new XmlDocument();
            //Load the Xml file to Doc
            oDoc.Load(filename);

            string InnerXmlVal = oDoc.DocumentElement.InnerXml;
            // A fresh document is built for the request, since the loaded one is no longer needed
            // once its inner XML is held as a string.
            oDoc = new XmlDocument();
            try
            {
                // Deletion failures are ignored, so a leftover file does not stop the export.
                File.Delete(filename);
            }
            catch (Exception)
            {
            }
            
            //Inserting Required Process Instructions


            oDoc.AppendChild(oDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            // The declared qbXML version comes from CommonUtilities.SuportedVersion, so the
            // request uses whatever version that singleton holds.
            oDoc.AppendChild(oDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = oDoc.CreateElement("QBXML");
            oDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = oDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            // stopOnError makes QuickBooks stop processing the message set at the first failing
            // request.
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            XmlElement EmployeeAddRq = oDoc.CreateElement("EmployeeAddRq");
            qbXMLMsgsRq.AppendChild(EmployeeAddRq);

            //Inserting Employee 
            XmlElement Employee = oDoc.CreateElement("EmployeeAdd");
            EmployeeAddRq.AppendChild(Employee);

            // for remove unused aggregates
            InnerXmlVal = InnerXmlVal.Replace("<EmployeeAddressREM />", string.Empty);
            // Each REM wrapper is removed in three forms: self-closing for an empty list, and the
            // open and close tags around items. For example,
            // <EarningsREM><Earnings>..</Earnings></EarningsREM> becomes <Earnings>..</Earnings>.
            // Text values cannot match, because the serializer escapes < inside content.
            InnerXmlVal = InnerXmlVal.Replace("<EmployeeAddressREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmployeeAddressREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmployeePayrollInfoREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<VacationHoursREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<VacationHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</VacationHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SickHoursREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SickHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</SickHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EarningsREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EarningsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EarningsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmergencyContactsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<PrimaryContactREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<PrimaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</PrimaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SecondaryContactREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SecondaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</SecondaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsMod>", "<EmergencyContacts>");
            InnerXmlVal = InnerXmlVal.Replace("</EmergencyContactsMod>", "</EmergencyContacts>");


            // Assigning InnerXml parses the edited fragment into EmployeeAdd. If the replacements
            // left unbalanced tags this throws an XmlException, which this method does not catch.
            Employee.InnerXml = InnerXmlVal;
            // requestText is filled before sending, so the caller has the request text even when
            // the send fails or returns nothing.
            requestText = oDoc.OuterXml;
            string requestID = string.Empty;
            string responseData = string.Empty;
            
            try
            {
                // The ID returned here is handed to SaveResponseFile together with the response.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(oDoc);
                // When rdbdesktopbutton is set, the current session is ended and a new one begun
                // under AppName with qbFileOpenDoNotCare, and the new ticket is stored back in the
                // singleton before sending. Otherwise the request goes out on the existing
                // ticketvalue.
                if(TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, oDoc.OuterXml);
                }
                else
                {
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, oDoc.OuterXml);
                } 
                
            }
            catch (Exception ex)
            {
                // Send errors are only logged, and responseData stays empty, which the check after
                // finally turns into a false result with the validation message.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                
            }
            finally
            {
                // The finally block also runs after a logged exception, but with responseData
                // still empty it skips parsing.
                if (responseData != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    // LoadXml expects well-formed XML, and a parse failure here propagates out of
                    // the finally block.
                    outputXMLDoc.LoadXml(responseData);

                    XmlNodeList qbXMLResponseList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeAddRs");
                    foreach (XmlNode qbXMLResponse in qbXMLResponseList)
                    {

                        string statusSeverityData = string.Empty;
                        try
                        {
                            // A missing statusSeverity attribute throws a NullReferenceException,
                            // which is swallowed. The severity stays empty, so that response is
                            // not reported as an error here.
                            statusSeverityData = qbXMLResponse.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statusSeverityData == "Error")
                        {

                            string requestIDData = string.Empty;
                            try
                            {
                                // requestID is read the same tolerant way, and an empty value just
                                // gives an empty error location.
                                requestIDData = qbXMLResponse.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            // The status text is split on periods, and each nonempty piece is
                            // re-ended with a period and newline, while empty pieces add nothing.
                            // For example, "Name is empty. Check it." gives "Name is empty.\n
                            // Check it.\n".
                            string[] errormessage = qbXMLResponse.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string message in errormessage)
                            {
                                if (message != "")
                                {
                                    statusMessage = statusMessage + message + ".\n";
                                }
                                if (message == "")
                                {
                                    statusMessage = statusMessage + message;
                                }
                            }

                            // The location is the response's requestID attribute, not the local
                            // requestID returned by SaveRequestFile.
                            statusMessage = statusMessage + "The Error location is " + requestIDData;
                        }

                    }
                    XmlNodeList nodeList;
                    // Each returned EmployeeRet overwrites TxnId with its ListID, so the singleton
                    // ends up holding the last one. With no EmployeeRet, TxnId keeps its previous
                    // value.
                    nodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeAddRs/EmployeeRet");

                    foreach (XmlNode node in nodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    // The response is saved whenever one arrived, errors included.
                    CommonUtilities.GetInstance().SaveResponseFile(responseData, requestID);
                }
            }
            // An empty response means the send failed or returned nothing, and
            // ValidMessageofEmployee supplies the explanation text for this employee.
            if (responseData == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofEmployee(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // Success is judged on the raw response text: any statusSeverity="Error" anywhere
                // returns false, while any other severity still returns true.
                if (responseData.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Sends this employee as an EmployeeMod request for the record named by listID and
        /// editSequence. It uses the same file round trip, session handling and result rules as
        /// ExportToQuickBooks.
        /// </summary>
        public bool UpdateEmployeeInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {

            // Same temporary-file naming and ProgramData substitution as the add path.
            string codeBase = Application.StartupPath;
            string filename;
            filename = codeBase + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            try
            {
                if (filename.Contains("Program Files (x86)"))
                {
                    filename = filename.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    filename = filename.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            try
            {
                // Same serialization guard as the add path: a failure appends the mapping error
                // and returns false.
                ObjectXMLSerializer<EmployeeQBEntry>.Save(this, filename);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            XmlDocument oDoc = new XmlDocument();
            //Load the Xml file to Doc
            oDoc.Load(filename);

            string InnerXmlVal = oDoc.DocumentElement.InnerXml;
            oDoc = new XmlDocument();
            // Here deletion is not wrapped, so a failure to delete throws out of the method before
            // any request is built.
            File.Delete(filename);
            
            //Inserting Required Process Instructions


            oDoc.AppendChild(oDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            oDoc.AppendChild(oDoc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement qbXML = oDoc.CreateElement("QBXML");
            oDoc.AppendChild(qbXML);
            XmlElement qbXMLMsgsRq = oDoc.CreateElement("QBXMLMsgsRq");
            qbXML.AppendChild(qbXMLMsgsRq);
            qbXMLMsgsRq.SetAttribute("onError", "stopOnError");
            // The variable keeps the add-path name but holds an EmployeeModRq element.
            XmlElement EmployeeAddRq = oDoc.CreateElement("EmployeeModRq");
            qbXMLMsgsRq.AppendChild(EmployeeAddRq);

            //Inserting Employee 
            XmlElement Employee = oDoc.CreateElement("EmployeeMod");
            EmployeeAddRq.AppendChild(Employee);

            // for remove unused aggregates
            InnerXmlVal = InnerXmlVal.Replace("<EmployeeAddressREM />", string.Empty);
            // Wrapper removal matches the add path and must come first, because only after
            // EarningsREM, SickHoursREM and VacationHoursREM are gone can an item with no data
            // collapse to an empty EmployeePayrollInfo pair.
            InnerXmlVal = InnerXmlVal.Replace("<EmployeeAddressREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmployeeAddressREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmployeePayrollInfoREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<VacationHoursREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<VacationHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</VacationHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SickHoursREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SickHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</SickHoursREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EarningsREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EarningsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EarningsREM>", string.Empty);
            // Payroll items are renamed EmployeePayrollInfoMod for the modify request. The
            // open-tag pattern has no space, so a self-closing <EmployeePayrollInfo /> is left as
            // it is and removed by a later replacement.
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfo>", "<EmployeePayrollInfoMod>");
            InnerXmlVal = InnerXmlVal.Replace("</EmployeePayrollInfo>", "</EmployeePayrollInfoMod>");
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfo />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoMod />", string.Empty);
            // Removes an item whose content vanished. For example,
            // <EmployeePayrollInfo><EarningsREM /><SickHoursREM /><VacationHoursREM
            // /></EmployeePayrollInfo> with null strings becomes
            // <EmployeePayrollInfo></EmployeePayrollInfo>, then
            // <EmployeePayrollInfoMod></EmployeePayrollInfoMod>, and then nothing.
            InnerXmlVal = InnerXmlVal.Replace("<EmployeePayrollInfoMod></EmployeePayrollInfoMod>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</EmergencyContactsREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<PrimaryContactREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<PrimaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</PrimaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SecondaryContactREM />", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<SecondaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("</SecondaryContactREM>", string.Empty);
            InnerXmlVal = InnerXmlVal.Replace("<EmergencyContactsMod>", "<EmergencyContacts>");
            InnerXmlVal = InnerXmlVal.Replace("</EmergencyContactsMod>", "</EmergencyContacts>");

            // The edited fragment becomes EmployeeMod's children, and, as on the add path,
            // unbalanced tags would make this throw.
            Employee.InnerXml = InnerXmlVal;
            // requestText is captured before ListID and EditSequence are inserted, so it holds the
            // request without those two elements.
            requestText = oDoc.OuterXml;
            // ListID goes in as the first child and EditSequence right after it. If EmployeeMod
            // has no children, FirstChild is null and InsertBefore appends ListID at the end,
            // which still leaves it first.
            XmlNode FirstEmployeeElementYouCome = oDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EmployeeModRq/EmployeeMod").FirstChild;
            XmlElement childElemListID = oDoc.CreateElement("ListID");
            XmlElement childElemEditSequence = oDoc.CreateElement("EditSequence");
            oDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EmployeeModRq/EmployeeMod").InsertBefore(childElemListID, FirstEmployeeElementYouCome).InnerText = listID;
            oDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/EmployeeModRq/EmployeeMod").InsertAfter(childElemEditSequence, childElemListID).InnerText = editSequence;
            string requestID = string.Empty;
            string responseData = string.Empty;

            

            try
            {
                // From here the send, response parsing and result follow the add path, with
                // EmployeeModRs in place of EmployeeAddRs.
                requestID = CommonUtilities.GetInstance().SaveRequestFile(oDoc);
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, oDoc.OuterXml);
                }
                else
                {
                    responseData = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, oDoc.OuterXml);
                } 
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
                
            }
            finally
            {
                if (responseData != string.Empty)
                {
                    XmlDocument outputXMLDoc = new XmlDocument();
                    outputXMLDoc.LoadXml(responseData);

                    // Only EmployeeModRs elements are checked for severity here, while the final
                    // result still scans the whole response text.
                    XmlNodeList qbXMLResponseList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeModRs");
                    foreach (XmlNode qbXMLResponse in qbXMLResponseList)
                    {

                        string statusSeverityData = string.Empty;
                        try
                        {
                            statusSeverityData = qbXMLResponse.Attributes["statusSeverity"].Value.ToString();
                        }
                        catch
                        {
                        }
                        if (statusSeverityData == "Error")
                        {

                            string requestIDData = string.Empty;
                            try
                            {
                                requestIDData = qbXMLResponse.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {
                            }
                            string[] errormessage = qbXMLResponse.Attributes["statusMessage"].Value.ToString().Split('.');
                            foreach (string message in errormessage)
                            {
                                if(message != "")
                                {
                                    statusMessage = statusMessage + message+".\n";
                                }
                                if (message == "")
                                {
                                    statusMessage = statusMessage + message;
                                }
                            }

                            statusMessage = statusMessage + "The Error location is " + requestIDData;
                        }

                    }
                    XmlNodeList nodeList;
                    // A modify response also carries EmployeeRet, and its ListID overwrites TxnId
                    // just as on the add path.
                    nodeList = outputXMLDoc.SelectNodes("/QBXML/QBXMLMsgsRs/EmployeeModRs/EmployeeRet");

                    foreach (XmlNode node in nodeList)
                    {
                        CommonUtilities.GetInstance().TxnId = node["ListID"].InnerText;
                    }
                    CommonUtilities.GetInstance().SaveResponseFile(responseData, requestID);
                }
            }
            if (responseData == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofEmployee(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else
            {
                // Same text-based rule as the add path: any Error severity in the response makes
                // the update return false.
                if (responseData.Contains("statusSeverity=\"Error\""))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
