namespace DataProcessingBlocks
{
    partial class MYOBAccountSettings
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            m_MYOBAccountSettings = null;

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MYOBAccountSettings));
            this.groupBoxAccounts = new System.Windows.Forms.GroupBox();
            this.labelIncomeMandatory = new System.Windows.Forms.Label();
            this.comboBoxAssetAccount = new System.Windows.Forms.ComboBox();
            this.labelAssetAccount = new System.Windows.Forms.Label();
            this.comboBoxExpenseAccount = new System.Windows.Forms.ComboBox();
            this.labelExpenseAccount = new System.Windows.Forms.Label();
            this.comboBoxIncomeAccount = new System.Windows.Forms.ComboBox();
            this.labelIncomeAccount = new System.Windows.Forms.Label();
            this.comboBoxTaxCode = new System.Windows.Forms.ComboBox();
            this.labelTaxCode = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupBoxAccounts.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAccounts
            // 
            this.groupBoxAccounts.Controls.Add(this.labelIncomeMandatory);
            this.groupBoxAccounts.Controls.Add(this.comboBoxAssetAccount);
            this.groupBoxAccounts.Controls.Add(this.labelAssetAccount);
            this.groupBoxAccounts.Controls.Add(this.comboBoxExpenseAccount);
            this.groupBoxAccounts.Controls.Add(this.labelExpenseAccount);
            this.groupBoxAccounts.Controls.Add(this.comboBoxIncomeAccount);
            this.groupBoxAccounts.Controls.Add(this.labelIncomeAccount);
            this.groupBoxAccounts.Controls.Add(this.comboBoxTaxCode);
            this.groupBoxAccounts.Controls.Add(this.labelTaxCode);
            this.groupBoxAccounts.Location = new System.Drawing.Point(41, 39);
            this.groupBoxAccounts.Name = "groupBoxAccounts";
            this.groupBoxAccounts.Size = new System.Drawing.Size(409, 211);
            this.groupBoxAccounts.TabIndex = 0;
            this.groupBoxAccounts.TabStop = false;
            this.groupBoxAccounts.Text = "Create Items";
            // 
            // labelIncomeMandatory
            // 
            this.labelIncomeMandatory.AutoSize = true;
            this.labelIncomeMandatory.ForeColor = System.Drawing.Color.Red;
            this.labelIncomeMandatory.Location = new System.Drawing.Point(318, 70);
            this.labelIncomeMandatory.Name = "labelIncomeMandatory";
            this.labelIncomeMandatory.Size = new System.Drawing.Size(14, 13);
            this.labelIncomeMandatory.TabIndex = 9;
            this.labelIncomeMandatory.Text = "*";
            // 
            // comboBoxAssetAccount
            // 
            this.comboBoxAssetAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAssetAccount.FormattingEnabled = true;
            this.comboBoxAssetAccount.Location = new System.Drawing.Point(132, 144);
            this.comboBoxAssetAccount.Name = "comboBoxAssetAccount";
            this.comboBoxAssetAccount.Size = new System.Drawing.Size(180, 21);
            this.comboBoxAssetAccount.TabIndex = 7;
            // 
            // labelAssetAccount
            // 
            this.labelAssetAccount.AutoSize = true;
            this.labelAssetAccount.Location = new System.Drawing.Point(25, 152);
            this.labelAssetAccount.Name = "labelAssetAccount";
            this.labelAssetAccount.Size = new System.Drawing.Size(96, 13);
            this.labelAssetAccount.TabIndex = 6;
            this.labelAssetAccount.Text = "Asset Account :";
            // 
            // comboBoxExpenseAccount
            // 
            this.comboBoxExpenseAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxExpenseAccount.FormattingEnabled = true;
            this.comboBoxExpenseAccount.Location = new System.Drawing.Point(132, 107);
            this.comboBoxExpenseAccount.Name = "comboBoxExpenseAccount";
            this.comboBoxExpenseAccount.Size = new System.Drawing.Size(180, 21);
            this.comboBoxExpenseAccount.TabIndex = 5;
            // 
            // labelExpenseAccount
            // 
            this.labelExpenseAccount.AutoSize = true;
            this.labelExpenseAccount.Location = new System.Drawing.Point(8, 107);
            this.labelExpenseAccount.Name = "labelExpenseAccount";
            this.labelExpenseAccount.Size = new System.Drawing.Size(113, 13);
            this.labelExpenseAccount.TabIndex = 4;
            this.labelExpenseAccount.Text = "Expense Account :";
            // 
            // comboBoxIncomeAccount
            // 
            this.comboBoxIncomeAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIncomeAccount.FormattingEnabled = true;
            this.comboBoxIncomeAccount.Location = new System.Drawing.Point(132, 67);
            this.comboBoxIncomeAccount.Name = "comboBoxIncomeAccount";
            this.comboBoxIncomeAccount.Size = new System.Drawing.Size(180, 21);
            this.comboBoxIncomeAccount.TabIndex = 3;
            // 
            // labelIncomeAccount
            // 
            this.labelIncomeAccount.AutoSize = true;
            this.labelIncomeAccount.Location = new System.Drawing.Point(13, 67);
            this.labelIncomeAccount.Name = "labelIncomeAccount";
            this.labelIncomeAccount.Size = new System.Drawing.Size(108, 13);
            this.labelIncomeAccount.TabIndex = 2;
            this.labelIncomeAccount.Text = "Income Account :";
            // 
            // comboBoxTaxCode
            // 
            this.comboBoxTaxCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTaxCode.FormattingEnabled = true;
            this.comboBoxTaxCode.Location = new System.Drawing.Point(132, 29);
            this.comboBoxTaxCode.Name = "comboBoxTaxCode";
            this.comboBoxTaxCode.Size = new System.Drawing.Size(180, 21);
            this.comboBoxTaxCode.TabIndex = 1;
            // 
            // labelTaxCode
            // 
            this.labelTaxCode.AutoSize = true;
            this.labelTaxCode.Location = new System.Drawing.Point(50, 29);
            this.labelTaxCode.Name = "labelTaxCode";
            this.labelTaxCode.Size = new System.Drawing.Size(71, 13);
            this.labelTaxCode.TabIndex = 0;
            this.labelTaxCode.Text = "Tax Code :";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(180, 267);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(278, 267);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonReset
            // 
            this.buttonReset.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonReset.Location = new System.Drawing.Point(371, 267);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(75, 23);
            this.buttonReset.TabIndex = 11;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // MYOBAccountSettings
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(462, 317);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxAccounts);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MYOBAccountSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MYOB Account Settings for Items";
            this.Load += new System.EventHandler(this.MYOBAccountSettings_Load);
            this.groupBoxAccounts.ResumeLayout(false);
            this.groupBoxAccounts.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxAccounts;
        private System.Windows.Forms.ComboBox comboBoxTaxCode;
        private System.Windows.Forms.Label labelTaxCode;
        private System.Windows.Forms.ComboBox comboBoxIncomeAccount;
        private System.Windows.Forms.Label labelIncomeAccount;
        private System.Windows.Forms.ComboBox comboBoxAssetAccount;
        private System.Windows.Forms.Label labelAssetAccount;
        private System.Windows.Forms.ComboBox comboBoxExpenseAccount;
        private System.Windows.Forms.Label labelExpenseAccount;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelIncomeMandatory;
        private System.Windows.Forms.Button buttonReset;
    }
}
