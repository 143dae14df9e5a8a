using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DataProcessingBlocks;
using MYOBEntities;

namespace TransactionImporter
{
    /// <summary>
    /// The MYOB transactions that the main window imports.
    /// </summary>
    public enum MYOBTransactionImportType
    {
        ReceiveMoney,
        SpendMoney
    }

    /// <summary>
    /// MYOB: opening a company file, its account settings, and importing rows into it.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Member Variables
        private Button buttonMYOBAccountSettings;
        #endregion

        #region Connect
        /// <summary>
        /// Adds the button that opens the MYOB account settings of the open company file.
        /// </summary>
        private void InitializeMYOB()
        {
            buttonMYOBAccountSettings = new Button { Name = "buttonMYOBAccountSettings", Text = "MYOB settings...", Location = new System.Drawing.Point(438, 60), Size = new System.Drawing.Size(150, 28), Visible = false };
            buttonMYOBAccountSettings.Click += delegate { MYOBAccountSettings.GetInstance().ShowDialog(this); };
            // The company file's label stops short of the button while it shows.
            buttonMYOBAccountSettings.VisibleChanged += delegate { labelCompanyFile.Width = (buttonMYOBAccountSettings.Visible ? buttonMYOBAccountSettings.Left - 6 : buttonMYOBAccountSettings.Right) - labelCompanyFile.Left; };
            groupBoxConnect.Controls.Add(buttonMYOBAccountSettings);
            buttonMYOBAccountSettings.BringToFront();
        }

        /// <summary>
        /// With MYOB chosen: a company file is opened and the MYOB import types are offered; no
        /// export types are, as nothing exports from MYOB.
        /// </summary>
        private void ChooseMYOBHost()
        {
            if (radioButtonMYOB.Checked)
            {
                buttonOpenCompanyFile.Enabled = true;
                comboBoxImportType.DataSource = Enum.GetValues(typeof(MYOBTransactionImportType));
                comboBoxExportType.DataSource = new object[0];
            }
            buttonMYOBAccountSettings.Visible = radioButtonMYOB.Checked && CommonUtilities.GetInstance().MyobCompanyFile != null;
        }

        /// <summary>
        /// Opens a MYOB company file: the database named after it, which must answer.
        /// </summary>
        public void OpenMYOBCompanyFile(string companyFile)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            string previous = common.MyobCompanyFile;
            common.MyobCompanyFile = companyFile;
            try
            {
                MYOBConnection.GetInstance().GetSingleValues("SELECT COUNT(*) FROM ACCOUNTS");
            }
            catch (Exception ex)
            {
                common.MyobCompanyFile = previous;
                MessageBox.Show(this, "The MYOB company file could not be opened: " + ex.Message, MessageCodes.GetValue("ProductName"));
                return;
            }
            MYOBAccountSettings.MYOBFileName = companyFile;
            labelCompanyFile.Text = companyFile;
            buttonMYOBAccountSettings.Visible = true;
        }
        #endregion

        #region Import
        /// <summary>
        /// Turns the rows into MYOB records with the import class of the type, then adds them
        /// to MYOB's import table of the type. Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportMYOBRows(MYOBTransactionImportType importType, DataTable table)
        {
            if (CommonUtilities.GetInstance().MyobCompanyFile == null)
            {
                return "Open a MYOB company file first.";
            }
            switch (importType)
            {
                case MYOBTransactionImportType.SpendMoney:
                    return SendMYOBEntries(MYOBImportMoneySpend.GetInstance().ImportMYOBMoneySpendData(table, false), "IMPORT_SPEND_MONEY", entry => entry.ChequeNumber);
                default:
                    return SendMYOBEntries(MYOBImportMoneyReceived.GetInstance().ImportMYOBMoneyReceivedData(table, false), "IMPORT_RECEIVE_MONEY", entry => entry.TransactionID);
            }
        }

        /// <summary>
        /// Adds the records one by one to the import table, each field to the column of its
        /// name, and sums up what was added, what failed and what the import left out.
        /// </summary>
        private string SendMYOBEntries<T>(IList<T> entries, string importTable, Func<T, string> name)
        {
            if (entries == null)
            {
                return "The import was stopped.";
            }
            PropertyInfo[] fields = typeof(T).GetProperties();
            string insert = "INSERT INTO " + importTable + " (" + string.Join(",", fields.Select(f => f.Name)) + ") VALUES (" + string.Join(",", fields.Select(f => "?")) + ")";
            int added = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                string message = MYOBConnection.GetInstance().MYOBExecuteNonQuery(insert, fields.Select(f => f.GetValue(entry, null)).ToArray());
                if (message.Length == 0)
                {
                    added++;
                }
                else
                {
                    failed++;
                    failures.AppendLine("Record " + row + " (" + name(entry) + "): " + message.Trim());
                }
            }
            CommonUtilities common = CommonUtilities.GetInstance();
            return added + " added, 0 updated, " + failed + " failed" + Environment.NewLine + failures + (common.MYOBSkipCount > 0 ? common.MYOBSkipCountMessage : string.Empty);
        }
        #endregion
    }
}
