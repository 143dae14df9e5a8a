/*
 * Holds one component line of an inventory assembly, an item reference and its quantity, which XML
 * serialization writes as a child element of the assembly entry's line list.
 */
using System.Xml.Serialization;



namespace DataProcessingBlocks

{
    [XmlRoot("ItemInventoryAssemblyLine", Namespace = "", IsNullable = false)]

    public class ItemInventoryAssemblyLine

    {

        private QuickBookEntities.ItemInventoryRef m_ItemInventoryRef;

        /// <summary>
        /// Kept as text and serialized unchanged, so whatever number format the caller supplies is
        /// what gets sent.
        /// </summary>
        private string m_Quantity;



        #region Constructor



        public ItemInventoryAssemblyLine()

        {

        }



        #endregion Constructor





        public QuickBookEntities.ItemInventoryRef ItemInventoryRef

        {

            get { return m_ItemInventoryRef; }

            set { m_ItemInventoryRef = value; }

        }



        public string Quantity

        {

            get { return m_Quantity; }

            set { m_Quantity = value; }

        }





    }

}
