/*
 * Keeps one lazily created shared instance, a static flag shared by every instance and a
 * per-instance quit flag, both flags starting false.
 */
using DataProcessingBlocks;

namespace OnlineDataProcessingsImportClass
{
    public partial class ImportOnlineRefundReceiptEntry
    {
        #region

        private static ImportOnlineRefundReceiptEntry m_ImportOnlineRefundReceiptEntry;
        public static bool isIgnoreAll;
        public bool isQuit;

        public ImportOnlineRefundReceiptEntry()
        {
        }

        #region
        /// <summary>
        /// Creates the instance on the first call, then returns that same object on later calls.
        /// </summary>
        public static ImportOnlineRefundReceiptEntry GetInstance()
        {
            if (m_ImportOnlineRefundReceiptEntry == null)
            {
                m_ImportOnlineRefundReceiptEntry = new ImportOnlineRefundReceiptEntry();
            }
            return m_ImportOnlineRefundReceiptEntry;
        }
        #endregion
        #endregion
    }
}
