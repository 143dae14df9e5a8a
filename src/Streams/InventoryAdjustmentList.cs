/*
 * Represents one inventory adjustment read from QuickBooks as settable properties over fields held
 * in BaseInventoryAdjustmentList. Header values are plain strings, and line values are parallel
 * string lists. QBInventoryAdjustmentListCollection fills these while parsing the query response.
 */
using System.Collections.Generic;
using Streams;
using System.Xml.Serialization;

namespace Streams
{
    public class InventoryAdjustmentList : BaseInventoryAdjustmentList
    {
        private string integrated_stringh = string.Empty;

        #region public properties
        public string TxnID
        {
            get { return m_TxnId; }
            set { m_TxnId = value; }
        }

        /// <summary>
        /// Reads and writes m_AccountRefFullName, which the parser fills from the FullName child of
        /// AccountRef.
        /// </summary>
        public string AccountFullName
        {
            get { return m_AccountRefFullName; }
            set { m_AccountRefFullName = value; }
        }

        public string InventorySiteRefFullName
        {
            get { return m_InventorySiteRefFullName; }
            set { m_InventorySiteRefFullName = value; }
        }

        /// <summary>
        /// Stored as a string, not a DateTime: the parser writes it already formatted as MM/dd/yyyy
        /// or dd/MM/yyyy, or as the raw text if parsing failed.
        /// </summary>
        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string CustomerRefFullName
        {
            get { return m_CustomerRefFullName; }
            set { m_CustomerRefFullName = value; }
        }

        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        public string ClassRefFullName
        {
            get { return m_ClassRefFullName; }
            set { m_ClassRefFullName = value; }
        }

        public string ExternalGUID
        {
            get { return m_ExternalGUID; }
            set { m_ExternalGUID = value; }
        }

        /// <summary>
        /// The line lists are parallel: index k in each list refers to the k-th
        /// InventoryAdjustmentLineRet, with null where that line lacked the element. The getters
        /// return the stored list itself, and the parser calls Add on it, so these lists must be
        /// non-null before parsing.
        /// </summary>
        public List<string> InvenAdjLineTxnLineID
        {
            get { return m_InvenAdjLineTxnLineID; }
            set { m_InvenAdjLineTxnLineID = value; }
        }

        /// <summary>
        /// Holds the item's full name taken from ItemRef, not an identifier.
        /// </summary>
        public List<string> InvenAdjLineItemRef
        {
            get { return m_InvenAdjLineItemRef; }
            set { m_InvenAdjLineItemRef = value; }
        }

        public List<string> InvenAdjLineSerialNumber
        {
            get { return m_InvenAdjLineSerialNumber; }
            set { m_InvenAdjLineSerialNumber = value; }
        }

        public List<string> InvenAdjLineLotNumber
        {
            get { return m_InvenAdjLineLotNumber; }
            set { m_InvenAdjLineLotNumber = value; }
        }

        public List<string> InvenAdjLineInvSiteLocRef
        {
            get { return m_InvenAdjLineInvSiteLocRef; }
            set { m_InvenAdjLineInvSiteLocRef = value; }
        }

        public List<string> InvenAdjLineQuantityDifference
        {
            get { return m_InvenAdjLineQuantityDifference; }
            set { m_InvenAdjLineQuantityDifference = value; }
        }

        public List<string> InvenAdjLineValueDifference
        {
            get { return m_InvenAdjLineValueDifference; }
            set { m_InvenAdjLineValueDifference = value; }
        }
        #endregion
    }
}
