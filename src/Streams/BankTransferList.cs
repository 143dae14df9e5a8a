/*
 * Holds one bank transfer record as plain get/set properties over fields inherited from
 * BaseBankTransferList, with no logic of its own. Scalar values such as TxnID, TxnDate and
 * EditSequence are kept as strings exactly as assigned, with no parsing or checking. Account
 * references, balances, class references and amounts are held as arrays.
 */
using System;
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// Implemenation of Bank Transfer List
    /// All operation around the Bank Transfer List will be placed herewith
    /// </summary>
    public class BankTransferList : BaseBankTransferList
    {
        #region Public Property
        public string TxnID
        {
            get { return m_TxnID; }
            set { m_TxnID = value; }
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

        public string EditSequence
        {
            get { return m_EditSequence; }
            set { m_EditSequence = value; }
        }
        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        /// <summary>
        /// The setter stores the caller's array reference itself, not a copy, so later changes made
        /// through either reference show through the other; every array property below behaves the
        /// same way.
        /// </summary>
        public string[] TransferFromAccountRef
        {
            get { return m_TransferFromAccountRef; }
            set { m_TransferFromAccountRef = value; }
        }

        /// <summary>
        /// Entries are nullable, so a slot can hold no balance at all, which is distinct from a
        /// balance of zero.
        /// </summary>
        public Nullable<decimal>[] FromAccountBalance
        {
            get { return m_FromAccountBalance; }
            set { m_FromAccountBalance = value; }
        }

        public string[] TransferToAccountRef
        {
            get { return m_TransferToAccountRef; }
            set { m_TransferToAccountRef = value; }
        }

        public Nullable<decimal>[] ToAccountBalance
        {
            get { return m_ToAccountBalance; }
            set { m_ToAccountBalance = value; }
        }

        public string[] ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public Nullable<decimal>[] Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }
        #endregion
    }
}
