using System;
using System.IO;
using System.Xml.Serialization;
using EDI.Constant;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The accounts, tax code and item type that an import uses when it creates a missing item,
    /// and whether amounts are gross ("1") or net. Kept in DefaultAccountSettings.xml in the
    /// program's folder.
    /// </summary>
    public class DefaultAccountSettings
    {
        #region Properties
        public string IncomeAccount { get; set; } = "Sales";
        public string COGSAccount { get; set; } = "Cost of Goods Sold";
        public string AssetAccount { get; set; } = "Inventory Asset";
        public string TaxCode { get; set; } = "Tax";
        public string Type { get; set; } = "Service";
        public string GrossToNet { get; set; } = "0";
        #endregion

        #region Public Methods
        /// <summary>
        /// Path of the settings file.
        /// </summary>
        public static string SettingsFilePath
        {
            get { return Path.Combine(Constants.xpmsgPath, "Axis", "DefaultAccountSettings.xml"); }
        }

        /// <summary>
        /// Returns the saved settings, or these defaults where none are saved.
        /// </summary>
        public DefaultAccountSettings GetDefaultAccountSettings()
        {
            if (!File.Exists(SettingsFilePath))
            {
                return this;
            }
            using (StreamReader reader = new StreamReader(SettingsFilePath))
            {
                return (DefaultAccountSettings)new XmlSerializer(typeof(DefaultAccountSettings)).Deserialize(reader);
            }
        }
        #endregion
    }
}
