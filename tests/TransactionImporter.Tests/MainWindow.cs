using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using EDI.Constant;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = 1)]

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Drives the main window as a user would: QuickBooks Desktop chosen, a new company file
    /// opened, a file chosen and imported. Dialogs that come up are answered by a timer.
    /// </summary>
    internal sealed partial class MainWindow : IDisposable
    {
        public readonly TransactionImporter Form = new TransactionImporter();
        public readonly string CompanyFile = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".qbw");

        /// <summary>
        /// The texts of the row dialogs that came up, in order.
        /// </summary>
        public readonly System.Collections.Generic.List<string> Dialogs = new System.Collections.Generic.List<string>();

        public MainWindow()
        {
            Form.Show();
            Form.OpenCompanyFile(CompanyFile);
        }

        public T Control<T>(string name) where T : Control
        {
            return (T)Form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Imports CSV text as the given type and returns the summary shown at the end. A row
        /// dialog is answered by clicking the named button.
        /// </summary>
        public string Import(Enum type, string csv, bool overwrite = false, string dialogButton = "buttonIgnore")
        {
            using (Timer answer = new Timer { Interval = 50 })
            {
                answer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms["MessageDialog"];
                    if (dialog != null && dialog.Visible)
                    {
                        Dialogs.Add(dialog.Controls["labelMessage"].Text);
                        ((Button)dialog.Controls[dialogButton]).PerformClick();
                    }
                };
                answer.Start();
                return PressImport(type, TempFile(".csv", csv), overwrite);
            }
        }

        /// <summary>
        /// Chooses the file, the import type and the overwrite tick, presses Import, waits for the
        /// summary shown at the end, closes it and returns its text.
        /// </summary>
        public string PressImport(Enum type, string file, bool overwrite)
        {
            Control<TextBox>("textBoxFileName").Text = file;
            Control<ComboBox>("comboBoxImportType").SelectedItem = type;
            Control<CheckBox>("checkBoxOverwrite").Checked = overwrite;
            Control<Button>("buttonImport").PerformClick();
            Stopwatch watch = Stopwatch.StartNew();
            while (Application.OpenForms["ErrorSummary"] == null)
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(120), "the import did not end");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Form summary = Application.OpenForms["ErrorSummary"];
            string text = summary.Controls["textBoxSummary"].Text;
            summary.Close();
            return text;
        }

        /// <summary>
        /// Sends a qbXML query to the open company file and returns the reply.
        /// </summary>
        public XmlDocument Query(string queryXml)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            XmlDocument reply = new XmlDocument();
            reply.LoadXml(common.QBRequestProcessor.ProcessRequest(common.QBSessionTicket,
                "<?xml version=\"1.0\"?><?qbxml version=\"13.0\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\">" + queryXml + "</QBXMLMsgsRq></QBXML>"));
            return reply;
        }

        public void Dispose()
        {
            Form.Close();
            Form.Dispose();
            File.Delete(CompanyFile);
        }
    }
}
