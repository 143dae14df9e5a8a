/*
 * Keeps one lazily created shared instance whose public isIgnoreAll and isQuit flags callers can
 * set and read across calls.
 */
using DataProcessingBlocks;
using System.Windows.Forms;
using System.Xml.XPath;


namespace POSDataProcessingImportClass
{
    public class ImportPOSVendorClass
    {
        private static ImportPOSVendorClass m_ImportPOSVendorClass;
        public bool isIgnoreAll;
        public bool isQuit;
        public ImportPOSVendorClass()
        {

        }
        /// <summary>
        /// Creates the instance on the first call and returns that same object afterwards; the
        /// constructor is public, so objects made with new are separate.
        /// </summary>
        public static ImportPOSVendorClass GetInstance()
        {
            if (m_ImportPOSVendorClass == null)
            {
                m_ImportPOSVendorClass = new ImportPOSVendorClass();
            }
            return m_ImportPOSVendorClass;
        }
    }
}
