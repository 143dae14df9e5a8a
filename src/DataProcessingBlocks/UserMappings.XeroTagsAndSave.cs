/*
 * Builds the field lists that mappings can target for several record types, and saves or removes a
 * named mapping. Each add...Tag method fills a NameValueCollection with field names as keys and
 * empty values, then hands it to AddMappingFieldsToCollection. Save uses
 * UserMappingsCollection.IsExists(m_Name) to choose between updating and creating.
 * BrowseFileExtension then chooses the storage: a separate stylesheet file per mapping, or an
 * entry in a shared settings XML file. CreateNewXSL, CreateNew and Remove all work on the same
 * instance state: m_Name, m_MappingType, the user, constant and function mapping collections, and
 * m_settingsPath, which each of them sets before use.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using EDI.Constant;
using System.Reflection;

namespace DataProcessingBlocks
{
    public partial class UserMappings
    {
        /// <summary>
        /// Builds the employee field list, with fields that depend on CountryVersion from the
        /// shared CommonUtilities instance. "AU" adds middle names, status, job title, start date,
        /// payroll calendar and the bank account, earnings and superannuation fields. Every version
        /// except "UK" gets Region. For example, "UK" yields only the common name, contact and
        /// address fields without Region, while "AU" yields all of them.
        /// </summary>
        private void addXeroEmployeesTag()
        {
            // NameValueCollection keeps insertion order, so AddMappingFieldsToCollection receives
            // the keys in the order they are added here. The empty values mean no source column is
            // assigned yet.
            NameValueCollection collection = new NameValueCollection();
            collection.Add("Title", string.Empty);
            collection.Add("FirstName", string.Empty);
            // The == comparison is ordinal and case-sensitive, so a CountryVersion of "au" gets
            // none of the AU-only fields.
            if (CommonUtilities.GetInstance().CountryVersion == "AU")
            {
                collection.Add("MiddleNames", string.Empty);
            }
            collection.Add("LastName", string.Empty);
            // This check repeats the AU test so that Status and JobTitle land right after LastName
            // and before Email in the key order.
            if (CommonUtilities.GetInstance().CountryVersion == "AU")
            {
                collection.Add("Status", string.Empty);
                collection.Add("JobTitle", string.Empty);
            }
            collection.Add("Email", string.Empty);
            collection.Add("DateOfBirth", string.Empty);
            collection.Add("Gender", string.Empty);
            collection.Add("AddressLine1", string.Empty);
            collection.Add("AddressLine2", string.Empty);
            collection.Add("City", string.Empty);
            // A null or unrecognised CountryVersion also passes this test, so Region is left out
            // only for exactly "UK".
            if (CommonUtilities.GetInstance().CountryVersion != "UK")
            {
                collection.Add("Region", string.Empty);
            }
            collection.Add("PostalCode", string.Empty);
            collection.Add("Country", string.Empty);
            collection.Add("Phone", string.Empty);
            if (CommonUtilities.GetInstance().CountryVersion == "AU")
            {
                collection.Add("StartDate", string.Empty);
                collection.Add("PayrollCalendar", string.Empty);
            }
            // Bank account, earnings and superannuation fields come last for AU, after StartDate
            // and PayrollCalendar from the block above.
            if (CommonUtilities.GetInstance().CountryVersion == "AU")
            {
                collection.Add("Mobile", string.Empty);
                collection.Add("Classification", string.Empty);
                collection.Add("TwitterUserName", string.Empty);
                collection.Add("IsAuthorisedToApproveLeave", string.Empty);
                collection.Add("IsAuthorisedToApproveTimesheets", string.Empty);
                collection.Add("EmployeeGroupName", string.Empty);
                collection.Add("BankAccountsStatementText", string.Empty);
                collection.Add("BankAccountsName", string.Empty);
                collection.Add("BankAccountsBSB", string.Empty);
                collection.Add("BankAccountsAccountNumber", string.Empty);
                collection.Add("BankAccountsRemainder", string.Empty);
                collection.Add("BankAccountsAmount", string.Empty);
                collection.Add("EarningsRate", string.Empty);
                collection.Add("EarningsAmount", string.Empty);
                collection.Add("EarningsAnnualSalary", string.Empty);
                collection.Add("EarningsCalculationType", string.Empty);
                collection.Add("EarningsFixedAmount", string.Empty);
                collection.Add("EarningsNormalNumberOfUnits", string.Empty);
                collection.Add("EarningsNumberOfUnits", string.Empty);
                collection.Add("EarningsNumberOfUnitsPerWeek", string.Empty);
                collection.Add("EarningsRatePerUnit", string.Empty);
                collection.Add("SuperannuationAmount", string.Empty);
                collection.Add("SuperannuationCalculationType", string.Empty);
                collection.Add("SuperannuationContributionType", string.Empty);
                collection.Add("SuperannuationExpenseAccount", string.Empty);
                collection.Add("SuperannuationLiabilityAccount", string.Empty);
                collection.Add("SuperannuationMinimumMonthlyEarnings", string.Empty);
                collection.Add("SuperannuationPercentage", string.Empty);
            }
            this.AddMappingFieldsToCollection(collection);
        }
        /// <summary>
        /// Builds the payslip field list. It has no country branching, so every CountryVersion gets
        /// the same keys in the same order.
        /// </summary>
        private void addXeroPayslipsTag()
        {
            NameValueCollection collection = new NameValueCollection();
            collection.Add("PayslipId", string.Empty);
            collection.Add("EmployeeName", string.Empty);
            collection.Add("PayslipDate", string.Empty);
            collection.Add("EarningsRate", string.Empty);
            collection.Add("EarningsRatePerUnit", string.Empty);
            collection.Add("EarningsNummberOfUnits", string.Empty);
            collection.Add("EarningsFixedAmount", string.Empty);
            collection.Add("Leave", string.Empty);
            collection.Add("LeaveRatePerUnit", string.Empty);
            collection.Add("LeaveNumberOfUnits", string.Empty);
            collection.Add("TimesheetEarnings", string.Empty);
            collection.Add("TimesheetEarningsRatePerUnit", string.Empty);
            collection.Add("TimesheetEarningsNumberOfUnits", string.Empty);
            collection.Add("Deduction", string.Empty);
            collection.Add("DeductionCalculation", string.Empty);
            collection.Add("DeductionPercentage", string.Empty);
            collection.Add("DeductionNumberOfUnits", string.Empty);
            collection.Add("DeductionAmount", string.Empty);
            collection.Add("LeaveAccrual", string.Empty);
            collection.Add("LeaveAccrualNumberOfUnits", string.Empty);
            collection.Add("LeaveAccrualAutoCalculate", string.Empty);
            collection.Add("Reimbursement", string.Empty);
            collection.Add("ReimbursementDescription", string.Empty);
            collection.Add("ReimbursementExpenseAccount", string.Empty);
            collection.Add("ReimbursementAmount", string.Empty);
            collection.Add("SuperannuationMembership", string.Empty);
            collection.Add("SuperContributionType", string.Empty);
            collection.Add("SuperCalculationType", string.Empty);
            collection.Add("SuperMinMonthlyEarnings", string.Empty);
            collection.Add("SuperExpenseAccountCode", string.Empty);
            collection.Add("SuperLiabilityAccountCode", string.Empty);
            collection.Add("SuperPaymentDateForPeriod", string.Empty);
            collection.Add("SuperPercentage", string.Empty);
            collection.Add("SuperAmount", string.Empty);
            collection.Add("TaxAmount", string.Empty);
            collection.Add("TaxType", string.Empty);
            collection.Add("Description", string.Empty);
            collection.Add("ManualTaxType", string.Empty);
            collection.Add("TaxLiabilityAccount", string.Empty);
            this.AddMappingFieldsToCollection(collection);
        }
        /// <summary>
        /// Builds the contact field list: identity, tax types, a flat set of address and phone
        /// fields, and supplier/customer flags. The list is fixed, with no country branching.
        /// </summary>
        private void addContactsTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            mappings.Add("ContactID", string.Empty);
            mappings.Add("ContactStatus", string.Empty);
            mappings.Add("Name", string.Empty);
            mappings.Add("FirstName", string.Empty);
            mappings.Add("LastName", string.Empty);
            mappings.Add("EmailAddress", string.Empty);
            mappings.Add("SkypeUserName", string.Empty);
            mappings.Add("BankAccountDetails", string.Empty);
            mappings.Add("TaxNumber", string.Empty);
            mappings.Add("AccountsReceivableTaxType", string.Empty);
            mappings.Add("AccountsPayableTaxType", string.Empty);
            mappings.Add("AddressLine1", string.Empty);
            mappings.Add("AddressLine2", string.Empty);
            mappings.Add("AddressLine3", string.Empty);
            mappings.Add("AddressLine4", string.Empty);
            mappings.Add("City", string.Empty);
            mappings.Add("Region", string.Empty);
            mappings.Add("PostalCode", string.Empty);
            mappings.Add("Country", string.Empty);
            mappings.Add("AttentionTo", string.Empty);
            mappings.Add("AddressType", string.Empty);
            mappings.Add("PhoneType", string.Empty);
            mappings.Add("PhoneNumber", string.Empty);
            mappings.Add("PhoneAreaCode", string.Empty);
            mappings.Add("PhoneCountryCode", string.Empty);
            mappings.Add("IsSupplier", string.Empty);
            mappings.Add("IsCustomer", string.Empty);
            mappings.Add("DefaultCurrency", string.Empty);
            this.AddMappingFieldsToCollection(mappings);
        }

        /// <summary>
        /// Builds the item field list: code, description, and a unit price and account code for
        /// each of the purchase and sales sides.
        /// </summary>
        private void addItemsTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            mappings.Add("Code", string.Empty);
            mappings.Add("Description", string.Empty);
            mappings.Add("PurchaseDetailsUnitPrice", string.Empty);
            mappings.Add("PurchaseDetailsAccountCode", string.Empty);
            mappings.Add("SalesDetailsUnitPrice", string.Empty);
            mappings.Add("SalesDetailsAccountCode", string.Empty);
            this.AddMappingFieldsToCollection(mappings);
        }

        /// <summary>
        /// Builds the journal field list. Header fields come first, then the journal line fields
        /// and two tracking name/option pairs.
        /// </summary>
        private void addJournalTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            mappings.Add("Narration", string.Empty);
            mappings.Add("Date", string.Empty);
            mappings.Add("Status", string.Empty);
            mappings.Add("Url", string.Empty);
            mappings.Add("LineAmountTypes", string.Empty);
            mappings.Add("JournalLinesLineAmount", string.Empty);
            mappings.Add("JournalLinesAccountCode", string.Empty);
            mappings.Add("JournalLinesDescription", string.Empty);
            mappings.Add("JournalLinesTaxType", string.Empty);
            mappings.Add("TrackingName1", string.Empty);
            mappings.Add("TrackingOption1", string.Empty);
            mappings.Add("TrackingName2", string.Empty);
            mappings.Add("TrackingOption2", string.Empty);
            this.AddMappingFieldsToCollection(mappings);
        }
        /// <summary>
        /// Builds the bank transaction field list. Line item and tracking fields are followed by
        /// header fields such as bank account code, date, reference, currency rate and totals.
        /// </summary>
        private void addBankTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            mappings.Add("ContactName", string.Empty);
            mappings.Add("LineItemsDescription", string.Empty);
            mappings.Add("LineItemsQuantity", string.Empty);
            mappings.Add("LineItemsUnitAmount", string.Empty);
            mappings.Add("LineItemsAccountCode", string.Empty);
            mappings.Add("LineItemsTaxType", string.Empty);
            mappings.Add("LineItemsLineAmount", string.Empty);
            mappings.Add("TrackingName1", string.Empty);
            mappings.Add("TrackingOption1", string.Empty);
            mappings.Add("TrackingName2", string.Empty);
            mappings.Add("TrackingOption2", string.Empty);
            mappings.Add("BankAccountCode", string.Empty);
            mappings.Add("Date", string.Empty);
            mappings.Add("LineAmountTypes", string.Empty);
            mappings.Add("Reference", string.Empty);
            mappings.Add("CurrencyRate", string.Empty);
            mappings.Add("Url", string.Empty);
            mappings.Add("Status", string.Empty);
            mappings.Add("SubTotal", string.Empty);
            mappings.Add("TotalTax", string.Empty);
            mappings.Add("Total", string.Empty);
            this.AddMappingFieldsToCollection(mappings);
        }
        /// <summary>
        /// Builds the invoice field list. It shares the line item and tracking keys with the bank
        /// list and adds item code, tax amount, due date, invoice number and currency code.
        /// </summary>
        private void addXeroInvoiceTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            mappings.Add("ContactName", string.Empty);
            mappings.Add("LineItemsDescription", string.Empty);
            mappings.Add("LineItemsQuantity", string.Empty);
            mappings.Add("LineItemsUnitAmount", string.Empty);
            mappings.Add("LineItemsItemCode", string.Empty);
            mappings.Add("LineItemsAccountCode", string.Empty);
            mappings.Add("LineItemsTaxType", string.Empty);
            mappings.Add("LineItemsTaxAmount", string.Empty);
            mappings.Add("LineItemsLineAmount", string.Empty);
            mappings.Add("TrackingName1", string.Empty);
            mappings.Add("TrackingOption1", string.Empty);
            mappings.Add("TrackingName2", string.Empty);
            mappings.Add("TrackingOption2", string.Empty);
            mappings.Add("Date", string.Empty);
            mappings.Add("DueDate", string.Empty);
            mappings.Add("LineAmountTypes", string.Empty);
            mappings.Add("InvoiceNumber", string.Empty);
            mappings.Add("Reference", string.Empty);
            mappings.Add("Url", string.Empty);
            mappings.Add("CurrencyCode", string.Empty);
            mappings.Add("Status", string.Empty);
            mappings.Add("SubTotal", string.Empty);
            mappings.Add("TotalTax", string.Empty);
            mappings.Add("Total", string.Empty);
            AddMappingFieldsToCollection(mappings);
        }
        /// <summary>
        /// Builds the timesheet field list. PayrollCalendarID is added first, and only when
        /// CountryVersion is anything other than "AU", including null.
        /// </summary>
        private void addXeroTimeSheetsTag()
        {
            NameValueCollection mappings = new NameValueCollection();
            if (CommonUtilities.GetInstance().CountryVersion != "AU")
            {
                mappings.Add("PayrollCalendarID", string.Empty);
            }
            mappings.Add("EmployeeName", string.Empty);
            mappings.Add("Date", string.Empty);
            mappings.Add("Status", string.Empty);
            mappings.Add("TotalHours", string.Empty);
            mappings.Add("EmployeeRate", string.Empty);
            mappings.Add("TrackingItem", string.Empty);
            this.AddMappingFieldsToCollection(mappings);
        }
        /// <summary>
        /// Saves the current mapping. If a mapping with m_Name already exists it is updated;
        /// otherwise it is created. Equals is case-sensitive, so only the exact extension "xml"
        /// takes the stylesheet route, and "XML" goes to the settings-file route.
        /// </summary>
        public void Save()
        {
            // A fresh UserMappingsCollection is created only to ask whether m_Name is already
            // stored.
            UserMappingsCollection savedMappings = new UserMappingsCollection();
            if (savedMappings.IsExists(m_Name))
            {
                if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
                    this.Update();
                else
                    this.UpdateXSL();
            }
            else
            {
                if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
                    this.CreateNew();
                else
                    this.CreateNewXSL();
            }
        }
        /// <summary>
        /// Writes this mapping as a stylesheet named after m_Name in the application startup
        /// folder, redirected to ProgramData. The stylesheet's template outputs a Configuration
        /// document that holds the user, constant and function mapping sections.
        /// </summary>
        private void CreateNewXSL()
        {
            m_settingsPath = Application.StartupPath;
            // The file name is m_Name plus ".xsl"; Remove relies on this pattern to find the file
            // again.
            m_settingsPath = m_settingsPath + "\\" + m_Name + ".xsl";
            try
            {
                // The x86 form is checked first because "Program Files" is a prefix of it.
                // Example: "C:\Program Files (x86)\App\M1.xsl" becomes
                // "C:\ProgramData\App\M1.xsl". Replacing "Program Files" first would give
                // "C:\ProgramData (x86)\App\M1.xsl".
                if (m_settingsPath.Contains("Program Files (x86)"))
                {
                    m_settingsPath = m_settingsPath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    m_settingsPath = m_settingsPath.Replace("Program Files", "ProgramData");
                }
            }
            catch { }
            // File.Create returns an open FileStream. Closing it at once releases the handle
            // before the StreamWriter below opens the same file.
            if (!File.Exists(m_settingsPath))
            {
                File.Create(m_settingsPath).Close();
            }
            // The writer opens in append mode, so text goes after whatever the file already
            // contains. A file created just above starts empty.
            StreamWriter writer = new StreamWriter(m_settingsPath, true);
            writer.WriteLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
            writer.WriteLine("<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\">");
            writer.WriteLine("<xsl:output method=\"xml\" />");
            // Everything below is emitted literally, so mapping keys become element names and
            // values become text. A key must therefore be a valid XML name, and mapping values are
            // escaped before writing.
            writer.WriteLine("<xsl:template match=\" / \">");
            // The output root is Configuration, with UserMappings, ConstantMappings and
            // FunctionMappings sections. Each section repeats the mapping name, mapping type and
            // import type before its key/value elements.
            writer.WriteLine("<xsl:element name=\"Configuration\">");
            writer.WriteLine("<xsl:element name=\"UserMappings\">");
            writer.WriteLine("<xsl:element name=\"mappingName\">" + m_Name + "</xsl:element>");
            writer.WriteLine("<xsl:element name=\"MappingType\">" + m_MappingType + "</xsl:element>");

            // ConnectedSoft from Mappings.GetInstance(false) picks which selected import type is
            // written. Three exact values have their own property, and any other value, null
            // included, falls through to SelectedXeroImportType in the final else.
            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedPOSImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedOnlineImportType.ToString() + "</xsl:element>");
            else
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedXeroImportType.ToString() + "</xsl:element>");

            // Indexed access with GetKey and Get walks the entries in insertion order, so the
            // output elements follow the order in which the mappings were added.
            for (int ctr = 0; ctr < m_Mappings.Count; ctr++)
            {
                writer.WriteLine("<xsl:element name=\"" + m_Mappings.GetKey(ctr) + "\">" + System.Security.SecurityElement.Escape(m_Mappings.Get(ctr)) + "</xsl:element>");
            }
            writer.WriteLine("</xsl:element>");
            writer.WriteLine("<xsl:element name=\"ConstantMappings\">");
            writer.WriteLine("<xsl:element name=\"mappingName\">" + m_Name + "</xsl:element>");
            writer.WriteLine("<xsl:element name=\"MappingType\">" + m_MappingType + "</xsl:element>");

            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedPOSImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedOnlineImportType.ToString() + "</xsl:element>");
            else
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedXeroImportType.ToString() + "</xsl:element>");
            // The count comes from m_ConstantMappings, while keys and values are read from
            // m_ConstantMappingsXML. If m_ConstantMappingsXML holds fewer entries than
            // m_ConstantMappings, GetKey throws ArgumentOutOfRangeException.
            for (int ctr = 0; ctr < m_ConstantMappings.Count; ctr++)
            {
                writer.WriteLine("<xsl:element name=\"" + m_ConstantMappingsXML.GetKey(ctr) + "\">" + System.Security.SecurityElement.Escape(m_ConstantMappingsXML.Get(ctr)) + "</xsl:element>");
            }
            writer.WriteLine("</xsl:element>");
            writer.WriteLine("<xsl:element name=\"FunctionMappings\">");
            // This section names the mapping with MappingName, while the two sections above use
            // mappingName.
            writer.WriteLine("<xsl:element name=\"MappingName\">" + m_Name + "</xsl:element>");
            writer.WriteLine("<xsl:element name=\"MappingType\">" + m_MappingType + "</xsl:element>");

            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedPOSImportType.ToString() + "</xsl:element>");
            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedOnlineImportType.ToString() + "</xsl:element>");
            else
                writer.WriteLine("<xsl:element name=\"ImportType\">" + CommonUtilities.GetInstance().SelectedXeroImportType.ToString() + "</xsl:element>");

            // Function mappings are written with the same name/escaped-value pattern as the user
            // mappings.
            for (int ctr = 0; ctr < m_FunctionMappings.Count; ctr++)
            {
                writer.WriteLine("<xsl:element name=\"" + m_FunctionMappings.GetKey(ctr) + "\">" + System.Security.SecurityElement.Escape(m_FunctionMappings.Get(ctr)) + "</xsl:element>");
            }
            writer.WriteLine("</xsl:element>");
            // These lines close the Configuration element, the template and the stylesheet; the
            // order must mirror the opening lines.
            writer.WriteLine("</xsl:element>");
            writer.WriteLine("</xsl:template>");
            writer.WriteLine("</xsl:stylesheet>");
            // Close flushes the buffered text to disk. Without it the stylesheet could be left
            // incomplete.
            writer.Close();
        }
        /// <summary>
        /// For creating new settings xml file
        /// </summary>
        private void CreateNew()
        {
            // assembly_version gets the executing assembly's version as a four-part dotted string;
            // nothing else in this method reads it.
            assembly_version = Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            // Every branch sets the same path: a subfolder of Constants.xpmsgPath, created if
            // needed, with "Settings.xml" inside it. This holds whatever OSName contains.
            if (CommonUtilities.GetInstance().OSName.Contains("XP"))
            {
                if (m_settingsPath.Contains("Program Files (x86)"))
                {
                    m_settingsPath = Path.Combine(Constants.xpmsgPath, "Axis");
                    // Directory.CreateDirectory also creates any missing parent folders and does
                    // nothing when the folder already exists.
                    Directory.CreateDirectory(m_settingsPath);
                    m_settingsPath = m_settingsPath + "\\" + "Settings.xml";
                }
                else
                {
                    m_settingsPath = Path.Combine(Constants.xpmsgPath, "Axis");
                    Directory.CreateDirectory(m_settingsPath);
                    m_settingsPath = m_settingsPath + "\\" + "Settings.xml";
                }
            }
            else
            {
                m_settingsPath = Path.Combine(Constants.xpmsgPath, "Axis");
                Directory.CreateDirectory(m_settingsPath);
                m_settingsPath = m_settingsPath + "\\" + "Settings.xml";
            }
            // A path that is not rooted is treated as relative and gets xpmsgPath put in front of
            // it.
            if (!Path.IsPathRooted(m_settingsPath))
            {
                // This runs only when xpmsgPath is itself relative, because Path.Combine with a
                // rooted first part gives a rooted result.
                m_settingsPath = Constants.xpmsgPath + m_settingsPath;
                try
                {
                    if (m_settingsPath.Contains("Program Files (x86)"))
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files (x86)", m_settingsPath);
                    }
                    else
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files (x86)", m_settingsPath);
                    }
                }
                catch { }
            }
            // Both branches of the conditional yield m_settingsPath, so k is the same path the
            // later Load and Save calls use.
            string k = (m_settingsPath.EndsWith(Path.DirectorySeparatorChar.ToString())) ? (m_settingsPath) : (m_settingsPath);
            try
            {
                XmlDocument xMainDoc = new XmlDocument();
                // A new file gets the declaration and the four empty sections: UserMappings,
                // ConstantMappings, ItemSettings and FunctionMappings. The file is saved and
                // the mapping is then added to it below.
                if (!File.Exists(k))
                {
                    XmlDeclaration xmldecl = xMainDoc.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
                    xMainDoc.AppendChild(xmldecl);

                    XmlElement xRootElem = xMainDoc.CreateElement("Configuration");
                    xMainDoc.AppendChild(xRootElem);

                    XmlElement xUserMappings = xMainDoc.CreateElement("UserMappings");
                    xRootElem.AppendChild(xUserMappings);

                    XmlElement xConstant = xMainDoc.CreateElement("ConstantMappings");
                    xRootElem.AppendChild(xConstant);

                    XmlElement xItemSetting = xMainDoc.CreateElement("ItemSettings");
                    xRootElem.AppendChild(xItemSetting);

                    XmlElement xFunction = xMainDoc.CreateElement("FunctionMappings");
                    xRootElem.AppendChild(xFunction);
                    xMainDoc.Save(k);

                }
                // After the save above the file exists, so a new file and an existing one both go
                // through the same load-and-append path.
                if (File.Exists(k))
                {
                    // Malformed XML makes Load throw an XmlException. The catch below reports it
                    // and nothing is saved.
                    xMainDoc.Load(m_settingsPath);
                    XmlNode root = xMainDoc.DocumentElement;

                    // A file written without a FunctionMappings section gets an empty one appended
                    // and saved first, so the loop below always finds a section for the function
                    // mappings.
                    if (root.SelectSingleNode("./FunctionMappings") == null)
                    {
                        XmlElement xFunction = xMainDoc.CreateElement("FunctionMappings");
                        root.AppendChild(xFunction);
                        xMainDoc.Save(m_settingsPath);
                    }

                    // Root children are visited in document order. In a file built above the order
                    // is UserMappings, ConstantMappings, ItemSettings, FunctionMappings.
                    // ItemSettings matches no branch, and the break after FunctionMappings ends
                    // the walk there.
                    for (int i = 0; i < root.ChildNodes.Count; i++)
                    {
                        if (root.ChildNodes.Item(i).Name == "UserMappings")
                        {
                            // A new mapping element is appended with no check for an existing one
                            // of the same name. Save calls this method only when IsExists reported
                            // that m_Name was not found.
                            XmlNode nMappings = root.ChildNodes.Item(i).AppendChild(xMainDoc.CreateElement("mapping"));
                            nMappings.AppendChild(xMainDoc.CreateElement("name")).InnerText = m_Name;
                            nMappings.AppendChild(xMainDoc.CreateElement("MappingType")).InnerText = m_MappingType;
                            // Unlike the stylesheet writer, this chain ends with an explicit match
                            // on "Xero". Any other ConnectedSoft value leaves the mapping without
                            // an ImportType element.
                            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                nMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                nMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedPOSImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                nMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedOnlineImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "Xero")
                                nMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedXeroImportType.ToString();

                            for (int ctr = 0; ctr < m_Mappings.Count; ctr++)
                            {
                                // Each key becomes an element name. A key that is not a valid XML
                                // name makes CreateElement throw, and the catch below stops before
                                // the file is saved. Setting InnerText escapes special characters
                                // on its own.
                                nMappings.AppendChild(xMainDoc.CreateElement(m_Mappings.GetKey(ctr))).InnerText = m_Mappings.Get(ctr);
                            }
                        }
                        if (root.ChildNodes.Item(i).Name == "ConstantMappings")
                        {
                            // Constant mappings are read from m_ConstantMappings here, for both
                            // count and content.
                            XmlNode nConstantMappings = root.ChildNodes.Item(i).AppendChild(xMainDoc.CreateElement("mapping"));
                            nConstantMappings.AppendChild(xMainDoc.CreateElement("name")).InnerText = m_Name;
                            nConstantMappings.AppendChild(xMainDoc.CreateElement("MappingType")).InnerText = m_MappingType;
                            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                nConstantMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                nConstantMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedPOSImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                nConstantMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedOnlineImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "Xero")
                                nConstantMappings.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedXeroImportType.ToString();

                            for (int ctr = 0; ctr < m_ConstantMappings.Count; ctr++)
                            {
                                nConstantMappings.AppendChild(xMainDoc.CreateElement(m_ConstantMappings.GetKey(ctr))).InnerText = m_ConstantMappings.Get(ctr);
                            }
                        }
                        if (root.ChildNodes.Item(i).Name == "FunctionMappings")
                        {

                            XmlNode nFunctionMapping = root.ChildNodes.Item(i).AppendChild(xMainDoc.CreateElement("mapping"));
                            // The function entry stores the name under MappingName rather than
                            // name. Remove still finds it because it compares the text of each
                            // mapping's first child.
                            nFunctionMapping.AppendChild(xMainDoc.CreateElement("MappingName")).InnerText = m_Name;
                            nFunctionMapping.AppendChild(xMainDoc.CreateElement("MappingType")).InnerText = m_MappingType;
                            if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                nFunctionMapping.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                nFunctionMapping.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedPOSImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                nFunctionMapping.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedOnlineImportType.ToString();
                            else if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "Xero")
                                nFunctionMapping.AppendChild(xMainDoc.CreateElement("ImportType")).InnerText = CommonUtilities.GetInstance().SelectedXeroImportType.ToString();

                            for (int ctr = 0; ctr < m_FunctionMappings.Count; ctr++)
                            {
                                nFunctionMapping.AppendChild(xMainDoc.CreateElement(m_FunctionMappings.GetKey(ctr))).InnerText = m_FunctionMappings.Get(ctr);
                            }
                            // Ending the loop here means no sibling that follows FunctionMappings
                            // is ever visited.
                            break;
                        }
                    }
                    // A single save writes all three appended entries together, so a failure
                    // before this point leaves the file unchanged by this call.
                    xMainDoc.Save(m_settingsPath);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the settings-file work is shown in a message box and swallowed,
                // so Save returns normally even when nothing was written.
                MessageBox.Show("Exc : " + ex.Message);
            }
        }
        /// <summary>
        /// For removing corresponding user mapping from xml file
        /// </summary>
        public void Remove()
        {
            // The settings-file route is used when the extension is anything but exactly "xml", or
            // when XmlCheckExportFlag is set. Otherwise the mapping's stylesheet file is deleted
            // from disk.
            if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml") || CommonUtilities.GetInstance().XmlCheckExportFlag)
            {
                // The path comes from settingXmlFilePath, not from m_settingsPath. Load and Save
                // exceptions are not caught here and reach the caller.
                string xmlPath = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument xMainDoc = new XmlDocument();
                xMainDoc.Load(xmlPath);
                XmlNode root = xMainDoc.DocumentElement;

                // In each of the three sections, the first mapping whose first child's text equals
                // m_Name is removed. This relies on the name element being written first, as
                // CreateNew does.
                for (int i = 0; i < root.ChildNodes.Count; i++)
                {
                    if (root.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        XmlNodeList mappings = root.ChildNodes.Item(i).ChildNodes;
                        for (int j = 0; j < mappings.Count; j++)
                        {
                            // A mapping node with no children has a null FirstChild, so reading
                            // InnerText throws NullReferenceException.
                            if (mappings.Item(j).FirstChild.InnerText == m_Name)
                            {
                                root.ChildNodes.Item(i).RemoveChild(mappings.Item(j));
                                // ChildNodes is a live list that shrinks as soon as a node is
                                // removed. Breaking after the first removal avoids index shifts,
                                // and any further mapping with the same name stays in the file.
                                break;
                            }
                        }
                    }
                    if (root.ChildNodes.Item(i).Name == "ConstantMappings")
                    {
                        XmlNodeList mappings = root.ChildNodes.Item(i).ChildNodes;
                        for (int j = 0; j < mappings.Count; j++)
                        {
                            if (mappings.Item(j).FirstChild.InnerText == m_Name)
                            {
                                root.ChildNodes.Item(i).RemoveChild(mappings.Item(j));
                                break;
                            }
                        }
                    }
                    if (root.ChildNodes.Item(i).Name == "FunctionMappings")
                    {
                        XmlNodeList mappings = root.ChildNodes.Item(i).ChildNodes;
                        for (int j = 0; j < mappings.Count; j++)
                        {
                            if (mappings.Item(j).FirstChild.InnerText == m_Name)
                            {
                                root.ChildNodes.Item(i).RemoveChild(mappings.Item(j));
                                break;
                            }
                        }
                        // The walk stops after FunctionMappings, which matches the section order
                        // CreateNew builds.
                        break;
                    }
                }
                xMainDoc.Save(xmlPath);
            }
            else
            {
                // Stylesheet route: the startup folder is redirected to ProgramData the same way
                // CreateNewXSL does, so the search happens in the folder where that method wrote
                // the file.
                m_settingsPath = Application.StartupPath;
                try
                {
                    if (m_settingsPath.Contains("Program Files (x86)"))
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files (x86)", "ProgramData");
                    }
                    else
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files", "ProgramData");
                    }
                }
                catch { }
                // If the redirected folder is missing, a warning from MessageCodes is shown and
                // the method returns without deleting anything.
                if (!Directory.Exists(m_settingsPath))
                {
                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER020"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // GetFiles lists only the top level of the folder, so files in subfolders are
                // never considered.
                string[] files = Directory.GetFiles(m_settingsPath);

                if (files.Length == 0)
                {
                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER021"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                foreach (string s1 in files)
                {
                    // The listed paths come from the folder already redirected, so this
                    // replacement changes only a path that still contains a Program Files segment.
                    string s = s1;
                    try
                    {
                        if (s.Contains("Program Files (x86)"))
                        {
                            s = s.Replace("Program Files (x86)", "ProgramData");
                        }
                        else
                        {
                            s = s.Replace("Program Files", "ProgramData");
                        }
                    }
                    catch { }
                    FileInfo fileInfo = new FileInfo(s);

                    // The extension must be exactly ".xsl" (case-sensitive), and the name without
                    // its last four characters must equal m_Name. Example: "M1.xsl" gives "M1" and
                    // matches m_Name "M1", while "M1.XSL" fails the extension test. The Substring
                    // cannot go negative because the four-character extension has already matched.
                    if (fileInfo.Extension.Equals(".xsl") && (fileInfo.Name.Substring(0, fileInfo.Name.Length - 4).Equals(this.m_Name)))
                    {
                        File.Delete(s);
                    }
                }
            }
        }
    }
}
