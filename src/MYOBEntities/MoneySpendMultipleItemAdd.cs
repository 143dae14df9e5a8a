/*
 * Holds one money-spend record as plain data: every field is a string behind a pass-through
 * property, so values are kept exactly as given, with no parsing, trimming, length limit or check.
 * No property depends on another, and calls need no order; a caller sets whichever ones it needs
 * after construction. Amounts, dates, rates and flags are all text here, so converting or
 * formatting them is left to the code that reads or writes the record.
 */
using System;

namespace MYOBEntities
{
    public class MoneySpendMultipleItemAdd
    {
        // member variables

        private String m_ChequeAccount;
        private String m_ChequeNumber;
        private String m_PaymentDate;
        /// <summary>
        /// Inclusive and AlreadyPrinted are text rather than bool, so any marker string the caller
        /// writes is kept as is and nothing checks it.
        /// </summary>
        private String m_Inclusive;
        private String m_CoLastName;
        private String m_FirstName;
        /// <summary>
        /// The four payee lines are separate strings with no length cap, unlike the truncating
        /// setters of MyobSalesOrderList.
        /// </summary>
        private String m_PayeeLine1;
        private String m_PayeeLine2;
        private String m_PayeeLine3;
        private String m_PayeeLine4;
        private String m_Memo;
        private String m_AllocationAccount;
        /// <summary>
        /// ExTaxAmount, IncTaxAmount, GSTAmount and the import amounts are separate strings, and
        /// nothing here derives one from another, so a caller that changes one must keep the others
        /// consistent itself.
        /// </summary>
        private String m_ExTaxAmount;
        private String m_IncTaxAmount;
        private String m_Job;
        private String m_TaxCode;
        private String m_NonGSTImportAmount;
        private String m_GSTAmount;
        private String m_ImportDutyAmount;
        private String m_AlreadyPrinted;
        private String m_CurrencyCode;
        /// <summary>
        /// ExchangeRate is also text, and no culture or decimal format is applied, so the reader
        /// must parse it with the format the writer used.
        /// </summary>
        private String m_ExchangeRate;
        private String m_StatementText;
        private String m_AllocationMemo;
        private String m_Category;
        private String m_CardID;
        private String m_RecordID;
        private String m_DeliveryStatus;

        /// <summary>
        /// The constructor assigns nothing, so every property reads null until set, and callers
        /// that concatenate or measure them must allow for null.
        /// </summary>
        public MoneySpendMultipleItemAdd()
        {
            // default constructor
        }

        /// <summary>
        /// Each property below reads and writes only its own backing field, with no side effects,
        /// so setting one never alters another.
        /// </summary>
        public String ChequeAccount
        {
            get { return m_ChequeAccount; }
            set { m_ChequeAccount = value; }
        }
        
        public String ChequeNumber
        {
            get { return m_ChequeNumber; }
            set { m_ChequeNumber = value; }
        }
        
        public String PaymentDate
        {
            get { return m_PaymentDate; }
            set { m_PaymentDate = value; }
        }

        public String Inclusive
        {
            get { return m_Inclusive; }
            set { m_Inclusive = value; }
        }
        
        public String CoLastName
        {
            get { return m_CoLastName; }
            set { m_CoLastName = value; }
        }

        public String FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public String PayeeLine1
        {
            get { return m_PayeeLine1; }
            set { m_PayeeLine1 = value; }
        }
        
        public String PayeeLine2
        {
            get { return m_PayeeLine2; }
            set { m_PayeeLine2 = value; }
        }
        
        public String PayeeLine3
        {
            get { return m_PayeeLine3; }
            set { m_PayeeLine3 = value; }
        }

        public String PayeeLine4
        {
            get { return m_PayeeLine4; }
            set { m_PayeeLine4 = value; }
        }

        public String Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public String AllocationAccount
        {
            get { return m_AllocationAccount; }
            set { m_AllocationAccount = value; }
        }

        public String ExTaxAmount
        {
            get { return m_ExTaxAmount; }
            set { m_ExTaxAmount = value; }
        }

        public String IncTaxAmount
        {
            get { return m_IncTaxAmount; }
            set { m_IncTaxAmount = value; }
        }
        
        public String Job
        {
            get { return m_Job; }
            set { m_Job = value; }
        }

        public String TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
        }

        public String NonGSTImportAmount
        {
            get { return m_NonGSTImportAmount; }
            set { m_NonGSTImportAmount = value; }
        }

        public String GSTAmount
        {
            get { return m_GSTAmount; }
            set { m_GSTAmount = value; }
        }
        
        public String ImportDutyAmount
        {
            get { return m_ImportDutyAmount; }
            set { m_ImportDutyAmount = value; }
        }

        public String AlreadyPrinted
        {
            get { return m_AlreadyPrinted; }
            set { m_AlreadyPrinted = value; }
        }

        public String CurrencyCode
        {
            get { return m_CurrencyCode; }
            set { m_CurrencyCode = value; }
        }

        public String ExchangeRate
        {
            get { return m_ExchangeRate; }
            set { m_ExchangeRate = value; }
        }

        public String StatementText
        {
            get { return m_StatementText; }
            set { m_StatementText = value; }
        }
        
        public String AllocationMemo
        {
            get { return m_AllocationMemo; }
            set { m_AllocationMemo = value; }
        }

        public String Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        public String CardID
        {
            get { return m_CardID; }
            set { m_CardID = value; }
        }
        
        /// <summary>
        /// RecordID is a string, so nothing here orders records by it or enforces that it is
        /// unique.
        /// </summary>
        public String RecordID
        {
            get { return m_RecordID; }
            set { m_RecordID = value; }
        }

        /// <summary>
        /// DeliveryStatus is free text, and nothing limits it to a fixed set of values.
        /// </summary>
        public String DeliveryStatus
        {
            get { return m_DeliveryStatus; }
            set { m_DeliveryStatus = value; }
        }
    }
}
