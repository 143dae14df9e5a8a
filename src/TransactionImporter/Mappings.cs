using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using EDI.Constant;

namespace TransactionImporter
{
    /// <summary>
    /// The mapping screen: for the connected software and an import type it lists the target
    /// fields that UserMappings builds, and maps each to a column of the chosen file, a constant
    /// or a saved function; mappings are saved, chosen again and deleted by name. The mapping and
    /// function classes ask it for the connected software, the mode and the import type.
    /// </summary>
    public partial class Mappings : Form
    {
        #region Mode
        /// <summary>
        /// New: a mapping is made for the import type chosen in the combo box. Select: a saved
        /// mapping is shown, with its import type in the text box.
        /// </summary>
        public enum MappingMode
        {
            New,
            Select
        }
        #endregion

        #region Private Members
        private static Mappings m_Mappings;
        private string m_ConnectedSoft;
        private MappingMode m_Mode = MappingMode.New;
        private ReplaceFunction m_ReplaceFunction;

        /// <summary>
        /// Import type of each saved mapping listed, by name.
        /// </summary>
        private readonly Dictionary<string, string> m_SavedImportTypes = new Dictionary<string, string>();
        #endregion

        #region Constructor
        public Mappings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the mapping screen, made on first use.
        /// </summary>
        public static Mappings GetInstance()
        {
            return GetInstance(false);
        }

        /// <summary>
        /// Returns the mapping screen; with newInstance set, or where there is none yet or it was
        /// closed, a new one.
        /// </summary>
        public static Mappings GetInstance(bool newInstance)
        {
            if (newInstance || m_Mappings == null || m_Mappings.IsDisposed)
            {
                m_Mappings = new Mappings();
            }
            return m_Mappings;
        }
        #endregion

        #region Properties
        /// <summary>
        /// The connected software: "QuickBooks", "QuickBooks Online", "QuickBooks POS" or "Xero";
        /// by default the one the main window is connected to.
        /// </summary>
        public string ConnectedSoft
        {
            get { return m_ConnectedSoft ?? CommonUtilities.GetInstance().ConnectedSoftware; }
            set
            {
                m_ConnectedSoft = value;
                labelConnectedSoft.Text = value;
            }
        }

        public MappingMode Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;
                comboBoxImportType.Visible = value == MappingMode.New;
                textBoxImportType.Visible = value == MappingMode.Select;
            }
        }

        /// <summary>
        /// The import type chosen for a new mapping.
        /// </summary>
        public string comboboxImportTypeValue
        {
            get { return Convert.ToString(comboBoxImportType.SelectedItem); }
        }

        /// <summary>
        /// The import type of the saved mapping shown.
        /// </summary>
        public string textboxImportTypeValue
        {
            get { return textBoxImportType.Text; }
        }

        private string ImportTypeValue
        {
            get { return Mode == MappingMode.New ? comboboxImportTypeValue : textboxImportTypeValue; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the screen up for the connected software, the import type and the chosen file,
        /// whose columns can be mapped and named in functions, and lists the saved mappings.
        /// </summary>
        public void SetUp(string connectedSoft, string importType, DataTable fileTable)
        {
            ConnectedSoft = connectedSoft;

            CommonUtilities common = CommonUtilities.GetInstance();
            common.MappingColumnList = new List<string> { string.Empty };
            common.GetPreviewList = new List<string>();
            foreach (DataColumn column in fileTable.Columns)
            {
                common.MappingColumnList.Add(column.ColumnName.Trim());
                common.GetPreviewList.Add(fileTable.Rows.Count > 0 ? Convert.ToString(fileTable.Rows[0][column]) : string.Empty);
            }

            comboBoxImportType.Items.Clear();
            comboBoxImportType.Items.AddRange(ImportTypeNames());
            LoadSavedMappings();
            Mode = MappingMode.New;
            if (comboBoxImportType.Items.Contains(importType))
            {
                comboBoxImportType.SelectedItem = importType;
            }
            else if (comboBoxImportType.Items.Count > 0)
            {
                comboBoxImportType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists the saved functions of a kind ("Replace", "Concat" or "RightAndLeft") in the
        /// function screen's name list.
        /// </summary>
        public void SetFunctionsForReplaceForm(string functionType)
        {
            if (m_ReplaceFunction == null || m_ReplaceFunction.IsDisposed)
            {
                return;
            }
            ComboBox functionNames = (ComboBox)m_ReplaceFunction.Controls["comboBoxFunctionName"];
            functionNames.Items.Clear();
            foreach (string name in FunctionNames(functionType))
            {
                functionNames.Items.Add(name);
            }
        }
        #endregion

        #region Private Methods
        private string[] ImportTypeNames()
        {
            switch (ConnectedSoft)
            {
                case "QuickBooks":
                    return Enum.GetNames(typeof(ImportType));
                case "QuickBooks Online":
                    return Enum.GetNames(typeof(OnlineImportType));
                case "QuickBooks POS":
                    return Enum.GetNames(typeof(POSImportType));
                case "Xero":
                    return Enum.GetNames(typeof(XeroImportType));
                default:
                    return new string[0];
            }
        }

        /// <summary>
        /// Makes the import type the selected one of the connected software, so that UserMappings
        /// builds its fields.
        /// </summary>
        private void SelectImportType(string importType)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            switch (ConnectedSoft)
            {
                case "QuickBooks":
                    common.SelectedImportType = (ImportType)Enum.Parse(typeof(ImportType), importType);
                    break;
                case "QuickBooks Online":
                    common.SelectedOnlineImportType = (OnlineImportType)Enum.Parse(typeof(OnlineImportType), importType);
                    break;
                case "QuickBooks POS":
                    common.SelectedPOSImportType = (POSImportType)Enum.Parse(typeof(POSImportType), importType);
                    break;
                case "Xero":
                    common.SelectedXeroImportType = (XeroImportType)Enum.Parse(typeof(XeroImportType), importType);
                    break;
            }
        }

        /// <summary>
        /// Lists the saved mappings of the connected software.
        /// </summary>
        private void LoadSavedMappings()
        {
            m_SavedImportTypes.Clear();
            comboBoxSavedMappings.Items.Clear();
            foreach (UserMappings mapping in new UserMappingsCollection().Load())
            {
                if (!string.IsNullOrEmpty(mapping.Name) && !m_SavedImportTypes.ContainsKey(mapping.Name))
                {
                    m_SavedImportTypes.Add(mapping.Name, mapping.ImType);
                    comboBoxSavedMappings.Items.Add(mapping.Name);
                }
            }
        }

        /// <summary>
        /// Names of the saved functions of a kind, read from its file in the Axis folder.
        /// Concatenate functions are those of the connected software and import type.
        /// </summary>
        private List<string> FunctionNames(string functionType)
        {
            List<string> names = new List<string>();
            string fileName = functionType == "Replace" ? "Function.xml" : functionType == "Concat" ? "ConcatenateFunction.xml" : "RightAndLeft.xml";
            string element = functionType == "Replace" ? "Function" : functionType == "Concat" ? "ConcatenateFunction" : "RightAndLeft";
            string path = Path.Combine(Constants.xpmsgPath, "Axis", fileName);
            if (!File.Exists(path))
            {
                return names;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode function in doc.DocumentElement.SelectNodes("//" + element))
            {
                XmlNode name = function.SelectSingleNode("./Name");
                if (name == null)
                {
                    continue;
                }
                if (functionType == "Concat")
                {
                    XmlNode importType = function.SelectSingleNode("./ImportType");
                    XmlNode mappingType = function.SelectSingleNode("./MappingType");
                    if (importType == null || importType.InnerText != ImportTypeValue || mappingType == null || mappingType.InnerText != ConnectedSoft)
                    {
                        continue;
                    }
                }
                names.Add(name.InnerText);
            }
            return names;
        }

        /// <summary>
        /// Shows a mapping's fields with the file column, constant and function of each.
        /// </summary>
        private void ShowMapping(UserMappings mapping)
        {
            dataGridViewMappings.Rows.Clear();
            columnFileColumn.Items.Clear();
            columnFileColumn.Items.AddRange(CommonUtilities.GetInstance().MappingColumnList.ToArray());
            SetFunctionItems(mapping.FunctionMappings);
            for (int i = 0; i < mapping.Mappings.Count; i++)
            {
                string field = mapping.Mappings.GetKey(i);
                string fileColumn = mapping.Mappings.Get(i) ?? string.Empty;
                if (!columnFileColumn.Items.Contains(fileColumn))
                {
                    columnFileColumn.Items.Add(fileColumn);
                }
                dataGridViewMappings.Rows.Add(field, fileColumn, mapping.ConstantMappings.Get(field) ?? string.Empty, mapping.FunctionMappings.Get(field) ?? string.Empty);
            }
        }

        /// <summary>
        /// Offers every saved function, and the functions a mapping names, in the function column.
        /// </summary>
        private void SetFunctionItems(NameValueCollection functionMappings)
        {
            columnFunction.Items.Clear();
            columnFunction.Items.Add(string.Empty);
            List<string> names = FunctionNames("Replace");
            names.AddRange(FunctionNames("Concat"));
            names.AddRange(FunctionNames("RightAndLeft"));
            for (int i = 0; i < functionMappings.Count; i++)
            {
                names.Add(functionMappings.Get(i) ?? string.Empty);
            }
            foreach (string name in names)
            {
                if (!columnFunction.Items.Contains(name))
                {
                    columnFunction.Items.Add(name);
                }
            }
        }

        private void ShowNewMapping()
        {
            if (string.IsNullOrEmpty(ImportTypeValue))
            {
                return;
            }
            SelectImportType(ImportTypeValue);
            ShowMapping(new UserMappings());
        }

        private void OpenReplaceFunction(int newEdit, int delete)
        {
            if (m_ReplaceFunction != null && !m_ReplaceFunction.IsDisposed)
            {
                m_ReplaceFunction.Close();
            }
            SelectImportType(ImportTypeValue);
            m_ReplaceFunction = new ReplaceFunction();
            m_ReplaceFunction.flagNewEdit = newEdit;
            m_ReplaceFunction.flagDelete = delete;
            m_ReplaceFunction.FormClosed += ReplaceFunction_FormClosed;
            m_ReplaceFunction.Show(this);
        }
        #endregion

        #region Form Events
        private void ReplaceFunction_FormClosed(object sender, FormClosedEventArgs e)
        {
            NameValueCollection chosen = new NameValueCollection();
            foreach (DataGridViewRow row in dataGridViewMappings.Rows)
            {
                chosen.Add(Convert.ToString(row.Cells[0].Value), Convert.ToString(row.Cells[3].Value));
            }
            SetFunctionItems(chosen);
        }

        private void comboBoxImportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Mode == MappingMode.New)
            {
                ShowNewMapping();
            }
        }

        private void comboBoxSavedMappings_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxSavedMappings.SelectedIndex < 0)
            {
                return;
            }
            string name = comboBoxSavedMappings.SelectedItem.ToString();
            textBoxImportType.Text = m_SavedImportTypes[name];
            Mode = MappingMode.Select;
            SelectImportType(textboxImportTypeValue);
            CommonUtilities.GetInstance().SelectedMappingName = name;
            UserMappings mapping = new UserMappingsCollection().GetUserMapping(name);
            textBoxMappingName.Text = name;
            ShowMapping(mapping ?? new UserMappings());
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            Mode = MappingMode.New;
            comboBoxSavedMappings.SelectedIndex = -1;
            textBoxMappingName.Clear();
            ShowNewMapping();
        }

        /// <summary>
        /// Saves the mapping under its name: a saved mapping of that name is updated.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string name = textBoxMappingName.Text.Trim();
            if (name == string.Empty || string.IsNullOrEmpty(ImportTypeValue))
            {
                MessageBox.Show(this, "Enter a name for the mapping.", MessageCodes.GetValue("ProductName"));
                return;
            }
            dataGridViewMappings.EndEdit();
            SelectImportType(ImportTypeValue);
            CommonUtilities.GetInstance().SelectedMappingName = name;

            UserMappings mapping = new UserMappings();
            mapping.Name = name;
            mapping.MappingType = ConnectedSoft;
            mapping.ImType = ImportTypeValue;
            foreach (DataGridViewRow row in dataGridViewMappings.Rows)
            {
                string field = Convert.ToString(row.Cells[0].Value);
                mapping.Mappings.Set(field, Convert.ToString(row.Cells[1].Value));
                mapping.ConstantMappings.Set(field, Convert.ToString(row.Cells[2].Value));
                mapping.ConstantMappingsXML.Set(field, Convert.ToString(row.Cells[2].Value));
                mapping.FunctionMappings.Set(field, Convert.ToString(row.Cells[3].Value));
            }
            mapping.Save();

            LoadSavedMappings();
            comboBoxSavedMappings.SelectedItem = name;
        }

        /// <summary>
        /// Deletes the saved mapping of the name shown.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            string name = textBoxMappingName.Text.Trim();
            CommonUtilities.GetInstance().SelectedMappingName = name;
            UserMappings mapping = new UserMappingsCollection().GetUserMappingForDelete(name);
            if (mapping == null)
            {
                MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER021"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            mapping.RemoveForDeleteDialog();
            LoadSavedMappings();
            Mode = MappingMode.New;
            textBoxMappingName.Clear();
            ShowNewMapping();
        }

        private void buttonNewFunction_Click(object sender, EventArgs e)
        {
            OpenReplaceFunction(0, 0);
        }

        private void buttonEditFunction_Click(object sender, EventArgs e)
        {
            OpenReplaceFunction(1, 0);
        }

        private void buttonDeleteFunction_Click(object sender, EventArgs e)
        {
            OpenReplaceFunction(0, 1);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void dataGridViewMappings_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }
        #endregion
    }
}
