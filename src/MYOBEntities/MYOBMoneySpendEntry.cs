/*
 * Holds one Spend Money record as plain text properties that are set and read back unchanged.
 * Every field is a string that starts out null, so parsing, trimming and checking of dates,
 * amounts, tax codes and flags fall to the code that fills or reads the entry. The type has no
 * methods or logic of its own, and nothing here relates one field to another.
 */
namespace MYOBEntities
{
    /// <summary>
    /// One Spend Money record read from a row, with the fields of MYOB's Spend Money import (IMPORT_SPEND_MONEY), kept as text.
    /// </summary>
    public class MYOBMoneySpendEntry
    {
        #region Member Variables
        /// <summary>
        /// Fields are listed alphabetically by name, not grouped by meaning, and nothing here
        /// depends on their order.
        /// </summary>
        private string m_AllocationAccount;
        private string m_AllocationMemo;
        /// <summary>
        /// AlreadyPrinted and DeliveryStatus are text flags with no fixed values; any string, empty
        /// or null is accepted.
        /// </summary>
        private string m_AlreadyPrinted;
        private string m_CardID;
        private string m_Category;
        /// <summary>
        /// ChequeAccount and ChequeNumber are kept as text with no check that the number is numeric
        /// or unique.
        /// </summary>
        private string m_ChequeAccount;
        private string m_ChequeNumber;
        /// <summary>
        /// CoLastName, FirstName and CardID are separate strings; nothing here requires one of them
        /// or checks that they match.
        /// </summary>
        private string m_CoLastName;
        private string m_CurrencyCode;
        private string m_DeliveryStatus;
        /// <summary>
        /// The four amounts (ex-tax, import duty, inc-tax, non-GST import) are independent strings;
        /// no sum, rounding or tie to Inclusive or TaxCode is applied here.
        /// </summary>
        private string m_ExTaxAmount;
        private string m_ExchangeRate;
        private string m_FirstName;
        private string m_ImportDutyAmount;
        private string m_IncTaxAmount;
        private string m_Inclusive;
        private string m_Job;
        private string m_Memo;
        private string m_NonGSTImportAmount;
        /// <summary>
        /// The payee address is four separate lines; they are never joined, split or length-checked
        /// here, and any of them may stay null.
        /// </summary>
        private string m_PayeeLine1;
        private string m_PayeeLine2;
        private string m_PayeeLine3;
        private string m_PayeeLine4;
        /// <summary>
        /// PaymentDate is held as text in whatever form it was read, so the accepted date format is
        /// set by whatever parses it.
        /// </summary>
        private string m_PaymentDate;
        /// <summary>
        /// RecordID is a plain string with no uniqueness or link to other records enforced here.
        /// </summary>
        private string m_RecordID;
        private string m_StatementText;
        private string m_TaxCode;
        #endregion

        #region Properties
        /// <summary>
        /// Each property reads and writes its field directly, with no conversion or check, so null,
        /// empty and untrimmed values pass through unchanged.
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

        public string AlreadyPrinted
        {
            get { return m_AlreadyPrinted; }
            set { m_AlreadyPrinted = value; }
        }

        public string CardID
        {
            get { return m_CardID; }
            set { m_CardID = value; }
        }

        public string Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        public string ChequeAccount
        {
            get { return m_ChequeAccount; }
            set { m_ChequeAccount = value; }
        }

        public string ChequeNumber
        {
            get { return m_ChequeNumber; }
            set { m_ChequeNumber = value; }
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

        public string DeliveryStatus
        {
            get { return m_DeliveryStatus; }
            set { m_DeliveryStatus = value; }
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

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string ImportDutyAmount
        {
            get { return m_ImportDutyAmount; }
            set { m_ImportDutyAmount = value; }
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

        public string NonGSTImportAmount
        {
            get { return m_NonGSTImportAmount; }
            set { m_NonGSTImportAmount = value; }
        }

        public string PayeeLine1
        {
            get { return m_PayeeLine1; }
            set { m_PayeeLine1 = value; }
        }

        public string PayeeLine2
        {
            get { return m_PayeeLine2; }
            set { m_PayeeLine2 = value; }
        }

        public string PayeeLine3
        {
            get { return m_PayeeLine3; }
            set { m_PayeeLine3 = value; }
        }

        public string PayeeLine4
        {
            get { return m_PayeeLine4; }
            set { m_PayeeLine4 = value; }
        }

        public string PaymentDate
        {
            get { return m_PaymentDate; }
            set { m_PaymentDate = value; }
        }

        public string RecordID
        {
            get { return m_RecordID; }
            set { m_RecordID = value; }
        }

        public string StatementText
        {
            get { return m_StatementText; }
            set { m_StatementText = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }
        #endregion
    }
}
