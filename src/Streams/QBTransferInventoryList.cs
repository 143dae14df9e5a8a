/*
 * Stores one inventory transfer as plain get and set data with no parsing or checks. Each value
 * keeps the reply's text, or null where nothing was set. A transfer line is read by using the same
 * index in every array property. Nothing here keeps those indexes aligned, so a caller that
 * replaces one array must keep it in step with the others.
 */
namespace Streams
{
    /// <summary>
    /// One TransferInventoryRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class QBTransferInventoryList
    {
        #region Private Members
        /// <summary>
        /// Each per-line array shares its index positions with m_ItemRefFullName,
        /// m_QuantityToTransfer and the other arrays. The non-array fields hold one value for the
        /// whole transfer.
        /// </summary>
        protected string[] m_FromInventorySiteLineRefFullName;
        protected string m_FromInventorySiteRefFullName;
        protected string m_FromInventorySiteRefListID;
        protected string[] m_ItemRefFullName;
        protected string[] m_LotNumber;
        protected string m_Memo;
        /// <summary>
        /// Quantities stay as text. A caller that adds them up must parse each non-null entry
        /// itself.
        /// </summary>
        protected string[] m_QuantityToTransfer;
        protected string m_RefNumber;
        protected string[] m_SerialNumber;
        protected string[] m_ToInventorySiteLineRefFullName;
        protected string m_ToInventorySiteRefFullName;
        protected string m_ToInventorySiteRefListID;
        /// <summary>
        /// The date is kept as a string in the reply's own format, because no date conversion
        /// happens here.
        /// </summary>
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string[] m_TxnLineID;
        protected string m_TxnNumber;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the lines by position without sizing the arrays: room for 500 lines; unused places stay null.
        /// </summary>
        public QBTransferInventoryList()
        {
            m_TxnLineID = new string[500];
            m_ItemRefFullName = new string[500];
            m_FromInventorySiteLineRefFullName = new string[500];
            m_ToInventorySiteLineRefFullName = new string[500];
            m_SerialNumber = new string[500];
            m_LotNumber = new string[500];
            m_QuantityToTransfer = new string[500];
        }
        #endregion

        #region Properties
        public string[] FromInventorySiteLineRefFullName
        {
            get { return m_FromInventorySiteLineRefFullName; }
            // The setter stores the given array reference and does not check its length against
            // the other line arrays.
            set { m_FromInventorySiteLineRefFullName = value; }
        }

        public string FromInventorySiteRefFullName
        {
            get { return m_FromInventorySiteRefFullName; }
            set { m_FromInventorySiteRefFullName = value; }
        }

        public string FromInventorySiteRefListID
        {
            get { return m_FromInventorySiteRefListID; }
            set { m_FromInventorySiteRefListID = value; }
        }

        public string[] ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            set { m_ItemRefFullName = value; }
        }

        public string[] LotNumber
        {
            get { return m_LotNumber; }
            set { m_LotNumber = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string[] QuantityToTransfer
        {
            get { return m_QuantityToTransfer; }
            set { m_QuantityToTransfer = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string[] SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        public string[] ToInventorySiteLineRefFullName
        {
            get { return m_ToInventorySiteLineRefFullName; }
            set { m_ToInventorySiteLineRefFullName = value; }
        }

        public string ToInventorySiteRefFullName
        {
            get { return m_ToInventorySiteRefFullName; }
            set { m_ToInventorySiteRefFullName = value; }
        }

        public string ToInventorySiteRefListID
        {
            get { return m_ToInventorySiteRefListID; }
            set { m_ToInventorySiteRefListID = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
        }

        public string[] TxnLineID
        {
            get { return m_TxnLineID; }
            // If a 10-entry array replaces TxnLineID alone, the other arrays stay at 500 places.
            // Index 10 and above then fail only for this property.
            set { m_TxnLineID = value; }
        }

        /// <summary>
        /// TxnNumber holds one value for the whole transfer, like TxnID, and has no entry per line.
        /// </summary>
        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        #endregion
    }
}
