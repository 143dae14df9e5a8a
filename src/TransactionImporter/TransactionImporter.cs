/*
 * Drives the main window's import and routes each run to the host chosen with the radio buttons.
 * Choosing a host copies the radio buttons into public statics, which other classes read. Opening
 * a QuickBooks Desktop company file starts a session on a shared request processor and records the
 * qbXML version and country that QuickBooks reports. Import reads the data file into a table, or
 * keeps a qbXML file as a path, and hands it to a background worker. The worker dispatches on the
 * import type's enum: Desktop list types go through SendListEntries, which adds each record or,
 * with overwrite set, looks it up by FullName and updates it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using EDI.Constant;
using Interop.QBXMLRP2Lib;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;

namespace TransactionImporter
{
    /// <summary>
    /// The main window: choose where the data goes, connect, choose a file and an import type,
    /// and import. The other classes find it by its Name through Application.OpenForms and read
    /// the chosen host and options from its statics.
    /// </summary>
    public partial class TransactionImporter : Form
    {
        #region Chosen host and options
        /// <summary>
        /// Refreshed together from the host radio buttons each time one changes, so other classes
        /// can read the chosen host without touching the form.
        /// </summary>
        public static bool rdbdesktopbutton;
        public static bool rdbQBOnlinebutton;
        public static bool rdbQBPOSbutton;
        public static bool xeroflag;

        /// <summary>
        /// Update records that already exist instead of adding them again.
        /// </summary>
        public static bool rdbuttonoverwrite;
        public static bool refnoflag;
        public static bool testFlag;
        public static bool isOnlineConnected;
        #endregion

        #region Delegates
        /// <summary>
        /// A delegate and not Func, because the status and request text come back through ref
        /// parameters, which Func and Action cannot declare.
        /// </summary>
        private delegate bool AddEntry<T>(T entry, ref string statusMessage, ref string requestText, int rowcount, string appName);
        /// <summary>
        /// listID and editSequence are the existing record's ids, from FindListRecord or from an
        /// entry type's own lookup; QuickBooks needs both to change a list record.
        /// </summary>
        private delegate bool UpdateEntry<T>(T entry, ref string statusMessage, ref string requestText, int rowcount, string appName, string listID, string editSequence);
        #endregion

        #region Constructor
        public TransactionImporter()
        {
            // Must run first, because every later step reads or adds controls made here;
            // InitializeXero, for one, copies buttonOpenCompanyFile's location and size.
            InitializeComponent();
            InitializeMYOB();
            // The combo box starts with the Desktop import types, with Customer selected.
            comboBoxImportType.DataSource = Enum.GetValues(typeof(ImportType));
            comboBoxImportType.SelectedItem = ImportType.Customer;
            radioButtonQBDesktop.Checked = true;
            // Copied once here, because checkBoxOverwrite_CheckedChanged only runs when the box
            // changes, and the static must match its starting state.
            rdbuttonoverwrite = checkBoxOverwrite.Checked;
            InitializeExport();
            InitializeMappings();
            InitializeMonitoring();
            InitializeOnline();
            InitializeXero();
        }
        #endregion

        #region Registry
        /// <summary>
        /// Reads a connection setting saved under the program's registry key.
        /// </summary>
        public static string GetConnectionValueFromReg(string valueName)
        {
            // Opened read-only under the current user; a missing key gives an empty string rather
            // than an exception.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\TransactionImporter"))
            {
                // A missing value also gives an empty string, and Convert.ToString turns a
                // non-string registry value into text.
                return key == null ? string.Empty : Convert.ToString(key.GetValue(valueName, string.Empty));
            }
        }
        #endregion

        #region Connect
        private void radioButtonHost_CheckedChanged(object sender, EventArgs e)
        {
            rdbdesktopbutton = radioButtonQBDesktop.Checked;
            rdbQBOnlinebutton = radioButtonQBOnline.Checked;
            rdbQBPOSbutton = radioButtonQBPOS.Checked;
            xeroflag = radioButtonXero.Checked;
            // Only Desktop and Point of Sale open a company file; Online and Xero connect another
            // way.
            buttonOpenCompanyFile.Enabled = rdbdesktopbutton || rdbQBPOSbutton;
            ChooseImportTypesOfHost();
            OnHostChangedOnline();
            ChooseMYOBHost();
            // Runs after the other host steps, so with Xero chosen the company-file button ends
            // hidden whatever they set.
            OnHostChangedXero();
        }

        private void buttonOpenCompanyFile_Click(object sender, EventArgs e)
        {
            // CheckFileExists is off, so the dialog also accepts a file name that does not exist.
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "QuickBooks company file (*.qbw)|*.qbw|All files (*.*)|*.*", CheckFileExists = false })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    OpenCompanyFile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Opens a QuickBooks Desktop company file and sets up the session that every request
        /// uses, with the qbXML version and country edition that QuickBooks reports.
        /// </summary>
        public void OpenCompanyFile(string companyFile)
        {
            // Point of Sale and MYOB have their own openers; everything after this point is
            // QuickBooks Desktop.
            if (rdbQBPOSbutton)
            {
                OpenPOSCompanyFile(companyFile);
                return;
            }
            if (radioButtonMYOB.Checked)
            {
                OpenMYOBCompanyFile(companyFile);
                return;
            }
            CommonUtilities common = CommonUtilities.GetInstance();
            // The processor and its connection are made once and reused when another company file
            // is opened later.
            if (common.QBRequestProcessor == null)
            {
                common.QBRequestProcessor = new RequestProcessor2();
                common.QBRequestProcessor.OpenConnection(string.Empty, MessageCodes.GetValue("ProductName"));
            }
            // Any session still open is ended before a new one begins, so the shared ticket always
            // names the one open session.
            common.QBRequestProcessor.EndSession(common.QBSessionTicket);
            // qbFileOpenDoNotCare opens the file in whatever mode QuickBooks already has it in,
            // single-user or multi-user.
            common.QBSessionTicket = common.QBRequestProcessor.BeginSession(companyFile, QBFileMode.qbFileOpenDoNotCare);
            // The same ticket is kept in a second field for code that reads ticketvalue.
            common.ticketvalue = common.QBSessionTicket;
            common.CompanyFile = companyFile;

            XmlDocument host = new XmlDocument();
            // The host query is sent as qbXML 1.0 because the supported version is not known yet;
            // its answer sets that version for every later request.
            host.LoadXml(common.QBRequestProcessor.ProcessRequest(common.QBSessionTicket, "<?xml version=\"1.0\"?><?qbxml version=\"1.0\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><HostQueryRq requestID=\"1\" /></QBXMLMsgsRq></QBXML>"));
            XmlNode hostRet = host.SelectSingleNode("/QBXML/QBXMLMsgsRs/HostQueryRs/HostRet");
            if (hostRet != null)
            {
                // Keeps the highest listed version; for example 2.1, 13.0 and 16.0 give 16.0,
                // stored as "16.0". The invariant culture reads the dot the same way in any
                // locale.
                decimal highest = 0;
                foreach (XmlNode version in hostRet.SelectNodes("SupportedQBXMLVersion"))
                {
                    highest = Math.Max(highest, Convert.ToDecimal(version.InnerText, System.Globalization.CultureInfo.InvariantCulture));
                }
                common.SuportedVersion = highest.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
                // No Country element means "US"; no MajorVersion keeps the value already set. When
                // there is no HostRet at all, all three values stay as they were.
                common.CountryVersion = hostRet["Country"] == null ? "US" : hostRet["Country"].InnerText;
                common.MajorVersion = hostRet["MajorVersion"] == null ? common.MajorVersion : hostRet["MajorVersion"].InnerText;
            }
            labelCompanyFile.Text = companyFile;
        }
        #endregion

        #region File
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Data files (*.csv;*.txt;*.iif;*.xls;*.xlsx;*.xml)|*.csv;*.txt;*.iif;*.xls;*.xlsx;*.xml|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    textBoxFileName.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Reads a comma- or tab-separated file, or the first sheet of an Excel workbook, into a
        /// table whose columns are named by its first line.
        /// </summary>
        public static DataTable ReadDataFile(string fileName)
        {
            // Excel workbooks are read elsewhere; every other extension goes through the text
            // parser below.
            if (IsExcelFile(fileName))
            {
                return ReadExcelFile(fileName);
            }
            DataTable table = new DataTable();
            // Only .csv is comma-separated; .txt, .iif and every other extension are read as
            // tab-separated.
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            using (TextFieldParser parser = new TextFieldParser(fileName))
            {
                parser.SetDelimiters(extension == ".csv" ? "," : "\t");
                // Quoted fields may hold the delimiter, so "Smith, J" stays one field.
                parser.HasFieldsEnclosedInQuotes = true;
                // The first line gives the column names, trimmed; every later line is a data row.
                foreach (string header in parser.ReadFields())
                {
                    table.Columns.Add(header.Trim());
                }
                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    DataRow row = table.NewRow();
                    // Fields are matched to columns by position. With three headers, the line
                    // "a,b" leaves the third column DBNull, and "a,b,c,d" drops "d".
                    for (int i = 0; i < fields.Length && i < table.Columns.Count; i++)
                    {
                        row[i] = fields[i];
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }
        #endregion

        #region Import
        private void checkBoxOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            // Kept in a static because SendListEntries and SendXeroEntries read it on the worker
            // thread.
            rdbuttonoverwrite = checkBoxOverwrite.Checked;
        }

        private void buttonImport_Click(object sender, EventArgs e)
        {
            // Ignores the click while an import is running, since the worker can run only one job
            // at a time.
            if (backgroundWorkerProcessLoader.IsBusy)
            {
                return;
            }
            // Only Desktop and Point of Sale need an open company file; CheckXeroConnected passes
            // whenever Xero is not the chosen host.
            if ((rdbdesktopbutton || rdbQBPOSbutton) && CommonUtilities.GetInstance().CompanyFile == null)
            {
                MessageBox.Show(this, "Open a QuickBooks company file first.", MessageCodes.GetValue("ProductName"));
                return;
            }
            if (!CheckOnlineConnected()) return;
            if (!CheckXeroConnected()) return;
            // The file is read and mapped here, on the UI thread, before the worker starts, so an
            // error in reading it is thrown from this click and not in the worker.
            object table = IsQbXmlFile(textBoxFileName.Text) ? (object)textBoxFileName.Text : ApplySelectedMapping(ReadDataFile(textBoxFileName.Text));
            buttonImport.Enabled = false;
            buttonCancel.Enabled = true;
            progressBarImport.Value = 0;
            // The first argument is the selected import type, and its enum type tells the worker
            // which host to send to; the second is the mapped table or the qbXML file's path.
            backgroundWorkerProcessLoader.RunWorkerAsync(new object[] { comboBoxImportType.SelectedItem, table });
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only sets CancellationPending; the send loops check it before each record, so the
            // record in progress finishes and the summary counts what was done.
            backgroundWorkerProcessLoader.CancelAsync();
        }

        private void backgroundWorkerProcessLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] arguments = (object[])e.Argument;
            // A qbXML file (a path, no table) is sent to QuickBooks Desktop alone.
            string host = arguments[0] is XeroImportType ? "Xero" : arguments[0] is OnlineImportType ? "QuickBooks Online" : arguments[0] is MYOBTransactionImportType ? "MYOB" : arguments[0] is POSImportType ? "QuickBooks Point of Sale" : null;
            // For example, an XeroImportType with a path stops here with "Importing a .xml file
            // into Xero is not available.".
            if (host != null && !(arguments[1] is DataTable)) { e.Result = "Importing a .xml file into " + host + " is not available."; return; }
            if (arguments[0] is XeroImportType) { e.Result = ImportXeroRows((XeroImportType)arguments[0], (DataTable)arguments[1]); return; }
            if (arguments[0] is OnlineImportType) { e.Result = ImportOnlineRows((OnlineImportType)arguments[0], (DataTable)arguments[1]); return; }
            // After MYOB and Point of Sale, only a plain ImportType is left: a table goes to
            // ImportRows, a path to ImportQbXmlFile.
            e.Result = arguments[0] is MYOBTransactionImportType ? ImportMYOBRows((MYOBTransactionImportType)arguments[0], (DataTable)arguments[1]) : arguments[0] is POSImportType ? ImportPOSRows((POSImportType)arguments[0], (DataTable)arguments[1]) : arguments[1] is DataTable ? ImportRows((ImportType)arguments[0], (DataTable)arguments[1]) : ImportQbXmlFile((ImportType)arguments[0], (string)arguments[1]);
        }

        private void backgroundWorkerProcessLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Runs on the UI thread, so the controls can be set here; the value is clamped to the
            // progress bar's 0 to 100 range.
            progressBarImport.Value = Math.Max(0, Math.Min(100, e.ProgressPercentage));
            labelStatus.Text = CommonUtilities.GetInstance().ValidateRowCount;
        }

        private void backgroundWorkerProcessLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            buttonImport.Enabled = true;
            buttonCancel.Enabled = false;
            // Error is checked first, because reading Result after the worker has thrown raises
            // that exception again.
            string summary = e.Error != null ? e.Error.Message : Convert.ToString(e.Result);
            // The status label shows only the counts line; ErrorSummary shows the whole text,
            // including each failed record.
            labelStatus.Text = summary.Split('\n')[0];
            new ErrorSummary(summary).Show(this);
        }

        /// <summary>
        /// Turns the rows into entries with the import class of the type, then sends them.
        /// Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportRows(ImportType importType, DataTable table)
        {
            string logDirectory = CommonUtilities.GetInstance().logDirectoryPath;
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            // The default account settings are read once per import and passed to the import class
            // of each type.
            DefaultAccountSettings defaults = new DefaultAccountSettings().GetDefaultAccountSettings();
            switch (importType)
            {
                case ImportType.Class:
                    // Class, Customer and most item types are looked up by FullName, which joins
                    // the parent's name with a colon.
                    return SendListEntries(ImportClassList.GetInstance().ImportClassData(companyFile, table, ref logDirectory, defaults), "Class",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ClassQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ClassQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateClassInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.Customer:
                    return SendListEntries(ImportCustomerClass.GetInstance().ImportCustomerData(companyFile, table, ref logDirectory, defaults), "Customer",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (CustomerQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (CustomerQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateCustomerInQuickBooks(ref status, ref request, row, app, id, edit, "0"));
                case ImportType.Account:
                    // An account's ParentRef is a list: its first entry is the parent, and an
                    // empty list gives the plain name.
                    return SendListEntries(ImportAccountClass.GetInstance().ImportAccountData(companyFile, table, ref logDirectory, defaults), "Account",
                        entry => FullNameOf(entry.ParentRef.Count == 0 ? null : entry.ParentRef[0], entry.Name),
                        (AccountQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (AccountQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateAccountInQuickBooks(ref status, ref request, row, app, id, edit, "0"));
                case ImportType.BillingRate:
                    // With no update, overwrite is ignored for billing rates: no lookup is made
                    // and every row is added.
                    return SendListEntries(ImportBillingRateClass.GetInstance().ImportBillingRateData(companyFile, table, ref logDirectory, defaults), "BillingRate",
                        entry => entry.Name,
                        (BillingRateQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app), null);
                case ImportType.CustomFieldList:
                    // Custom field values use their own lookup, FindDataExtValue, in place of the
                    // FullName query, and the update ignores the ids passed to it.
                    return SendListEntries(ImportDataExtClass.GetInstance().ImportDataExt(companyFile, table, ref logDirectory, defaults), "DataExt",
                        entry => entry.DataExtName + " of " + entry.ListObjRef[0].FullName,
                        (DataExtQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (DataExtQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateDataExtInQuickBooks(ref status, ref request, row, app),
                        FindDataExtValue);
                case ImportType.Employee:
                    // Employees are named for the failure report from their first, middle and last
                    // names.
                    return SendListEntries(ImportEmployeeClass.GetInstance().ImportEmployeeData(companyFile, table, ref logDirectory, defaults), "Employee",
                        entry => NameOfPerson(entry.FirstName, entry.MiddleName, entry.LastName),
                        (EmployeeQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (EmployeeQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateEmployeeInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemDiscount:
                    return SendListEntries(ImportItemDiscountClass.GetInstance().ImportItemDiscountData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ItemDiscountQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemDiscountQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemDiscountInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemGroup:
                    return SendListEntries(ImportItemGroupClass.GetInstance().ImportItemGroupData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => entry.Name,
                        (ItemGroupQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemGroupQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemGroupInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemInventory:
                    return SendListEntries(ImportItemInventoryClass.GetInstance().ImportItemInventoryData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ItemInventoryQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemInventoryQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemInventoryInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemNonInventory:
                    return SendListEntries(ImportItemNonInventoryClass.GetInstance().ImportItemNonInventoryData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ItemNonInventoryQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemNonInventoryQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemNonInventoryInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemOtherCharge:
                    return SendListEntries(ImportItemOtherChargeClass.GetInstance().ImportItemOtherChargeData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ItemOtherChargeQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemOtherChargeQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemOtherChargeInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemPayment:
                    return SendListEntries(ImportItemPaymentClass.GetInstance().ImportItemPaymentData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => entry.Name,
                        (ItemPaymentQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemPaymentQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemPaymentInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemSalesTax:
                    return SendListEntries(ImportItemSalesTaxClass.GetInstance().ImportItemSalesTaxData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => entry.Name,
                        (ItemSalesTaxQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemSalesTaxQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemSalesTaxInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemSalesTaxGroup:
                    return SendListEntries(ImportItemSalesTaxGroupClass.GetInstance().ImportItemSalesTaxGroupData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => entry.Name,
                        (ItemSalesTaxGroupQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemSalesTaxGroupQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemSalesTaxGroupInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ItemService:
                    return SendListEntries(ImportItemServiceClass.GetInstance().ImportItemServiceData(companyFile, table, ref logDirectory, defaults), "Item",
                        entry => FullNameOf(entry.ParentRef, entry.Name),
                        (ItemServiceQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ItemServiceQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateItemServiceInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.ListMerge:
                    // List merges have their own send loop, since a merge neither adds nor updates
                    // a single record.
                    return SendListMergeEntries(ImportListMergeClass.GetInstance().ImportListMergeData(companyFile, table, ref logDirectory, defaults));
                case ImportType.OtherName:
                    return SendListEntries(ImportOtherNameClass.GetInstance().ImportOtherNameData(companyFile, table, ref logDirectory, defaults), "OtherName",
                        entry => entry.Name,
                        (OtherNameQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (OtherNameQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateOtherNameInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.PayrollItemWage:
                    return SendListEntries(ImportPayrollItemWageClass.GetInstance().ImportPayrollItemWageData(companyFile, table, ref logDirectory, defaults), "PayrollItemWage",
                        entry => entry.Name,
                        (PayrollItemWageQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app), null);
                case ImportType.PriceLevel:
                    // The price-level import class does not take the company file, and its records
                    // are found with FindPriceLevel.
                    return SendListEntries(ImportPriceLevelClass.GetInstance().ImportPriceLevelData(table, ref logDirectory, defaults), "PriceLevel",
                        entry => entry.Name,
                        (PriceLevelAddEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (PriceLevelAddEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdatePriceLevelInQuickBooks(ref status, ref request, row, app, id, edit),
                        FindPriceLevel);
                case ImportType.UnitOfMeasureSet:
                    return SendListEntries(ImportUnitOfMeasureSetClass.GetInstance().ImportUnitOfMeasureSetData(companyFile, table, ref logDirectory, defaults), "UnitOfMeasureSet",
                        entry => entry.Name,
                        (UnitOfMeasureSetEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app), null);
                case ImportType.Vehicle:
                // Both import types read vehicle rows and send them as Vehicle records.
                case ImportType.VehicleList:
                    return SendListEntries(ImportVehicleListClass.GetInstance().ImportVehicleListData(companyFile, table, ref logDirectory, defaults), "Vehicle",
                        entry => entry.Name,
                        (VehicleListQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (VehicleListQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateVehicleInQuickBooks(ref status, ref request, row, app, id, edit));
                case ImportType.Vendor:
                    return SendListEntries(ImportVendorClass.GetInstance().ImportVendorData(companyFile, table, ref logDirectory, defaults), "Vendor",
                        entry => entry.Name,
                        (VendorQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (VendorQBEntry entry, ref string status, ref string request, int row, string app, string id, string edit) => entry.UpdateVendorInQuickBooks(ref status, ref request, row, app, id, edit));
                default:
                    // Any type not listed here is a transaction type, handled by
                    // ImportTransactionRows.
                    return ImportTransactionRows(importType, table, companyFile, logDirectory, defaults);
            }
        }

        private static string FullNameOf(QuickBookEntities.BaseRef parent, string name)
        {
            // A parent of "Food" or "Food:" with the name "Fruit" both give "Food:Fruit", because
            // the trailing colons are trimmed first; a null or blank parent gives "Fruit".
            return parent == null || string.IsNullOrEmpty(parent.FullName) ? name : parent.FullName.TrimEnd(':') + ":" + name;
        }

        /// <summary>
        /// Sends list records: with overwrite set, a record found by its FullName (or by the
        /// entry's own lookup) is updated with its ListID and EditSequence; every other record is
        /// added. Records QuickBooks can not change (no update) are always added.
        /// </summary>
        private string SendListEntries<T>(IList<T> entries, string listType, Func<T, string> fullName, AddEntry<T> add, UpdateEntry<T> update, Func<T, string[]> lookup = null)
        {
            // A null list means the import class stopped before making entries, so nothing is
            // sent.
            if (entries == null)
            {
                return "The import was stopped.";
            }
            // The company file path goes to every add and update call as their appName argument.
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            int added = 0, updated = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                // Integer percent of records started: record 3 of 8 reports 37, and the last
                // record reports 100.
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                string status = string.Empty;
                string request = string.Empty;
                // The lookup only runs with overwrite set and an update delegate present; a type's
                // own lookup, when given, replaces the FullName query.
                string[] existing = rdbuttonoverwrite && update != null ? (lookup != null ? lookup(entry) : FindListRecord(listType, fullName(entry))) : null;
                // existing[0] is the ListID and existing[1] the EditSequence, in the order
                // FindListRecord returns them.
                bool sent = existing != null
                    ? update(entry, ref status, ref request, row, companyFile, existing[0], existing[1])
                    : add(entry, ref status, ref request, row, companyFile);
                if (!sent)
                {
                    failed++;
                    // Each failure names the record's number and full name, with the status text
                    // QuickBooks returned.
                    failures.AppendLine("Record " + row + " (" + fullName(entry) + "): " + status.Trim());
                }
                else if (existing != null)
                {
                    updated++;
                }
                else
                {
                    added++;
                }
            }
            // The first line is always the counts, which ImportRows' caller shows as the status;
            // after a cancel they cover only the records reached.
            return added + " added, " + updated + " updated, " + failed + " failed" + Environment.NewLine + failures;
        }

        /// <summary>
        /// Looks up a list record by FullName; returns its ListID and EditSequence, or null.
        /// </summary>
        private string[] FindListRecord(string listType, string fullName)
        {
            XmlDocument request = new XmlDocument();
            request.AppendChild(request.CreateXmlDeclaration("1.0", null, null));
            // Uses the version found by OpenCompanyFile; the request is built as XML, so special
            // characters in the name are escaped.
            request.AppendChild(request.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement messages = (XmlElement)request.AppendChild(request.CreateElement("QBXML")).AppendChild(request.CreateElement("QBXMLMsgsRq"));
            messages.SetAttribute("onError", "stopOnError");
            // For example, listType "Customer" and the name "Food:Fruit" give a CustomerQueryRq
            // holding FullName "Food:Fruit".
            messages.AppendChild(request.CreateElement(listType + "QueryRq")).AppendChild(request.CreateElement("FullName")).InnerText = fullName;

            XmlDocument response = new XmlDocument();
            response.LoadXml(SendRequest(request.OuterXml));
            // Takes the first child of the query response that has a ListID, such as a
            // CustomerRet; when QuickBooks finds no record there is none, and the caller adds the
            // row instead.
            XmlNode record = response.SelectSingleNode("/QBXML/QBXMLMsgsRs/" + listType + "QueryRs/*[ListID]");
            // The EditSequence is returned with the ListID because QuickBooks needs both to change
            // the record.
            return record == null ? null : new[] { record["ListID"].InnerText, record["EditSequence"].InnerText };
        }

        /// <summary>
        /// Sends a request in a new session on the open company file, as the entry classes do.
        /// </summary>
        private static string SendRequest(string requestXml)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            // Ends the current session and begins a new one on the same file, keeping the shared
            // ticket valid for the entry classes that use it next.
            common.QBRequestProcessor.EndSession(common.QBSessionTicket);
            common.QBSessionTicket = common.QBRequestProcessor.BeginSession(common.CompanyFile, QBFileMode.qbFileOpenDoNotCare);
            return common.QBRequestProcessor.ProcessRequest(common.QBSessionTicket, requestXml);
        }
        #endregion

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Point of Sale has its own session, closed first.
            ClosePOSSession();
            CommonUtilities common = CommonUtilities.GetInstance();
            if (common.QBRequestProcessor != null)
            {
                // The session is ended before the connection is closed, and the processor is
                // cleared so that a later OpenCompanyFile would make a new one.
                common.QBRequestProcessor.EndSession(common.QBSessionTicket);
                common.QBRequestProcessor.CloseConnection();
                common.QBRequestProcessor = null;
            }
            base.OnFormClosed(e);
        }
    }
}
