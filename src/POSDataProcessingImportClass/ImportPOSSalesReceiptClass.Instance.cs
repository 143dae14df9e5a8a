namespace POSDataProcessingImportClass
{
    /// <summary>
    /// The shared instance and the prompt flags of the sales receipt import.
    /// </summary>
    public partial class ImportPOSSalesReceiptClass
    {
        private static ImportPOSSalesReceiptClass m_ImportPOSSalesReceiptClass;
        public bool isIgnoreAll;
        public bool isQuit;

        public ImportPOSSalesReceiptClass()
        {
        }

        /// <summary>
        /// Lazily creates one shared instance.
        /// </summary>
        public static ImportPOSSalesReceiptClass GetInstance()
        {
            if (m_ImportPOSSalesReceiptClass == null)
            {
                m_ImportPOSSalesReceiptClass = new ImportPOSSalesReceiptClass();
            }
            return m_ImportPOSSalesReceiptClass;
        }
    }
}
