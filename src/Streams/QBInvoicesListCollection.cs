using Intuit.Ipp.Data;
using Streams;
using System.Collections.ObjectModel;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;

namespace Streams
{
    #region Invoice
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// Created on construction so the item details are never null for this collection.
        /// </summary>
        private QBItemDetails itemList = new QBItemDetails();
    }
    #endregion
}
