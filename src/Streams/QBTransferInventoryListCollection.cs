/*
 * Turns QuickBooks TransferInventoryQueryRq responses into QBTransferInventoryList records and
 * keeps them in this collection itself. Every public populate method first asks a
 * QBCommonUtilities helper for the raw response text, filtered by date, by reference number, by
 * both, or not at all. Each method then loads that text into an XmlDocument and turns each
 * TransferInventoryRet element into one record. Header fields are copied as text. Each
 * TransferInventoryLineRet child fills the next index of the per-line fields, after
 * checkNullEntries has set to null the slots whose elements are missing. No populate method clears
 * the collection, so records pile up across calls, while XmlFileData keeps only the latest
 * response text that loaded. Parsing reads the importer form's background worker and stops adding
 * records once cancellation is pending.
 */
using DataProcessingBlocks;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;

namespace Streams
{
    /// <summary>
    /// The collection is both the store for parsed records and the value every populate method
    /// returns, so a caller gets this same instance back rather than a new list, and later calls
    /// keep adding to the records it already holds.
    /// </summary>
    public class QBTransferInventoryListCollection : Collection<QBTransferInventoryList>
    {
        /// <summary>
        /// Holds the raw text of the latest response that XmlDocument.LoadXml accepted. It starts
        /// empty. An empty response leaves it as it was, and so does a null response in the
        /// overloads that screen for null. Each load replaces the text rather than appending to it,
        /// so after two populate calls it describes only the second call's response, even though
        /// the collection still holds records from both.
        /// </summary>
        private string XmlFileData = string.Empty;
        #region Public Methods
        /// <summary>
        /// Date-range query whose upper bound is passed as text to GetListFromQuickBookByDate.
        /// Neither bound is checked here; both go to the helper as given. An empty or null response
        /// returns this collection unchanged. Otherwise one record is appended for each
        /// TransferInventoryRet element in the response.
        /// </summary>
        public Collection<QBTransferInventoryList> PopulateTransferInventoryList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // The request name chooses the query type. The parse below only looks for
            // TransferInventoryRet elements, so a response without them adds no records but still
            // replaces XmlFileData.
            string QBTransferInventoryData = QBCommonUtilities.GetListFromQuickBookByDate("TransferInventoryQueryRq", QBFileName, FromDate, ToDate);
            XmlDocument pXmlDoc = new XmlDocument();
            // Both the empty string and null count as "no data". The method returns before
            // LoadXml, so XmlFileData and the collection stay exactly as the previous call left
            // them.
            if (QBTransferInventoryData == string.Empty || QBTransferInventoryData == null)
            {
                return this;
            }
            // LoadXml throws XmlException on a malformed string, which leaves this method before
            // any record is added or XmlFileData changes.
            pXmlDoc.LoadXml(QBTransferInventoryData);
            // The assignment comes after LoadXml in every overload, so GetXmlFileData only ever
            // returns text that parsed as XML.
            XmlFileData = QBTransferInventoryData;
            // The worker is looked up by form name. Application.OpenForms returns null for a name
            // with no open form, so this needs the importer form to be open. The worker is only
            // read for CancellationPending; this class never starts it, cancels it or reports
            // progress through it.
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            // GetElementsByTagName matches elements at any depth and returns them in document
            // order. For example, a response holding three TransferInventoryRet elements appends
            // three records in that order, whatever wrapper elements surround them.
            foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
            {
                // Cancellation is checked once per transaction, not per line. After it turns
                // pending, the loop keeps walking the remaining elements but skips each one.
                // Records already added stay, and the method returns normally with a partial
                // collection and no sign that it stopped early.
                if (!bWorker.CancellationPending)
                {
                    // i is the line index shared by all per-line fields of this record. It starts
                    // at 0 for every transaction, so line numbering never carries over from the
                    // previous record.
                    int i = 0;
                    // A new object for each transaction keeps header and line values from one
                    // record out of the next.
                    QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                    // Children are matched by exact element name through a chain of separate ifs.
                    // An unknown element matches none of them and is ignored. A header element
                    // that appears twice is copied twice, and the later copy wins.
                    foreach (XmlNode pSubNode in pNode.ChildNodes)
                    {

                        // Header values are stored as the element's raw InnerText with no parsing
                        // or trimming. TxnDate therefore stays in whatever text format the
                        // response uses.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                            pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                            pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                            pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                            pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                        // Only the ListID and FullName children of the source site reference are
                        // read; any other child is ignored. If the reference is missing, both
                        // fields keep the values the new object started with.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                        {
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                    pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                    pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                            }
                        }

                        // Same handling as the source site above, written to the destination-site
                        // fields.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                        {
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                    pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                    pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                            }
                        }

                        // Each line element goes through three steps in turn: checkNullEntries,
                        // the fill loop, then i++. For example, two line elements fill index 0 and
                        // then index 1, leaving i at 2. Header elements placed between the lines
                        // do not move the index.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                        {
                            // The object is passed by ref, but checkNullEntries only writes into
                            // its per-line slots at index i and never replaces the object itself.
                            checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                    pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                // Only FullName is kept from the item reference; a ListID inside
                                // it is not read. If ItemRef is present but has no FullName, this
                                // slot is not written here, and checkNullEntries did not null it
                                // either, because it only tests for the ItemRef wrapper.
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }

                                // The line-level location references use their own element names,
                                // separate from the header's site references, and fill the
                                // per-line site name slots rather than the header fields.
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }

                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }
                                // Serial number, lot number and quantity are direct text children
                                // of the line and are stored as strings, so a quantity such as "5"
                                // or "2.50" is not converted to a number.
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                    pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                    pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                // The QuantityTransferred element is written to the
                                // QuantityToTransfer field. checkNullEntries follows the same
                                // pairing when it nulls that slot.
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                    pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                            }
                            // The index moves on only after a line element, so the per-line slots
                            // stay packed. A record with no lines leaves i at 0 and writes no
                            // per-line slot at all.
                            i++;
                        }

                        // Memo is a header field. It is recognised anywhere among the record's
                        // children, whether it comes before or after the lines.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                            pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                    }
                    // The record is added even if none of its children matched, so a
                    // TransferInventoryRet with unfamiliar content still yields one record,
                    // holding only the object's starting values.
                    Add(pItemPurchaseOrderList);
                }
            }
            // Returns the same instance that was filled, so the returned reference and this
            // collection are one object.
            return this;
        }



        /// <summary>
        /// Sets to null each per-line slot at index count whose source element is missing from this
        /// line element. The path "./" + name matches direct children only, so an element nested
        /// deeper does not count as present. Presence is tested on the wrapper element itself, not
        /// on the FullName inside it. Seven elements are checked, one for each per-line field that
        /// the fill loops write.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref QBTransferInventoryList transfer, int count)
        {
            // A line with no TxnLineID child ends up with null at this index instead of any value
            // the slot held before.
            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.TxnLineID.ToString()) == null)
            {
                transfer.TxnLineID[count] = null;
            }

            // An ItemRef that exists but has no FullName passes this test, so its slot is neither
            // nulled here nor filled by the caller's loop.
            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.ItemRef.ToString()) == null)
            {
                transfer.ItemRefFullName[count] = null;
            }

            // Only the location-reference name is tested here. The refnum-only overload also fills
            // this slot from a FromInventorySiteRef inside the line, and a line that has only that
            // element still gets null here first, before its fill loop writes the name.
            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()) == null)
            {
                transfer.FromInventorySiteLineRefFullName[count] = null;
            }

            // Same as the source location: only the location-reference name is tested, not a
            // ToInventorySiteRef inside the line.
            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()) == null)
            {
                transfer.ToInventorySiteLineRefFullName[count] = null;
            }

            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.SerialNumber.ToString()) == null)
            {
                transfer.SerialNumber[count] = null;
            }

            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.LotNumber.ToString()) == null)
            {
                transfer.LotNumber[count] = null;
            }

            // The element tested is QuantityTransferred, while the field cleared is
            // QuantityToTransfer, matching how the fill loop maps that element.
            if (node.SelectSingleNode("./" + QBXmlTransferInventoryList.QuantityTransferred.ToString()) == null)
            {
                transfer.QuantityToTransfer[count] = null;
            }
        }

        /// <summary>
        /// Date-range query with both bounds as DateTime, sent through GetListFromQuickBook.
        /// Parsing matches the text-bound overload, and an empty response also returns this
        /// collection unchanged.
        /// </summary>
        public Collection<QBTransferInventoryList> PopulateTransferInventoryList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The helper here is GetListFromQuickBook with two DateTime bounds, not the ByDate
            // helper the text-bound overload uses. The request name is the same, so both overloads
            // return the same kind of TransferInventoryRet data.
            string QBTransferInventoryData = QBCommonUtilities.GetListFromQuickBook("TransferInventoryQueryRq", QBFileName, FromDate, ToDate);
            XmlDocument pXmlDoc = new XmlDocument();
            if (QBTransferInventoryData == string.Empty || QBTransferInventoryData == null)
            {
                return this;
            }
            // A malformed response throws XmlException here and leaves XmlFileData as it was.
            pXmlDoc.LoadXml(QBTransferInventoryData);
            XmlFileData = QBTransferInventoryData;
            // As in the text-bound overload, the worker is read after XmlFileData is set. If the
            // form lookup fails, the new response text is already stored even though no records
            // are added.
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;

            foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
            {
                // Records parsed before cancellation remain in the collection. Nothing is rolled
                // back.
                if (!bWorker.CancellationPending)
                {
                    QBTransferInventoryList pInvoiceList = new QBTransferInventoryList();
                    // The line index starts again at 0 for each transaction here as well; per-line
                    // slots are local to each record.
                    int i = 0;
                    foreach (XmlNode pSubNode in pNode.ChildNodes)
                    {
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                            pInvoiceList.TxnID = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                            pInvoiceList.TxnNumber = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                            pInvoiceList.TxnDate = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                            pInvoiceList.RefNumber = pSubNode.InnerText;
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                        {
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                    pInvoiceList.FromInventorySiteRefListID = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                    pInvoiceList.FromInventorySiteRefFullName = pChildNode.InnerText;
                            }
                        }

                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                        {
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                    pInvoiceList.ToInventorySiteRefListID = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                    pInvoiceList.ToInventorySiteRefFullName = pChildNode.InnerText;
                            }
                        }

                        // The line-handling order is the same as in the text-bound overload: null
                        // the absent slots, fill the present ones, then move the index on.
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                        {
                            checkNullEntries(pSubNode, ref pInvoiceList, i);
                            foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                            {
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                    pInvoiceList.TxnLineID[i] = pChildNode.InnerText;

                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pInvoiceList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }

                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pInvoiceList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }

                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                {
                                    foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                    {
                                        if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                            pInvoiceList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                    }
                                }

                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                    pInvoiceList.SerialNumber[i] = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                    pInvoiceList.LotNumber[i] = pChildNode.InnerText;
                                if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                    pInvoiceList.QuantityToTransfer[i] = pChildNode.InnerText;
                            }
                            i++;
                        }
                        if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                            pInvoiceList.Memo = pSubNode.InnerText;
                    }
                    // Appended even when empty, which keeps the record count equal to the number
                    // of TransferInventoryRet elements processed before any cancellation.
                    Add(pInvoiceList);
                }
            }
            return this;
        }

        /// <summary>
        /// Returns the response text from the most recent successful load by any overload, or the
        /// empty string if none has loaded yet. It is not rebuilt from the records, so it can cover
        /// fewer records than the collection holds when populate methods have been called more than
        /// once.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }


        /// <summary>
        /// Date-range query through ModifiedGetListFromQuickBook, with a DateTime lower bound and a
        /// text upper bound. Its parse matches the other overloads, but its order differs: the
        /// importer form's worker is looked up before the response is checked, so the form must be
        /// open even when the response turns out to be empty.
        /// </summary>
        public Collection<QBTransferInventoryList> ModifiedPopulateTransferInventoryList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string QBTransferInventoryData = string.Empty;

            // The response text comes only from this helper; no request is sent from within this
            // class.
            QBTransferInventoryData = QBCommonUtilities.ModifiedGetListFromQuickBook("TransferInventoryQueryRq", QBFileName, FromDate, ToDate);
            // The form lookup happens before the empty check, unlike the first two overloads, so
            // it runs on every call.
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument pXmlDoc = new XmlDocument();
            string qbXmlversion = string.Empty;
            string lang = RegionInfo.CurrentRegion.DisplayName;
            // Only the empty string is screened out here. The first two overloads also test for
            // null before calling LoadXml.
            if (QBTransferInventoryData != string.Empty)
            {
                pXmlDoc.LoadXml(QBTransferInventoryData);
                // Replaced only when the response was not empty and LoadXml accepted it.
                XmlFileData = QBTransferInventoryData;
                // Parsing from here on follows the same element-name mapping as the first
                // overload, including the per-transaction line index and the skip-on-cancel
                // behaviour.
                foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
                {
                    if (!bWorker.CancellationPending)
                    {
                        QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                        int i = 0;
                        foreach (XmlNode pSubNode in pNode.ChildNodes)
                        {

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                                pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                                pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                                pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                                pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                            {
                                // The slots at index i are nulled before the fill loop, so a line
                                // missing, say, its serial number still gets an explicit null at
                                // that index.
                                checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                        pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                        pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                        pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                        pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                                }
                                // Moving the index on after each line keeps line k of a
                                // transaction at index k-1 in every per-line field.
                                i++;
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                                pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                        }

                        // One record per processed TransferInventoryRet, added whether or not it
                        // had any line elements.
                        Add(pItemPurchaseOrderList);
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Query through ModifiedGetListFromQuickBook that passes both the date bounds and the
        /// reference-number bounds. How those filters combine is up to the helper, not this method.
        /// The empty check, parse and append behave like the ModifiedGetListFromQuickBook overload
        /// above.
        /// </summary>
        public Collection<QBTransferInventoryList> ModifiedPopulateTransferInventoryList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string QBTransferInventoryData = string.Empty;

            // All four filter values go to the helper unchanged; none is checked here, including a
            // reversed or empty range.
            QBTransferInventoryData = QBCommonUtilities.ModifiedGetListFromQuickBook("TransferInventoryQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument pXmlDoc = new XmlDocument();
            string qbXmlversion = string.Empty;
            string lang = RegionInfo.CurrentRegion.DisplayName;
            // Only the empty string is skipped here as well; a non-empty response that is not XML
            // throws from LoadXml before any record from it is added.
            if (QBTransferInventoryData != string.Empty)
            {
                pXmlDoc.LoadXml(QBTransferInventoryData);
                XmlFileData = QBTransferInventoryData;
                foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
                {
                    // The same worker flag is read for every transaction, so cancelling mid-parse
                    // leaves the records added before that point.
                    if (!bWorker.CancellationPending)
                    {
                        QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                        int i = 0;
                        foreach (XmlNode pSubNode in pNode.ChildNodes)
                        {

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                                pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                                pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                                pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                                pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                            {
                                // Each line's slots are prepared at its own index, so nulls from
                                // one line never land on another line's index.
                                checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                        pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                        pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                        pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                        pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                                }
                                i++;
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                                pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                        }

                        // Appended to whatever earlier calls already left in the collection;
                        // nothing removes duplicates if the same transaction is fetched twice.
                        Add(pItemPurchaseOrderList);
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Reference-number range query with no date bounds, sent through GetListFromQuickBook. Its
        /// line parse has two extra branches that the other overloads lack: a FromInventorySiteRef
        /// or ToInventorySiteRef found inside a line also fills the per-line site name slots.
        /// </summary>
        public Collection<QBTransferInventoryList> PopulateTransferInventoryList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string QBTransferInventoryData = string.Empty;

            // Both refnum bounds go to the helper as given.
            QBTransferInventoryData = QBCommonUtilities.GetListFromQuickBook("TransferInventoryQueryRq", QBFileName, FromRefnum, ToRefnum);
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument pXmlDoc = new XmlDocument();
            string qbXmlversion = string.Empty;
            string lang = RegionInfo.CurrentRegion.DisplayName;
            // Only the empty string is skipped, as in the ModifiedGetListFromQuickBook overloads.
            if (QBTransferInventoryData != string.Empty)
            {
                pXmlDoc.LoadXml(QBTransferInventoryData);
                XmlFileData = QBTransferInventoryData;
                foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
                {
                    if (!bWorker.CancellationPending)
                    {
                        QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                        int i = 0;
                        foreach (XmlNode pSubNode in pNode.ChildNodes)
                        {

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                                pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                                pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                                pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                                pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                            {
                                // checkNullEntries looks only at the location-reference names, so
                                // a line that carries only the site-ref form first gets null at
                                // this index, and then the branches below fill it.
                                checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                        pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    // Inside a line, a FromInventorySiteRef child also writes its
                                    // FullName into the per-line source slot. The header branch
                                    // above is not involved, because it only sees direct children
                                    // of the transaction element.
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    // Likewise, a ToInventorySiteRef inside a line fills the
                                    // per-line destination slot.
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    // This branch writes the same slot as the site-ref branch
                                    // above. When a line carries both elements, the one that comes
                                    // later among the line's children wins. For example, a site
                                    // ref named "A" followed by a location ref named "B" leaves
                                    // "B" in the slot.
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    // Same later-wins rule for the destination slot.
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                        pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                        pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                        pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                                }
                                // The index moves on once per line, however many of the site and
                                // location branches matched inside it.
                                i++;
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                                pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                        }

                        // Each transaction is still added as a single record, whatever mix of site
                        // and location references its lines used.
                        Add(pItemPurchaseOrderList);
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Unfiltered query that fetches every transfer the helper returns. It uses the same parse
        /// as the date-range overloads and appends one record per TransferInventoryRet. With a
        /// large response, the cancellation check is the only way parsing stops early.
        /// </summary>
        public Collection<QBTransferInventoryList> PopulateTransferInventoryList(string QBFileName)
        {
            string QBTransferInventoryData = string.Empty;

            // The only input is the file name, so the size of the result depends entirely on what
            // the helper returns.
            QBTransferInventoryData = QBCommonUtilities.GetListFromQuickBook("TransferInventoryQueryRq", QBFileName);
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument pXmlDoc = new XmlDocument();
            string qbXmlversion = string.Empty;
            string lang = RegionInfo.CurrentRegion.DisplayName;
            // Empty responses return this collection unchanged, with XmlFileData left as it was.
            if (QBTransferInventoryData != string.Empty)
            {
                pXmlDoc.LoadXml(QBTransferInventoryData);
                XmlFileData = QBTransferInventoryData;
                foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
                {
                    // With no filter, cancellation is the way to stop adding records from a long
                    // response; any records already added stay.
                    if (!bWorker.CancellationPending)
                    {
                        QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                        int i = 0;
                        foreach (XmlNode pSubNode in pNode.ChildNodes)
                        {

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                                pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                                pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                                pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                                pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                            {
                                // Per-line slots for this transaction are prepared at index i
                                // before the fill loop below writes them.
                                checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                        pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                        pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                        pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                        pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                                }
                                i++;
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                                pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                        }

                        // Appends to the existing contents, so calling this after a filtered
                        // overload leaves records from both calls in the collection.
                        Add(pItemPurchaseOrderList);
                    }
                }
            }

            return this;
        }

        /// <summary>
        /// Query through GetListFromQuickBook that passes both date and reference-number bounds.
        /// Unlike the ModifiedGetListFromQuickBook overload with the same parameters, it uses the
        /// plain helper. The parse and the empty-string check match the overloads above.
        /// </summary>
        public Collection<QBTransferInventoryList> PopulateTransferInventoryList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string QBTransferInventoryData = string.Empty;

            // All five arguments go to the helper unchanged; the method only reacts to whether the
            // returned text is empty.
            QBTransferInventoryData = QBCommonUtilities.GetListFromQuickBook("TransferInventoryQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            BackgroundWorker bWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument pXmlDoc = new XmlDocument();
            string qbXmlversion = string.Empty;
            string lang = RegionInfo.CurrentRegion.DisplayName;
            if (QBTransferInventoryData != string.Empty)
            {
                // LoadXml runs before XmlFileData is assigned, so a response that fails to parse
                // leaves the previous text in place.
                pXmlDoc.LoadXml(QBTransferInventoryData);
                XmlFileData = QBTransferInventoryData;
                foreach (XmlNode pNode in pXmlDoc.GetElementsByTagName(QBXmlTransferInventoryList.TransferInventoryRet.ToString()))
                {
                    // Records from transactions reached before cancellation stay in the collection
                    // when the method returns.
                    if (!bWorker.CancellationPending)
                    {
                        QBTransferInventoryList pItemPurchaseOrderList = new QBTransferInventoryList();
                        int i = 0;
                        foreach (XmlNode pSubNode in pNode.ChildNodes)
                        {

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnID.ToString()))
                                pItemPurchaseOrderList.TxnID = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnNumber.ToString()))
                                pItemPurchaseOrderList.TxnNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TxnDate.ToString()))
                                pItemPurchaseOrderList.TxnDate = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.RefNumber.ToString()))
                                pItemPurchaseOrderList.RefNumber = pSubNode.InnerText;
                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.FromInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteRef.ToString()))
                            {
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ListID.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefListID = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                        pItemPurchaseOrderList.ToInventorySiteRefFullName = pChildNode.InnerText;
                                }
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.TransferInventoryLineRet.ToString()))
                            {
                                // The slot preparation and the fill loop both use index i, so they
                                // always address the same line.
                                checkNullEntries(pSubNode, ref pItemPurchaseOrderList, i);
                                foreach (XmlNode pChildNode in pSubNode.ChildNodes)
                                {
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.TxnLineID.ToString()))
                                        pItemPurchaseOrderList.TxnLineID[i] = pChildNode.InnerText;

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ItemRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.FromInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.FromInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.ToInventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode pChildofChildNode in pChildNode.ChildNodes)
                                        {
                                            if (pChildofChildNode.Name.Equals(QBXmlTransferInventoryList.FullName.ToString()))
                                                pItemPurchaseOrderList.ToInventorySiteLineRefFullName[i] = pChildofChildNode.InnerText;
                                        }
                                    }

                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.SerialNumber.ToString()))
                                        pItemPurchaseOrderList.SerialNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.LotNumber.ToString()))
                                        pItemPurchaseOrderList.LotNumber[i] = pChildNode.InnerText;
                                    if (pChildNode.Name.Equals(QBXmlTransferInventoryList.QuantityTransferred.ToString()))
                                        pItemPurchaseOrderList.QuantityToTransfer[i] = pChildNode.InnerText;
                                }
                                // After the last line, i equals the number of line elements in the
                                // transaction, for example 3 for a three-line transfer.
                                i++;
                            }

                            if (pSubNode.Name.Equals(QBXmlTransferInventoryList.Memo.ToString()))
                                pItemPurchaseOrderList.Memo = pSubNode.InnerText;
                        }

                        // Appended only while no cancellation is pending; the record count
                        // therefore matches the number of transactions processed.
                        Add(pItemPurchaseOrderList);
                    }
                }
            }

            // The returned reference is this collection, now holding every record added by this
            // call and by any earlier ones.
            return this;
        }
        #endregion
    }
}
