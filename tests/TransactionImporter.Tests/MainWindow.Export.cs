using System;
using System.Data;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// The export part of the main window, driven as a user would: records added to the
    /// stand-in by qbXML, then type and filters chosen, Export pressed, the grid read, Save pressed.
    /// </summary>
    internal sealed partial class MainWindow
    {
        /// <summary>
        /// Sends XxxAdd elements (one request each) and returns the stored records.
        /// </summary>
        public XmlNode[] Add(params string[] adds)
        {
            XmlNode[] stored = new XmlNode[adds.Length];
            for (int i = 0; i < adds.Length; i++)
            {
                string name = adds[i].Substring(1, adds[i].IndexOfAny(new[] { '>', ' ' }) - 1);
                XmlNode reply = Query("<" + name + "Rq>" + adds[i] + "</" + name + "Rq>").SelectSingleNode("//" + name + "Rs");
                Assert.True(reply.Attributes["statusCode"].Value == "0", reply.Attributes["statusMessage"].Value);
                stored[i] = reply.FirstChild;
            }
            return stored;
        }

        /// <summary>
        /// Exports the type with the filter and returns the table shown in the grid (null when
        /// none is shown).
        /// </summary>
        public DataTable Export(Enum type, QBExportFilter filter = QBExportFilter.All, DateTime? from = null, DateTime? to = null,
            string fromRef = "", string toRef = "", string paid = "All", string entities = "", bool inactive = false, string reportType = null)
        {
            Control<ComboBox>("comboBoxExportType").SelectedItem = type;
            ComboBox filters = Control<ComboBox>("comboBoxExportFilter");
            Assert.Contains(filter, filters.Items.Cast<object>());
            filters.SelectedItem = filter;
            Control<DateTimePicker>("dateTimePickerExportFrom").Value = from ?? DateTime.Today;
            Control<DateTimePicker>("dateTimePickerExportTo").Value = to ?? DateTime.Today;
            Control<TextBox>("textBoxExportFromRef").Text = fromRef;
            Control<TextBox>("textBoxExportToRef").Text = toRef;
            Control<ComboBox>("comboBoxExportPaidStatus").SelectedItem = paid;
            Control<TextBox>("textBoxExportEntities").Text = entities;
            Control<CheckBox>("checkBoxExportInactive").Checked = inactive;
            if (reportType != null)
            {
                Control<ComboBox>("comboBoxExportReportType").Text = reportType;
            }
            Control<DataGridView>("dataGridViewExport").DataSource = null;
            Button export = Control<Button>("buttonExport");
            export.PerformClick();
            Stopwatch watch = Stopwatch.StartNew();
            while (!export.Enabled || Form.backgroundWorkerQBItemLoader.IsBusy)
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(120), "the export did not end");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Application.DoEvents();
            return Control<DataGridView>("dataGridViewExport").DataSource as DataTable;
        }

        /// <summary>
        /// The status line of the export part.
        /// </summary>
        public string ExportStatus
        {
            get { return Control<Label>("labelExportStatus").Text; }
        }

        /// <summary>
        /// Saves the table shown to the file through the file name box and the Save button.
        /// </summary>
        public void SaveExport(string fileName)
        {
            Control<TextBox>("textBoxExportFileName").Text = fileName;
            Control<Button>("buttonExportSave").PerformClick();
        }
    }
}
