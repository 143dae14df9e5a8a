namespace DataProcessingBlocks
{
    /// <summary>
    /// The MYOB state: the open company file and the rows an import left out.
    /// </summary>
    public partial class CommonUtilities
    {
        #region MYOB state
        private string m_MyobCompanyFile;
        private int m_MYOBSkipCount;
        private string m_MYOBSkipCountMessage;

        /// <summary>
        /// The open MYOB company file; MYOBConnection reaches the database named after it.
        /// </summary>
        public string MyobCompanyFile
        {
            get { return m_MyobCompanyFile; }
            set { m_MyobCompanyFile = value; }
        }

        /// <summary>
        /// How many rows the last MYOB import left out.
        /// </summary>
        public int MYOBSkipCount
        {
            get { return m_MYOBSkipCount; }
            set { m_MYOBSkipCount = value; }
        }

        /// <summary>
        /// The rows the last MYOB import left out, and why.
        /// </summary>
        public string MYOBSkipCountMessage
        {
            get { return m_MYOBSkipCountMessage; }
            set { m_MYOBSkipCountMessage = value; }
        }
        #endregion
    }
}
