/*
 * Keeps one lazily created shared instance of the sales receipt import class, handed out by
 * GetInstance, alongside public state fields that callers read and set.
 */
using System.Windows.Forms;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Data;
using Intuit.Ipp.Exception;
using EDI.Constant;
using System.Data.OleDb;

namespace DataProcessingBlocks
{
    public partial class ImportSalesReceiptClass
    {
        private int cnt;
        /// <summary>
        /// Null until GetInstance first runs, then holds the object every later call returns.
        /// </summary>
        private static ImportSalesReceiptClass m_ImportSalesReceiptClass;
        public bool isIgnoreAll;
        public int dt_count;

        /// <summary>
        /// Being public, this still lets callers build separate instances apart from the shared
        /// one.
        /// </summary>
        public ImportSalesReceiptClass()
        { }
        public static ImportSalesReceiptClass GetInstance()
        {
            if (m_ImportSalesReceiptClass == null)
                m_ImportSalesReceiptClass = new ImportSalesReceiptClass();

            return m_ImportSalesReceiptClass;
        }
    }
}
