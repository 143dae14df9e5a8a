namespace Streams
{
    /// <summary>
    /// One ReportRet of a general detail report: column titles and the cell values of the
    /// data, text, subtotal and total rows, each array indexed by row or column.
    /// </summary>
    public class GeneralDetailReport
    {
        #region Private Members
        protected string[] m_ColDescColTitle;
        protected string[] m_DataRowColData;
        protected string[] m_DataRowColID;
        protected string m_NumColumns;
        protected string m_NumRows;
        protected string[] m_SubtotalRowColData;
        protected string[] m_SubtotalRowColID;
        protected string[] m_TextRow;
        protected string[] m_TotalRowColData;
        protected string[] m_TotalRowColID;
        #endregion

        #region Constructor
        /// <summary>
        /// The report's reader writes its cells by position without sizing the arrays, and the
        /// table builder reads one place past the last cell, so the arrays are made with room for
        /// a report of up to 100 columns and 100000 cells; unused places stay null.
        /// </summary>
        public GeneralDetailReport()
        {
            m_ColDescColTitle = new string[100];
            m_DataRowColData = new string[100000];
            m_DataRowColID = new string[100000];
            m_SubtotalRowColData = new string[100000];
            m_SubtotalRowColID = new string[100000];
            m_TextRow = new string[100000];
            m_TotalRowColData = new string[100000];
            m_TotalRowColID = new string[100000];
        }
        #endregion

        #region Properties
        public string[] ColDescColTitle
        {
            get { return m_ColDescColTitle; }
            set { m_ColDescColTitle = value; }
        }

        public string[] DataRowColData
        {
            get { return m_DataRowColData; }
            set { m_DataRowColData = value; }
        }

        public string[] DataRowColID
        {
            get { return m_DataRowColID; }
            set { m_DataRowColID = value; }
        }

        public string NumColumns
        {
            get { return m_NumColumns; }
            set { m_NumColumns = value; }
        }

        public string NumRows
        {
            get { return m_NumRows; }
            set { m_NumRows = value; }
        }

        public string[] SubtotalRowColData
        {
            get { return m_SubtotalRowColData; }
            set { m_SubtotalRowColData = value; }
        }

        public string[] SubtotalRowColID
        {
            get { return m_SubtotalRowColID; }
            set { m_SubtotalRowColID = value; }
        }

        public string[] TextRow
        {
            get { return m_TextRow; }
            set { m_TextRow = value; }
        }

        public string[] TotalRowColData
        {
            get { return m_TotalRowColData; }
            set { m_TotalRowColData = value; }
        }

        public string[] TotalRowColID
        {
            get { return m_TotalRowColID; }
            set { m_TotalRowColID = value; }
        }
        #endregion
    }
}
