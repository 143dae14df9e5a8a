namespace Streams
{
    /// <summary>
    /// The fields behind the properties of MyobItemList. Line lists start empty.
    /// </summary>
    public class BaseItemList
    {
        #region Protected Members
        protected string m_basesellingprice;
        protected string m_customfield1;
        protected string m_itemname;
        protected string m_itemnumber;
        protected string m_sellunitmeasure;
        protected string m_supplieritemnumber;
        #endregion
    }
}
