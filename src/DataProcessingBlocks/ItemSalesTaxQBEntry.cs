using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A sales-tax item. Property order sets element order in the ItemSalesTaxAdd and
    /// ItemSalesTaxMod bodies.
    /// </summary>
    [XmlRoot("ItemSalesTaxQBEntry", Namespace = "", IsNullable = false)]
    public class ItemSalesTaxQBEntry
    {
        #region Private Members
        private string m_Name;
        private string m_IsActive;
        private string m_ItemDesc;
        private string m_TaxRate;
        private TaxVendorRef m_TaxVendorRef;
        private SalesTaxReturnLineRef m_SalesTaxReturnLineRef;
        #endregion

        #region Public Properties
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string IsActive
        {
            get { return m_IsActive; }
            set { m_IsActive = value; }
        }

        public string ItemDesc
        {
            get { return m_ItemDesc; }
            set { m_ItemDesc = value; }
        }

        public string TaxRate
        {
            get { return m_TaxRate; }
            set { m_TaxRate = value; }
        }

        public TaxVendorRef TaxVendorRef
        {
            get { return m_TaxVendorRef; }
            set { m_TaxVendorRef = value; }
        }

        public SalesTaxReturnLineRef SalesTaxReturnLineRef
        {
            get { return m_SalesTaxReturnLineRef; }
            set { m_SalesTaxReturnLineRef = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the sales-tax item (ItemSalesTaxAddRq) and appends any error text to statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "ItemSalesTaxAdd", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofItemSalesTax(this));
        }

        /// <summary>
        /// Changes an existing sales-tax item (ItemSalesTaxModRq) found by its ListID and EditSequence.
        /// </summary>
        public bool UpdateItemSalesTaxInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "ItemSalesTaxMod", listID, editSequence, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofItemSalesTax(this));
        }
        #endregion
    }

    /// <summary>
    /// The sales-tax items read from a file.
    /// </summary>
    public class ItemSalesTaxQBEntryCollection : Collection<ItemSalesTaxQBEntry>
    {
    }
}
