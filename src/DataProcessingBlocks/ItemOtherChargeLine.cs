/*
 * Plain data holder for one other-charge line: an item reference with a quantity and unit of
 * measure, kept as read/write properties over private fields with no validation or defaults.
 */
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    public class ItemOtherChargeLine
    {
        #region Constructor

        public ItemOtherChargeLine()
        { }

        #endregion

        #region Public Properties

        public ItemRef ItemRef
        {
            get { return this.m_ItemRef; }
            set { this.m_ItemRef = value; }
        }

        /// <summary>
        /// Quantity is text, so any value, numeric or not, is stored exactly as given.
        /// </summary>
        public string Quantity
        {
            get { return this.m_Quantity; }
            set { this.m_Quantity = value; }
        }

        public string UnitOfMeasure
        {
            get { return this.m_UnitOfMeasure; }
            set { this.m_UnitOfMeasure = value; }
        }

        #endregion

        #region Data members

        ItemRef m_ItemRef;
        string m_Quantity;
        string m_UnitOfMeasure;

        #endregion
    }
}
