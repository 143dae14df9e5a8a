/*
 * Holds a price level's values as protected fields with no methods: header values as single
 * strings and item values as arrays. Every field starts null, the arrays included, so code must
 * check an array for null before reading its Length or indexing it.
 */
namespace Streams
{
    /// <summary>
    /// The fields behind the properties of PriceLevelList. Line lists start empty.
    /// </summary>
    public class BasePriceLevelList
    {
        #region Protected Members
        protected string m_CurrencyRefFullName;
        protected decimal?[] m_CustomPrice;
        protected string[] m_CustomPricePer;
        protected string m_EditSequence;
        protected string m_IsActive;
        protected string[] m_ItemRefFullName;
        protected string[] m_LineID;
        protected string m_ListID;
        protected string m_Name;
        protected string m_PriceLevelFixedPercentage;
        protected string m_PriceLevelType;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        #endregion
    }
}
