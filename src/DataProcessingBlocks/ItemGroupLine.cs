/*
 * Holds one component line of an item group: the referenced item plus a quantity and unit of
 * measure kept as text, which the XmlRoot attribute maps to an ItemGroupLine element.
 */
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    [XmlRootAttribute("ItemGroupLine", Namespace = "", IsNullable = false)]
    public class ItemGroupLine
    {
        public ItemGroupLine()
        {
        }


        private ItemRef m_ItemRef;
        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }


        string m_Quantity;
        /// <summary>
        /// As a string, the quantity reaches the request exactly as set, with no numeric parsing or
        /// formatting here.
        /// </summary>
        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }


        string m_UnitOfMeasure;
        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }


    }

}
