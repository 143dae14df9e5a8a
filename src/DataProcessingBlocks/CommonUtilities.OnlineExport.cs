using System.Collections.Generic;

namespace DataProcessingBlocks
{
    /// <summary>
    /// The members of CommonUtilities that the QuickBooks Online account, item and tax-code
    /// lookups read and fill.
    /// </summary>
    public partial class CommonUtilities
    {
        #region QuickBooks Online lists
        private string m_ItemType = string.Empty;
        private List<string> m_ExpenseAccountList = new List<string>();
        private List<string> m_TaxCodeList = new List<string>();

        /// <summary>
        /// The kind of item the item-account lookup is for ("Inventory" ...).
        /// </summary>
        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; }
        }

        /// <summary>
        /// The expense account names last read.
        /// </summary>
        public List<string> ExpenseAccountList
        {
            get { return m_ExpenseAccountList; }
            set { m_ExpenseAccountList = value; }
        }

        /// <summary>
        /// The tax code names last read.
        /// </summary>
        public List<string> TaxCodeList
        {
            get { return m_TaxCodeList; }
            set { m_TaxCodeList = value; }
        }
        #endregion
    }
}
