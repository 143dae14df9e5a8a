/*
 * Creates or edits a folder-monitoring Windows service. It turns a C# template file into a service
 * program with the chosen name, folder, polling period and database connection written in,
 * compiles it to an executable, installs it, starts or stops it, and stores it in the database.
 * The mode comes from the shared instance's ServiceName. When that is non-empty, Load fills the
 * form from the stored row and locks the name, and Save deletes and re-creates the existing
 * service and updates its row. Otherwise Save checks that the name is new, installs a fresh
 * service and inserts a row. Both Save paths end by refreshing the service grid on the open
 * MessageMonitoring form, so the caller must set ServiceName on the instance from GetInstance
 * before this form loads.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows.Forms;
using System.IO;
using System.CodeDom.Compiler;
using System.Globalization;
using System.ServiceProcess;
using System.Diagnostics;
using System.Text;
using System.Data;

namespace MessageMonitoringService
{
    /// <summary>
    /// Dialog for one monitoring service. Its behaviour turns on textBoxServiceName.ReadOnly, which
    /// Load sets to true only when an existing service is being edited; Save branches on that flag
    /// rather than on any separate mode field.
    /// </summary>
    public class SetupMonitoringService : Form
    {
        /// <summary>
        /// Shared instance handed out by GetInstance; it is created on the first request and
        /// returned on every later one.
        /// </summary>
        private static SetupMonitoringService m_SetupMonitoringService;
        /// <summary>
        /// Container for designer components; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;
        private Label labelNameOfService;
        private TextBox textBoxServiceName;
        private CheckBox checkBoxStatus;
        private Label labelFolderMessage;
        private TextBox textBoxFolderPath;
        private Button buttonBrowse;
        private Label labelCondition;
        private ComboBox comboBoxPeriod;
        private Button buttonSave;
        private Button buttonCancel;
        private FolderBrowserDialog folderBrowserDialogService;
        /// <summary>
        /// Name of the service to edit. An empty or null value means the form opens for a new
        /// service; it starts empty.
        /// </summary>
        private string serviceName = string.Empty;

        /// <summary>
        /// Load reads this through GetInstance, and both Save paths reset it to empty once
        /// compilation succeeds, so the next opening falls back to new-service mode unless the
        /// caller sets it again.
        /// </summary>
        public string ServiceName
        {
            get { return serviceName; }
            set { serviceName = value; }
        }

        /// <summary>
        /// The designer setup has to run first so that comboBoxPeriod exists before AddFolderPeriod
        /// clears and refills it.
        /// </summary>
        public SetupMonitoringService()
        {
            InitializeComponent();
            AddFolderPeriod();
        }

        /// <summary>
        /// Returns the shared form and creates it on the first call. Load and Save both read and
        /// reset the mode through this instance, even when they run on another instance of the
        /// form.
        /// </summary>
        public static SetupMonitoringService GetInstance()
        {
            if (m_SetupMonitoringService == null)
            {
                m_SetupMonitoringService = new SetupMonitoringService();
            }

            return m_SetupMonitoringService;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a single-quoted SQL literal, for
        /// example it's becomes it''s; null stays null. Save and Load apply it to the service name
        /// and folder before formatting them into the SQLQueries strings.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        private void SetupMonitoringService_Load(object sender, EventArgs e)
        {
            // Fields are emptied first so values from an earlier use of the shared form do not
            // linger; ClearForm leaves no period selected (index -1).
            ClearForm();
            try
            {
                // If the trading-partner lookup throws, the error and stack trace are logged, a
                // message is shown and loading stops, leaving the fields cleared and the name box
                // in whatever read-only state it already had.
                try
                {
                    DataTable dt = MailSettings.TradingPartner.GeteBayTradingPartner();
                }
                catch (Exception ex)
                {
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                    MessageBox.Show("Unable to ", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Edit mode is chosen from the shared instance's name. Non-empty text loads the
                // stored row and locks the name box. Null or empty text unlocks it and gives it
                // focus for a new service, in both else branches below.
                if (GetInstance().ServiceName != null)
                {
                    if (GetInstance().ServiceName.ToString() != string.Empty)
                    {
                        textBoxServiceName.Text = GetInstance().ServiceName;
                        // SQMS31 fetches the stored settings for this name, and only row 0 is
                        // read. If the dataset is null or has no rows, the form shows just the
                        // locked name, with no folder and no period chosen.
                        DataSet dataSet = DBConnection.MySqlDataAcess.ExecuteDataset(string.Format(SQLQueries.Queries.SQMS31, EscapeSqlValue(GetInstance().ServiceName.ToString())));
                        // Making the box read-only is what sends Save down the update path.
                        textBoxServiceName.ReadOnly = true;
                        if (dataSet != null)
                        {
                            if (dataSet.Tables[0].Rows.Count != 0)
                            {
                                {
                                    if (dataSet.Tables[0].Rows[0][DataProcessingBlocks.MessageMonitorColumns.Folder.ToString()].ToString().Contains("/"))
                                    {
                                        textBoxFolderPath.Text = dataSet.Tables[0].Rows[0][DataProcessingBlocks.MessageMonitorColumns.Folder.ToString()].ToString();
                                    }
                                }
                                // IsActive is parsed as an integer. A value of 0 unchecks Active
                                // and any other number checks it; a non-numeric value throws and
                                // is reported by the outer catch.
                                if (Convert.ToInt32(dataSet.Tables[0].Rows[0][DataProcessingBlocks.MessageMonitorColumns.IsActive.ToString()].ToString()) == 0)
                                {
                                    checkBoxStatus.Checked = false;
                                }
                                else
                                {
                                    checkBoxStatus.Checked = true;
                                }

                                // The stored period text is compared with every combo item, and
                                // the last match wins. For example, "2 hour" selects index 8. With
                                // no match, index 0 (the "< Select >" placeholder) is selected,
                                // and Save rejects it.
                                string period = dataSet.Tables[0].Rows[0][DataProcessingBlocks.MessageMonitorColumns.Period.ToString()].ToString();
                                int selectedIndex = 0;
                                for (int index = 0; index < comboBoxPeriod.Items.Count; index++)
                                {
                                    if (period == comboBoxPeriod.Items[index].ToString())
                                    {
                                        selectedIndex = index;
                                    }
                                }

                                comboBoxPeriod.SelectedIndex = selectedIndex;
                            }
                        }
                    }
                    else
                    {
                        textBoxServiceName.ReadOnly = false;
                        textBoxServiceName.Focus();
                    }
                }
                else
                {
                    textBoxServiceName.ReadOnly = false;
                    textBoxServiceName.Focus();
                }
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                MessageBox.Show(ex.Message, "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the fields and the browser's remembered folder, sets DialogResult to Cancel and
        /// closes the form. The shared ServiceName is left as it is.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            textBoxServiceName.Text = string.Empty;
            textBoxFolderPath.Text = string.Empty;
            comboBoxPeriod.SelectedIndex = -1;
            folderBrowserDialogService.SelectedPath = null;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Save has two paths. The first, for a read-only name, rebuilds an existing service and
        /// updates its row. The second, in the else branch, validates and creates a new service and
        /// inserts a row. Both generate source from the template, compile it, install it, start or
        /// stop it and refresh the grid.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            if (textBoxServiceName.ReadOnly == true)
            {
                // Index 0 is the "< Select >" placeholder and -1 means no selection; both are
                // refused.
                if (comboBoxPeriod.SelectedIndex <= 0)
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG106"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBoxPeriod.Focus();
                    return;
                }

                // In this path the folder must be set and must also exist on disk. The new-service
                // path only checks that it is not blank.
                if (string.IsNullOrEmpty(textBoxFolderPath.Text))
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG105"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxFolderPath.Focus();
                    return;
                }
                else
                {
                    if (!string.IsNullOrEmpty(textBoxFolderPath.Text.Trim()) && !Directory.Exists(textBoxFolderPath.Text))
                    {
                        MessageBox.Show("Invalid Folder Path.Please select different Folder Path.", "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxFolderPath.Focus();
                        return;
                    }
                }

                //DELETE MONITORING SERVICE
                string deleteServicePath;
                // Removes the existing service through sc via cmd before re-creating it under the
                // same name. Quote characters are stripped so the name stays one quoted argument.
                // The returned text is what sc printed.
                deleteServicePath = RemoveMonitoringServices("SC DELETE \"" + textBoxServiceName.Text.Replace("\"", string.Empty) + "\"");

                // The output is compared with message MSG113 after its line breaks are removed.
                // When it contains that text, a stop is also sent, because the service control
                // manager removes a service marked for deletion only once it has stopped. Any
                // other output is logged, and the rebuild goes on either way.
                if (deleteServicePath.Contains(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG113").ToString().Replace("\n", string.Empty).Replace("\r", string.Empty)))
                {
                    RemoveMonitoringServices("SC stop \"" + textBoxServiceName.Text.Replace(" ", string.Empty).Replace("\"", string.Empty) + "\"");
                }
                else
                {
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(deleteServicePath);
                }

                // The template is read from the application folder. It must contain the exact
                // placeholder lines matched below, or those values are not filled in.
                string filePath = Application.StartupPath + @"\ServiceClass.cs";
                // The LOGS setting gives the folder for the service's log file and the generated
                // source. A value starting with a directory separator is taken as relative to the
                // application folder and moved from Program Files to ProgramData. For example,
                // "\Logs" with the app in C:\Program Files\App gives C:\ProgramData\App\Logs. The
                // setting must exist, since StartsWith is called on it directly.
                string saveServiceLogPath = System.Configuration.ConfigurationManager.AppSettings.Get("LOGS");
                if (saveServiceLogPath.StartsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    saveServiceLogPath = Application.StartupPath + saveServiceLogPath;
                    try
                    {
                        saveServiceLogPath = saveServiceLogPath.Replace("Program Files", "ProgramData");
                    }
                    catch
                    {
                    }
                }

                // The folder is created when missing, so both the log file path written into the
                // service and the generated source file have somewhere to go.
                if (!Directory.Exists(saveServiceLogPath))
                    Directory.CreateDirectory(saveServiceLogPath);

                // Per-service log file, for example ...\Logs\Orders.txt for a service named
                // Orders. It is fixed here, before the second Program Files replacement below.
                string saveServicelogfile = saveServiceLogPath + "\\" + textBoxServiceName.Text + ".txt";

                try
                {
                    // For a relative LOGS value the replacement above has already run, so this
                    // changes nothing; only absolute values can be altered here.
                    saveServiceLogPath = saveServiceLogPath.Replace("Program Files", "ProgramData");
                }
                catch
                {
                }
                // The rewritten source is written to this file and compiled from it; it sits
                // beside the log files.
                string folderPath = saveServiceLogPath + "\\ServiceClass.cs";
                // This entry point is added to the template class because the compiler is asked
                // for an executable, which needs a Main. It hands ServiceClass to the service
                // control manager.
                string mainMethod = "static void Main() { System.ServiceProcess.ServiceBase.Run(new ServiceClass());  }";
                string timeToCheckFolder = string.Empty;
                // Turns the chosen period into the timer interval in milliseconds, as text. For
                // example, "15 minute" gives 15 × 60000 = 900000, and the largest, "12 hour",
                // gives 12 × 3600000 = 43200000, well within int. Each real item that
                // AddFolderPeriod adds has a case; any other text falls to the 10-minute default
                // of 600000.
                switch (comboBoxPeriod.SelectedItem.ToString())
                {
                    case "1 minute":
                        timeToCheckFolder = Convert.ToString((1 * 60000));
                        break;
                    case "5 minute":
                        timeToCheckFolder = Convert.ToString((5 * 60000));
                        break;
                    case "10 minute":
                        timeToCheckFolder = Convert.ToString((10 * 60000));
                        break;
                    case "15 minute":
                        timeToCheckFolder = Convert.ToString((15 * 60000));
                        break;
                    case "30 minute":
                        timeToCheckFolder = Convert.ToString((30 * 60000));
                        break;
                    case "45 minute":
                        timeToCheckFolder = Convert.ToString((45 * 60000));
                        break;
                    case "1 hour":
                        timeToCheckFolder = Convert.ToString((1 * 3600000));
                        break;
                    case "2 hour":
                        timeToCheckFolder = Convert.ToString((2 * 3600000));
                        break;
                    case "5 hour":
                        timeToCheckFolder = Convert.ToString((5 * 3600000));
                        break;
                    case "10 hour":
                        timeToCheckFolder = Convert.ToString((10 * 3600000));
                        break;
                    case "12 hour":
                        timeToCheckFolder = Convert.ToString((12 * 3600000));
                        break;
                    default:
                        timeToCheckFolder = Convert.ToString((10 * 60000));
                        break;
                }

                // The index flag stays 1 until the first line whose trimmed text is a lone "}".
                // Main is appended after that line, and every later closing brace is copied
                // unchanged.
                int index = 1;
                StringBuilder monitorService = new StringBuilder();

                string mysqlConnection = string.Empty;

                // The connection string is read from the registry value NewMySQLConnection and
                // written unchanged into the generated source.
                mysqlConnection = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("NewMySQLConnection");
                // Rewrites the template line by line. Lines are compared after trimming, so
                // indentation in the template does not matter, but each replacement is written
                // without the original indentation. A placeholder whose text differs from these
                // literals is copied as it is and keeps its empty value.
                using (StreamReader readText = new StreamReader(filePath))
                {
                    string arrLine;
                    while ((arrLine = readText.ReadLine()) != null)
                    {
                        if (arrLine.Trim() == "}")
                        {
                            if (index == 1)
                            {
                                monitorService.AppendLine(arrLine);
                                monitorService.AppendLine();
                                monitorService.AppendLine(mainMethod);
                                monitorService.AppendLine();
                                index = 0;
                            }
                            else
                            {
                                monitorService.AppendLine(arrLine);
                            }
                        }
                        else if (arrLine.Trim() == "this.ServiceName = string.Empty;")
                        {
                            // Writes the chosen name into the generated service so its ServiceName
                            // matches the name given to ServiceInstaller below.
                            monitorService.AppendLine("this.ServiceName = \"" + textBoxServiceName.Text + "\";");
                        }
                        else if (arrLine.Trim() == "monitorTimer = new Timer(timerdelegates, null, 1000, 2000);")
                        {
                            // Keeps the template's 1000 ms first delay and replaces the 2000 ms
                            // repeat with the chosen interval, for example "monitorTimer = new
                            // Timer(timerdelegates, null, 1000, 900000);" for 15 minutes.
                            monitorService.AppendLine("monitorTimer = new Timer(timerdelegates, null, 1000, " + timeToCheckFolder + ");");
                        }
                        else if (arrLine.Trim() == "string directoryPath = string.Empty;")
                        {
                            // The folder goes into a verbatim string, so its backslashes need no
                            // escaping in the generated code.
                            monitorService.AppendLine("string directoryPath = @\"" + textBoxFolderPath.Text + "\";");
                        }
                        else if (arrLine.Trim() == "con.ConnectionString = string.Empty;")
                        {
                            // The connection string also goes into a verbatim literal.
                            monitorService.AppendLine("con.ConnectionString = @\"" + mysqlConnection + "\";");
                        }
                        else if (arrLine.Trim() == "flinfo.CopyTo(string.Empty, true);")
                        {
                            // Builds C# expression text, not a finished path. With the app in
                            // C:\Program Files\App, the emitted line becomes
                            // flinfo.CopyTo(@"C:\ProgramData\App\LOG\"+Attachname, true), which
                            // joins the LOG folder to the template's Attachname variable.
                            // buttonBrowse refuses this same folder as the monitored one.
                            string destinationPath = "\"" + Application.StartupPath + @"\LOG\""+Attachname";
                            try
                            {
                                destinationPath = destinationPath.Replace("Program Files", "ProgramData");
                            }
                            catch
                            {
                            }
                            monitorService.AppendLine("flinfo.CopyTo(@" + destinationPath + ", true);");
                        }
                        else if (arrLine.Trim() == "FileStream fs = new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write);")
                        {
                            // Points the generated service's log stream at the per-service .txt
                            // file computed above.
                            monitorService.AppendLine("FileStream fs = new FileStream(@\"" + saveServicelogfile + "\", FileMode.OpenOrCreate, FileAccess.Write);");
                        }
                        else if (arrLine.Trim() == "csvfl.CopyTo(string.Empty, true);")
                        {
                            // Same destination expression as the flinfo line, used here for the
                            // csvfl copy.
                            string destinationPath = "\"" + Application.StartupPath + @"\LOG\""+Attachname";
                            try
                            {
                                destinationPath = destinationPath.Replace("Program Files", "ProgramData");
                            }
                            catch
                            {
                            }
                            monitorService.AppendLine("csvfl.CopyTo(@" + destinationPath + ", true);");
                        }
                        else if (arrLine.Trim() == "string serviceText = string.Empty;")
                        {
                            // Second place where the name is written in, as the template's
                            // serviceText value.
                            monitorService.AppendLine("string serviceText = \"" + textBoxServiceName.Text + "\";");
                        }
                        else
                        {
                            monitorService.AppendLine(arrLine);
                        }
                    }
                }

                // Overwrites whatever source was generated last time in this folder.
                using (StreamWriter outfile = new StreamWriter(folderPath))
                {
                    outfile.Write(monitorService.ToString());
                }

                FileInfo fi = new FileInfo(folderPath);

                CodeDomProvider codeDomProvider = null;

                // This check always passes, because folderPath ends in ServiceClass.cs, so the C#
                // provider is always created and outputPath is always set.
                if (fi.Extension.ToUpper(CultureInfo.InvariantCulture) == ".CS")
                {
                    codeDomProvider = CodeDomProvider.CreateProvider("CSharp");
                }

                string outputPath = string.Empty;

                if (codeDomProvider != null)
                {
                    // The executable goes to the current working directory, not the startup
                    // folder. Every "." in the file name is replaced by "_" plus the service name,
                    // so ServiceClass.cs with the name Orders gives ServiceClass_Orderscs.exe.
                    outputPath = String.Format(@"{0}\{1}.exe", System.Environment.CurrentDirectory, fi.Name.Replace(@"."
                            , "_" + textBoxServiceName.Text));

                    CompilerParameters parameters = new CompilerParameters();
                    // References the compiled service needs: core, service and installer
                    // assemblies, configuration, data and XML, plus MySql.Data.dll for the
                    // connection set in the generated code.
                    parameters.ReferencedAssemblies.Add("System.dll");
                    parameters.ReferencedAssemblies.Add("System.ServiceProcess.dll");
                    parameters.ReferencedAssemblies.Add("System.Configuration.Install.dll");
                    parameters.ReferencedAssemblies.Add("System.Configuration.dll");
                    parameters.ReferencedAssemblies.Add("System.Data.dll");
                    parameters.ReferencedAssemblies.Add("System.Xml.dll");
                    parameters.ReferencedAssemblies.Add("MySql.Data.dll");

                    // Builds an executable on disk, because the installer registers its path;
                    // warnings do not stop the build.
                    parameters.GenerateExecutable = true;
                    parameters.OutputAssembly = outputPath;
                    parameters.GenerateInMemory = false;
                    parameters.TreatWarningsAsErrors = false;

                    CompilerResults compiledResults = codeDomProvider.CompileAssemblyFromFile(parameters, folderPath);

                    // On compile errors, message MSG118 is shown and Save stops. In this path the
                    // sc delete above has already been issued by then.
                    if (compiledResults.Errors.HasErrors)
                    {
                        MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG118"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // Clears the shared name so the next Load opens in new-service mode. This happens
                // before installing, so the name is cleared even if installation fails.
                GetInstance().ServiceName = string.Empty;

                ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller();

                // The service runs as LocalSystem. That account uses no credentials, so the user
                // name and password are left null.
                serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

                serviceProcessInstaller.Username = null;
                serviceProcessInstaller.Password = null;

                ServiceInstaller serviceInstaller = new ServiceInstaller();

                InstallContext Context = new InstallContext();

                // ServiceInstaller reads the executable to register from the context's
                // assemblypath parameter, for example
                // /assemblypath=C:\Work\ServiceClass_Orderscs.exe, so the freshly compiled file is
                // the one registered.
                String Param = String.Format(@"/assemblypath={0}", outputPath);
                string[] cmdline = { Param };
                Context = new System.Configuration.Install.InstallContext("", cmdline);
                serviceInstaller.Context = Context;

                serviceInstaller.DisplayName = "Weltevia Axis Service " + textBoxServiceName.Text;
                serviceInstaller.Description = "Weltevia Axis Message Monitoring Service";

                serviceInstaller.ServiceName = textBoxServiceName.Text;
                // A checked Active box means the service starts with Windows; unchecked means a
                // manual start.
                if (checkBoxStatus.Checked == true)
                {
                    serviceInstaller.StartType = ServiceStartMode.Automatic;
                }
                else
                {
                    serviceInstaller.StartType = ServiceStartMode.Manual;
                }

                // ServiceInstaller takes its account settings from its parent
                // ServiceProcessInstaller, so this link must be set before Install runs.
                serviceInstaller.Parent = serviceProcessInstaller;

                ListDictionary state = new ListDictionary();
                try
                {
                    // InstallService reports its own failure. Either way, the code below still
                    // tries to start or stop the service and update the row.
                    if (InstallService(serviceInstaller, state))
                    {
                        MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG119"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    ServiceController service = new ServiceController(textBoxServiceName.Text, System.Environment.MachineName);

                    // If inactive, a running service is stopped, with no time limit on the wait.
                    // If active, a service that is not running is started, waiting up to 30
                    // seconds. Errors in either case, such as the service not being present, are
                    // ignored.
                    if (checkBoxStatus.Checked == false)
                    {
                        try
                        {

                            if (service.Status == ServiceControllerStatus.Running)
                            {
                                service.Stop();
                                service.WaitForStatus(ServiceControllerStatus.Stopped);
                            }

                        }
                        catch
                        {

                        }
                    }
                    else
                    {
                        try
                        {


                            if (service.Status != ServiceControllerStatus.Running)
                            {
                                service.Start();
                                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                            }


                        }

                        catch
                        {

                        }
                    }

                    try
                    {
                        // IsActive is stored as 1 or 0 from the checkbox.
                        int active = 0;
                        if (checkBoxStatus.Checked == true)
                        {
                            active = 1;
                        }
                        // SQMS34 returns a value for this name, which is passed as the last
                        // argument of SQMS29. A null result skips the update without any message.
                        object count = DBConnection.MySqlDataAcess.ExecuteScaler(string.Format(SQLQueries.Queries.SQMS34, EscapeSqlValue(textBoxServiceName.Text)));

                        if (count != null)
                        {
                            // Arguments go in this order: name, folder, period text, active flag,
                            // then that value. Every backslash in the finished query becomes "//",
                            // which is why Load looks for "/" in stored folders.
                            DBConnection.MySqlDataAcess.ExecuteNonQuery(string.Format(SQLQueries.Queries.SQMS29, EscapeSqlValue(textBoxServiceName.Text), EscapeSqlValue(textBoxFolderPath.Text), comboBoxPeriod.SelectedItem.ToString(), active.ToString(), count.ToString()).Replace("\\", @"//"));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A database error is logged and shown, and Save returns with the form
                        // still open; the service has already been installed at this point.
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                        MessageBox.Show(ex.Message, "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    try
                    {
                        // Rebuilds the grid from SQMS33. The new table has five text columns: the
                        // first four are copied by position, and IsActive "0" becomes InActive
                        // while any other value becomes Active.
                        DataSet result = DBConnection.MySqlDataAcess.ExecuteDataset(SQLQueries.Queries.SQMS33);
                        DataTable dt = new DataTable();
                        if (result != null)
                        {
                            DataColumn dc1 = new DataColumn("MonitorId");
                            DataColumn dc2 = new DataColumn("Name");
                            DataColumn dc3 = new DataColumn("Folder");
                            DataColumn dc4 = new DataColumn("Period");
                            DataColumn dc5 = new DataColumn("IsActive");

                            dt.Columns.Add(dc1);
                            dt.Columns.Add(dc2);
                            dt.Columns.Add(dc3);
                            dt.Columns.Add(dc4);
                            dt.Columns.Add(dc5);

                            // With no rows returned, the grid is left as it was.
                            if (result.Tables[0].Rows.Count != 0)
                            {
                                // One array is reused for every row; LoadDataRow copies its values
                                // into a new row each time.
                                object[] row = new object[5];

                                foreach (DataRow dr in result.Tables[0].Rows)
                                {
                                    row[0] = dr[0].ToString();
                                    row[1] = dr[1].ToString();
                                    row[2] = dr[2].ToString();
                                    row[3] = dr[3].ToString();

                                    if (dr["IsActive"].ToString() == "0")
                                    {
                                        row[4] = "InActive";
                                    }
                                    else
                                    {
                                        row[4] = "Active";
                                    }

                                    dt.LoadDataRow(row, true);
                                }

                                dt.AcceptChanges();
                                // Needs an open form named MessageMonitoring with a control named
                                // dataGridViewMessageServices. Column 0, MonitorId, is then
                                // hidden. Any failure here is swallowed by the empty catch.
                                DataGridView dataGridViewServices = (DataGridView)((MessageMonitoring)Application.OpenForms["MessageMonitoring"]).Controls["dataGridViewMessageServices"];
                                dataGridViewServices.DataSource = dt;
                                dataGridViewServices.Columns[0].Visible = false;
                                result = null;
                            }
                        }
                        // The dialog closes only when the refresh code above did not throw.
                        this.Close();
                    }

                    catch
                    {

                    }
                }
                catch (System.Security.SecurityException ex)
                {
                    // Errors from installing or controlling the service are logged with their
                    // source, and both handlers show MSG119.
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Source);
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG119"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception ex)
                {
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Source);
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG119"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // For a new service, the name must be non-blank, a real period must be chosen, and
                // the database must not already report the name.
                if (string.IsNullOrEmpty(textBoxServiceName.Text.Trim()))
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG107"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxServiceName.Focus();
                    return;
                }

                if (comboBoxPeriod.SelectedIndex <= 0)
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG106"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    comboBoxPeriod.Focus();
                    return;
                }



                // SQMS32 returns a count for the trimmed name. Both null and any positive count
                // are refused with MSG110, so saving continues only on a count of 0.
                object count = DBConnection.MySqlDataAcess.ExecuteScaler(string.Format(SQLQueries.Queries.SQMS32, EscapeSqlValue(textBoxServiceName.Text.Trim())));

                if (count == null)
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG110"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxServiceName.Focus();
                    return;
                }

                if (Convert.ToInt32(count) > 0)
                {
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG110"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textBoxServiceName.Focus();
                    return;
                }

                try
                {
                    // This message appears before the folder check, so it is shown even when
                    // saving then stops for an empty folder.
                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG112"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    // Whitespace-only text counts as empty here.
                    if (string.IsNullOrEmpty(textBoxFolderPath.Text.Trim()))
                    {
                        MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG105"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        textBoxFolderPath.Focus();
                        return;
                    }

                    // From here to compilation, the steps match the edit path: template, log
                    // folder, Main, interval, line rewriting and build.
                    string filePath = Application.StartupPath + @"\ServiceClass.cs";
                    string saveServiceLogPath = System.Configuration.ConfigurationManager.AppSettings.Get("LOGS");
                    // Relative LOGS values are resolved against the application folder and moved
                    // to ProgramData, as in the edit path.
                    if (saveServiceLogPath.StartsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        saveServiceLogPath = Application.StartupPath + saveServiceLogPath;
                        try
                        {
                            saveServiceLogPath = saveServiceLogPath.Replace("Program Files", "ProgramData");
                        }
                        catch
                        {
                        }
                    }

                    if (!Directory.Exists(saveServiceLogPath))
                        Directory.CreateDirectory(saveServiceLogPath);

                    // Log file named after the service; the generated FileStream line below points
                    // at this path.
                    string saveServicelogfile = saveServiceLogPath + "\\" + textBoxServiceName.Text + ".txt";

                    try
                    {
                        saveServiceLogPath = saveServiceLogPath.Replace("Program Files", "ProgramData");
                    }
                    catch
                    {
                    }
                    string folderPath = saveServiceLogPath + "\\ServiceClass.cs";

                    string mainMethod = "static void Main() { System.ServiceProcess.ServiceBase.Run(new ServiceClass());  }";
                    string timeToCheckFolder = string.Empty;

                    // Same period-to-milliseconds table: "1 minute" gives 60000 and "1 hour" gives
                    // 3600000.
                    switch (comboBoxPeriod.SelectedItem.ToString())
                    {
                        case "1 minute":
                            timeToCheckFolder = Convert.ToString((1 * 60000));
                            break;
                        case "5 minute":
                            timeToCheckFolder = Convert.ToString((5 * 60000));
                            break;
                        case "10 minute":
                            timeToCheckFolder = Convert.ToString((10 * 60000));
                            break;
                        case "15 minute":
                            timeToCheckFolder = Convert.ToString((15 * 60000));
                            break;
                        case "30 minute":
                            timeToCheckFolder = Convert.ToString((30 * 60000));
                            break;
                        case "45 minute":
                            timeToCheckFolder = Convert.ToString((45 * 60000));
                            break;
                        case "1 hour":
                            timeToCheckFolder = Convert.ToString((1 * 3600000));
                            break;
                        case "2 hour":
                            timeToCheckFolder = Convert.ToString((2 * 3600000));
                            break;
                        case "5 hour":
                            timeToCheckFolder = Convert.ToString((5 * 3600000));
                            break;
                        case "10 hour":
                            timeToCheckFolder = Convert.ToString((10 * 3600000));
                            break;
                        case "12 hour":
                            timeToCheckFolder = Convert.ToString((12 * 3600000));
                            break;
                        default:
                            timeToCheckFolder = Convert.ToString((10 * 60000));
                            break;
                    }

                    // Main is added after the first lone closing brace only.
                    int index = 1;
                    StringBuilder monitorService = new StringBuilder();

                    string mysqlConnection = string.Empty;

                    mysqlConnection = TransactionImporter.TransactionImporter.GetConnectionValueFromReg("NewMySQLConnection");
                    // Same placeholder replacements as in the edit path; the template must contain
                    // these exact trimmed lines.
                    using (StreamReader readText = new StreamReader(filePath))
                    {
                        string arrLine;
                        while ((arrLine = readText.ReadLine()) != null)
                        {
                            if (arrLine.Trim() == "}")
                            {
                                if (index == 1)
                                {
                                    monitorService.AppendLine(arrLine);
                                    monitorService.AppendLine();
                                    monitorService.AppendLine(mainMethod);
                                    monitorService.AppendLine();
                                    index = 0;
                                }
                                else
                                {
                                    monitorService.AppendLine(arrLine);
                                }
                            }
                            else if (arrLine.Trim() == "this.ServiceName = string.Empty;")
                            {
                                monitorService.AppendLine("this.ServiceName = \"" + textBoxServiceName.Text + "\";");
                            }
                            else if (arrLine.Trim() == "monitorTimer = new Timer(timerdelegates, null, 1000, 2000);")
                            {
                                monitorService.AppendLine("monitorTimer = new Timer(timerdelegates, null, 1000, " + timeToCheckFolder + ");");
                            }
                            else if (arrLine.Trim() == "string directoryPath = string.Empty;")
                            {
                                monitorService.AppendLine("string directoryPath = @\"" + textBoxFolderPath.Text + "\";");
                            }
                            else if (arrLine.Trim() == "con.ConnectionString = string.Empty;")
                            {
                                monitorService.AppendLine("con.ConnectionString = @\"" + mysqlConnection + "\";");
                            }
                            else if (arrLine.Trim() == "flinfo.CopyTo(string.Empty, true);")
                            {
                                // Emitted as C# text that joins the LOG folder and Attachname, not
                                // as a finished path.
                                string destinationPath = "\"" + Application.StartupPath + @"\LOG\""+Attachname";
                                try
                                {
                                    destinationPath = destinationPath.Replace("Program Files", "ProgramData");
                                }
                                catch
                                {
                                }
                                monitorService.AppendLine("flinfo.CopyTo(@" + destinationPath + ", true);");
                            }
                            else if (arrLine.Trim() == "FileStream fs = new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write);")
                            {
                                monitorService.AppendLine("FileStream fs = new FileStream(@\"" + saveServicelogfile + "\", FileMode.OpenOrCreate, FileAccess.Write);");
                            }
                            else if (arrLine.Trim() == "csvfl.CopyTo(string.Empty, true);")
                            {
                                string destinationPath = "\"" + Application.StartupPath + @"\LOG\""+Attachname";
                                try
                                {
                                    destinationPath = destinationPath.Replace("Program Files", "ProgramData");
                                }
                                catch
                                {
                                }
                                monitorService.AppendLine("csvfl.CopyTo(@" + destinationPath + ", true);");
                            }
                            else if (arrLine.Trim() == "string serviceText = string.Empty;")
                            {
                                monitorService.AppendLine("string serviceText = \"" + textBoxServiceName.Text + "\";");
                            }
                            else
                            {
                                monitorService.AppendLine(arrLine);
                            }
                        }
                    }

                    using (StreamWriter outfile = new StreamWriter(folderPath))
                    {
                        outfile.Write(monitorService.ToString());
                    }

                    FileInfo fi = new FileInfo(folderPath);

                    CodeDomProvider codeDomProvider = null;

                    if (fi.Extension.ToUpper(CultureInfo.InvariantCulture) == ".CS")
                    {
                        codeDomProvider = CodeDomProvider.CreateProvider("CSharp");
                    }

                    string outputPath = string.Empty;

                    if (codeDomProvider != null)
                    {
                        // For example, the name Sales gives ServiceClass_Salescs.exe in the
                        // current directory.
                        outputPath = String.Format(@"{0}\{1}.exe", System.Environment.CurrentDirectory, fi.Name.Replace(@"."
                             , "_" + textBoxServiceName.Text));

                        CompilerParameters parameters = new CompilerParameters();
                        parameters.ReferencedAssemblies.Add("System.dll");
                        parameters.ReferencedAssemblies.Add("System.ServiceProcess.dll");
                        parameters.ReferencedAssemblies.Add("System.Configuration.Install.dll");
                        parameters.ReferencedAssemblies.Add("System.Configuration.dll");
                        parameters.ReferencedAssemblies.Add("System.Data.dll");
                        parameters.ReferencedAssemblies.Add("System.Xml.dll");
                        parameters.ReferencedAssemblies.Add("MySql.Data.dll");

                        parameters.GenerateExecutable = true;
                        parameters.OutputAssembly = outputPath;
                        parameters.GenerateInMemory = false;
                        parameters.TreatWarningsAsErrors = false;

                        CompilerResults compiledResults = codeDomProvider.CompileAssemblyFromFile(parameters, folderPath);

                        // Compile errors stop Save here with MSG115; in this path nothing has been
                        // installed or stored yet.
                        if (compiledResults.Errors.HasErrors)
                        {
                            MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG115"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // The shared name is cleared before installing, as in the edit path.
                    GetInstance().ServiceName = string.Empty;

                    ServiceProcessInstaller serviceProcessInstaller = new ServiceProcessInstaller();

                    serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

                    serviceProcessInstaller.Username = null;
                    serviceProcessInstaller.Password = null;

                    ServiceInstaller serviceInstaller = new System.ServiceProcess.ServiceInstaller();

                    InstallContext Context = new InstallContext();

                    String Param = String.Format(@"/assemblypath={0}", outputPath);
                    string[] cmdline = { Param };
                    // The compiled exe is registered through the assemblypath parameter.
                    Context = new InstallContext("", cmdline);
                    serviceInstaller.Context = Context;

                    serviceInstaller.DisplayName = "Weltevia Axis Service " + textBoxServiceName.Text;
                    serviceInstaller.Description = "Weltevia Axis Message Monitoring Service";

                    serviceInstaller.ServiceName = textBoxServiceName.Text;
                    if (checkBoxStatus.Checked == true)
                    {
                        serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
                    }
                    else
                    {
                        serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Manual;
                    }

                    // Account settings come from the parent installer, so this must be set before
                    // Install.
                    serviceInstaller.Parent = serviceProcessInstaller;

                    ListDictionary state = new ListDictionary();
                    try
                    {
                        // An install failure is reported inside InstallService and does not stop
                        // the start or stop and the insert below.
                        if (InstallService(serviceInstaller, state))
                        {
                            MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG116"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        ServiceController service = new ServiceController(textBoxServiceName.Text, System.Environment.MachineName);

                        // Same start and stop rules as the edit path, with errors ignored.
                        if (checkBoxStatus.Checked == false)
                        {
                            try
                            {

                                if (service.Status == ServiceControllerStatus.Running)
                                {
                                    service.Stop();
                                    service.WaitForStatus(ServiceControllerStatus.Stopped);
                                }

                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            try
                            {


                                if (service.Status != ServiceControllerStatus.Running)
                                {
                                    service.Start();
                                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                                }


                            }

                            catch
                            {

                            }
                        }

                        int active = 0;
                        if (checkBoxStatus.Checked == true)
                        {
                            active = 1;
                        }


                        // Inserts the row with SQMS28 (name, folder, period text, active flag),
                        // with backslashes in the query turned into "//". A database error here
                        // goes to the handlers below and is shown as MSG117.
                        DBConnection.MySqlDataAcess.ExecuteNonQuery(string.Format(SQLQueries.Queries.SQMS28, EscapeSqlValue(textBoxServiceName.Text), EscapeSqlValue(textBoxFolderPath.Text), comboBoxPeriod.SelectedItem.ToString(), active.ToString()).Replace("\\", @"//"));

                        // Name and folder are cleared and the placeholder period selected, leaving
                        // the form open and the name editable for another new service.
                        textBoxServiceName.Text = string.Empty;

                        textBoxFolderPath.Text = string.Empty;


                        comboBoxPeriod.SelectedIndex = 0;

                        try
                        {
                            // Same grid refresh as the edit path; this path also enables
                            // buttonDelete and buttonEdit on the MessageMonitoring form once rows
                            // exist. Errors are swallowed.
                            DataSet result = DBConnection.MySqlDataAcess.ExecuteDataset(SQLQueries.Queries.SQMS33);
                            DataTable dt = new DataTable();
                            if (result != null)
                            {
                                DataColumn dc1 = new DataColumn("MonitorId");
                                DataColumn dc2 = new DataColumn("Name");
                                DataColumn dc3 = new DataColumn("Folder");
                                DataColumn dc4 = new DataColumn("Period");
                                DataColumn dc5 = new DataColumn("IsActive");

                                dt.Columns.Add(dc1);
                                dt.Columns.Add(dc2);
                                dt.Columns.Add(dc3);
                                dt.Columns.Add(dc4);
                                dt.Columns.Add(dc5);

                                if (result.Tables[0].Rows.Count != 0)
                                {
                                    object[] row = new object[5];
                                    foreach (DataRow dr in result.Tables[0].Rows)
                                    {
                                        row[0] = dr[0].ToString();
                                        row[1] = dr[1].ToString();
                                        row[2] = dr[2].ToString();
                                        row[3] = dr[3].ToString();

                                        if (dr["IsActive"].ToString() == "0")
                                        {
                                            row[4] = "InActive";
                                        }
                                        else
                                        {
                                            row[4] = "Active";
                                        }

                                        dt.LoadDataRow(row, true);
                                    }

                                    dt.AcceptChanges();
                                    DataGridView dataGridViewServices = (DataGridView)((MessageMonitoring)Application.OpenForms["MessageMonitoring"]).Controls["dataGridViewMessageServices"];
                                    {
                                        dataGridViewServices = (DataGridView)((MessageMonitoring)Application.OpenForms["MessageMonitoring"]).Controls["dataGridViewMessageServices"];
                                        ((Button)((MessageMonitoring)Application.OpenForms["MessageMonitoring"]).Controls["buttonDelete"]).Enabled = true;
                                        ((Button)((MessageMonitoring)Application.OpenForms["MessageMonitoring"]).Controls["buttonEdit"]).Enabled = true;
                                        dataGridViewServices.DataSource = dt;
                                        dataGridViewServices.Columns[0].Visible = false;
                                        result = null;
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        // Errors from installing, controlling or inserting the service are logged
                        // with their source, and both handlers show MSG117.
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Source);
                        MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG117"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                        DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Source);
                        MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG117"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (Exception ex)
                {
                    // Earlier errors, such as a missing template, LOGS setting or unwritable
                    // folder, are logged with the stack trace and shown with their own text.
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                    DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                    MessageBox.Show(ex.Message, "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The folder text box is read-only, so this dialog is the only way to set the monitored
        /// folder.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialogService.ShowDialog() == DialogResult.OK)
            {
                string logPath = string.Empty;
                // This is the same LOG folder, with the same ProgramData substitution, that the
                // generated service copies files into. Choosing it is refused with MSG108. The
                // comparison is an exact, case-sensitive string match, so a different letter case
                // or a trailing separator would not match.
                logPath = Application.StartupPath + @"\LOG";
                try
                {
                    logPath = logPath.Replace("Program Files", "ProgramData");
                }
                catch
                {
                }
                if (folderBrowserDialogService.SelectedPath == logPath)
                {

                    MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG108"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    textBoxFolderPath.Text = folderBrowserDialogService.SelectedPath;
                }
            }
        }

        private void textBoxServiceName_KeyPress(object sender, KeyPressEventArgs e)
        {
            string blockedData = " ";
            // Each typed space is swallowed, which keeps spaces out of names passed to sc and used
            // in file names; only keystrokes are checked here.
            e.Handled = blockedData.Contains(e.KeyChar.ToString());
        }

        /// <summary>
        /// Installs the built service through Windows' service manager. Where that fails (as where
        /// there is none) the failure is reported and false returned; the service is saved all the
        /// same, so that it can be run another way, edited or deleted.
        /// </summary>
        private bool InstallService(ServiceInstaller serviceInstaller, ListDictionary state)
        {
            try
            {
                // Any exception from Install is logged with its source and shown as MSG117; false
                // tells the caller not to show its success message.
                serviceInstaller.Install(state);
                return true;
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Source);
                MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG117"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Runs the command through cmd /c with no window and returns everything it printed to
        /// standard output; error output is not captured. ReadToEnd waits until the command closes
        /// its output, so the call returns after sc ends. If starting fails, the error is logged
        /// and an empty string returned, which the edit path then logs as sc output.
        /// </summary>
        protected internal string RemoveMonitoringServices(string commandName)
        {
            try
            {
                var processInfo = new ProcessStartInfo("cmd", "/c " + commandName)
                {
                    RedirectStandardOutput = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                var process = new Process { StartInfo = processInfo };
                process.Start();
                return process.StandardOutput.ReadToEnd();
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                return string.Empty;
            }
        }

        private void comboBoxTradingPartner_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-enables the folder controls, resets the label text and refills the period list,
            // which also drops the current period selection.
            labelFolderMessage.Enabled = true;
            textBoxFolderPath.Enabled = true;
            buttonBrowse.Enabled = true;
            labelCondition.Text = "Check the folder every..";
            AddFolderPeriod();
        }

        /// <summary>
        /// Fills the period list. Index 0 is the placeholder that Save rejects, and each later
        /// entry has a matching case in Save's interval switch. The list is the same as the one the
        /// designer adds, so calling this from the constructor leaves the choices unchanged.
        /// </summary>
        private void AddFolderPeriod()
        {
            try
            {
                comboBoxPeriod.Items.Clear();
                object[] period = {
                                   "< Select >",
                                   "1 minute",
                                   "5 minute",
                                   "10 minute",
                                   "15 minute",
                                   "30 minute",
                                   "45 minute",
                                   "1 hour",
                                   "2 hour",
                                   "5 hour",
                                   "10 hour",
                                   "12 hour"};
                comboBoxPeriod.Items.AddRange(period);
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
        }

        /// <summary>
        /// Same list without "1 minute", eleven entries, so the first real choice, "5 minute", is
        /// at index 1.
        /// </summary>
        private void AddTransactionFolderPeriod()
        {
            try
            {
                comboBoxPeriod.Items.Clear();
                object[] period = {
                                   "< Select >",
                                   "5 minute",
                                   "10 minute",
                                   "15 minute",
                                   "30 minute",
                                   "45 minute",
                                   "1 hour",
                                   "2 hour",
                                   "5 hour",
                                   "10 hour",
                                   "12 hour"};
                comboBoxPeriod.Items.AddRange(period);
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
            }
        }

        private void ClearForm()
        {
            // Setting the index to -1 leaves the period box blank, not even showing the
            // placeholder.
            textBoxFolderPath.Text = string.Empty;
            textBoxServiceName.Text = string.Empty;
            comboBoxPeriod.SelectedIndex = -1;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, then the form's own
            // resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The name is limited to 40 characters, with spaces blocked by KeyPress.
        /// The folder box is read-only so only Browse fills it, Active is checked by default, and
        /// the period is a drop-down list with no free text. Save and Cancel answer Enter and
        /// Escape, and Load is wired here to SetupMonitoringService_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupMonitoringService));
            this.labelNameOfService = new System.Windows.Forms.Label();
            this.textBoxServiceName = new System.Windows.Forms.TextBox();
            this.checkBoxStatus = new System.Windows.Forms.CheckBox();
            this.labelFolderMessage = new System.Windows.Forms.Label();
            this.textBoxFolderPath = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.labelCondition = new System.Windows.Forms.Label();
            this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.folderBrowserDialogService = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // labelNameOfService
            // 
            this.labelNameOfService.AutoSize = true;
            this.labelNameOfService.Location = new System.Drawing.Point(27, 23);
            this.labelNameOfService.Name = "labelNameOfService";
            this.labelNameOfService.Size = new System.Drawing.Size(111, 13);
            this.labelNameOfService.TabIndex = 0;
            this.labelNameOfService.Text = "Name of Service :";
            // 
            // textBoxServiceName
            // 
            this.textBoxServiceName.Location = new System.Drawing.Point(160, 20);
            this.textBoxServiceName.MaxLength = 40;
            this.textBoxServiceName.Name = "textBoxServiceName";
            this.textBoxServiceName.Size = new System.Drawing.Size(196, 21);
            this.textBoxServiceName.TabIndex = 1;
            this.textBoxServiceName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxServiceName_KeyPress);
            // 
            // checkBoxStatus
            // 
            this.checkBoxStatus.AutoSize = true;
            this.checkBoxStatus.Checked = true;
            this.checkBoxStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxStatus.Location = new System.Drawing.Point(381, 19);
            this.checkBoxStatus.Name = "checkBoxStatus";
            this.checkBoxStatus.Size = new System.Drawing.Size(61, 17);
            this.checkBoxStatus.TabIndex = 2;
            this.checkBoxStatus.Text = "Active";
            this.checkBoxStatus.UseVisualStyleBackColor = true;
            // 
            // labelFolderMessage
            // 
            this.labelFolderMessage.AutoSize = true;
            this.labelFolderMessage.Location = new System.Drawing.Point(27, 78);
            this.labelFolderMessage.Name = "labelFolderMessage";
            this.labelFolderMessage.Size = new System.Drawing.Size(244, 13);
            this.labelFolderMessage.TabIndex = 3;
            this.labelFolderMessage.Text = "Select the folder that you want monitor : ";
            // 
            // textBoxFolderPath
            // 
            this.textBoxFolderPath.Location = new System.Drawing.Point(30, 109);
            this.textBoxFolderPath.MaxLength = 255;
            this.textBoxFolderPath.Name = "textBoxFolderPath";
            this.textBoxFolderPath.ReadOnly = true;
            this.textBoxFolderPath.Size = new System.Drawing.Size(375, 21);
            this.textBoxFolderPath.TabIndex = 4;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(432, 109);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 5;
            this.buttonBrowse.Text = "Browse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // labelCondition
            // 
            this.labelCondition.AutoSize = true;
            this.labelCondition.Location = new System.Drawing.Point(27, 155);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.Size = new System.Drawing.Size(146, 13);
            this.labelCondition.TabIndex = 6;
            this.labelCondition.Text = "Check the folder every..";
            // 
            // comboBoxPeriod
            // 
            this.comboBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPeriod.FormattingEnabled = true;
            this.comboBoxPeriod.Items.AddRange(new object[] {
            "< Select >",
            "1 minute",
            "5 minute",
            "10 minute",
            "15 minute",
            "30 minute",
            "45 minute",
            "1 hour",
            "2 hour",
            "5 hour",
            "10 hour",
            "12 hour"});
            this.comboBoxPeriod.Location = new System.Drawing.Point(30, 188);
            this.comboBoxPeriod.Name = "comboBoxPeriod";
            this.comboBoxPeriod.Size = new System.Drawing.Size(196, 21);
            this.comboBoxPeriod.TabIndex = 7;
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(271, 222);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 8;
            this.buttonSave.Text = "&Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(367, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // SetupMonitoringService
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(530, 317);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.comboBoxPeriod);
            this.Controls.Add(this.labelCondition);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFolderPath);
            this.Controls.Add(this.labelFolderMessage);
            this.Controls.Add(this.checkBoxStatus);
            this.Controls.Add(this.textBoxServiceName);
            this.Controls.Add(this.labelNameOfService);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetupMonitoringService";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setup Monitoring Service";
            this.Load += new System.EventHandler(this.SetupMonitoringService_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
