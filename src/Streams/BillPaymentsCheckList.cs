/*
 * Carries one bill payment by check as plain get/set properties over protected fields, with no
 * validation or conversion. Header values, including the payee address split into Addr1, Addr2,
 * City, State, PostalCode and Country, are single strings, and the three ATR arrays hold per-line
 * values. Every field starts null, and array getters return the stored array, not a copy.
 */
namespace Streams
{
    /// <summary>
    /// One BillPaymentCheckRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class BillPaymentsCheckList
    {
        #region Private Members
        /// <summary>
        /// The ATR arrays are set independently, so their lengths can differ. A loop that reads all
        /// three by one index but is bounded by only one of them can throw IndexOutOfRangeException
        /// on a shorter one.
        /// </summary>
        protected string[] m_ATRRefNumber;
        protected string[] m_ATRTxnAmount;
        protected string[] m_ATRTxnID;
        protected string m_AccountRefFullName;
        /// <summary>
        /// Each address part starts null on its own, so code that joins them must skip null parts
        /// rather than assume all six are present.
        /// </summary>
        protected string m_Addr1;
        protected string m_Addr2;
        /// <summary>
        /// Amount is text, while AmountHomeCurrency and ExchangeRate are decimal?. No code here
        /// derives one from another, so they stay consistent only if the caller sets them that way.
        /// </summary>
        protected string m_Amount;
        protected decimal? m_AmountHomeCurrency;
        protected string m_BankAccountRefNumber;
        protected string m_City;
        protected string m_Country;
        protected string m_CurrencyRefFullName;
        protected decimal? m_ExchangeRate;
        /// <summary>
        /// IsToBePrinted is a string, not a bool, so it holds whatever text it was set to, and any
        /// test on it is a text comparison.
        /// </summary>
        protected string m_IsToBePrinted;
        protected string m_Memo;
        protected string m_PayEntRefFullName;
        protected string m_PostalCode;
        protected string m_RefNumber;
        protected string m_State;
        protected string m_TxnDate;
        /// <summary>
        /// TxnId and TxnNumber are both strings. TxnNumber is never parsed as a number here.
        /// </summary>
        protected string m_TxnId;
        protected string m_TxnNumber;
        #endregion

        #region Properties
        /// <summary>
        /// Setting an array property replaces the reference, so the array passed in stays shared
        /// with the caller and later changes to it show through the getter.
        /// </summary>
        public string[] ATRRefNumber
        {
            get { return m_ATRRefNumber; }
            set { m_ATRRefNumber = value; }
        }

        public string[] ATRTxnAmount
        {
            get { return m_ATRTxnAmount; }
            set { m_ATRTxnAmount = value; }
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

        public string Addr1
        {
            get { return m_Addr1; }
            set { m_Addr1 = value; }
        }

        public string Addr2
        {
            get { return m_Addr2; }
            set { m_Addr2 = value; }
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

        public string BankAccountRefNumber
        {
            get { return m_BankAccountRefNumber; }
            set { m_BankAccountRefNumber = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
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

        public string IsToBePrinted
        {
            get { return m_IsToBePrinted; }
            set { m_IsToBePrinted = value; }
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

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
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
