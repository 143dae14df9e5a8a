/*
 * Keeps one shared instance of this partial class, created on the first GetInstance call and
 * reused afterwards, alongside some per-instance counters and a flag.
 */
using EDI.Constant;
using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;

namespace DataProcessingBlocks
{
    public partial class ImportCreditMemoClass
    {
        int cnt;
        static ImportCreditMemoClass m_ImportCreditMemoClass = null;
        public bool isIgnoreAll;

        public int dt_count;
        public ImportCreditMemoClass()
        { }
        public static ImportCreditMemoClass GetInstance()
        {

            // Later calls return the same object, but instances built directly with the public
            // constructor stay separate from it.
            if (m_ImportCreditMemoClass == null)
            {
                m_ImportCreditMemoClass = new ImportCreditMemoClass();
            }
            return m_ImportCreditMemoClass;
        }
    }
}
