/*
 * Appends one blank placeholder to each of an invoice's six group-line lists, so their lengths
 * grow together.
 */
using System.Xml;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace Streams
{
    //Class to read InvoicesRet list
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        #region ErrorLog
        private void checkGroupNullEntries(XmlNode childNode, ref InvoicesList invoicesList)
        {
            invoicesList.GroupTxnLineID.Add(null);
            invoicesList.ItemGroupFullName.Add(null);
            invoicesList.GroupDesc.Add(null);
            invoicesList.GroupQuantity.Add(null);
            invoicesList.GroupUOM.Add(null);
            // This list gets an empty string rather than the null the five lists above receive.
            invoicesList.IsPrintItemsInGroup.Add("");
        }
        #endregion
    }
}
