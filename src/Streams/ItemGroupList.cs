/*
 * Holds one item group's values. The scalars are strings with plain get/set properties. The
 * group's lines are four parallel arrays, where index i of ItemGroupLineItemRefListID,
 * ItemGroupLineItemRefFullName, ItemGroupLineQuantity and ItemGroupLineUnitOfMeasure describes the
 * same line. No constructor is declared, so every array, including the custom-field pair, is null
 * until a caller assigns one through its setter.
 */
namespace Streams
{
    /// <summary>
    /// One ItemGroupRet of a QuickBooks reply, with the values the export reads.
    /// Repeated parts (custom fields, lines) are lists or arrays with one entry per part.
    /// </summary>
    public class ItemGroupList
    {
        #region Private Members
        protected string m_BarCodeValue;
        /// <summary>
        /// Custom-field names and values pair by index, as in the other list classes, but here they
        /// start null.
        /// </summary>
        protected string[] m_DataExtName;
        protected string[] m_DataExtValue;
        protected string m_EditSequence;
        protected string m_ExternalGUID;
        protected string m_IsActive;
        protected string m_IsPrintItemsInGroup;
        protected string m_ItemDesc;
        protected string[] m_ItemGroupLineItemRefFullName;
        protected string[] m_ItemGroupLineItemRefListID;
        /// <summary>
        /// Quantities are strings, so a value such as "2.5" must be parsed before use.
        /// </summary>
        protected string[] m_ItemGroupLineQuantity;
        protected string[] m_ItemGroupLineUnitOfMeasure;
        protected string m_ListID;
        protected string m_Name;
        protected string m_SpecialItemType;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_UnitOfMessureSetRefFullName;
        #endregion

        #region Properties
        public string BarCodeValue
        {
            get { return m_BarCodeValue; }
            set { m_BarCodeValue = value; }
        }

        /// <summary>
        /// Because the array starts null, reading DataExtName[i] before any setter call throws
        /// NullReferenceException.
        /// </summary>
        public string[] DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public string[] DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        /// <summary>
        /// EditSequence is stored as given; this class neither compares nor updates it.
        /// </summary>
        public string EditSequence
        {
            get { return m_EditSequence; }
            set { m_EditSequence = value; }
        }

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string IsPrintItemsInGroup
        {
            get { return m_IsPrintItemsInGroup; }
            set { m_IsPrintItemsInGroup = value; }
        }

        public string ItemDesc
        {
            get { return m_ItemDesc; }
            set { m_ItemDesc = value; }
        }

        /// <summary>
        /// The getters return the arrays themselves, so a caller writing one place changes this
        /// object. Check for null first.
        /// </summary>
        public string[] ItemGroupLineItemRefFullName
        {
            get { return m_ItemGroupLineItemRefFullName; }
            set { m_ItemGroupLineItemRefFullName = value; }
        }

        public string[] ItemGroupLineItemRefListID
        {
            get { return m_ItemGroupLineItemRefListID; }
            set { m_ItemGroupLineItemRefListID = value; }
        }

        public string[] ItemGroupLineQuantity
        {
            get { return m_ItemGroupLineQuantity; }
            set { m_ItemGroupLineQuantity = value; }
        }

        public string[] ItemGroupLineUnitOfMeasure
        {
            get { return m_ItemGroupLineUnitOfMeasure; }
            set { m_ItemGroupLineUnitOfMeasure = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string SpecialItemType
        {
            get { return m_SpecialItemType; }
            set { m_SpecialItemType = value; }
        }

        /// <summary>
        /// TimeCreated and TimeModified are text, not DateTime, so parse them before comparing.
        /// </summary>
        public string TimeCreated
        {
            get { return m_TimeCreated; }
            set { m_TimeCreated = value; }
        }

        public string TimeModified
        {
            get { return m_TimeModified; }
            set { m_TimeModified = value; }
        }

        /// <summary>
        /// Like every property here, the setter takes any string, including null, with no
        /// validation.
        /// </summary>
        public string UnitOfMessureSetRefFullName
        {
            get { return m_UnitOfMessureSetRefFullName; }
            set { m_UnitOfMessureSetRefFullName = value; }
        }
        #endregion
    }
}
