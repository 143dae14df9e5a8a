namespace TransactionImporter
{
    partial class Mappings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.labelConnectedTo = new System.Windows.Forms.Label();
            this.labelConnectedSoft = new System.Windows.Forms.Label();
            this.labelSavedMappings = new System.Windows.Forms.Label();
            this.comboBoxSavedMappings = new System.Windows.Forms.ComboBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.labelImportType = new System.Windows.Forms.Label();
            this.comboBoxImportType = new System.Windows.Forms.ComboBox();
            this.textBoxImportType = new System.Windows.Forms.TextBox();
            this.labelMappingName = new System.Windows.Forms.Label();
            this.textBoxMappingName = new System.Windows.Forms.TextBox();
            this.dataGridViewMappings = new System.Windows.Forms.DataGridView();
            this.columnField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnFileColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnConstant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnFunction = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.buttonNewFunction = new System.Windows.Forms.Button();
            this.buttonEditFunction = new System.Windows.Forms.Button();
            this.buttonDeleteFunction = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMappings)).BeginInit();
            this.SuspendLayout();
            //
            // labelConnectedTo
            //
            this.labelConnectedTo.Location = new System.Drawing.Point(12, 15);
            this.labelConnectedTo.Name = "labelConnectedTo";
            this.labelConnectedTo.Size = new System.Drawing.Size(100, 20);
            this.labelConnectedTo.Text = "Connected to:";
            //
            // labelConnectedSoft
            //
            this.labelConnectedSoft.Location = new System.Drawing.Point(118, 15);
            this.labelConnectedSoft.Name = "labelConnectedSoft";
            this.labelConnectedSoft.Size = new System.Drawing.Size(200, 20);
            //
            // labelSavedMappings
            //
            this.labelSavedMappings.Location = new System.Drawing.Point(12, 47);
            this.labelSavedMappings.Name = "labelSavedMappings";
            this.labelSavedMappings.Size = new System.Drawing.Size(100, 20);
            this.labelSavedMappings.Text = "Saved mapping:";
            //
            // comboBoxSavedMappings
            //
            this.comboBoxSavedMappings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSavedMappings.Location = new System.Drawing.Point(118, 44);
            this.comboBoxSavedMappings.Name = "comboBoxSavedMappings";
            this.comboBoxSavedMappings.Size = new System.Drawing.Size(250, 24);
            this.comboBoxSavedMappings.SelectedIndexChanged += new System.EventHandler(this.comboBoxSavedMappings_SelectedIndexChanged);
            //
            // buttonNew
            //
            this.buttonNew.Location = new System.Drawing.Point(378, 43);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(100, 26);
            this.buttonNew.Text = "New mapping";
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            //
            // labelImportType
            //
            this.labelImportType.Location = new System.Drawing.Point(12, 79);
            this.labelImportType.Name = "labelImportType";
            this.labelImportType.Size = new System.Drawing.Size(100, 20);
            this.labelImportType.Text = "Import type:";
            //
            // comboBoxImportType
            //
            this.comboBoxImportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImportType.Location = new System.Drawing.Point(118, 76);
            this.comboBoxImportType.Name = "comboBoxImportType";
            this.comboBoxImportType.Size = new System.Drawing.Size(250, 24);
            this.comboBoxImportType.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportType_SelectedIndexChanged);
            //
            // textBoxImportType
            //
            this.textBoxImportType.Location = new System.Drawing.Point(118, 76);
            this.textBoxImportType.Name = "textBoxImportType";
            this.textBoxImportType.ReadOnly = true;
            this.textBoxImportType.Size = new System.Drawing.Size(250, 22);
            this.textBoxImportType.Visible = false;
            //
            // labelMappingName
            //
            this.labelMappingName.Location = new System.Drawing.Point(12, 111);
            this.labelMappingName.Name = "labelMappingName";
            this.labelMappingName.Size = new System.Drawing.Size(100, 20);
            this.labelMappingName.Text = "Mapping name:";
            //
            // textBoxMappingName
            //
            this.textBoxMappingName.Location = new System.Drawing.Point(118, 108);
            this.textBoxMappingName.Name = "textBoxMappingName";
            this.textBoxMappingName.Size = new System.Drawing.Size(250, 22);
            //
            // dataGridViewMappings
            //
            this.dataGridViewMappings.AllowUserToAddRows = false;
            this.dataGridViewMappings.AllowUserToDeleteRows = false;
            this.dataGridViewMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMappings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnField,
            this.columnFileColumn,
            this.columnConstant,
            this.columnFunction});
            this.dataGridViewMappings.Location = new System.Drawing.Point(12, 142);
            this.dataGridViewMappings.Name = "dataGridViewMappings";
            this.dataGridViewMappings.RowHeadersVisible = false;
            this.dataGridViewMappings.Size = new System.Drawing.Size(660, 300);
            this.dataGridViewMappings.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewMappings_DataError);
            //
            // columnField
            //
            this.columnField.HeaderText = "Field";
            this.columnField.Name = "columnField";
            this.columnField.ReadOnly = true;
            //
            // columnFileColumn
            //
            this.columnFileColumn.HeaderText = "File column";
            this.columnFileColumn.Name = "columnFileColumn";
            //
            // columnConstant
            //
            this.columnConstant.HeaderText = "Constant";
            this.columnConstant.Name = "columnConstant";
            //
            // columnFunction
            //
            this.columnFunction.HeaderText = "Function";
            this.columnFunction.Name = "columnFunction";
            //
            // buttonNewFunction
            //
            this.buttonNewFunction.Location = new System.Drawing.Point(12, 452);
            this.buttonNewFunction.Name = "buttonNewFunction";
            this.buttonNewFunction.Size = new System.Drawing.Size(110, 28);
            this.buttonNewFunction.Text = "New function...";
            this.buttonNewFunction.Click += new System.EventHandler(this.buttonNewFunction_Click);
            //
            // buttonEditFunction
            //
            this.buttonEditFunction.Location = new System.Drawing.Point(128, 452);
            this.buttonEditFunction.Name = "buttonEditFunction";
            this.buttonEditFunction.Size = new System.Drawing.Size(110, 28);
            this.buttonEditFunction.Text = "Edit function...";
            this.buttonEditFunction.Click += new System.EventHandler(this.buttonEditFunction_Click);
            //
            // buttonDeleteFunction
            //
            this.buttonDeleteFunction.Location = new System.Drawing.Point(244, 452);
            this.buttonDeleteFunction.Name = "buttonDeleteFunction";
            this.buttonDeleteFunction.Size = new System.Drawing.Size(110, 28);
            this.buttonDeleteFunction.Text = "Delete function...";
            this.buttonDeleteFunction.Click += new System.EventHandler(this.buttonDeleteFunction_Click);
            //
            // buttonSave
            //
            this.buttonSave.Location = new System.Drawing.Point(402, 452);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(86, 28);
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            //
            // buttonDelete
            //
            this.buttonDelete.Location = new System.Drawing.Point(494, 452);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(86, 28);
            this.buttonDelete.Text = "Delete";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            //
            // buttonClose
            //
            this.buttonClose.Location = new System.Drawing.Point(586, 452);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(86, 28);
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            //
            // Mappings
            //
            this.ClientSize = new System.Drawing.Size(684, 492);
            this.Controls.Add(this.labelConnectedTo);
            this.Controls.Add(this.labelConnectedSoft);
            this.Controls.Add(this.labelSavedMappings);
            this.Controls.Add(this.comboBoxSavedMappings);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.labelImportType);
            this.Controls.Add(this.comboBoxImportType);
            this.Controls.Add(this.textBoxImportType);
            this.Controls.Add(this.labelMappingName);
            this.Controls.Add(this.textBoxMappingName);
            this.Controls.Add(this.dataGridViewMappings);
            this.Controls.Add(this.buttonNewFunction);
            this.Controls.Add(this.buttonEditFunction);
            this.Controls.Add(this.buttonDeleteFunction);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Mappings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mappings";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMappings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label labelConnectedTo;
        private System.Windows.Forms.Label labelConnectedSoft;
        private System.Windows.Forms.Label labelSavedMappings;
        private System.Windows.Forms.ComboBox comboBoxSavedMappings;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Label labelImportType;
        private System.Windows.Forms.ComboBox comboBoxImportType;
        private System.Windows.Forms.TextBox textBoxImportType;
        private System.Windows.Forms.Label labelMappingName;
        private System.Windows.Forms.TextBox textBoxMappingName;
        private System.Windows.Forms.DataGridView dataGridViewMappings;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnField;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnFileColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnConstant;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnFunction;
        private System.Windows.Forms.Button buttonNewFunction;
        private System.Windows.Forms.Button buttonEditFunction;
        private System.Windows.Forms.Button buttonDeleteFunction;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonClose;
    }
}
