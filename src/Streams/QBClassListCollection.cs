using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    /// <summary>
    /// The classes read from QuickBooks (ClassQueryRq), one ClassList per ClassRet.
    /// </summary>
    public class QBClassListCollection : Collection<ClassList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All classes; inactive ones too when inActiveFilter is set. Null when the export was
        /// cancelled.
        /// </summary>
        public Collection<ClassList> PopulateClassList(string QBFileName, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookForInactive("ClassQueryRq", QBFileName)
                : QBCommonUtilities.GetListFromQuickBook("ClassQueryRq", QBFileName);
            return GetClassListValuesFromXML(xmlList);
        }

        /// <summary>
        /// The classes modified from FromDate to ToDate; inactive ones too when inActiveFilter is
        /// set. Null when the export was cancelled.
        /// </summary>
        public Collection<ClassList> PopulateClassList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ClassQueryRq", QBFileName, FromDate, ToDate)
                : QBCommonUtilities.GetListFromQuickBookByDate("ClassQueryRq", QBFileName, FromDate, ToDate);
            return GetClassListValuesFromXML(xmlList);
        }

        /// <summary>
        /// Returns the raw text of the last non-empty reply read.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds one ClassList per ClassRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<ClassList> GetClassListValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("ClassRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                ClassList item = new ClassList();
                item.ListID = Text(node, "ListID");
                item.Name = Text(node, "Name");
                item.IsActive = Text(node, "IsActive");
                item.ParentRefFullName = Text(node, "ParentRef/FullName");
                item.Sublevel = Text(node, "Sublevel");
                Add(item);
            }
            return this;
        }

        /// <summary>
        /// The text of the element at path below node, or null when it is missing.
        /// </summary>
        private static string Text(XmlNode node, string path)
        {
            XmlNode found = node.SelectSingleNode(path);
            return found == null ? null : found.InnerText;
        }
        #endregion
    }
}
