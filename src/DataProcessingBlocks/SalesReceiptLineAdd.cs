using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Represents a single Sales Receipt Line 
    /// </summary>
    [XmlRootAttribute("SalesReceiptLineAdd", Namespace = "", IsNullable = false)]  
    public class SalesReceiptLineAdd
    {
        /// <summary>
        /// Property order here sets the element order when this line is serialized, so reordering
        /// properties changes the request element order.
        /// </summary>
        private ItemRef m_ItemRef;          // Item Reference use fullname
        private string m_Desc;              //Description
        private string m_Quantity;          // Quantity    PositiveQuantityType
        private string m_UnitOfMeasure;     //UnitOfMeasure
        private string m_Rate;              // Rate
        private string m_RatePercent;       // RatePercent
        private PriceLevelRef m_PriceLevelFullName;
        private ClassRef m_ClassRef;        // Classname using fullname
        private string m_Amount;            //Amount
        private InventorySiteRef m_InventorySiteRef; // Inventory Site using Full name
        private InventorySiteLocationRef m_InventorySiteLocationRef;
        private string m_SerialNumber;
        private string m_LotNumber;
        private SalesTaxCodeRef m_SalesTaxCodeRef;  //  sales tax code this item is associated with
        private string m_istaxable;                 // whether item is taxable true /false
        private OverrideItemAccountRef m_OverrideAccountRef;
        private string m_Other1;
        private string m_Other2;
        /// <summary>
        /// getter & setter for item reference
        /// </summary>
        public ItemRef ItemRef
        {
            get { return m_ItemRef; }
            set { m_ItemRef = value; }
        }
        /// <summary>
        /// getter & setter for item desc
        /// </summary>
        public string Desc
        {
            get { return m_Desc; }
            set { m_Desc = value; }
        }
        /// <summary>
        /// getter & setter for Quantity
        /// </summary>
        public string Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }
        /// <summary>
        /// getter & setter for UnitOfMeasure
        /// </summary>
        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }
        /// <summary>
        /// getter & setter for Rate     
        /// </summary>
        public string Rate
        {
            get { return m_Rate; }
            set
            {
                // Rate and RatePercent are mutually exclusive: setting one clears the other, so
                // the later assignment wins and only one is serialized.
                m_Rate = value;
                m_RatePercent = null;
            }
        }
        /// <summary>
        /// getter & setter for RatePercent     
        /// </summary>
        public string RatePercent
        {
            get { return m_RatePercent; }
            set
            {
                // Clears Rate for the same reason; assigning RatePercent after Rate discards the
                // Rate value.
                m_RatePercent = value;
                m_Rate = null;
            }
        }
        /// <summary>
        /// getter & setter for PriceLevel
        /// </summary>
        public PriceLevelRef PriceLevelRef
        {
            get { return m_PriceLevelFullName; }
            set { m_PriceLevelFullName = value;}
        }
        /// <summary>
        /// getter & setter for Classname
        /// </summary>
        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }                       
        }
        /// <summary>
        /// getter & setter for amount
        /// </summary>
        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }
        /// <summary>
        /// getter & setter for InventorySiteRef....          
        /// </summary>
        public InventorySiteRef InventorySiteRef
        {
            get { return m_InventorySiteRef; }
            set { m_InventorySiteRef = value;}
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
        /// getter & setter for SerialNumber
        /// </summary>
        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber=value;}
        }
        /// <summary>
        /// getter & setter for Lotnumber
        /// </summary>
        public string LotNumber
        {
            get { return m_LotNumber; }
            set { m_LotNumber = value;}
        }
        /// <summary>
        /// getter &setter for sales tax code ref
        /// </summary>
        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get { return m_SalesTaxCodeRef; }
            set { m_SalesTaxCodeRef = value;}
        }
        /// <summary>
        /// getter & setter for is taxable
        /// </summary>
        public string IsTaxable 
        {
            set 
            {
                // The value is dropped when the desktop option is selected, so IsTaxable stays
                // null and is left out of the serialized line in that mode.
                if (!TransactionImporter.TransactionImporter.rdbdesktopbutton)
                  { m_istaxable = value; }
            }
            get { return m_istaxable; }
        }
        public OverrideItemAccountRef OverrideItemAccountRef
        {
            get { return m_OverrideAccountRef; }
            set { m_OverrideAccountRef = value; }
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
        /// Colleciton  of data extended 
        /// </summary>
        private Collection<DataExt> m_DataExt = new Collection<DataExt>();
        /// <summary>
        /// Custom field values serialize under a DataExtREM wrapper rather than as bare elements.
        /// </summary>
        [XmlArray("DataExtREM")]
        public Collection<DataExt> DataExt
        {
            get { return m_DataExt; }
            set { m_DataExt = value; }
        }
        /// <summary>
        /// A public parameterless constructor is required for XmlSerializer to build this type.
        /// </summary>
        public SalesReceiptLineAdd()
        {
        }
    }
}
