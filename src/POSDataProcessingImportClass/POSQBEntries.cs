// The Point of Sale records the import classes build: each sends itself as the qbposXML Add
// request of its record type.

using System.Collections.ObjectModel;
using System.Xml.Serialization;
using DataProcessingBlocks;
using QBPOSEntities;

namespace POSDataProcessingImportClass
{
    /// <summary>
    /// One Point of Sale Employee record that serializes into a qbposXML EmployeeAdd request.
    /// </summary>
    [XmlRoot("POSEmployeeQBEntry")]
    public class POSEmployeeQBEntry
    {
        #region Private Members
        /// <summary>
        /// Every scalar is kept as a string, so values reach the request exactly as the row
        /// supplied them, with no parsing or formatting here. XmlSerializer leaves out an element
        /// whose string is null but writes an empty element for an empty string, so null and ""
        /// give different requests.
        /// </summary>
        private string m_City;
        private string m_CommissionPercent;
        private string m_Country;
        private string m_Email;
        private string m_FirstName;
        /// <summary>
        /// IsTrackingHours is text, not bool, so whatever the row holds is sent unchanged and
        /// nothing here converts it.
        /// </summary>
        private string m_IsTrackingHours;
        private string m_LastName;
        private string m_LoginName;
        private string m_Notes;
        private string m_Phone;
        private string m_Phone2;
        private string m_Phone3;
        private string m_Phone4;
        private string m_PostalCode;
        private string m_SecurityGroup;
        private string m_State;
        private string m_Street;
        private string m_Street2;
        #endregion

        #region Public Properties
        /// <summary>
        /// With no XmlElement attribute, the property name is the element name, so renaming a
        /// property renames its element in the request. XmlSerializer writes these elements in the
        /// order the properties are declared, so moving a property moves its element too.
        /// </summary>
        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        public string CommissionPercent
        {
            get { return m_CommissionPercent; }
            set { m_CommissionPercent = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string IsTrackingHours
        {
            get { return m_IsTrackingHours; }
            set { m_IsTrackingHours = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string LoginName
        {
            get { return m_LoginName; }
            set { m_LoginName = value; }
        }

        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }

        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        public string Phone2
        {
            get { return m_Phone2; }
            set { m_Phone2 = value; }
        }

        public string Phone3
        {
            get { return m_Phone3; }
            set { m_Phone3 = value; }
        }

        public string Phone4
        {
            get { return m_Phone4; }
            set { m_Phone4 = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string SecurityGroup
        {
            get { return m_SecurityGroup; }
            set { m_SecurityGroup = value; }
        }

        public string State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public string Street
        {
            get { return m_Street; }
            set { m_Street = value; }
        }

        public string Street2
        {
            get { return m_Street2; }
            set { m_Street2 = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a EmployeeAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The record type is a literal chosen per class. It must stay in step with the Add
            // request this entry is meant to produce. statusMessage and requestText are passed by
            // ref, so the caller sees whatever the call writes into them.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "Employee", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// Employee entries in row order.
    /// </summary>
    public class POSEmployeeQBEntryCollection : Collection<POSEmployeeQBEntry>
    {
    }

    /// <summary>
    /// One Point of Sale InventoryCostAdjustment record that serializes into a qbposXML InventoryCostAdjustmentAdd request.
    /// </summary>
    [XmlRoot("POSInventoryCostAdjustmentQBEntry")]
    public class POSInventoryCostAdjustmentQBEntry
    {
        #region Private Members
        private string m_Associate;
        private string m_Comments;
        private string m_InventoryAdjustmentSource;
        /// <summary>
        /// The line list starts empty rather than null. Callers can Add lines straight away, and an
        /// entry with no lines serializes with no item elements.
        /// </summary>
        private Collection<InventoryCostAdjustmentItemAdd> m_InventoryCostAdjustmentItemAdd = new Collection<InventoryCostAdjustmentItemAdd>();
        private string m_QuickBooksFlag;
        private string m_Reason;
        private string m_RefNumber;
        private string m_StoreNumber;
        private string m_TxnDate;
        private string m_TxnState;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string InventoryAdjustmentSource
        {
            get { return m_InventoryAdjustmentSource; }
            set { m_InventoryAdjustmentSource = value; }
        }

        /// <summary>
        /// XmlElement on a collection writes each item as its own InventoryCostAdjustmentItemAdd
        /// element directly under the entry, with no wrapping list element. An empty collection
        /// writes none.
        /// </summary>
        [XmlElement("InventoryCostAdjustmentItemAdd")]
        public Collection<InventoryCostAdjustmentItemAdd> InventoryCostAdjustmentItemAdd
        {
            get { return m_InventoryCostAdjustmentItemAdd; }
            // Assigning null replaces the empty default. The serializer then writes nothing for
            // it, but a foreach over this property would throw NullReferenceException.
            set { m_InventoryCostAdjustmentItemAdd = value; }
        }

        public string QuickBooksFlag
        {
            get { return m_QuickBooksFlag; }
            set { m_QuickBooksFlag = value; }
        }

        public string Reason
        {
            get { return m_Reason; }
            set { m_Reason = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a InventoryCostAdjustmentAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "InventoryCostAdjustment" picks the record type, not the class name, so
            // renaming the class leaves the request type as it is.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "InventoryCostAdjustment", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// InventoryCostAdjustment entries in row order.
    /// </summary>
    public class POSInventoryCostAdjustmentQBEntryCollection : Collection<POSInventoryCostAdjustmentQBEntry>
    {
        /// <summary>
        /// The first entry with the given RefNumber, or null.
        /// </summary>
        public POSInventoryCostAdjustmentQBEntry FindRefNumberEntry(string value)
        {
            // This is a linear scan in row order, and the first match wins, so a later entry with
            // the same RefNumber is never returned. String == is ordinal and case-sensitive: "A1"
            // does not find "a1", and leading or trailing spaces count.
            foreach (POSInventoryCostAdjustmentQBEntry entry in this)
            {
                // A null value matches the first entry whose RefNumber is null. A null item in the
                // collection throws NullReferenceException here, because Collection<T> accepts
                // null items.
                if (entry.RefNumber == value)
                {
                    return entry;
                }
            }
            // Null means no entry carries the value, which is always the result on an empty
            // collection.
            return null;
        }
    }

    /// <summary>
    /// One Point of Sale InventoryQtyAdjustment record that serializes into a qbposXML InventoryQtyAdjustmentAdd request.
    /// </summary>
    [XmlRoot("POSInventoryQtyAdjustmentQBEntry")]
    public class POSInventoryQtyAdjustmentQBEntry
    {
        #region Private Members
        private string m_Associate;
        private string m_Comments;
        private string m_InventoryAdjustmentSource;
        /// <summary>
        /// Starts empty, so an adjustment with no lines serializes without any
        /// InventoryQtyAdjustmentItemAdd element.
        /// </summary>
        private Collection<InventoryQtyAdjustmentItemAdd> m_InventoryQtyAdjustmentItemAdd = new Collection<InventoryQtyAdjustmentItemAdd>();
        private string m_QuickBooksFlag;
        private string m_Reason;
        private string m_RefNumber;
        private string m_StoreNumber;
        private string m_TxnDate;
        private string m_TxnState;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string InventoryAdjustmentSource
        {
            get { return m_InventoryAdjustmentSource; }
            set { m_InventoryAdjustmentSource = value; }
        }

        /// <summary>
        /// Each line is written as a repeated InventoryQtyAdjustmentItemAdd element under the
        /// entry, with no wrapper. Setting the property to null writes nothing, but enumerating it
        /// would throw.
        /// </summary>
        [XmlElement("InventoryQtyAdjustmentItemAdd")]
        public Collection<InventoryQtyAdjustmentItemAdd> InventoryQtyAdjustmentItemAdd
        {
            get { return m_InventoryQtyAdjustmentItemAdd; }
            set { m_InventoryQtyAdjustmentItemAdd = value; }
        }

        public string QuickBooksFlag
        {
            get { return m_QuickBooksFlag; }
            set { m_QuickBooksFlag = value; }
        }

        public string Reason
        {
            get { return m_Reason; }
            set { m_Reason = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a InventoryQtyAdjustmentAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "InventoryQtyAdjustment" picks the record type, independent of the class
            // name.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "InventoryQtyAdjustment", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// InventoryQtyAdjustment entries in row order.
    /// </summary>
    public class POSInventoryQtyAdjustmentQBEntryCollection : Collection<POSInventoryQtyAdjustmentQBEntry>
    {
        /// <summary>
        /// The first entry with the given RefNumber, or null.
        /// </summary>
        public POSInventoryQtyAdjustmentQBEntry FindRefNumberEntry(string value)
        {
            // The first entry in row order with an ordinal, case-sensitive RefNumber match is
            // returned, and duplicates after it are unreachable.
            foreach (POSInventoryQtyAdjustmentQBEntry entry in this)
            {
                // A null value finds the first entry with a null RefNumber. A null item in the
                // collection throws NullReferenceException here.
                if (entry.RefNumber == value)
                {
                    return entry;
                }
            }
            // Null when nothing matches, and always on an empty collection.
            return null;
        }
    }

    /// <summary>
    /// One Point of Sale ItemInventory record that serializes into a qbposXML ItemInventoryAdd request.
    /// </summary>
    [XmlRoot("POSItemInventoryQBEntry")]
    public class POSItemInventoryQBEntry
    {
        #region Private Members
        /// <summary>
        /// The same rules apply here as for the other entries: strings pass through unchanged, null
        /// fields are omitted, "" gives an empty element, and property names are element names.
        /// </summary>
        private string m_ALU;
        private string m_Attribute;
        private string m_COGSAccount;
        private string m_Cost;
        private string m_DepartmentListID;
        private string m_Desc1;
        private string m_Desc2;
        private string m_IncomeAccount;
        private string m_IsEligibleForCommission;
        private string m_IsEligibleForRewards;
        private string m_IsPrintingTags;
        private string m_IsUnorderable;
        private string m_IsWebItem;
        private string m_ItemType;
        private string m_Keywords;
        private string m_MSRP;
        private string m_Manufacturer;
        private string m_MarginPercent;
        /// <summary>
        /// There are twenty fixed slots numbered 01 to 20 with a leading zero. Each is a separate
        /// field, property and element, so a twenty-first store needs all three added by hand.
        /// </summary>
        private string m_OnHandStore01;
        private string m_OnHandStore02;
        private string m_OnHandStore03;
        private string m_OnHandStore04;
        private string m_OnHandStore05;
        private string m_OnHandStore06;
        private string m_OnHandStore07;
        private string m_OnHandStore08;
        private string m_OnHandStore09;
        private string m_OnHandStore10;
        private string m_OnHandStore11;
        private string m_OnHandStore12;
        private string m_OnHandStore13;
        private string m_OnHandStore14;
        private string m_OnHandStore15;
        private string m_OnHandStore16;
        private string m_OnHandStore17;
        private string m_OnHandStore18;
        private string m_OnHandStore19;
        private string m_OnHandStore20;
        private string m_OrderByUnit;
        private string m_OrderCost;
        private string m_Price1;
        private string m_Price2;
        private string m_Price3;
        private string m_Price4;
        private string m_Price5;
        private string m_ReorderPoint;
        /// <summary>
        /// ReorderPoint above has no suffix and is a separate element from these twenty per-store
        /// slots, which follow the same 01 to 20 numbering as OnHandStore.
        /// </summary>
        private string m_ReorderPointStore01;
        private string m_ReorderPointStore02;
        private string m_ReorderPointStore03;
        private string m_ReorderPointStore04;
        private string m_ReorderPointStore05;
        private string m_ReorderPointStore06;
        private string m_ReorderPointStore07;
        private string m_ReorderPointStore08;
        private string m_ReorderPointStore09;
        private string m_ReorderPointStore10;
        private string m_ReorderPointStore11;
        private string m_ReorderPointStore12;
        private string m_ReorderPointStore13;
        private string m_ReorderPointStore14;
        private string m_ReorderPointStore15;
        private string m_ReorderPointStore16;
        private string m_ReorderPointStore17;
        private string m_ReorderPointStore18;
        private string m_ReorderPointStore19;
        private string m_ReorderPointStore20;
        private string m_SellByUnit;
        private string m_SerialFlag;
        private string m_Size;
        private string m_TaxCode;
        private string m_UPC;
        /// <summary>
        /// The string UnitOfMeasure and the collections UnitOfMeasure1 to UnitOfMeasure3 are
        /// distinct members with distinct element names, and one does not fill the others.
        /// </summary>
        private string m_UnitOfMeasure;
        /// <summary>
        /// Each unit collection starts empty, so an item with no alternate units serializes without
        /// those elements.
        /// </summary>
        private Collection<UnitOfMeasure1> m_UnitOfMeasure1 = new Collection<UnitOfMeasure1>();
        private Collection<UnitOfMeasure2> m_UnitOfMeasure2 = new Collection<UnitOfMeasure2>();
        private Collection<UnitOfMeasure3> m_UnitOfMeasure3 = new Collection<UnitOfMeasure3>();
        /// <summary>
        /// Vendor collections are numbered 2 to 5 only. VendorListID is a separate string element
        /// and is not part of this numbering.
        /// </summary>
        private Collection<VendorInfo2> m_VendorInfo2 = new Collection<VendorInfo2>();
        private Collection<VendorInfo3> m_VendorInfo3 = new Collection<VendorInfo3>();
        private Collection<VendorInfo4> m_VendorInfo4 = new Collection<VendorInfo4>();
        private Collection<VendorInfo5> m_VendorInfo5 = new Collection<VendorInfo5>();
        private string m_VendorListID;
        private string m_WebCategories;
        private string m_WebDesc;
        private string m_WebPrice;
        private string m_Weight;
        #endregion

        #region Public Properties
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

        public string OnHandStore01
        {
            get { return m_OnHandStore01; }
            set { m_OnHandStore01 = value; }
        }

        public string OnHandStore02
        {
            get { return m_OnHandStore02; }
            set { m_OnHandStore02 = value; }
        }

        public string OnHandStore03
        {
            get { return m_OnHandStore03; }
            set { m_OnHandStore03 = value; }
        }

        public string OnHandStore04
        {
            get { return m_OnHandStore04; }
            set { m_OnHandStore04 = value; }
        }

        public string OnHandStore05
        {
            get { return m_OnHandStore05; }
            set { m_OnHandStore05 = value; }
        }

        public string OnHandStore06
        {
            get { return m_OnHandStore06; }
            set { m_OnHandStore06 = value; }
        }

        public string OnHandStore07
        {
            get { return m_OnHandStore07; }
            set { m_OnHandStore07 = value; }
        }

        public string OnHandStore08
        {
            get { return m_OnHandStore08; }
            set { m_OnHandStore08 = value; }
        }

        public string OnHandStore09
        {
            get { return m_OnHandStore09; }
            set { m_OnHandStore09 = value; }
        }

        public string OnHandStore10
        {
            get { return m_OnHandStore10; }
            set { m_OnHandStore10 = value; }
        }

        public string OnHandStore11
        {
            get { return m_OnHandStore11; }
            set { m_OnHandStore11 = value; }
        }

        public string OnHandStore12
        {
            get { return m_OnHandStore12; }
            set { m_OnHandStore12 = value; }
        }

        public string OnHandStore13
        {
            get { return m_OnHandStore13; }
            set { m_OnHandStore13 = value; }
        }

        public string OnHandStore14
        {
            get { return m_OnHandStore14; }
            set { m_OnHandStore14 = value; }
        }

        public string OnHandStore15
        {
            get { return m_OnHandStore15; }
            set { m_OnHandStore15 = value; }
        }

        public string OnHandStore16
        {
            get { return m_OnHandStore16; }
            set { m_OnHandStore16 = value; }
        }

        public string OnHandStore17
        {
            get { return m_OnHandStore17; }
            set { m_OnHandStore17 = value; }
        }

        public string OnHandStore18
        {
            get { return m_OnHandStore18; }
            set { m_OnHandStore18 = value; }
        }

        public string OnHandStore19
        {
            get { return m_OnHandStore19; }
            set { m_OnHandStore19 = value; }
        }

        public string OnHandStore20
        {
            get { return m_OnHandStore20; }
            set { m_OnHandStore20 = value; }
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

        public string Price2
        {
            get { return m_Price2; }
            set { m_Price2 = value; }
        }

        public string Price3
        {
            get { return m_Price3; }
            set { m_Price3 = value; }
        }

        public string Price4
        {
            get { return m_Price4; }
            set { m_Price4 = value; }
        }

        public string Price5
        {
            get { return m_Price5; }
            set { m_Price5 = value; }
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

        public string ReorderPointStore02
        {
            get { return m_ReorderPointStore02; }
            set { m_ReorderPointStore02 = value; }
        }

        public string ReorderPointStore03
        {
            get { return m_ReorderPointStore03; }
            set { m_ReorderPointStore03 = value; }
        }

        public string ReorderPointStore04
        {
            get { return m_ReorderPointStore04; }
            set { m_ReorderPointStore04 = value; }
        }

        public string ReorderPointStore05
        {
            get { return m_ReorderPointStore05; }
            set { m_ReorderPointStore05 = value; }
        }

        public string ReorderPointStore06
        {
            get { return m_ReorderPointStore06; }
            set { m_ReorderPointStore06 = value; }
        }

        public string ReorderPointStore07
        {
            get { return m_ReorderPointStore07; }
            set { m_ReorderPointStore07 = value; }
        }

        public string ReorderPointStore08
        {
            get { return m_ReorderPointStore08; }
            set { m_ReorderPointStore08 = value; }
        }

        public string ReorderPointStore09
        {
            get { return m_ReorderPointStore09; }
            set { m_ReorderPointStore09 = value; }
        }

        public string ReorderPointStore10
        {
            get { return m_ReorderPointStore10; }
            set { m_ReorderPointStore10 = value; }
        }

        public string ReorderPointStore11
        {
            get { return m_ReorderPointStore11; }
            set { m_ReorderPointStore11 = value; }
        }

        public string ReorderPointStore12
        {
            get { return m_ReorderPointStore12; }
            set { m_ReorderPointStore12 = value; }
        }

        public string ReorderPointStore13
        {
            get { return m_ReorderPointStore13; }
            set { m_ReorderPointStore13 = value; }
        }

        public string ReorderPointStore14
        {
            get { return m_ReorderPointStore14; }
            set { m_ReorderPointStore14 = value; }
        }

        public string ReorderPointStore15
        {
            get { return m_ReorderPointStore15; }
            set { m_ReorderPointStore15 = value; }
        }

        public string ReorderPointStore16
        {
            get { return m_ReorderPointStore16; }
            set { m_ReorderPointStore16 = value; }
        }

        public string ReorderPointStore17
        {
            get { return m_ReorderPointStore17; }
            set { m_ReorderPointStore17 = value; }
        }

        public string ReorderPointStore18
        {
            get { return m_ReorderPointStore18; }
            set { m_ReorderPointStore18 = value; }
        }

        public string ReorderPointStore19
        {
            get { return m_ReorderPointStore19; }
            set { m_ReorderPointStore19 = value; }
        }

        public string ReorderPointStore20
        {
            get { return m_ReorderPointStore20; }
            set { m_ReorderPointStore20 = value; }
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

        public string TaxCode
        {
            get { return m_TaxCode; }
            set { m_TaxCode = value; }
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
        /// Each item is written as a repeated UnitOfMeasure1 element with no wrapper, and an empty
        /// collection writes nothing. The same holds for UnitOfMeasure2 and UnitOfMeasure3 below.
        /// </summary>
        [XmlElement("UnitOfMeasure1")]
        public Collection<UnitOfMeasure1> UnitOfMeasure1
        {
            get { return m_UnitOfMeasure1; }
            set { m_UnitOfMeasure1 = value; }
        }

        [XmlElement("UnitOfMeasure2")]
        public Collection<UnitOfMeasure2> UnitOfMeasure2
        {
            get { return m_UnitOfMeasure2; }
            set { m_UnitOfMeasure2 = value; }
        }

        [XmlElement("UnitOfMeasure3")]
        public Collection<UnitOfMeasure3> UnitOfMeasure3
        {
            get { return m_UnitOfMeasure3; }
            set { m_UnitOfMeasure3 = value; }
        }

        /// <summary>
        /// VendorInfo2 to VendorInfo5 each write their items as repeated elements named after the
        /// attribute. A null assignment writes nothing, but enumerating it throws.
        /// </summary>
        [XmlElement("VendorInfo2")]
        public Collection<VendorInfo2> VendorInfo2
        {
            get { return m_VendorInfo2; }
            set { m_VendorInfo2 = value; }
        }

        [XmlElement("VendorInfo3")]
        public Collection<VendorInfo3> VendorInfo3
        {
            get { return m_VendorInfo3; }
            set { m_VendorInfo3 = value; }
        }

        [XmlElement("VendorInfo4")]
        public Collection<VendorInfo4> VendorInfo4
        {
            get { return m_VendorInfo4; }
            set { m_VendorInfo4 = value; }
        }

        [XmlElement("VendorInfo5")]
        public Collection<VendorInfo5> VendorInfo5
        {
            get { return m_VendorInfo5; }
            set { m_VendorInfo5 = value; }
        }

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

        /// <summary>
        /// Sends this entry as a ItemInventoryAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "ItemInventory" picks the record type sent for this entry.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "ItemInventory", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// ItemInventory entries in row order.
    /// </summary>
    public class POSItemInventoryQBEntryCollection : Collection<POSItemInventoryQBEntry>
    {
    }

    /// <summary>
    /// One Point of Sale SalesOrder record that serializes into a qbposXML SalesOrderAdd request.
    /// </summary>
    [XmlRoot("POSSalesOrderQBEntry")]
    public class POSSalesOrderQBEntry
    {
        #region Private Members
        private string m_Associate;
        private string m_Cashier;
        private string m_CustomerListID;
        private string m_Discount;
        private string m_DiscountPercent;
        private string m_Instructions;
        private string m_PriceLevelNumber;
        private string m_PromoCode;
        /// <summary>
        /// Starts empty, so an order built without lines serializes with no SalesOrderItemAdd
        /// element.
        /// </summary>
        private Collection<SalesOrderItemAdd> m_SalesOrderItemAdd = new Collection<SalesOrderItemAdd>();
        private string m_SalesOrderNumber;
        private string m_SalesOrderStatusDesc;
        private string m_SalesOrderType;
        /// <summary>
        /// This uses the same ShippingInformation element type as the sales receipt entry. It
        /// starts empty, so no shipping element is written unless one is added.
        /// </summary>
        private Collection<ShippingInformation> m_ShippingInformation = new Collection<ShippingInformation>();
        private string m_TaxCategory;
        private string m_TxnDate;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Cashier
        {
            get { return m_Cashier; }
            set { m_Cashier = value; }
        }

        public string CustomerListID
        {
            get { return m_CustomerListID; }
            set { m_CustomerListID = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string Instructions
        {
            get { return m_Instructions; }
            set { m_Instructions = value; }
        }

        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string PromoCode
        {
            get { return m_PromoCode; }
            set { m_PromoCode = value; }
        }

        /// <summary>
        /// Each line is written as a repeated SalesOrderItemAdd element directly under the entry.
        /// </summary>
        [XmlElement("SalesOrderItemAdd")]
        public Collection<SalesOrderItemAdd> SalesOrderItemAdd
        {
            get { return m_SalesOrderItemAdd; }
            set { m_SalesOrderItemAdd = value; }
        }

        public string SalesOrderNumber
        {
            get { return m_SalesOrderNumber; }
            set { m_SalesOrderNumber = value; }
        }

        public string SalesOrderStatusDesc
        {
            get { return m_SalesOrderStatusDesc; }
            set { m_SalesOrderStatusDesc = value; }
        }

        public string SalesOrderType
        {
            get { return m_SalesOrderType; }
            set { m_SalesOrderType = value; }
        }

        /// <summary>
        /// Each ShippingInformation item becomes its own element with no wrapper, and nothing here
        /// limits how many are added.
        /// </summary>
        [XmlElement("ShippingInformation")]
        public Collection<ShippingInformation> ShippingInformation
        {
            get { return m_ShippingInformation; }
            set { m_ShippingInformation = value; }
        }

        public string TaxCategory
        {
            get { return m_TaxCategory; }
            set { m_TaxCategory = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a SalesOrderAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "SalesOrder" picks the record type sent for this entry.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "SalesOrder", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// SalesOrder entries in row order.
    /// </summary>
    public class POSSalesOrderQBEntryCollection : Collection<POSSalesOrderQBEntry>
    {
        /// <summary>
        /// The first entry with the given SalesOrderNumber, or null.
        /// </summary>
        public POSSalesOrderQBEntry FindsalesOrderNumberEntry(string value)
        {
            // Returns the first entry in row order whose SalesOrderNumber matches by ordinal,
            // case-sensitive ==. Later duplicates are never returned.
            foreach (POSSalesOrderQBEntry entry in this)
            {
                // A null value matches the first entry with a null SalesOrderNumber. A null item
                // throws NullReferenceException here.
                if (entry.SalesOrderNumber == value)
                {
                    return entry;
                }
            }
            // Null when nothing matches, and always on an empty collection.
            return null;
        }
    }

    /// <summary>
    /// One Point of Sale SalesReceipt record that serializes into a qbposXML SalesReceiptAdd request.
    /// </summary>
    [XmlRoot("POSSalesReceiptQBEntry")]
    public class POSSalesReceiptQBEntry
    {
        #region Private Members
        private string m_Associate;
        private string m_Cashier;
        private string m_Comments;
        private string m_CustomerListID;
        private string m_Discount;
        private string m_DiscountPercent;
        private string m_PriceLevelNumber;
        private string m_PromoCode;
        private string m_SalesOrderTxnID;
        /// <summary>
        /// Starts empty, so a receipt with no lines serializes without SalesReceiptItemAdd
        /// elements.
        /// </summary>
        private Collection<SalesReceiptItemAdd> m_SalesReceiptItemAdd = new Collection<SalesReceiptItemAdd>();
        private string m_SalesReceiptNumber;
        private string m_SalesReceiptType;
        private string m_ShipDate;
        private Collection<ShippingInformation> m_ShippingInformation = new Collection<ShippingInformation>();
        private string m_StoreNumber;
        private string m_TaxCategory;
        /// <summary>
        /// Each tender kind has its own collection, so one receipt can carry any mix, including
        /// several of one kind. All start empty, and an empty kind writes no element.
        /// </summary>
        private Collection<TenderAccountAdd> m_TenderAccountAdd = new Collection<TenderAccountAdd>();
        private Collection<TenderCashAdd> m_TenderCashAdd = new Collection<TenderCashAdd>();
        private Collection<TenderCheckAdd> m_TenderCheckAdd = new Collection<TenderCheckAdd>();
        private Collection<TenderCreditCardAdd> m_TenderCreditCardAdd = new Collection<TenderCreditCardAdd>();
        private Collection<TenderDebitCardAdd> m_TenderDebitCardAdd = new Collection<TenderDebitCardAdd>();
        private Collection<TenderDepositAdd> m_TenderDepositAdd = new Collection<TenderDepositAdd>();
        private Collection<TenderGiftAdd> m_TenderGiftAdd = new Collection<TenderGiftAdd>();
        private Collection<TenderGiftCardAdd> m_TenderGiftCardAdd = new Collection<TenderGiftCardAdd>();
        private string m_TxnDate;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Cashier
        {
            get { return m_Cashier; }
            set { m_Cashier = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string CustomerListID
        {
            get { return m_CustomerListID; }
            set { m_CustomerListID = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string PriceLevelNumber
        {
            get { return m_PriceLevelNumber; }
            set { m_PriceLevelNumber = value; }
        }

        public string PromoCode
        {
            get { return m_PromoCode; }
            set { m_PromoCode = value; }
        }

        public string SalesOrderTxnID
        {
            get { return m_SalesOrderTxnID; }
            set { m_SalesOrderTxnID = value; }
        }

        /// <summary>
        /// Each line is written as a repeated SalesReceiptItemAdd element with no wrapper.
        /// </summary>
        [XmlElement("SalesReceiptItemAdd")]
        public Collection<SalesReceiptItemAdd> SalesReceiptItemAdd
        {
            get { return m_SalesReceiptItemAdd; }
            set { m_SalesReceiptItemAdd = value; }
        }

        public string SalesReceiptNumber
        {
            get { return m_SalesReceiptNumber; }
            set { m_SalesReceiptNumber = value; }
        }

        public string SalesReceiptType
        {
            get { return m_SalesReceiptType; }
            set { m_SalesReceiptType = value; }
        }

        public string ShipDate
        {
            get { return m_ShipDate; }
            set { m_ShipDate = value; }
        }

        /// <summary>
        /// Each ShippingInformation item becomes its own element, the same element name and type as
        /// on the sales order entry.
        /// </summary>
        [XmlElement("ShippingInformation")]
        public Collection<ShippingInformation> ShippingInformation
        {
            get { return m_ShippingInformation; }
            set { m_ShippingInformation = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string TaxCategory
        {
            get { return m_TaxCategory; }
            set { m_TaxCategory = value; }
        }

        /// <summary>
        /// The tender collections serialize in declaration order, TenderAccountAdd through
        /// TenderGiftCardAdd, whatever order the row listed them in.
        /// </summary>
        [XmlElement("TenderAccountAdd")]
        public Collection<TenderAccountAdd> TenderAccountAdd
        {
            get { return m_TenderAccountAdd; }
            set { m_TenderAccountAdd = value; }
        }

        /// <summary>
        /// Each TenderCashAdd item is a separate element, and an empty collection writes none. The
        /// same holds for the tender collections that follow.
        /// </summary>
        [XmlElement("TenderCashAdd")]
        public Collection<TenderCashAdd> TenderCashAdd
        {
            get { return m_TenderCashAdd; }
            set { m_TenderCashAdd = value; }
        }

        [XmlElement("TenderCheckAdd")]
        public Collection<TenderCheckAdd> TenderCheckAdd
        {
            get { return m_TenderCheckAdd; }
            set { m_TenderCheckAdd = value; }
        }

        [XmlElement("TenderCreditCardAdd")]
        public Collection<TenderCreditCardAdd> TenderCreditCardAdd
        {
            get { return m_TenderCreditCardAdd; }
            set { m_TenderCreditCardAdd = value; }
        }

        [XmlElement("TenderDebitCardAdd")]
        public Collection<TenderDebitCardAdd> TenderDebitCardAdd
        {
            get { return m_TenderDebitCardAdd; }
            set { m_TenderDebitCardAdd = value; }
        }

        [XmlElement("TenderDepositAdd")]
        public Collection<TenderDepositAdd> TenderDepositAdd
        {
            get { return m_TenderDepositAdd; }
            set { m_TenderDepositAdd = value; }
        }

        [XmlElement("TenderGiftAdd")]
        public Collection<TenderGiftAdd> TenderGiftAdd
        {
            get { return m_TenderGiftAdd; }
            set { m_TenderGiftAdd = value; }
        }

        [XmlElement("TenderGiftCardAdd")]
        public Collection<TenderGiftCardAdd> TenderGiftCardAdd
        {
            get { return m_TenderGiftCardAdd; }
            set { m_TenderGiftCardAdd = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a SalesReceiptAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "SalesReceipt" picks the record type sent for this entry.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "SalesReceipt", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// SalesReceipt entries in row order.
    /// </summary>
    public class POSSalesReceiptQBEntryCollection : Collection<POSSalesReceiptQBEntry>
    {
        /// <summary>
        /// The first entry with the given SalesReceiptNumber, or null.
        /// </summary>
        public POSSalesReceiptQBEntry FindpurchaseOrderNumberEntry(string value)
        {
            // Compares SalesReceiptNumber, taking the first entry in row order with an ordinal,
            // case-sensitive match.
            foreach (POSSalesReceiptQBEntry entry in this)
            {
                // A null value matches the first entry with a null SalesReceiptNumber. A null item
                // throws NullReferenceException here.
                if (entry.SalesReceiptNumber == value)
                {
                    return entry;
                }
            }
            // Null when nothing matches, and always on an empty collection.
            return null;
        }
    }

    /// <summary>
    /// One Point of Sale TimeEntry record that serializes into a qbposXML TimeEntryAdd request.
    /// </summary>
    [XmlRoot("POSTimeQBEntry")]
    public class POSTimeQBEntry
    {
        #region Private Members
        /// <summary>
        /// Clock times are kept as text, so nothing here checks their format or that ClockOutTime
        /// falls after ClockInTime.
        /// </summary>
        private string m_ClockInTime;
        private string m_ClockOutTime;
        private string m_CreatedBy;
        /// <summary>
        /// EmployeeListID is sent as given, and nothing here looks it up against any employee
        /// entry.
        /// </summary>
        private string m_EmployeeListID;
        private string m_QuickBooksFlag;
        private string m_StoreNumber;
        #endregion

        #region Public Properties
        public string ClockInTime
        {
            get { return m_ClockInTime; }
            set { m_ClockInTime = value; }
        }

        public string ClockOutTime
        {
            get { return m_ClockOutTime; }
            set { m_ClockOutTime = value; }
        }

        public string CreatedBy
        {
            get { return m_CreatedBy; }
            set { m_CreatedBy = value; }
        }

        public string EmployeeListID
        {
            get { return m_EmployeeListID; }
            set { m_EmployeeListID = value; }
        }

        public string QuickBooksFlag
        {
            get { return m_QuickBooksFlag; }
            set { m_QuickBooksFlag = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a TimeEntryAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The record type "TimeEntry" differs from both the class name and the XmlRoot name
            // POSTimeQBEntry, so it cannot be derived from either.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "TimeEntry", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// TimeEntry entries in row order.
    /// </summary>
    public class POSTimeQBEntryCollection : Collection<POSTimeQBEntry>
    {
    }

    /// <summary>
    /// One Point of Sale TransferSlip record that serializes into a qbposXML TransferSlipAdd request.
    /// </summary>
    [XmlRoot("POSTransferSlipQBEntry")]
    public class POSTransferSlipQBEntry
    {
        #region Private Members
        private string m_Associate;
        private string m_Carrier;
        private string m_Comments;
        private string m_Freight;
        /// <summary>
        /// FromStoreNumber and ToStoreNumber are both plain text, and nothing here compares them or
        /// requires them to differ.
        /// </summary>
        private string m_FromStoreNumber;
        private string m_RefNumber;
        private string m_SlipETA;
        private string m_ToStoreNumber;
        /// <summary>
        /// Starts empty, so a slip with no lines serializes without TransferSlipItemAdd elements.
        /// </summary>
        private Collection<TransferSlipItemAdd> m_TransferSlipItemAdd = new Collection<TransferSlipItemAdd>();
        private string m_TxnDate;
        private string m_TxnState;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Carrier
        {
            get { return m_Carrier; }
            set { m_Carrier = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string Freight
        {
            get { return m_Freight; }
            set { m_Freight = value; }
        }

        public string FromStoreNumber
        {
            get { return m_FromStoreNumber; }
            set { m_FromStoreNumber = value; }
        }

        public string RefNumber
        {
            get { return m_RefNumber; }
            set { m_RefNumber = value; }
        }

        public string SlipETA
        {
            get { return m_SlipETA; }
            set { m_SlipETA = value; }
        }

        public string ToStoreNumber
        {
            get { return m_ToStoreNumber; }
            set { m_ToStoreNumber = value; }
        }

        /// <summary>
        /// Each line is written as a repeated TransferSlipItemAdd element under the entry.
        /// Assigning null writes nothing, but enumerating it throws.
        /// </summary>
        [XmlElement("TransferSlipItemAdd")]
        public Collection<TransferSlipItemAdd> TransferSlipItemAdd
        {
            get { return m_TransferSlipItemAdd; }
            set { m_TransferSlipItemAdd = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a TransferSlipAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "TransferSlip" picks the record type sent for this entry.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "TransferSlip", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// TransferSlip entries in row order.
    /// </summary>
    public class POSTransferSlipQBEntryCollection : Collection<POSTransferSlipQBEntry>
    {
        /// <summary>
        /// The first entry with the given RefNumber, or null.
        /// </summary>
        public POSTransferSlipQBEntry FindRefNumberEntry(string value)
        {
            // Returns the first entry in row order whose RefNumber matches by ordinal,
            // case-sensitive ==. Duplicates after it are unreachable.
            foreach (POSTransferSlipQBEntry entry in this)
            {
                // A null value finds the first entry with a null RefNumber. A null item throws
                // NullReferenceException here.
                if (entry.RefNumber == value)
                {
                    return entry;
                }
            }
            // Null when nothing matches, and always on an empty collection.
            return null;
        }
    }

    /// <summary>
    /// One Point of Sale Voucher record that serializes into a qbposXML VoucherAdd request.
    /// </summary>
    [XmlRoot("POSVoucherQBEntry")]
    public class POSVoucherQBEntry
    {
        #region Private Members
        /// <summary>
        /// The voucher fields, including dates, amounts and day counts, are all text and pass into
        /// the request unchanged. Null fields are omitted, and "" gives an empty element.
        /// </summary>
        private string m_Associate;
        private string m_Comments;
        private string m_Discount;
        private string m_DiscountPercent;
        private string m_Fee;
        private string m_Freight;
        private string m_InvoiceDate;
        private string m_InvoiceDueDate;
        private string m_InvoiceNumber;
        private string m_PayeeListID;
        private string m_PurchaseOrderTxnID;
        private string m_QuickBooksFlag;
        private string m_StoreNumber;
        private string m_TermsDiscount;
        /// <summary>
        /// TermsDiscountDays and TermsNetDays are strings, so a value such as "30" is sent as
        /// written and is not range-checked here.
        /// </summary>
        private string m_TermsDiscountDays;
        private string m_TermsNetDays;
        private string m_TxnDate;
        private string m_TxnState;
        private string m_VendorListID;
        /// <summary>
        /// Starts empty, so a voucher with no lines serializes without VoucherItemAdd elements.
        /// </summary>
        private Collection<VoucherItemAdd> m_VoucherItemAdd = new Collection<VoucherItemAdd>();
        private string m_VoucherType;
        private string m_Workstation;
        #endregion

        #region Public Properties
        public string Associate
        {
            get { return m_Associate; }
            set { m_Associate = value; }
        }

        public string Comments
        {
            get { return m_Comments; }
            set { m_Comments = value; }
        }

        public string Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        public string DiscountPercent
        {
            get { return m_DiscountPercent; }
            set { m_DiscountPercent = value; }
        }

        public string Fee
        {
            get { return m_Fee; }
            set { m_Fee = value; }
        }

        public string Freight
        {
            get { return m_Freight; }
            set { m_Freight = value; }
        }

        public string InvoiceDate
        {
            get { return m_InvoiceDate; }
            set { m_InvoiceDate = value; }
        }

        public string InvoiceDueDate
        {
            get { return m_InvoiceDueDate; }
            set { m_InvoiceDueDate = value; }
        }

        public string InvoiceNumber
        {
            get { return m_InvoiceNumber; }
            set { m_InvoiceNumber = value; }
        }

        public string PayeeListID
        {
            get { return m_PayeeListID; }
            set { m_PayeeListID = value; }
        }

        public string PurchaseOrderTxnID
        {
            get { return m_PurchaseOrderTxnID; }
            set { m_PurchaseOrderTxnID = value; }
        }

        public string QuickBooksFlag
        {
            get { return m_QuickBooksFlag; }
            set { m_QuickBooksFlag = value; }
        }

        public string StoreNumber
        {
            get { return m_StoreNumber; }
            set { m_StoreNumber = value; }
        }

        public string TermsDiscount
        {
            get { return m_TermsDiscount; }
            set { m_TermsDiscount = value; }
        }

        public string TermsDiscountDays
        {
            get { return m_TermsDiscountDays; }
            set { m_TermsDiscountDays = value; }
        }

        public string TermsNetDays
        {
            get { return m_TermsNetDays; }
            set { m_TermsNetDays = value; }
        }

        public string TxnDate
        {
            get { return m_TxnDate; }
            set { m_TxnDate = value; }
        }

        public string TxnState
        {
            get { return m_TxnState; }
            set { m_TxnState = value; }
        }

        public string VendorListID
        {
            get { return m_VendorListID; }
            set { m_VendorListID = value; }
        }

        /// <summary>
        /// Each line is written as a repeated VoucherItemAdd element with no wrapper, and an empty
        /// collection writes none.
        /// </summary>
        [XmlElement("VoucherItemAdd")]
        public Collection<VoucherItemAdd> VoucherItemAdd
        {
            get { return m_VoucherItemAdd; }
            set { m_VoucherItemAdd = value; }
        }

        public string VoucherType
        {
            get { return m_VoucherType; }
            set { m_VoucherType = value; }
        }

        public string Workstation
        {
            get { return m_Workstation; }
            set { m_Workstation = value; }
        }
        #endregion

        /// <summary>
        /// Sends this entry as a VoucherAdd request. Returns false on invalid data, an empty reply
        /// or an error severity, with the reason in statusMessage.
        /// </summary>
        public bool ExportToQuickBooks(ref string statusMessage, ref string requestText, int rowcount)
        {
            // The literal "Voucher" picks the record type sent for this entry.
            return CommonUtilities.GetInstance().SendPOSAddRequest(this, "Voucher", ref statusMessage, ref requestText);
        }
    }

    /// <summary>
    /// Voucher entries in row order.
    /// </summary>
    public class POSVoucherQBEntryCollection : Collection<POSVoucherQBEntry>
    {
        /// <summary>
        /// The first entry with the given InvoiceNumber, or null.
        /// </summary>
        public POSVoucherQBEntry FindInvoiceNumberVocucherEntry(string value)
        {
            // Compares InvoiceNumber, returning the first entry in row order with an ordinal,
            // case-sensitive match.
            foreach (POSVoucherQBEntry entry in this)
            {
                // A null value matches the first entry with a null InvoiceNumber. A null item
                // throws NullReferenceException here.
                if (entry.InvoiceNumber == value)
                {
                    return entry;
                }
            }
            // Null when nothing matches, and always on an empty collection.
            return null;
        }
    }
}
