namespace Streams
{
    /// <summary>
    /// The fields behind the properties of BankTransferList. Line lists start empty.
    /// </summary>
    public class BaseBankTransferList
    {
        #region Protected Members
        protected decimal?[] m_Amount;
        protected string[] m_ClassRef;
        protected string m_EditSequence;
        protected decimal?[] m_FromAccountBalance;
        protected string m_Memo;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected decimal?[] m_ToAccountBalance;
        protected string[] m_TransferFromAccountRef;
        protected string[] m_TransferToAccountRef;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string m_TxnNumber;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader of the transfers writes these at the first place only.
        /// </summary>
        public BaseBankTransferList()
        {
            m_TransferFromAccountRef = new string[1];
            m_TransferToAccountRef = new string[1];
            m_ClassRef = new string[1];
            m_FromAccountBalance = new decimal?[1];
            m_ToAccountBalance = new decimal?[1];
            m_Amount = new decimal?[1];
        }
        #endregion
    }
}
