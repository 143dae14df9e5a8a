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
    /// The journal entries read from QuickBooks (JournalEntryQueryRq), one JournalEntryList per
    /// JournalEntryRet, its debit and credit lines as lists.
    /// </summary>
    public class QBJournalEntryListCollection : Collection<JournalEntryList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All journal entries. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryList(string QBFileName)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBook("JournalEntryQueryRq", QBFileName));
        }

        /// <summary>
        /// The journal entries of the named entities. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBookEntityFilter("JournalEntryQueryRq", QBFileName, entityFilter));
        }

        /// <summary>
        /// The journal entries dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The journal entries of the named entities dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The journal entries modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> ModifiedPopulateJournalEntryList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The journal entries of the named entities modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> ModifiedPopulateJournalEntryList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The journal entries with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromRefnum, ToRefnum));
        }

        /// <summary>
        /// The journal entries of the named entities with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<JournalEntryList> PopulateJournalEntryList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            return GetJournalEntryValuesFromXML(QBCommonUtilities.GetListFromQuickBook("JournalEntryQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter));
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
        /// Adds one JournalEntryList per JournalEntryRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<JournalEntryList> GetJournalEntryValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("JournalEntryRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                JournalEntryList item = new JournalEntryList();
                item.TxnID = Text(node, "TxnID");
                item.TxnNumber = Text(node, "TxnNumber");
                item.TxnDate = Text(node, "TxnDate");
                item.RefNumber = Text(node, "RefNumber");
                item.IsAdjustment = Text(node, "IsAdjustment");
                item.IsHomeCurrencyAdjustment = Text(node, "IsHomeCurrencyAdjustment");
                item.IsAmountEnteredInHomeCurrency = Text(node, "IsAmountEnteredInHomeCurrency");
                item.CurrencyFullName = Text(node, "CurrencyRef/FullName");
                item.ExchangeRate = Text(node, "ExchangeRate");
                foreach (XmlNode line in node.SelectNodes("JournalDebitLine"))
                {
                    item.DLineTxnLineId.Add(Text(line, "TxnLineID"));
                    item.DLineAccountFullName.Add(Text(line, "AccountRef/FullName"));
                    item.DLineAmount.Add(Text(line, "Amount"));
                    item.DLineMemo.Add(Text(line, "Memo"));
                    item.DLineEntityFullName.Add(Text(line, "EntityRef/FullName"));
                    item.DLineClassFullName.Add(Text(line, "ClassRef/FullName"));
                    item.DLineItemSalesTaxRefFullName.Add(Text(line, "ItemSalesTaxRef/FullName"));
                    item.DLineBillableStatus.Add(Text(line, "BillableStatus"));
                }
                foreach (XmlNode line in node.SelectNodes("JournalCreditLine"))
                {
                    item.CLineTxnLineId.Add(Text(line, "TxnLineID"));
                    item.CLineAccountFullName.Add(Text(line, "AccountRef/FullName"));
                    item.CLineAmount.Add(Text(line, "Amount"));
                    item.CLineMemo.Add(Text(line, "Memo"));
                    item.CLineEntityFullName.Add(Text(line, "EntityRef/FullName"));
                    item.CLineClassFullName.Add(Text(line, "ClassRef/FullName"));
                    item.CLineItemSalesTaxRefFullName.Add(Text(line, "ItemSalesTaxRef/FullName"));
                    item.CLineBillableStatus.Add(Text(line, "BillableStatus"));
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
