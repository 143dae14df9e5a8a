/*
 * Defines two XML-serializable shapes for item-group invoice lines. InvoiceLineGroupAdd carries
 * the group reference, quantity, unit, site and location, plus two lists. The DataExt list is
 * written under DataExtREM and the InvoiceAddGroup list under InvoiceAddGroupREM. Each
 * InvoiceAddGroup entry pairs a TxnLineID with its own site and location references. Properties
 * store values unchanged, and both lists start empty.
 */
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    [XmlRoot("InvoiceLineGroupAdd", Namespace = "", IsNullable = false)]
    public class InvoiceLineGroupAdd
    {

        private ItemGroupRef m_ItemGroupRef;
        private string m_Quantity;
        private string m_UnitOfMeasure;
        /// <summary>
        /// Backs the InventorySiteRef property.
        /// </summary>
        private InventorySiteRef m_ItemGroupInventorySiteRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;

        /// <summary>
        /// Initialized empty, so callers can add DataExt entries directly. Assigning null through
        /// the setter replaces the list.
        /// </summary>
        private System.Collections.ObjectModel.Collection<DataExt> m_DataExt = new System.Collections.ObjectModel.Collection<DataExt>();

        #region Constructor
        public InvoiceLineGroupAdd()
        {
        }
        #endregion

        #region Public Properties
        public ItemGroupRef ItemGroupRef
        {
            get
            {
                return m_ItemGroupRef;
            }
            set
            {
                m_ItemGroupRef = value;
            }
        }

        /// <summary>
        /// Quantity is plain text; nothing here validates it before serialization.
        /// </summary>
        public string Quantity
        {
            get
            {
                return m_Quantity;
            }
            set
            {
                    m_Quantity = value;
            }
        }

        public string UnitOfMeasure
        {
            get
            {
                return m_UnitOfMeasure;
            }
            set
            {
                m_UnitOfMeasure = value;
            }
        }

        public InventorySiteRef InventorySiteRef
        {
            get
            {
                return m_ItemGroupInventorySiteRef;
            }
            set
            {
                m_ItemGroupInventorySiteRef = value;
            }
        }

        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get
            {
                return m_InventorySiteLocationRef;
            }
            set
            {
                m_InventorySiteLocationRef = value;
            }
        }

        [XmlArray("DataExtREM")]
        public System.Collections.ObjectModel.Collection<DataExt> DataExt
        {
            get
            {
                return m_DataExt;

            }
            set
            {
                m_DataExt = value;
            }
        }

        /// <summary>
        /// Starts empty like m_DataExt, so the InvoiceAddGroup getter returns a list unless a
        /// caller assigns null.
        /// </summary>
        private System.Collections.ObjectModel.Collection<InvoiceAddGroup> m_InvoiceAddGroup = new System.Collections.ObjectModel.Collection<InvoiceAddGroup>();
        /// <summary>
        /// Each item becomes an element named after its type, placed inside the InvoiceAddGroupREM
        /// wrapper.
        /// </summary>
        [XmlArray("InvoiceAddGroupREM")]
        public System.Collections.ObjectModel.Collection<InvoiceAddGroup> InvoiceAddGroup
        {
            get
            {
                return m_InvoiceAddGroup;
            }
            set
            {
                m_InvoiceAddGroup = value;
            }
        }
        #endregion


    }
    /// <summary>
    /// Serializable entry for one line within a group. It holds a TxnLineID string and its own site
    /// and location references, and XmlSerializer omits any of them that are null.
    /// </summary>
    [XmlRoot("InvoiceAddGroup", Namespace = "", IsNullable = false)]
    public class InvoiceAddGroup
    {
        private string m_TxnLineID;
        /// <summary>
        /// Named for item groups, but backs this class's InventorySiteRef property.
        /// </summary>
        private InventorySiteRef m_ItemGroupInventorySiteRef;
        private InventorySiteLocationRef m_InventorySiteLocationRef;

        #region Constructor
        public InvoiceAddGroup()
        {
        }
        #endregion

        #region Public Properties
        public string TxnLineID
        {
            get
            {
                return m_TxnLineID;
            }
            set
            {
                m_TxnLineID = value;
            }
        }

        public InventorySiteRef InventorySiteRef
        {
            get
            {
                return m_ItemGroupInventorySiteRef;
            }
            set
            {
                m_ItemGroupInventorySiteRef = value;
            }
        }
      

        public InventorySiteLocationRef InventorySiteLocationRef
        {
            get
            {
                return m_InventorySiteLocationRef;
            }
            set
            {
                m_InventorySiteLocationRef = value;
            }
        }

        #endregion


    }

}
