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
    /// The vendor credits read from QuickBooks (VendorCreditQueryRq), one VendorCreditList per
    /// VendorCreditRet, its expense, item and group lines as lists.
    /// </summary>
    public class QBVendorCreditListCollection : Collection<VendorCreditList>
    {
        #region Private Members
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All vendor credits. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditList(string QBFileName)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBook("VendorCreditQueryRq", QBFileName));
        }

        /// <summary>
        /// The vendor credits of the named entities. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBookEntityFilter("VendorCreditQueryRq", QBFileName, entityFilter));
        }

        /// <summary>
        /// The vendor credits dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The vendor credits of the named entities dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The vendor credits modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> ModifiedPopulateVendorCreditList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The vendor credits of the named entities modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> ModifiedPopulateVendorCreditList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The vendor credits with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromRefnum, ToRefnum));
        }

        /// <summary>
        /// The vendor credits of the named entities with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<VendorCreditList> PopulateVendorCreditList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            return GetVendorCreditValuesFromXML(QBCommonUtilities.GetListFromQuickBook("VendorCreditQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter));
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
        /// Adds one VendorCreditList per VendorCreditRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<VendorCreditList> GetVendorCreditValuesFromXML(string xmlList)
        {
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            foreach (XmlNode node in doc.GetElementsByTagName("VendorCreditRet"))
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                VendorCreditList item = new VendorCreditList();
                item.TxnID = Text(node, "TxnID");
                item.VendorRefFullName = Text(node, "VendorRef/FullName");
                item.APAccountFullName = Text(node, "APAccountRef/FullName");
                item.TxnDate = Text(node, "TxnDate");
                item.CreditAmount = Text(node, "CreditAmount");
                item.CurrencyFullName = Text(node, "CurrencyRef/FullName");
                item.ExchangeRate = Text(node, "ExchangeRate");
                item.CreditAmountInHomeCurrency = Text(node, "CreditAmountInHomeCurrency");
                item.RefNumber = Text(node, "RefNumber");
                item.Memo = Text(node, "Memo");
                item.ExternalGUID = Text(node, "ExternalGUID");
                foreach (XmlNode line in node.SelectNodes("ExpenseLineRet"))
                {
                    item.ExpTxnLineID.Add(Text(line, "TxnLineID"));
                    item.ExpAccountfullName.Add(Text(line, "AccountRef/FullName"));
                    item.ExpAmount.Add(Text(line, "Amount"));
                    item.ExpMemo.Add(Text(line, "Memo"));
                    item.ExpCustomerFullName.Add(Text(line, "CustomerRef/FullName"));
                    item.ExpClassName.Add(Text(line, "ClassRef/FullName"));
                    item.ExpBillableStatus.Add(Text(line, "BillableStatus"));
                    item.ExpSalesRepRefFullName.Add(Text(line, "SalesRepRef/FullName"));
                }
                foreach (XmlNode line in node.SelectNodes("ItemLineRet"))
                {
                    item.ItemTxnLineID.Add(Text(line, "TxnLineID"));
                    item.ItemFullName.Add(Text(line, "ItemRef/FullName"));
                    item.Desc.Add(Text(line, "Desc"));
                    item.Quantity.Add(Text(line, "Quantity"));
                    item.UOM.Add(Text(line, "UnitOfMeasure"));
                    item.Cost.Add(Text(line, "Cost"));
                    item.ItemAmount.Add(Text(line, "Amount"));
                    item.ItemCustomerFullName.Add(Text(line, "CustomerRef/FullName"));
                    item.ItemClassFullName.Add(Text(line, "ClassRef/FullName"));
                    item.ItemBillableStatus.Add(Text(line, "BillableStatus"));
                    item.ItemSalesRepRefFullName.Add(Text(line, "SalesRepRef/FullName"));
                    item.SerialNumber.Add(Text(line, "SerialNumber"));
                    item.LotNumber.Add(Text(line, "LotNumber"));
                }
                XmlNode[] groups = node.SelectNodes("ItemGroupLineRet").Cast<XmlNode>().ToArray();
                item.ItemGroupFullName = groups.Select(g => Text(g, "ItemGroupRef/FullName")).ToArray();
                foreach (XmlNode group in groups)
                {
                    item.GroupTxnLineID.Add(Text(group, "TxnLineID"));
                    XmlNodeList groupLines = group.SelectNodes("ItemLineRet");
                    item.GroupLineCount.Add(groupLines.Count);
                    foreach (XmlNode line in groupLines)
                    {
                        item.GroupLineTxnLineID.Add(Text(line, "TxnLineID"));
                        item.GroupLineItemFullName.Add(Text(line, "ItemRef/FullName"));
                        item.GroupLineDesc.Add(Text(line, "Desc"));
                        item.GroupLineQuantity.Add(Text(line, "Quantity"));
                        item.GroupLineUOM.Add(Text(line, "UnitOfMeasure"));
                        item.GroupLineCost.Add(Text(line, "Cost"));
                        item.GroupLineAmount.Add(Text(line, "Amount"));
                        item.GroupLineCustomerFullName.Add(Text(line, "CustomerRef/FullName"));
                        item.GroupLineClassFullName.Add(Text(line, "ClassRef/FullName"));
                        item.GroupLineBillableStatus.Add(Text(line, "BillableStatus"));
                        item.GroupLineSalesRepRefFullName.Add(Text(line, "SalesRepRef/FullName"));
                    }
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
