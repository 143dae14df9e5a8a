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
    /// The group items read from QuickBooks (ItemGroupQueryRq), one ItemGroupList per ItemGroupRet, with
    /// the items of the group as arrays.
    /// </summary>
    public class QBItemGroupListCollection : Collection<ItemGroupList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All group items; inactive ones too when inActiveFilter is set. Null when the export was
        /// cancelled.
        /// </summary>
        public Collection<ItemGroupList> PopulateItemGroupList(string QBFileName, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookForInactive("ItemGroupQueryRq", QBFileName)
                : QBCommonUtilities.GetListFromQuickBook("ItemGroupQueryRq", QBFileName);
            return GetItemGroupListValuesFromXML(xmlList);
        }

        /// <summary>
        /// The group items modified from FromDate to ToDate; inactive ones too when inActiveFilter is
        /// set. Null when the export was cancelled.
        /// </summary>
        public Collection<ItemGroupList> PopulateItemGroupList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("ItemGroupQueryRq", QBFileName, FromDate, ToDate)
                : QBCommonUtilities.GetListFromQuickBookByDate("ItemGroupQueryRq", QBFileName, FromDate, ToDate);
            return GetItemGroupListValuesFromXML(xmlList);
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
        /// Adds one ItemGroupList per ItemGroupRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<ItemGroupList> GetItemGroupListValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("ItemGroupRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                ItemGroupList item = new ItemGroupList();
                item.ListID = Text(node, "ListID");
                item.TimeCreated = Text(node, "TimeCreated");
                item.TimeModified = Text(node, "TimeModified");
                item.EditSequence = Text(node, "EditSequence");
                item.Name = Text(node, "Name");
                item.BarCodeValue = Text(node, "BarCodeValue");
                item.IsActive = Text(node, "IsActive");
                item.ItemDesc = Text(node, "ItemDesc");
                item.UnitOfMessureSetRefFullName = Text(node, "UnitOfMeasureSetRef/FullName");
                item.IsPrintItemsInGroup = Text(node, "IsPrintItemsInGroup");
                item.SpecialItemType = Text(node, "SpecialItemType");
                item.ExternalGUID = Text(node, "ExternalGUID");
                XmlNode[] lines = node.SelectNodes("ItemGroupLine").Cast<XmlNode>().ToArray();
                item.ItemGroupLineItemRefListID = lines.Select(l => Text(l, "ItemRef/ListID")).ToArray();
                item.ItemGroupLineItemRefFullName = lines.Select(l => Text(l, "ItemRef/FullName")).ToArray();
                item.ItemGroupLineQuantity = lines.Select(l => Text(l, "Quantity")).ToArray();
                item.ItemGroupLineUnitOfMeasure = lines.Select(l => Text(l, "UnitOfMeasure")).ToArray();
                XmlNodeList dataExt = node.SelectNodes("DataExtRet");
                item.DataExtName = dataExt.Cast<XmlNode>().Select(d => Text(d, "DataExtName")).ToArray();
                item.DataExtValue = dataExt.Cast<XmlNode>().Select(d => Text(d, "DataExtValue")).ToArray();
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
