using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A sales-tax group and the sales-tax items it holds. Property order sets element order in
    /// the ItemSalesTaxGroupAdd and ItemSalesTaxGroupMod bodies.
    /// </summary>
    [XmlRoot("ItemSalesTaxGroupQBEntry", Namespace = "", IsNullable = false)]
    public class ItemSalesTaxGroupQBEntry
    {
        #region Private Members
        private string m_Name;
        private string m_IsActive;
        private string m_ItemDesc;
        private List<ItemSalesTaxRef> m_ItemSalesTaxRef;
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

        /// <summary>
        /// Each reference is sent as its own ItemSalesTaxRef element.
        /// </summary>
        [XmlElement("ItemSalesTaxRef")]
        public List<ItemSalesTaxRef> ItemSalesTaxRef
        {
            get { return m_ItemSalesTaxRef; }
            set { m_ItemSalesTaxRef = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the sales-tax group (ItemSalesTaxGroupAddRq) and appends any error text to
        /// statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "ItemSalesTaxGroupAdd", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofItemSalesTaxGroup(this));
        }

        /// <summary>
        /// Changes an existing sales-tax group (ItemSalesTaxGroupModRq) found by its ListID and
        /// EditSequence; the given items replace the group's items.
        /// </summary>
        public bool UpdateItemSalesTaxGroupInQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName, string listID, string editSequence)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "ItemSalesTaxGroupMod", listID, editSequence, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofItemSalesTaxGroup(this));
        }
        #endregion
    }

    /// <summary>
    /// The sales-tax groups read from a file.
    /// </summary>
    public class ItemSalesTaxGroupQBEntryCollection : Collection<ItemSalesTaxGroupQBEntry>
    {
        /// <summary>
        /// Returns the first group of the given name (case-sensitive), or null.
        /// </summary>
        public ItemSalesTaxGroupQBEntry FindItemSalesTaxGroupEntry(string name)
        {
            foreach (ItemSalesTaxGroupQBEntry group in this)
            {
                if (group.Name == name)
                {
                    return group;
                }
            }
            return null;
        }
    }
}
