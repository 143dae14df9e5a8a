namespace TransactionImporter
{
    partial class TransactionImporter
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
            this.groupBoxConnect = new System.Windows.Forms.GroupBox();
            this.radioButtonQBDesktop = new System.Windows.Forms.RadioButton();
            this.radioButtonQBOnline = new System.Windows.Forms.RadioButton();
            this.radioButtonQBPOS = new System.Windows.Forms.RadioButton();
            this.radioButtonXero = new System.Windows.Forms.RadioButton();
            this.radioButtonMYOB = new System.Windows.Forms.RadioButton();
            this.buttonOpenCompanyFile = new System.Windows.Forms.Button();
            this.labelCompanyFile = new System.Windows.Forms.Label();
            this.groupBoxImport = new System.Windows.Forms.GroupBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.comboBoxImportType = new System.Windows.Forms.ComboBox();
            this.checkBoxOverwrite = new System.Windows.Forms.CheckBox();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressBarImport = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
            this.backgroundWorkerProcessLoader = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerQBItemLoader = new System.ComponentModel.BackgroundWorker();
            this.groupBoxConnect.SuspendLayout();
            this.groupBoxImport.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBoxConnect
            //
            this.groupBoxConnect.Controls.Add(this.radioButtonQBDesktop);
            this.groupBoxConnect.Controls.Add(this.radioButtonQBOnline);
            this.groupBoxConnect.Controls.Add(this.radioButtonQBPOS);
            this.groupBoxConnect.Controls.Add(this.radioButtonXero);
            this.groupBoxConnect.Controls.Add(this.radioButtonMYOB);
            this.groupBoxConnect.Controls.Add(this.buttonOpenCompanyFile);
            this.groupBoxConnect.Controls.Add(this.labelCompanyFile);
            this.groupBoxConnect.Location = new System.Drawing.Point(12, 12);
            this.groupBoxConnect.Name = "groupBoxConnect";
            this.groupBoxConnect.Size = new System.Drawing.Size(600, 110);
            this.groupBoxConnect.Text = "Connect to";
            //
            // host radio buttons
            //
            this.radioButtonQBDesktop.Location = new System.Drawing.Point(12, 22);
            this.radioButtonQBDesktop.Name = "radioButtonQBDesktop";
            this.radioButtonQBDesktop.Size = new System.Drawing.Size(150, 24);
            this.radioButtonQBDesktop.Text = "QuickBooks Desktop";
            this.radioButtonQBDesktop.CheckedChanged += new System.EventHandler(this.radioButtonHost_CheckedChanged);
            this.radioButtonQBOnline.Location = new System.Drawing.Point(168, 22);
            this.radioButtonQBOnline.Name = "radioButtonQBOnline";
            this.radioButtonQBOnline.Size = new System.Drawing.Size(140, 24);
            this.radioButtonQBOnline.Text = "QuickBooks Online";
            this.radioButtonQBOnline.CheckedChanged += new System.EventHandler(this.radioButtonHost_CheckedChanged);
            this.radioButtonQBPOS.Location = new System.Drawing.Point(314, 22);
            this.radioButtonQBPOS.Name = "radioButtonQBPOS";
            this.radioButtonQBPOS.Size = new System.Drawing.Size(120, 24);
            this.radioButtonQBPOS.Text = "QuickBooks POS";
            this.radioButtonQBPOS.CheckedChanged += new System.EventHandler(this.radioButtonHost_CheckedChanged);
            this.radioButtonXero.Location = new System.Drawing.Point(440, 22);
            this.radioButtonXero.Name = "radioButtonXero";
            this.radioButtonXero.Size = new System.Drawing.Size(70, 24);
            this.radioButtonXero.Text = "Xero";
            this.radioButtonXero.CheckedChanged += new System.EventHandler(this.radioButtonHost_CheckedChanged);
            this.radioButtonMYOB.Location = new System.Drawing.Point(516, 22);
            this.radioButtonMYOB.Name = "radioButtonMYOB";
            this.radioButtonMYOB.Size = new System.Drawing.Size(70, 24);
            this.radioButtonMYOB.Text = "MYOB";
            this.radioButtonMYOB.CheckedChanged += new System.EventHandler(this.radioButtonHost_CheckedChanged);
            //
            // buttonOpenCompanyFile
            //
            this.buttonOpenCompanyFile.Location = new System.Drawing.Point(12, 60);
            this.buttonOpenCompanyFile.Name = "buttonOpenCompanyFile";
            this.buttonOpenCompanyFile.Size = new System.Drawing.Size(150, 28);
            this.buttonOpenCompanyFile.Text = "Open company file...";
            this.buttonOpenCompanyFile.Click += new System.EventHandler(this.buttonOpenCompanyFile_Click);
            //
            // labelCompanyFile
            //
            this.labelCompanyFile.Location = new System.Drawing.Point(168, 66);
            this.labelCompanyFile.Name = "labelCompanyFile";
            this.labelCompanyFile.Size = new System.Drawing.Size(420, 20);
            this.labelCompanyFile.Text = "No company file open";
            //
            // groupBoxImport
            //
            this.groupBoxImport.Controls.Add(this.textBoxFileName);
            this.groupBoxImport.Controls.Add(this.buttonBrowse);
            this.groupBoxImport.Controls.Add(this.comboBoxImportType);
            this.groupBoxImport.Controls.Add(this.checkBoxOverwrite);
            this.groupBoxImport.Controls.Add(this.buttonImport);
            this.groupBoxImport.Controls.Add(this.buttonCancel);
            this.groupBoxImport.Controls.Add(this.progressBarImport);
            this.groupBoxImport.Controls.Add(this.labelStatus);
            this.groupBoxImport.Location = new System.Drawing.Point(12, 130);
            this.groupBoxImport.Name = "groupBoxImport";
            this.groupBoxImport.Size = new System.Drawing.Size(600, 170);
            this.groupBoxImport.Text = "Import";
            //
            // textBoxFileName
            //
            this.textBoxFileName.Location = new System.Drawing.Point(12, 24);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(480, 22);
            //
            // buttonBrowse
            //
            this.buttonBrowse.Location = new System.Drawing.Point(498, 22);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(90, 26);
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            //
            // comboBoxImportType
            //
            this.comboBoxImportType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImportType.Location = new System.Drawing.Point(12, 58);
            this.comboBoxImportType.Name = "comboBoxImportType";
            this.comboBoxImportType.Size = new System.Drawing.Size(220, 24);
            //
            // checkBoxOverwrite
            //
            this.checkBoxOverwrite.Location = new System.Drawing.Point(248, 58);
            this.checkBoxOverwrite.Name = "checkBoxOverwrite";
            this.checkBoxOverwrite.Size = new System.Drawing.Size(240, 24);
            this.checkBoxOverwrite.Text = "Update records that exist";
            this.checkBoxOverwrite.CheckedChanged += new System.EventHandler(this.checkBoxOverwrite_CheckedChanged);
            //
            // buttonImport
            //
            this.buttonImport.Location = new System.Drawing.Point(12, 94);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(90, 28);
            this.buttonImport.Text = "Import";
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            //
            // buttonCancel
            //
            this.buttonCancel.Enabled = false;
            this.buttonCancel.Location = new System.Drawing.Point(108, 94);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 28);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // progressBarImport
            //
            this.progressBarImport.Location = new System.Drawing.Point(210, 98);
            this.progressBarImport.Name = "progressBarImport";
            this.progressBarImport.Size = new System.Drawing.Size(378, 20);
            //
            // labelStatus
            //
            this.labelStatus.Location = new System.Drawing.Point(12, 134);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(576, 20);
            //
            // backgroundWorkerProcessLoader
            //
            this.backgroundWorkerProcessLoader.WorkerReportsProgress = true;
            this.backgroundWorkerProcessLoader.WorkerSupportsCancellation = true;
            this.backgroundWorkerProcessLoader.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerProcessLoader_DoWork);
            this.backgroundWorkerProcessLoader.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerProcessLoader_ProgressChanged);
            this.backgroundWorkerProcessLoader.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerProcessLoader_RunWorkerCompleted);
            //
            // backgroundWorkerQBItemLoader
            //
            this.backgroundWorkerQBItemLoader.WorkerReportsProgress = true;
            this.backgroundWorkerQBItemLoader.WorkerSupportsCancellation = true;
            //
            // TransactionImporter
            //
            this.ClientSize = new System.Drawing.Size(624, 312);
            this.Controls.Add(this.groupBoxConnect);
            this.Controls.Add(this.groupBoxImport);
            this.Name = "TransactionImporter";
            this.Text = "Transaction Importer";
            this.groupBoxConnect.ResumeLayout(false);
            this.groupBoxImport.ResumeLayout(false);
            this.groupBoxImport.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxConnect;
        private System.Windows.Forms.RadioButton radioButtonQBDesktop;
        private System.Windows.Forms.RadioButton radioButtonQBOnline;
        private System.Windows.Forms.RadioButton radioButtonQBPOS;
        private System.Windows.Forms.RadioButton radioButtonXero;
        private System.Windows.Forms.RadioButton radioButtonMYOB;
        private System.Windows.Forms.Button buttonOpenCompanyFile;
        private System.Windows.Forms.Label labelCompanyFile;
        private System.Windows.Forms.GroupBox groupBoxImport;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.ComboBox comboBoxImportType;
        private System.Windows.Forms.CheckBox checkBoxOverwrite;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ProgressBar progressBarImport;
        private System.Windows.Forms.Label labelStatus;
        public System.ComponentModel.BackgroundWorker backgroundWorkerProcessLoader;
        public System.ComponentModel.BackgroundWorker backgroundWorkerQBItemLoader;
    }
}
