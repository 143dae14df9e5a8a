/*
 * Holds one vendor record as XML-serializable properties and sends it to QuickBooks as a qbXML
 * VendorAdd or VendorMod request. Each send method does the same steps in order. It serializes the
 * object to a temporary file, reads back the child elements of its root and deletes the file. It
 * wraps those elements in a new QBXML/QBXMLMsgsRq envelope whose version comes from
 * CommonUtilities, then sends it through the shared QBRequestProcessor, using either a freshly
 * begun session or the stored ticket. Error statuses in the response are appended to the caller's
 * statusMessage, and the returned ListID goes to CommonUtilities.TxnId.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using Interop.QBXMLRP2Lib;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The root element name only matters for the temporary file: both send methods take the root's
    /// InnerXml, so only the child elements reach QuickBooks.
    /// </summary>
    [XmlRoot("VendorQBEntry", Namespace = "", IsNullable = false)]
    public class VendorQBEntry
    {
        /// <summary>
        /// Scalar values, including flags, amounts and dates, are kept as strings and written
        /// verbatim; a null string property is left out of the serialized XML, so fields never set
        /// never appear in the request.
        /// </summary>
        private string m_Name;
        private string m_IsActive;
        private string m_CompanyName;
        private string m_Salutation;
        private string m_FirstName;
        private string m_MiddleName;
        private string m_LastName;

        //ClassRef
        private ClassRef m_ClassRef;
        //VendorAddress
        private Collection<VendorAddress> m_VendorAddress = new Collection<VendorAddress>();
        /// <summary>
        /// Phone, Fax and Email are sent when adding a vendor but are removed from modify requests
        /// by UpdateVendorInQuickBooks.
        /// </summary>
        private string m_Phone;
        private string m_AltPhone;
        private string m_Fax;
        private string m_Email;
        private string m_Contact;
        private string m_AltContact;
        private string m_NameOnCheck;
        private string m_AccountNumber;
        private string m_Notes;
      
        //VendorType
        private VendorTypeRef m_VendorTypeRef;
        //Terms
        private TermsRef m_TermRef;
        /// <summary>
        /// CreditLimit and OpenBalance go out as whatever text the caller stored, with no number
        /// formatting applied here; OpenBalance and OpenBalanceDate are removed from modify
        /// requests.
        /// </summary>
        private string m_CreditLimit;
        private string m_VendorTaxIdent;
        private string m_IsVendorEligibleFor1099;
        private string m_OpenBalance;
        private string m_OpenBalanceDate;
        //BillingRate
        private BillingRateRef m_BillingRateRef;
        private string m_ExternalGUID;
        //Tax info
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        /// <summary>
        /// None of these sales-tax fields is filtered out of either request; each is sent whenever
        /// it is non-null.
        /// </summary>
        private string m_SalesTaxCountry;
        private string m_IsSalesTaxAgency;
        private SalesTaxReturnRef m_SalesTaxReturnRef;
        private string m_TaxRegistrationNumber;
        private string m_ReportingPeriod;
        private string m_IsTaxTrackedOnPurchases;
        private TaxOnPurchasesAccountRef m_TaxOnPurchasesAccountRef;
        private string m_IsTaxTrackedOnSales;
        private TaxOnSalesAccountRef m_TaxOnSalesAccountRef;
        private string m_IsTaxOnTax;
        private PrefillAccountRef m_PrefillAccountRef;
        //CurrencyRef
        private CurrencyRef m_CurrencyRef;

        /// <summary>
        /// XmlSerializer, whose attributes this class carries, needs a public parameterless
        /// constructor to handle the type.
        /// </summary>
        public VendorQBEntry()
        {
        }

        /// <summary>
        /// XmlSerializer writes these properties in declaration order, so the order of the members
        /// below sets the element order inside VendorAdd and VendorMod; moving a property changes
        /// the request.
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

        public string IsActive
        {
            get
            {
                return this.m_IsActive;
            }
            set
            {
                this.m_IsActive = value;
            }
        }

        public string CompanyName
        {
            get
            {
                return this.m_CompanyName;
            }
            set
            {
                this.m_CompanyName = value;
            }
        }

        public string Salutation
        {
            get
            {
                return this.m_Salutation;
            }
            set
            {
                this.m_Salutation = value;
            }
        }

        public string FirstName
        {
            get
            {
                return this.m_FirstName;
            }
            set
            {
                this.m_FirstName = value;
            }
        }

        public string MiddleName
        {
            get
            {
                return this.m_MiddleName;
            }
            set
            {
                this.m_MiddleName = value;
            }
        }

        public string LastName
        {
            get
            {
                return this.m_LastName;
            }
            set
            {
                this.m_LastName = value;
            }
        }

        /// <summary>
        /// Reference-typed properties such as ClassRef are serialized as nested elements under the
        /// property name; a null reference is omitted entirely.
        /// </summary>
        public ClassRef ClassRef
        {
            get
            {
                return this.m_ClassRef;
            }
            set
            {
                this.m_ClassRef = value;
            }
        }

        /// <summary>
        /// XmlArray wraps the addresses in a VendorAddressREM element, and an empty collection
        /// still produces &lt;VendorAddressREM /&gt;; both send methods strip those wrapper tags so
        /// each VendorAddress element sits directly under VendorAdd or VendorMod.
        /// </summary>
        [XmlArray("VendorAddressREM")]
        public Collection<VendorAddress> VendorAddress
        {
            get
            {
                return this.m_VendorAddress;
            }
            // Assigning null replaces the initialized empty collection; the serializer then writes
            // no wrapper, and the tag replacements find nothing to remove.
            set
            {
                this.m_VendorAddress = value;
            }
        }

        public string Phone
        {
            get
            {
                return this.m_Phone;
            }
            set
            {
                this.m_Phone = value;
            }
        }

        public string AltPhone
        {
            get
            {
                return this.m_AltPhone;
            }
            set
            {
                this.m_AltPhone = value;
            }
        }

        public string Fax
        {
            get
            {
                return this.m_Fax;
            }
            set
            {
                this.m_Fax = value;
            }
        }
        public string Email
        {
            get
            {
                return this.m_Email;
            }
            set
            {
                this.m_Email = value;
            }
        }
        public string Contact
        {
            get
            {
                return this.m_Contact;
            }
            set
            {
                this.m_Contact = value;
            }
        }

        public string AltContact
        {
            get
            {
                return this.m_AltContact;
            }
            set
            {
                this.m_AltContact = value;
            }
        }

        public string NameOnCheck
        {
            get
            {
                return this.m_NameOnCheck;
            }
            set
            {
                this.m_NameOnCheck = value;
            }
        }

        public string AccountNumber
        {
            get
            {
                return this.m_AccountNumber;
            }
            set
            {
                this.m_AccountNumber = value;
            }
        }

        public string Notes
        {
            get
            {
                return this.m_Notes;
            }
            set
            {
                this.m_Notes = value;
            }
        }

        public VendorTypeRef VendorTypeRef
        {
            get
            {
                return this.m_VendorTypeRef;
            }
            set
            {
                this.m_VendorTypeRef = value;
            }
        }

        /// <summary>
        /// The backing field is m_TermRef, but the element name comes from the property, so it
        /// serializes as TermsRef.
        /// </summary>
        public TermsRef TermsRef
        {
            get
            {
                return this.m_TermRef;
            }
            set
            {
                this.m_TermRef = value;
            }
        }
        public string CreditLimit
        {
            get
            {
                return this.m_CreditLimit;
            }
            set
            {
                this.m_CreditLimit = value;
            }
        }

        public string VendorTaxIdent
        {
            get
            {
                return this.m_VendorTaxIdent;
            }
            set
            {
                this.m_VendorTaxIdent = value;
            }
        }
        public string IsVendorEligibleFor1099
        {
            get
            {
                return this.m_IsVendorEligibleFor1099;
            }
            set
            {
                this.m_IsVendorEligibleFor1099 = value;
            }
        }
        public string OpenBalance
        {
            get
            {
                return this.m_OpenBalance;
            }
            set
            {
                this.m_OpenBalance = value;
            }
        }

        public string OpenBalanceDate
        {
            get
            {
                return this.m_OpenBalanceDate;
            }
            set
            {
                this.m_OpenBalanceDate = value;
            }
        }
        public BillingRateRef BillingRateRef
        {
            get
            {
                return this.m_BillingRateRef;
            }
            set
            {
                this.m_BillingRateRef = value;
            }
        }

        public string ExternalGUID
        {
            get
            {
                return this.m_ExternalGUID;
            }
            set
            {
                this.m_ExternalGUID = value;
            }
        }

        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return this.m_SalesTaxCodeRef;
            }
            set
            {
                this.m_SalesTaxCodeRef = value;
            }
        }
        public string SalesTaxCountry
        {
            get
            {
                return this.m_SalesTaxCountry;
            }
            set
            {
                this.m_SalesTaxCountry = value;
            }
        }
        public string IsSalesTaxAgency
        {
            get
            {
                return this.m_IsSalesTaxAgency;
            }
            set
            {
                this.m_IsSalesTaxAgency = value;
            }
        }

        public SalesTaxReturnRef SalesTaxReturnRef
        {
            get
            {
                return this.m_SalesTaxReturnRef;
            }
            set
            {
                this.m_SalesTaxReturnRef = value;
            }
        }

        public string TaxRegistrationNumber
        {
            get
            {
                return this.m_TaxRegistrationNumber;
            }
            set
            {
                this.m_TaxRegistrationNumber = value;
            }
        }

        public string ReportingPeriod
        {
            get
            {
                return this.m_ReportingPeriod;
            }
            set
            {
                this.m_ReportingPeriod = value;
            }
        }

        public string IsTaxTrackedOnPurchases
        {
            get
            {
                return this.m_IsTaxTrackedOnPurchases;
            }
            set
            {
                this.m_IsTaxTrackedOnPurchases = value;
            }
        }

        public TaxOnPurchasesAccountRef TaxOnPurchasesAccountRef
        {
            get
            {
                return this.m_TaxOnPurchasesAccountRef;
            }
            set
            {
                this.m_TaxOnPurchasesAccountRef = value;
            }
        }

        public string IsTaxTrackedOnSales
        {
            get
            {
                return this.m_IsTaxTrackedOnSales;
            }
            set
            {
                this.m_IsTaxTrackedOnSales = value;
            }
        }

        public TaxOnSalesAccountRef TaxOnSalesAccountRef
        {
            get
            {
                return this.m_TaxOnSalesAccountRef;
            }
            set
            {
                this.m_TaxOnSalesAccountRef = value;
            }
        }
        public string IsTaxOnTax
        {
            get
            {
                return this.m_IsTaxOnTax;
            }
            set
            {
                this.m_IsTaxOnTax = value;
            }
        }

        public PrefillAccountRef PrefillAccountRef
        {
            get
            {
                return this.m_PrefillAccountRef;
            }
            set
            {
                this.m_PrefillAccountRef = value;
            }
        }

        public CurrencyRef CurrencyRef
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

        /// <summary>
        /// Adds the vendor. statusMessage is appended to and never reset, requestText receives the
        /// full qbXML request, and AppName is used only when a new session is begun. Returns true
        /// only when QuickBooks answered and the response text contains no statusSeverity="Error".
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            //Geting created filepath path
            string path = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml"; 
            try
            {
                // Moves the temporary file out of the install folder, for example C:\Program Files
                // (x86)\App\<ticks>.xml becomes C:\ProgramData\App\<ticks>.xml. The (x86) form is
                // tested first because replacing only "Program Files" would leave "ProgramData
                // (x86)"; a path with neither is used unchanged.
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");  
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch
            { }
            // If serialization throws, nothing is sent: a mapping error is appended and the method
            // returns false before any file is read.
            try
            {
            //Storing Object into file
             ObjectXMLSerializer<VendorQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
             //Loading memory from file
             XmlDocument doc = new XmlDocument();
             // Load is outside any try, so a failure to read the temporary file propagates to the
             // caller.
             doc.Load(path);
            
             // The root's InnerXml is the sequence of property elements without the VendorQBEntry
             // wrapper, ready to become the body of VendorAdd.
             string sXMLBuffer = doc.DocumentElement.InnerXml;

             // The variable is reused for the request document, so the serialized copy is dropped
             // once its text is in sXMLBuffer.
             doc = new XmlDocument();

             try
             {
                 // The temporary file is deleted as soon as its content is in memory; a failed
                 // delete is ignored and leaves the file on disk.
                 File.Delete(path);
             }
             catch (Exception ex)
             { }

             //XML declaration
             doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

             //Create qbxml Node as root node.
             doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

             //Create QBXML Node as parent node
             XmlElement outerNode = doc.CreateElement("QBXML");
             doc.AppendChild(outerNode);

             // onError=stopOnError makes QuickBooks stop the message set at the first failing
             // request; this envelope carries a single request.
             XmlElement innerNode = doc.CreateElement("QBXMLMsgsRq");
             outerNode.AppendChild(innerNode);
             //Appending attribute to QBXMLMsgsRq node
             innerNode.SetAttribute("onError", "stopOnError");

             //Create QBXML Message Node
             XmlElement addVendorRq = doc.CreateElement("VendorAddRq");
             innerNode.AppendChild(addVendorRq);

             XmlElement customerAdd = doc.CreateElement("VendorAdd");
             addVendorRq.AppendChild(customerAdd);

             // Plain text replacement covers both the empty-element form and the open/close pair,
             // so the VendorAddress children become siblings of the other vendor fields.
             sXMLBuffer = sXMLBuffer.Replace("<VendorAddressREM />", string.Empty);
             sXMLBuffer = sXMLBuffer.Replace("<VendorAddressREM>", string.Empty);
             sXMLBuffer = sXMLBuffer.Replace("</VendorAddressREM>", string.Empty);

             // Assigning InnerXml parses the buffer as an XML fragment; malformed content throws
             // here, outside any try.
             customerAdd.InnerXml = sXMLBuffer;

             string sResponce = string.Empty;
           
            // requestText is set before sending so the caller has the request text even if
            // processing fails.
            requestText = doc.OuterXml;
           
                string filepath = string.Empty;
                string outputXMLResponse = string.Empty;
            try
            {
                // The request is saved first; the returned path is passed later to
                // SaveResponseFile so the response is stored alongside it.
                filepath = CommonUtilities.GetInstance().SaveRequestFile(doc);
                //if Multi-user mode then need to create separate session
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    // In this mode each call ends the current session and begins a new one under
                    // AppName, storing the new ticket in QBSessionTicket; qbFileOpenDoNotCare
                    // accepts whatever mode the company file is open in.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    // Otherwise the request goes through the already open session identified by
                    // ticketvalue.
                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                // Any failure while saving or sending is logged and swallowed; outputXMLResponse
                // then stays empty, which the check after the finally block reports.
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);
              
            }
            finally
            {
                // Runs whether or not sending threw; nothing is parsed when no response arrived.
                if (outputXMLResponse != string.Empty)
                {
                    XmlDocument XMLResponceDoc = new XmlDocument();
                    XMLResponceDoc.LoadXml(outputXMLResponse);
                    foreach (XmlNode vendorAddRs in XMLResponceDoc.SelectNodes("/QBXML/QBXMLMsgsRs/VendorAddRs"))
                    {
                        string status = string.Empty;
                        try
                        {

                            //For Checking Whether Status is Error or not                             
                            status = vendorAddRs.Attributes["statusSeverity"].Value.ToString();

                        }
                        catch
                        {
                        }
                        // A missing statusSeverity attribute leaves status empty, so that response
                        // is not treated as an error here.
                        if (status == "Error")
                        {
                            string reqID = string.Empty;
                            try
                            {

                                reqID = vendorAddRs.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {

                            }
                            // Each sentence of the message goes on its own line: "Name is in use.
                            // Try again." splits into "Name is in use", " Try again" and "",
                            // giving "Name is in use.\n Try again.\n"; the empty pieces add
                            // nothing.
                            foreach (string message in vendorAddRs.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                    statusMessage = statusMessage + message + ".\n";
                                if (message == "")
                                    statusMessage = statusMessage + message;
                            }
                            // The requestID attribute, or an empty string when it is missing, is
                            // appended as the error location.
                            statusMessage = statusMessage + "The Error location is " + reqID;

                        }
                    }
                    //For Getting Transaction Id
                    foreach (XmlNode vendorAddRs in XMLResponceDoc.SelectNodes("/QBXML/QBXMLMsgsRs/VendorAddRs/VendorRet"))
                    {
                        // With several VendorRet elements, each overwrites TxnId and the last one
                        // wins.
                        CommonUtilities.GetInstance().TxnId = vendorAddRs["ListID"].InnerText;

                    }
                    // The raw response is saved whenever one arrived, whether it reports success
                    // or an error.
                    CommonUtilities.GetInstance().SaveResponseFile(outputXMLResponse, filepath);
                }
            }

            // An empty response means the send failed or threw; ValidMessageofVendor supplies the
            // explanation for this entry.
            if (outputXMLResponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofVendor(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (outputXMLResponse.Contains("statusSeverity=\"Error\""))
                return false;
            // Any severity other than Error, such as a warning, counts as success.
            return true;

        }

        /// <summary>
        /// Modifies the vendor identified by listID and editSequence. It builds the same envelope
        /// as ExportToQuickBooks but uses VendorModRq/VendorMod, drops fields that a modify does
        /// not send, and handles sending and the response the same way.
        /// </summary>
        public bool UpdateVendorInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            //Geting created filepath path
            string path = Application.StartupPath + System.IO.Path.DirectorySeparatorChar + System.DateTime.Now.Ticks.ToString() + ".xml";
            // Same ProgramData redirection of the temporary file as in ExportToQuickBooks.
            try
            {
                if (path.Contains("Program Files (x86)"))
                {
                    path = path.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    path = path.Replace("Program Files", "ProgramData");
                }
            }
            catch
            { }
            try
            {
                //Storing Object into file
                ObjectXMLSerializer<VendorQBEntry>.Save(this, path);
            }
            catch
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + "Mapping contains invalid data.Application can not send data to QuickBooks.";
                return false;
            }
            //Loading memory from file
            XmlDocument doc = new XmlDocument();
            // As in the add path, reading the file back is outside any try.
            doc.Load(path);

            string sXMLBuffer = doc.DocumentElement.InnerXml;

            doc = new XmlDocument();

            try
            {
                File.Delete(path);
            }
            catch (Exception ex)
            { }

            //XML declaration
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

            //Create qbxml Node as root node.
            doc.AppendChild(doc.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));

            //Create QBXML Node as parent node
            XmlElement outerNode = doc.CreateElement("QBXML");
            doc.AppendChild(outerNode);

            XmlElement innerNode = doc.CreateElement("QBXMLMsgsRq");
            outerNode.AppendChild(innerNode);
            //Appending attribute to QBXMLMsgsRq node
            innerNode.SetAttribute("onError", "stopOnError");

            //Create QBXML Message Node
            XmlElement vendorModRq = doc.CreateElement("VendorModRq");
            innerNode.AppendChild(vendorModRq);

            XmlElement vendorMod = doc.CreateElement("VendorMod");
            vendorModRq.AppendChild(vendorMod);

            // Strips the VendorAddressREM wrapper so addresses sit directly under VendorMod.
            sXMLBuffer = sXMLBuffer.Replace("<VendorAddressREM />", string.Empty);
            sXMLBuffer = sXMLBuffer.Replace("<VendorAddressREM>", string.Empty);
            sXMLBuffer = sXMLBuffer.Replace("</VendorAddressREM>", string.Empty);

            vendorMod.InnerXml = sXMLBuffer;

            string sResponce = string.Empty;
            // The outer loop visits the single VendorMod element, and SelectSingleNode takes only
            // the first Phone child. OpenBalance, OpenBalanceDate, Fax and Email are removed the
            // same way below, so an update never changes those values.
            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod"))
            {
                if (node.SelectSingleNode("Phone") != null)
                {
                    XmlNode Terms = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod/Phone");
                    vendorMod.RemoveChild(Terms);
                }
            }

            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod"))
            {
                if (node.SelectSingleNode("OpenBalance") != null)
                {
                    XmlNode Terms = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod/OpenBalance");
                    vendorMod.RemoveChild(Terms);
                }
            }
            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod"))
            {
                if (node.SelectSingleNode("OpenBalanceDate") != null)
                {
                    XmlNode Terms = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod/OpenBalanceDate");
                    vendorMod.RemoveChild(Terms);
                }
            }
            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod"))
            {
                if (node.SelectSingleNode("Fax") != null)
                {
                    XmlNode Terms = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod/Fax");
                    vendorMod.RemoveChild(Terms);
                }
            }
            foreach (XmlNode node in doc.SelectNodes("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod"))
            {
                if (node.SelectSingleNode("Email") != null)
                {
                    XmlNode Terms = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod/Email");
                    vendorMod.RemoveChild(Terms);
                }
            }
      
            // requestText is captured before ListID and EditSequence are inserted, so the returned
            // text does not contain those two elements.
            requestText = doc.OuterXml;

            // ListID goes before the first serialized field and EditSequence directly after it, so
            // both lead VendorMod; if VendorMod has no children, FirstChild is null and
            // InsertBefore appends ListID at the end.
            XmlNode currNode_1 = doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod").FirstChild;
            XmlElement childNode_1 = doc.CreateElement("ListID");

            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod").InsertBefore(childNode_1, currNode_1).InnerText = listID;

            XmlElement childNode_2 = doc.CreateElement("EditSequence");
            doc.SelectSingleNode("/QBXML/QBXMLMsgsRq/VendorModRq/VendorMod").InsertAfter(childNode_2, childNode_1).InnerText = editSequence;

            string filepath = string.Empty;
            string outputXMLResponse = string.Empty;
            try
            {
                filepath = CommonUtilities.GetInstance().SaveRequestFile(doc);
                //if Multi-user mode then need to create separate session
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == true)
                {
                    // Same per-call session replacement as in ExportToQuickBooks.
                    CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
                    CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(AppName, QBFileMode.qbFileOpenDoNotCare);

                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().QBSessionTicket, doc.OuterXml);
                }
                else
                {
                    outputXMLResponse = CommonUtilities.GetInstance().QBRequestProcessor.ProcessRequest(CommonUtilities.GetInstance().ticketvalue, doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                CommonUtilities.WriteErrorLog(ex.Message);
                CommonUtilities.WriteErrorLog(ex.StackTrace);

            }
            finally
            {
                if (outputXMLResponse != string.Empty)
                {
                    XmlDocument XMLResponceDoc = new XmlDocument();
                    XMLResponceDoc.LoadXml(outputXMLResponse);
                    foreach (XmlNode vendorModRs in XMLResponceDoc.SelectNodes("/QBXML/QBXMLMsgsRs/VendorModRs"))
                    {
                        string status = string.Empty;
                        try
                        {

                            //For Checking Whether Status is Error or not                             
                            status = vendorModRs.Attributes["statusSeverity"].Value.ToString();

                        }
                        catch
                        {
                        }
                        // The error text is built exactly as for an add, sentence by sentence,
                        // followed by the requestID as the location.
                        if (status == "Error")
                        {
                            string reqID = string.Empty;
                            try
                            {

                                reqID = vendorModRs.Attributes["requestID"].Value.ToString();
                            }
                            catch
                            {

                            }
                            foreach (string message in vendorModRs.Attributes["statusMessage"].Value.ToString().Split('.'))
                            {
                                if (message != "")
                                    statusMessage = statusMessage + message + ".\n";
                                if (message == "")
                                    statusMessage = statusMessage + message;
                            }
                            statusMessage = statusMessage + "The Error location is " + reqID;

                        }
                    }
                    //For Getting Transaction Id
                    foreach (XmlNode vendorModRs in XMLResponceDoc.SelectNodes("/QBXML/QBXMLMsgsRs/VendorModRs/VendorRet"))
                    {
                        // The ListID of the modified vendor is stored in TxnId, as for an add.
                        CommonUtilities.GetInstance().TxnId = vendorModRs["ListID"].InnerText;

                    }
                    CommonUtilities.GetInstance().SaveResponseFile(outputXMLResponse, filepath);
                }
            }

            // As in the add path, no response yields the ValidMessageofVendor explanation and
            // false.
            if (outputXMLResponse == string.Empty)
            {
                statusMessage = statusMessage + "\n ";
                statusMessage = statusMessage + CommonUtilities.GetInstance().ValidMessageofVendor(this);
                statusMessage = statusMessage + "\n ";
                return false;
            }
            else if (outputXMLResponse.Contains("statusSeverity=\"Error\""))
                return false;
            return true;

        }


    }
    /// <summary>
    /// Collection type for vendor entries; it adds no members to Collection&lt;VendorQBEntry&gt;.
    /// </summary>
    public class VendorQBEntryCollection : Collection<VendorQBEntry>
    {
        public VendorQBEntryCollection()
        { 
        }
    }
}
