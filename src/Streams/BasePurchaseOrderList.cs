namespace Streams
{
    /// <summary>
    /// The fields behind the properties of MyobPurchaseOrderList. Line lists start empty.
    /// </summary>
    public class BasePurchaseOrderList
    {
        #region Protected Members
        protected string m_ExpectedDate;
        protected string m_ItemRefFullName;
        protected string m_Quantity;
        protected string m_RefNumber;
        protected string m_VenderListID;
        #endregion
    }
}
