/*
 * Reads named field mappings from the shared settings XML document, or from stylesheet transforms
 * of that document when the browsed file is XML, and turns them into UserMappings objects. Most
 * state comes from the CommonUtilities singleton: settingXmlFilePath names the settings document,
 * BrowseFileExtension picks the lookup path, and SelectedMappingName names the stylesheet used for
 * transform lookups. Settings entries are grouped under UserMappings, ConstantMappings and
 * FunctionMappings sections. An entry matches when the text of its first child equals the
 * requested name. Transform lookups map the startup folder to its ProgramData counterpart, run the
 * .xsl found there over the settings document, read the resulting .xml and then delete it. Load
 * creates the settings file on first use and keeps only the entries whose connection token, from
 * GetconnectionInfo, matches the active one.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Collections.ObjectModel;
using System.Xml.Xsl;
using EDI.Constant;

#endregion

namespace DataProcessingBlocks
{
    /// <summary>
    /// Inherits Collection&lt;UserMappings&gt; so that LoadXSL and Load can return their results as
    /// this type. The lookup methods never read the instance's own items; each call loads its data
    /// from disk again.
    /// </summary>
    public class UserMappingsCollection:Collection<UserMappings>
    {
        /// <summary>
        /// Shared by all instances and used only by IsExists. Each XML-branch call of IsExists
        /// overwrites it with the ProgramData counterpart of the startup folder.
        /// </summary>
        private static string m_settingsPath;

        #region IsExists
        /// <summary>
        /// Checks the existed mapping name from connected file.
        /// </summary>
        /// <param name="mappingName">Type String.</param>
        /// <returns>True or False.</returns>
        public bool IsExists(string mappingName)
        {
            // Any extension other than "xml", including "iif", is checked against the settings
            // document itself rather than against the stylesheet files on disk.
            if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
            {
                string uri = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument doc = new XmlDocument();
                // The whole settings document is loaded on every call, and nothing is cached
                // between calls.
                doc.Load(uri);
                XmlNode configurationNode = doc.DocumentElement;
                for (int i = 0; i < configurationNode.ChildNodes.Count; i++)
                {
                    if (configurationNode.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        XmlNodeList userMappingNodeList = configurationNode.ChildNodes.Item(i).ChildNodes;
                        foreach (XmlNode mappingNode in userMappingNodeList)
                        {
                            // The entry's name is taken from its first child node, so the name
                            // element must come first in each entry. The == comparison is ordinal
                            // and case-sensitive, so "Orders" does not match "orders".
                            if (mappingNode.FirstChild.InnerText == mappingName)
                            {
                                return true;
                            }
                        }
                        // The scan stops after the first UserMappings section even when nothing in
                        // it matched. A later section with the same element name is never
                        // consulted, and control falls through to return false.
                        break;
                    }
                }
            }
            else if (CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
            {
                // For XML files a mapping exists when a stylesheet with the mapping's name is
                // present in the ProgramData counterpart of the startup folder.
                m_settingsPath = Application.StartupPath;
                try
                {
                    // The (x86) form is tested first. Replacing only "Program Files" in such a
                    // path would turn "C:\Program Files (x86)\App" into "C:\ProgramData (x86)\App"
                    // instead of "C:\ProgramData\App". A path that contains neither text is left
                    // unchanged by Replace.
                    if (m_settingsPath.Contains("Program Files (x86)"))
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files (x86)", "ProgramData");
                    }

                    else
                    {
                        m_settingsPath = m_settingsPath.Replace("Program Files", "ProgramData");
                    }
                }
                catch { }
               
                // When the folder is missing or empty, no stylesheet can match, so both cases
                // return false before any file is examined.
                if (!Directory.Exists(m_settingsPath))
                {
                    return false;
                }
                // Only top-level files are listed; stylesheets in subfolders are not considered.
                string[] fileSet = Directory.GetFiles(m_settingsPath);
                if (fileSet.Length == 0)
                {
                    return false;
                }
                foreach (string files in fileSet)
                {
                    FileInfo fileinfo = new FileInfo(files);
                    if (fileinfo.Extension.Equals(".xsl"))
                    {
                        // Drops the four-character ".xsl" extension, so "Orders.xsl" gives
                        // "Orders". Both the extension test and the name test are case-sensitive,
                        // so "Orders.XSL" is skipped.
                        string roottrim = fileinfo.Name.Substring(0, fileinfo.Name.Length - 4);
                        if (roottrim.Equals(mappingName))
                        {
                            return true;
                        }
                    }
                }
            }
            // Reached when neither branch found a match.
            return false;
        }
        #endregion

        /// <summary>
        /// Exporting Xml Mapping file
        /// </summary>
        /// <param name="mappingName"></param>
        /// <returns></returns>
        public string GetExportMappingFile(string mappingName)
        {
            #region "Export XML Mapping file"

            // The export document is built step by step. If a later step throws, the catch returns
            // whatever has been appended so far rather than an empty string.
            XmlDocument doc = new XmlDocument();
            string uri = string.Empty;
            try
            {
                //Set XML Header  
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
                // The result has an ExportMapping root. Under it come a Configuration element
                // stamped with the application version, then UserMappings, ConstantMappings and
                // FunctionMappings elements that each wrap exactly one mapping element.
                XmlElement ElementMappingMain = doc.CreateElement("ExportMapping");
                doc.AppendChild(ElementMappingMain);

                XmlElement Element = doc.CreateElement("Configuration");
                XmlAttribute attrVersion = doc.CreateAttribute("Version");
                // The Version attribute records Application.ProductVersion of the running
                // application, not a value read from the settings document.
                attrVersion.Value = Application.ProductVersion;
                Element.Attributes.Append(attrVersion);
                ElementMappingMain.AppendChild(Element);

                // The source entries come from the settings document, whatever file is currently
                // being browsed.
                uri = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument mapDoc = new XmlDocument();
                mapDoc.Load(uri);
               
                XmlNode node = mapDoc.DocumentElement;

                string userMapping = string.Empty;
                string constMapping = string.Empty;
                string funcMapping = string.Empty;
                
                // All top-level sections are scanned without a break. Within each section, a later
                // entry with the same name overwrites the captured markup of an earlier one, so
                // the last match wins.
                for (int length = 0; length < node.ChildNodes.Count; length++)
                {
                    if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                    {
                        foreach (XmlNode Usernode in node.ChildNodes.Item(length).ChildNodes)
                        {
                            if (Usernode.FirstChild.InnerText == mappingName)
                            {
                                // InnerXml captures the entry's children as markup without the
                                // entry's own tag. That markup is parsed again below as the
                                // content of a fresh mapping element.
                                userMapping = Usernode.InnerXml;
                            }
                        }
                    }

                    if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                    {
                        foreach (XmlNode Constnode in node.ChildNodes.Item(length).ChildNodes)
                        {
                            if (Constnode.FirstChild.InnerText == mappingName)
                            {
                                constMapping = Constnode.InnerXml;
                            }
                        }
                    }


                    if ((node.ChildNodes.Item(length).Name == "FunctionMappings"))
                    {
                        foreach (XmlNode Funcnode in node.ChildNodes.Item(length).ChildNodes)
                        {
                            if (Funcnode.FirstChild.InnerText == mappingName)
                            {
                                funcMapping = Funcnode.InnerXml;
                            }
                        }
                    }

                }

                // Each section gets one mapping element even when nothing matched. In that case
                // its InnerXml is set to an empty string and the element stays empty.
                XmlElement userELement = doc.CreateElement("UserMappings");
                ElementMappingMain.AppendChild(userELement);
                XmlElement userELement1 = doc.CreateElement("mapping");
                userELement.AppendChild(userELement1);
                userELement1.InnerXml = userMapping;

                XmlElement constELement = doc.CreateElement("ConstantMappings");
                ElementMappingMain.AppendChild(constELement);
                XmlElement constELement1 = doc.CreateElement("mapping");
                constELement.AppendChild(constELement1);
                constELement1.InnerXml = constMapping;

                XmlElement funELement = doc.CreateElement("FunctionMappings");
                ElementMappingMain.AppendChild(funELement);
                XmlElement funELement1 = doc.CreateElement("mapping");
                funELement.AppendChild(funELement1);
                funELement1.InnerXml = funcMapping;

                // InnerXml includes the XML declaration appended first, so callers receive the
                // whole document as a single string.
                return doc.InnerXml;
            }
            catch (Exception) 
            {
                // If the settings file fails to load, this returns only the declaration, the
                // ExportMapping root and its Configuration element, because those were appended
                // before the load.
                return doc.InnerXml;
            }
            #endregion
        }

        #region <GetUserMapping>
        
        
        #region "GetUserMapping-----For set mapping on mapping window"
        /// <summary>
        /// This method returns the transaction userMappings object based on name specified.
        /// </summary>
        /// <param name="mappingName">Type string.</param>
        /// <returns>UserMappings</returns>
        public UserMappings GetUserMapping(string mappingName)
        {
            // The result is null when no matching UserMappings entry is found in the settings-file
            // branches, or when any step of the stylesheet branch throws.
            string uri = CommonUtilities.GetInstance().settingXmlFilePath;
            UserMappings usermapping = null;
            // && binds tighter than ||, so the test reads (not "xml" and not "iif") or
            // XmlCheckExportFlag. With the export flag set, even "xml" and "iif" files take this
            // settings-file branch. For example, extension "xml" with the flag false falls to the
            // stylesheet branch, and "iif" with the flag false falls to the last branch.
            if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml") && !CommonUtilities.GetInstance().BrowseFileExtension.Equals("iif") || CommonUtilities.GetInstance().XmlCheckExportFlag)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(uri);

                XmlNode node = doc.DocumentElement;

                for (int length = 0; length < node.ChildNodes.Count; length++)
                {
                    if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                    {
                        XmlNodeList UserMappingNodeList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode mappingNode in UserMappingNodeList)
                        {
                            // Only the UserMappings section creates the object; the constant and
                            // function blocks below add to it. A matching entry must therefore
                            // exist here, and this section must come before theirs in the file.
                            if (mappingNode.FirstChild.InnerText == mappingName)
                            {
                                usermapping = new UserMappings();
                                XmlNodeList childList = mappingNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    // Every child other than name, ImportType, MappingType and
                                    // ImportOption is passed to Mappings.Set with its element name
                                    // and text. For example, <Amount>Total</Amount> is set as
                                    // Amount with Total.
                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.Mappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }

                    // A matching constant entry overwrites Name and ImType with its own values and
                    // sends its remaining children to ConstantMappings.
                    if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                    {
                        XmlNodeList constList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode constNode in constList)
                        {
                            if (constNode.FirstChild.InnerText == mappingName)
                            {
                                XmlNodeList childList = constNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.ConstantMappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }

                    if ((node.ChildNodes.Item(length).Name == "FunctionMappings"))
                    {
                        XmlNodeList funcList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode funcNode in funcList)
                        {
                            if (funcNode.FirstChild.InnerText == mappingName)
                            {
                                XmlNodeList childList = funcNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {

                                    // Function entries carry their name in a MappingName element
                                    // instead of name. The match above still uses the first child,
                                    // whatever it is called.
                                    if (child.Name == "MappingName")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }

                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.FunctionMappings.Set(child.Name, child.InnerText);
                                    }
                                }
                                // Only the first matching function entry is read.
                                break;
                            }
                        }
                        // The outer loop ends once a FunctionMappings section has been handled, so
                        // this branch ignores any section placed after it in the settings
                        // document.
                        break;
                    }                    
                }

            }
                        else if(CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
                        {
                            // Any exception from building the paths, the transform or the parse
                            // makes the whole method return null.
                            try
                            {
                                string XslMapUri = string.Empty;
                                string XMLFileName = string.Empty;
                                uri = CommonUtilities.GetInstance().settingXmlFilePath;
                                string UriXslt = uri;
                                // The stylesheet and the temporary output are named after
                                // CommonUtilities' SelectedMappingName. The mappingName argument
                                // plays no part in this branch.
                                XslMapUri = Application.StartupPath + "\\" + CommonUtilities.GetInstance().SelectedMappingName + ".xsl";
                                try
                                {
                                    if (XslMapUri.Contains("Program Files (x86)"))
                                    {
                                        XslMapUri = XslMapUri.Replace("Program Files (x86)", "ProgramData");
                                    }

                                    else
                                    {
                                        XslMapUri = XslMapUri.Replace("Program Files", "ProgramData");
                                    }
                                }
                                catch { }
                                // The transform output is written beside the stylesheet with an
                                // .xml extension. For example, a stylesheet at
                                // ...\ProgramData\App\Orders.xsl writes
                                // ...\ProgramData\App\Orders.xml.
                                XMLFileName = Application.StartupPath + "\\"+ CommonUtilities.GetInstance().SelectedMappingName + ".xml";
                                try
                                {
                                    if (XMLFileName.Contains("Program Files (x86)"))
                                    {
                                        XMLFileName = XMLFileName.Replace("Program Files (x86)", "ProgramData");
                                    }
                                    else
                                    {
                                        XMLFileName = XMLFileName.Replace("Program Files", "ProgramData");
                                    }
                                }
                                catch { }

                                XslTransform xslt = new XslTransform();
                                // The stylesheet is applied to the settings document itself. The
                                // parse below expects the output's sections to hold field elements
                                // directly, not per-mapping entries.
                                xslt.Load(XslMapUri);
                                xslt.Transform(UriXslt, XMLFileName);

                                XmlDocument doc = new XmlDocument();
                                doc.Load(XMLFileName);

                                XmlNode node = doc.DocumentElement;

                                for (int length = 0; length < node.ChildNodes.Count; length++)
                                {
                                    // Each UserMappings section in the output creates a new object
                                    // without any name check. Its mappingName child, written here
                                    // in lower camel case, supplies Name.
                                    if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                                    {
                                        XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                                        usermapping = new UserMappings();
                                        foreach (XmlNode child in childList)
                                        {
                                            if (child.Name == "mappingName")
                                            {
                                                usermapping.Name = child.InnerText;
                                            }
                                            else if (child.Name == "ImportType")
                                            {
                                                usermapping.ImType = child.InnerText;
                                            }
                                            else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                            {
                                                usermapping.Mappings.Set(child.Name, child.InnerText);
                                            }
                                        }
                                    }

                                    // Constants from a transform go into ConstantMappingsXML
                                    // rather than ConstantMappings, unlike the settings-file
                                    // branches.
                                    if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                                    {
                                        XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                                        foreach (XmlNode child in childList)
                                        {
                                            if (child.Name == "mappingName")
                                            {
                                                usermapping.Name = child.InnerText;
                                            }
                                            else if (child.Name == "ImportType")
                                            {
                                                usermapping.ImType = child.InnerText;
                                            }
                                            else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                            {
                                                usermapping.ConstantMappingsXML.Set(child.Name, child.InnerText);
                                            }
                                        }
                                    }

                                    if ((node.ChildNodes.Item(length).Name == "FunctionMappings"))
                                    {
                                        XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                                        foreach (XmlNode child in childList)
                                        {
                                            if (child.Name == "MappingName")
                                            {
                                                usermapping.Name = child.InnerText;
                                            }
                                            else if (child.Name == "ImportType")
                                            {
                                                usermapping.ImType = child.InnerText;
                                            }
                                            else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                            {
                                                usermapping.FunctionMappings.Set(child.Name, child.InnerText);
                                            }
                                        }
                                        // Handling a FunctionMappings section ends the scan of the
                                        // transformed document.
                                        break;
                                    }
                                }
                                // The temporary output is removed once its contents have been
                                // copied into the object.
                                File.Delete(XMLFileName);
                            }
                            catch
                            {
                                return null;
                            }
                        }
            else if (CommonUtilities.GetInstance().BrowseFileExtension.Equals("iif"))
            {
                // This branch reads the settings document like the first branch but without its
                // breaks. Every matching function entry is applied, and sections that come after
                // FunctionMappings are still scanned.
                uri = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument doc = new XmlDocument();
                doc.Load(uri);

                XmlNode node = doc.DocumentElement;

                for (int length = 0; length < node.ChildNodes.Count; length++)
                {
                    if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                    {
                        XmlNodeList UserMappingNodeList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode mappingNode in UserMappingNodeList)
                        {
                            if (mappingNode.FirstChild.InnerText == mappingName)
                            {
                                usermapping = new UserMappings();
                                XmlNodeList childList = mappingNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;

                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.Mappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }

                    if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                    {
                        XmlNodeList constList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode constNode in constList)
                        {
                            if (constNode.FirstChild.InnerText == mappingName)
                            {
                                XmlNodeList childList = constNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.ConstantMappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }

                    if ((node.ChildNodes.Item(length).Name == "FunctionMappings"))
                    {
                        XmlNodeList funcList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode funcNode in funcList)
                        {
                            if (funcNode.FirstChild.InnerText == mappingName)
                            {
                                XmlNodeList childList = funcNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "MappingName")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.FunctionMappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Null means no object was created: no matching UserMappings entry was found, or the
            // transform output had no UserMappings section.
            return usermapping;
        }
        #endregion

        #region"GetUserMappingForDelete-----For For delete mapping from mapping window"
        /// <summary>
        /// This method returns the transaction collection object based on name specified.
        /// </summary>
        /// <param name="mappingName">Type string.</param>
        /// <returns>UserMappings</returns>
        public UserMappings GetUserMappingForDelete(string mappingName)
        {
            // Unlike GetUserMapping, this ignores FunctionMappings and XmlCheckExportFlag. It
            // tries both sources, the settings document and the stylesheet transform, in an order
            // set by the extension.
            string uri = CommonUtilities.GetInstance().settingXmlFilePath;
            UserMappings usermapping = null;
            // Non-XML files try the settings document first and use the transform only when no
            // UserMappings entry matched.
            if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(uri);

                XmlNode node = doc.DocumentElement;

                for (int length = 0; length < node.ChildNodes.Count; length++)
                {
                    if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                    {
                        XmlNodeList UserMappingNodeList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode mappingNode in UserMappingNodeList)
                        {
                            if (mappingNode.FirstChild.InnerText == mappingName)
                            {
                                usermapping = new UserMappings();
                                XmlNodeList childList = mappingNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {

                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.Mappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }
                        }
                    }

                    if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                    {
                        XmlNodeList constList = node.ChildNodes.Item(length).ChildNodes;
                        foreach (XmlNode constNode in constList)
                        {
                            if (constNode.FirstChild.InnerText == mappingName)
                            {
                                XmlNodeList childList = constNode.ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "name")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.ConstantMappings.Set(child.Name, child.InnerText);
                                    }
                                }
                                // The first matching constant entry is read, and the outer loop
                                // then ends after the first ConstantMappings section.
                                break;
                            }
                        }
                        break;
                    }
                }
                // Falls back to transforming the settings document with the stylesheet named by
                // SelectedMappingName, so a mapping that exists only as a stylesheet can still be
                // found.
                if (usermapping == null)
                {
                    try
                    {
                        string XslMapUri = string.Empty;
                        string XMLFileName = string.Empty;
                        uri = CommonUtilities.GetInstance().settingXmlFilePath;
                        string UriXslt = uri;
                        XslMapUri = Application.StartupPath + "\\" + CommonUtilities.GetInstance().SelectedMappingName + ".xsl";
                        try
                        {
                            if (XslMapUri.Contains("Program Files (x86)"))
                            {
                                XslMapUri = XslMapUri.Replace("Program Files (x86)", "ProgramData");
                            }
                            else
                            {
                                XslMapUri = XslMapUri.Replace("Program Files", "ProgramData");
                            }
                        }
                        catch { }
                        XMLFileName = Application.StartupPath + "\\" + CommonUtilities.GetInstance().SelectedMappingName + ".xml";
                        try
                        {
                            if (XMLFileName.Contains("Program Files (x86)"))
                            {
                                XMLFileName = XMLFileName.Replace("Program Files (x86)", "ProgramData");
                            }
                            else
                            {
                                XMLFileName = XMLFileName.Replace("Program Files", "ProgramData");
                            }
                        }
                        catch { }

                        XslTransform xslt = new XslTransform();
                        xslt.Load(XslMapUri);
                        xslt.Transform(UriXslt, XMLFileName);

                        doc = new XmlDocument();
                        doc.Load(XMLFileName);

                        node = doc.DocumentElement;

                        // As in GetUserMapping's transform branch, every UserMappings section
                        // creates an object without comparing names, and constants go into
                        // ConstantMappingsXML.
                        for (int length = 0; length < node.ChildNodes.Count; length++)
                        {
                            if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                            {
                                XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                                usermapping = new UserMappings();
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "mappingName")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.Mappings.Set(child.Name, child.InnerText);
                                    }
                                }
                            }

                            if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                            {
                                XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                                foreach (XmlNode child in childList)
                                {
                                    if (child.Name == "mappingName")
                                    {
                                        usermapping.Name = child.InnerText;
                                    }
                                    else if (child.Name == "ImportType")
                                    {
                                        usermapping.ImType = child.InnerText;
                                    }
                                    else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                    {
                                        usermapping.ConstantMappingsXML.Set(child.Name, child.InnerText);
                                    }
                                }
                                // Stops at the first ConstantMappings section of the transform
                                // output; any section after it is not read.
                                break;
                            }

                        }
                        File.Delete(XMLFileName);
                    }
                    catch
                    {
                        // Any failure in the fallback makes the method return null.
                        return null;
                    }
                }
            }
            else if (CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
            {
                // XML files try the transform first. The empty catch below absorbs its errors so
                // that the settings-document search can still run.
                try
                {
                    string XslMapUri = string.Empty;
                    string XMLFileName = string.Empty;
                    uri = CommonUtilities.GetInstance().settingXmlFilePath;
                    string UriXslt = uri;
                    XslMapUri = Application.StartupPath + "\\" + CommonUtilities.GetInstance().SelectedMappingName + ".xsl";
                    try
                    {
                        if (XslMapUri.Contains("Program Files (x86)"))
                        {
                            XslMapUri = XslMapUri.Replace("Program Files (x86)", "ProgramData");
                        }
                        else
                        {
                            XslMapUri = XslMapUri.Replace("Program Files", "ProgramData");
                        }
                    }
                    catch { }
                    XMLFileName = Application.StartupPath + "\\" + CommonUtilities.GetInstance().SelectedMappingName + ".xml";
                    try
                    {
                        if (XMLFileName.Contains("Program Files (x86)"))
                        {
                            XMLFileName = XMLFileName.Replace("Program Files (x86)", "ProgramData");
                        }
                        else
                        {
                            XMLFileName = XMLFileName.Replace("Program Files", "ProgramData");
                        }
                    }
                    catch { }

                    XslTransform xslt = new XslTransform();
                    xslt.Load(XslMapUri);
                    xslt.Transform(UriXslt, XMLFileName);

                    XmlDocument doc = new XmlDocument();
                    doc.Load(XMLFileName);

                    XmlNode node = doc.DocumentElement;

                    for (int length = 0; length < node.ChildNodes.Count; length++)
                    {
                        if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                        {
                            XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                            usermapping = new UserMappings();
                            foreach (XmlNode child in childList)
                            {
                                if (child.Name == "mappingName")
                                {
                                    usermapping.Name = child.InnerText;
                                }
                                else if (child.Name == "ImportType")
                                {
                                    usermapping.ImType = child.InnerText;
                                }
                                else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                {
                                    usermapping.Mappings.Set(child.Name, child.InnerText);
                                }
                            }
                        }

                        if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                        {
                            XmlNodeList childList = node.ChildNodes.Item(length).ChildNodes;
                            foreach (XmlNode child in childList)
                            {
                                if (child.Name == "mappingName")
                                {
                                    usermapping.Name = child.InnerText;
                                }
                                else if (child.Name == "ImportType")
                                {
                                    usermapping.ImType = child.InnerText;
                                }
                                else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                {
                                    usermapping.ConstantMappingsXML.Set(child.Name, child.InnerText);
                                }
                            }
                            break;
                        }
                    }
                    File.Delete(XMLFileName);
                }
                catch { }
                // Still null when the transform threw or produced no UserMappings section. The
                // settings document is then searched by mappingName, reading only the UserMappings
                // and ConstantMappings sections.
                if (usermapping == null)
                {
                    uri = CommonUtilities.GetInstance().settingXmlFilePath;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(uri);

                    XmlNode node = doc.DocumentElement;

                    for (int length = 0; length < node.ChildNodes.Count; length++)
                    {
                        if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                        {
                            XmlNodeList UserMappingNodeList = node.ChildNodes.Item(length).ChildNodes;
                            foreach (XmlNode mappingNode in UserMappingNodeList)
                            {
                                if (mappingNode.FirstChild.InnerText == mappingName)
                                {
                                    usermapping = new UserMappings();
                                    XmlNodeList childList = mappingNode.ChildNodes;
                                    foreach (XmlNode child in childList)
                                    {

                                        if (child.Name == "name")
                                        {
                                            usermapping.Name = child.InnerText;
                                        }
                                        else if (child.Name == "ImportType")
                                        {
                                            usermapping.ImType = child.InnerText;
                                        }
                                        else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                        {
                                            usermapping.Mappings.Set(child.Name, child.InnerText);
                                        }
                                    }
                                }
                            }
                        }
                        if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                        {
                            XmlNodeList constList = node.ChildNodes.Item(length).ChildNodes;
                            foreach (XmlNode constNode in constList)
                            {
                                if (constNode.FirstChild.InnerText == mappingName)
                                {
                                    XmlNodeList childList = constNode.ChildNodes;
                                    foreach (XmlNode child in childList)
                                    {
                                        if (child.Name == "name")
                                        {
                                            usermapping.Name = child.InnerText;
                                        }
                                        else if (child.Name == "ImportType")
                                        {
                                            usermapping.ImType = child.InnerText;
                                        }
                                        else if (child.Name != "MappingType" && child.Name != "ImportOption")
                                        {
                                            usermapping.ConstantMappings.Set(child.Name, child.InnerText);
                                        }
                                    }
                                    break;
                                }
                            }
                            // Ends after the first ConstantMappings section, as in the non-XML
                            // branch.
                            break;
                        }
                    }
                }
            }
            // Null when neither source produced a UserMappings object.
            return usermapping;
        }
        #endregion

        #endregion

        #region < Load-Methods >
         #region "Load XSL File"
        /// <summary>
        /// Get mapping names from XSL file.
        /// </summary>
        /// <returns>UserMappingsCollection</returns>
        public UserMappingsCollection LoadXSL()
        {
            // Builds one UserMappings for each .xsl file found by running the settings document
            // through that stylesheet. The results are gathered in a new collection rather than in
            // this instance.
            UserMappingsCollection collection = new UserMappingsCollection();

            // The stylesheets are listed from the ProgramData folder that matches the startup
            // path. settingXmlFilePath is passed as the transform input below.
            string uri = CommonUtilities.GetInstance().settingXmlFilePath;
            // When the startup path contains neither folder name, the stylesheets are looked for
            // in the startup folder itself.
            string xslFolder = Application.StartupPath;
            if (xslFolder.Contains("Program Files (x86)"))
            {
                xslFolder = xslFolder.Replace("Program Files (x86)", "ProgramData");
            }
            else
            {
                xslFolder = xslFolder.Replace("Program Files", "ProgramData");
            }
            // A missing folder returns an empty collection without a message. An existing but
            // empty folder shows a warning, whose text MessageCodes supplies by key, and then also
            // returns an empty collection.
            if (Directory.Exists(xslFolder))
            {
                string[] fileSet = Directory.GetFiles(xslFolder);
                if (fileSet.Length == 0)
                {
                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER021"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    UserMappings usermapping = null;
                    collection.Clear();
                    foreach (string files in fileSet)
                    {
                        FileInfo fileinfo = new FileInfo(files);
                        // Files with any other extension are skipped, including the .xml outputs
                        // this loop writes.
                        if (fileinfo.Extension.Equals(".xsl"))
                        {
                            string UriXml = string.Empty;
                            string XslMapUri = string.Empty;
                            string roottrim = string.Empty;
                            // Drops ".xsl" to get the base name, which is reused for both the
                            // stylesheet path and the output path.
                            roottrim = fileinfo.Name.Substring(0, fileinfo.Name.Length - 4);

                            uri = CommonUtilities.GetInstance().settingXmlFilePath;
                            string UriXslt = uri;
                            // The stylesheet path is rebuilt from the startup folder and mapped
                            // again in the same way, so it points back to the file just listed.
                            XslMapUri = Application.StartupPath + "\\" + roottrim + ".xsl";
                            try
                            {
                                if (XslMapUri.Contains("Program Files (x86)"))
                                {
                                    XslMapUri = XslMapUri.Replace("Program Files (x86)", "ProgramData");
                                }

                                else
                                {
                                    XslMapUri = XslMapUri.Replace("Program Files", "ProgramData");
                                }
                            }
                            catch { }
                            
                            UriXml = Application.StartupPath + "\\" + roottrim + ".xml";
                            try
                            {
                                if (UriXml.Contains("Program Files (x86)"))
                                {
                                    UriXml = UriXml.Replace("Program Files (x86)", "ProgramData");
                                }
                                else
                                {
                                    UriXml = UriXml.Replace("Program Files", "ProgramData");
                                }
                            }
                            catch { }

                            XslTransform xslt = new XslTransform();
                            xslt.Load(XslMapUri);
                            // This transform is not wrapped in a catch. An exception from any
                            // stylesheet ends the scan and leaves the method without returning a
                            // collection.
                            xslt.Transform(UriXslt, UriXml);

                            XmlDocument doc = new XmlDocument();
                            doc.Load(UriXml);

                            XmlNode node = doc.DocumentElement;

                            // Only the first recognised section of each output is read, because
                            // each of the three blocks ends with a break. For example, an output
                            // whose first section is ConstantMappings yields an object that holds
                            // only constants, in ConstantMappingsXML.
                            for (int length = 0; length < node.ChildNodes.Count; length++)
                            {
                                if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                                {
                                    XmlNodeList UserMappingNodeList = node.ChildNodes.Item(length).ChildNodes;

                                    usermapping = new UserMappings();
                                    foreach (XmlNode mappingNode in UserMappingNodeList)
                                    {
                                        if (mappingNode.Name == "mappingName")
                                        {
                                            usermapping.Name = mappingNode.InnerText;
                                        }
                                        else if (mappingNode.Name == "ImportType")
                                        {
                                            usermapping.ImType = mappingNode.InnerText;
                                        }
                                        else
                                            if (mappingNode.Name != "MappingType" && mappingNode.Name != "ImportOption")
                                        {
                                            usermapping.Mappings.Set(mappingNode.Name, mappingNode.InnerText);
                                        }
                                    }
                                    break;
                                }
                                if ((node.ChildNodes.Item(length).Name == "ConstantMappings"))
                                {
                                    XmlNodeList constList = node.ChildNodes.Item(length).ChildNodes;
                                    usermapping = new UserMappings();
                                    foreach (XmlNode constNode in constList)
                                    {
                                        if (constNode.Name == "mappingName")
                                        {
                                            usermapping.Name = constNode.InnerText;
                                        }
                                        else if (constNode.Name == "ImportType")
                                        {
                                            usermapping.ImType = constNode.InnerText;
                                        }
                                        else
                                            if (constNode.Name != "MappingType" && constNode.Name != "ImportOption")
                                        {
                                            usermapping.ConstantMappingsXML.Set(constNode.Name, constNode.InnerText);
                                        }
                                    }
                                    break;
                                }
                                if ((node.ChildNodes.Item(length).Name == "FunctionMappings"))
                                {
                                    XmlNodeList funcList = node.ChildNodes.Item(length).ChildNodes;
                                    usermapping = new UserMappings();
                                    foreach (XmlNode funcNode in funcList)
                                    {
                                        if (funcNode.Name == "MappingName")
                                        {
                                            usermapping.Name = funcNode.InnerText;
                                        }
                                        else if (funcNode.Name == "ImportType")
                                        {
                                            usermapping.ImType = funcNode.InnerText;
                                        }
                                        else
                                            if (funcNode.Name != "MappingType" && funcNode.Name != "ImportOption")
                                        {
                                            usermapping.FunctionMappings.Set(funcNode.Name, funcNode.InnerText);
                                        }
                                    }
                                    break;
                                }
                            }
                            // The temporary output is deleted before the object is added, so each
                            // stylesheet leaves no .xml behind after a successful pass.
                            File.Delete(UriXml);
                            collection.Add(usermapping);
                        }
                    }
                }
            }
            return collection;
        }
        #endregion

        #region <Load-Methods-For Mapping Details>
            /// <summary>
            /// Returns the UserMappings entries in the settings document that belong to the active
            /// connection. The ConstantMappings and FunctionMappings sections are not read here.
            /// </summary>
            public UserMappingsCollection Load()
            {
                UserMappingsCollection collection = new UserMappingsCollection();
                string uri = CommonUtilities.GetInstance().settingXmlFilePath;

                // Makes sure the Axis folder under Constants.xpmsgPath exists before the settings
                // file is read or created.
                if (!Directory.Exists(Path.Combine(Constants.xpmsgPath, "Axis")))
                {
                    Directory.CreateDirectory(Path.Combine(Constants.xpmsgPath, "Axis"));
                }

                string filename = uri;

                string _tempFile;

                if (filename.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    _tempFile = uri;
                else
                    _tempFile = uri;

                XmlDocument doc = new XmlDocument();
                try
                {
                    // On first use the settings file is created with an ISO-8859-1 declaration, a
                    // Configuration root and empty UserMappings, ConstantMappings, ItemSettings
                    // and FunctionMappings sections. The method then returns an empty collection.
                    if (!(File.Exists(_tempFile)))
                    {
                        //Set XML Header  
                        doc.AppendChild(doc.CreateXmlDeclaration("1.0", "ISO-8859-1", null));

                        //Set Root Node  
                        XmlElement Element = doc.CreateElement("Configuration");
                        doc.AppendChild(Element);

                        XmlElement ElementMapping = doc.CreateElement("UserMappings");
                        Element.AppendChild(ElementMapping);

                        XmlElement ElementConstMapping = doc.CreateElement("ConstantMappings");
                        Element.AppendChild(ElementConstMapping);

                        XmlElement ElementItem = doc.CreateElement("ItemSettings");
                        Element.AppendChild(ElementItem);

                        XmlElement ElementFuncMapping = doc.CreateElement("FunctionMappings");
                        Element.AppendChild(ElementFuncMapping);
                        //Save the xml File  
                        doc.Save(_tempFile);
                    }
                    else
                    {
                        String Con = String.Empty;
                        doc.Load(uri);
                        // Con is the token for the active connection. An entry is kept only when
                        // its MappingType translates to the same token.
                        Con = GetconnectionInfo();
                        XmlNode node = doc.DocumentElement;

                        for (int length = 0; length < node.ChildNodes.Count; length++)
                        {
                            if ((node.ChildNodes.Item(length).Name == "UserMappings"))
                            {

                                foreach (XmlNode mappingNode in node.ChildNodes.Item(length).ChildNodes)
                                {
                                    // Each entry gets its own object and its own filter state;
                                    // temp and tempname start empty for every entry.
                                    UserMappings usermapping = new UserMappings();
                                    String temp = String.Empty;
                                    String tempname = String.Empty;
                                    // Children are handled in document order, and the filter state
                                    // builds up as they go. name stores tempname, MappingType sets
                                    // temp, and ImportType copies Name and ImType only if temp
                                    // already equals Con. So name and MappingType must come before
                                    // ImportType; otherwise a kept entry is added without Name or
                                    // ImType.
                                    foreach (XmlNode childList in mappingNode.ChildNodes)
                                    {
                                        if (childList.Name == "name")
                                        {
                                            tempname = childList.InnerText;
                                        }
                                        else if (childList.Name == "ImportType")
                                        {
                                            if (Con == temp)
                                            {
                                                usermapping.Name = tempname;
                                                usermapping.ImType = childList.InnerText;
                                            }
                                        }
                                        else if (childList.Name == "MappingType")
                                        {
                                            // With Con "ALL", every MappingType value sets temp to
                                            // "ALL", so every entry that has a MappingType element
                                            // is kept. Otherwise each of the four recognised texts
                                            // becomes its button token. An unrecognised text
                                            // leaves temp as it was, which is empty unless an
                                            // earlier MappingType set it.
                                            if (Con != "ALL")
                                            {
                                                if (childList.InnerText == "QuickBooks")
                                                    temp = "rdbdesktopbutton";
                                                else if (childList.InnerText == "QuickBooks Online")
                                                    temp = "rdbQBOnlinebutton";
                                                else if (childList.InnerText == "QuickBooks POS")
                                                    temp = "rdbQBPOSbutton";
                                                else if (childList.InnerText == "Xero")
                                                    temp = "rdbXerobutton";
                                            }
                                            else
                                                temp = "ALL";
                                        }
                                        else if (childList.Name != "ImportOption")
                                        {
                                            // Every other child except ImportOption is passed to
                                            // Mappings.Set with its element name and text.
                                            usermapping.Mappings.Set(childList.Name, childList.InnerText);
                                        }
                                    }
                                    // An entry without a usable MappingType keeps temp empty and
                                    // is never added, because GetconnectionInfo never returns an
                                    // empty string.
                                    if (Con == temp)
                                    {
                                        collection.Add(usermapping);
                                    }
                                }

                                // Only the first UserMappings section is loaded.
                                break;
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // The error is shown in a message box and not rethrown, so the entries
                    // collected before the failure are still returned.
                    MessageBox.Show("Exception :" + ex.Message);
                }
                return collection;

            }

            /// <summary>
            /// Turns static connection flags into the token that Load compares. The first true
            /// check wins, in the order rdbdesktopbutton, rdbQBOnlinebutton, rdbQBPOSbutton, then
            /// xeroflag or the ConnectedSoftware name. When none is set it returns "ALL", which
            /// makes Load keep every entry that has a MappingType.
            /// </summary>
            private String GetconnectionInfo()
            {
                String temp = String.Empty;
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton)
                {
                    temp = "rdbdesktopbutton";
                }
                else if (TransactionImporter.TransactionImporter.rdbQBOnlinebutton)
                {
                    temp = "rdbQBOnlinebutton";
                }
                else if (TransactionImporter.TransactionImporter.rdbQBPOSbutton)
                {
                    temp = "rdbQBPOSbutton";
                }
                else if (TransactionImporter.TransactionImporter.xeroflag || CommonUtilities.GetInstance().ConnectedSoftware == "Xero")
                {
                    temp = "rdbXerobutton";
                }
                else
                {
                    temp = "ALL";
                }
                return temp;
            }
       #endregion
        #endregion
    }
}
