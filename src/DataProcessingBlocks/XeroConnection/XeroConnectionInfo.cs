/*
 * Stores Xero connection credentials in an XML file under ProgramData and checks them against the
 * Xero accounting API. The access token, refresh token and tenant ID are encrypted in place on the
 * same XeroConnectionDetails object before writing, and decrypted in place after reading or
 * saving, so callers get plaintext while the file holds encrypted values. Reading the file
 * refreshes and rewrites the tokens when the stored timestamp is more than 25 minutes old.
 * validateConnectionDetails decrypts its input and fills in company name and country version from
 * the first organisation returned.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

using System.IO;
using System.Xml;
using System.Windows.Forms;
using Intuit.Ipp.Security;
using Intuit.Ipp.Core;
using Intuit.Ipp.Exception;
using Intuit.Ipp.DataService;
using Intuit.Ipp.QueryFilter;
using System.Net.Security;
using DataProcessingBlocks.OnlineConnection;
using Xero.NetStandard.OAuth2;
using Xero.NetStandard.OAuth2.Api;
using Xero.NetStandard.OAuth2.Config;
using Xero.NetStandard.OAuth2.Model.Accounting;
using static Xero.NetStandard.OAuth2.Model.Accounting.Organisations;
using System.Runtime.CompilerServices;

namespace DataProcessingBlocks.XeroConnection
{
    class XeroConnectionInfo
    {
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public async Task<XeroConnectionDetails> validateConnectionDetails(XeroConnectionDetails connectionDetails)
        {
            try
            {
                AccountingApi accountingApi = new AccountingApi();
                // Decrypting changes connectionDetails itself, so d and connectionDetails are the
                // same object and the returned details carry decrypted tokens.
                var d = GetDecryptedConnectionDetails(connectionDetails);
                Task<Xero.NetStandard.OAuth2.Model.Accounting.Organisations> response = accountingApi.GetOrganisationsAsync(d.AccessToken, d.TenantID);
                var organisations =  await response;
                // Only the first organisation is read; an empty list throws here and ends in the
                // null return below.
                connectionDetails.CompanyName = organisations._Organisations[0].Name;
                connectionDetails.CountryVersion = organisations._Organisations[0].Version.ToString();
                return connectionDetails;
            }
            catch (Exception e)
            {
                // Every failure returns null, whether it is a network error, rejected token,
                // decryption error or empty organisation list, so callers cannot tell them apart.
                return null;
            }
        }

        /// <summary>
        /// Decrypts the three secret fields in place and returns the same instance; CompanyName and
        /// CountryVersion are never encrypted, so they pass through unchanged.
        /// </summary>
        XeroConnectionDetails GetDecryptedConnectionDetails(XeroConnectionDetails connectionDetails)
        {
            Cryptography cypt = new Cryptography();
            connectionDetails.AccessToken = cypt.Decrypt(connectionDetails.AccessToken);
            connectionDetails.TenantID = cypt.Decrypt(connectionDetails.TenantID);
            connectionDetails.RefreshToken = cypt.Decrypt(connectionDetails.RefreshToken);
            return connectionDetails;
        }
        /// <summary>
        /// Mirror of the decryption above, also in place; calling it twice on one object would
        /// encrypt the values twice.
        /// </summary>
        public XeroConnectionDetails GetEncryptedConnectionDetails(XeroConnectionDetails connectionDetails)
        {
            Cryptography cypt = new Cryptography();
            connectionDetails.AccessToken = cypt.Encrypt(connectionDetails.AccessToken);
            connectionDetails.RefreshToken = cypt.Encrypt(connectionDetails.RefreshToken);
            connectionDetails.TenantID = cypt.Encrypt(connectionDetails.TenantID);
            return connectionDetails;
        }
        /// <summary>
        /// Builds the path Axis\Ipp.xml under the xpmsgPath constant, then moves it from Program
        /// Files to ProgramData. For example, C:\Program Files (x86)\App becomes
        /// C:\ProgramData\App\Axis\Ipp.xml.
        /// </summary>
        public string GetIPPFilePath()
        {
            string FilePath = string.Empty;
            try
            {
                if (FilePath.Contains("Program Files (x86)"))
                {
                    FilePath = Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    FilePath += "\\Ipp.xml"; 
                }
                else
                {
                    FilePath = Path.Combine(EDI.Constant.Constants.xpmsgPath, "Axis");
                    FilePath += "\\Ipp.xml"; 
                }
                if (FilePath.Contains("Program Files (x86)"))
                {

                    // The x86 form is replaced first because replacing plain Program Files would
                    // leave a stray (x86) in the path.
                    FilePath = FilePath.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    FilePath = FilePath.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }
            // If an exception is swallowed above, FilePath still holds whatever value it had
            // reached when the exception was thrown.
            return FilePath;
        }
        /// <summary>
        /// Writes values exactly as given; SaveConnectionDetailsToXml passes details that are
        /// already encrypted.
        /// </summary>
        public XmlDocument CreateNewConnectionXml(XeroConnectionDetails connectionDetails)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement ipp = doc.CreateElement("ipp");
            doc.AppendChild(ipp);
            XmlAttribute version = ipp.OwnerDocument.CreateAttribute("version");
            // The version attribute records the assembly version of the running code.
            version.Value = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version);
            ipp.Attributes.Append(version);
            XmlElement qboConnectionInfo = doc.CreateElement("XeroConnectionInfo");
            ipp.AppendChild(qboConnectionInfo);
            XmlElement AccessToken = doc.CreateElement("AccessToken");
            AccessToken.InnerText = connectionDetails.AccessToken;
            qboConnectionInfo.AppendChild(AccessToken);

            XmlElement RefreshToken = doc.CreateElement("RefreshToken");
            RefreshToken.InnerText = connectionDetails.RefreshToken;
            qboConnectionInfo.AppendChild(RefreshToken);

            XmlElement TenantId = doc.CreateElement("TenantId");
            TenantId.InnerText = connectionDetails.TenantID;
            qboConnectionInfo.AppendChild(TenantId);

            XmlElement ExpiryDate = doc.CreateElement("ExpiryDate");
            // The current local time, not a real expiry, is stored; IsXeroAccessTokenExpired
            // measures the token's age from this timestamp.
            ExpiryDate.InnerText = DateTime.Now.ToString();
            qboConnectionInfo.AppendChild(ExpiryDate);

            XmlElement CompanyName = doc.CreateElement("CompanyName");
            CompanyName.InnerText = connectionDetails.CompanyName;
            qboConnectionInfo.AppendChild(CompanyName);

            XmlElement CountryVersion = doc.CreateElement("CountryVersion");
            CountryVersion.InnerText = connectionDetails.CountryVersion;
            qboConnectionInfo.AppendChild(CountryVersion);
            return doc;
        }
        /// <summary>
        /// With refreshToken true the tokens are renewed first, so the file always holds the newest
        /// ones.
        /// </summary>
        public async Task<XeroConnectionDetails> SaveConnectionDetailsToXml(XeroConnectionDetails connectionDetails, Boolean refreshToken = true)
        {
            if (refreshToken)
            {
               connectionDetails = await CommonUtilities.refreshXeroAccessToken(connectionDetails);
            }
            // Encryption must come before writing and decryption after it, because the same object
            // is changed both ways.
            connectionDetails = GetEncryptedConnectionDetails(connectionDetails);
            string FilePath = GetIPPFilePath();
            XmlDocument docc = new XmlDocument();
            if (!File.Exists(FilePath))
            {
                docc = CreateNewConnectionXml(connectionDetails);
                docc.Save(FilePath);
            }
            else
            {
                try
                {
                    docc.Load(FilePath);
                    // A missing XeroConnectionInfo node or child node makes a later step throw,
                    // which sends control to the rebuild below.
                    XmlNode qboConnectionInfo = docc.DocumentElement.SelectSingleNode("//XeroConnectionInfo");

                    XmlNode AccessToken = qboConnectionInfo.SelectSingleNode("./AccessToken");
                     AccessToken.InnerText = connectionDetails.AccessToken;

                    XmlNode RefreshToken = qboConnectionInfo.SelectSingleNode("./RefreshToken");
                    RefreshToken.InnerText = connectionDetails.RefreshToken;

                    XmlNode TenantId = qboConnectionInfo.SelectSingleNode("./TenantId");
                    TenantId.InnerText = connectionDetails.TenantID;

                    XmlNode ExpiryDate = qboConnectionInfo.SelectSingleNode("./ExpiryDate");
                    ExpiryDate.InnerText = DateTime.Now.ToString();

                    XmlNode CompanyName = qboConnectionInfo.SelectSingleNode("./CompanyName");
                    CompanyName.InnerText = connectionDetails.CompanyName;

                    XmlNode CountryVersion = qboConnectionInfo.SelectSingleNode("./CountryVersion");
                    CountryVersion.InnerText = connectionDetails.CountryVersion;


                    docc.Save(FilePath);
                }
                catch (Exception e)
                {
                    // Any load or update failure discards the file and writes a fresh one from the
                    // same encrypted details.
                    File.Delete(FilePath);
                    docc = CreateNewConnectionXml(connectionDetails);
                    docc.Save(FilePath);
                }
            }
            // Returns the caller's object with its secret fields decrypted again.
            return GetDecryptedConnectionDetails(connectionDetails);
        }

        /// <summary>
        /// Returns null when the file is absent or when any step fails, including a failed refresh.
        /// </summary>
        public async Task<XeroConnectionDetails> GetXeroConnectionDetailsFromXml()
        {
            XeroConnectionDetails connectionDetails = new XeroConnectionDetails();
            string FilePath = GetIPPFilePath();
            XmlDocument docc = new XmlDocument();
            if (!File.Exists(FilePath))
            {
                return null;
            }
            try
            {
                docc.Load(FilePath);
                XmlNode qboConnectionInfo = docc.DocumentElement.SelectSingleNode("//XeroConnectionInfo");

                XmlNode AccessToken = qboConnectionInfo.SelectSingleNode("./AccessToken");
                connectionDetails.AccessToken = AccessToken.InnerText;

                XmlNode RefreshToken = qboConnectionInfo.SelectSingleNode("./RefreshToken");
                connectionDetails.RefreshToken = RefreshToken.InnerText;

                XmlNode TenantId = qboConnectionInfo.SelectSingleNode("./TenantId");
                connectionDetails.TenantID = TenantId.InnerText;

                XmlNode ExpiryDate = qboConnectionInfo.SelectSingleNode("./ExpiryDate");
                // Convert.ToDateTime uses the current culture, matching DateTime.Now.ToString() in
                // the writers; a file saved under another culture may fail to parse and lead to
                // null.
                connectionDetails.ExpiryDate = Convert.ToDateTime(ExpiryDate.InnerText);

                XmlNode CompanyName = qboConnectionInfo.SelectSingleNode("./CompanyName");
                connectionDetails.CompanyName = CompanyName.InnerText;

                XmlNode CountryVersion = qboConnectionInfo.SelectSingleNode("./CountryVersion");
                connectionDetails.CountryVersion = CountryVersion.InnerText;
               
                // Decryption must happen before the save below, which encrypts again.
                connectionDetails = GetDecryptedConnectionDetails(connectionDetails);
                if (IsXeroAccessTokenExpired(connectionDetails.ExpiryDate))
                {
                    // Refreshes, re-encrypts and rewrites the file, then returns the decrypted
                    // result with the new tokens.
                    connectionDetails = await SaveConnectionDetailsToXml(connectionDetails ,true);
                }
                return connectionDetails;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Counts a token as expired when more than 25 minutes have passed since the stored
        /// timestamp. Saved at 10:00, it is still valid at 10:25 because 25 is not greater than 25,
        /// and expired at 10:26. A timestamp in the future gives a negative age and counts as not
        /// expired.
        /// </summary>
        public  static Boolean IsXeroAccessTokenExpired(DateTime ExpiryDate)
        {
 
           
            if (DateTime.Now.Subtract(ExpiryDate).TotalMinutes > 25)
             {
                return true;
            }

            return false;
        }

    }
}
