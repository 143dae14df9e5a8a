using System.Collections.ObjectModel;
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// A billing rate: one fixed rate, or rates per service item. Property order sets element
    /// order in the BillingRateAdd body. QuickBooks has no request to change a billing rate.
    /// </summary>
    [XmlRoot("BillingRateQBEntry", Namespace = "", IsNullable = false)]
    public class BillingRateQBEntry
    {
        #region Private Members
        private string m_Name;
        private string m_FixedBillingRate;
        private Collection<BillingRatePerItem> m_BillingRatePerItem = new Collection<BillingRatePerItem>();
        #endregion

        #region Public Properties
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string FixedBillingRate
        {
            get { return m_FixedBillingRate; }
            set { m_FixedBillingRate = value; }
        }

        /// <summary>
        /// Each item rate is sent as its own BillingRatePerItem element.
        /// </summary>
        [XmlElement("BillingRatePerItem")]
        public Collection<BillingRatePerItem> BillingRatePerItem
        {
            get { return m_BillingRatePerItem; }
            set { m_BillingRatePerItem = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds the billing rate (BillingRateAddRq) and appends any error text to statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount, string AppName)
        {
            return CommonUtilities.GetInstance().SendListEntry(this, "BillingRateAdd", null, null, ref statusMessage, ref requestText, rowcount, AppName, CommonUtilities.GetInstance().ValidMessageofBillingRate(this));
        }
        #endregion
    }

    /// <summary>
    /// The rate of one item in a billing rate: a custom rate, a custom percentage, or an
    /// adjustment relative to the standard or the current custom rate.
    /// </summary>
    public class BillingRatePerItem
    {
        public ItemRef ItemRef { get; set; }
        public string CustomRate { get; set; }
        public string CustomRatePercent { get; set; }
        public string AdjustPercentage { get; set; }
        public string AdjustBillingRateRelativeTo { get; set; }
    }

    /// <summary>
    /// The billing rates read from a file.
    /// </summary>
    public class BillingRateQBEntryCollection : Collection<BillingRateQBEntry>
    {
        /// <summary>
        /// Returns the first billing rate of the given name (case-sensitive), or null.
        /// </summary>
        public BillingRateQBEntry FindBillingRateEntry(string name)
        {
            foreach (BillingRateQBEntry billingRate in this)
            {
                if (billingRate.Name == name)
                {
                    return billingRate;
                }
            }
            return null;
        }
    }
}
