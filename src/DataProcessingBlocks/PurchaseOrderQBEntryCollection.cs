/*
 * Holds purchase-order entries with lookups by date, by reference number or by both, and defines
 * XML-serializable shapes for a purchase-order line and a group line. Each lookup scans the
 * collection in insertion order and returns the first match, or null when nothing matches or the
 * collection is empty. The line classes are plain property bags. The ServiceDate getter reports
 * null for unset or unparsable dates, so the XML serializer omits that element instead of writing
 * bad text.
 */
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using DataProcessingBlocks;
namespace DataProcessingBlocks
{
    public class PurchaseOrderQBEntryCollection : System.Collections.ObjectModel.Collection<PurchaseOrderQBEntry>
    {
        /// <summary>
        /// Compares only the date parts, so the time of day is ignored. An entry stamped late in
        /// the evening still matches a query for the same day at midnight.
        /// </summary>
        public PurchaseOrderQBEntry FindPurchaseOrderEntry(DateTime date)
        {
            foreach (PurchaseOrderQBEntry pur in this)
            {
                if (pur.PurchaseOrderDate.Date == date.Date)
                {
                    return pur;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses string equality, which is exact and case-sensitive. A null refNumber matches
        /// entries whose RefNumber is also null.
        /// </summary>
        public PurchaseOrderQBEntry FindPurchaseOrderEntry(string refNumber)
        {
            foreach (PurchaseOrderQBEntry pur in this)
            {
                if (pur.RefNumber == refNumber)
                {
                    return pur;
                }
            }
            return null;
        }

        /// <summary>
        /// Both conditions must hold. An entry with the right reference but a different day is
        /// skipped, and the scan continues to later entries that may share that reference.
        /// </summary>
        public PurchaseOrderQBEntry FindPurchaseOrderEntry(DateTime date, string refNumber)
        {
            foreach (PurchaseOrderQBEntry pur in this)
            {
                if (pur.RefNumber == refNumber)
                {
                    if (pur.PurchaseOrderDate.Date == date.Date)
                    {
                        return pur;
                    }
                }
            }
            return null;
        }
    }

    [XmlRoot("PurchaseOrderLineAdd", Namespace = "", IsNullable = false)]
    public class PurchaseOrderLineAdd
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances while
        /// deserializing.
        /// </summary>
        public PurchaseOrderLineAdd()
        {
        }

        private QuickBookEntities.ItemRef m_ItemRef;
        public QuickBookEntities.ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }

        private string m_ManufacturerPartNumber;
        public string ManufacturerPartNumber
        {
            get { return m_ManufacturerPartNumber; }
            set { m_ManufacturerPartNumber = value; }
        }

        private string m_Desc;
        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }

        private string m_Quantity;
        /// <summary>
        /// Quantity, Rate and Amount are kept as text with no numeric parsing or validation, so
        /// whatever string is set is serialized as given.
        /// </summary>
        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        private string m_UnitOfMeasure;
        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }


        private string m_Rate;
        public string Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        private QuickBookEntities.ClassRef m_ClassRef;
        public QuickBookEntities.ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        private string m_Amount;
        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        QuickBookEntities.InventorySiteLocationRef m_InventorySiteLocationRef;
        public QuickBookEntities.InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }

        private QuickBookEntities.CustomerRef m_CustomerRef;
        public QuickBookEntities.CustomerRef CustomerRef
        {
            get { return m_CustomerRef; }
            set { m_CustomerRef = value; }
        }

        private string m_ServiceDate;
        /// <summary>
        /// The string data type makes the serializer write the text as it is, rather than
        /// formatting it as an XML date.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string ServiceDate
        {
            get 
            {
                try
                {
                    // Convert.ToDateTime returns DateTime.MinValue for a null string, so an unset
                    // date falls into this branch and yields null, and the serializer omits the
                    // element.
                    if (Convert.ToDateTime(m_ServiceDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    else
                    {
                        // Returns the text exactly as it was set, not a normalized date. Parsing
                        // only decides whether the value is emitted.
                        return Convert.ToString(m_ServiceDate);
                    }
                }
                catch
                {
                    // Text that cannot be parsed as a date throws a FormatException, which is
                    // swallowed here. The element is then left out instead of failing
                    // serialization.
                    return null;
                }
            }
            set { m_ServiceDate = value; }
        }

        private QuickBookEntities.SalesTaxCodeRef m_SalesTaxCodeRef;
        public QuickBookEntities.SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return m_SalesTaxCodeRef; }
            set { m_SalesTaxCodeRef = value; }
        }

        private QuickBookEntities.OverrideItemAccountRef m_OverrideItemAccountRef;
        public QuickBookEntities.OverrideItemAccountRef OverrideItemAccountRef
        {
            get { return m_OverrideItemAccountRef; }
            set { m_OverrideItemAccountRef = value; }
        }

        private string m_Other1;
        public string Other1
        {
            get { return m_Other1; }
            set { m_Other1 = value; }
        }

        private string m_Other2;
        public string Other2
        {
            get { return m_Other2; }
            set { m_Other2 = value; }
        }

        private DataExt m_DataExt;

        public DataExt DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }

        private string m_GroupItemFullName;
        public string GroupItemFullName
        {
            get { return m_GroupItemFullName; }
            set { m_GroupItemFullName = value; }
        }

        private string m_GroupQuantity;
        public string GroupQuantity
        {
            get { return m_GroupQuantity; }
            set { m_GroupQuantity = value; }
        }

        private string m_GroupUOM;
        public string GroupUOM
        {
            get { return m_GroupUOM; }
            set { m_GroupUOM = value; }
        }
        private string m_GroupInventorySiteLocation;
        public string GroupInventorySiteLocation
        {
            get { return m_GroupInventorySiteLocation; }
            set { m_GroupInventorySiteLocation = value; }
        }
    }

    [XmlRoot("PurchaseOrderLineGroupAdd", Namespace = "", IsNullable = false)]
    public class PurchaseOrderLineGroupAdd
    {
        QuickBookEntities.ItemRef m_ItemGroupRef;
        string m_ItemGroupQuantity;
        string m_ItemGroupUOM;
        QuickBookEntities.InventorySiteLocationRef m_InventorySiteLocationRef;
        public QuickBookEntities.ItemRef ItemGroupRef
        {
            get { return m_ItemGroupRef; }
            set { m_ItemGroupRef = value; }
        }
        public string Quantity
        {
            get { return m_ItemGroupQuantity; }
            set { m_ItemGroupQuantity = value; }
        }
        public string UnitOfMeasure
        {
            get { return m_ItemGroupUOM; }
            set { m_ItemGroupUOM = value; }
        }
        public QuickBookEntities.InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }

        /// <summary>
        /// Starts as an empty collection so callers can append entries without creating it first.
        /// The setter can still replace it.
        /// </summary>
        Collection<DataExt> m_DataExt = new Collection<DataExt>();

        /// <summary>
        /// Serialized as a DataExtREM wrapper element that contains one child element per entry.
        /// </summary>
        [XmlArray("DataExtREM")]
        public Collection<DataExt> DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }

        public PurchaseOrderLineGroupAdd()
        {
        }
    }

}
