/*
 * Holds inventory adjustment data: a collection of InventoryAdjustmentEntry objects that can be
 * searched by reference number, and a line class with plain get/set properties that XmlSerializer
 * writes under an InventoryAdjustmentLine root with no namespace.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using EDI.Constant;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// This is a collection class of Inventory Adjustment 
    /// </summary>
    public class InventoryAdjustmentEntryCollection : Collection<InventoryAdjustmentEntry>
    {
        /// <summary>
        /// Scans the entries in insertion order and returns the first whose RefNumber equals
        /// refNumber by ordinal string comparison, so if numbers repeat, the later entries are
        /// never returned.
        /// </summary>
        public InventoryAdjustmentEntry FindInventoryAdjustmentEntry(string refNumber)
        {
            foreach (InventoryAdjustmentEntry inventoryAdjustmentEntry in this)
            {
                if (inventoryAdjustmentEntry.RefNumber == refNumber)
                {
                    return inventoryAdjustmentEntry;
                }
            }
            // A missing match, or an empty collection, gives null rather than an exception; a null
            // refNumber matches the first entry whose RefNumber is also null.
            return null;
        }
    }
    /// <summary>
    /// This is a entity class.contains Inventory Adjustment Detial
    /// </summary>
    [XmlRoot("InventoryAdjustmentLine", Namespace = "",
          IsNullable = false)]
    public class InventoryAdjustmentLineAdd
    {

        private string m_TxnLineID;

        /// <summary>
        /// Each kind of adjustment has its own reference; XmlSerializer leaves out null ones, so
        /// only the adjustments that are set are written.
        /// </summary>
        private ItemRef m_ItemRef;
        private QuantityAdjustment m_QuantityAdjustment;
        private ValueAdjustment m_ValueAdjustment;
        private SerialNumberAdjustment m_SerialNumberAdjustment;
        private LotNumberAdjustment m_LotNumberAdjustment;


        public String TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }
        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }
        public QuantityAdjustment QuantityAdjustment
        {
            get { return m_QuantityAdjustment; }
            set { m_QuantityAdjustment = value; }
        }
        public ValueAdjustment ValueAdjustment
        {
            get { return m_ValueAdjustment; }
            set { m_ValueAdjustment = value; }
        }
        public SerialNumberAdjustment SerialNumberAdjustment
        {
            get { return m_SerialNumberAdjustment; }
            set { m_SerialNumberAdjustment = value; }
        }
        public LotNumberAdjustment LotNumberAdjustment
        {
            get { return m_LotNumberAdjustment; }
            set { m_LotNumberAdjustment = value; }
        }
    }

}
