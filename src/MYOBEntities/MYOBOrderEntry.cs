namespace MYOBEntities
{
    /// <summary>
    /// An order found by its invoice number in MYOBOrderEntryCollection.
    /// </summary>
    public class MYOBOrderEntry
    {
        #region Member Variables
        private string m_InvoiceNumber;
        #endregion

        #region Properties
        public string InvoiceNumber
        {
            get { return m_InvoiceNumber; }
            set { m_InvoiceNumber = value; }
        }
        #endregion
    }
}
