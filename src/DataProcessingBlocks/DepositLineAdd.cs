/*
 * Carries the fields of one deposit line as plain settable properties, with reference types for
 * linked records and strings for text and amounts. DepositQBEntry serializes a collection of these
 * into its request. For modify requests, each serialized DepositLineAdd element is rewritten as a
 * DepositLineMod with a TxnLineID of -1, so every instance is sent as a new line.
 */
using System.Xml.Serialization;
using QuickBookEntities;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Line items are serialized as DepositLineAdd elements, which is the tag the string rewriting
    /// in DepositQBEntry searches for. Renaming this type or its element changes what that
    /// rewriting matches.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("DepositLineAdd", Namespace = "", IsNullable = false)]
    public class DepositLineAdd
    {
        #region Private Data Members

        private EntityRef m_EntityRef;
        private AccountRef m_AccountRef;
        private string m_Memo;
        private string m_CheckNumber;
        private PaymentMethodRef m_PaymentMethodRef;
        private ClassRef m_ClassRef;
        /// <summary>
        /// Stays text and reaches QuickBooks exactly as it was set.
        /// </summary>
        private string m_Amount;
        #endregion

        #region Constructors

        public DepositLineAdd()
        {

        }

        #endregion

        #region Public Properties

        public EntityRef EntityRef
        {
            get { return m_EntityRef; }
            set { m_EntityRef = value; }
        }

        public AccountRef AccountRef
        {
            get { return m_AccountRef; }
            set { m_AccountRef = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string CheckNumber
        {
            get { return m_CheckNumber; }
            set { m_CheckNumber = value; }
        }

        public PaymentMethodRef PaymentMethodRef
        {
            get { return m_PaymentMethodRef; }
            set { m_PaymentMethodRef = value; }
        }

        public ClassRef ClassRef
        {
            get { return m_ClassRef; }
            set { m_ClassRef = value; }
        }

        public string Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        #endregion
    }
}
