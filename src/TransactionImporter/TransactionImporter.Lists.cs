using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using DataProcessingBlocks;

namespace TransactionImporter
{
    /// <summary>
    /// The lookups and the list merge step of the list imports.
    /// </summary>
    public partial class TransactionImporter
    {
        /// <summary>
        /// An employee's or other person's name as QuickBooks forms it: first, middle and last
        /// name joined by spaces.
        /// </summary>
        private static string NameOfPerson(params string[] parts)
        {
            List<string> given = new List<string>();
            foreach (string part in parts)
            {
                if (!string.IsNullOrEmpty(part))
                {
                    given.Add(part.Trim());
                }
            }
            return string.Join(" ", given);
        }

        /// <summary>
        /// Looks up a price level with the entry's own query; returns its ListID and
        /// EditSequence, or null.
        /// </summary>
        private static string[] FindPriceLevel(PriceLevelAddEntry entry)
        {
            foreach (DictionaryEntry found in entry.CheckAndGetIDPriceLevelExistsInQuickBooks(entry.Name, CommonUtilities.GetInstance().CompanyFile))
            {
                return new[] { (string)found.Key, (string)found.Value };
            }
            return null;
        }

        /// <summary>
        /// Whether the record the custom field belongs to already has a value for it: the record
        /// is queried by FullName with its custom fields (OwnerID 0). Returns the record's ListID
        /// and EditSequence when it has the value, else null.
        /// </summary>
        private string[] FindDataExtValue(DataExtQBEntry entry)
        {
            if (entry.ListDataExtType == null || entry.ListObjRef.Count == 0 || entry.ListObjRef[0].FullName == null)
            {
                return null;
            }
            XmlDocument response = new XmlDocument();
            response.LoadXml(SendRequest("<?xml version=\"1.0\"?><?qbxml version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\"?><QBXML><QBXMLMsgsRq onError=\"stopOnError\"><"
                + entry.ListDataExtType + "QueryRq><FullName>" + System.Security.SecurityElement.Escape(entry.ListObjRef[0].FullName) + "</FullName><OwnerID>" + entry.OwnerID + "</OwnerID></"
                + entry.ListDataExtType + "QueryRq></QBXMLMsgsRq></QBXML>"));
            foreach (XmlNode record in response.SelectNodes("/QBXML/QBXMLMsgsRs/" + entry.ListDataExtType + "QueryRs/*[ListID]"))
            {
                foreach (XmlNode value in record.SelectNodes("DataExtRet"))
                {
                    if (value["DataExtName"] != null && value["DataExtName"].InnerText == entry.DataExtName && value["OwnerID"] != null && value["OwnerID"].InnerText == entry.OwnerID)
                    {
                        return new[] { record["ListID"].InnerText, record["EditSequence"].InnerText };
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Merges list records: both records of each row are looked up by FullName in the list
        /// the row names, then the first is merged into the second with their ListIDs and
        /// EditSequences.
        /// </summary>
        private string SendListMergeEntries(ListMergeQBEntryCollection entries)
        {
            if (entries == null)
            {
                return "The import was stopped.";
            }
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            int merged = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (ListMergeQBEntry entry in entries)
            {
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                string status = string.Empty;
                string request = string.Empty;
                string[] from = entry.ListMergeType == null || entry.MergeFrom == null ? null : FindListRecord(entry.ListMergeType, entry.MergeFrom);
                string[] to = entry.ListMergeType == null || entry.MergeTo == null ? null : FindListRecord(entry.ListMergeType, entry.MergeTo);
                if (from == null || to == null)
                {
                    status = (from == null ? entry.MergeFrom : entry.MergeTo) + " was not found in the " + entry.ListMergeType + " list.";
                }
                if (from != null && to != null
                    && entry.ListMergeInQuickBooks(ref status, ref request, row, companyFile, from[0], from[1], to[0], to[1], entry.ListMergeType, entry.SameShipAddrOk))
                {
                    merged++;
                }
                else
                {
                    failed++;
                    failures.AppendLine("Record " + row + " (" + entry.MergeFrom + " into " + entry.MergeTo + "): " + status.Trim());
                }
            }
            return merged + " merged, " + failed + " failed" + System.Environment.NewLine + failures;
        }
    }
}
