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
    /// The other names read from QuickBooks (OtherNameQueryRq), one OtherList per OtherNameRet.
    /// </summary>
    public class QBOtherListCollection : Collection<OtherList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All other names; inactive ones too when inActiveFilter is set. Null when the export was
        /// cancelled.
        /// </summary>
        public Collection<OtherList> PopulateOtherList(string QBFileName, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookForInactive("OtherNameQueryRq", QBFileName)
                : QBCommonUtilities.GetListFromQuickBook("OtherNameQueryRq", QBFileName);
            return GetOtherListValuesFromXML(xmlList);
        }

        /// <summary>
        /// The other names modified from FromDate to ToDate; inactive ones too when inActiveFilter is
        /// set. Null when the export was cancelled.
        /// </summary>
        public Collection<OtherList> PopulateOtherList(string QBFileName, DateTime FromDate, DateTime ToDate, bool inActiveFilter)
        {
            string xmlList = inActiveFilter
                ? QBCommonUtilities.GetListFromQuickBookByDateForInActiveFilter("OtherNameQueryRq", QBFileName, FromDate, ToDate)
                : QBCommonUtilities.GetListFromQuickBookByDate("OtherNameQueryRq", QBFileName, FromDate, ToDate);
            return GetOtherListValuesFromXML(xmlList);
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
        /// Adds one OtherList per OtherNameRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<OtherList> GetOtherListValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("OtherNameRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                OtherList item = new OtherList();
                // The table builder reads up to 200 entries of ListID; the record's own ListID is the first.
                item.ListID = new string[200];
                item.ListID[0] = Text(node, "ListID");
                item.Name = Text(node, "Name");
                item.IsActive = Text(node, "IsActive");
                item.CompanyName = Text(node, "CompanyName");
                item.Salutation = Text(node, "Salutation");
                item.FirstName = Text(node, "FirstName");
                item.MiddleName = Text(node, "MiddleName");
                item.LastName = Text(node, "LastName");
                item.Addr1 = Text(node, "OtherNameAddress/Addr1");
                item.Addr2 = Text(node, "OtherNameAddress/Addr2");
                item.Addr3 = Text(node, "OtherNameAddress/Addr3");
                item.Addr4 = Text(node, "OtherNameAddress/Addr4");
                item.Addr5 = Text(node, "OtherNameAddress/Addr5");
                item.City = Text(node, "OtherNameAddress/City");
                item.State = Text(node, "OtherNameAddress/State");
                item.PostalCode = Text(node, "OtherNameAddress/PostalCode");
                item.Country = Text(node, "OtherNameAddress/Country");
                item.Note = Text(node, "OtherNameAddress/Note");
                item.Phone = Text(node, "Phone");
                item.AltPhone = Text(node, "AltPhone");
                item.Fax = Text(node, "Fax");
                item.Email = Text(node, "Email");
                item.Contact = Text(node, "Contact");
                item.AltContact = Text(node, "AltContact");
                item.AccountNumber = Text(node, "AccountNumber");
                item.Notes = Text(node, "Notes");
                item.ExternalGUID = Text(node, "ExternalGUID");
                item.OwnerID = Text(node, "DataExtRet/OwnerID");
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
