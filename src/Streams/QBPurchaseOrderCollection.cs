/*
 * Turns QuickBooks purchase order query replies into QBPurchaseOrderList objects, which it adds to
 * this collection. Each public Populate method gets the reply text for a PurchaseOrderQueryRq from
 * QBCommonUtilities, filtered by entity names, transaction dates, modified dates, reference
 * numbers or a mix of these. The text then goes to GetPurchaseOrderValuesFromXML. That method
 * parses it, keeps the raw text for GetXmlFileData, and appends one item per PurchaseOrderRet.
 * While parsing it polls the cancellation flag of a background worker on the open
 * TransactionImporter form, so the form must be open. Items from successive calls pile up in the
 * same collection, because nothing here clears it.
 */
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
    /// The purchase orders read from QuickBooks (PurchaseOrderQueryRq), one QBPurchaseOrderList per
    /// PurchaseOrderRet, its lines and the lines of its groups as lists.
    /// </summary>
    public class QBPurchaseOrderCollection : Collection<QBPurchaseOrderList>
    {
        #region Private Members
        /// <summary>
        /// Replaced only after a reply has loaded as XML. A reply that is empty or fails to parse
        /// leaves the previous text in place.
        /// </summary>
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// All purchase orders. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName)
        {
            // Each Populate method returns this same collection object or null, so the caller's
            // result and this instance are one and the same.
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBook("PurchaseOrderQueryRq", QBFileName));
        }

        /// <summary>
        /// The purchase orders of the named entities. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            // The entity names are passed through unchanged, and the reply is parsed exactly as in
            // the unfiltered case.
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBookEntityFilter("PurchaseOrderQueryRq", QBFileName, entityFilter));
        }

        /// <summary>
        /// The purchase orders dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The overloads differ only in which QBCommonUtilities call builds and sends the
            // request; all of them share one parsing path.
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The purchase orders of the named entities dated FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The purchase orders modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> ModifiedPopulatePurchaseOrderList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The Modified variants call ModifiedGetListFromQuickBook with the same arguments the
            // matching date overloads pass to GetListFromQuickBook.
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// The purchase orders of the named entities modified from FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> ModifiedPopulatePurchaseOrderList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.ModifiedGetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromDate, ToDate, entityFilter));
        }

        /// <summary>
        /// The purchase orders with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // The reference numbers are passed on as strings, so any range logic belongs to
            // QBCommonUtilities.
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromRefnum, ToRefnum));
        }

        /// <summary>
        /// The purchase orders of the named entities with reference numbers FromRefnum to ToRefnum. Null when the export was cancelled.
        /// </summary>
        public Collection<QBPurchaseOrderList> PopulatePurchaseOrderList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            return GetPurchaseOrderValuesFromXML(QBCommonUtilities.GetListFromQuickBook("PurchaseOrderQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter));
        }

        /// <summary>
        /// Returns the raw text of the last non-empty reply read.
        /// </summary>
        public string GetXmlFileData()
        {
            // Holds an empty string until the first reply that is not empty has been parsed.
            return XmlFileData;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds one QBPurchaseOrderList per PurchaseOrderRet of the reply; an empty reply adds none.
        /// </summary>
        private Collection<QBPurchaseOrderList> GetPurchaseOrderValuesFromXML(string xmlList)
        {
            // The worker is looked up before the empty-reply check, so even an empty reply needs
            // the TransactionImporter form open. If the form is missing, OpenForms returns null
            // and reading the field throws.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // An empty or null reply returns the collection unchanged rather than null, so null
            // from these methods only ever means cancellation.
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            // Malformed text makes LoadXml throw an XmlException. It is not caught here, and
            // XmlFileData is then left as it was.
            doc.LoadXml(xmlList);
            XmlFileData = xmlList;
            // GetElementsByTagName matches PurchaseOrderRet at any depth of the reply, in document
            // order.
            foreach (XmlNode node in doc.GetElementsByTagName("PurchaseOrderRet"))
            {
                // Checked once per order, before that order is built. On cancellation the orders
                // already added stay in the collection, even though the caller gets null.
                if (bw.CancellationPending)
                {
                    return null;
                }
                QBPurchaseOrderList item = new QBPurchaseOrderList();
                // Text gives null for an element that is absent, so optional fields missing from
                // the reply stay null rather than empty.
                item.TxnID = Text(node, "TxnID");
                item.TxnNumber = Text(node, "TxnNumber");
                item.VendorListID = Text(node, "VendorRef/ListID");
                item.VendorRefFullName = Text(node, "VendorRef/FullName");
                item.ClassRefFullName = Text(node, "ClassRef/FullName");
                item.InventorySiteRefFullName = Text(node, "InventorySiteRef/FullName");
                item.ShipToEntityRefFullName = Text(node, "ShipToEntityRef/FullName");
                item.TemplateRefFullName = Text(node, "TemplateRef/FullName");
                item.TxnDate = Text(node, "TxnDate");
                item.RefNumber = Text(node, "RefNumber");
                item.VendorAddress1 = Text(node, "VendorAddress/Addr1");
                item.VendorAddress2 = Text(node, "VendorAddress/Addr2");
                item.VendorAddress3 = Text(node, "VendorAddress/Addr3");
                item.VendorCity = Text(node, "VendorAddress/City");
                item.VendorState = Text(node, "VendorAddress/State");
                item.VendorPostalCode = Text(node, "VendorAddress/PostalCode");
                item.VendorCountry = Text(node, "VendorAddress/Country");
                item.VendorNote = Text(node, "VendorAddress/Note");
                item.ShipAddress1 = Text(node, "ShipAddress/Addr1");
                item.ShipAddress2 = Text(node, "ShipAddress/Addr2");
                item.ShipAddress3 = Text(node, "ShipAddress/Addr3");
                item.ShipCity = Text(node, "ShipAddress/City");
                item.ShipState = Text(node, "ShipAddress/State");
                item.ShipPostalCode = Text(node, "ShipAddress/PostalCode");
                item.ShipCountry = Text(node, "ShipAddress/Country");
                item.TermsRefFullName = Text(node, "TermsRef/FullName");
                item.DueDate = Text(node, "DueDate");
                item.ExpectedDate = Text(node, "ExpectedDate");
                item.ShipMethodRefFullName = Text(node, "ShipMethodRef/FullName");
                item.TotalAmount = Text(node, "TotalAmount");
                item.CurrencyRefFullName = Text(node, "CurrencyRef/FullName");
                item.ExchangeRate = Text(node, "ExchangeRate");
                item.TotalAmountInHomeCurrency = Text(node, "TotalAmountInHomeCurrency");
                item.IsManuallyClosed = Text(node, "IsManuallyClosed");
                item.IsFullyReceived = Text(node, "IsFullyReceived");
                item.Memo = Text(node, "Memo");
                // Unlike the other references, this path has no /FullName step, so the value is
                // the InnerText of the whole VendorMsg element, which joins the text of all its
                // children.
                item.VendorMsgFullName = Text(node, "VendorMsg");
                item.IsToBePrinted = Text(node, "IsToBePrinted");
                item.IsToBeEmailed = Text(node, "IsToBeEmailed");
                item.Other1 = Text(node, "Other1");
                item.Other2 = Text(node, "Other2");
                item.FOB = Text(node, "FOB");
                // SelectSingleNode takes only the first match, so when an order links several
                // transactions only the first TxnID is kept.
                item.LinkedTxn = Text(node, "LinkedTxn/TxnID");
                // The relative path selects only the order's direct DataExtRet children. Names and
                // values come from this same node list in the same order, so index i of
                // DataExtName and of DataExtValue describe the same custom field.
                XmlNodeList dataExt = node.SelectNodes("DataExtRet");
                foreach (XmlNode d in dataExt)
                {
                    item.DataExtName.Add(Text(d, "DataExtName"));
                }
                // Assigns a new array. With no DataExtRet children it is empty rather than null;
                // with two it has length 2, matching the two names added above.
                item.DataExtValue = dataExt.Cast<XmlNode>().Select(d => Text(d, "DataExtValue")).ToArray();
                // Only direct PurchaseOrderLineRet children match, so lines inside groups are left
                // to the loop below. Each line adds exactly one entry, possibly null, to each of
                // the 16 line lists, which keeps them the same length and aligned by index.
                foreach (XmlNode line in node.SelectNodes("PurchaseOrderLineRet"))
                {
                    item.TxnLineID.Add(Text(line, "TxnLineID"));
                    item.ItemFullName.Add(Text(line, "ItemRef/FullName"));
                    item.Desc.Add(Text(line, "Desc"));
                    item.Quantity.Add(Text(line, "Quantity"));
                    // The value comes from the UnitOfMeasure element.
                    item.UOM.Add(Text(line, "UnitOfMeasure"));
                    item.OverrideUOMFullName.Add(Text(line, "OverrideUOMSetRef/FullName"));
                    item.Rate.Add(Text(line, "Rate"));
                    item.LineClass.Add(Text(line, "ClassRef/FullName"));
                    item.Amount.Add(Text(line, "Amount"));
                    item.CustomerRefFullName.Add(Text(line, "CustomerRef/FullName"));
                    item.ServiceDate.Add(Text(line, "ServiceDate"));
                    item.ReceivedQuantity.Add(Text(line, "ReceivedQuantity"));
                    item.LineIsManuallyClosed.Add(Text(line, "IsManuallyClosed"));
                    item.ManufacturerPartNumber.Add(Text(line, "ManufacturerPartNumber"));
                    item.LineOther1.Add(Text(line, "Other1"));
                    item.LineOther2.Add(Text(line, "Other2"));
                }
                // Gathers custom field values of group lines across all groups of this order; it
                // becomes an array once every group has been read.
                List<string> groupDataExtValues = new List<string>();
                // Groups are flattened to one entry per line inside them, and the group-level
                // values are repeated on each of its lines. A group with 3 lines adds its
                // ItemGroupRef name 3 times, while a group with no lines adds nothing at all.
                foreach (XmlNode group in node.SelectNodes("PurchaseOrderLineGroupRet"))
                {
                    foreach (XmlNode line in group.SelectNodes("PurchaseOrderLineRet"))
                    {
                        item.GroupLineTxnLineID.Add(Text(line, "TxnLineID"));
                        item.GroupItemFullName.Add(Text(group, "ItemGroupRef/FullName"));
                        // Desc and Quantity here are read from the group node. The line's own Desc
                        // and Quantity go to GroupLineDesc and GroupLineQuantity below.
                        item.GroupDesc.Add(Text(group, "Desc"));
                        item.GroupQuantity.Add(Text(group, "Quantity"));
                        item.GroupInventorySiteLocation.Add(Text(line, "InventorySiteLocationRef/FullName"));
                        item.GroupLineItemFullName.Add(Text(line, "ItemRef/FullName"));
                        item.GroupLineDesc.Add(Text(line, "Desc"));
                        item.GroupLineQuantity.Add(Text(line, "Quantity"));
                        item.GroupLineUOM.Add(Text(line, "UnitOfMeasure"));
                        item.GroupLineOverrideUOM.Add(Text(line, "OverrideUOMSetRef/FullName"));
                        item.GroupLineRate.Add(Text(line, "Rate"));
                        item.GroupLineAmount.Add(Text(line, "Amount"));
                        item.GroupLineOther1.Add(Text(line, "Other1"));
                        item.GroupLineOther2.Add(Text(line, "Other2"));
                        // Group-line custom fields do not follow the line index. With 3 group
                        // lines carrying 2, 0 and 0 fields, GroupLineDataExtName gets 2 entries
                        // while GroupLineTxnLineID gets 3. Names and values still pair with each
                        // other by index.
                        foreach (XmlNode d in line.SelectNodes("DataExtRet"))
                        {
                            item.GroupLineDataExtName.Add(Text(d, "DataExtName"));
                            groupDataExtValues.Add(Text(d, "DataExtValue"));
                        }
                    }
                }
                // With no group-line custom fields this is an empty array, not null.
                item.GroupLineDataExtValue = groupDataExtValues.ToArray();
                // The item is added only after it is fully built, so cancellation never leaves a
                // half-filled order in the collection.
                Add(item);
            }
            // Returns the collection itself, now holding earlier items plus the ones just parsed.
            return this;
        }

        /// <summary>
        /// The text of the element at path below node, or null when it is missing.
        /// </summary>
        private static string Text(XmlNode node, string path)
        {
            // The path is a relative XPath taken from node, so "VendorRef/ListID" means the ListID
            // child of the VendorRef child. Only the first match counts, and an element that is
            // present but empty yields "" rather than null.
            XmlNode found = node.SelectSingleNode(path);
            return found == null ? null : found.InnerText;
        }
        #endregion
    }
}
