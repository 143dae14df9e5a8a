/*
 * Lets the user pick a tax code and income, expense and asset accounts for items, then saves them
 * together with a file name. On Load, LoadMYOBAccountList fills each drop-down list from
 * MYOBEntities.MYOBAccounts and reselects the previously saved value where it still appears. OK
 * requires an income account, packs the four selections and the static MYOBFileName into a
 * five-slot array, passes it to SaveAccountSettings, shows the returned text and closes. One
 * shared form is handed out by GetInstance until Dispose clears the static field. MYOBFileName
 * must be set before OK is pressed.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class MYOBAccountSettings : Form
    {
        /// <summary>
        /// Shared instance served by GetInstance. Dispose sets it back to null, so the next
        /// GetInstance call builds a new form instead of returning a disposed one.
        /// </summary>
        private static MYOBAccountSettings m_MYOBAccountSettings;
        /// <summary>
        /// Static, so a value set through MYOBFileName is seen by every instance and is written
        /// into slot 4 of the saved settings.
        /// </summary>
        private static string m_MYOBFileName;
        public MYOBAccountSettings()
        {
            InitializeComponent();
        }

        public static string MYOBFileName
        {
            get { return m_MYOBFileName; }
            set { m_MYOBFileName = value; }
        }

        /// <summary>
        /// Creates the form on the first call and returns that same object on later calls, until
        /// Dispose clears the field.
        /// </summary>
        public static MYOBAccountSettings GetInstance()
        {
            if (m_MYOBAccountSettings == null)
            {
                    m_MYOBAccountSettings = new MYOBAccountSettings();
            }
            return m_MYOBAccountSettings;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Income account is the only mandatory field, matching the red asterisk beside it. A
            // missing or empty selection shows a warning and returns with the dialog still open
            // and nothing saved.
            if (comboBoxIncomeAccount.SelectedItem == null || comboBoxIncomeAccount.SelectedItem.ToString() ==string.Empty)
            {
                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG091"), MessageCodes.GetValue("ProductName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
            }

            // Slots by position: 0 tax code, 1 income account, 2 expense account, 3 asset account,
            // 4 file name.
            Object[] oMYOBSetting = new Object[5];
            try
            {
                // An unselected list stores an empty string rather than null. If anything in a try
                // block throws, the exception is swallowed and that slot stays null.
                if (comboBoxTaxCode.SelectedItem == null)
                {
                    oMYOBSetting[0] = string.Empty;
                }
                else
                {
                    oMYOBSetting[0] = comboBoxTaxCode.SelectedItem.ToString();
                }
            }
            catch (Exception)
            {
            }
            try
            {

                if (comboBoxIncomeAccount.SelectedItem == null)
                {
                    oMYOBSetting[1] = string.Empty;
                }
                else
                {
                    oMYOBSetting[1] = comboBoxIncomeAccount.SelectedItem.ToString();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (comboBoxExpenseAccount.SelectedItem == null)
                {
                    oMYOBSetting[2] = string.Empty;
                }
                else
                {
                    oMYOBSetting[2] = comboBoxExpenseAccount.SelectedItem.ToString();
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (comboBoxAssetAccount.SelectedItem == null)
                {
                    oMYOBSetting[3] = string.Empty;
                }
                else
                {
                    oMYOBSetting[3] = comboBoxAssetAccount.SelectedItem.ToString();
                }
            }
            catch (Exception)
            {
            }
            // ToString is called on the property, so this throws if MYOBFileName was never set.
            oMYOBSetting[4] = MYOBFileName.ToString();

            // Whatever text the save returns is shown as an information message, and the dialog
            // then closes regardless of that text.
            string sReturnString = MYOBEntities.MYOBAccounts.GetInstance().SaveAccountSettings( oMYOBSetting);
            MessageBox.Show(sReturnString, MessageCodes.GetValue("ProductName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.Close();
        }

        private void MYOBAccountSettings_Load(object sender, EventArgs e)
        {
            LoadMYOBAccountList();
        }
        /// <summary>
        /// Saved selections come from a new MYOBAccounts object, while the four option lists come
        /// from the shared GetInstance object. A list is bound only when it is non-null; otherwise
        /// that drop-down keeps whatever items it already had.
        /// </summary>
        protected void LoadMYOBAccountList()
        {
            try
            {
                    MYOBEntities.MYOBAccounts oMYOBAcocunt = new MYOBEntities.MYOBAccounts();
                    // The returned object replaces the local one; its TaxCode, AssetAccount,
                    // IncomeAccount and ExpenseAccount hold the earlier saved choices.
                    oMYOBAcocunt = oMYOBAcocunt.GetMYOBAccountsSettings();

                    Object[] oTermsList = MYOBEntities.MYOBAccounts.GetInstance().GetSalesTaxCodeList();
                    Object[] oAssetAccList = MYOBEntities.MYOBAccounts.GetInstance().GetAssetAccountList();
                    Object[] oIncomeAccList = MYOBEntities.MYOBAccounts.GetInstance().GetIncomeAccountList();
                    Object[] oExpenseAccList = MYOBEntities.MYOBAccounts.GetInstance().GetExpenseAccountList();

                    if (oTermsList != null)
                    {
                        comboBoxTaxCode.DataSource = oTermsList;
                        // Binding a non-empty DataSource selects the first item by default.
                        // Resetting to -1 leaves the field blank unless a saved value matches
                        // below.
                        comboBoxTaxCode.SelectedIndex = -1;
                        oTermsList = null;
                        if (oMYOBAcocunt.TaxCode != null && oMYOBAcocunt.TaxCode != string.Empty)
                        {
                            // If the saved value is no longer in the list, iIndex stays -1 and the
                            // field is left blank.
                            int iIndex = -1;
                            for (int i = 0; i < comboBoxTaxCode.Items.Count; i++)
                            {
                                // Matching compares ToString results exactly and is
                                // case-sensitive. For example, a saved "GST" matching the third
                                // item sets SelectedIndex to 2, whereas a saved "gst" matches
                                // nothing.
                                if (oMYOBAcocunt.TaxCode.ToString() == comboBoxTaxCode.Items[i].ToString())
                                {
                                    iIndex = i;
                                    break;
                                }
                            }
                            comboBoxTaxCode.SelectedIndex = iIndex;
                        }
                    }

                    if (oAssetAccList != null)
                    {
                        comboBoxAssetAccount.DataSource = oAssetAccList;
                        comboBoxAssetAccount.SelectedIndex = -1;
                        oAssetAccList = null;
                        if (oMYOBAcocunt.AssetAccount != null && oMYOBAcocunt.AssetAccount != string.Empty)
                        {
                            // Same lookup as for the tax code: the first exact text match wins,
                            // and no match leaves the field blank.
                            int iIndex = -1;
                            for (int i = 0; i < comboBoxAssetAccount.Items.Count; i++)
                            {
                                if (oMYOBAcocunt.AssetAccount.ToString() == comboBoxAssetAccount.Items[i].ToString())
                                {
                                    iIndex = i;
                                    break;
                                }
                            }
                            comboBoxAssetAccount.SelectedIndex = iIndex;
                        }
                    }

                    if (oIncomeAccList != null)
                    {
                        comboBoxIncomeAccount.DataSource = oIncomeAccList;
                        comboBoxIncomeAccount.SelectedIndex = -1;
                        oIncomeAccList = null;
                        if (oMYOBAcocunt.IncomeAccount != null && oMYOBAcocunt.IncomeAccount != string.Empty)
                        {
                            int iIndex = -1;
                            for (int i = 0; i < comboBoxIncomeAccount.Items.Count; i++)
                            {
                                if (oMYOBAcocunt.IncomeAccount.ToString() == comboBoxIncomeAccount.Items[i].ToString())
                                {
                                    iIndex = i;
                                    break;
                                }
                            }
                            comboBoxIncomeAccount.SelectedIndex = iIndex;
                        }
                    }

                    if (oExpenseAccList != null)
                    {
                        comboBoxExpenseAccount.DataSource = oExpenseAccList;
                        comboBoxExpenseAccount.SelectedIndex = -1;
                        oExpenseAccList = null;
                        if (oMYOBAcocunt.ExpenseAccount != null && oMYOBAcocunt.ExpenseAccount != string.Empty)
                        {
                            int iIndex = -1;
                            for (int i = 0; i < comboBoxExpenseAccount.Items.Count; i++)
                            {
                                if (oMYOBAcocunt.ExpenseAccount.ToString() == comboBoxExpenseAccount.Items[i].ToString())
                                {
                                    iIndex = i;
                                    break;
                                }
                            }
                            comboBoxExpenseAccount.SelectedIndex = iIndex;
                        }
                        oMYOBAcocunt = null;
                    }
                }
            
            catch (Exception ex)
            {
                // Any exception during loading shows one warning. Lists bound before the failure
                // stay filled, and later ones stay unbound.
                MessageBox.Show(MessageCodes.GetValue("Weltevia Axis MSG090"), MessageCodes.GetValue("ProductName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Clears all four selections without unbinding the lists or saving anything. The designer
        /// gives this button a DialogResult of Cancel, so a form shown with ShowDialog also closes
        /// after this runs.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            if(comboBoxTaxCode.Items != null)
            {
                comboBoxTaxCode.SelectedIndex = -1;
            }
            if (comboBoxAssetAccount.Items != null)
            {
                comboBoxAssetAccount.SelectedIndex = -1;
            }
            if (comboBoxIncomeAccount.Items != null)
            {
                comboBoxIncomeAccount.SelectedIndex = -1;
            }
            if (comboBoxExpenseAccount.Items != null)
            {
                comboBoxExpenseAccount.SelectedIndex = -1;
            }
        }
    }
}
