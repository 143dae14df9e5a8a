using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The main window with MYOB chosen and a company file open: a new database made from the
    /// stand-in schema in the local MariaDB, named after the file.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public MainWindow(MYOBCompany company)
        {
            Form.Show();
            Control<RadioButton>("radioButtonMYOB").Checked = true;
            Form.OpenCompanyFile(Path.Combine(Path.GetTempPath(), company.Name + ".myo"));
        }

        /// <summary>
        /// Opens "MYOB settings...", hands the dialog to the action, presses the named button and
        /// answers the message boxes that follow; returns their texts.
        /// </summary>
        public System.Collections.Generic.List<string> MYOBSettings(Action<Form> action, string button)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form settings = Application.OpenForms["MYOBAccountSettings"];
                    if (settings != null && settings.Visible)
                    {
                        timer.Stop();
                        action(settings);
                        ((Button)settings.Controls.Find(button, true)[0]).PerformClick();
                    }
                };
                timer.Start();
                return AnswerMessageBoxes(() => Control<Button>("buttonMYOBAccountSettings").PerformClick());
            }
        }

        /// <summary>
        /// Runs SQL through the mysql client, in the database where one is named; returns the
        /// rows, tab-separated.
        /// </summary>
        public static string Mysql(string sql, string database)
        {
            ProcessStartInfo start = new ProcessStartInfo("mysql", "-N -B " + database)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process mysql = Process.Start(start))
            {
                mysql.StandardInput.Write(sql);
                mysql.StandardInput.Close();
                string output = mysql.StandardOutput.ReadToEnd();
                string error = mysql.StandardError.ReadToEnd();
                mysql.WaitForExit();
                Assert.True(mysql.ExitCode == 0, error);
                return output.Trim();
            }
        }

        /// <summary>
        /// The file of the repository, found from the test host's folder upwards.
        /// </summary>
        public static string RepositoryFile(params string[] path)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, Path.Combine(path))))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd('/'));
            }
            return Path.Combine(folder, Path.Combine(path));
        }
    }

    /// <summary>
    /// A new MYOB stand-in company database, dropped at the end.
    /// </summary>
    internal sealed class MYOBCompany : IDisposable
    {
        public readonly string Name = "myob_" + Guid.NewGuid().ToString("N");

        public MYOBCompany(string seedSql)
        {
            Sql("CREATE DATABASE " + Name, null);
            Sql(File.ReadAllText(MainWindow.RepositoryFile("stubs", "MYOB", "myob-schema.sql")) + seedSql, Name);
        }

        /// <summary>
        /// Runs SQL in the database through the mysql client; returns the rows, tab-separated.
        /// </summary>
        public string Sql(string sql, string database = "")
        {
            return MainWindow.Mysql(sql, database == string.Empty ? Name : database);
        }

        public void Dispose()
        {
            Sql("DROP DATABASE " + Name, null);
        }
    }
}
