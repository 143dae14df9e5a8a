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
    /// The unit of measure sets read from QuickBooks (UnitOfMeasureSetQueryRq), one UnitOfMeasureList per
    /// UnitOfMeasureSetRet, with its related and default units as lists.
    /// </summary>
    public class QBUnitOfMeasureListCollection : Collection<UnitOfMeasureList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All unit of measure sets; inactive ones too when inActiveFilter is set. Null when the export was
        /// cancelled.
        /// </summary>
        public Collection<UnitOfMeasureList> PopulateUnitOfMeasureList(string QBFileName, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookForInactive("UnitOfMeasureSetQueryRq", QBFileName)
                : QBCommonUtilities.GetListFromQuickBook("UnitOfMeasureSetQueryRq", QBFileName);
            return GetUnitOfMeasureListValuesFromXML(xmlList);
        }

        /// <summary>
        /// The unit of measure sets modified from FromDate to ToDate; inactive ones too when inActiveFilter is
        /// set. Null when the export was cancelled.
        /// </summary>
        public Collection<UnitOfMeasureList> PopulateUnitOfMeasureList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("UnitOfMeasureSetQueryRq", QBFileName, FromDate, ToDate)
                : QBCommonUtilities.GetListFromQuickBookByDate("UnitOfMeasureSetQueryRq", QBFileName, FromDate, ToDate);
            return GetUnitOfMeasureListValuesFromXML(xmlList);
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
        /// Adds one UnitOfMeasureList per UnitOfMeasureSetRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<UnitOfMeasureList> GetUnitOfMeasureListValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("UnitOfMeasureSetRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                UnitOfMeasureList item = new UnitOfMeasureList();
                item.ListID = Text(node, "ListID");
                item.TimeCreated = Text(node, "TimeCreated");
                item.TimeModified = Text(node, "TimeModified");
                item.Name = Text(node, "Name");
                item.IsActive = Text(node, "IsActive");
                item.UnitOfMeasureType = Text(node, "UnitOfMeasureType");
                item.BaseUnitName = Text(node, "BaseUnit/Name");
                item.BaseUnitAbbreviation = Text(node, "BaseUnit/Abbreviation");
                foreach (XmlNode related in node.SelectNodes("RelatedUnit"))
                {
                    item.RelatedUnitName.Add(Text(related, "Name"));
                    item.RelatedUnitAbbreviation.Add(Text(related, "Abbreviation"));
                    item.RelatedUnitConversionRatio.Add(Text(related, "ConversionRatio"));
                }
                foreach (XmlNode unit in node.SelectNodes("DefaultUnit"))
                {
                    item.DefaultUnitUsedFor.Add(Text(unit, "UnitUsedFor"));
                    item.DefaultUnit.Add(Text(unit, "Unit"));
                }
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
