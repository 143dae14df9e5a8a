/*
 * Stores and loads QuickBooks Online connection details in XML files under an Axis folder, with
 * any Program Files part of the path mapped to ProgramData. Ipp.xml holds one active connection,
 * Connections.xml holds one entry per company name, and DesktopConnection.xml holds a list of
 * unattended file names. On the save path, tokens and realm id are encrypted just before writing,
 * and after reading they are decrypted, both in place on the same ConnectionDetails object. Every
 * decryption also publishes that object as CommonUtilities' shared QBOConnectionDetails, which
 * QuickbookServiceContext reads first. Saving refreshes the tokens, encrypts them, writes
 * Connections.xml and then Ipp.xml, and returns the decrypted object.
 */
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Linq;
using System.Xml;
using System.IO;
using Intuit.Ipp.Security;
using System.Threading.Tasks;
using Newtonsoft.Json;
using EDI.Constant;
using System.Reflection;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using static System.Net.Mime.MediaTypeNames;

namespace DataProcessingBlocks.OnlineConnection
{
    class QBOConnection
    {
        private static bool IsAdd = true;

        /// <summary>
        /// Decrypts the passed object in place, which also makes it the shared
        /// QBOConnectionDetails, then builds a service context from it and runs one CompanyInfo
        /// query. The name and country of the first returned row are copied onto the same object,
        /// which is returned. No rows, or any exception from building the context or running the
        /// query, gives null. The tokens are expected to arrive encrypted, since they are decrypted
        /// here before use.
        /// </summary>
        public async Task<ConnectionDetails> validateConnectionDetails(ConnectionDetails connectionDetails)
        {
            try
            {
                // Create a ServiceContext with OAuth tokens, RealmID and baseURI set.
                ServiceContext serviceContext = await CommonUtilities.GetQBOServiceContext(GetDecryptedConnectionDetails(connectionDetails));

                QueryService<CompanyInfo> querServices = new QueryService<CompanyInfo>(serviceContext);
                ReadOnlyCollection<CompanyInfo> company = new ReadOnlyCollection<CompanyInfo>(querServices.ExecuteIdsQuery($"select * from CompanyInfo"));
                // The loop returns on its first row, so only the first CompanyInfo is used. An
                // empty result falls through to return null.
                foreach (CompanyInfo inf in company)
                {
                    connectionDetails.CompanyName = inf.CompanyName;
                    connectionDetails.CountryVersion = inf.Country;
                    return connectionDetails;
                }
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Read Connection Details from Xml
        /// </summary>
        /// <returns></returns>
        public ConnectionDetails GetConnectionDetailsFromXml()
        {
            // A missing Ipp.xml returns null before any parsing. A missing child element throws
            // NullReferenceException and an unparsable date throws FormatException; both are
            // caught and turned into null, so callers can't tell "no saved connection" from
            // "unreadable file".
            string activeConnection = GetIPPFilePath();
            ConnectionDetails connectionDetails = new ConnectionDetails();
            XmlDocument xmlDoc = new XmlDocument();

            if (!File.Exists(activeConnection))
            {
                return null;
            }

            try
            {
                xmlDoc.Load(activeConnection);
                // //ConnectionInfo finds the first such element anywhere in the document, so the
                // ipp root written by CreateNewConnectionXml is not looked up by name.
                XmlNode infoNode = xmlDoc.DocumentElement.SelectSingleNode("//ConnectionInfo");
                connectionDetails.AccessToken = infoNode.SelectSingleNode("./AccessToken").InnerText;
                connectionDetails.RefreshToken = infoNode.SelectSingleNode("./RefreshToken").InnerText;
                connectionDetails.RealmID = infoNode.SelectSingleNode("./RealmId").InnerText;
                connectionDetails.CompanyName = infoNode.SelectSingleNode("./CompanyName").InnerText;
                connectionDetails.CountryVersion = infoNode.SelectSingleNode("./CountryVersion").InnerText;
                // ExpiryDate is written with DateTime.ToString() and parsed here with
                // Convert.ToDateTime, both under the current culture, so the text reads back only
                // when writer and reader share a culture.
                connectionDetails.ExpiryDate = Convert.ToDateTime(infoNode.SelectSingleNode("./ExpiryDate").InnerText);
                // Decryption replaces the three encrypted fields in place and publishes the result
                // as the shared connection.
                return GetDecryptedConnectionDetails(connectionDetails);
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// The file is found by scanning the mapped Axis folder for a name equal to
        /// Connections.xml. String.Equals compares ordinally, so the match is case-sensitive.
        /// GetFiles sits outside the try, so a missing folder throws to the caller.
        /// </summary>
        public List<ConnectionDetails> GetMultipleConnectionDetailsFromXml()
        {
            XmlDocument xmlDoc = new XmlDocument();
            string activeConnection = string.Empty;
            List<ConnectionDetails> connectionList = new List<ConnectionDetails>();
            // The x86 form is replaced before the plain one. C:\Program Files (x86)\App becomes
            // C:\ProgramData\App, whereas replacing "Program Files" first would leave
            // C:\ProgramData (x86)\App.
            DirectoryInfo DirInfo = new DirectoryInfo(Path.Combine(Constants.xpmsgPath, @"Axis").Replace("Program Files (x86)", "ProgramData").Replace("Program Files", "ProgramData"));
            FileInfo[] fileInfo = DirInfo.GetFiles();
            int count = 0;

            if (fileInfo!=null&& fileInfo.Length>0)
            {
                for (count = 0; count < fileInfo.Length; count++)
                {
                    if (fileInfo[count].Name.Equals("Connections.xml"))
                    {
                        activeConnection = fileInfo[count].FullName;
                    }
                }
            }
            
            xmlDoc = new XmlDocument();

            try
            {
                // If no Connections.xml was found, activeConnection is still empty, Load throws,
                // and the method returns null rather than an empty list.
                xmlDoc.Load(activeConnection);
                XmlElement webServerRoot = xmlDoc.DocumentElement;
                XmlNodeList connections1 = xmlDoc.GetElementsByTagName("Connections");
                XmlNodeList connectionNodeList = webServerRoot.SelectNodes("//Connection");
                
                // One malformed entry, such as a missing child or a bad date, aborts the whole
                // read and yields null, not a partial list. A file with no Connection elements
                // yields an empty list.
                for (int j = 0; j < connectionNodeList.Count; j++)
                {
                    ConnectionDetails connectionDetails = new ConnectionDetails();
                    XmlNode connectionNode = connectionNodeList.Item(j);
                    XmlNodeList connectionNodeLists = connectionNode.ChildNodes;
                    connectionDetails.CompanyName = connectionNode.SelectSingleNode("./CompanyName").InnerText;
                    connectionDetails.AccessToken = connectionNode.SelectSingleNode("./AccessToken").InnerText;
                    connectionDetails.RefreshToken = connectionNode.SelectSingleNode("./RefreshToken").InnerText;
                    connectionDetails.RealmID = connectionNode.SelectSingleNode("./RealmId").InnerText;
                    connectionDetails.ExpiryDate = Convert.ToDateTime(connectionNode.SelectSingleNode("./ExpiryDate").InnerText);
                    connectionDetails.CountryVersion = connectionNode.SelectSingleNode("./CountryVersion").InnerText;
                    // Each GetDecryptedConnectionDetails call overwrites the shared
                    // QBOConnectionDetails, so after the loop it holds the last entry in the file.
                    connectionList.Add(GetDecryptedConnectionDetails(connectionDetails));
                }
                return connectionList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        // multiple connection read xml by companyname
        public ConnectionDetails GetSelectedConnectionDetailsFromXml(string companyName)
        {
            // Looks up the Connections.xml entry whose CompanyName equals companyName exactly
            // (ordinal, case-sensitive) and returns it decrypted. The file lookup and the failure
            // behaviour are the same as in GetMultipleConnectionDetailsFromXml.
            XmlDocument xmlDoc = new XmlDocument();
            string activeConnection = string.Empty;
            ConnectionDetails connectionDetails = new ConnectionDetails();
            DirectoryInfo DirInfo = new DirectoryInfo(Path.Combine(Constants.xpmsgPath, @"Axis").Replace("Program Files (x86)", "ProgramData").Replace("Program Files", "ProgramData"));
            FileInfo[] fileInfo = DirInfo.GetFiles();
            int count = 0;

            if (fileInfo != null && fileInfo.Length > 0)
            {
                for (count = 0; count < fileInfo.Length; count++)
                {
                    if (fileInfo[count].Name.Equals("Connections.xml"))
                    {
                        activeConnection = fileInfo[count].FullName;
                    }
                }
            }

            xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(activeConnection);
                XmlElement webServerRoot = xmlDoc.DocumentElement;
                XmlNodeList connections1 = xmlDoc.GetElementsByTagName("Connections");
                XmlNodeList connectionNodeList = webServerRoot.SelectNodes("//Connection");

                for (int j = 0; j < connectionNodeList.Count; j++)
                {
                    XmlNode connectionNode = connectionNodeList.Item(j);
                    XmlNodeList connectionNodeLists = connectionNode.ChildNodes;
                    // The loop does not stop at a match, so with duplicate names the last matching
                    // entry wins. With no match, the object keeps its default null strings and is
                    // still passed to decryption and published as the shared connection.
                    if (connectionNode.SelectSingleNode("./CompanyName").InnerText == companyName)
                    {
                        connectionDetails.CompanyName = connectionNode.SelectSingleNode("./CompanyName").InnerText;
                        connectionDetails.AccessToken = connectionNode.SelectSingleNode("./AccessToken").InnerText;
                        connectionDetails.RefreshToken = connectionNode.SelectSingleNode("./RefreshToken").InnerText;
                        connectionDetails.RealmID = connectionNode.SelectSingleNode("./RealmId").InnerText;
                        connectionDetails.ExpiryDate = Convert.ToDateTime(connectionNode.SelectSingleNode("./ExpiryDate").InnerText);
                        connectionDetails.CountryVersion = connectionNode.SelectSingleNode("./CountryVersion").InnerText;
                    }
                }
                return GetDecryptedConnectionDetails(connectionDetails);
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Refreshes the tokens unless refreshToken is false, then encrypts the object in place so
        /// both files receive encrypted values. It writes Connections.xml, then Ipp.xml, and
        /// finally decrypts the same object and returns it. The caller's object is mutated at every
        /// step, so it must not be treated as encrypted afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public async Task<ConnectionDetails> SaveConnectionDetailsToXml(ConnectionDetails connectionDetails, bool refreshToken = true)
        {
            if (refreshToken)
            {
                // Whatever refreshAccessToken returns is what gets encrypted and saved.
                connectionDetails = await CommonUtilities.refreshAccessToken(connectionDetails);
            }

            connectionDetails = GetEncryptedConnectionDetails(connectionDetails);
            string activeConnection = GetIPPFilePath();
            // ExpiryDate is overwritten with the current local time, so the stored value is the
            // save time. CreateCompanyConnectionXML sets it to DateTime.Now again for its own
            // entry.
            connectionDetails.ExpiryDate = DateTime.Now;
            // Connections.xml gains an entry for a new company name. An existing entry for the
            // same name is updated with the new tokens.
            CreateCompanyConnectionXML(connectionDetails);




            XmlDocument xmlDoc = new XmlDocument();

            // A missing Ipp.xml is created holding only this connection. Errors from Save on this
            // branch are not caught.
            if (!File.Exists(activeConnection))
            {
                xmlDoc = CreateNewConnectionXml(connectionDetails);
                xmlDoc.Save(activeConnection);
            }
            else
            {
                try
                {
                    xmlDoc.Load(activeConnection);
                    // Only the first ConnectionInfo is updated. Any missing child makes its
                    // assignment throw before Save runs, which hands control to the catch.
                    XmlNode infoNode = xmlDoc.DocumentElement.SelectSingleNode("//ConnectionInfo");
                    infoNode.SelectSingleNode("./AccessToken").InnerText = connectionDetails.AccessToken;
                    infoNode.SelectSingleNode("./RefreshToken").InnerText = connectionDetails.RefreshToken;
                    infoNode.SelectSingleNode("./RealmId").InnerText = connectionDetails.RealmID;
                    infoNode.SelectSingleNode("./ExpiryDate").InnerText = connectionDetails.ExpiryDate.ToString();
                    infoNode.SelectSingleNode("./CompanyName").InnerText = connectionDetails.CompanyName;
                    infoNode.SelectSingleNode("./CountryVersion").InnerText = connectionDetails.CountryVersion;
                    xmlDoc.Save(activeConnection);
                }
                catch (Exception ex)
                {
                    // An Ipp.xml that cannot be loaded, or that lacks an expected node, is
                    // replaced by a fresh one holding only this connection. Failures during this
                    // recreation propagate to the caller.
                    File.Delete(activeConnection);
                    xmlDoc = CreateNewConnectionXml(connectionDetails);
                    xmlDoc.Save(activeConnection);
                }
            }
            // Decryption here restores plain tokens on the returned object and also makes it the
            // shared QBOConnectionDetails.
            return GetDecryptedConnectionDetails(connectionDetails);
        }

        /// <summary>
        /// Builds an Ipp.xml document: an ipp root whose version attribute is the executing
        /// assembly's version, holding one ConnectionInfo with six values. Element names must match
        /// what GetConnectionDetailsFromXml and SaveConnectionDetailsToXml look up, for example
        /// RealmId for the RealmID property. Child order does not matter to them, since they select
        /// children by name.
        /// </summary>
        public XmlDocument CreateNewConnectionXml(ConnectionDetails connectionDetails)
        {
            XmlDocument xmlDoc = new XmlDocument();

            //Create xml file with Ipp version as a parent to connection details.
            XmlElement iPPVersionRoots = xmlDoc.CreateElement("ipp");
            xmlDoc.AppendChild(iPPVersionRoots);
            XmlAttribute pncVersion = iPPVersionRoots.OwnerDocument.CreateAttribute("version");
            pncVersion.Value = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version);

            iPPVersionRoots.Attributes.Append(pncVersion);

            //Adding connection details to the connection info node created before.
            XmlElement infoNode = xmlDoc.CreateElement("ConnectionInfo");
            iPPVersionRoots.AppendChild(infoNode);

            //Create connections node
            XmlElement accessTokenNode = xmlDoc.CreateElement("AccessToken");
            accessTokenNode.InnerText = connectionDetails.AccessToken;
            infoNode.AppendChild(accessTokenNode);

            XmlElement refreshTokenNode = xmlDoc.CreateElement("RefreshToken");
            refreshTokenNode.InnerText = connectionDetails.RefreshToken;
            infoNode.AppendChild(refreshTokenNode);

            XmlElement realmIdNode = xmlDoc.CreateElement("RealmId");
            realmIdNode.InnerText = connectionDetails.RealmID;
            infoNode.AppendChild(realmIdNode);

            XmlElement ExpiryDateNode = xmlDoc.CreateElement("ExpiryDate");
            // Written in the current culture's default format, matching the Convert.ToDateTime
            // used on read.
            ExpiryDateNode.InnerText = connectionDetails.ExpiryDate.ToString();
            infoNode.AppendChild(ExpiryDateNode);

            XmlElement companyName = xmlDoc.CreateElement("CompanyName");
            companyName.InnerText = connectionDetails.CompanyName;
            infoNode.AppendChild(companyName);

            XmlElement countryversion = xmlDoc.CreateElement("CountryVersion");
            countryversion.InnerText = connectionDetails.CountryVersion;
            infoNode.AppendChild(countryversion);
            return xmlDoc;
        }

        /// <summary>
        /// Decrypts AccessToken, RefreshToken and RealmID in place and returns the same object,
        /// leaving the other fields as they are. It also stores the object as CommonUtilities'
        /// shared QBOConnectionDetails, so each load path and each save updates what
        /// QuickbookServiceContext later uses. Because values are overwritten, calling it twice on
        /// one object would decrypt text that is already decrypted.
        /// </summary>
        public ConnectionDetails GetDecryptedConnectionDetails(ConnectionDetails connectionDetails)
        {
            Cryptography crypt = new Cryptography();
            connectionDetails.AccessToken = crypt.Decrypt(connectionDetails.AccessToken);
            connectionDetails.RefreshToken = crypt.Decrypt(connectionDetails.RefreshToken);
            connectionDetails.RealmID = crypt.Decrypt(connectionDetails.RealmID);
            CommonUtilities.GetInstance().QBOConnectionDetails = connectionDetails;
            return connectionDetails;
        }
        /// <summary>
        /// Counterpart of GetDecryptedConnectionDetails for the same three fields, also working in
        /// place, but it leaves the shared connection untouched.
        /// </summary>
        public ConnectionDetails GetEncryptedConnectionDetails(ConnectionDetails connectionDetails)
        {
            Cryptography crypt = new Cryptography();
            connectionDetails.AccessToken = crypt.Encrypt(connectionDetails.AccessToken);
            connectionDetails.RefreshToken = crypt.Encrypt(connectionDetails.RefreshToken);
            connectionDetails.RealmID = crypt.Encrypt(connectionDetails.RealmID);
            return connectionDetails;
        }

        /// <summary>
        /// Gives the Ipp.xml path: Constants.xpmsgPath plus Axis\Ipp.xml, with Program Files mapped
        /// to ProgramData. For example, C:\Program Files\App becomes
        /// C:\ProgramData\App\Axis\Ipp.xml. An exception while building the path is swallowed, and
        /// whatever output held at that point is returned.
        /// </summary>
        public string GetIPPFilePath()
        {
            string output = string.Empty;

            try
            {
                if (output.Contains("Program Files (x86)"))
                {
                    output = Path.Combine(Constants.xpmsgPath, @"Axis");
                    output += "\\Ipp.xml";
                }
                else
                {
                    output = Path.Combine(Constants.xpmsgPath, @"Axis");
                    output += "\\Ipp.xml";
                }

                // Only one replacement runs. The x86 form is handled when present, which keeps the
                // plain Program Files replacement from leaving "(x86)" behind.
                if (output.Contains("Program Files (x86)"))
                {
                    output = output.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    output = output.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            return output;
        }

        /// <summary>
        /// Uses the same path rule as GetIPPFilePath but ends in Axis\DesktopConnection.xml;
        /// SaveDesktopConnectionDetailsToXml reads and writes this file.
        /// </summary>
        public string GetDesktopConnectionFilePath()
        {
            string output = string.Empty;

            try
            {
                if (output.Contains("Program Files (x86)"))
                {
                    output = Path.Combine(Constants.xpmsgPath, @"Axis");
                    output += "\\DesktopConnection.xml";
                }
                else
                {
                    output = Path.Combine(Constants.xpmsgPath, @"Axis");
                    output += "\\DesktopConnection.xml";
                }

                if (output.Contains("Program Files (x86)"))
                {
                    output = output.Replace("Program Files (x86)", "ProgramData");
                }
                else
                {
                    output = output.Replace("Program Files", "ProgramData");
                }
            }
            catch
            {
            }

            return output;
        }

		/// <summary>
		/// Adds or updates this company's entry in Connections.xml, keyed by exact CompanyName. The
		/// caller's ExpiryDate is set to now before writing, and the other values are written as
		/// given, which is why SaveConnectionDetailsToXml passes them already encrypted. Errors are
		/// shown in a message box and not rethrown, so the caller carries on to write Ipp.xml even
		/// when this write fails.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
		public void CreateCompanyConnectionXML(ConnectionDetails ConnectionInfo)
        {
            string revisionId = string.Empty;
            try
            {
                string activeConnection = string.Empty;
                // The readers find this file by scanning the same mapped Axis folder, so the path
                // built here and the folder they scan must stay mapped the same way.
                activeConnection = Path.Combine(Constants.xpmsgPath, @"Axis");
                activeConnection += "\\Connections.xml";
                // The assembly version is used only for the root attribute of a newly created
                // file. An existing file keeps its original version attribute.
                revisionId = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version);
                string path = activeConnection;
                string xmlFile = path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? activeConnection : activeConnection;
                try
                {
                    // The chained Replace maps the x86 form first, so C:\Program Files
                    // (x86)\App\Axis\Connections.xml becomes
                    // C:\ProgramData\App\Axis\Connections.xml.
                    xmlFile = xmlFile.Replace("Program Files (x86)", "ProgramData").Replace("Program Files", "ProgramData");
                }
                catch { }

                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    ConnectionInfo.ExpiryDate = DateTime.Now;
                    // A new file gets a Connections root with one Connection entry. ConnectionType
                    // is fixed to QBO, and the child order below is not relied on by the readers.
                    if (!File.Exists(xmlFile))
                    {
                        XmlElement element1 = xmlDoc.CreateElement("Connections");
                        xmlDoc.AppendChild(element1);
                        XmlAttribute attribute = element1.OwnerDocument.CreateAttribute("version");
                        attribute.Value = revisionId;
                        element1.Attributes.Append(attribute);

                        XmlElement element2 = xmlDoc.CreateElement("Connection");
                        element1.AppendChild(element2);


                        XmlElement element3 = xmlDoc.CreateElement("ConnectionType");
                        element3.InnerText = "QBO";
                        element2.AppendChild(element3);

                        XmlElement element4 = xmlDoc.CreateElement("CompanyName");
                        element4.InnerText = ConnectionInfo.CompanyName;
                        element2.AppendChild(element4);

                        XmlElement element5 = xmlDoc.CreateElement("AccessToken");
                        element5.InnerText = ConnectionInfo.AccessToken;
                        element2.AppendChild(element5);

                        XmlElement element6 = xmlDoc.CreateElement("RefreshToken");
                        element6.InnerText = ConnectionInfo.RefreshToken;
                        element2.AppendChild(element6);

                        XmlElement element7 = xmlDoc.CreateElement("RealmId");
                        element7.InnerText = ConnectionInfo.RealmID;
                        element2.AppendChild(element7);

                        XmlElement element8 = xmlDoc.CreateElement("CountryVersion");
                        element8.InnerText = ConnectionInfo.CountryVersion;
                        element2.AppendChild(element8);

                        XmlElement ExpiryDate1 = xmlDoc.CreateElement("ExpiryDate");
                        ExpiryDate1.InnerText = ConnectionInfo.ExpiryDate.ToString();
                        element2.AppendChild(ExpiryDate1);
                        xmlDoc.Save(xmlFile);


                    }
                    else
                    {
                        xmlDoc.Load(xmlFile);
                        bool IsAdd = true;
                        XmlElement root = xmlDoc.DocumentElement;
                        // Entries without a CompanyName are skipped. Every entry with an equal
                        // name is updated, not only the first, and its ConnectionType is left as
                        // it was.
                        foreach (XmlNode node in xmlDoc.SelectNodes("/Connections/Connection"))
                        {
                            if (node.SelectSingleNode("CompanyName") != null)
                            {
                                if (node.SelectSingleNode("CompanyName").InnerText.ToString() == ConnectionInfo.CompanyName)
                                {
                                    IsAdd = false;
                                    // A matched entry that lacks any of these children throws
                                    // NullReferenceException, the message box appears, and nothing
                                    // is saved.
                                    node.SelectSingleNode("AccessToken").InnerText = ConnectionInfo.AccessToken;
                                    node.SelectSingleNode("RefreshToken").InnerText = ConnectionInfo.RefreshToken;
                                    node.SelectSingleNode("RealmId").InnerText = ConnectionInfo.RealmID;
                                    node.SelectSingleNode("CountryVersion").InnerText = ConnectionInfo.CountryVersion;
                                    node.SelectSingleNode("ExpiryDate").InnerText = ConnectionInfo.ExpiryDate.ToString();
                                }

                            }
                        }
                        // With no match, a new Connection is appended to the existing root after
                        // all current entries.
                        if (IsAdd)
                        {
                            XmlElement element2 = xmlDoc.CreateElement("Connection");
                            root.AppendChild(element2);

                            XmlElement element3 = xmlDoc.CreateElement("ConnectionType");
                            element3.InnerText = "QBO";
                            element2.AppendChild(element3);

                            XmlElement element4 = xmlDoc.CreateElement("CompanyName");
                            element4.InnerText = ConnectionInfo.CompanyName;
                            element2.AppendChild(element4);

                            XmlElement element5 = xmlDoc.CreateElement("AccessToken");
                            element5.InnerText = ConnectionInfo.AccessToken;
                            element2.AppendChild(element5);

                            XmlElement element6 = xmlDoc.CreateElement("RefreshToken");
                            element6.InnerText = ConnectionInfo.RefreshToken;
                            element2.AppendChild(element6);

                            XmlElement element7 = xmlDoc.CreateElement("RealmId");
                            element7.InnerText = ConnectionInfo.RealmID;
                            element2.AppendChild(element7);

                            XmlElement element8 = xmlDoc.CreateElement("CountryVersion");
                            element8.InnerText = ConnectionInfo.CountryVersion;
                            element2.AppendChild(element8);

                            XmlElement ExpiryDate1 = xmlDoc.CreateElement("ExpiryDate");
                            ExpiryDate1.InnerText = ConnectionInfo.ExpiryDate.ToString();
                            element2.AppendChild(ExpiryDate1);

                            xmlDoc.Save(xmlFile);

                        }
                        else
                        {
                            // An existing entry is saved with the new values.
                            xmlDoc.Save(xmlFile);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Records Name as an UnattendedFile in DesktopConnection.xml unless it is already there,
        /// and always returns Name. Nothing is awaited, so the task completes synchronously. Load
        /// or save failures on an existing file are swallowed, while failures while creating a
        /// missing file propagate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public async Task<string> SaveDesktopConnectionDetailsToXml(string Name)
        {
            string activeConnection = GetDesktopConnectionFilePath();

            List<string> values = new List<string>();


            XmlDocument xmlDoc = new XmlDocument();

            if (!File.Exists(activeConnection))
            {
                xmlDoc = CreateNewDesktopConnectionXml(Name);
                xmlDoc.Save(activeConnection);
            }
            else
            {
                try
                {
                    xmlDoc.Load(activeConnection);

                    bool IsAdd = true;
                    XmlElement root = xmlDoc.DocumentElement;
                    // Collects every UnattendedFile other than Name in document order; an exact
                    // match only clears IsAdd. DesktopConnection entries without an UnattendedFile
                    // are not collected.
                    foreach (XmlNode node in xmlDoc.SelectNodes("/DesktopConnections/DesktopConnection"))
                    {
                        if (node.SelectSingleNode("./UnattendedFile") != null)
                        {
                            {
                                if (node.SelectSingleNode("./UnattendedFile").InnerText.ToString() == Name)
                                {
                                    IsAdd = false;
                                }
                                else
                                {
                                    values.Add(node.SelectSingleNode("./UnattendedFile").InnerText.ToString());
                                }
                            }
                        }
                    }
                    // When Name is new, the file is rebuilt from scratch instead of appended to: a
                    // fresh root with a version attribute, the collected names, then Name last.
                    // With A and B stored and Name C, the result lists A, B, C; with Name B the
                    // file is left untouched. Nothing in the old file besides these names is
                    // carried over.
                    if (IsAdd)
                    {
                        XmlDocument testDoc = new XmlDocument();
                        XmlElement testroot = testDoc.CreateElement("DesktopConnections");
                        testDoc.AppendChild(testroot);
                        XmlAttribute testversion = testroot.OwnerDocument.CreateAttribute("version");
                        testversion.Value = Convert.ToString(Assembly.GetExecutingAssembly().GetName().Version);
                        testroot.Attributes.Append(testversion);

                        for (int a = 0; a < values.Count; a++)
                        {
                            XmlElement testDesktopConnection = testDoc.CreateElement("DesktopConnection");
                            testroot.AppendChild(testDesktopConnection);

                            XmlElement UnattendedFile = testDoc.CreateElement("UnattendedFile");
                            UnattendedFile.InnerText = values[a];
                            testDesktopConnection.AppendChild(UnattendedFile);
                        }

                        XmlElement DesktopConnection = testDoc.CreateElement("DesktopConnection");
                        testroot.AppendChild(DesktopConnection);

                        XmlElement UnattendedFiles = testDoc.CreateElement("UnattendedFile");
                        UnattendedFiles.InnerText = Name;
                        DesktopConnection.AppendChild(UnattendedFiles);
                        // Save overwrites the existing file with the rebuilt document.
                        testDoc.Save(activeConnection);
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return Name;
        }


        /// <summary>
        /// Builds the first DesktopConnection.xml with a single entry for Name. Unlike the rebuilt
        /// form, its root carries no version attribute.
        /// </summary>
        public XmlDocument CreateNewDesktopConnectionXml(string Name)
        {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement testroot = xmlDoc.CreateElement("DesktopConnections");
            xmlDoc.AppendChild(testroot);

            XmlElement testDesktopConnection = xmlDoc.CreateElement("DesktopConnection");
            testroot.AppendChild(testDesktopConnection);

            XmlElement UnattendedFile = xmlDoc.CreateElement("UnattendedFile");
            UnattendedFile.InnerText = Name;
            testDesktopConnection.AppendChild(UnattendedFile);

            return xmlDoc;
        }
    }
}
