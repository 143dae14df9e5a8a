namespace Streams
{
    /// <summary>
    /// The fields behind the properties of ItemLineAdd. Line lists start empty.
    /// </summary>
    public class BaseItemReceipt
    {
        #region Protected Members
        protected string m_description;
        protected int m_totalQunatityRec;
        #endregion
    }
}
