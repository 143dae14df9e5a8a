using System;
using System.Windows.Forms;
using MessageMonitoringService;

namespace TransactionImporter
{
    /// <summary>
    /// The main window's Monitoring menu: the list of message monitoring services.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Set up
        /// <summary>
        /// Adds the Monitoring menu beside the Mappings menu.
        /// </summary>
        private void InitializeMonitoring()
        {
            ToolStripMenuItem menuMonitoring = new ToolStripMenuItem("M&onitoring") { Name = "menuMonitoring" };
            menuMonitoring.DropDownItems.Add(new ToolStripMenuItem("&Message monitoring...", null, menuItemMessageMonitoring_Click) { Name = "menuItemMessageMonitoring" });
            menuStripMain.Items.Add(menuMonitoring);
        }
        #endregion

        #region Menu
        private void menuItemMessageMonitoring_Click(object sender, EventArgs e)
        {
            MessageMonitoring.GetInstance().Show(this);
        }
        #endregion
    }
}
