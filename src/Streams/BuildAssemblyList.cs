/*
 * Carries one assembly build as plain get/set properties over protected fields, with no
 * validation, parsing or copying. Single fields describe the build itself: the assembly item, its
 * site and location, lot and serial number, quantities and transaction identifiers. The string
 * arrays hold per-line values such as item name, description, quantity needed and on hand, lot and
 * serial number, and line ID. Every field starts null, including the nullable IsPending and
 * QuantityToBuild.
 */
namespace Streams
{
    /// <summary>
    /// One BuildAssemblyRet of a QuickBooks reply: header values are single fields; line values are lists
    /// with one entry per line, so that one index describes one line across the lists.
    /// </summary>
    public class BuildAssemblyList
    {
        #region Private Members
        /// <summary>
        /// FullName and Name are arrays like the ItemRef arrays but are set independently of them,
        /// so their lengths need not match the other line arrays.
        /// </summary>
        protected string[] m_FullName;
        protected string m_InventorySiteLocationRefFullName;
        protected string m_InventorySiteRefFullName;
        /// <summary>
        /// IsPending is bool?, so it has three states: null when never set, true and false. Code
        /// reading it must test HasValue or compare it with true rather than cast it, because a
        /// cast of null throws.
        /// </summary>
        protected bool? m_IsPending;
        protected string m_ItemInventoryAssemblyRefFullName;
        protected string[] m_ItemRefDesc;
        protected string[] m_ItemRefFullName;
        protected string[] m_ItemRefInventorySiteLocationRef;
        protected string[] m_ItemRefInventorySiteRef;
        protected string[] m_ItemRefLotNumber;
        /// <summary>
        /// Line quantities are kept as text in these arrays, while QuantityToBuild is decimal?.
        /// Summing or comparing line quantities therefore needs a parse of each entry, and an entry
        /// that is not numeric makes that parse fail.
        /// </summary>
        protected string[] m_ItemRefQuantityNeeded;
        protected string[] m_ItemRefQuantityOnHand;
        protected string[] m_ItemRefSerialNumber;
        protected string m_LotNumber;
        protected string m_Memo;
        protected string[] m_Name;
        /// <summary>
        /// QuantityCanBuild, QuantityOnHand and QuantityOnSalesOrder are strings, unlike
        /// QuantityToBuild. They keep whatever text was assigned and can hold values that are not
        /// numeric.
        /// </summary>
        protected string m_QuantityCanBuild;
        protected string m_QuantityOnHand;
        protected string m_QuantityOnSalesOrder;
        /// <summary>
        /// A null QuantityToBuild means the value was never set, which is distinct from a set value
        /// of 0.
        /// </summary>
        protected decimal? m_QuantityToBuild;
        protected string m_RefNumber;
        protected string m_SerialNumber;
        protected string m_TxnDate;
        /// <summary>
        /// TxnID is a single string for the whole build, while TxnLineID is an array with one ID
        /// per line.
        /// </summary>
        protected string m_TxnID;
        protected string[] m_TxnLineID;
        protected string m_TxnNumber;
        #endregion

        #region Properties
        /// <summary>
        /// Each array getter returns the stored array itself, so changing an element through it
        /// changes this object. Assigning a new array replaces the reference rather than copying
        /// into the old one.
        /// </summary>
        public string[] FullName
        {
            get { return m_FullName; }
            set { m_FullName = value; }
        }

        public string InventorySiteLocationRefFullName
        {
            get { return m_InventorySiteLocationRefFullName; }
            set { m_InventorySiteLocationRefFullName = value; }
        }

        public string InventorySiteRefFullName
        {
            get { return m_InventorySiteRefFullName; }
            set { m_InventorySiteRefFullName = value; }
        }

        public bool? IsPending
        {
            get { return m_IsPending; }
            set { m_IsPending = value; }
        }

        public string ItemInventoryAssemblyRefFullName
        {
            get { return m_ItemInventoryAssemblyRefFullName; }
            set { m_ItemInventoryAssemblyRefFullName = value; }
        }

        public string[] ItemRefDesc
        {
            get { return m_ItemRefDesc; }
            set { m_ItemRefDesc = value; }
        }

        public string[] ItemRefFullName
        {
            get { return m_ItemRefFullName; }
            set { m_ItemRefFullName = value; }
        }

        public string[] ItemRefInventorySiteLocationRef
        {
            get { return m_ItemRefInventorySiteLocationRef; }
            set { m_ItemRefInventorySiteLocationRef = value; }
        }

        public string[] ItemRefInventorySiteRef
        {
            get { return m_ItemRefInventorySiteRef; }
            set { m_ItemRefInventorySiteRef = value; }
        }

        public string[] ItemRefLotNumber
        {
            get { return m_ItemRefLotNumber; }
            set { m_ItemRefLotNumber = value; }
        }

        public string[] ItemRefQuantityNeeded
        {
            get { return m_ItemRefQuantityNeeded; }
            set { m_ItemRefQuantityNeeded = value; }
        }

        public string[] ItemRefQuantityOnHand
        {
            get { return m_ItemRefQuantityOnHand; }
            set { m_ItemRefQuantityOnHand = value; }
        }

        public string[] ItemRefSerialNumber
        {
            get { return m_ItemRefSerialNumber; }
            set { m_ItemRefSerialNumber = value; }
        }

        public string LotNumber
        {
            get { return m_LotNumber; }
            set { m_LotNumber = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string[] Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string QuantityCanBuild
        {
            get { return m_QuantityCanBuild; }
            set { m_QuantityCanBuild = value; }
        }

        public string QuantityOnHand
        {
            get { return m_QuantityOnHand; }
            set { m_QuantityOnHand = value; }
        }

        public string QuantityOnSalesOrder
        {
            get { return m_QuantityOnSalesOrder; }
            set { m_QuantityOnSalesOrder = value; }
        }

        public decimal? QuantityToBuild
        {
            get { return m_QuantityToBuild; }
            set { m_QuantityToBuild = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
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

        public string[] TxnLineID
        {
            get { return m_TxnLineID; }
            set { m_TxnLineID = value; }
        }

        public string TxnNumber
        {
            get { return m_TxnNumber; }
            set { m_TxnNumber = value; }
        }
        #endregion
    }
}
