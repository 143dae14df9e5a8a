using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EDI.Constant;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The state of the column mappings (the chosen host, import type, file and mapping), the
    /// saved replace, concatenate and LEFT/RIGHT functions, and the popup that asks whether to
    /// skip a record.
    /// </summary>
    public partial class CommonUtilities
    {
        #region Mapping state
        /// <summary>
        /// The QuickBooks Desktop import type chosen; the mapping fields are built for it.
        /// </summary>
        public ImportType SelectedImportType { get; set; }

        /// <summary>
        /// The QuickBooks Online import type chosen.
        /// </summary>
        public OnlineImportType SelectedOnlineImportType { get; set; }

        /// <summary>
        /// The QuickBooks Point of Sale import type chosen.
        /// </summary>
        public POSImportType SelectedPOSImportType { get; set; }

        /// <summary>
        /// The Xero import type chosen.
        /// </summary>
        public XeroImportType SelectedXeroImportType { get; set; }

        /// <summary>
        /// Where the data goes: "QuickBooks", "QuickBooks Online", "QuickBooks POS" or "Xero", as
        /// saved in a mapping's MappingType.
        /// </summary>
        public string ConnectedSoftware { get; set; } = string.Empty;

        /// <summary>
        /// Extension of the chosen data file, lower case and without the dot ("csv", "iif",
        /// "xml" ...).
        /// </summary>
        public string BrowseFileExtension { get; set; } = string.Empty;

        /// <summary>
        /// Name of the mapping chosen for the import or on the mapping screen.
        /// </summary>
        public string SelectedMappingName { get; set; }

        /// <summary>
        /// The mapping chosen for the import.
        /// </summary>
        public UserMappings SelectedMapping { get; set; }

        /// <summary>
        /// Set while a mapping is read for export to a file, so the settings file is read
        /// whatever the data file's extension.
        /// </summary>
        public bool XmlCheckExportFlag { get; set; }

        /// <summary>
        /// Amounts are gross (tax included) rather than net.
        /// </summary>
        public bool GrossNet { get; set; }

        /// <summary>
        /// Name and version of the operating system.
        /// </summary>
        public string OSName
        {
            get { return Environment.OSVersion.VersionString; }
        }

        /// <summary>
        /// The settings file that holds the saved mappings.
        /// </summary>
        public string settingXmlFilePath
        {
            get { return Path.Combine(Constants.xpmsgPath, "Axis", "Settings.xml"); }
        }

        /// <summary>
        /// Returns the settings file that holds the saved mappings.
        /// </summary>
        public string getSettingFilePath()
        {
            return settingXmlFilePath;
        }
        #endregion

        #region Replace functions
        /// <summary>
        /// The columns of the chosen file that a function may name, after an empty first entry
        /// that stands for "no column".
        /// </summary>
        public List<string> MappingColumnList { get; set; } = new List<string>();

        /// <summary>
        /// The values of the file's first record, one for each column of MappingColumnList after
        /// its empty first entry; the functions' previews are made from them.
        /// </summary>
        public List<string> GetPreviewList { get; set; } = new List<string>();

        /// <summary>
        /// Whether the search and replace function being edited replaces whole values only.
        /// </summary>
        public bool IsExactMatch { get; set; }

        /// <summary>
        /// Returns the named function of a functions file, or null.
        /// </summary>
        private static XmlNode FindFunction(string fileName, string functionElement, string functionName)
        {
            string path = Path.Combine(Constants.xpmsgPath, "Axis", fileName);
            if (!File.Exists(path))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode function in doc.DocumentElement.SelectNodes("//" + functionElement))
            {
                XmlNode name = function.SelectSingleNode("./Name");
                if (name != null && name.InnerText == functionName)
                {
                    return function;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the search and replace pairs of a saved search and replace function and
        /// whether it replaces whole values only.
        /// </summary>
        public Tuple<DataTable, bool> FetchFunctionDetails(string functionName)
        {
            DataTable pairs = new DataTable();
            pairs.Columns.Add("Search For", typeof(string));
            pairs.Columns.Add("Replace With", typeof(string));
            XmlNode function = FindFunction("Function.xml", "Function", functionName);
            if (function == null)
            {
                return Tuple.Create(pairs, false);
            }
            foreach (XmlNode pair in function.SelectNodes("./string"))
            {
                XmlNode search = pair.SelectSingleNode("./search");
                XmlNode replace = pair.SelectSingleNode("./replace");
                if (search != null && replace != null)
                {
                    pairs.Rows.Add(search.InnerText, replace.InnerText);
                }
            }
            XmlNode exactMatch = function.SelectSingleNode("./ExactMatch");
            return Tuple.Create(pairs, exactMatch != null && exactMatch.InnerText == "true");
        }

        /// <summary>
        /// Returns the expressions of a saved concatenate function.
        /// </summary>
        public List<string> FetchConcatFunctionDetails(string functionName)
        {
            return FetchExpressions("ConcatenateFunction.xml", "ConcatenateFunction", functionName);
        }

        /// <summary>
        /// Returns the expressions of a saved LEFT and RIGHT function.
        /// </summary>
        public List<string> FetchRightandLeftFunctionDetails(string functionName)
        {
            return FetchExpressions("RightAndLeft.xml", "RightAndLeft", functionName);
        }

        private static List<string> FetchExpressions(string fileName, string functionElement, string functionName)
        {
            List<string> expressions = new List<string>();
            XmlNode function = FindFunction(fileName, functionElement, functionName);
            if (function != null)
            {
                foreach (XmlNode expression in function.SelectNodes("./string/expression"))
                {
                    expressions.Add(expression.InnerText);
                }
            }
            return expressions;
        }
        #endregion
    }
}
