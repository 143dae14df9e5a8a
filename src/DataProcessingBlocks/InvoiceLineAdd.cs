/*
 * Models one invoice line as an XML-serializable object whose public properties become child
 * elements of an InvoiceLineAdd root with no namespace. Most properties store and return their
 * value unchanged. ServiceDate filters out values that are not dates. IsTaxable ignores
 * assignments while the desktop option in TransactionImporter is set. Both collections start
 * empty, so callers can add to them without creating them first.
 */
using System;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    [XmlRoot("InvoiceLineAdd", Namespace = "", IsNullable = false)]
    public class InvoiceLineAdd
    {

        private ItemRef m_ItemRef;
        private string m_Desc;
        private string m_Quantity;

        private string m_UnitOfMeasure;

        /// <summary>
        /// Backs the PriceLevelRef property, despite the field's name.
        /// </summary>
        private PriceLevelRef m_PriceLevelFullName;

        private string m_Rate;

        private ClassRef m_ClassRef;

        private string m_Amount;

        private InventorySiteRef m_InventorySiteRef;

        private InventorySiteLocationRef m_InventorySiteLocationRef;

        private string m_ServiceDate;

        private SalesTaxCodeRef m_SalesTaxCodeRef;

        private string m_istaxable;

        private OverrideItemAccountRef m_OverrideAccountRef;

        private string m_Other1;

        private string m_Other2;

        /// <summary>
        /// Created empty, so LinkToTxn is null only if a caller assigns null.
        /// </summary>
        private System.Collections.ObjectModel.Collection<LinkToTxn> m_LinkToTxn = new System.Collections.ObjectModel.Collection<LinkToTxn>();


        private System.Collections.ObjectModel.Collection<DataExt> m_DataExt = new System.Collections.ObjectModel.Collection<DataExt>();

        private string m_SerialNumber;

        private string m_LotNumber;
        private string m_LinkToSalesOrder;

        public InvoiceLineAdd()
        {
        }

        public ItemRef ItemRef
        {
            get
            {
                return m_ItemRef;
            }
            set
            {
                m_ItemRef = value;
            }
        }

        public string Desc
        {
            get
            {
                return m_Desc;
            }
            set
            {
                m_Desc = value;
            }
        }

        /// <summary>
        /// Kept as text, so nothing here checks that it is numeric. Whatever string is assigned is
        /// serialized as is, and the same holds for Rate and Amount.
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

        public PriceLevelRef PriceLevelRef
        {
            get
            {
                return m_PriceLevelFullName;
            }
            set
            {
                m_PriceLevelFullName = value;
            }
        }

        public string Rate
        {
            get
            {
                return m_Rate;
            }
            set
            {
                m_Rate = value;
            }
        }

        public ClassRef ClassRef
        {
            get
            {
                return m_ClassRef;
            }
            set
            {
                m_ClassRef = value;
            }
        }

        public string Amount
        {
            get
            {
                return m_Amount;
            }
            set
            {
                    m_Amount = value;
            }
        }

        public InventorySiteRef InventorySiteRef
        {
            get
            {
                return m_InventorySiteRef;
            }
            set
            {
                m_InventorySiteRef = value;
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
        /// <summary>
        /// Serialized as a plain string element. The getter decides whether a value appears at all.
        /// </summary>
        [XmlElement(DataType = "string")]
        public string ServiceDate
        {
            // Parses the stored text only to test it. Convert.ToDateTime(null) yields
            // DateTime.MinValue, so an unset value returns null. An empty or malformed string
            // throws and also returns null from the catch. A parseable date string is returned
            // exactly as stored, and a null result leaves the element out of XmlSerializer output.
            get
            {
                try
                {
                    if (Convert.ToDateTime(m_ServiceDate) <= DateTime.MinValue)
                    {
                        return null;
                    }
                    return Convert.ToString(m_ServiceDate);
                }
                catch
                {
                    return null;
                }

            }
            set
            {
                m_ServiceDate = value;
            }
        }

        public SalesTaxCodeRef SalesTaxCodeRef
        {
            get
            {
                return m_SalesTaxCodeRef;
            }
            set
            {
                m_SalesTaxCodeRef = value;
            }
        }

        public string IsTaxable
        {
            get
            {
                return m_istaxable;
            }
            // Assignments are dropped while TransactionImporter.rdbdesktopbutton is true. The
            // field then keeps its previous value, which is null if it was never set, and
            // XmlSerializer omits a null element.
            set
            {
                if (TransactionImporter.TransactionImporter.rdbdesktopbutton == false)
                m_istaxable = value;
            }
        }

        /// <summary>
        /// Get or set the AccountRef for the Item
        /// </summary>
        public OverrideItemAccountRef OverrideItemAccountRef
        {
            get
            {
                return m_OverrideAccountRef;
            }
            set
            {
                m_OverrideAccountRef = value;
            }

        }

        /// <summary>
        /// Other1, Other2 and LinkToSalesOrder carry no XML attributes. Each is serialized as an
        /// element under its property name whenever it is non-null.
        /// </summary>
        public string Other1
        {
            get
            {
                return m_Other1;
            }
            set
            {
                 m_Other1 = value;
            }
        }

        public string Other2
        {
            get
            {
                return m_Other2;
            }
            set
            {
                 m_Other2 = value;
            }
        }
        /// <summary>
        /// Items are written inside a wrapper element named LinkToTxnREM rather than LinkToTxn.
        /// </summary>
        [XmlArray("LinkToTxnREM")]
        public System.Collections.ObjectModel.Collection<LinkToTxn> LinkToTxn
        {
            get
            {
                return m_LinkToTxn;
            }
            set
            {
                m_LinkToTxn = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return m_LotNumber;
            }
            set
            {
                m_LotNumber = value;
            }
        }

        /// <summary>
        /// Items are written inside a wrapper element named DataExtREM.
        /// </summary>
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
        public string LinkToSalesOrder
        {
            get
            {
                return m_LinkToSalesOrder;
            }
            set
            {
                m_LinkToSalesOrder = value;
            }
        }
    }

}
