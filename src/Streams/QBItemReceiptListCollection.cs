/*
 * Fetches item receipts from QuickBooks as an ItemReceiptQueryRq response and turns them into
 * ItemReceiptList objects held in this collection, or into plain lists of transaction and line
 * IDs. Every Populate and ModifiedPopulate overload calls one QBCommonUtilities query helper for
 * the raw XML, passes it to GetItemReceiptValueFromXML, and returns this same collection. That
 * parser walks each ItemReceiptRet and copies header values into scalar properties and expense,
 * item and group line values into parallel lists. The check helpers pad missing line fields with
 * null so that index k in each list refers to the same line. XmlFileData keeps the most recent raw
 * response for GetXmlFileData, and every parsing loop needs the open TransactionImporter form,
 * whose background worker it polls for cancellation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;

namespace Streams
{
    /// <summary>
    /// Each call to a Populate method appends new receipts to the items already held, because
    /// nothing here clears the collection, so a second call on the same instance accumulates both
    /// result sets.
    /// </summary>
    public class QBItemReceiptListCollection : Collection<ItemReceiptList>
    {
        private int i;
        private QBItemDetails itemList;

        /// <summary>
        /// Raw XML of the latest query or parse. It stays empty until one of the fetching methods
        /// stores a response, and GetAllItemReceiptList only overwrites it when the response is
        /// non-empty.
        /// </summary>
        private string XmlFileData = string.Empty;

        /// <summary>
        /// to get all item receipt list from QB Function will execute
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public List<string> GetAllItemReceiptList(string QBFileName)
        {
            // Runs the unfiltered ItemReceiptQueryRq against the given company file and gets back
            // the whole response as one XML string.
            string itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName);
            List<string> txnIDList = new List<string>();

            XmlDocument xmlDoc = new XmlDocument();
            // An empty or null response returns the empty list at once, before any XML is loaded
            // and before the importer form is looked up.
            if (itemReceiptXmlList == string.Empty || itemReceiptXmlList == null)
            {
                return txnIDList;
            }
            // LoadXml throws on text that is not well-formed XML, and that exception leaves this
            // method unhandled.
            xmlDoc.LoadXml(itemReceiptXmlList);
            // The raw response is kept before parsing, so GetXmlFileData afterwards returns
            // exactly what was queried here.
            XmlFileData = itemReceiptXmlList;
            // Requires the TransactionImporter form to be open: its loader worker is read from
            // Application.OpenForms and cast, so a missing or differently typed form stops the
            // method here.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter) Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // GetElementsByTagName matches ItemReceiptRet elements at any depth, in document
            // order, which gives the order of the returned IDs.
            foreach (XmlNode node in xmlDoc.GetElementsByTagName(QBItemReceiptList.ItemReceiptRet.ToString()))
            {
                // Once cancellation is requested, each remaining receipt is skipped rather than
                // the loop being broken, so the method still runs to the end and returns only the
                // IDs gathered so far.
                if (bw.CancellationPending) continue;
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // Only direct children of the receipt element are compared, so TxnID values
                    // nested inside line or linked-transaction elements are not collected.
                    if (childNode.Name.Equals(QBVehiclemileageList.TxnID.ToString()))
                    {
                        // The Contains check keeps the first occurrence of each ID and drops
                        // repeats. For three receipts whose IDs are A, B and A, the list returned
                        // is A and B.
                        if (!txnIDList.Contains(childNode.InnerText))
                            txnIDList.Add(childNode.InnerText);
                    }
                }
            }
            // Holds the distinct receipt TxnIDs in the order they appear in the response, or is
            // empty when nothing came back.
            return txnIDList;
        }

        /// <summary>
        /// to get Item receipt data from XML file.
        /// </summary>
        /// <param name="receiptXmlList"></param>
        public void GetItemReceiptValueFromXML(string receiptXmlList)
        {
            // Parses one ItemReceiptQueryRq response and adds one ItemReceiptList per
            // ItemReceiptRet to this collection. An empty string loads nothing and adds nothing,
            // but still resets XmlFileData to empty.
            XmlDocument xmlDoc = new XmlDocument();
            if (receiptXmlList != string.Empty)
                xmlDoc.LoadXml(receiptXmlList);
            // Stored even when the input is empty, so a parse of an empty response clears whatever
            // XML an earlier call left behind.
            XmlFileData = receiptXmlList;

            //Support for date format (DD-MM-YYYY).
            string CurrentCultureName = string.Empty;
            // The region's display name chooses the date format further down. Only the exact text
            // "United States" selects month-first output.
            CurrentCultureName = RegionInfo.CurrentRegion.DisplayName;
            // Requires the TransactionImporter form to be open, for the same reason as in
            // GetAllItemReceiptList; the worker is polled once per receipt.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;//backgroundWorkerQBItemLoader
            // Receipt elements are found at any depth. With an empty input the document has no
            // elements, so the list is empty and the guard below skips the loop as well.
            XmlNodeList nodeList = xmlDoc.GetElementsByTagName(QBItemReceiptList.ItemReceiptRet.ToString());
            if (receiptXmlList != string.Empty)
            {
                foreach (XmlNode childNode in nodeList)
                {

                    // A pending cancellation skips every remaining receipt without adding it, so
                    // the collection keeps only the receipts finished before the request.
                    if (bw.CancellationPending) continue;
                    // These counters are local to one receipt and start again at zero for each
                    // ItemReceiptRet.
                    int expRetCnt = 0;
                    int itemRetCnt = 0;
                    int groupLineRetCnt = 0;
                    // A fresh object per receipt, so its line lists start empty and only ever hold
                    // lines of this one receipt.
                    ItemReceiptList itemReceiptList = new ItemReceiptList();
                    // Each direct child of the receipt is tested against every element name in
                    // turn; a child that matches none of them is ignored.
                    foreach (XmlNode node in childNode.ChildNodes)
                    {
                        if (node.Name.Equals(QBItemReceiptList.TxnID.ToString()))
                        {
                            itemReceiptList.TxnID = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.TxnNumber.ToString()))
                        {
                            itemReceiptList.TxnNumber = node.InnerText;
                        }
                        // Convert.ToDateTime reads the text with the current culture. If it
                        // cannot, the catch below keeps the raw text, so TxnDate is always set
                        // when the element exists.
                        if (node.Name.Equals(QBItemReceiptList.TxnDate.ToString()))
                        {
                            //Support for date format (DD-MM-YYYY).
                            try
                            {
                                DateTime txnDate = Convert.ToDateTime(node.InnerText);
                                // Month-first output for the United States and day-first for every
                                // other region. In both patterns the slash is the culture's date
                                // separator, so the separator printed can differ by machine.
                                if (CurrentCultureName == "United States")
                                {
                                    itemReceiptList.TxnDate = txnDate.ToString("MM/dd/yyyy");
                                }
                                else
                                {
                                    itemReceiptList.TxnDate = txnDate.ToString("dd/MM/yyyy");
                                }
                            }
                            catch
                            {
                                // An unparseable date is stored as it came from QuickBooks instead
                                // of failing the receipt.
                                itemReceiptList.TxnDate = node.InnerText;
                            }
                        }
                        // Reference elements are read through their FullName child only. A
                        // reference that has no FullName child leaves the property unchanged.
                        if (node.Name.Equals(QBItemReceiptList.VendorRef.ToString()))
                        {
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                if (childNode1.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                {
                                    itemReceiptList.VenderRefFullName = childNode1.InnerText;
                                }
                            }
                        }
                        if (node.Name.Equals(QBItemReceiptList.APAccountRef.ToString()))
                        {
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                if (childNode1.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                {
                                    itemReceiptList.APAccountRefFullName = childNode1.InnerText;
                                }
                            }
                        }
                        if (node.Name.Equals(QBItemReceiptList.LiabilityAccountRef.ToString()))
                        {
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                if (childNode1.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                {
                                    itemReceiptList.LiabilityAccountRefFullName = childNode1.InnerText;
                                }
                            }
                        }
                        // Amount fields in the header are kept as the exact text from the
                        // response, with no numeric conversion, unlike the line amounts further
                        // down.
                        if (node.Name.Equals(QBItemReceiptList.TotalAmount.ToString()))
                        {
                            itemReceiptList.TotalAmount = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.CurrencyRef.ToString()))
                        {
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                if (childNode1.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                {
                                    itemReceiptList.CurrencyRefFullName = childNode1.InnerText;
                                }
                            }
                        }
                        // Exchange rate and home-currency total are copied as text too, so they
                        // are set only for receipts whose response contains them.
                        if (node.Name.Equals(QBItemReceiptList.ExchangeRate.ToString()))
                        {
                            itemReceiptList.ExchangeRate = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.TotalAmountInHomeCurrency.ToString()))
                        {
                            itemReceiptList.TotalAmountInHomeCurrency = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.RefNumber.ToString()))
                        {
                            itemReceiptList.RefNumber = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.Memo.ToString()))
                        {
                            itemReceiptList.Memo = node.InnerText;
                        }
                        if (node.Name.Equals(QBItemReceiptList.ExternalGUID.ToString()))
                        {
                            itemReceiptList.ExternalGUID = node.InnerText;
                        }
                        // All linked-transaction values land in single scalar properties. When a
                        // receipt has several LinkedTxn elements, each one overwrites the
                        // previous, so the values of the last one remain.
                        if (node.Name.Equals(QBItemReceiptList.LinkedTxn.ToString()))
                        {
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnID.ToString()))
                                {
                                    itemReceiptList.LinkedTxnTxnID = childNode1.InnerText;
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnDate.ToString()))
                                {
                                    //Support for date format (DD-MM-YYYY).
                                    try
                                    {
                                        // The same culture-dependent parse and fallback as the
                                        // receipt's own TxnDate, applied to the linked
                                        // transaction's date.
                                        DateTime linkedTxnTxnDate = Convert.ToDateTime(childNode1.InnerText);
                                        if (CurrentCultureName == "United States")
                                        {
                                            itemReceiptList.LinkedTxnTxnDate = linkedTxnTxnDate.ToString("MM/dd/yyyy");
                                        }
                                        else
                                        {
                                            itemReceiptList.LinkedTxnTxnDate = linkedTxnTxnDate.ToString("dd/MM/yyyy");
                                        }
                                    }
                                    catch
                                    {
                                        itemReceiptList.LinkedTxnTxnDate = childNode1.InnerText;
                                    }
                                }
                                // The child's TxnType is stored under the linked-transaction
                                // property, since this loop only sees children of LinkedTxn.
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnType.ToString()))//LinkedTxnTxnType
                                {
                                    itemReceiptList.LinkedTxnTxnType = childNode1.InnerText;
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.RefNumber.ToString()))
                                {
                                    itemReceiptList.LinkedTxnRefNumber = childNode1.InnerText;
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.LinkType.ToString()))
                                {
                                    itemReceiptList.LinkedTxnLinkType = childNode1.InnerText;
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.Amount.ToString()))
                                {
                                    itemReceiptList.LinkedTxnAmount = childNode1.InnerText;
                                }
                            }
                        }
                        // Each ExpenseLineRet adds exactly one entry to every expense list, either
                        // its value below or a null from the padding call, provided each element
                        // appears at most once in the line.
                        if (node.Name.Equals(QBItemReceiptList.ExpenseLineRet.ToString()))
                        {
                            // Pads each expense list whose element is absent from this line.
                            // Example: a line with AccountRef and Amount but no Memo gets null in
                            // ExpensesLineMemo, so index k still points to line k in every expense
                            // list.
                            checkExpNullEntries(node, ref itemReceiptList);
                            // The reading loop fills the lists for elements that are present,
                            // which are exactly the ones the padding call skipped.
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                //	<TxnLineID>70faf268-1a7e-4423-a276-f09da20762f6</TxnLineID> 
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                {
                                    itemReceiptList.ExpensesLineTxnLineID.Add(childNode1.InnerText);
                                }
                                // Only the FullName inside AccountRef is kept; the reference's
                                // other children are ignored.
                                if (childNode1.Name.Equals(QBItemReceiptList.AccountRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ExpensesLineAccountRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.Amount.ToString()))
                                {
                                    // Convert.ToDecimal uses the invariant culture and is not
                                    // guarded. A value it cannot parse throws out of the whole
                                    // method, and the receipt being parsed is never added.
                                    itemReceiptList.ExpensesLineAmount.Add(
                                       Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                }
                                // Memo text goes in as is, so an empty Memo element stores an
                                // empty string, not null.
                                if (childNode1.Name.Equals(QBItemReceiptList.Memo.ToString()))
                                {
                                    itemReceiptList.ExpensesLineMemo.Add(childNode1.InnerText);
                                }
                                // Customer, class and sales rep references all follow the same
                                // pattern: one entry per FullName found inside the reference
                                // element.
                                if (childNode1.Name.Equals(QBItemReceiptList.CustomerRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ExpensesLineCustomerRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.ClassRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ExpensesLineClassRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                // Billable status stays as the raw element text.
                                if (childNode1.Name.Equals(QBItemReceiptList.BillableStatus.ToString()))
                                {
                                    itemReceiptList.ExpensesLineBillableStatus.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.SalesRepRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ExpensesLineSalesRepRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }

                                // A line-level DataExtRet adds its name only when the name is
                                // non-empty, and its value and type only when each of those is
                                // non-empty too, so the three DataExt lists can differ in length
                                // when some parts are blank.
                                if (childNode1.Name.Equals(QBItemReceiptList.DataExtRet.ToString()))
                                {
                                    // SelectSingleNode with "./" searches only direct children of
                                    // this DataExtRet.
                                    if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtName").InnerText))
                                    {
                                        itemReceiptList.ExpensesLineDataExtDataExtName.Add(childNode1.SelectSingleNode("./DataExtName").InnerText);
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtValue").InnerText))
                                        {
                                            itemReceiptList.ExpensesLineDataExtDataExtValue.Add(childNode1.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtType").InnerText))
                                        {
                                            itemReceiptList.ExpensesLineDataExtDataExtType.Add(childNode1.SelectSingleNode("./DataExtType").InnerText);
                                        }
                                    }
                                    i++;
                                }
                                expRetCnt++;
                            }
                        }

                        // Item lines use the same padding scheme as expense lines: one entry per
                        // ItemLineRet in each ItemLine list, from either the read value or a null.
                        if (node.Name.Equals(QBItemReceiptList.ItemLineRet.ToString()))
                        {
                            // Adds null to every item-line list whose element is missing from this
                            // line, so lists such as ItemLineDesc and ItemLineCost stay aligned by
                            // line index.
                            checkNullEntries(node, ref itemReceiptList);
                            // Values read here go into the lists the padding call skipped, and
                            // only direct children of the line are examined.
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                //	<TxnLineID>70faf268-1a7e-4423-a276-f09da20762f6</TxnLineID> 
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                {
                                    itemReceiptList.ItemLineTxnLineID.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.ItemRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineItemRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.InventorySiteLocationRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineInventorySiteLocationRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.SerialNumber.ToString()))
                                {
                                    itemReceiptList.ItemLineSerialNumber.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.LotNumber.ToString()))
                                {
                                    itemReceiptList.ItemLineLotNumber.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.Desc.ToString()))
                                {
                                    itemReceiptList.ItemLineDesc.Add(childNode1.InnerText);
                                }
                                // Quantity, cost and amount are converted with the invariant
                                // culture, so the text must use a dot as decimal separator
                                // whatever the machine's culture. For example, "12.50" becomes
                                // 12.50, and an unparseable value throws out of the whole method.
                                if (childNode1.Name.Equals(QBItemReceiptList.Quantity.ToString()))
                                {
                                    itemReceiptList.ItemLineQuantity.Add(
Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.UnitOfMeasure.ToString()))
                                {
                                    itemReceiptList.ItemLineUOM.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.OverrideUOMSetRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineOverrideUOMSetRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                // Cost follows the quantity rule: an invariant-culture decimal,
                                // with null supplied only by the padding when the element is
                                // absent.
                                if (childNode1.Name.Equals(QBItemReceiptList.Cost.ToString()))
                                {
                                    itemReceiptList.ItemLineCost.Add(
Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.Amount.ToString()))
                                {
                                    itemReceiptList.ItemLineAmount.Add(
Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.CustomerRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineCustomerRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.ClassRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineClassRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.BillableStatus.ToString()))
                                {
                                    itemReceiptList.ItemLineBillableStatus.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.SalesRepRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.ItemLineSalesRepRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }




                                if (childNode1.Name.Equals(QBItemReceiptList.DataExtRet.ToString()))
                                {
                                    if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtName").InnerText))
                                    {
                                        itemReceiptList.ItemLineDataExtDataExtName.Add(childNode1.SelectSingleNode("./DataExtName").InnerText);
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtValue").InnerText))
                                        {
                                            itemReceiptList.ItemLineDataExtDataExtValue.Add(childNode1.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        if (!string.IsNullOrEmpty(childNode1.SelectSingleNode("./DataExtType").InnerText))
                                        {
                                            itemReceiptList.ItemLineDataExtDataExtType.Add(childNode1.SelectSingleNode("./DataExtType").InnerText);
                                        }
                                    }
                                    i++;
                                }
                            }
                            itemRetCnt++;
                        }
                        // A group line carries its own header fields plus nested ItemLineRet
                        // elements, and each goes into a separate set of lists.
                        if (node.Name.Equals(QBItemReceiptList.ItemGroupLineRet.ToString()))
                        {
                            // Unlike item and expense lines, the group header fields below get no
                            // padding here, so each GroupLine list grows only for groups that
                            // contain that element.
                            foreach (XmlNode childNode1 in node.ChildNodes)
                            {
                                //	<TxnLineID>70faf268-1a7e-4423-a276-f09da20762f6</TxnLineID> 
                                if (childNode1.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                {
                                    itemReceiptList.GroupLineTxnLineID.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.ItemGroupRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemGroupRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.Desc.ToString()))
                                {
                                    itemReceiptList.GroupLineDesc.Add(childNode1.InnerText);
                                }
                                // The group quantity is kept as text, while the quantities of the
                                // group's nested item lines are converted to decimal.
                                if (childNode1.Name.Equals(QBItemReceiptList.Quantity.ToString()))
                                {
                                    itemReceiptList.GroupLineQuantity.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.UnitOfMeasure.ToString()))
                                {
                                    itemReceiptList.GroupLineUnitOfMeasure.Add(childNode1.InnerText);
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.OverrideUOMSetRef.ToString()))
                                {
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                        {
                                            itemReceiptList.GroupLineOverrideUOMSetRefFullName.Add(childNode2.InnerText);
                                        }
                                    }
                                }
                                if (childNode1.Name.Equals(QBItemReceiptList.TotalAmount.ToString()))
                                {
                                    // The group total is converted to decimal with the invariant
                                    // culture and is unguarded, like the other amounts.
                                    itemReceiptList.GroupLineTotalAmount.Add(
Convert.ToDecimal(childNode1.InnerText, CultureInfo.InvariantCulture));
                                }
                                // Each nested ItemLineRet inside the group feeds the
                                // GroupLineItemLine lists, which are separate from the top-level
                                // ItemLine lists.
                                if (childNode1.Name.Equals(QBItemReceiptList.ItemLineRet.ToString()))
                                {
                                    // Pads the GroupLineItemLine lists for elements this nested
                                    // line lacks, keeping them aligned per nested line across all
                                    // groups of the receipt.
                                    checkGroupLineNullEntries(childNode1, ref itemReceiptList);
                                    // The nested line's fields are read with the same rules as
                                    // top-level item lines, including invariant-culture decimals
                                    // for quantity, cost and amount.
                                    foreach (XmlNode childNode2 in childNode1.ChildNodes)
                                    {
                                        if (childNode2.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineTxnLineID.Add(childNode2.InnerText);
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.ItemRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineItemRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.InventorySiteLocationRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineInventorySiteLocationRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.SerialNumber.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineSerialNumber.Add(childNode2.InnerText);
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.LotNumber.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineLotNumber.Add(childNode2.InnerText);
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.Desc.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineDesc.Add(childNode2.InnerText);
                                        }
                                        // A non-numeric quantity here throws out of the method,
                                        // exactly as for top-level item lines.
                                        if (childNode2.Name.Equals(QBItemReceiptList.Quantity.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineQuantity.Add(
        Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.UnitOfMeasure.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineUOM.Add(childNode2.InnerText);
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.OverrideUOMSetRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineOverrideUOMSetRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.Cost.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineCost.Add(
Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.Amount.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineAmount.Add(
Convert.ToDecimal(childNode2.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.CustomerRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineCustomerRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.ClassRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineClassRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.BillableStatus.ToString()))
                                        {
                                            itemReceiptList.GroupLineItemLineBillableStatus.Add(childNode2.InnerText);
                                        }
                                        if (childNode2.Name.Equals(QBItemReceiptList.SalesRepRef.ToString()))
                                        {
                                            foreach (XmlNode childNode21 in childNode2.ChildNodes)
                                            {
                                                if (childNode21.Name.Equals(QBItemReceiptList.FullName.ToString()))
                                                {
                                                    itemReceiptList.GroupLineItemLineSalesRepRefFullName.Add(childNode21.InnerText);
                                                }
                                            }
                                        }

                                        // DataExt on a nested group item line follows the same
                                        // non-empty rules as the other DataExt blocks.
                                        if (childNode2.Name.Equals(QBItemReceiptList.DataExtRet.ToString()))
                                        {
                                            if (!string.IsNullOrEmpty(childNode2.SelectSingleNode("./DataExtName").InnerText))
                                            {
                                                itemReceiptList.GroupLineItemLineDataExtDataExtName.Add(childNode2.SelectSingleNode("./DataExtName").InnerText);
                                                if (!string.IsNullOrEmpty(childNode2.SelectSingleNode("./DataExtValue").InnerText))
                                                {
                                                    itemReceiptList.GroupLineItemLineDataExtDataExtValue.Add(childNode2.SelectSingleNode("./DataExtValue").InnerText);
                                                }
                                                if (!string.IsNullOrEmpty(childNode2.SelectSingleNode("./DataExtType").InnerText))
                                                {
                                                    itemReceiptList.GroupLineItemLineDataExtDataExtType.Add(childNode2.SelectSingleNode("./DataExtType").InnerText);
                                                }
                                            }
                                            i++;
                                        }
                                    }
                                    groupLineRetCnt++;
                                }
                            }
                        }


                        // A DataExtRet that is a direct child of the receipt feeds the
                        // receipt-level DataExt lists, which are not padded when the element is
                        // absent.
                        if (node.Name.Equals(QBItemReceiptList.DataExtRet.ToString()))
                        {
                            // Value and type are added only after a non-empty name, so a receipt's
                            // DataExtName list can be longer than its value or type list.
                            if (!string.IsNullOrEmpty(node.SelectSingleNode("./DataExtName").InnerText))
                            {
                                itemReceiptList.DataExtName.Add(node.SelectSingleNode("./DataExtName").InnerText);
                                if (!string.IsNullOrEmpty(node.SelectSingleNode("./DataExtValue").InnerText))
                                {
                                    itemReceiptList.DataExtValue.Add(node.SelectSingleNode("./DataExtValue").InnerText);
                                }
                                if (!string.IsNullOrEmpty(node.SelectSingleNode("./DataExtType").InnerText))
                                {
                                    itemReceiptList.DataExtType.Add(node.SelectSingleNode("./DataExtType").InnerText);
                                }
                            }
                            i++;
                        }

                    }
                    // The receipt is added after all its children are read, so a parse exception
                    // in any field means this receipt is not added, while receipts added earlier
                    // in the loop remain.
                    Add(itemReceiptList);
                }
            }

        }

        /// <summary>
        /// to check for null entries in GroupLineRt
        /// </summary>
        /// <param name="childNode"></param>
        /// <param name="itemReceiptList"></param>
        private void checkGroupLineNullEntries(XmlNode childNode, ref ItemReceiptList itemReceiptList)
        {
            // Padding for one nested ItemLineRet inside a group line: for each direct child
            // element that is missing, a null goes to the matching GroupLineItemLine list. It must
            // run once per nested line, so that together with the reading loop each list gains one
            // entry for that line.
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.TxnLineID.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineTxnLineID.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.ItemRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineItemRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.InventorySiteLocationRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineInventorySiteLocationRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.SerialNumber.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineSerialNumber.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.LotNumber.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineLotNumber.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Desc.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineDesc.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Quantity.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineQuantity.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.UnitOfMeasure.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.OverrideUOMSetRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineOverrideUOMSetRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Cost.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineCost.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Amount.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineAmount.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.CustomerRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineCustomerRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.ClassRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineClassRefFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.BillableStatus.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineBillableStatus.Add(null);
            }
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.SalesRepRef.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineSalesRepRefFullName.Add(null);
            }
            // A missing DataExtRet pads all three DataExt lists at once, so name, value and type
            // stay the same length for lines that have no extension data.
            if (childNode.SelectSingleNode("./" + QBItemReceiptList.DataExtRet.ToString()) == null)
            {
                itemReceiptList.GroupLineItemLineDataExtDataExtName.Add(null);
                itemReceiptList.GroupLineItemLineDataExtDataExtValue.Add(null);
                itemReceiptList.GroupLineItemLineDataExtDataExtType.Add(null);
            }
        }

        /// <summary>
        /// to check for null entries in ItemLineRt
        /// </summary>
        /// <param name="node"></param>
        /// <param name="itemReceiptList"></param>
        private void checkNullEntries(XmlNode node, ref ItemReceiptList itemReceiptList)
        {
            // Padding for one top-level ItemLineRet. Only direct children are checked. Example: a
            // line with ItemRef, Quantity and Amount but no Cost adds null to ItemLineCost and to
            // each other list whose element is absent, and nothing to ItemLineItemRefFullName,
            // ItemLineQuantity or ItemLineAmount.
            if (node.SelectSingleNode("./" + QBItemReceiptList.TxnLineID.ToString()) == null)
            {
                itemReceiptList.ItemLineTxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.ItemRef.ToString()) == null)
            {
                itemReceiptList.ItemLineItemRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.InventorySiteLocationRef.ToString()) == null)
            {
                itemReceiptList.ItemLineInventorySiteLocationRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.SerialNumber.ToString()) == null)
            {
                itemReceiptList.ItemLineSerialNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.LotNumber.ToString()) == null)
            {
                itemReceiptList.ItemLineLotNumber.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Desc.ToString()) == null)
            {
                itemReceiptList.ItemLineDesc.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Quantity.ToString()) == null)
            {
                itemReceiptList.ItemLineQuantity.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.UnitOfMeasure.ToString()) == null)
            {
                itemReceiptList.ItemLineUOM.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.OverrideUOMSetRef.ToString()) == null)
            {
                itemReceiptList.ItemLineOverrideUOMSetRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Cost.ToString()) == null)
            {
                itemReceiptList.ItemLineCost.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Amount.ToString()) == null)
            {
                itemReceiptList.ItemLineAmount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.CustomerRef.ToString()) == null)
            {
                itemReceiptList.ItemLineCustomerRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.ClassRef.ToString()) == null)
            {
                itemReceiptList.ItemLineClassRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.BillableStatus.ToString()) == null)
            {
                itemReceiptList.ItemLineBillableStatus.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.SalesRepRef.ToString()) == null)
            {
                itemReceiptList.ItemLineSalesRepRefFullName.Add(null);
            }
            // Name, value and type are padded together when the line has no DataExtRet at all.
            if (node.SelectSingleNode("./" + QBItemReceiptList.DataExtRet.ToString()) == null)
            {
                itemReceiptList.ItemLineDataExtDataExtName.Add(null);
                itemReceiptList.ItemLineDataExtDataExtValue.Add(null);
                itemReceiptList.ItemLineDataExtDataExtType.Add(null);
            }
        }


        private void checkExpNullEntries(XmlNode node, ref ItemReceiptList itemReceiptList)
        {
            // Padding for one ExpenseLineRet, covering the nine fields the expense loop reads.
            // Every missing direct child adds a null to its list, and a present child adds nothing
            // here, because the reading loop supplies that value.
            if (node.SelectSingleNode("./" + QBItemReceiptList.TxnLineID.ToString()) == null)
            {
                itemReceiptList.ExpensesLineTxnLineID.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.AccountRef.ToString()) == null)
            {
                itemReceiptList.ExpensesLineAccountRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Amount.ToString()) == null)
            {
                itemReceiptList.ExpensesLineAmount.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.Memo.ToString()) == null)
            {
                itemReceiptList.ExpensesLineMemo.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.CustomerRef.ToString()) == null)
            {
                itemReceiptList.ExpensesLineCustomerRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.ClassRef.ToString()) == null)
            {
                itemReceiptList.ExpensesLineClassRefFullName.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.BillableStatus.ToString()) == null)
            {
                itemReceiptList.ExpensesLineBillableStatus.Add(null);
            }
            if (node.SelectSingleNode("./" + QBItemReceiptList.SalesRepRef.ToString()) == null)
            {
                itemReceiptList.ExpensesLineSalesRepRefFullName.Add(null);
            }
            // All three expense DataExt lists receive a null when the line has no DataExtRet.
            if (node.SelectSingleNode("./" + QBItemReceiptList.DataExtRet.ToString()) == null)
            {
                itemReceiptList.ExpensesLineDataExtDataExtName.Add(null);
                itemReceiptList.ExpensesLineDataExtDataExtValue.Add(null);
                itemReceiptList.ExpensesLineDataExtDataExtType.Add(null);
            }
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Queries receipts in the given date range, parses them into this collection and
            // returns it. The returned object is this instance, not a copy.
            string itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }
        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName)
        {
            // Queries every item receipt with no filter. An empty response leaves the collection
            // as it was but clears XmlFileData.
            string itemReceiptXmlList = string.Empty;

            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>        
        /// <returns></returns>
        public Collection<ItemReceiptList> ModifiedPopulateItemReceiptList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter, bool flag)
        {
            string itemReceiptXmlList = string.Empty;
            // The modified query takes the end of the range as a string, not a DateTime. It passes
            // the entity filter on, while the boolean argument is not used by this body.
            itemReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>        
        /// <returns></returns>
        public Collection<ItemReceiptList> ModifiedPopulateItemReceiptList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string itemReceiptXmlList = string.Empty;
            // The same modified date query without an entity filter.
            itemReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }


        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string itemReceiptXmlList = string.Empty;

            // Queries receipts limited only by the entity filter list, with no date or
            // reference-number range.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("ItemReceiptQueryRq", QBFileName, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            string itemReceiptXmlList = string.Empty;

            // Combines the date range, the reference-number range and the entity filter in one
            // query.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string itemReceiptXmlList = string.Empty;

            // Date and reference-number ranges together, with no entity filter.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }



        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter, bool flag)
        {
            string itemReceiptXmlList = string.Empty;

            // Date range plus entity filter.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            string itemReceiptXmlList = string.Empty;

            // Reference-number range plus entity filter.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromRefnum"></param>
        /// <param name="ToRefnum"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> PopulateItemReceiptList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string itemReceiptXmlList = string.Empty;

            // Reference-number range only.
            itemReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> ModifiedPopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            string itemReceiptXmlList = string.Empty;

            // Modified query variant with date range, reference-number range and entity filter.
            itemReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Returns the collection of ItemReceiptList object from the data
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <param name="FromDate"></param>
        /// <param name="ToDate"></param>
        /// <returns></returns>
        public Collection<ItemReceiptList> ModifiedPopulateItemReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string itemReceiptXmlList = string.Empty;

            // Modified query variant with date and reference-number ranges only.
            itemReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetItemReceiptValueFromXML(itemReceiptXmlList);
            return this;
        }

        /// <summary>
        /// Get Xml File Data
        /// </summary>
        /// <returns></returns>
        public string GetXmlFileData()
        {
            // Returns the raw XML from the last call that stored it, or an empty string if no
            // fetch has run on this instance.
            return XmlFileData;
        }

        /// <summary>
        /// to take txnID in the order as in the xml
        /// </summary>
        /// <param name="QBFileName"></param>
        /// <returns></returns>
        /// 
        public List<string> PopulateItemReceiptTxnIdAndGroupTxnIdInSequence(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Builds a flat list of line IDs in document order: top-level item line IDs as they
            // are, and group line IDs with a prefix, across every receipt in the reference-number
            // range.
            List<string> txnIDList = new List<string>();
            string receiptXmlList = string.Empty;
            // Fetches receipts in the reference-number range; this method does not add them to the
            // collection, it only reads IDs from them.
            receiptXmlList = QBCommonUtilities.GetListFromQuickBook("ItemReceiptQueryRq", QBFileName, FromRefnum, ToRefnum);
            // Needs the TransactionImporter form to be open so its loader worker can be polled.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;//backgroundWorkerQBItemLoader
            XmlDocument xmlDoc = new XmlDocument();

            // An empty response skips loading and leaves both XmlFileData and the returned list as
            // they were, the list being empty.
            if (receiptXmlList != string.Empty)
            {
                ItemReceiptList itemReceiptList;
                xmlDoc.LoadXml(receiptXmlList);
                XmlFileData = receiptXmlList;
                // Receipts are visited in document order, which fixes the order of the IDs
                // returned.
                foreach (XmlNode receiptRetData in xmlDoc.GetElementsByTagName(QBItemReceiptList.ItemReceiptRet.ToString()))
                {
                    // After cancellation each remaining receipt is skipped, so the list holds only
                    // the IDs of receipts reached before it.
                    if (bw.CancellationPending) continue;
                    itemReceiptList = new ItemReceiptList();
                    foreach (XmlNode childNode in receiptRetData.ChildNodes)
                    {
                        // Only ItemLineRet elements that are direct children of the receipt are
                        // read here; expense lines add nothing to the result.
                        if (childNode.Name.Equals(QBItemReceiptList.ItemLineRet.ToString()))
                        {
                            foreach (XmlNode child1 in childNode.ChildNodes)
                            {
                                if (child1.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                {
                                    // The line's TxnLineID is written into the scratch object's
                                    // TxnID field and then appended, so the result holds line IDs,
                                    // not receipt IDs, for item lines.
                                    itemReceiptList.TxnID = child1.InnerText;
                                    txnIDList.Add(itemReceiptList.TxnID);
                                }
                            }
                        }
                        // For a group line only its own TxnLineID is collected; the nested item
                        // lines inside the group are not visited by this loop.
                        if (childNode.Name.Equals(QBItemReceiptList.ItemGroupLineRet.ToString()))
                        {
                            // Missing group header elements are padded on the scratch object:
                            // empty strings for the reference and description, null for the
                            // quantity.
                            if (childNode.SelectSingleNode("./" + QBItemReceiptList.ItemGroupRef.ToString()) == null)
                            {
                                itemReceiptList.GroupLineItemGroupRefFullName.Add("");
                            }
                            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Desc.ToString()) == null)
                            {
                                itemReceiptList.GroupLineDesc.Add("");
                            }
                            if (childNode.SelectSingleNode("./" + QBItemReceiptList.Quantity.ToString()) == null)
                            {
                                itemReceiptList.GroupLineQuantity.Add(null);
                            }
                            if (childNode.SelectSingleNode("./" + QBItemReceiptList.UnitOfMeasure.ToString()) == null)
                            {
                                itemReceiptList.GroupLineItemLineUOM.Add("");
                            }
                            // The shared itemList field is replaced with a new instance for every
                            // group line visited.
                            itemList = new QBItemDetails();
                            foreach (XmlNode child1 in childNode.ChildNodes)
                            {
                                if (child1.Name.Equals(QBItemReceiptList.TxnLineID.ToString()))
                                {
                                    string txnid = "";
                                    // IDs longer than 36 characters are cut to their first 36 and
                                    // trimmed. Example: a 40-character value has characters 36 to
                                    // 39 removed, leaving 36. Shorter values pass through
                                    // unchanged.
                                    if (child1.InnerText.Length > 36)
                                    { txnid = child1.InnerText.Remove(36, (child1.InnerText.Length - 36)).Trim(); }
                                    else { txnid = child1.InnerText; }
                                    // The "GroupTxnLineID_" prefix marks the entry as a group
                                    // line, so callers can tell it apart from an item line ID in
                                    // the same list.
                                    txnIDList.Add("GroupTxnLineID_" + txnid);
                                }

                            }

                        }
                    }

                }
            }
            // One entry per top-level item line TxnLineID and per group line TxnLineID, in
            // document order, with duplicates kept.
            return txnIDList;
        }
    }
}
