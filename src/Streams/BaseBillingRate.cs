namespace Streams
{
    /// <summary>
    /// The fields behind the properties of BillingRateList. Line lists start empty.
    /// </summary>
    public class BaseBillingRate
    {
        #region Protected Members
        protected string m_BillingRateType;
        protected decimal?[] m_CustomRate;
        protected string[] m_CustomRatePercent;
        protected string m_EditSequence;
        protected string m_FixedBillingRate;
        protected string[] m_ItemRefFullName;
        protected string[] m_LineID;
        protected string m_ListID;
        protected string m_Name;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion
    }
}
