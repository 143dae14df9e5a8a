/*
 * Holds one item-group line of a sales receipt for XmlSerializer, under the root element
 * SalesReceiptLineGroupAdd. Every property just stores and returns its value. XML element names
 * follow the property names, so the values are written as Quantity, UnitOfMeasure, SerialNumber
 * and LotNumber rather than under the ItemGroup-prefixed field names.
 */
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    ///Represents Add Item group inventory transaction  
    /// </summary>
    [XmlRootAttribute("SalesReceiptLineGroupAdd", Namespace = "", IsNullable = false)]
    public class SalesReceiptLineGroupAdd
    {
        /// <summary>
        /// Written as the ItemGroupRef element, whereas a single line in SalesReceiptLineAdd uses
        /// ItemRef.
        /// </summary>
        private ItemRef m_ItemGroupRef;
        private string m_ItemGroupQuantity;
        private string m_ItemGroupUOM;
        /// <summary>
        /// The site and the location within it are separate references, and XmlSerializer writes
        /// each one only when it is not null.
        /// </summary>
        private InventorySiteRef m_ItemGroupInventorySiteRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;
        private string m_ItemGroupSerialNumber;
        private string m_ItemGroupLotNumber;
        /// <summary>
        /// getter & setter for iteamgroup
        /// </summary>
        public ItemRef ItemGroupRef
        {
            get { return m_ItemGroupRef; }
            set { m_ItemGroupRef = value; }
        }
        /// <summary>
        /// getter & setter for quantity
        /// </summary>
        public string Quantity
        {
            get { return m_ItemGroupQuantity; }
            set { m_ItemGroupQuantity = value; }
        }
        /// <summary>
        /// getter & setter for UnitofMeasure
        /// </summary>
        public string UnitOfMeasure
        {
            get { return m_ItemGroupUOM; }
            set { m_ItemGroupUOM = value; }
        }
        /// <summary>
        /// getter & setter for InventorySite
        /// </summary>
        public InventorySiteRef InventorySiteRef
        {
            get { return m_ItemGroupInventorySiteRef; }
            set { m_ItemGroupInventorySiteRef = value; }
        }
        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set 
            {
                  m_InventorySiteLocationRef = value;
                  
            }
        }
        /// <summary>
        /// getter & setter for Serialnumber
        /// </summary>
        public string SerialNumber
        {
            get { return m_ItemGroupSerialNumber; }
            set { m_ItemGroupSerialNumber = value; }
        }
        /// <summary>
        /// getter & setter for lotnumber
        /// </summary>
        public string LotNumber
        {
            get { return m_ItemGroupLotNumber; }
            set { m_ItemGroupLotNumber = value; }
        }
        /// <summary>
        /// Colllection of Dataext
        /// </summary>
        private Collection<DataExt> m_DataExt = new Collection<DataExt>();
        /// <summary>
        /// Starts as an empty collection, so callers can add DataExt items without creating it
        /// first. It is serialized as an array under DataExtREM, and assigning the property
        /// replaces the whole collection.
        /// </summary>
        [XmlArray("DataExtREM")]
        public Collection<DataExt> DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }
    }
}
