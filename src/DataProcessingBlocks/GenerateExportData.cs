/*
 * Keeps one lazily created shared GenerateExportData and a static report string; creating an
 * instance reads the country version once from CommonUtilities.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        private static GenerateExportData m_GenerateExportData;
        /// <summary>
        /// Set once, when the object is constructed, so later changes to CountryVersion do not
        /// reach this field.
        /// </summary>
        private string versions = CommonUtilities.GetInstance().CountryVersion;

        #region properties
        private static string m_GeneralReportValue;
        public static string GeneralReportValue
        {
            get { return m_GeneralReportValue; }
            set { m_GeneralReportValue = value; }
        }
        #endregion
        #region constructors
        public GenerateExportData()
        {

        }

        /// <summary>
        /// Builds the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static GenerateExportData GetInstance()
        {
            if (m_GenerateExportData == null)
            {
                m_GenerateExportData = new GenerateExportData();
            }
            return m_GenerateExportData;
        }
        #endregion
    }
}
