using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The main window with the message monitoring list opened from its Monitoring menu.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public MainWindow(SettingsDatabase database)
        {
            Form.Show();
        }

        public Form OpenMessageMonitoring()
        {
            MenuStrip menu = Control<MenuStrip>("menuStripMain");
            ((ToolStripMenuItem)((ToolStripMenuItem)menu.Items["menuMonitoring"]).DropDownItems["menuItemMessageMonitoring"]).PerformClick();
            Application.DoEvents();
            Form monitoring = Application.OpenForms["MessageMonitoring"];
            Form.FormClosed += delegate { monitoring.Close(); };
            return monitoring;
        }

        /// <summary>
        /// Clicks New or Edit on the list, fills the setup screen that opens (a null value is left
        /// as it is) and saves it, then closes it where it stays open. Returns the message boxes'
        /// texts.
        /// </summary>
        public static List<string> SetUpService(Form monitoring, string button, string name, string folder, string period, bool? active = null)
        {
            return AnswerMessageBoxes(() =>
            {
                using (Timer fill = new Timer { Interval = 50 })
                {
                    bool saved = false;
                    fill.Tick += (sender, e) =>
                    {
                        Form setup = Application.OpenForms["SetupMonitoringService"];
                        if (setup == null || !setup.Visible || saved)
                        {
                            return;
                        }
                        saved = true;
                        if (name != null)
                        {
                            setup.Controls["textBoxServiceName"].Text = name;
                        }
                        if (folder != null)
                        {
                            setup.Controls["textBoxFolderPath"].Text = folder;
                        }
                        if (period != null)
                        {
                            ((ComboBox)setup.Controls["comboBoxPeriod"]).SelectedItem = period;
                        }
                        if (active != null)
                        {
                            ((CheckBox)setup.Controls["checkBoxStatus"]).Checked = active.Value;
                        }
                        Click(setup, "buttonSave");
                        if (setup.Visible)
                        {
                            Click(setup, "buttonCancel");
                        }
                    };
                    fill.Start();
                    Click(monitoring, button);
                }
            }, DialogResult.Yes);
        }

        /// <summary>
        /// The rows of the monitoring list as shown: name, folder, period, state.
        /// </summary>
        public static List<string> ListedServices(Form monitoring)
        {
            DataGridView grid = (DataGridView)monitoring.Controls["dataGridViewMessageServices"];
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value))).ToList();
        }
    }

    /// <summary>
    /// A new settings database made from the program's schema in the local MariaDB, set as the
    /// program's connection (MySQLConnectionString and NewMySQLConnection), and the monitoring
    /// service's template beside the program (the test host); all removed at the end.
    /// </summary>
    internal sealed class SettingsDatabase : IDisposable
    {
        public readonly string Name = "ti_settings_" + Guid.NewGuid().ToString("N");
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ti-monitor-" + Guid.NewGuid().ToString("N"));

        public SettingsDatabase(string seedSql = "")
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServiceClass.cs"), Path.Combine(Application.StartupPath, "ServiceClass.cs"), true);
            Sql("CREATE DATABASE " + Name, string.Empty);
            Sql(File.ReadAllText(MainWindow.RepositoryFile("src", "DBConnection", "settings-schema.sql")) + seedSql);
            Directory.CreateDirectory(Folder);
            string connection = "Driver={MariaDB Unicode};Server=localhost;Socket=/run/mysqld/mysqld.sock;Database=" + Name + ";User=" + Environment.UserName;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TransactionImporter"))
            {
                key.SetValue("MySQLConnectionString", connection);
                key.SetValue("NewMySQLConnection", connection);
            }
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Runs SQL in the database through the mysql client; returns the rows, tab-separated.
        /// </summary>
        public string Sql(string sql, string database = null)
        {
            return MainWindow.Mysql(sql, database ?? Name);
        }

        public void Dispose()
        {
            Sql("DROP DATABASE " + Name, string.Empty);
            Directory.Delete(Folder, true);
            File.Delete(Path.Combine(Application.StartupPath, "ServiceClass.cs"));
            if (Directory.Exists(Path.Combine(Application.StartupPath, "LOG")))
            {
                Directory.Delete(Path.Combine(Application.StartupPath, "LOG"), true);
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TransactionImporter"))
            {
                key.DeleteValue("MySQLConnectionString", false);
                key.DeleteValue("NewMySQLConnection", false);
            }
        }
    }
}
