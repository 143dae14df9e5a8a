/*
 * Models Point of Sale inventory items and loads them. POSItemInventoryCollection fetches a query
 * reply through QBCommonUtilities, unfiltered or for a date range, and passes it with the
 * collection itself, the record name and two colon-separated pairs to POSListReader.Read,
 * returning what that call returns. POSItemInventoryList is a flat record of text properties: the
 * item's own values plus two prefixed groups, UOM and Vend, whose names mirror unprefixed ones
 * such as ALU, UPC and Price1. No field is parsed, checked or derived from another, and all start
 * null.
 */
using System;
using System.Collections.ObjectModel;

namespace QBPOSStreams
{
    /// <summary>
    /// One ItemInventoryRet of a QuickBooks Point of Sale reply: its own values, the first unit of measure (UOM...) and the second vendor (Vend...).
    /// </summary>
    public class POSItemInventoryList
    {
        #region Private Members
        /// <summary>
        /// ALU and UPC are the item's own codes; UOMALU, UOMUPC, VendALU and VendUPC below repeat
        /// them for the unit of measure group and the vendor group.
        /// </summary>
        protected string m_ALU;
        protected string m_Attribute;
        protected string m_COGSAccount;
        /// <summary>
        /// Cost, OrderCost and VendOrderCost are three separate text values; nothing here picks one
        /// or converts between them.
        /// </summary>
        protected string m_Cost;
        /// <summary>
        /// The department is held only as an ID string, not as a reference to a department object,
        /// so any lookup is the caller's job.
        /// </summary>
        protected string m_DepartmentListID;
        protected string m_Desc1;
        protected string m_Desc2;
        protected string m_IncomeAccount;
        /// <summary>
        /// The Is... flags are text, not bool, so checks must compare strings and decide how to
        /// treat null.
        /// </summary>
        protected string m_IsBelowReorder;
        protected string m_IsEcommerce;
        protected string m_IsEligibleForCommission;
        protected string m_IsEligibleForRewards;
        protected string m_IsPrintingTags;
        protected string m_IsUnorderable;
        protected string m_IsWebItem;
        protected string m_ItemNumber;
        protected string m_ItemType;
        protected string m_Keywords;
        protected string m_ListID;
        protected string m_MSRP;
        protected string m_Manufacturer;
        /// <summary>
        /// Margin and markup are stored independently, and nothing here recomputes either from Cost
        /// or Price1, so changing a price leaves both as they were.
        /// </summary>
        protected string m_MarginPercent;
        protected string m_MarkupPercent;
        /// <summary>
        /// OnHandStore01 and QuantityOnHand are separate fields, and nothing here keeps them equal.
        /// </summary>
        protected string m_OnHandStore01;
        protected string m_OnlineStoreNames;
        protected string m_OrderByUnit;
        protected string m_OrderCost;
        protected string m_Price1;
        protected string m_QuantityOnCustomerOrder;
        /// <summary>
        /// Quantities are text; sum or compare them only after parsing, and expect null for any
        /// value that was not set.
        /// </summary>
        protected string m_QuantityOnHand;
        protected string m_QuantityOnPendingOrder;
        protected string m_ReorderPoint;
        protected string m_ReorderPointStore01;
        /// <summary>
        /// SellByUnit and OrderByUnit are text values kept apart from the UOM fields, and nothing
        /// here checks that they name the unit stored there.
        /// </summary>
        protected string m_SellByUnit;
        protected string m_SerialFlag;
        protected string m_Size;
        protected string m_StoreExchangeStatus;
        protected string m_TaxCode;
        protected string m_TimeCreated;
        protected string m_TimeModified;
        /// <summary>
        /// The UOM fields hold values for one unit of measure only, the group passed to the reader
        /// with the UOM prefix; there are no fields here for a further unit.
        /// </summary>
        protected string m_UOMALU;
        protected string m_UOMMSRP;
        /// <summary>
        /// UOMNumberOfBaseUnits has no unprefixed twin; it is text, so converting a unit quantity
        /// to base units means parsing it first.
        /// </summary>
        protected string m_UOMNumberOfBaseUnits;
        protected string m_UOMPrice1;
        protected string m_UOMUPC;
        protected string m_UOMUnitOfMeasure;
        protected string m_UPC;
        /// <summary>
        /// This is the item's own unit text; UOMUnitOfMeasure is its prefixed counterpart.
        /// </summary>
        protected string m_UnitOfMeasure;
        /// <summary>
        /// The Vend fields hold a single vendor's values, the VendorInfo2 group; the item's own
        /// VendorListID is a separate field, so VendVendorListID and VendorListID can differ.
        /// </summary>
        protected string m_VendALU;
        protected string m_VendOrderCost;
        protected string m_VendUPC;
        protected string m_VendVendorListID;
        protected string m_VendorListID;
        /// <summary>
        /// The web fields are plain text like the rest, with no rule tying them to IsWebItem or
        /// IsEcommerce.
        /// </summary>
        protected string m_WebCategories;
        protected string m_WebDesc;
        protected string m_WebPrice;
        /// <summary>
        /// The weight is text, and no unit for it is stored here.
        /// </summary>
        protected string m_Weight;
        #endregion

        #region Properties
        public string ALU
        {
            get { return m_ALU; }
            set { m_ALU = value; }
        }

        public string Attribute
        {
            get { return m_Attribute; }
            set { m_Attribute = value; }
        }

        public string COGSAccount
        {
            get { return m_COGSAccount; }
            set { m_COGSAccount = value; }
        }

        public string Cost
        {
            get { return m_Cost; }
            set { m_Cost = value; }
        }

        public string DepartmentListID
        {
            get { return m_DepartmentListID; }
            set { m_DepartmentListID = value; }
        }

        public string Desc1
        {
            get { return m_Desc1; }
            set { m_Desc1 = value; }
        }

        public string Desc2
        {
            get { return m_Desc2; }
            set { m_Desc2 = value; }
        }

        public string IncomeAccount
        {
            get { return m_IncomeAccount; }
            set { m_IncomeAccount = value; }
        }

        public string IsBelowReorder
        {
            get { return m_IsBelowReorder; }
            set { m_IsBelowReorder = value; }
        }

        public string IsEcommerce
        {
            get { return m_IsEcommerce; }
            set { m_IsEcommerce = value; }
        }

        public string IsEligibleForCommission
        {
            get { return m_IsEligibleForCommission; }
            set { m_IsEligibleForCommission = value; }
        }

        public string IsEligibleForRewards
        {
            get { return m_IsEligibleForRewards; }
            set { m_IsEligibleForRewards = value; }
        }

        public string IsPrintingTags
        {
            get { return m_IsPrintingTags; }
            set { m_IsPrintingTags = value; }
        }

        public string IsUnorderable
        {
            get { return m_IsUnorderable; }
            set { m_IsUnorderable = value; }
        }

        public string IsWebItem
        {
            get { return m_IsWebItem; }
            set { m_IsWebItem = value; }
        }

        public string ItemNumber
        {
            get { return m_ItemNumber; }
            set { m_ItemNumber = value; }
        }

        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; }
        }

        public string Keywords
        {
            get { return m_Keywords; }
            set { m_Keywords = value; }
        }

        public string ListID
        {
            get { return m_ListID; }
            set { m_ListID = value; }
        }

        public string MSRP
        {
            get { return m_MSRP; }
            set { m_MSRP = value; }
        }

        public string Manufacturer
        {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; }
        }

        public string MarginPercent
        {
            get { return m_MarginPercent; }
            set { m_MarginPercent = value; }
        }

        public string MarkupPercent
        {
            get { return m_MarkupPercent; }
            set { m_MarkupPercent = value; }
        }

        public string OnHandStore01
        {
            get { return m_OnHandStore01; }
            set { m_OnHandStore01 = value; }
        }

        public string OnlineStoreNames
        {
            get { return m_OnlineStoreNames; }
            set { m_OnlineStoreNames = value; }
        }

        public string OrderByUnit
        {
            get { return m_OrderByUnit; }
            set { m_OrderByUnit = value; }
        }

        public string OrderCost
        {
            get { return m_OrderCost; }
            set { m_OrderCost = value; }
        }

        public string Price1
        {
            get { return m_Price1; }
            set { m_Price1 = value; }
        }

        public string QuantityOnCustomerOrder
        {
            get { return m_QuantityOnCustomerOrder; }
            set { m_QuantityOnCustomerOrder = value; }
        }

        public string QuantityOnHand
        {
            get { return m_QuantityOnHand; }
            set { m_QuantityOnHand = value; }
        }

        public string QuantityOnPendingOrder
        {
            get { return m_QuantityOnPendingOrder; }
            set { m_QuantityOnPendingOrder = value; }
        }

        public string ReorderPoint
        {
            get { return m_ReorderPoint; }
            set { m_ReorderPoint = value; }
        }

        public string ReorderPointStore01
        {
            get { return m_ReorderPointStore01; }
            set { m_ReorderPointStore01 = value; }
        }

        public string SellByUnit
        {
            get { return m_SellByUnit; }
            set { m_SellByUnit = value; }
        }

        public string SerialFlag
        {
            get { return m_SerialFlag; }
            set { m_SerialFlag = value; }
        }

        public string Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string StoreExchangeStatus
        {
            get { return m_StoreExchangeStatus; }
            set { m_StoreExchangeStatus = value; }
        }

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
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

        /// <summary>
        /// Prefixed properties are named prefix plus base name: UOM plus ALU gives UOMALU, and Vend
        /// plus OrderCost gives VendOrderCost. Keep that pattern when adding a property, since the
        /// prefixes also appear in the strings passed to the reader.
        /// </summary>
        public string UOMALU
        {
            get { return m_UOMALU; }
            set { m_UOMALU = value; }
        }

        public string UOMMSRP
        {
            get { return m_UOMMSRP; }
            set { m_UOMMSRP = value; }
        }

        public string UOMNumberOfBaseUnits
        {
            get { return m_UOMNumberOfBaseUnits; }
            set { m_UOMNumberOfBaseUnits = value; }
        }

        public string UOMPrice1
        {
            get { return m_UOMPrice1; }
            set { m_UOMPrice1 = value; }
        }

        public string UOMUPC
        {
            get { return m_UOMUPC; }
            set { m_UOMUPC = value; }
        }

        public string UOMUnitOfMeasure
        {
            get { return m_UOMUnitOfMeasure; }
            set { m_UOMUnitOfMeasure = value; }
        }

        public string UPC
        {
            get { return m_UPC; }
            set { m_UPC = value; }
        }

        public string UnitOfMeasure
        {
            get { return m_UnitOfMeasure; }
            set { m_UnitOfMeasure = value; }
        }

        /// <summary>
        /// Returns only the vendor group's value, never the item's own ALU.
        /// </summary>
        public string VendALU
        {
            get { return m_VendALU; }
            set { m_VendALU = value; }
        }

        public string VendOrderCost
        {
            get { return m_VendOrderCost; }
            set { m_VendOrderCost = value; }
        }

        public string VendUPC
        {
            get { return m_VendUPC; }
            set { m_VendUPC = value; }
        }

        public string VendVendorListID
        {
            get { return m_VendVendorListID; }
            set { m_VendVendorListID = value; }
        }

        /// <summary>
        /// The item-level vendor ID, kept separate from VendVendorListID.
        /// </summary>
        public string VendorListID
        {
            get { return m_VendorListID; }
            set { m_VendorListID = value; }
        }

        public string WebCategories
        {
            get { return m_WebCategories; }
            set { m_WebCategories = value; }
        }

        public string WebDesc
        {
            get { return m_WebDesc; }
            set { m_WebDesc = value; }
        }

        public string WebPrice
        {
            get { return m_WebPrice; }
            set { m_WebPrice = value; }
        }

        public string Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }
        #endregion
    }

    /// <summary>
    /// The inventory items read from QuickBooks Point of Sale, one POSItemInventoryList per ItemInventoryRet.
    /// </summary>
    public class POSItemInventoryCollection : Collection<POSItemInventoryList>
    {
        /// <summary>
        /// Loads all inventory items.
        /// </summary>
        public Collection<POSItemInventoryList> PopulateItemInventoryList(string QBFileName)
        {
            // Each extra argument pairs a name before the colon with a prefix after it;
            // UnitOfMeasure1:UOM carries UOM, the prefix of UOMALU, UOMPrice1 and the other UOM
            // properties. Both overloads pass the same pairs and must be changed together.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQBPOS("ItemInventoryQueryRq", QBFileName), "ItemInventoryRet", "UnitOfMeasure1:UOM", "VendorInfo2:Vend");
        }

        /// <summary>
        /// Loads the inventory items modified in the period.
        /// </summary>
        public Collection<POSItemInventoryList> PopulateItemInventoryList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Same pairs as the full load; FromDate and ToDate go straight to the fetch with no
            // check here that FromDate comes before ToDate.
            return POSListReader.Read(this, Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("ItemInventoryQueryRq", QBFileName, FromDate, ToDate), "ItemInventoryRet", "UnitOfMeasure1:UOM", "VendorInfo2:Vend");
        }
    }
}
