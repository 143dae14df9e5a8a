/*
 * Describes one item line of an item receipt for XML serialization as an ItemLineAdd element with
 * no namespace, adding an item reference, a description and a bounded quantity to what
 * BaseItemReceipt holds.
 */
using System.Xml.Serialization;

using QuickBookEntities;

namespace Streams
{
    /// <summary>
    /// Class which hold qualities of ItemLineAdd
    /// </summary>
    [XmlRootAttribute("ItemLineAdd", Namespace = "", IsNullable = false)]
    public class ItemLineAdd : BaseItemReceipt
    {
        #region Public Properties
        private ItemRef m_itemRef;
        public ItemRef ItemRef
        {
            get { return this.m_itemRef; }
            set { this.m_itemRef = value; }
        }

        /// <summary>
        /// Gets or sets description of the item line
        /// </summary>
        public string Desc
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }

        public int Quantity
        {
            get { return this.m_totalQunatityRec; }
            set
            {
                // Any value below 999999999 is kept, zero and negatives included; 999999999 or
                // more throws and leaves the stored quantity unchanged.
                if (value < 999999999)
                {
                    this.m_totalQunatityRec = value;
                }
                else
                {
                    throw new System.Exception("Invalid quantity");
                }
            }
        }
        #endregion

        #region Constructor and Destructor
        public ItemLineAdd()
        {
            // Starts with an empty ItemRef, so ItemRef is non-null until a caller replaces it.
            this.m_itemRef = new ItemRef();
        }
        #endregion
    }
}
