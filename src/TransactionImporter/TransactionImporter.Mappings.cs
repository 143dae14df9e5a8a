using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;
using EDI.Constant;

namespace TransactionImporter
{
    /// <summary>
    /// The main window's part of the column mappings: the Mappings menu (mapping screen and
    /// functions), the mapping chosen for an import, which renames the file's columns to the
    /// target fields before the import class reads them, and the export progress window.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Private Members
        private MenuStrip menuStripMain;
        private Label labelMapping;
        private ComboBox comboBoxMapping;

        /// <summary>
        /// The text of the mapping list's first entry: the file's columns are used as named.
        /// </summary>
        private const string NoMapping = "(none)";
        #endregion

        #region Set up
        /// <summary>
        /// Adds the Mappings menu and the mapping list, and follows the host, the import type and
        /// the export worker.
        /// </summary>
        private void InitializeMappings()
        {
            menuStripMain = new MenuStrip { Name = "menuStripMain" };
            ToolStripMenuItem menuMappings = new ToolStripMenuItem("&Mappings") { Name = "menuMappings" };
            menuMappings.DropDownItems.Add(new ToolStripMenuItem("&Column mappings...", null, menuItemColumnMappings_Click) { Name = "menuItemColumnMappings" });
            menuMappings.DropDownItems.Add(new ToolStripMenuItem("&Replace functions...", null, menuItemReplaceFunctions_Click) { Name = "menuItemReplaceFunctions" });
            menuStripMain.Items.Add(menuMappings);

            // Room for the mapping list under the import type.
            const int rowHeight = 34;
            foreach (Control control in groupBoxImport.Controls)
            {
                if (control.Top >= comboBoxImportType.Bottom)
                {
                    control.Top += rowHeight;
                }
            }
            labelMapping = new Label { Name = "labelMapping", Text = "Mapping:", Location = new System.Drawing.Point(12, comboBoxImportType.Bottom + 13), Size = new System.Drawing.Size(70, 20) };
            comboBoxMapping = new ComboBox { Name = "comboBoxMapping", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(88, comboBoxImportType.Bottom + 10), Size = new System.Drawing.Size(220, 24) };
            groupBoxImport.Controls.Add(labelMapping);
            groupBoxImport.Controls.Add(comboBoxMapping);
            int importBottom = groupBoxImport.Bottom;
            groupBoxImport.Height += rowHeight;

            int menuHeight = menuStripMain.PreferredSize.Height;
            foreach (Control control in Controls)
            {
                control.Top += menuHeight + (control.Top >= importBottom ? rowHeight : 0);
            }
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + menuHeight + rowHeight);
            Controls.Add(menuStripMain);
            MainMenuStrip = menuStripMain;

            radioButtonQBDesktop.CheckedChanged += delegate { RefreshMappingList(); };
            radioButtonQBOnline.CheckedChanged += delegate { RefreshMappingList(); };
            radioButtonQBPOS.CheckedChanged += delegate { RefreshMappingList(); };
            radioButtonXero.CheckedChanged += delegate { RefreshMappingList(); };
            radioButtonMYOB.CheckedChanged += delegate { RefreshMappingList(); };
            comboBoxImportType.SelectedIndexChanged += delegate { RefreshMappingList(); };
            RefreshMappingList();
        }

        /// <summary>
        /// The connected software as a mapping names it.
        /// </summary>
        private static string ConnectedSoftName()
        {
            if (rdbdesktopbutton)
            {
                return "QuickBooks";
            }
            if (rdbQBOnlinebutton)
            {
                return "QuickBooks Online";
            }
            if (rdbQBPOSbutton)
            {
                return "QuickBooks POS";
            }
            return xeroflag ? "Xero" : string.Empty;
        }

        /// <summary>
        /// Lists the saved mappings of the connected software and the chosen import type.
        /// </summary>
        private void RefreshMappingList()
        {
            CommonUtilities.GetInstance().ConnectedSoftware = ConnectedSoftName();
            object chosen = comboBoxMapping.SelectedItem;
            comboBoxMapping.Items.Clear();
            comboBoxMapping.Items.Add(NoMapping);
            string importType = Convert.ToString(comboBoxImportType.SelectedItem);
            foreach (UserMappings mapping in new UserMappingsCollection().Load())
            {
                if (!string.IsNullOrEmpty(mapping.Name) && mapping.ImType == importType && !comboBoxMapping.Items.Contains(mapping.Name))
                {
                    comboBoxMapping.Items.Add(mapping.Name);
                }
            }
            comboBoxMapping.SelectedItem = chosen != null && comboBoxMapping.Items.Contains(chosen) ? chosen : NoMapping;
        }
        #endregion

        #region Menu
        /// <summary>
        /// Opens the mapping screen for the connected software, the chosen import type and file.
        /// </summary>
        private Mappings OpenMappingScreen()
        {
            string fileName = textBoxFileName.Text;
            DataTable fileTable = File.Exists(fileName) ? ReadDataFile(fileName) : new DataTable();
            CommonUtilities common = CommonUtilities.GetInstance();
            common.ConnectedSoftware = ConnectedSoftName();
            common.BrowseFileExtension = Path.GetExtension(fileName).TrimStart('.').ToLowerInvariant();

            Mappings screen = Mappings.GetInstance(true);
            screen.SetUp(common.ConnectedSoftware, Convert.ToString(comboBoxImportType.SelectedItem), fileTable);
            screen.FormClosed += delegate { RefreshMappingList(); };
            screen.Show(this);
            return screen;
        }

        private void menuItemColumnMappings_Click(object sender, EventArgs e)
        {
            OpenMappingScreen();
        }

        private void menuItemReplaceFunctions_Click(object sender, EventArgs e)
        {
            ((Button)OpenMappingScreen().Controls["buttonNewFunction"]).PerformClick();
        }
        #endregion

        #region Import through a mapping
        /// <summary>
        /// Renames the file's columns to the target fields of the chosen mapping and fills in its
        /// constants and functions; without a mapping the table is returned as it is.
        /// </summary>
        private DataTable ApplySelectedMapping(DataTable table)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            common.BrowseFileExtension = Path.GetExtension(textBoxFileName.Text).TrimStart('.').ToLowerInvariant();
            common.SelectedMapping = null;
            if (comboBoxMapping.SelectedItem == null || Convert.ToString(comboBoxMapping.SelectedItem) == NoMapping)
            {
                return table;
            }
            common.ConnectedSoftware = ConnectedSoftName();
            if (comboBoxImportType.SelectedItem is OnlineImportType)
            {
                common.SelectedOnlineImportType = (OnlineImportType)comboBoxImportType.SelectedItem;
            }
            else if (comboBoxImportType.SelectedItem is POSImportType)
            {
                common.SelectedPOSImportType = (POSImportType)comboBoxImportType.SelectedItem;
            }
            else
            {
                common.SelectedImportType = (ImportType)comboBoxImportType.SelectedItem;
            }
            common.SelectedMappingName = Convert.ToString(comboBoxMapping.SelectedItem);
            UserMappings mapping = new UserMappingsCollection().GetUserMapping(common.SelectedMappingName);
            if (mapping == null)
            {
                return table;
            }
            common.SelectedMapping = mapping;

            DataTable mapped = mapping.GetDataTableValue(table);
            for (int i = 0; i < mapping.ConstantMappings.Count; i++)
            {
                string constant = mapping.ConstantMappings.Get(i);
                if (!string.IsNullOrEmpty(constant))
                {
                    SetColumn(mapped, mapping.ConstantMappings.GetKey(i), row => constant);
                }
            }
            for (int i = 0; i < mapping.FunctionMappings.Count; i++)
            {
                string functionName = mapping.FunctionMappings.Get(i);
                if (!string.IsNullOrEmpty(functionName))
                {
                    ApplyFunction(functionName, mapping.FunctionMappings.GetKey(i), table, mapped);
                }
            }
            return mapped;
        }

        /// <summary>
        /// Sets a target column (added where missing) to a value made from each row's number.
        /// </summary>
        private static void SetColumn(DataTable mapped, string field, Func<int, string> value)
        {
            if (!mapped.Columns.Contains(field))
            {
                mapped.Columns.Add(field);
            }
            for (int row = 0; row < mapped.Rows.Count; row++)
            {
                mapped.Rows[row][field] = value(row);
            }
        }

        /// <summary>
        /// Sets a target field with a saved function: search and replace works on the field's
        /// mapped value; a concatenate or LEFT/RIGHT function makes the value from the file's
        /// columns.
        /// </summary>
        private static void ApplyFunction(string functionName, string field, DataTable file, DataTable mapped)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            Tuple<DataTable, bool> replace = common.FetchFunctionDetails(functionName);
            if (replace.Item1.Rows.Count > 0)
            {
                if (mapped.Columns.Contains(field))
                {
                    SetColumn(mapped, field, row => Replace(Convert.ToString(mapped.Rows[row][field]), replace.Item1, replace.Item2));
                }
                return;
            }
            List<string> expressions = common.FetchConcatFunctionDetails(functionName);
            if (expressions.Count > 0)
            {
                SetColumn(mapped, field, row => Concatenate(expressions[0], file.Rows[row]));
                return;
            }
            expressions = common.FetchRightandLeftFunctionDetails(functionName);
            if (expressions.Count > 0)
            {
                SetColumn(mapped, field, row => LeftOrRight(expressions[0], file.Rows[row]));
            }
        }

        /// <summary>
        /// Replaces each search text by its replacement; with exactMatch only a whole value that
        /// equals a search text is replaced.
        /// </summary>
        private static string Replace(string value, DataTable pairs, bool exactMatch)
        {
            foreach (DataRow pair in pairs.Rows)
            {
                string search = Convert.ToString(pair[0]);
                string replacement = Convert.ToString(pair[1]);
                if (exactMatch)
                {
                    if (value == search)
                    {
                        return replacement;
                    }
                }
                else if (search != string.Empty)
                {
                    value = value.Replace(search, replacement);
                }
            }
            return value;
        }

        /// <summary>
        /// Joins the parts of an expression such as {First}&amp;" "&amp;{Last}: quoted text as it
        /// is, a column in braces by its value in the row.
        /// </summary>
        private static string Concatenate(string expression, DataRow row)
        {
            string value = string.Empty;
            foreach (string part in expression.Split('&'))
            {
                if (part.StartsWith("\"") && part.EndsWith("\""))
                {
                    value += part.Replace("\"", string.Empty);
                }
                else if (part.StartsWith("{") && part.EndsWith("}"))
                {
                    value += Convert.ToString(row[part.Replace("{", string.Empty).Replace("}", string.Empty).Trim()]);
                }
            }
            return value;
        }

        /// <summary>
        /// The first or last characters of a column, as in LEFT("Code",[3]) or RIGHT("Code",[3]);
        /// a shorter value is taken whole.
        /// </summary>
        private static string LeftOrRight(string expression, DataRow row)
        {
            bool left = expression.Contains("LEFT");
            string[] parts = expression.Replace(left ? "LEFT" : "RIGHT", string.Empty).Replace("(", string.Empty).Replace(")", string.Empty).Split(',');
            string column = parts[0].Trim().Replace("\"", string.Empty);
            int length = Convert.ToInt32(parts[1].Replace("[", string.Empty).Replace("]", string.Empty).Trim());
            string value = Convert.ToString(row[column]);
            if (value.Length < length)
            {
                return value;
            }
            return left ? value.Substring(0, length) : value.Substring(value.Length - length);
        }
        #endregion
    }
}
