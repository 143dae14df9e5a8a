/*
 * Sends InventoryAdjustmentQueryRq requests to QuickBooks and turns each InventoryAdjustmentRet in
 * the XML response into an InventoryAdjustmentList added to this collection. The public populate
 * overloads differ only in which QBCommonUtilities helper builds the request and which filters it
 * carries: dates, a reference-number range or an entity list. All of them pass the response to
 * GetInventoryAdjustmentList. That parser reads header fields directly and, for each adjustment
 * line, calls checkNullEntries first so the seven line lists stay aligned by line.
 * GetTxnLineIdList reads only the line IDs for one transaction, and the raw text of each loaded
 * response is kept for GetXmlFileData.
 */
using Streams;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    /// <summary>
    /// Results accumulate: nothing here clears the collection, so repeated populate calls on one
    /// instance append to earlier results.
    /// </summary>
    public class QBInventoryAdjustmentListCollection : Collection<InventoryAdjustmentList>
    {
        /// <summary>
        /// Raw XML of the last response loaded by GetTxnLineIdList, or by
        /// GetInventoryAdjustmentList when that response was non-empty.
        /// </summary>
        private string XmlFileData = string.Empty;
        #region Public Methods

        /// <summary>
        /// Sends the query with no filter; this is the same request as the single-argument
        /// PopulateInventoryAdjustmentList.
        /// </summary>
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentAllDataList(string QBFileName)
        {
            string XmlList = string.Empty;
            XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName);
            return GetInventoryAdjustmentList(XmlList);
        }

        /// <summary>
        /// Shared parser for every populate overload. An empty string returns the collection
        /// unchanged. A cancellation request returns null, but adjustments already added remain.
        /// Malformed XML makes LoadXml throw.
        /// </summary>
        private Collection<InventoryAdjustmentList> GetInventoryAdjustmentList(string InventoryAdjustmentXmlList)
        {
            InventoryAdjustmentList inventoryAdjustmentList;
            // The TransactionImporter form must be open: OpenForms returns null for an unknown
            // name, and the field access would then throw.
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string sCountry = string.Empty;
            // The region's display name decides the date format used for TxnDate below.
            sCountry = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            if (InventoryAdjustmentXmlList != string.Empty)
            {
                xmldoc.LoadXml(InventoryAdjustmentXmlList);
                XmlFileData = InventoryAdjustmentXmlList;
                foreach (XmlNode xnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBInventoryAdjustmentList.InventoryAdjustmentRet.ToString()))
                {
                    // Cancellation is checked once per adjustment, not once per line.
                    if (!worker.CancellationPending)
                    {
                        int i = 0;
                        inventoryAdjustmentList = new InventoryAdjustmentList();
                        foreach (XmlNode childnode in xnode.ChildNodes)
                        {
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.TxnID.ToString()))
                            {
                                inventoryAdjustmentList.TxnID = childnode.InnerText;
                            }
                            // Reference elements are read only through their FullName child; other
                            // children of the reference are ignored.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.AccountRef.ToString()))
                            {
                                foreach (XmlNode childofchildnode in childnode.ChildNodes)
                                {
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                    {
                                        inventoryAdjustmentList.AccountFullName = childofchildnode.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.InventorySiteRef.ToString()))
                            {
                                foreach (XmlNode childofchildnode in childnode.ChildNodes)
                                {
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                    {
                                        inventoryAdjustmentList.InventorySiteRefFullName = childofchildnode.InnerText;
                                    }
                                }
                            }
                            // Convert.ToDateTime parses with the current culture. If the region
                            // display name is exactly United States, the date is written month
                            // first; otherwise it is written day first. For example, month 3, day
                            // 7 becomes 03/07 followed by the year in the first case and 07/03 in
                            // the second. Text that fails to parse is kept as it came.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childnode.InnerText);

                                    if (sCountry == "United States")
                                    {
                                        inventoryAdjustmentList.TxnDate = dt.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        inventoryAdjustmentList.TxnDate = dt.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    inventoryAdjustmentList.TxnDate = childnode.InnerText;
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childofchildnode in childnode.ChildNodes)
                                {
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                    {
                                        inventoryAdjustmentList.CustomerRefFullName = childofchildnode.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childofchildnode in childnode.ChildNodes)
                                {
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                    {
                                        inventoryAdjustmentList.ClassRefFullName = childofchildnode.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.ExternalGUID.ToString()))
                            {
                                inventoryAdjustmentList.ExternalGUID = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.RefNumber.ToString()))
                            {
                                inventoryAdjustmentList.RefNumber = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.Memo.ToString()))
                            {
                                inventoryAdjustmentList.Memo = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.InventoryAdjustmentLineRet.ToString()))
                            {
                                // Runs before the children are read. For each of the seven line
                                // fields this line lacks, a null is added, and the loop below adds
                                // the values the line has. Each list gains one entry per line as
                                // long as each present field appears once and holds what the loop
                                // reads.
                                checkNullEntries(childnode, ref inventoryAdjustmentList);
                                foreach (XmlNode childofchildnode in childnode.ChildNodes)
                                {
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.TxnLineID.ToString()))
                                    {
                                        // IDs longer than 36 characters are cut to their first 36
                                        // characters and trimmed, so a 40-character ID loses its
                                        // last 4. Shorter IDs are stored unchanged.
                                        if (childofchildnode.InnerText.Length > 36)
                                        {
                                            inventoryAdjustmentList.InvenAdjLineTxnLineID.Add(childofchildnode.InnerText.Remove(36, (childofchildnode.InnerText.Length - 36)).Trim());
                                        }
                                        else
                                        {
                                            inventoryAdjustmentList.InvenAdjLineTxnLineID.Add(childofchildnode.InnerText);
                                        }
                                    }
                                    // ItemRef and InventorySiteLocationRef contribute only their
                                    // FullName child.
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode childofchildnode2 in childofchildnode.ChildNodes)
                                        {
                                            if (childofchildnode2.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                            {
                                                inventoryAdjustmentList.InvenAdjLineItemRef.Add(childofchildnode2.InnerText);
                                            }
                                        }
                                    }
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.SerialNumber.ToString()))
                                    {
                                        inventoryAdjustmentList.InvenAdjLineSerialNumber.Add(childofchildnode.InnerText);
                                    }
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.LotNumber.ToString()))
                                    {
                                        inventoryAdjustmentList.InvenAdjLineLotNumber.Add(childofchildnode.InnerText);
                                    }
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode childofchildnode2 in childofchildnode.ChildNodes)
                                        {
                                            if (childofchildnode2.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.FullName.ToString()))
                                            {
                                                inventoryAdjustmentList.InvenAdjLineInvSiteLocRef.Add(childofchildnode2.InnerText);
                                            }
                                        }
                                    }
                                    // Quantity and value differences stay strings exactly as the
                                    // response wrote them; no numeric parsing happens here.
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.QuantityDifference.ToString()))
                                    {
                                        inventoryAdjustmentList.InvenAdjLineQuantityDifference.Add(childofchildnode.InnerText);
                                    }
                                    if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.ValueDifference.ToString()))
                                    {
                                        inventoryAdjustmentList.InvenAdjLineValueDifference.Add(childofchildnode.InnerText);
                                    }

                                }
                                i++;
                            }
                        }
                        // The adjustment is added once all its children are read, even when it had
                        // no lines.
                        this.Add(inventoryAdjustmentList);
                    }
                    else { return null; }
                }
                // Releases the parsed nodes; the text remains in XmlFileData.
                xmldoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Looks only at direct children through the ./Name path, so the same element nested deeper
        /// does not count as present. It only adds nulls and never removes entries.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref InventoryAdjustmentList inventoryAdjustmentList)
        {
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.TxnLineID.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineTxnLineID.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.ItemRef.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineItemRef.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.SerialNumber.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineSerialNumber.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.LotNumber.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineLotNumber.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.InventorySiteLocationRef.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineInvSiteLocRef.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.QuantityDifference.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineQuantityDifference.Add(null);

            }
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInventoryAdjustmentList.ValueDifference.ToString()) == null)
            {

                inventoryAdjustmentList.InvenAdjLineValueDifference.Add(null);

            }
        }

        //InventoryAdjustmentQueryRq - All Filters
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName)
        {
            // Sends the same unfiltered request as PopulateInventoryAdjustmentAllDataList.
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - All Filters
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            // Passes the dates, the reference-number range and the entity list together to the
            // helper; the other overloads send subsets of these.
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Refnum filter
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Entity filter
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Date filter
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromDate, ToDate);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Entity Filter
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Refnum filter
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string XmlList = QBCommonUtilities.GetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromRefnum, ToRefnum);
            return GetInventoryAdjustmentList(XmlList);
        }

        //InventoryAdjustmentQueryRq - Entity filter data
        public Collection<InventoryAdjustmentList> PopulateInventoryAdjustmentEntityFilter(string QBFileName, List<string> entityFilter)
        {
            // Filters by the entity list alone, through a separate helper.
            string XmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("InventoryAdjustmentQueryRq", QBFileName, entityFilter);
            return GetInventoryAdjustmentList(XmlList);
        }

        //Method to return Xml after requesting Quickbook.
        public Collection<InventoryAdjustmentList> ModifiedPopulateInventoryAdjustmentList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Returns the parsed collection, not the XML; the raw response is still available
            // through GetXmlFileData. ToDate is passed on as a string.
            string XmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, FromDate, ToDate);
            return GetInventoryAdjustmentList(XmlList);
        }

        /// <summary>
        /// Collects the TxnLineID text of every line in the response for the given TxnId. There is
        /// no truncation and there are no null placeholders, so a missing ID is simply absent.
        /// Returns null if cancellation is requested during the loop.
        /// </summary>
        public List<string> GetTxnLineIdList(string QBFileName, string TxnId)
        {
            List<string> lstTxnLineId = new List<string>();
            string productXmlList = QBCommonUtilities.GetAllListFromQuickBook("InventoryAdjustmentQueryRq", QBFileName, TxnId);
            XmlDocument xmldoc = new XmlDocument();
            // There is no empty-string check here, so an empty response makes LoadXml throw rather
            // than produce an empty list.
            xmldoc.LoadXml(productXmlList);
            // Overwrites the XML kept from any earlier populate call.
            XmlFileData = productXmlList;
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;


            // Every InventoryAdjustmentRet in the response contributes, so IDs from several
            // adjustments would be merged into one list.
            foreach (XmlNode xnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBInventoryAdjustmentList.InventoryAdjustmentRet.ToString()))
            {
                if (!worker.CancellationPending)
                {
                    foreach (XmlNode childnode in xnode.ChildNodes)
                    {
                        if (childnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.InventoryAdjustmentLineRet.ToString()))
                        {
                            foreach (XmlNode childofchildnode in childnode.ChildNodes)
                            {
                                if (childofchildnode.Name.Equals(DataProcessingBlocks.QBInventoryAdjustmentList.TxnLineID.ToString()))
                                {
                                    lstTxnLineId.Add(childofchildnode.InnerText);
                                }
                            }
                        }
                    }
                }
                else { return null; }
            }
            return lstTxnLineId;
        }
        /// <summary>
        /// Returns the raw XML stored by whichever parse or line-ID call ran last; it stays empty
        /// until one has stored something.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        #endregion
    }
}
