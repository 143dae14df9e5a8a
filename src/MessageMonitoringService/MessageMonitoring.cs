/*
 * Lists the monitoring services stored in the settings database and lets the user add, edit or
 * delete one. On load and after each delete, LoadServices reads the rows into a new table bound to
 * the grid, so the grid never holds edits of its own. New and Edit pass a name to the shared
 * SetupMonitoringService dialog. Delete first sends service control commands for the Windows
 * service and then deletes the database row by its hidden MonitorId. Errors go to the error log
 * and are shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;

namespace MessageMonitoringService
{
    /// <summary>
    /// The list of message monitoring services kept in the settings database. New and Edit open
    /// SetupMonitoringService, which saves the service and fills this list again; Delete removes
    /// the selected service.
    /// </summary>
    public class MessageMonitoring : Form
    {
        #region Private Members
        /// <summary>
        /// Single shared screen handed out by GetInstance; it is not cleared when the form closes,
        /// so GetInstance checks for a disposed form instead.
        /// </summary>
        private static MessageMonitoring m_MessageMonitoring;
        private IContainer components;
        private DataGridView dataGridViewMessageServices;
        private Button buttonNew;
        private Button buttonEdit;
        private Button buttonDelete;
        private Button buttonClose;
        #endregion

        #region Constructor
        public MessageMonitoring()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shared list screen; a closed one is built again.
        /// </summary>
        public static MessageMonitoring GetInstance()
        {
            // A closed form is disposed and cannot be shown again, so IsDisposed as well as null
            // leads to a fresh form.
            if (m_MessageMonitoring == null || m_MessageMonitoring.IsDisposed)
            {
                m_MessageMonitoring = new MessageMonitoring();
            }
            return m_MessageMonitoring;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Fills the list with the services, as SetupMonitoringService does after a save: the id
        /// hidden, then name, folder, period and Active or InActive.
        /// </summary>
        private void LoadServices()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("MonitorId");
            dt.Columns.Add("Name");
            dt.Columns.Add("Folder");
            dt.Columns.Add("Period");
            dt.Columns.Add("IsActive");
            // Read by position: columns 0 to 3 of the query result must be id, name, folder and
            // period, in that order; only IsActive is read by name.
            DataSet result = DBConnection.MySqlDataAcess.ExecuteDataset(SQLQueries.Queries.SQMS33);
            foreach (DataRow dr in result.Tables[0].Rows)
            {
                // Any IsActive text other than "0", including an empty value, shows as Active.
                dt.Rows.Add(dr[0].ToString(), dr[1].ToString(), dr[2].ToString(), dr[3].ToString(), dr["IsActive"].ToString() == "0" ? "InActive" : "Active");
            }
            dt.AcceptChanges();
            dataGridViewMessageServices.DataSource = dt;
            // Column 0 is MonitorId, kept in the table so Delete can read it but hidden from the
            // user.
            dataGridViewMessageServices.Columns[0].Visible = false;
            // With no rows there is nothing to select, so Edit and Delete stay off until a service
            // exists.
            buttonEdit.Enabled = dt.Rows.Count != 0;
            buttonDelete.Enabled = dt.Rows.Count != 0;
        }

        /// <summary>
        /// Opens the setup screen for the named service, or for a new one where the name is empty.
        /// </summary>
        private void OpenSetup(string serviceName)
        {
            SetupMonitoringService setup = SetupMonitoringService.GetInstance();
            setup.ServiceName = serviceName;
            // Modal and owned by this list, so the list waits until the setup screen closes.
            setup.ShowDialog(this);
        }
        #endregion

        #region Events
        private void MessageMonitoring_Load(object sender, EventArgs e)
        {
            try
            {
                LoadServices();
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                MessageBox.Show(ex.Message, "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            OpenSetup(string.Empty);
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Edit passes the selected row's Name, which the setup screen receives as ServiceName.
            if (dataGridViewMessageServices.CurrentRow != null)
            {
                OpenSetup(dataGridViewMessageServices.CurrentRow.Cells["Name"].Value.ToString());
            }
        }

        /// <summary>
        /// Removes the selected service from Windows' service manager, as the setup screen does
        /// before it installs a service again, and from the database.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (dataGridViewMessageServices.CurrentRow == null)
            {
                return;
            }
            // Read before the confirmation, so the prompt and the commands use the row that was
            // selected when Delete was pressed.
            string serviceName = dataGridViewMessageServices.CurrentRow.Cells["Name"].Value.ToString();
            if (MessageBox.Show(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG109"), "Weltevia Axis", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            try
            {
                SetupMonitoringService setup = SetupMonitoringService.GetInstance();
                // Double quotes are stripped so the name stays one quoted argument of the SC
                // command. When the delete output contains the text of message MSG113, a stop
                // command is sent for the same service.
                if (setup.RemoveMonitoringServices("SC DELETE \"" + serviceName.Replace("\"", string.Empty) + "\"").Contains(DataProcessingBlocks.MessageCodes.GetValue("Weltevia Axis MSG113")))
                {
                    setup.RemoveMonitoringServices("SC stop \"" + serviceName.Replace("\"", string.Empty) + "\"");
                }
                // The database row goes after the SC commands, looked up by the hidden MonitorId
                // of the current row.
                DBConnection.MySqlDataAcess.InsertISMFile(SQLQueries.Queries.SQMS30, new OdbcParameter("MonitorId", dataGridViewMessageServices.CurrentRow.Cells["MonitorId"].Value.ToString()));
                // Reloading rebuilds the table, so Edit and Delete turn off again if the last
                // service was removed.
                LoadServices();
            }
            catch (Exception ex)
            {
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.Message);
                DataProcessingBlocks.CommonUtilities.WriteErrorLog(ex.StackTrace);
                MessageBox.Show(ex.Message, "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // components may be null, so it is disposed only when it exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Close button is also the form's CancelButton, so Escape closes the list through
        /// buttonClose_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageMonitoring));
            this.dataGridViewMessageServices = new System.Windows.Forms.DataGridView();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessageServices)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewMessageServices
            // 
            this.dataGridViewMessageServices.AllowUserToAddRows = false;
            this.dataGridViewMessageServices.AllowUserToDeleteRows = false;
            this.dataGridViewMessageServices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMessageServices.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewMessageServices.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewMessageServices.MultiSelect = false;
            this.dataGridViewMessageServices.Name = "dataGridViewMessageServices";
            this.dataGridViewMessageServices.ReadOnly = true;
            this.dataGridViewMessageServices.RowHeadersVisible = false;
            this.dataGridViewMessageServices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMessageServices.Size = new System.Drawing.Size(560, 250);
            this.dataGridViewMessageServices.TabIndex = 0;
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(253, 275);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "&New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(334, 275);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "&Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(415, 275);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 3;
            this.buttonDelete.Text = "&Delete";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(497, 275);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "&Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // MessageMonitoring
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(584, 310);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.dataGridViewMessageServices);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageMonitoring";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message Monitoring";
            this.Load += new System.EventHandler(this.MessageMonitoring_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMessageServices)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
