using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Drives the mapping screen and the function screen from the main window's Mappings menu.
    /// </summary>
    internal sealed partial class MainWindow
    {
        /// <summary>
        /// Chooses a file with the given text and an import type, as the mapping screen needs.
        /// </summary>
        public void ChooseFile(ImportType type, string csv)
        {
            string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(file, csv);
            Control<TextBox>("textBoxFileName").Text = file;
            Control<ComboBox>("comboBoxImportType").SelectedItem = type;
        }

        /// <summary>
        /// Clicks an item of the Mappings menu and returns the screen that opened.
        /// </summary>
        public Form OpenFromMenu(string item, string formName)
        {
            MenuStrip menu = Control<MenuStrip>("menuStripMain");
            ((ToolStripMenuItem)((ToolStripMenuItem)menu.Items["menuMappings"]).DropDownItems[item]).PerformClick();
            Application.DoEvents();
            return Application.OpenForms[formName];
        }

        /// <summary>
        /// Makes a function on the function screen opened from the mapping screen: type 0 search
        /// and replace (first is the search text, second its replacement, not exact), 1
        /// concatenate, 2 LEFT and RIGHT (first is the expression). Returns the preview shown.
        /// </summary>
        public string SaveFunction(Form screen, int type, string name, string first, string second = null)
        {
            Click(screen, "buttonNewFunction");
            Form function = Application.OpenForms["ReplaceFunction"];
            ((ComboBox)function.Controls["comboBoxType"]).SelectedIndex = type;
            function.Controls["textboxFunctionName"].Text = name;
            if (type == 0)
            {
                ((CheckBox)function.Controls["chkExactMatch"]).Checked = false;
            }
            DataGridView grid = (DataGridView)function.Controls.Find("dataGridViewFunction", true).Single();
            TypeInto(grid, 0, first);
            if (second != null)
            {
                TypeInto(grid, 1, second);
            }
            string preview = Convert.ToString(grid.Rows[0].Cells[1].Value);
            Click(function, "buttonOk");
            WaitFor(() => function.IsDisposed);
            return preview;
        }

        /// <summary>
        /// Types text into a cell of the first row, as a user does, ending the edit.
        /// </summary>
        public static void TypeInto(DataGridView grid, int column, string text)
        {
            grid.CurrentCell = grid.Rows[0].Cells[column];
            grid.BeginEdit(true);
            grid.EditingControl.Text = text;
            grid.EndEdit();
        }

        /// <summary>
        /// Reads a file of the program's Axis folder.
        /// </summary>
        public XmlDocument AxisFile(string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Constants.xpmsgPath, "Axis", name));
            return doc;
        }

        /// <summary>
        /// Sets a target field's file column, constant and function on the mapping screen.
        /// </summary>
        public static void Map(Form screen, string field, string column = "", string constant = "", string function = "")
        {
            DataGridView grid = (DataGridView)screen.Controls["dataGridViewMappings"];
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == field);
            row.Cells[1].Value = column;
            row.Cells[2].Value = constant;
            row.Cells[3].Value = function;
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// The saved mappings the main window offers for the import type chosen.
        /// </summary>
        public List<string> MappingChoices()
        {
            return Control<ComboBox>("comboBoxMapping").Items.Cast<object>().Select(Convert.ToString).ToList();
        }

        /// <summary>
        /// Imports CSV text through a saved mapping and returns the summary.
        /// </summary>
        public string ImportWithMapping(ImportType type, string csv, string mapping)
        {
            Control<ComboBox>("comboBoxImportType").SelectedItem = type;
            Control<ComboBox>("comboBoxMapping").SelectedItem = mapping;
            return Import(type, csv);
        }

        /// <summary>
        /// Runs an action and answers each message box that comes up with the given button;
        /// returns the boxes' texts.
        /// </summary>
        public static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>
        /// Waits until the condition holds, handling the window's messages meanwhile.
        /// </summary>
        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "waited too long");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
