/*
 * Hands out one shared import object, created on the first GetInstance call and reused afterwards,
 * along with two public flags that callers can set.
 */
using System.Web;
using System.Windows.Forms;

using Intuit.Ipp.Core;
using Intuit.Ipp.Data;
using Intuit.Ipp.QueryFilter;
using Intuit.Ipp.Security;
using Intuit.Ipp.Exception;

using Newtonsoft.Json;

namespace OnlineDataProcessingsImportClass
{
    public partial class ImportOnlineCreditMemoEntry
    {

        /// <summary>
        /// Null until GetInstance first runs; later calls return this same object, so flags set
        /// through it persist between calls.
        /// </summary>
        private static ImportOnlineCreditMemoEntry m_ImportOnlineCreditMemoEntry;
        public bool isIgnoreAll;
        public bool isQuit;

        public ImportOnlineCreditMemoEntry()
        {
        }

        public static ImportOnlineCreditMemoEntry GetInstance()
        {
            if (m_ImportOnlineCreditMemoEntry == null)
            {
                m_ImportOnlineCreditMemoEntry = new ImportOnlineCreditMemoEntry();
            }
            return m_ImportOnlineCreditMemoEntry;
        }
    }

}
