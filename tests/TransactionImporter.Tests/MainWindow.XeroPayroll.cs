using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Xero.NetStandard.OAuth2.Client;
using Xero.NetStandard.OAuth2.Config;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero connected to an organisation of a country whose payroll records the test gives.
    /// </summary>
    internal sealed partial class MainWindow
    {
        /// <summary>
        /// Connects to a new organisation of the country (AU, NZ, UK) that holds the records
        /// (JSON: { "Employee": [ ... ], ... }), connecting again so the country is read.
        /// </summary>
        public void ConnectXeroPayroll(string country, string records)
        {
            ConnectXero();
            string file = XeroStoreFile();
            JObject data = JObject.Parse(File.ReadAllText(file));
            data["Organisation"]["Version"] = country;
            data.Merge(JObject.Parse(records));
            File.WriteAllText(file, data.ToString());
            Form.ConnectXero(m_XeroOrganisation);
        }

        /// <summary>
        /// The stored records of the type (the payroll types differ by country, their JSON not).
        /// </summary>
        public JArray XeroRecords(string type)
        {
            return (JArray)JObject.Parse(File.ReadAllText(XeroStoreFile()))[type] ?? new JArray();
        }

        /// <summary>
        /// The program's error log as it stands.
        /// </summary>
        public string ErrorLog
        {
            get
            {
                string file = Path.Combine(DataProcessingBlocks.CommonUtilities.GetInstance().logDirectoryPath, "ErrorLog.txt");
                return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            }
        }

        private string XeroStoreFile()
        {
            Guid tenant;
            new XeroClient(new XeroConfiguration()).ConnectAsync(m_XeroOrganisation, out tenant).Wait();
            return Path.Combine(Environment.GetEnvironmentVariable("TI_XERO_STORE"), tenant + ".json");
        }
    }
}
