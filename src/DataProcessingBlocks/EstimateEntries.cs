/*
 * Defines plain data classes that XmlSerializer turns into estimate line and line-group elements,
 * with quantities, rates and amounts kept as strings and references held as ref objects. Both line
 * classes own a collection of DataExt entries for custom name/value fields tied to an owner.
 * DataExt can also be reached through a single static instance that its GetInstance overloads
 * create on demand and Dispose clears, so code using that path shares one object.
 */
using QuickBookEntities;
using System.Collections.ObjectModel;
using System.Xml.Serialization;


namespace DataProcessingBlocks
{
    /// <summary>
    /// XmlRoot sets the element name only when an instance is the document root; when nested, the
    /// containing property's name is written instead.
    /// </summary>
    [XmlRoot("EstimateLineAdd", Namespace = "", IsNullable = false)]
    public class EstimateLineAdd
    {
        private ItemRef m_ItemRef;
        private string m_Description;
        /// <summary>
        /// Quantity, rate, amount and markup values are held as text, so nothing here parses them
        /// or checks their range; whatever string is set is what gets written.
        /// </summary>
        private string m_Quantity;
        private string m_UnitOfMeasure;
        private string m_Rate;
        private ClassRef m_ClassRef;
        private string m_Amount;
        private InventorySiteRef m_InventorySiteRef;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;
        private string m_MarkupRet;
        private string m_MarkupRatePercent;
        private PriceLevelRef m_PriceLevelRef;
        private string m_Other1;
        private string m_Other2;
        /// <summary>
        /// Created with the object so callers can Add extension entries at once; the setter can
        /// still replace it, including with null.
        /// </summary>
        private Collection<DataExt> m_DataExt = new Collection<DataExt>();

        public EstimateLineAdd()
        { }

        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }

        /// <summary>
        /// The property name Desc, not the field name, is the element name XmlSerializer writes.
        /// </summary>
        public string Desc
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }

        public string Rate
        {
            get { return m_Rate; }
            set { m_Rate = value; }
        }

        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public InventorySiteRef InventorySiteRef
        {
            get { return m_InventorySiteRef; }
            set { m_InventorySiteRef = value; }
        }

        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }

        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return m_SalesTaxCodeRef; }
            set { m_SalesTaxCodeRef = value; }
        }

        /// <summary>
        /// Backed by m_MarkupRet; the element written is MarkupRate.
        /// </summary>
        public string MarkupRate
        {
            get{return m_MarkupRet;}
            set{m_MarkupRet = value;}
        }

        public string MarkupRatePercent
        {
            get { return m_MarkupRatePercent; }
            set { m_MarkupRatePercent = value; }
        }

        public PriceLevelRef PriceLevelRef
        {
            get { return m_PriceLevelRef; }
            set { m_PriceLevelRef = value; }
        }

        public string Other1
        {
            get { return m_Other1; }
            set { m_Other1 = value; }
        }

        public string Other2
        {
            get { return m_Other2; }
            set { m_Other2 = value; }
        }
        
        /// <summary>
        /// Entries are written inside a DataExtREM wrapper element, each item under the DataExt
        /// element name taken from the item type.
        /// </summary>
        [XmlArray("DataExtREM")]
        public Collection<DataExt> DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }
    }

    [XmlRoot("EstimateLineGroupAdd", Namespace = "", IsNullable = false)]
    public class EstimateLineGroupAdd
    {
        private ItemRef m_ItemGroupRef;
        private string m_ItemGroupQuantity;
        private string m_ItemGroupUOM;
        private InventorySiteRef m_ItemGroupInventorySiteRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;

        public ItemRef ItemGroupRef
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

        public InventorySiteRef InventorySiteRef
        {
            get { return m_ItemGroupInventorySiteRef; }
            set { m_ItemGroupInventorySiteRef = value; }
        }
        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get { return m_InventorySiteLocationRef; }
            set { m_InventorySiteLocationRef = value; }
        }
        /// <summary>
        /// Here the wrapper element is named DataExt, unlike DataExtREM on EstimateLineAdd.
        /// </summary>
        [XmlArray("DataExt")]
        public Collection<DataExt> DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }

        /// <summary>
        /// Initialized inline, so a new group line starts with an empty collection even though the
        /// class declares no constructor.
        /// </summary>
        private Collection<DataExt> m_DataExt = new Collection<DataExt>();
    }

    [XmlRoot("DataExt", Namespace = "", IsNullable = false)]
    public class DataExt
    {
        /// <summary>
        /// One shared instance returned by both GetInstance overloads and cleared by Dispose; every
        /// caller using it sees the same property values.
        /// </summary>
        static DataExt m_DataExt;
        private string m_OwnerID;
        private string m_DataExtName;
        private string m_DataExtValue;

        public DataExt()
        { }

        /// <summary>
        /// An empty-string argument leaves its field null instead of empty, and a null argument
        /// also leaves null; for example ("0", "Color", "") gives OwnerID "0", DataExtName "Color"
        /// and DataExtValue null.
        /// </summary>
        public DataExt(string ownerID, string dataExtName, string dataExtValue)
        {
            if (ownerID != string.Empty)
                m_OwnerID = ownerID;

            if (dataExtName != string.Empty)
                m_DataExtName = dataExtName;

            if (dataExtValue != string.Empty)
                m_DataExtValue = dataExtValue;
        }
       
        /// <summary>
        /// Clears the shared instance so the next GetInstance builds a fresh one; returning null
        /// lets a caller clear its own reference in the same statement, as in ext =
        /// DataExt.Dispose(). Objects made with new are not affected.
        /// </summary>
        public static DataExt Dispose()
        {
            m_DataExt = null;
            return null;
        }

        public string OwnerID
        {
            get { return m_OwnerID; }
            set { m_OwnerID = value; }
        }

        public string DataExtName
        {
            get { return m_DataExtName; }
            set { m_DataExtName = value; }
        }

        public string DataExtValue
        {
            get { return m_DataExtValue; }
            set { m_DataExtValue = value; }
        }

        /// <summary>
        /// The arguments are used only when no shared instance exists; after that, calls return the
        /// same object with its earlier values and ignore new arguments until Dispose runs.
        /// </summary>
        public static DataExt GetInstance(string ownerID, string dataExtName, string dataExtValue)
        {
            
            if (m_DataExt == null)
            {
                m_DataExt = new DataExt(ownerID, dataExtName, dataExtValue);
            }
            return m_DataExt;
        }

        /// <summary>
        /// Returns the shared instance when present, even one filled by the other overload;
        /// otherwise stores and returns an empty one.
        /// </summary>
        public static DataExt GetInstance()
        {
            if (m_DataExt == null)
            {
                m_DataExt = new DataExt();
            }
            return m_DataExt;
        }
    }
}
