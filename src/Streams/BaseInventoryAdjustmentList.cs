/*
 * Holds the fields behind an inventory adjustment's properties: header values as single strings,
 * and each per-line field as its own list of strings that InventoryAdjustmentList fills.
 */
using System.Collections.Generic;

namespace Streams
{
    /// <summary>
    /// The fields behind the properties of InventoryAdjustmentList. Line lists start empty.
    /// </summary>
    public class BaseInventoryAdjustmentList
    {
        #region Protected Members
        protected string m_AccountRefFullName;
        protected string m_ClassRefFullName;
        protected string m_CustomerRefFullName;
        protected string m_ExternalGUID;
        /// <summary>
        /// The line lists are created with the object, so a line value can be added without first
        /// checking for null.
        /// </summary>
        protected List<string> m_InvenAdjLineInvSiteLocRef = new List<string>();
        protected List<string> m_InvenAdjLineItemRef = new List<string>();
        protected List<string> m_InvenAdjLineLotNumber = new List<string>();
        /// <summary>
        /// Quantity and value differences are kept as text, not decimals.
        /// </summary>
        protected List<string> m_InvenAdjLineQuantityDifference = new List<string>();
        protected List<string> m_InvenAdjLineSerialNumber = new List<string>();
        protected List<string> m_InvenAdjLineTxnLineID = new List<string>();
        protected List<string> m_InvenAdjLineValueDifference = new List<string>();
        protected string m_InventorySiteRefFullName;
        protected string m_Memo;
        protected string m_RefNumber;
        protected string m_TxnDate;
        protected string m_TxnId;
        #endregion
    }
}
