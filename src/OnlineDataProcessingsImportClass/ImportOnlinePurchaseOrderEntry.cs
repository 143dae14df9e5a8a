/*
 * Keeps one lazily created shared instance that holds two public flags, so code reading them
 * through GetInstance sees the same values.
 */
using System.Windows.Forms;
using DataProcessingBlocks;
using EDI.Constant;


namespace OnlineDataProcessingsImportClass
{
    public partial class ImportOnlinePurchaseOrderEntry
    {
        /// <summary>
        /// Set on the first GetInstance call and reused afterwards; the public constructor still
        /// permits separate instances.
        /// </summary>
        static ImportOnlinePurchaseOrderEntry m_ImportOnlinePurchaseOrderEntry;
        // Global Variable
        public bool isIgnoreAll;
        public bool isQuit = false;

        public ImportOnlinePurchaseOrderEntry()
        {
        }
        public static ImportOnlinePurchaseOrderEntry GetInstance()
        {
            if (m_ImportOnlinePurchaseOrderEntry == null)

            {
                m_ImportOnlinePurchaseOrderEntry = new ImportOnlinePurchaseOrderEntry();
            }

            return m_ImportOnlinePurchaseOrderEntry;
        }
    }
}
