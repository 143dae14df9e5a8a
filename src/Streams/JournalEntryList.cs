/*
 * Holds one journal entry as plain text for the export. Header values sit in single string fields.
 * Line values sit in two groups of string lists, the CLine lists and the DLine lists, and each
 * group has the same eight fields. Every list is created empty with the object, so reading Count
 * on a fresh entry gives zero rather than failing. The properties hand out and replace the list
 * objects themselves, so anything a caller adds through a getter changes this entry.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One JournalEntryRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class JournalEntryList
    {
        #region Private Members
        /// <summary>
        /// A caller that fills the eight CLine lists has to add to all eight for every line, with a
        /// null or empty placeholder where a value is missing; otherwise later indexes shift.
        /// Nothing here checks that the counts match. With three CLine lines but only two memos,
        /// reading CLineMemo[2] throws ArgumentOutOfRangeException.
        /// </summary>
        protected List<string> m_CLineAccountFullName = new List<string>();
        protected List<string> m_CLineAmount = new List<string>();
        protected List<string> m_CLineBillableStatus = new List<string>();
        protected List<string> m_CLineClassFullName = new List<string>();
        protected List<string> m_CLineEntityFullName = new List<string>();
        protected List<string> m_CLineItemSalesTaxRefFullName = new List<string>();
        protected List<string> m_CLineMemo = new List<string>();
        protected List<string> m_CLineTxnLineId = new List<string>();
        /// <summary>
        /// Header values are kept as the text read and are never parsed. They stay null until set,
        /// so an entry that lacked a value can be told apart from one holding an empty string.
        /// </summary>
        protected string m_CurrencyFullName;
        /// <summary>
        /// The DLine group mirrors the CLine group field for field, but its indexes count only
        /// DLine lines. Nothing here links DLineAmount[0] to CLineAmount[0], and the two groups can
        /// differ in length.
        /// </summary>
        protected List<string> m_DLineAccountFullName = new List<string>();
        protected List<string> m_DLineAmount = new List<string>();
        protected List<string> m_DLineBillableStatus = new List<string>();
        protected List<string> m_DLineClassFullName = new List<string>();
        protected List<string> m_DLineEntityFullName = new List<string>();
        protected List<string> m_DLineItemSalesTaxRefFullName = new List<string>();
        protected List<string> m_DLineMemo = new List<string>();
        protected List<string> m_DLineTxnLineId = new List<string>();
        /// <summary>
        /// ExchangeRate and the three Is values stay strings as well, so any numeric or true/false
        /// reading of them happens in the code that consumes the entry.
        /// </summary>
        protected string m_ExchangeRate;
        protected string m_IsAdjustment;
        protected string m_IsAmountEnteredInHomeCurrency;
        protected string m_IsHomeCurrencyAdjustment;
        protected string m_RefNumber;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected string m_TxnNumber;
        #endregion

        #region Properties
        /// <summary>
        /// A list setter stores the caller's list object rather than a copy and accepts null. After
        /// a null is assigned, reading Count through that property throws NullReferenceException.
        /// </summary>
        public List<string> CLineAccountFullName
        {
            get { return m_CLineAccountFullName; }
            set { m_CLineAccountFullName = value; }
        }

        public List<string> CLineAmount
        {
            get { return m_CLineAmount; }
            set { m_CLineAmount = value; }
        }

        public List<string> CLineBillableStatus
        {
            get { return m_CLineBillableStatus; }
            set { m_CLineBillableStatus = value; }
        }

        public List<string> CLineClassFullName
        {
            get { return m_CLineClassFullName; }
            set { m_CLineClassFullName = value; }
        }

        public List<string> CLineEntityFullName
        {
            get { return m_CLineEntityFullName; }
            set { m_CLineEntityFullName = value; }
        }

        public List<string> CLineItemSalesTaxRefFullName
        {
            get { return m_CLineItemSalesTaxRefFullName; }
            set { m_CLineItemSalesTaxRefFullName = value; }
        }

        public List<string> CLineMemo
        {
            get { return m_CLineMemo; }
            set { m_CLineMemo = value; }
        }

        public List<string> CLineTxnLineId
        {
            get { return m_CLineTxnLineId; }
            set { m_CLineTxnLineId = value; }
        }

        public string CurrencyFullName
        {
            get { return m_CurrencyFullName; }
            set { m_CurrencyFullName = value; }
        }

        public List<string> DLineAccountFullName
        {
            get { return m_DLineAccountFullName; }
            set { m_DLineAccountFullName = value; }
        }

        public List<string> DLineAmount
        {
            get { return m_DLineAmount; }
            set { m_DLineAmount = value; }
        }

        public List<string> DLineBillableStatus
        {
            get { return m_DLineBillableStatus; }
            set { m_DLineBillableStatus = value; }
        }

        public List<string> DLineClassFullName
        {
            get { return m_DLineClassFullName; }
            set { m_DLineClassFullName = value; }
        }

        public List<string> DLineEntityFullName
        {
            get { return m_DLineEntityFullName; }
            set { m_DLineEntityFullName = value; }
        }

        public List<string> DLineItemSalesTaxRefFullName
        {
            get { return m_DLineItemSalesTaxRefFullName; }
            set { m_DLineItemSalesTaxRefFullName = value; }
        }

        public List<string> DLineMemo
        {
            get { return m_DLineMemo; }
            set { m_DLineMemo = value; }
        }

        public List<string> DLineTxnLineId
        {
            get { return m_DLineTxnLineId; }
            set { m_DLineTxnLineId = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string IsAdjustment
        {
            get { return m_IsAdjustment; }
            set { m_IsAdjustment = value; }
        }

        public string IsAmountEnteredInHomeCurrency
        {
            get { return m_IsAmountEnteredInHomeCurrency; }
            set { m_IsAmountEnteredInHomeCurrency = value; }
        }

        public string IsHomeCurrencyAdjustment
        {
            get { return m_IsHomeCurrencyAdjustment; }
            set { m_IsHomeCurrencyAdjustment = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        /// <summary>
        /// TxnDate keeps whatever text format it arrived in, because this class does no date
        /// conversion.
        /// </summary>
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

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        #endregion
    }
}
