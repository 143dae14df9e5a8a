/*
 * Carries one bill payment by credit card as plain get/set properties over protected fields, with
 * no checks, parsing or conversion between them. The three ATR arrays hold per-line values and the
 * other fields hold header values. Every field starts null. Getters return the stored array
 * itself, so a caller that changes an element changes this object's data too.
 */
namespace Streams
{
    /// <summary>
    /// One BillPaymentCreditCardRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class BillPaymentCreditCardList
    {
        #region Private Members
        /// <summary>
        /// The three ATR arrays are assigned separately, so nothing here keeps their lengths equal.
        /// A loop that walks them by one index must be bounded by the shortest one, or it throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected string[] m_ATRAmount;
        protected string[] m_ATRRefNumber;
        protected string[] m_ATRTxnID;
        protected string m_AccountRefFullName;
        /// <summary>
        /// Amount stays as text, while AmountHomeCurrency and ExchangeRate are decimal?. Nothing
        /// converts between them, so Amount keeps whatever format it was given.
        /// </summary>
        protected string m_Amount;
        /// <summary>
        /// Null means the value was never set, which is distinct from a set value of 0.
        /// </summary>
        protected decimal? m_AmountHomeCurrency;
        protected string m_CreditCardAccountRefFullName;
        protected string m_CurrencyRefFullName;
        protected decimal? m_ExchangeRate;
        protected string m_Memo;
        protected string m_PayEntRefFullName;
        protected string m_RefNumber;
        protected string m_TxnDate;
        protected string m_TxnId;
        protected string m_TxnNumber;
        #endregion

        #region Properties
        /// <summary>
        /// Setting an array property replaces the reference and leaves the previous array
        /// unchanged. The array passed in stays shared with the caller.
        /// </summary>
        public string[] ATRAmount
        {
            get { return m_ATRAmount; }
            set { m_ATRAmount = value; }
        }

        public string[] ATRRefNumber
        {
            get { return m_ATRRefNumber; }
            set { m_ATRRefNumber = value; }
        }

        public string[] ATRTxnID
        {
            get { return m_ATRTxnID; }
            set { m_ATRTxnID = value; }
        }

        public string AccountRefFullName
        {
            get { return m_AccountRefFullName; }
            set { m_AccountRefFullName = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public decimal? AmountHomeCurrency
        {
            get { return m_AmountHomeCurrency; }
            set { m_AmountHomeCurrency = value; }
        }

        public string CreditCardAccountRefFullName
        {
            get { return m_CreditCardAccountRefFullName; }
            set { m_CreditCardAccountRefFullName = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        public decimal? ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string PayEntRefFullName
        {
            get { return m_PayEntRefFullName; }
            set { m_PayEntRefFullName = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnId
        {
            get { return m_TxnId; }
            set { m_TxnId = value; }
        }

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        #endregion
    }
}
