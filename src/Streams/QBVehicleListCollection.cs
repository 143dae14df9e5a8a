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
    /// The vehicles read from QuickBooks (VehicleQueryRq), one QBVehicleList per VehicleRet.
    /// </summary>
    public class QBVehicleListCollection : Collection<QBVehicleList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All vehicles; inactive ones too when inActiveFilter is set. Null when the export was
        /// cancelled.
        /// </summary>
        public Collection<QBVehicleList> PopulateVehicleList(string QBFileName, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookForInactive("VehicleQueryRq", QBFileName)
                : QBCommonUtilities.GetListFromQuickBook("VehicleQueryRq", QBFileName);
            return GetQBVehicleListValuesFromXML(xmlList);
        }

        /// <summary>
        /// The vehicles modified from FromDate to ToDate; inactive ones too when inActiveFilter is
        /// set. Null when the export was cancelled.
        /// </summary>
        public Collection<QBVehicleList> PopulateVehicleList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("VehicleQueryRq", QBFileName, FromDate, ToDate)
                : QBCommonUtilities.GetListFromQuickBookByDate("VehicleQueryRq", QBFileName, FromDate, ToDate);
            return GetQBVehicleListValuesFromXML(xmlList);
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
        /// Adds one QBVehicleList per VehicleRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<QBVehicleList> GetQBVehicleListValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("VehicleRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                QBVehicleList item = new QBVehicleList();
                item.ListID = Text(node, "ListID");
                item.TimeCreated = Text(node, "TimeCreated");
                item.TimeModified = Text(node, "TimeModified");
                item.Name = Text(node, "Name");
                item.IsActive = Text(node, "IsActive");
                item.Desc = Text(node, "Desc");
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
