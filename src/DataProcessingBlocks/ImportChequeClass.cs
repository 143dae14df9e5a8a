/*
 * Keeps one static instance of this partial class, created on demand by GetInstance, alongside
 * instance counters and an ignore-all flag.
 */
using System.Windows.Forms;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Core;
using Intuit.Ipp.DataService;
using System.Linq.Expressions;
using static DataProcessingBlocks.CommonUtilities;
namespace DataProcessingBlocks
{
    public partial class ImportChequeClass
    {
        int cnt = 0;

        private static ImportChequeClass m_ImportChequeClass;

        public bool isIgnoreAll = false;
        public static ImportChequeClass GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // object.
            if (m_ImportChequeClass == null)
            { m_ImportChequeClass = new ImportChequeClass(); }
            return m_ImportChequeClass;
        }
        public int dt_count=0;

        
    }
}
