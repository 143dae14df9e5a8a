/*
 * Keeps each mapping's settings consistent across two stores: entries under the UserMappings,
 * ConstantMappings and FunctionMappings sections of the settings XML named by CommonUtilities, and
 * per-mapping .xsl files in a ProgramData-based copy of the startup folder. The delete and update
 * methods find an entry by comparing the text of its first child with m_Name, edit the loaded
 * document in memory and then write the whole file back. The select-list methods and
 * GetDataTableValue turn m_Mappings into column lists or a reshaped DataTable. In m_Mappings, keys
 * name output columns and values name source columns. getImportOption and setImportOption read and
 * write the attributes of the selected mapping's ImportOption element, and the first read creates
 * that element with defaults. The static m_settingsPath is assigned by each method that uses it
 * before that method reads it.
 */
namespace DataProcessingBlocks
{
    using System;
    using System.Collections.Specialized;
    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public partial class UserMappings
    {
        // Fields
        private static string m_settingsPath = string.Empty;

        /// <summary>
        /// Removes the mapping named m_Name from both stores, in an order set by
        /// BrowseFileExtension. For any value other than "xml", the settings XML is edited first,
        /// and the .xsl folder is searched only when no XML entry matched. For "xml", .xsl files
        /// are deleted first, and the XML is edited only when no file was deleted.
        /// </summary>
        public void RemoveForDeleteDialog()
        {
            // String.Equals is ordinal and case-sensitive, so an extension of "XML" takes this
            // first branch.
            if (!CommonUtilities.GetInstance().BrowseFileExtension.Equals("xml"))
            {
                // Set when any section yields a removal; while it stays false, the .xsl fallback
                // below runs.
                bool isSettingExist = false;
                string settingsPath = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument xmlDoc = new XmlDocument();
                // Nothing in this branch catches exceptions, so a missing or malformed settings
                // file makes Load throw to the caller.
                xmlDoc.Load(settingsPath);        //loads the file
                XmlNode rootNode = xmlDoc.DocumentElement;

                // Each root child is tested against both section-name checks, so one pass can
                // remove one entry from each of the three sections.
                for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                {
                    if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        XmlNodeList userMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                        for (int j = 0; j < userMappinglist.Count; j++)
                        {
                            // Entries are identified by the text of their first child, not by an
                            // attribute. The break after a removal stops the loop from reading the
                            // live ChildNodes list after it shrinks, so only the first same-named
                            // entry per section is removed.
                            if (userMappinglist.Item(j).FirstChild.InnerText == m_Name)
                            {
                                rootNode.ChildNodes.Item(i).RemoveChild(userMappinglist.Item(j));                                
                                isSettingExist = true;
                                break;
                            }
                        }
                    }
                    // ConstantMappings and FunctionMappings share one loop because both use the
                    // same first-child name rule.
                    if (rootNode.ChildNodes.Item(i).Name == "ConstantMappings" || rootNode.ChildNodes.Item(i).Name == "FunctionMappings")
                    {
                        XmlNodeList constantMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                        for (int j = 0; j < constantMappinglist.Count; j++)
                        {
                            if (constantMappinglist.Item(j).FirstChild.InnerText == m_Name)
                            {
                                rootNode.ChildNodes.Item(i).RemoveChild(constantMappinglist.Item(j));
                                isSettingExist = true;
                                break;
                            }
                        }
                    }
                }
                // Saved whether or not anything was removed.
                xmlDoc.Save(settingsPath);

                if (isSettingExist == false)
                {
                    // Builds the .xsl folder from the startup path; for example, "...\Program
                    // Files (x86)\App" becomes "...\ProgramData\App". The "(x86)" form is tested
                    // first because "Program Files" is its prefix, and replacing the shorter text
                    // first would leave "ProgramData (x86)".
                    settingsPath = Application.StartupPath;

                    try
                    {
                        if (settingsPath.Contains("Program Files (x86)"))
                        {
                            settingsPath = settingsPath.Replace("Program Files (x86)", "ProgramData");
                        }
                        else
                        {
                            settingsPath = settingsPath.Replace("Program Files", "ProgramData");
                        }
                    }
                    catch { }

                    // A missing folder shows a warning looked up in MessageCodes and ends the
                    // method.
                    if (!Directory.Exists(settingsPath))
                    {
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER020"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Only files directly in the folder are listed; subfolders are not searched.
                    string[] filePath = Directory.GetFiles(settingsPath);

                    // An empty folder gets its own warning code, separate from the missing-folder
                    // one.
                    if (filePath.Length == 0)
                    {
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER021"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        foreach (string path in filePath)
                        {
                            var p = path;

                            //To save file in procfiledata directory
                            try
                            {
                                // Each listed path goes through the same Program Files to
                                // ProgramData rewrite, and the rewritten path is the one deleted.
                                if (p.Contains("Program Files (x86)"))
                                {
                                    p = p.Replace("Program Files (x86)", "ProgramData");
                                }
                                else
                                {
                                    p = p.Replace("Program Files", "ProgramData");
                                }
                            }
                            catch { }

                            FileInfo fi = new FileInfo(p);
                            // Matches an extension of exactly ".xsl" plus a name that equals
                            // m_Name once those four characters are dropped; for example,
                            // "Invoices.xsl" matches m_Name "Invoices". The extension test runs
                            // first, so Substring only sees names at least four characters long.
                            // The loop does not stop at the first match, so every matching file is
                            // deleted.
                            if (fi.Extension.Equals(".xsl")&&fi.Name.Substring(0,fi.Name.Length-4).Equals(m_Name))
                            {
                                File.Delete(p);
                            }
                        }

                    }
                }
            }
            else
            {
                // In this branch the flag records whether an .xsl file was deleted, and it gates
                // the XML fallback.
                bool isSettingExist = false;
                 // Stored in the static field, which RemoveAll and UpdateXSL also overwrite at
                 // their start.
                 m_settingsPath = Application.StartupPath;

                try
                {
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

                // Unlike the first branch, a missing or empty folder does not return. The warning
                // is shown, the flag stays false and the XML fallback still runs.
                if (!Directory.Exists(m_settingsPath))
                {
                    MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER020"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string[] filePath = Directory.GetFiles(m_settingsPath);

                    if (filePath.Length == 0)
                    {
                        MessageBox.Show(MessageCodes.GetValue("Weltevia Axis ER021"), "Weltevia Axis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        foreach (string path in filePath)
                        {
                            var p = path;

                            //To save file in procfiledata directory
                            try
                            {
                                if (p.Contains("Program Files (x86)"))
                                {
                                    p = p.Replace("Program Files (x86)", "ProgramData");
                                }
                                else
                                {
                                    p = p.Replace("Program Files", "ProgramData");
                                }
                            }
                            catch { }

                            FileInfo fi = new FileInfo(p);
                            if (fi.Extension.Equals(".xsl") && fi.Name.Substring(0, fi.Name.Length - 4).Equals(m_Name))
                            {
                                File.Delete(p);
                                // Any deleted file counts, so the XML entries are kept whenever a
                                // file was found.
                                isSettingExist = true;
                            }
                        }

                    }
                }
                if (isSettingExist == false)
                {
                    // Fallback when no file matched: m_settingsPath now points at the settings XML
                    // instead of the folder.
                    m_settingsPath = CommonUtilities.GetInstance().settingXmlFilePath;
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(m_settingsPath);        //loads the file
                    XmlNode rootNode = xmlDoc.DocumentElement;

                    // This pass compares only UserMappings and ConstantMappings, so
                    // FunctionMappings entries stay in the file.
                    for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                    {
                        if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                        {
                            XmlNodeList userMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                            for (int j = 0; j < userMappinglist.Count; j++)
                            {
                                if (userMappinglist.Item(j).FirstChild.InnerText == m_Name)
                                {
                                    rootNode.ChildNodes.Item(i).RemoveChild(userMappinglist.Item(j));
                                    break;
                                }
                            }
                        }
                        if (rootNode.ChildNodes.Item(i).Name == "ConstantMappings")
                        {
                            XmlNodeList constantMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                            for (int j = 0; j < constantMappinglist.Count; j++)
                            {
                                if (constantMappinglist.Item(j).FirstChild.InnerText == m_Name)
                                {
                                    rootNode.ChildNodes.Item(i).RemoveChild(constantMappinglist.Item(j));
                                    break;
                                }
                            }
                            // Leaving the outer loop here means no root section after
                            // ConstantMappings is visited.
                            break;
                        }
                    }
                    xmlDoc.Save(m_settingsPath);
                }
            }
        }

        /// <summary>
        /// To remove all mapping details.
        /// </summary>
        public static void RemoveAll()
        {
            // Works regardless of m_Name. It empties all three section kinds but keeps the section
            // elements, so later code still finds them by name.
            m_settingsPath = CommonUtilities.GetInstance().settingXmlFilePath;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(m_settingsPath);        //loads the file
            XmlNode rootNode = xmlDoc.DocumentElement;

            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                // Every UserMappings, ConstantMappings and FunctionMappings section is cleared.
                if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                {
                    XmlNodeList userMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                    // Counts down because ChildNodes is a live list. Going forward over children
                    // a, b and c would remove a at index 0, then c at index 1, and leave b. Going
                    // backward removes every child.
                    for (int j = userMappinglist.Count - 1; j >= 0; j--)
                    {
                        rootNode.ChildNodes.Item(i).RemoveChild(userMappinglist.Item(j));
                    }
                }
                else if (rootNode.ChildNodes.Item(i).Name == "ConstantMappings")
                {
                    XmlNodeList constantMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                    for (int j = constantMappinglist.Count - 1; j >= 0; j--)
                    {
                        rootNode.ChildNodes.Item(i).RemoveChild(constantMappinglist.Item(j));
                    }
                }
                else if (rootNode.ChildNodes.Item(i).Name == "FunctionMappings")
                {
                    XmlNodeList functionMappinglist = rootNode.ChildNodes.Item(i).ChildNodes;

                    for (int j = functionMappinglist.Count - 1; j >= 0; j--)
                    {
                        rootNode.ChildNodes.Item(i).RemoveChild(functionMappinglist.Item(j));
                    }
                }
            }
            // One save after every section is cleared.
            xmlDoc.Save(m_settingsPath);
        }
        /// <summary>
        /// Rewrites an existing .xsl file so that its stored values match this instance. The file
        /// is chosen by SelectedMappingName, while the name written inside it is m_Name.
        /// </summary>
        private void UpdateXSL()
        {
            m_settingsPath = Application.StartupPath;
            // The mapping name is appended before the rewrite, so the rewrite applies to the full
            // file path. For example, "...\Program Files\App" with "Orders" becomes
            // "...\ProgramData\App\Orders.xsl".
            m_settingsPath = m_settingsPath + @"\" + CommonUtilities.GetInstance().SelectedMappingName + ".xsl";

            //To save file in procfiledata directory
            try
            {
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

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(m_settingsPath);        //loads the file
            // The sections sit at a fixed position: the first child of the document element's
            // second child. Each section is recognised by its name attribute, not by its element
            // name.
            XmlNode rootNode = xmlDoc.DocumentElement.ChildNodes[1].ChildNodes[0];

            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {

                // In each section, three reserved names get fixed values, and every other entry is
                // filled from a collection keyed by its name attribute.
                if (rootNode.ChildNodes[i].Attributes.GetNamedItem("name").Value == "UserMappings")
                {
                    foreach (XmlNode userMappingListNode in rootNode.ChildNodes[i].ChildNodes)
                    {
                        if (userMappingListNode.Attributes.GetNamedItem("name").Value.Equals("mappingName"))
                        {
                            userMappingListNode.InnerText = this.m_Name;
                        }
                        else if (userMappingListNode.Attributes.GetNamedItem("name").Value.Equals("MappingType"))
                        {
                            // MappingType takes ConnectedSoft from the
                            // TransactionImporter.Mappings instance.
                            userMappingListNode.InnerText = TransactionImporter.Mappings.GetInstance(false).ConnectedSoft;
                        }
                        else if (userMappingListNode.Attributes.GetNamedItem("name").Value.Equals("ImportType"))
                        {
                            userMappingListNode.InnerText = ImType;
                        }
                        else
                        {
                            // NameValueCollection.Get returns null for a name that is not in
                            // m_Mappings.
                            userMappingListNode.InnerText = m_Mappings.Get(userMappingListNode.Attributes.GetNamedItem("name").Value);
                        }
                    }
                }

                if (rootNode.ChildNodes[i].Attributes.GetNamedItem("name").Value == "ConstantMappings")
                {
                    foreach (XmlNode constMappingListNode in rootNode.ChildNodes[i].ChildNodes)
                    {
                        if (constMappingListNode.Attributes.GetNamedItem("name").Value.Equals("mappingName"))
                        {
                            constMappingListNode.InnerText = this.m_Name;
                        }
                        else if (constMappingListNode.Attributes.GetNamedItem("name").Value.Equals("MappingType"))
                        {
                            constMappingListNode.InnerText = TransactionImporter.Mappings.GetInstance(false).ConnectedSoft;
                        }
                        else if (constMappingListNode.Attributes.GetNamedItem("name").Value.Equals("ImportType"))
                        {
                            constMappingListNode.InnerText = ImType;
                        }
                        else
                        {
                            // Constant entries here come from m_ConstantMappingsXML, whereas
                            // Update fills the settings XML from m_ConstantMappings.
                            constMappingListNode.InnerText = m_ConstantMappingsXML.Get(constMappingListNode.Attributes.GetNamedItem("name").Value);
                        }
                    }
                }

                if (rootNode.ChildNodes[i].Attributes.GetNamedItem("name").Value == "FunctionMappings")
                {
                    foreach (XmlNode functionMappingListNode in rootNode.ChildNodes[i].ChildNodes)
                    {
                        // This section's reserved name is "MappingName" with a capital M, while
                        // the other two sections use "mappingName"; the comparison is
                        // case-sensitive.
                        if (functionMappingListNode.Attributes.GetNamedItem("name").Value.Equals("MappingName"))
                        {
                            functionMappingListNode.InnerText = this.m_Name;
                        }
                        else if (functionMappingListNode.Attributes.GetNamedItem("name").Value.Equals("MappingType"))
                        {
                            functionMappingListNode.InnerText = TransactionImporter.Mappings.GetInstance(false).ConnectedSoft;
                        }
                        else if (functionMappingListNode.Attributes.GetNamedItem("name").Value.Equals("ImportType"))
                        {
                            functionMappingListNode.InnerText = ImType;
                        }
                        else
                        {
                            functionMappingListNode.InnerText = m_FunctionMappings.Get(functionMappingListNode.Attributes.GetNamedItem("name").Value);
                        }
                    }
                }
            }

            // Written back to the same .xsl path it was loaded from.
            xmlDoc.Save(m_settingsPath);            //saves the file
        }

        /// <summary>Upadte the mapping with this instance properties when both name of the mappings are same.</summary>
        private void Update()
        {
            // Loads the settings XML and stamps the root with assembly_version. Append replaces
            // any existing attribute named version.
            string settingXmlFilePath = CommonUtilities.GetInstance().settingXmlFilePath;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(settingXmlFilePath);        //loads the file
            XmlNode rootNode = xmlDoc.DocumentElement;

            XmlAttribute attribute = rootNode.OwnerDocument.CreateAttribute("version");
            attribute.Value = assembly_version;
            rootNode.Attributes.Append(attribute);

            // In each section, the entry whose first child text equals m_Name is edited child by
            // child in document order.
            for (int i = 0; i < rootNode.ChildNodes.Count; i++)
            {
                if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                {
                    foreach (XmlNode nd in rootNode.ChildNodes.Item(i).ChildNodes)
                    {
                        if (nd.FirstChild.InnerText == m_Name)
                        {
                            foreach (XmlNode n in nd.ChildNodes)
                            {
                                // The stored ImportType is compared with the CommonUtilities
                                // selection for the active ConnectedSoft value:
                                // SelectedImportType, SelectedPOSImportType or
                                // SelectedOnlineImportType. A mismatch returns without saving,
                                // which discards all in-memory edits, including the version stamp.
                                // When ConnectedSoft matches none of the three values, no check is
                                // made.
                                if(n.Name== "ImportType")
                                {
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                    {
                                        if(CommonUtilities.GetInstance().SelectedImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedPOSImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedOnlineImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                }
                                // Element names select the action: "name" gets m_Name, ImportType
                                // and MappingType keep their stored text, and ImportOption has
                                // only its GrossNet attribute set. Every other element takes its
                                // text from m_Mappings.
                                if (n.Name == "name")
                                {
                                    n.InnerText = this.m_Name;
                                }
                                else if (n.Name != "ImportType" && n.Name != "MappingType")
                                {
                                    if (n.Name != "ImportOption")
                                    {
                                        n.InnerText = m_Mappings.Get(n.Name);
                                    }
                                    else if (n.Name == "ImportOption")
                                    {
                                        // GrossNet is written as "1" or "0" from the
                                        // CommonUtilities flag; the other ImportOption attributes
                                        // are untouched.
                                        if (CommonUtilities.GetInstance().GrossNet)
                                        {
                                            n.Attributes["GrossNet"].Value = "1";
                                        }
                                        else
                                        {
                                            n.Attributes["GrossNet"].Value = "0";
                                        }
                                    }
                                }
                            }
                            // Only the first matching UserMappings entry is updated.
                            break;
                        }
                    }
                }
                if (rootNode.ChildNodes.Item(i).Name == "ConstantMappings")
                {
                    foreach (XmlNode nd in rootNode.ChildNodes.Item(i).ChildNodes)
                    {
                        // There is no break after a match, so every ConstantMappings entry with
                        // this name is updated.
                        if (nd.FirstChild.InnerText == m_Name)
                        {

                            foreach (XmlNode n in nd.ChildNodes)
                            {
                                if (n.Name == "ImportType")
                                {
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedPOSImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedOnlineImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                }
                                if (n.Name == "name")
                                {
                                    n.InnerText = this.m_Name;
                                }
                                else if (n.Name != "ImportType" && n.Name != "MappingType" && n.Name != "ImportOption")
                                {
                                    // MappingType keeps its stored text; other fields are
                                    // overwritten from m_ConstantMappings.
                                    n.InnerText = m_ConstantMappings.Get(n.Name);
                                }
                            }
                        }
                    }
                }
                // Same ImportType guard as above. In this section the name element is
                // "MappingName", and values come from m_FunctionMappings.
                if (rootNode.ChildNodes.Item(i).Name == "FunctionMappings")
                {
                    foreach (XmlNode nd in rootNode.ChildNodes.Item(i).ChildNodes)
                    {
                        if (nd.FirstChild.InnerText == m_Name)
                        {
                            foreach (XmlNode n in nd.ChildNodes)
                            {
                                if (n.Name == "ImportType")
                                {
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks POS")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedPOSImportType.ToString() != n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                    if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks Online")
                                    {
                                        if (CommonUtilities.GetInstance().SelectedOnlineImportType.ToString()!=n.InnerText)
                                        {
                                            return;
                                        }
                                    }
                                }
                                if (n.Name == "MappingName")
                                {
                                    n.InnerText = this.m_Name;
                                }
                                else if (n.Name != "ImportType" && n.Name != "MappingType" && n.Name != "ImportOption")
                                {
                                    n.InnerText = m_FunctionMappings.Get(n.Name);
                                }
                            }
                            break;
                        }
                    }
                    // Exits the outer loop once FunctionMappings is handled, so sections after it
                    // are not visited.
                    break;
                }
            }
            // Reached only when no ImportType mismatch returned early.
            xmlDoc.Save(settingXmlFilePath);            //saves the file
        }

        /// <summary>To get select command with header</summary>
        public string GetSelectListWithHeader()
        {
            // Builds a column list from non-empty mappings only. For example, {CustomerName:
            // "Name", Memo: ""} gives "[Name] As [CustomerName]".
            string selectCommand = string.Empty;
            for (int mapCount = 0; mapCount < m_Mappings.Count; mapCount++)
            {
                if (m_Mappings.Get(mapCount) != string.Empty)
                {
                    selectCommand += string.Format("[{0}] As [{1}],", m_Mappings.Get(mapCount), m_Mappings.GetKey(mapCount));
                }
            }
            // Drops the trailing comma. With no non-empty mappings, the result is an empty string.
            if (selectCommand.EndsWith(","))
            {
                selectCommand = selectCommand.Substring(0, selectCommand.Length - 1);
            }
            return selectCommand;
        }

        /// <summary>
        /// Returns a new table with one column per non-empty mapping whose source column exists in
        /// dt, named by the mapping key and in mapping order. The column names of dt itself are
        /// trimmed in place.
        /// </summary>
        public DataTable GetDataTableValue(DataTable dt)
        {
           
        DataTable dt1 = new DataTable();
            // Copy keeps every row, so row indexes in dt1 line up with those in dt when values are
            // copied below.
            dt1 = dt.Copy();


            // Trimming happens after the copy and before the Contains lookups, so a mapping value
            // " Qty " does not match, while "Qty" matches a header " Qty ".
            foreach (DataColumn dtcol in dt.Columns)
            {
                dtcol.ColumnName = dtcol.ColumnName.Trim();
            }

            int k = -1;
            for (int i = 0; i < dt1.Columns.Count; i++)
            {
                // GUID names stop copied columns from clashing with mapping keys, and they are the
                // columns later removed as unmapped.
                dt1.Columns[i].ColumnName = System.Guid.NewGuid().ToString();
            }
            for (int mapCount = 0; mapCount < m_Mappings.Count; mapCount++)
            {
                if (m_Mappings.Get(mapCount) != string.Empty)
                {
                    // k counts every non-empty mapping, including those whose source column is
                    // missing from dt.
                    k++;
                    if (dt.Columns.Contains(m_Mappings.Get(mapCount)))
                    {
                        int ind = dt.Columns[m_Mappings.Get(mapCount)].Ordinal;

                        // Adds the output column named by the key, then copies values cell by cell
                        // from the source ordinal.
                        dt1.Columns.Add(m_Mappings.GetKey(mapCount));
                        for (int rwcount = 0; rwcount < dt.Rows.Count; rwcount++)
                        {
                            int rowInd = dt1.Columns[m_Mappings.GetKey(mapCount)].Ordinal;
                            dt1.Rows[rwcount][rowInd] = dt.Rows[rwcount][ind];

                        }
                        // Moves the new column to position k. For example, mappings B:"Col2" then
                        // C:"Col1" put B at ordinal 0 and C at ordinal 1.
                        dt1.Columns[m_Mappings.GetKey(mapCount)].SetOrdinal(k);

                    }

                }
            }

            // For each column, stat becomes true if its name equals the key of any non-empty
            // mapping. Otherwise, column l is removed and the scan restarts at index 0 through c =
            // -1. l is set to c whenever a non-matching mapping is compared. With no non-empty
            // mappings, l stays 0 and columns are removed from the front until none remain.
            bool stat = true;
            int l = 0;
            for (int c = 0; c < dt1.Columns.Count; c++)
            {
                stat = false;
                for (int mapCount = 0; mapCount < m_Mappings.Count; mapCount++)
                {
                    if (m_Mappings.Get(mapCount) != string.Empty)
                    {
                        if (dt1.Columns[c].ColumnName == m_Mappings.GetKey(mapCount))
                        {
                            stat = true;
                            break;
                        }
                        else
                        {
                            l = c;
                        }

                    }
                }
                if (!stat)
                {
                    dt1.Columns.RemoveAt(l);
                    c = -1;
                }

            }
            // Only columns added from mappings survive the removal loop.
            return dt1;
           
        }

        /// <summary>To get select command with header</summary>
        public string GetSelectListWithHeader1()
        {
            // Same pairs as GetSelectListWithHeader, separated by a backtick instead of "As". For
            // example, {CustomerName: "Name"} gives "Name`CustomerName".
            string selectCommand = string.Empty;
            for (int mapCount = 0; mapCount < m_Mappings.Count; mapCount++)
            {
                if (m_Mappings.Get(mapCount) != string.Empty)
                {
                    selectCommand += string.Format("{0}`{1},", m_Mappings.Get(mapCount), m_Mappings.GetKey(mapCount));
                }
            }
            if (selectCommand.EndsWith(","))
            {
                selectCommand = selectCommand.Substring(0, selectCommand.Length - 1);
            }
            return selectCommand;
        }

        /// <summary>
        /// Builds a column list in which the first data row supplies header text and each column is
        /// referred to by position. The table needs at least one row, since row 0 is read.
        /// </summary>
        public string GetSelectList(DataTable dt)
        {
            string selectCommand = string.Empty;
            List<string> columnHD = new List<string>();
            
            for (int mapCount = 0; mapCount < m_Mappings.Count; mapCount++)
            {
                if (m_Mappings.Get(mapCount) != string.Empty)
                {
                    
                    // Each pair is encoded as "source-key" and split on '-' below; for example,
                    // "Name-CustomerName".
                    columnHD.Add( m_Mappings.Get(mapCount).ToString() +"-"+m_Mappings.GetKey(mapCount));
                }
            }
            int j = 1;
            for (int mapCount = 0; mapCount < dt.Columns.Count; mapCount++)
            {
                string colName=dt.Rows[0][mapCount].ToString();
                
                foreach (string str in columnHD)
                {
                    string[] colHD = new string[2];
                    colHD = str.Split(new Char[] { '-' });
                    
                    // Only the first pair whose source equals the header text is used. A column
                    // with no pair adds nothing but still advances j.
                    if (colHD[0].Equals(colName))
                    {
                         // Replacing the whole string yields "Column" plus the 1-based position.
                         // For example, a third column headed "Total" mapped to key Amount gives
                         // "[Column3] As [Amount]".
                         colName = colName.Replace(colName, "Column" + j);                        
                        selectCommand += string.Format("[{0}] As [{1}],", colName, colHD[1]);
                        break;
                    }
                }                                                                          
                j++;
                
            }
            
            // Removes the trailing comma when anything was added.
            int looLength = selectCommand.Length ;

            if (looLength != 0)
            {
                selectCommand = selectCommand.Remove(looLength - 1);
            }
            
            return selectCommand;
        }

        /// <summary>
        /// Reads the ImportOption attributes of the mapping selected in CommonUtilities. If the
        /// element is absent, a default element is written to the file and the same defaults are
        /// returned.
        /// </summary>
        public NameValueCollection getImportOption()
        {
            string rr = "";
            NameValueCollection namevaluecollection = new NameValueCollection();
            try
            {
                string settingXmlFilePath = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(settingXmlFilePath);        //loads the file
                XmlNode rootNode = xmlDoc.DocumentElement;

                // If there is no UserMappings section, xml stays null and the foreach throws
                // NullReferenceException. The empty catch below then turns this into an empty
                // collection.
                XmlNodeList xml = null;

                for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                {
                    if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        xml = rootNode.ChildNodes.Item(i).ChildNodes;
                        break;
                    }
                }


                // Matched by SelectedMapping.Name, not by m_Name.
                string aa = CommonUtilities.GetInstance().SelectedMapping.Name;
                XmlNode nd1 = null;

                foreach (XmlNode nd in xml)
                {
                    if (nd.FirstChild.InnerText == aa)
                    {
                        nd1 = nd;
                        break;
                    }
                }

                if (nd1 != null)
                {
                    XmlNode importOption = null;
                    foreach (XmlNode nd in nd1.ChildNodes)
                    {
                        if (nd.Name == "ImportOption")
                        {
                            importOption = nd;
                            break;
                        }
                    }

                    if (importOption != null)
                    {
                        // Existing attributes are returned as stored, in document order.
                        foreach (XmlAttribute at in importOption.Attributes)
                        {
                            namevaluecollection.Add(at.Name, at.Value);
                        }
                    }
                    else
                    {
                        // Builds a default ImportOption element and adds each attribute to both
                        // the element and the returned collection.
                        XmlNode element = xmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "ImportOption", "");

                        XmlAttribute attrib = xmlDoc.CreateAttribute("AutoNumbering");
                        attrib.Value = "0";
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("AutoNumbering", "0");

                        attrib = xmlDoc.CreateAttribute("AddUpdate");
                        attrib.Value = "0";
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("AddUpdate", "0");

                        // TransactionAction is "O" only when ConnectedSoft equals the first
                        // compared value and the import type is in the list below; every other
                        // case gives "D".
                        if (TransactionImporter.Mappings.GetInstance(false).ConnectedSoft == "QuickBooks")
                        {
                            // Compared in lower case, so SelectedImportType "Customer" becomes
                            // "customer" and selects "O".
                            if (CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemdiscount") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemfixedasset") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("iteminventory") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemgroup") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("iteminventoryassembly") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemnoninventory") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemothercharge") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itempayment") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemreceipt") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemsalestax") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemsalestaxgroup") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemservice") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("itemsubtotal") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("customer") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("vendor") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("employee") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("customfieldlist") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("class") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("othername") ||
                                CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("inventorysite"))
                            {
                                rr = "O";
                            }
                            
                            else if (CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("vehiclemileage") ||
                                    CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("listmerge") ||
                                    CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("clearedstatus") ||
                                    CommonUtilities.GetInstance().SelectedImportType.ToString().ToLower().Equals("billingrate"))
                            {
                                // These four types, and any type not listed above, give "D".
                                rr = "D";
                            }
                            else
                            {
                                rr = "D";
                            }
                        }
                        else
                        {
                            rr = "D";
                        }
                        
                        attrib = xmlDoc.CreateAttribute("TransactionAction");
                        attrib.Value = rr;
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("TransactionAction", rr);

                        // ImportAtRow defaults to "1"; AutoNumbering, AddUpdate, SkipList and
                        // VendorLookup default to "0".
                        attrib = xmlDoc.CreateAttribute("ImportAtRow");
                        attrib.Value = "1";
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("ImportAtRow", "1");

                        attrib = xmlDoc.CreateAttribute("GrossNet");
                        // The GrossNet attribute written to the file follows the CommonUtilities
                        // flag.
                        if (CommonUtilities.GetInstance().GrossNet)
                        {
                            attrib.Value = "1";
                        }
                        else
                        {
                            attrib.Value = "0";
                        }
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("GrossNet", "0");

                        attrib = xmlDoc.CreateAttribute("SkipList");
                        attrib.Value = "0";
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("SkipList", "0");

                        attrib = xmlDoc.CreateAttribute("VendorLookup");
                        attrib.Value = "0";
                        element.Attributes.Append(attrib);
                        namevaluecollection.Add("VendorLookup", "0");

                        // Inserting after LastChild appends the element as the entry's last child,
                        // and the file is saved at once.
                        nd1.InsertAfter(element, nd1.LastChild);
                        xmlDoc.Save(settingXmlFilePath);
                    }

                }
            }
            catch
            {
            }
            // Exceptions are swallowed, so the caller gets whatever was added before a failure,
            // possibly an empty collection.
            return namevaluecollection;
        }
        /// <summary>
        /// Overwrites attribute values on the selected mapping's existing ImportOption element.
        /// Nothing is written if that element is missing, and getImportOption creates it with
        /// defaults. A key that is not already an attribute makes the indexer return null. The
        /// resulting exception is caught before Save, so no change is written.
        /// </summary>
        public void setImportOption(NameValueCollection attribute)
        {
            try
            {
                string settingXmlFilePath = CommonUtilities.GetInstance().settingXmlFilePath;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(settingXmlFilePath);        //loads the file
                XmlNode rootNode = xmlDoc.DocumentElement;

                XmlNodeList xml = null;

                for (int i = 0; i < rootNode.ChildNodes.Count; i++)
                {
                    if (rootNode.ChildNodes.Item(i).Name == "UserMappings")
                    {
                        xml = rootNode.ChildNodes.Item(i).ChildNodes;
                        break;
                    }
                }

                // Same lookup as getImportOption: the selected mapping, matched by the text of its
                // first child.
                string nametomatch = CommonUtilities.GetInstance().SelectedMapping.Name;
                XmlNode nodetomatch = null;

                foreach (XmlNode nd in xml)
                {
                    if (nd.FirstChild.InnerText == nametomatch)
                    {
                        nodetomatch = nd;
                        break;
                    }
                }

                if (nodetomatch != null)
                {
                    XmlNode importOption = null;
                    foreach (XmlNode nd in nodetomatch.ChildNodes)
                    {
                        if (nd.Name == "ImportOption")
                        {
                            importOption = nd;
                            break;
                        }
                    }

                    if (importOption != null)
                    {
                        // NameValueCollection index access keeps the caller's order, and each key
                        // must already exist as an attribute.
                        for (int i = 0; i < attribute.Count; i++)
                        {
                            string key = attribute.GetKey(i);
                            string value = attribute.Get(i);
                            importOption.Attributes[key].Value = value;
                        }
                        // Saved only after every attribute was set.
                        xmlDoc.Save(settingXmlFilePath);            //saves the file
                    }

                }
            }catch
            {
            }
        }
        
    }
}
