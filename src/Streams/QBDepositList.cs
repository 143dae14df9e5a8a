/*
 * Holds one deposit as data for the export. Header values are single strings, and each deposit
 * line is spread across parallel lists. Line amounts, deposit amounts and check numbers are lists
 * of decimal?. The other line values, the header totals and the exchange rate stay strings. Every
 * list is created empty with the object, and the properties hand out or replace the list objects
 * themselves.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// One DepositRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class QBDepositList
    {
        #region Private Members
        protected List<string> m_AccountRefFullName = new List<string>();
        /// <summary>
        /// Because the element type is decimal?, a line with no amount can still take a slot as
        /// null, which keeps its index in step with the string lists. Arithmetic on an element
        /// needs a HasValue check or ?? first. For example, 10.5, null and 4 summed with ?? 0 give
        /// 14.5.
        /// </summary>
        protected List<decimal?> m_Amount = new List<decimal?>();
        protected List<string> m_CashBackMemo = new List<string>();
        /// <summary>
        /// CheckNumber is numeric here, so it cannot hold letters or leading zeros. A check written
        /// 00123 is held as 123.
        /// </summary>
        protected List<decimal?> m_CheckNumber = new List<decimal?>();
        protected List<string> m_ClassRefFullName = new List<string>();
        protected string m_CurrencyRefFullName;
        protected List<decimal?> m_DepositAmount = new List<decimal?>();
        protected List<string> m_DepositLineMemo = new List<string>();
        protected string m_DepositToAccountRefFullName;
        /// <summary>
        /// DepositTotal and DepositTotalInHomeCurrency are strings, unlike the decimal? line
        /// amounts, so comparing the total with a sum of lines needs parsing it first.
        /// </summary>
        protected string m_DepositTotal;
        protected string m_DepositTotalInHomeCurrency;
        /// <summary>
        /// DepositeTxnLineID is a separate list from TxnLineID, and nothing here links the two or
        /// makes their counts agree.
        /// </summary>
        protected List<string> m_DepositeTxnLineID = new List<string>();
        protected string m_EditSequence;
        protected List<string> m_EntityRefFullName = new List<string>();
        protected string m_ExchangeRate;
        protected List<string> m_ItemFullName = new List<string>();
        protected string m_Memo;
        protected List<string> m_PaymentMethodRefFullName = new List<string>();
        protected string m_TimeCreated;
        protected string m_TimeModified;
        protected string m_TxnDate;
        protected string m_TxnID;
        protected List<string> m_TxnLineID = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// A list setter stores the caller's list itself and accepts null. After that, Count on
        /// that property throws NullReferenceException until a list is assigned again.
        /// </summary>
        public List<string> AccountRefFullName
        {
            get { return m_AccountRefFullName; }
            set { m_AccountRefFullName = value; }
        }

        public List<decimal?> Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public List<string> CashBackMemo
        {
            get { return m_CashBackMemo; }
            set { m_CashBackMemo = value; }
        }

        public List<decimal?> CheckNumber
        {
            get { return m_CheckNumber; }
            set { m_CheckNumber = value; }
        }

        public List<string> ClassRefFullName
        {
            get { return m_ClassRefFullName; }
            set { m_ClassRefFullName = value; }
        }

        public string CurrencyRefFullName
        {
            get { return m_CurrencyRefFullName; }
            set { m_CurrencyRefFullName = value; }
        }

        public List<decimal?> DepositAmount
        {
            get { return m_DepositAmount; }
            set { m_DepositAmount = value; }
        }

        public List<string> DepositLineMemo
        {
            get { return m_DepositLineMemo; }
            set { m_DepositLineMemo = value; }
        }

        public string DepositToAccountRefFullName
        {
            get { return m_DepositToAccountRefFullName; }
            set { m_DepositToAccountRefFullName = value; }
        }

        public string DepositTotal
        {
            get { return m_DepositTotal; }
            set { m_DepositTotal = value; }
        }

        public string DepositTotalInHomeCurrency
        {
            get { return m_DepositTotalInHomeCurrency; }
            set { m_DepositTotalInHomeCurrency = value; }
        }

        public List<string> DepositeTxnLineID
        {
            get { return m_DepositeTxnLineID; }
            set { m_DepositeTxnLineID = value; }
        }

        public string EditSequence
        {
            get { return m_EditSequence; }
            set { m_EditSequence = value; }
        }

        public List<string> EntityRefFullName
        {
            get { return m_EntityRefFullName; }
            set { m_EntityRefFullName = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public List<string> ItemFullName
        {
            get { return m_ItemFullName; }
            set { m_ItemFullName = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public List<string> PaymentMethodRefFullName
        {
            get { return m_PaymentMethodRefFullName; }
            set { m_PaymentMethodRefFullName = value; }
        }

        public string TimeCreated
        {
            get { return m_TimeCreated; }
            set { m_TimeCreated = value; }
        }

        public string TimeModified
        {
            get { return m_TimeModified; }
            set { m_TimeModified = value; }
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

        /// <summary>
        /// No member counts lines, so callers take the line count from one of the lists, such as
        /// TxnLineID.Count.
        /// </summary>
        public List<string> TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }
        #endregion
    }
}
