/*
 * Holds one credit memo line as settable text values and reference objects, so XmlSerializer can
 * write it as a CreditMemoLineAdd element whose children follow the property names. Most
 * properties just store and return their backing field. Rate and RatePercent are the exception:
 * setting either one clears the other. The DataExt collection starts empty and is written inside a
 * DataExtREM wrapper element.
 */
using QuickBookEntities;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Names the root element CreditMemoLineAdd, with no namespace, when an instance is serialized
    /// on its own.
    /// </summary>
    [XmlRoot("CreditMemoLineAdd", Namespace = "", IsNullable = false)]
    public class CreditMemoLineAdd
    {

        #region Forms Fields

        private ItemRef m_ItemRef;
        private string m_Desc;
        /// <summary>
        /// Quantity, Rate, RatePercent and Amount are kept as strings. No parsing or range check
        /// happens here, so whatever text is set is what gets serialized.
        /// </summary>
        private string m_Quantity;
        private string m_SerialNumber;
        private string m_LotNumber;
        private string m_UnitOfMeasure;
        /// <summary>
        /// Backs the PriceLevelRef property despite its field name.
        /// </summary>
        private PriceLevelRef m_PriceLevelFullName;
        private ClassRef m_ClassRef;
        private string m_Rate;
        private string m_RatePercent;
        private string m_Amount;
        private InventorySiteRef m_InventorySiteRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;
        private SalesTaxCodeRef m_SalesTaxCodeRef;
        private OverrideItemAccountRef m_OverrideAccountRef;
        private string m_Other1;
        private string m_Other2;
        /// <summary>
        /// Created along with the object, so DataExt returns a collection rather than null unless a
        /// caller assigns null. An empty collection still serializes as an empty DataExtREM
        /// element.
        /// </summary>
        private Collection<DataExt> m_DataExt=new Collection<DataExt>();

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this parameterless constructor. Every field starts null except the
        /// DataExt collection.
        /// </summary>
        public CreditMemoLineAdd() { }
        #endregion

        #region Properties

        public ItemRef ItemRef
        {
            get
            {
                return this.m_ItemRef;
            }
            set
            {
                this.m_ItemRef = value;
            }
        }

        public string Desc
        {
            get
            {
                return this.m_Desc;
            }
            set
            {
                this.m_Desc = value;
            }
        }

        public string Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                this.m_Quantity = value;
            }
        }

        /// <summary>
        /// Rate and RatePercent exclude each other: setting one nulls the other. XmlSerializer
        /// omits null strings, so at most one of them reaches the output. Example: set RatePercent
        /// to "10", then Rate to "25"; only Rate = "25" remains.
        /// </summary>
        public string Rate
        {
            get
            {
                return this.m_Rate;
            }
            set
            {
                this.m_Rate = value;
                this.m_RatePercent = null;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.m_SerialNumber;
            }
            set
            {
                this.m_SerialNumber = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return this.m_LotNumber;
            }
            set
            {
                this.m_LotNumber = value;
            }
        }

        public string UnitOfMeasure
        {
            get
            {
                return this.m_UnitOfMeasure;
            }
            set
            {
                this.m_UnitOfMeasure = value;
            }
        }

        public PriceLevelRef PriceLevelRef
        {
            get
            {
                return this.m_PriceLevelFullName;
            }
            set
            {
                this.m_PriceLevelFullName = value;
            }
        }

        public ClassRef ClassRef
        {
            get
            {
                return this.m_ClassRef;
            }
            set
            {
                this.m_ClassRef = value;
            }
        }

        /// <summary>
        /// Mirror of Rate: assigning here discards any Rate set earlier, so whichever setter runs
        /// last wins.
        /// </summary>
        public string RatePercent
        {
            get
            {
                return this.m_RatePercent;
            }
            set
            {
                this.m_RatePercent = value;
                this.m_Rate = null;
            }
        }

        public string Amount
        {
            get
            {
                return this.m_Amount;
            }
            set
            {
                this.m_Amount = value;
            }
        }

        public InventorySiteRef InventorySiteRef
        {
            get
            {
                return this.m_InventorySiteRef;
            }
            set
            {
                this.m_InventorySiteRef = value;
            }
        }

        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get
            {
                return this.m_InventorySiteLocationRef;
            }
            set
            {
                this.m_InventorySiteLocationRef = value;
            }
        }

        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return this.m_SalesTaxCodeRef;
            }
            set
            {
                this.m_SalesTaxCodeRef = value;
            }
        }

        public OverrideItemAccountRef OverrideItemAccountRef
        {
            get
            {
                return this.m_OverrideAccountRef;
            }
            set
            {
                this.m_OverrideAccountRef = value;
            }
        }


        /// <summary>
        /// Other1 and Other2 get no special handling; like the other strings, each is serialized as
        /// a plain element unless it is left null.
        /// </summary>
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
        /// Items are written inside a DataExtREM wrapper element rather than directly under the
        /// line element. The setter can replace the whole collection, including with null.
        /// </summary>
        [XmlArray("DataExtREM")]
        public Collection<DataExt> DataExt
        {
            get
            {
                return m_DataExt;
            }
            set
            {
                this.m_DataExt = value;
            }
        }
        #endregion
    }
}
