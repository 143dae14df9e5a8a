/*
 * Holds one received payment as plain properties, each of which reads and writes its own protected
 * field with no checks or conversion, so whatever a reader assigns comes back unchanged. The
 * applied-transaction values sit in separate arrays that stay parallel only through the indexes
 * the filling code uses. The constructor allocates only the type array; the amount, discount,
 * discount-name, reference-number and ID arrays stay null until a caller assigns them. Money and
 * rate values are nullable decimals, so a missing value is null rather than zero, while the date
 * and the unused amounts are kept as strings.
 */
namespace Streams
{
    /// <summary>
    /// One ReceivePaymentRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class ReceivedPaymentsList
    {
        #region Private Members
        protected string m_ARAccountRefFullName;
        /// <summary>
        /// Starts null, so a reader must assign a whole array before writing any element; its
        /// length need not match the 500 slots of the type array.
        /// </summary>
        protected decimal?[] m_ATRAmount;
        protected decimal?[] m_ATRDiscountAmount;
        protected string[] m_ATRDiscountAmountName;
        protected string[] m_ATRRefNumber;
        /// <summary>
        /// Also null until assigned; entry i should identify the same applied transaction whose
        /// amount sits at ATRAmount[i].
        /// </summary>
        protected string[] m_ATRTxnID;
        protected string[] m_ATRTxnType;
        protected string m_CurrencyRefFullName;
        protected string m_CustomerRefFullName;
        protected string m_DepositToAccountRefFullName;
        protected decimal? m_ExchangeRate;
        protected string m_Memo;
        protected string m_PaymentMethodRefFullName;
        protected string m_RefNumber;
        protected decimal? m_TotalAmount;
        protected decimal? m_TotalAmountInHomeCurrency;
        /// <summary>
        /// Kept as text; no date parsing or format check happens in this class.
        /// </summary>
        protected string m_TxnDate;
        protected string m_TxnID;
        /// <summary>
        /// Stored as strings, unlike the decimal totals, so any sum or comparison with TotalAmount
        /// needs parsing first.
        /// </summary>
        protected string m_UnusedCredits;
        protected string m_UnusedPayment;
        #endregion

        #region Constructor
        /// <summary>
        /// The reader writes the applied transactions' types by position without sizing the array: room for 500.
        /// </summary>
        public ReceivedPaymentsList()
        {
            m_ATRTxnType = new string[500];
        }
        #endregion

        #region Properties
        public string ARAccountRefFullName
        {
            get { return m_ARAccountRefFullName; }
            set { m_ARAccountRefFullName = value; }
        }

        /// <summary>
        /// A null entry marks a transaction with no amount and keeps every later entry at its own
        /// index.
        /// </summary>
        public decimal?[] ATRAmount
        {
            get { return m_ATRAmount; }
            set { m_ATRAmount = value; }
        }

        public decimal?[] ATRDiscountAmount
        {
            get { return m_ATRDiscountAmount; }
            set { m_ATRDiscountAmount = value; }
        }

        public string[] ATRDiscountAmountName
        {
            get { return m_ATRDiscountAmountName; }
            set { m_ATRDiscountAmountName = value; }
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

        /// <summary>
        /// The getter returns the stored array itself, so element writes land in this object. A
        /// setter call with a shorter array drops the 500-slot room, and any index of 500 or more
        /// throws IndexOutOfRangeException. Slots past the last one written stay null: with three
        /// applied transactions, entries 3 to 499 are null, so the array length is not the count of
        /// transactions.
        /// </summary>
        public string[] ATRTxnType
        {
            get { return m_ATRTxnType; }
            set { m_ATRTxnType = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        public string CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public string DepositToAccountRefFullName
        {
            get { return m_DepositToAccountRefFullName; }
            set { m_DepositToAccountRefFullName = value; }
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

        public string PaymentMethodRefFullName
        {
            get { return m_PaymentMethodRefFullName; }
            set { m_PaymentMethodRefFullName = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        /// <summary>
        /// Null means no total was set; nothing here treats it as zero.
        /// </summary>
        public decimal? TotalAmount
        {
            get { return m_TotalAmount; }
            set { m_TotalAmount = value; }
        }

        public decimal? TotalAmountInHomeCurrency
        {
            get { return m_TotalAmountInHomeCurrency; }
            set { m_TotalAmountInHomeCurrency = value; }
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

        public string UnusedCredits
        {
            get { return m_UnusedCredits; }
            set { m_UnusedCredits = value; }
        }

        public string UnusedPayment
        {
            get { return m_UnusedPayment; }
            set { m_UnusedPayment = value; }
        }
        #endregion
    }
}
