/*
 * Holds an invoice's header values and one line's item number, line number, quantity and ship-to
 * values as protected fields for a subclass to use, with no methods. Strings start null and
 * m_lineNumber and m_quantity start at 0, so an unset quantity reads as 0.
 */
namespace Streams
{
    /// <summary>
    /// The fields behind the properties of MYOBInvoiceList. Line lists start empty.
    /// </summary>
    public class BaseInvoicesList
    {
        #region Protected Members
        protected string m_Comment;
        protected string m_customerId;
        protected string m_customerPoNumber;
        protected string m_invoiceDate;
        protected string m_invoiceNumber;
        protected string m_itemNumber;
        protected int m_lineNumber;
        protected string m_promisedDate;
        protected int m_quantity;
        protected string m_shipToAddress;
        protected string m_shipToAddressLine1;
        protected string m_shipToAddressLine2;
        protected string m_shipToAddressLine3;
        protected string m_shipToAddressLine4;
        protected string m_shippingMethod;
        #endregion
    }
}
