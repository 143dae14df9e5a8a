/*
 * Holds a collection of InvoicesList entries and keeps, in XmlFileData, text that GetXmlFileData
 * returns. Each InvoicesList stores line data by column: there is one list per field, and each
 * line adds one entry to each list. The two private helpers keep those columns aligned by adding
 * null for each field element that a line lacks. They add nothing for elements that are present,
 * so the code reading a line must add exactly one value for each present element. checkNullEntries
 * serves ordinary invoice lines. checkGroupLineNullEntries serves lines inside a group and writes
 * to separate group-line lists.
 */
using Intuit.Ipp.Data;
using Streams;
using System.Collections.ObjectModel;

namespace Streams
{
    #region Invoice
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        private QBItemDetails itemList = new QBItemDetails();

        /// <summary>
        /// The raw text of the last non-empty reply read.
        /// </summary>
        private string XmlFileData = string.Empty;

        /// <summary>
        /// Returns the raw text of the last non-empty reply read.
        /// </summary>
        public string GetXmlFileData()
        {
            // Returns an empty string until a value is assigned, because the field starts as
            // string.Empty.
            return XmlFileData;
        }

        /// <summary>
        /// Adds null to each line list whose element is missing from this InvoiceLineRet, so that
        /// with the values the caller adds every line gives one entry per list.
        /// </summary>
        private void checkNullEntries(System.Xml.XmlNode node, ref InvoicesList invoicesList)
        {
            // Each lookup uses "./" plus the enum member's name. It matches only direct child
            // elements of node, and only when the element name equals the enum name exactly, so a
            // nested element with the same name does not count. Example: for a line with
            // TxnLineID, ItemRef and Amount but no Desc, this method appends null to Desc.
            // TxnLineID, ItemFullName and Amount are left for the caller to fill, so every list
            // ends one entry longer.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()) == null)
                invoicesList.TxnLineID.Add(null);
            // The element checked and the list padded can have different names. A missing ItemRef
            // pads ItemFullName, UnitOfMeasure pads UOM, OverrideUOMSetRef pads
            // OverrideUOMFullName, and ClassRef pads ClassRefFullName.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                invoicesList.ItemFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                invoicesList.Desc.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                invoicesList.Quantity.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                invoicesList.UOM.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                invoicesList.OverrideUOMFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                invoicesList.Rate.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                invoicesList.ClassRefFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                invoicesList.Amount.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                invoicesList.InventorySiteRefFullName.Add(null);
            // InventorySiteLocationRef pads a list with the same name, unlike InventorySiteRef,
            // whose list is InventorySiteRefFullName.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                invoicesList.InventorySiteLocationRef.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()) == null)
                invoicesList.SerialNumber.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()) == null)
                invoicesList.LotNumber.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                invoicesList.ServiceDate.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                invoicesList.SalesTaxCodeFullName.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                invoicesList.Other1.Add(null);
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                invoicesList.Other2.Add(null);
        }

        /// <summary>
        /// Adds null to each group-line list whose element is missing from this line of an
        /// InvoiceLineGroupRet; the caller then adds the values that are present.
        /// </summary>
        private void checkGroupLineNullEntries(System.Xml.XmlNode childNode, ref InvoicesList invoicesList)
        {
            // Follows the same scheme as checkNullEntries, but every null goes to the group-line
            // lists. Ordinary line columns and group-line columns therefore grow independently,
            // and each stays aligned only with its own kind of line.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()) == null)
                invoicesList.GroupLineTxnLineID.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                invoicesList.GroupLineItemFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                invoicesList.GroupLineDesc.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                invoicesList.GroupLineQuantity.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                invoicesList.GroupLineUOM.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                invoicesList.GroupLineOverrideUOM.Add(null);
            // The inventory site fields of a group line pad ItemGroupInventorySite and
            // ItemGroupInventorySiteLocation rather than lists with a GroupLine prefix.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                invoicesList.ItemGroupInventorySite.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                invoicesList.ItemGroupInventorySiteLocation.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                invoicesList.GroupLineRate.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                invoicesList.GroupLineClassRefFullName.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                invoicesList.GroupLineAmount.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                invoicesList.GroupLineServiceDate.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                invoicesList.GroupLineSalesTaxCodeFullName.Add(null);
            // Other1 and Other2 pad LineOther1 and LineOther2. No SerialNumber or LotNumber checks
            // appear in this method, so no list receives padding for those elements of a group
            // line.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                invoicesList.LineOther1.Add(null);
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                invoicesList.LineOther2.Add(null);
        }
    }
    #endregion
}
