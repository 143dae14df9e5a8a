/*
 * Holds one Receive Money record as plain text properties, and a collection that keeps such
 * records in the order they are added. Every field is a string that starts out null and is set and
 * read back unchanged, so parsing, trimming and checking of dates, amounts, codes and flags all
 * fall to the code that fills or reads the entries. The entry has no behaviour of its own, and the
 * collection adds nothing to Collection<T> beyond its element type.
 */
namespace MYOBEntities
{
    /// <summary>
    /// One Receive Money record read from a row, with the fields of MYOB's Receive Money import (IMPORT_RECEIVE_MONEY), kept as text.
    /// </summary>
    public class MYOBMoneyReceivedEntry
    {
        #region Member Variables
        /// <summary>
        /// Fields are listed alphabetically by name, not grouped by meaning, and no attributes or
        /// members here depend on their order.
        /// </summary>
        private string m_AllocationAccount;
        private string m_AllocationMemo;
        /// <summary>
        /// Card details (authorisation code, card number, expiry date, name on card) are held as
        /// the given text; no format, length or masking is applied here.
        /// </summary>
        private string m_AuthorisationCode;
        /// <summary>
        /// CardID, CoLastName and FirstName are separate strings; nothing here checks that one of
        /// them is set or that they agree.
        /// </summary>
        private string m_CardID;
        private string m_CardNumber;
        private string m_Category;
        private string m_CoLastName;
        /// <summary>
        /// CurrencyCode and ExchangeRate are text too; no rate is computed or looked up from the
        /// code.
        /// </summary>
        private string m_CurrencyCode;
        private string m_DepositAccount;
        /// <summary>
        /// The drawer's account name and number, BSB and cheque number are kept as separate strings
        /// with no check of their layout.
        /// </summary>
        private string m_DrawerAccountName;
        private string m_DrawerAccountNumber;
        private string m_DrawerBSB;
        private string m_DrawerChequeNumber;
        /// <summary>
        /// ExTaxAmount and IncTaxAmount are independent strings; nothing here derives one from the
        /// other or ties either to Inclusive or TaxCode.
        /// </summary>
        private string m_ExTaxAmount;
        private string m_ExchangeRate;
        private string m_ExpiryDate;
        private string m_FirstName;
        private string m_IncTaxAmount;
        /// <summary>
        /// Inclusive has no fixed set of values here; any text, empty or null is accepted.
        /// </summary>
        private string m_Inclusive;
        private string m_Job;
        private string m_Memo;
        private string m_NameOnCard;
        private string m_PaymentMethod;
        private string m_PaymentNotes;
        /// <summary>
        /// ReceiptDate is stored as text in whatever form it was read, so the date format is
        /// decided by the code that parses it.
        /// </summary>
        private string m_ReceiptDate;
        /// <summary>
        /// RecordID and TransactionID are plain strings; nothing here enforces uniqueness or ties
        /// them to other records.
        /// </summary>
        private string m_RecordID;
        private string m_TaxCode;
        private string m_TransactionID;
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads and writes its field directly, with no check, so null, empty and
        /// untrimmed values pass through unchanged.
        /// </summary>
        public string AllocationAccount
        {
            get { return m_AllocationAccount; }
            set { m_AllocationAccount = value; }
        }

        public string AllocationMemo
        {
            get { return m_AllocationMemo; }
            set { m_AllocationMemo = value; }
        }

        public string AuthorisationCode
        {
            get { return m_AuthorisationCode; }
            set { m_AuthorisationCode = value; }
        }

        public string CardID
        {
            get { return m_CardID; }
            set { m_CardID = value; }
        }

        public string CardNumber
        {
            get { return m_CardNumber; }
            set { m_CardNumber = value; }
        }

        public string Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        public string CoLastName
        {
            get { return m_CoLastName; }
            set { m_CoLastName = value; }
        }

        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set { m_CurrencyCode = value; }
        }

        public string DepositAccount
        {
            get { return m_DepositAccount; }
            set { m_DepositAccount = value; }
        }

        public string DrawerAccountName
        {
            get { return m_DrawerAccountName; }
            set { m_DrawerAccountName = value; }
        }

        public string DrawerAccountNumber
        {
            get { return m_DrawerAccountNumber; }
            set { m_DrawerAccountNumber = value; }
        }

        public string DrawerBSB
        {
            get { return m_DrawerBSB; }
            set { m_DrawerBSB = value; }
        }

        public string DrawerChequeNumber
        {
            get { return m_DrawerChequeNumber; }
            set { m_DrawerChequeNumber = value; }
        }

        public string ExTaxAmount
        {
            get { return m_ExTaxAmount; }
            set { m_ExTaxAmount = value; }
        }

        public string ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public string ExpiryDate
        {
            get { return m_ExpiryDate; }
            set { m_ExpiryDate = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string IncTaxAmount
        {
            get { return m_IncTaxAmount; }
            set { m_IncTaxAmount = value; }
        }

        public string Inclusive
        {
            get { return m_Inclusive; }
            set { m_Inclusive = value; }
        }

        public string Job
        {
            get { return m_Job; }
            set { m_Job = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string NameOnCard
        {
            get { return m_NameOnCard; }
            set { m_NameOnCard = value; }
        }

        public string PaymentMethod
        {
            get { return m_PaymentMethod; }
            set { m_PaymentMethod = value; }
        }

        public string PaymentNotes
        {
            get { return m_PaymentNotes; }
            set { m_PaymentNotes = value; }
        }

        public string ReceiptDate
        {
            get { return m_ReceiptDate; }
            set { m_ReceiptDate = value; }
        }

        public string RecordID
        {
            get { return m_RecordID; }
            set { m_RecordID = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }

        public string TransactionID
        {
            get { return m_TransactionID; }
            set { m_TransactionID = value; }
        }
        #endregion
    }

    /// <summary>
    /// Holds the Receive Money records of an import in row order.
    /// </summary>
    public class MYOBMoneyReceivedCollection : System.Collections.ObjectModel.Collection<MYOBMoneyReceivedEntry>
    {
    }
}
