/*
 * Flattens four kinds of list records (item groups, point-of-sale customers, departments and
 * employees) into named DataTables of string columns, one method per record kind, for export. Each
 * method builds a fixed set of columns, then walks its collection and copies every record into a
 * new row, turning null values into empty strings. The item-group and customer methods also read a
 * record's parallel DataExtName/DataExtValue arrays and add a column for each extension name the
 * first time it appears, so these tables can grow columns while rows are being filled. Item groups
 * are the one case that gives many rows per record: one row per group line, with the group's
 * header fields repeated on each. The methods share no state and can be called in any order.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using EDI.Constant;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region Create ItemGroup DataTable

        /// <summary>
        /// Builds the "ItemGroup" table with one row per group line rather than per group. Every
        /// row repeats the group's header fields and adds that line's item reference, quantity and
        /// unit of measure, read at the same index from the group's parallel line arrays. For a
        /// group with lines A, B and C whose ItemGroupLineItemRefListID entries are all set, three
        /// rows result. A line whose ListID entry is null produces no row. An empty collection
        /// returns the table with only its fixed columns.
        /// </summary>
        public DataTable CreateItemGroupDataTable(Streams.QBItemGroupListCollection QbItemGroupListColl)
        {


            // Columns.Add(name) with no type creates string columns, so every value written below
            // is stored as a string.
            DataTable outGroupTable = new DataTable();
            outGroupTable.Columns.Add("ListID");
            outGroupTable.Columns.Add("TimeCreated");
            outGroupTable.Columns.Add("TimeModified");
            outGroupTable.Columns.Add("EditSequence");
            outGroupTable.Columns.Add("Name");
            outGroupTable.Columns.Add("BarCodeValue");
            outGroupTable.Columns.Add("IsActive");
            outGroupTable.Columns.Add("ItemDesc");
            outGroupTable.Columns.Add("UnitOfMessureSetRefFullName");
            outGroupTable.Columns.Add("IsPrintItemsInGroup");
            outGroupTable.Columns.Add("SpecialItemType");
            outGroupTable.Columns.Add("ExternalGUID");
            // These four line-level columns take a different value on each row of the same group,
            // while the columns above repeat the group's header values.
            outGroupTable.Columns.Add("ItemGroupLineItemRefListID");
            outGroupTable.Columns.Add("ItemGroupLineItemRefFullName");
            outGroupTable.Columns.Add("ItemGroupLineQuantity");
            outGroupTable.Columns.Add("ItemGroupLineUnitOfMeasure");


            // Each group and its ItemGroupLineItemRefListID and DataExtName arrays are
            // dereferenced directly, so the caller must supply non-null ones.
            foreach (Streams.ItemGroupList QbItemGroupList in QbItemGroupListColl)
            {
                // Count is reset per group and goes up once per loop pass, so it always equals
                // ItemGroupLineListIdCount. It is the index into every parallel line array for the
                // current line.
                int Count = 0;
                for (int ItemGroupLineListIdCount = 0; ItemGroupLineListIdCount < QbItemGroupList.ItemGroupLineItemRefListID.Length; ItemGroupLineListIdCount++)
                {
                    // A fresh detached row is made for every line, but it only joins the table at
                    // the Rows.Add below when the line's ListID entry is present. Otherwise it is
                    // dropped.
                    DataRow dRow = outGroupTable.NewRow();

                    if (QbItemGroupList.ItemGroupLineItemRefListID[Count] != null)
                    {
                        // Each of these assignments also writes back into the source object: a
                        // null header field on QbItemGroupList is replaced by an empty string. The
                        // caller's group object is left changed after this method returns, and for
                        // later lines of the same group the field already holds that empty string.
                        dRow["ListID"] = (object)(QbItemGroupList.ListID = (QbItemGroupList.ListID == null) ? string.Empty : QbItemGroupList.ListID);
                        dRow["TimeCreated"] = (object)(QbItemGroupList.TimeCreated = (QbItemGroupList.TimeCreated == null) ? string.Empty : QbItemGroupList.TimeCreated);
                        dRow["TimeModified"] = (object)(QbItemGroupList.TimeModified = (QbItemGroupList.TimeModified == null) ? string.Empty : QbItemGroupList.TimeModified);
                        dRow["EditSequence"] = (object)(QbItemGroupList.EditSequence = (QbItemGroupList.EditSequence == null) ? string.Empty : QbItemGroupList.EditSequence);
                        dRow["BarCodeValue"] = (object)(QbItemGroupList.BarCodeValue = (QbItemGroupList.BarCodeValue == null) ? string.Empty : QbItemGroupList.BarCodeValue);
                        dRow["Name"] = (object)(QbItemGroupList.Name = (QbItemGroupList.Name == null) ? string.Empty : QbItemGroupList.Name);
                        dRow["IsActive"] = (object)(QbItemGroupList.IsActive = (QbItemGroupList.IsActive == null) ? string.Empty : QbItemGroupList.IsActive);
                        dRow["ItemDesc"] = (object)(QbItemGroupList.ItemDesc = (QbItemGroupList.ItemDesc == null) ? string.Empty : QbItemGroupList.ItemDesc);
                        dRow["UnitOfMessureSetRefFullName"] = (object)(QbItemGroupList.UnitOfMessureSetRefFullName = (QbItemGroupList.UnitOfMessureSetRefFullName == null) ? string.Empty : QbItemGroupList.UnitOfMessureSetRefFullName);
                        dRow["IsPrintItemsInGroup"] = (object)(QbItemGroupList.IsPrintItemsInGroup = (QbItemGroupList.IsPrintItemsInGroup == null) ? string.Empty : QbItemGroupList.IsPrintItemsInGroup);
                        dRow["SpecialItemType"] = (object)(QbItemGroupList.SpecialItemType = (QbItemGroupList.SpecialItemType == null) ? string.Empty : QbItemGroupList.SpecialItemType);
                        dRow["ExternalGUID"] = (object)(QbItemGroupList.ExternalGUID = (QbItemGroupList.ExternalGUID == null) ? string.Empty : QbItemGroupList.ExternalGUID);
                        // The two whole-array assignments here and the one two lines below are
                        // followed by the per-index assignments further down, which set these
                        // cells to the value for the current line.
                        dRow["ItemGroupLineItemRefListID"] = QbItemGroupList.ItemGroupLineItemRefListID;
                        dRow["ItemGroupLineItemRefFullName"] = QbItemGroupList.ItemGroupLineItemRefFullName;
                        dRow["ItemGroupLineUnitOfMeasure"] = QbItemGroupList.ItemGroupLineUnitOfMeasure;


                        if (QbItemGroupList.ListID == null) dRow["ListID"] = string.Empty;
                        else dRow["ListID"] = QbItemGroupList.ListID;
                        if (QbItemGroupList.Name == null) dRow["Name"] = string.Empty;
                        else dRow["Name"] = QbItemGroupList.Name;
                        if (QbItemGroupList.TimeCreated == null) dRow["TimeCreated"] = string.Empty;
                        else dRow["TimeCreated"] = QbItemGroupList.TimeCreated;
                        if (QbItemGroupList.TimeModified == null) dRow["TimeModified"] = string.Empty;
                        else dRow["TimeModified"] = QbItemGroupList.TimeModified;
                        if (QbItemGroupList.EditSequence == null) dRow["EditSequence"] = string.Empty;
                        else dRow["EditSequence"] = QbItemGroupList.EditSequence;
                        if (QbItemGroupList.BarCodeValue == null) dRow["BarCodeValue"] = string.Empty;
                        else dRow["BarCodeValue"] = QbItemGroupList.BarCodeValue;
                        if (QbItemGroupList.IsActive == null) dRow["IsActive"] = string.Empty;
                        else dRow["IsActive"] = QbItemGroupList.IsActive;
                        if (QbItemGroupList.ItemDesc == null) dRow["ItemDesc"] = string.Empty;
                        else dRow["ItemDesc"] = QbItemGroupList.ItemDesc;
                        if (QbItemGroupList.SpecialItemType == null) dRow["SpecialItemType"] = string.Empty;
                        else dRow["SpecialItemType"] = QbItemGroupList.SpecialItemType;
                        if (QbItemGroupList.ExternalGUID == null) dRow["ExternalGUID"] = string.Empty;
                        else dRow["ExternalGUID"] = QbItemGroupList.ExternalGUID;
                        if (QbItemGroupList.UnitOfMessureSetRefFullName == null) dRow["UnitOfMessureSetRefFullName"] = string.Empty;
                        else dRow["UnitOfMessureSetRefFullName"] = QbItemGroupList.UnitOfMessureSetRefFullName;
                        if (QbItemGroupList.IsPrintItemsInGroup == null) dRow["IsPrintItemsInGroup"] = string.Empty;
                        else dRow["IsPrintItemsInGroup"] = QbItemGroupList.IsPrintItemsInGroup;
                        // Each line array is read at index Count, so ItemGroupLineItemRefFullName,
                        // ItemGroupLineQuantity and ItemGroupLineUnitOfMeasure must be at least as
                        // long as ItemGroupLineItemRefListID. A null entry at that index becomes
                        // an empty string.
                        if (QbItemGroupList.ItemGroupLineItemRefListID[Count] == null) dRow["ItemGroupLineItemRefListID"] = string.Empty;
                        else dRow["ItemGroupLineItemRefListID"] = QbItemGroupList.ItemGroupLineItemRefListID[Count];
                        if (QbItemGroupList.ItemGroupLineItemRefFullName[Count] == null) dRow["ItemGroupLineItemReFFullName"] = string.Empty;
                        else dRow["ItemGroupLineItemReFFullName"] = QbItemGroupList.ItemGroupLineItemRefFullName[Count];
                        // ItemGroupLineQuantity is filled only here, not in the group of
                        // assignments above.
                        if (QbItemGroupList.ItemGroupLineQuantity[Count] == null) dRow["ItemGroupLineQuantity"] = string.Empty;
                        else dRow["ItemGroupLineQuantity"] = QbItemGroupList.ItemGroupLineQuantity[Count];
                        if (QbItemGroupList.ItemGroupLineUnitOfMeasure[Count] == null) dRow["ItemGroupLineUnitOfMeasure"] = string.Empty;
                        else dRow["ItemGroupLineUnitOfMeasure"] = QbItemGroupList.ItemGroupLineUnitOfMeasure[Count];


                        // Extension fields are copied onto every line row of the group, so a group
                        // with 3 lines and 2 named extension fields puts both extension values on
                        // all 3 rows.
                        for (int add = 0; add < QbItemGroupList.DataExtName.Length; add++)
                        {
                            // Entries with a null or empty name are skipped, along with their
                            // value at the same index.
                            if (!string.IsNullOrEmpty(QbItemGroupList.DataExtName[add]))
                            {
                                // Extension columns are created when a name is first seen, while
                                // dRow is still detached. Rows already added before that point
                                // hold DBNull in the new column. For example, if only the second
                                // group carries an extension named X, the first group's rows have
                                // no value in column X.
                                if (!outGroupTable.Columns.Contains(QbItemGroupList.DataExtName[add]))
                                {
                                    outGroupTable.Columns.Add(QbItemGroupList.DataExtName[add]);
                                }
                                // DataExtValue is read at the same index as DataExtName, so it
                                // must be at least as long as the names array. If a name repeats
                                // within one record, the later value overwrites the earlier one in
                                // this row.
                                dRow[QbItemGroupList.DataExtName[add]] = QbItemGroupList.DataExtValue[add];
                            }

                        }

                        // Rows are added in collection order, and within a group in line order.
                        outGroupTable.Rows.Add(dRow);
                    }
                    // Count advances even when a line was skipped, so it stays aligned with the
                    // line arrays and the next line reads its own index.
                    Count++;
                }


            }
            // The name is set after all rows are built. Callers get a table named "ItemGroup".
            outGroupTable.TableName = "ItemGroup";
            return outGroupTable;
        }

        #endregion

        #region Create POSCustomer Table

        /// <summary>
        /// Builds a "Customer" table with one row per non-null customer record, copying contact,
        /// billing, shipping and flag fields, plus one extra column for each named extension field
        /// found on any record. Null fields end up as empty strings. An empty collection gives a
        /// table with only the fixed columns.
        /// </summary>
        public DataTable CreatePOSCustomerDataTable(QBPOSStreams.POSCustomerListCollection QbPOSCustomerListColl)
        {


            // The fixed columns are created first so every row has them. Extension columns are
            // appended later, in the order their names are first met across the records.
            DataTable outCustomersTable = new DataTable();
            outCustomersTable.Columns.Add("ListID");
            outCustomersTable.Columns.Add("TimeCreated");
            outCustomersTable.Columns.Add("TimeModified");
            outCustomersTable.Columns.Add("CompanyName");
            outCustomersTable.Columns.Add("CustomerID");
            outCustomersTable.Columns.Add("CustomerDiscPercent");
            outCustomersTable.Columns.Add("CustomerDiscType");
            outCustomersTable.Columns.Add("CustomerType");
            outCustomersTable.Columns.Add("EMail");
            outCustomersTable.Columns.Add("IsOkToEMail");
            outCustomersTable.Columns.Add("FirstName");
            outCustomersTable.Columns.Add("FullName");
            outCustomersTable.Columns.Add("IsAcceptingChecks");
            outCustomersTable.Columns.Add("IsUsingChargeAccount");
            outCustomersTable.Columns.Add("IsUsingWithQB");
            outCustomersTable.Columns.Add("IsRewardsMember");
            outCustomersTable.Columns.Add("IsNoShipToBilling");
            outCustomersTable.Columns.Add("LastName");
            outCustomersTable.Columns.Add("LastSale");
            outCustomersTable.Columns.Add("Notes");
            outCustomersTable.Columns.Add("Phone");
            outCustomersTable.Columns.Add("Phone2");
            outCustomersTable.Columns.Add("Phone3");
            outCustomersTable.Columns.Add("Phone4");
            outCustomersTable.Columns.Add("PriceLevelNumber");
            outCustomersTable.Columns.Add("Salutation");
            outCustomersTable.Columns.Add("StoreExchangeStatus");
            outCustomersTable.Columns.Add("TaxCategory");
            outCustomersTable.Columns.Add("WebNumber");
            outCustomersTable.Columns.Add("City");
            outCustomersTable.Columns.Add("Country");
            outCustomersTable.Columns.Add("PostalCode");
            outCustomersTable.Columns.Add("State");
            outCustomersTable.Columns.Add("Street");
            outCustomersTable.Columns.Add("Street2");
            outCustomersTable.Columns.Add("DefaultShipAddress");
            outCustomersTable.Columns.Add("ShipAddressName");
            outCustomersTable.Columns.Add("ShipCompanyName");
            outCustomersTable.Columns.Add("ShipFullName");
            outCustomersTable.Columns.Add("ShipCity");
            outCustomersTable.Columns.Add("ShipCountry");
            outCustomersTable.Columns.Add("ShipPostalCode");
            outCustomersTable.Columns.Add("ShipState");
            outCustomersTable.Columns.Add("ShipStreet");
            outCustomersTable.Columns.Add("ShipStreet2");


            // Records are processed in collection order, and rows appear in that same order.
            foreach (QBPOSStreams.POSCustomerList QbPOSCustomerList in QbPOSCustomerListColl)
            {
                int i = 0;

                // Null entries in the collection produce no row and add no extension columns.
                if (QbPOSCustomerList != null)
                {
                    DataRow dRow = outCustomersTable.NewRow();
                    // This first pass copies every field as-is. The null checks below then set
                    // each cell to its final value, putting an empty string wherever the source
                    // field is null.
                    dRow["ListID"] = QbPOSCustomerList.ListID;
                    dRow["TimeCreated"] = QbPOSCustomerList.TimeCreated;
                    dRow["TimeModified"] = QbPOSCustomerList.TimeModified;
                    dRow["CompanyName"] = QbPOSCustomerList.CompanyName;
                    dRow["CustomerID"] = QbPOSCustomerList.CustomerID;
                    dRow["CustomerDiscPercent"] = QbPOSCustomerList.CustomerDiscPercent;
                    dRow["CustomerDiscType"] = QbPOSCustomerList.CustomerDiscType;
                    dRow["CustomerType"] = QbPOSCustomerList.CustomerType;
                    dRow["EMail"] = QbPOSCustomerList.EMail;
                    dRow["IsOkToEMail"] = QbPOSCustomerList.IsOkToEMail;
                    dRow["FirstName"] = QbPOSCustomerList.FirstName;
                    dRow["FullName"] = QbPOSCustomerList.FullName;
                    dRow["IsAcceptingChecks"] = QbPOSCustomerList.IsAcceptingChecks;
                    dRow["IsUsingChargeAccount"] = QbPOSCustomerList.IsUsingChargeAccount;
                    dRow["IsUsingWithQB"] = QbPOSCustomerList.IsUsingWithQB;
                    dRow["IsRewardsMember"] = QbPOSCustomerList.IsRewardsMember;
                    dRow["IsNoShipToBilling"] = QbPOSCustomerList.IsNoShipToBilling;
                    dRow["LastName"] = QbPOSCustomerList.LastName;
                    dRow["LastSale"] = QbPOSCustomerList.LastSale;
                    dRow["Notes"] = QbPOSCustomerList.Notes;
                    dRow["Phone"] = QbPOSCustomerList.Phone;
                    dRow["Phone2"] = QbPOSCustomerList.Phone2;
                    dRow["Phone3"] = QbPOSCustomerList.Phone3;
                    dRow["Phone4"] = QbPOSCustomerList.Phone4;
                    dRow["PriceLevelNumber"] = QbPOSCustomerList.PriceLevelNumber;
                    dRow["Salutation"] = QbPOSCustomerList.Salutation;
                    dRow["StoreExchangeStatus"] = QbPOSCustomerList.StoreExchangeStatus;
                    dRow["TaxCategory"] = QbPOSCustomerList.TaxCategory;
                    dRow["WebNumber"] = QbPOSCustomerList.WebNumber;
                    // Billing address fields go into the unprefixed City, Country, PostalCode,
                    // State, Street and Street2 columns. Shipping fields keep their Ship prefix in
                    // the column name.
                    dRow["City"] = QbPOSCustomerList.BillCity;
                    dRow["Country"] = QbPOSCustomerList.BillCountry;
                    dRow["PostalCode"] = QbPOSCustomerList.BillPostalCode;
                    dRow["State"] = QbPOSCustomerList.BillState;
                    dRow["Street"] = QbPOSCustomerList.BillStreet;
                    dRow["Street2"] = QbPOSCustomerList.BillStreet2;
                    dRow["DefaultShipAddress"] = QbPOSCustomerList.DefaultShipAddress;
                    dRow["ShipAddressName"] = QbPOSCustomerList.ShipAddressName;
                    dRow["ShipCompanyName"] = QbPOSCustomerList.ShipCompanyName;
                    dRow["ShipFullName"] = QbPOSCustomerList.ShipFullName;
                    dRow["ShipCity"] = QbPOSCustomerList.ShipCity;
                    dRow["ShipCountry"] = QbPOSCustomerList.ShipCountry;
                    dRow["ShipPostalCode"] = QbPOSCustomerList.ShipPostalCode;
                    dRow["ShipState"] = QbPOSCustomerList.ShipState;
                    dRow["ShipStreet"] = QbPOSCustomerList.ShipStreet;
                    dRow["ShipStreet2"] = QbPOSCustomerList.ShipStreet2;

                    // From here on every field is written a second time. A null source field gives
                    // an empty string, and a non-null one rewrites the same value it already
                    // holds. The order only matters in that these final writes come after the raw
                    // copy above.
                    if (QbPOSCustomerList.ListID == null) dRow["ListID"] = string.Empty;
                    else dRow["ListID"] = QbPOSCustomerList.ListID;

                    if (QbPOSCustomerList.TimeCreated == null) dRow["TimeCreated"] = string.Empty;
                    else dRow["TimeCreated"] = QbPOSCustomerList.TimeCreated;

                    if (QbPOSCustomerList.TimeModified == null) dRow["TimeModified"] = string.Empty;
                    else dRow["TimeModified"] = QbPOSCustomerList.TimeModified;
                    if (QbPOSCustomerList.CompanyName == null) dRow["CompanyName"] = string.Empty;
                    else dRow["CompanyName"] = QbPOSCustomerList.CompanyName;
                    if (QbPOSCustomerList.CustomerID == null) dRow["CustomerID"] = string.Empty;
                    else dRow["CustomerID"] = QbPOSCustomerList.CustomerID;
                    if (QbPOSCustomerList.CustomerDiscPercent == null) dRow["CustomerDiscPercent"] = string.Empty;
                    else dRow["CustomerDiscPercent"] = QbPOSCustomerList.CustomerDiscPercent;
                    if (QbPOSCustomerList.CustomerDiscType == null) dRow["CustomerDiscType"] = string.Empty;
                    else dRow["CustomerDiscType"] = QbPOSCustomerList.CustomerDiscType;

                    if (QbPOSCustomerList.CustomerType == null) dRow["CustomerType"] = string.Empty;
                    else dRow["CustomerType"] = QbPOSCustomerList.CustomerType;

                    if (QbPOSCustomerList.EMail == null) dRow["EMail"] = string.Empty;
                    else dRow["EMail"] = QbPOSCustomerList.EMail;

                    if (QbPOSCustomerList.IsOkToEMail == null) dRow["IsOkToEMail"] = string.Empty;
                    else dRow["IsOkToEMail"] = QbPOSCustomerList.IsOkToEMail;
                    if (QbPOSCustomerList.FirstName == null) dRow["FirstName"] = string.Empty;
                    else dRow["FirstName"] = QbPOSCustomerList.FirstName;
                    if (QbPOSCustomerList.FullName == null) dRow["FullName"] = string.Empty;
                    else dRow["FullName"] = QbPOSCustomerList.FullName;
                    if (QbPOSCustomerList.IsAcceptingChecks == null) dRow["IsAcceptingChecks"] = string.Empty;
                    else dRow["IsAcceptingChecks"] = QbPOSCustomerList.IsAcceptingChecks;

                    if (QbPOSCustomerList.IsUsingChargeAccount == null) dRow["IsUsingChargeAccount"] = string.Empty;
                    else dRow["IsUsingChargeAccount"] = QbPOSCustomerList.IsUsingChargeAccount;

                    if (QbPOSCustomerList.IsUsingWithQB == null) dRow["IsUsingWithQB"] = string.Empty;
                    else dRow["IsUsingWithQB"] = QbPOSCustomerList.IsUsingWithQB;

                    if (QbPOSCustomerList.IsRewardsMember == null) dRow["IsRewardsMember"] = string.Empty;
                    else dRow["IsRewardsMember"] = QbPOSCustomerList.IsRewardsMember;

                    if (QbPOSCustomerList.IsNoShipToBilling == null) dRow["IsNoShipToBilling"] = string.Empty;
                    else dRow["IsNoShipToBilling"] = QbPOSCustomerList.IsNoShipToBilling;

                    if (QbPOSCustomerList.LastName == null) dRow["LastName"] = string.Empty;
                    else dRow["LastName"] = QbPOSCustomerList.LastName;

                    if (QbPOSCustomerList.LastSale == null) dRow["LastSale"] = string.Empty;
                    else dRow["LastSale"] = QbPOSCustomerList.LastSale;

                    if (QbPOSCustomerList.Notes == null) dRow["Notes"] = string.Empty;
                    else dRow["Notes"] = QbPOSCustomerList.Notes;

                    if (QbPOSCustomerList.Phone == null) dRow["Phone"] = string.Empty;
                    else dRow["Phone"] = QbPOSCustomerList.Phone;

                    if (QbPOSCustomerList.Phone2 == null) dRow["Phone2"] = string.Empty;
                    else dRow["Phone2"] = QbPOSCustomerList.Phone2;
                    if (QbPOSCustomerList.Phone3 == null) dRow["Phone3"] = string.Empty;
                    else dRow["Phone3"] = QbPOSCustomerList.Phone3;
                    if (QbPOSCustomerList.Phone4 == null) dRow["Phone4"] = string.Empty;
                    else dRow["Phone4"] = QbPOSCustomerList.Phone4;
                    if (QbPOSCustomerList.PriceLevelNumber == null) dRow["PriceLevelNumber"] = string.Empty;
                    else dRow["PriceLevelNumber"] = QbPOSCustomerList.PriceLevelNumber;
                    if (QbPOSCustomerList.Salutation == null) dRow["Salutation"] = string.Empty;
                    else dRow["Salutation"] = QbPOSCustomerList.Salutation;
                    if (QbPOSCustomerList.StoreExchangeStatus == null) dRow["StoreExchangeStatus"] = string.Empty;
                    else dRow["StoreExchangeStatus"] = QbPOSCustomerList.StoreExchangeStatus;
                    if (QbPOSCustomerList.TaxCategory == null) dRow["TaxCategory"] = string.Empty;
                    else dRow["TaxCategory"] = QbPOSCustomerList.TaxCategory;
                    if (QbPOSCustomerList.WebNumber == null) dRow["WebNumber"] = string.Empty;
                    else dRow["WebNumber"] = QbPOSCustomerList.WebNumber;
                    // The billing null checks write to the unprefixed columns, matching the
                    // mapping in the first pass.
                    if (QbPOSCustomerList.BillCity == null) dRow["City"] = string.Empty;
                    else dRow["City"] = QbPOSCustomerList.BillCity;
                    if (QbPOSCustomerList.BillCountry == null) dRow["Country"] = string.Empty;
                    else dRow["Country"] = QbPOSCustomerList.BillCountry;
                    if (QbPOSCustomerList.BillPostalCode == null) dRow["PostalCode"] = string.Empty;
                    else dRow["PostalCode"] = QbPOSCustomerList.BillPostalCode;
                    if (QbPOSCustomerList.BillState == null) dRow["State"] = string.Empty;
                    else dRow["State"] = QbPOSCustomerList.BillState;
                    if (QbPOSCustomerList.BillStreet == null) dRow["Street"] = string.Empty;
                    else dRow["Street"] = QbPOSCustomerList.BillStreet;
                    if (QbPOSCustomerList.BillStreet2 == null) dRow["Street2"] = string.Empty;
                    else dRow["Street2"] = QbPOSCustomerList.BillStreet2;
                    if (QbPOSCustomerList.DefaultShipAddress == null) dRow["DefaultShipAddress"] = string.Empty;
                    else dRow["DefaultShipAddress"] = QbPOSCustomerList.DefaultShipAddress;
                    if (QbPOSCustomerList.ShipAddressName == null) dRow["ShipAddressName"] = string.Empty;
                    else dRow["ShipAddressName"] = QbPOSCustomerList.ShipAddressName;
                    if (QbPOSCustomerList.ShipCompanyName == null) dRow["ShipCompanyName"] = string.Empty;
                    else dRow["ShipCompanyName"] = QbPOSCustomerList.ShipCompanyName;
                    if (QbPOSCustomerList.ShipFullName == null) dRow["ShipFullName"] = string.Empty;
                    else dRow["ShipFullName"] = QbPOSCustomerList.ShipFullName;
                    if (QbPOSCustomerList.ShipCity == null) dRow["ShipCity"] = string.Empty;
                    else dRow["ShipCity"] = QbPOSCustomerList.ShipCity;
                    if (QbPOSCustomerList.ShipCountry == null) dRow["ShipCountry"] = string.Empty;
                    else dRow["ShipCountry"] = QbPOSCustomerList.ShipCountry;
                    if (QbPOSCustomerList.ShipPostalCode == null) dRow["ShipPostalCode"] = string.Empty;
                    else dRow["ShipPostalCode"] = QbPOSCustomerList.ShipPostalCode;
                    if (QbPOSCustomerList.ShipState == null) dRow["ShipState"] = string.Empty;
                    else dRow["ShipState"] = QbPOSCustomerList.ShipState;

                    if (QbPOSCustomerList.ShipStreet == null) dRow["ShipStreet"] = string.Empty;
                    else dRow["ShipStreet"] = QbPOSCustomerList.ShipStreet;
                    if (QbPOSCustomerList.ShipStreet2 == null) dRow["ShipStreet2"] = string.Empty;
                    else dRow["ShipStreet2"] = QbPOSCustomerList.ShipStreet2;

                    // DataExtName must be non-null on every non-null record, because its Length is
                    // read directly. DataExtValue is indexed in parallel with it.
                    for (int add = 0; add < QbPOSCustomerList.DataExtName.Length; add++)
                    {

                        // Extension entries with a null or empty name are ignored, together with
                        // their value.
                        if (!string.IsNullOrEmpty(QbPOSCustomerList.DataExtName[add]))
                        {
                            // A column is added the first time a name is seen. Customers already
                            // in the table get DBNull there, and later customers without that name
                            // also leave it DBNull. For example, names A then B across two records
                            // give columns A and B, each filled on one row only.
                            if (!outCustomersTable.Columns.Contains(QbPOSCustomerList.DataExtName[add]))
                            {
                                outCustomersTable.Columns.Add(QbPOSCustomerList.DataExtName[add]);
                            }
                            // If the same name occurs twice on one record, the later value wins in
                            // this row.
                            dRow[QbPOSCustomerList.DataExtName[add]] = QbPOSCustomerList.DataExtValue[add];
                        }

                    }

                    // The row is added only after both the fixed fields and the extension fields
                    // are set, so it joins the table complete.
                    outCustomersTable.Rows.Add(dRow);
                }
                i++;
            }
            // The table is named "Customer", not with a point-of-sale prefix.
            outCustomersTable.TableName = "Customer";
            return outCustomersTable;
        }

        #endregion

        #region Create POSDepartment Table

        /// <summary>
        /// Builds a "Department" table with one row per non-null department record, across nine
        /// fixed string columns. Null fields become empty strings. Unlike the item-group and
        /// customer tables, no extension columns are added, so the column set never changes.
        /// </summary>
        public DataTable CreatePOSDepartmentDataTable(QBPOSStreams.POSDepartmentCollection qbPOSDepartmentListColl)
        {


            // The column set is fixed, so every department row has exactly these nine columns
            // whatever the input holds.
            DataTable outDepartmentTable = new DataTable();
            outDepartmentTable.Columns.Add("ListID");
            outDepartmentTable.Columns.Add("TimeCreated");
            outDepartmentTable.Columns.Add("TimeModified");
            outDepartmentTable.Columns.Add("DefaultMarginPercent");
            outDepartmentTable.Columns.Add("DefaultMarkupPercent");
            outDepartmentTable.Columns.Add("DepartmentCode");
            outDepartmentTable.Columns.Add("DepartmentName");
            outDepartmentTable.Columns.Add("StoreExchangeStatus");
            outDepartmentTable.Columns.Add("TaxCode");

            // Departments are copied in collection order, and an empty collection returns a table
            // with only the fixed columns.
            foreach (QBPOSStreams.POSDepartmentList qbPOSDepartmentList in qbPOSDepartmentListColl)
            {
                int i = 0;

                // Null entries are skipped and leave no row.
                if (qbPOSDepartmentList != null)
                {
                    DataRow dRow = outDepartmentTable.NewRow();

                    // The raw copy is followed by the null checks below, which set the final cell
                    // values.
                    dRow["ListID"] = qbPOSDepartmentList.ListID;
                    dRow["TimeCreated"] = qbPOSDepartmentList.TimeCreated;
                    dRow["TimeModified"] = qbPOSDepartmentList.TimeModified;
                    dRow["DefaultMarginPercent"] = qbPOSDepartmentList.DefaultMarginPercent;
                    dRow["DefaultMarkupPercent"] = qbPOSDepartmentList.DefaultMarkupPercent;
                    dRow["DepartmentCode"] = qbPOSDepartmentList.DepartmentCode;
                    dRow["DepartmentName"] = qbPOSDepartmentList.DepartmentName;
                    dRow["StoreExchangeStatus"] = qbPOSDepartmentList.StoreExchangeStatus;
                    dRow["TaxCode"] = qbPOSDepartmentList.TaxCode;

                    // Each null field is replaced by an empty string in the row only. Unlike the
                    // item-group method, the source record is not changed.
                    if (qbPOSDepartmentList.ListID == null) dRow["ListID"] = string.Empty;
                    else dRow["ListID"] = qbPOSDepartmentList.ListID;
                    if (qbPOSDepartmentList.TimeCreated == null) dRow["TimeCreated"] = string.Empty;
                    else dRow["TimeCreated"] = qbPOSDepartmentList.TimeCreated;
                    if (qbPOSDepartmentList.TimeModified == null) dRow["TimeModified"] = string.Empty;
                    else dRow["TimeModified"] = qbPOSDepartmentList.TimeModified;
                    if (qbPOSDepartmentList.DefaultMarginPercent == null) dRow["DefaultMarginPercent"] = string.Empty;
                    else dRow["DefaultMarginPercent"] = qbPOSDepartmentList.DefaultMarginPercent;
                    if (qbPOSDepartmentList.DefaultMarkupPercent == null) dRow["DefaultMarkupPercent"] = string.Empty;
                    else dRow["DefaultMarkupPercent"] = qbPOSDepartmentList.DefaultMarkupPercent;
                    if (qbPOSDepartmentList.DepartmentCode == null) dRow["DepartmentCode"] = string.Empty;
                    else dRow["DepartmentCode"] = qbPOSDepartmentList.DepartmentCode;
                    if (qbPOSDepartmentList.DepartmentName == null) dRow["DepartmentName"] = string.Empty;
                    else dRow["DepartmentName"] = qbPOSDepartmentList.DepartmentName;
                    if (qbPOSDepartmentList.StoreExchangeStatus == null) dRow["StoreExchangeStatus"] = string.Empty;
                    else dRow["StoreExchangeStatus"] = qbPOSDepartmentList.StoreExchangeStatus;
                    if (qbPOSDepartmentList.TaxCode == null) dRow["TaxCode"] = string.Empty;
                    else dRow["TaxCode"] = qbPOSDepartmentList.TaxCode;
                    // The row joins the table only after all nine cells have their final values.
                    outDepartmentTable.Rows.Add(dRow);
                }
                i++;
            }
            // The returned table is named "Department".
            outDepartmentTable.TableName = "Department";
            return outDepartmentTable;
        }

        #endregion

        #region Create POSEmployee Table

        /// <summary>
        /// Builds an "Employee" table with one row per non-null employee record, using twenty-one
        /// fixed string columns for identity, contact, address and security-group fields. Null
        /// fields are stored as empty strings, and no extension columns are added.
        /// </summary>
        public DataTable CreatePOSEmployeeDataTable(QBPOSStreams.POSEmployeeCollection qbPOSEmployeeListColl)
        {


            // The address columns have no Bill or Ship prefix because each employee has a single
            // address.
            DataTable outEmployeeTable = new DataTable();
            outEmployeeTable.Columns.Add("ListID");
            outEmployeeTable.Columns.Add("TimeCreated");
            outEmployeeTable.Columns.Add("TimeModified");
            outEmployeeTable.Columns.Add("City");
            outEmployeeTable.Columns.Add("CommissionPercent");
            outEmployeeTable.Columns.Add("Country");
            outEmployeeTable.Columns.Add("EMail");
            outEmployeeTable.Columns.Add("FirstName");
            outEmployeeTable.Columns.Add("IsTrackingHours");
            outEmployeeTable.Columns.Add("LastName");
            outEmployeeTable.Columns.Add("LoginName");
            outEmployeeTable.Columns.Add("Notes");
            outEmployeeTable.Columns.Add("Phone");
            outEmployeeTable.Columns.Add("Phone2");
            outEmployeeTable.Columns.Add("Phone3");
            outEmployeeTable.Columns.Add("Phone4");
            outEmployeeTable.Columns.Add("PostalCode");
            outEmployeeTable.Columns.Add("State");
            outEmployeeTable.Columns.Add("Street");
            outEmployeeTable.Columns.Add("Street2");
            outEmployeeTable.Columns.Add("SecurityGroup");

            // Employees are copied in collection order, and an empty collection gives a table with
            // only the column definitions.
            foreach (QBPOSStreams.POSEmployeeList qbPOSEmployeeList in qbPOSEmployeeListColl)
            {
                int i = 0;

                // Null entries produce no row.
                if (qbPOSEmployeeList != null)
                {
                    DataRow dRow = outEmployeeTable.NewRow();
                    // The first pass copies each field as-is. The null checks that follow decide
                    // the final value of each cell.
                    dRow["ListID"] = qbPOSEmployeeList.ListID;
                    dRow["TimeCreated"] = qbPOSEmployeeList.TimeCreated;
                    dRow["TimeModified"] = qbPOSEmployeeList.TimeModified;
                    dRow["City"] = qbPOSEmployeeList.City;
                    dRow["CommissionPercent"] = qbPOSEmployeeList.CommissionPercent;
                    dRow["Country"] = qbPOSEmployeeList.Country;
                    // The source property Email goes into the column named "EMail", the same name
                    // the customer table uses.
                    dRow["EMail"] = qbPOSEmployeeList.Email;
                    dRow["FirstName"] = qbPOSEmployeeList.FirstName;
                    dRow["IsTrackingHours"] = qbPOSEmployeeList.IsTrackingHours;
                    dRow["LastName"] = qbPOSEmployeeList.LastName;
                    dRow["LoginName"] = qbPOSEmployeeList.LoginName;
                    dRow["Notes"] = qbPOSEmployeeList.Notes;
                    dRow["Phone"] = qbPOSEmployeeList.Phone;
                    dRow["Phone2"] = qbPOSEmployeeList.Phone2;
                    dRow["Phone3"] = qbPOSEmployeeList.Phone3;
                    dRow["Phone4"] = qbPOSEmployeeList.Phone4;
                    dRow["PostalCode"] = qbPOSEmployeeList.PostalCode;
                    dRow["State"] = qbPOSEmployeeList.State;
                    dRow["Street"] = qbPOSEmployeeList.Street;
                    dRow["Street2"] = qbPOSEmployeeList.Street2;
                    dRow["SecurityGroup"] = qbPOSEmployeeList.SecurityGroup;

                    // A null source field becomes an empty string in the row, and a non-null one
                    // keeps its value. The source record is not modified.
                    if (qbPOSEmployeeList.ListID == null) dRow["ListID"] = string.Empty;
                    else dRow["ListID"] = qbPOSEmployeeList.ListID;
                    if (qbPOSEmployeeList.TimeCreated == null) dRow["TimeCreated"] = string.Empty;
                    else dRow["TimeCreated"] = qbPOSEmployeeList.TimeCreated;
                    if (qbPOSEmployeeList.TimeModified == null) dRow["TimeModified"] = string.Empty;
                    else dRow["TimeModified"] = qbPOSEmployeeList.TimeModified;
                    if (qbPOSEmployeeList.City == null) dRow["City"] = string.Empty;
                    else dRow["City"] = qbPOSEmployeeList.City;
                    if (qbPOSEmployeeList.CommissionPercent == null) dRow["CommissionPercent"] = string.Empty;
                    else dRow["CommissionPercent"] = qbPOSEmployeeList.CommissionPercent;
                    if (qbPOSEmployeeList.Country == null) dRow["Country"] = string.Empty;
                    else dRow["Country"] = qbPOSEmployeeList.Country;
                    // The null check reads Email and writes the "EMail" column, in line with the
                    // first pass.
                    if (qbPOSEmployeeList.Email == null) dRow["EMail"] = string.Empty;
                    else dRow["EMail"] = qbPOSEmployeeList.Email;
                    if (qbPOSEmployeeList.FirstName == null) dRow["FirstName"] = string.Empty;
                    else dRow["FirstName"] = qbPOSEmployeeList.FirstName;
                    if (qbPOSEmployeeList.IsTrackingHours == null) dRow["IsTrackingHours"] = string.Empty;
                    else dRow["IsTrackingHours"] = qbPOSEmployeeList.IsTrackingHours;
                    if (qbPOSEmployeeList.LastName == null) dRow["LastName"] = string.Empty;
                    else dRow["LastName"] = qbPOSEmployeeList.LastName;
                    if (qbPOSEmployeeList.LoginName == null) dRow["LoginName"] = string.Empty;
                    else dRow["LoginName"] = qbPOSEmployeeList.LoginName;
                    if (qbPOSEmployeeList.Notes == null) dRow["Notes"] = string.Empty;
                    else dRow["Notes"] = qbPOSEmployeeList.Notes;
                    if (qbPOSEmployeeList.Phone == null) dRow["Phone"] = string.Empty;
                    else dRow["Phone"] = qbPOSEmployeeList.Phone;
                    if (qbPOSEmployeeList.Phone2 == null) dRow["Phone2"] = string.Empty;
                    else dRow["Phone2"] = qbPOSEmployeeList.Phone2;
                    if (qbPOSEmployeeList.Phone3 == null) dRow["Phone3"] = string.Empty;
                    else dRow["Phone3"] = qbPOSEmployeeList.Phone3;
                    if (qbPOSEmployeeList.Phone4 == null) dRow["Phone4"] = string.Empty;
                    else dRow["Phone4"] = qbPOSEmployeeList.Phone4;
                    if (qbPOSEmployeeList.PostalCode == null) dRow["PostalCode"] = string.Empty;
                    else dRow["PostalCode"] = qbPOSEmployeeList.PostalCode;
                    if (qbPOSEmployeeList.State == null) dRow["State"] = string.Empty;
                    else dRow["State"] = qbPOSEmployeeList.State;
                    if (qbPOSEmployeeList.Street == null) dRow["Street"] = string.Empty;
                    else dRow["Street"] = qbPOSEmployeeList.Street;
                    if (qbPOSEmployeeList.Street2 == null) dRow["Street2"] = string.Empty;
                    else dRow["Street2"] = qbPOSEmployeeList.Street2;
                    if (qbPOSEmployeeList.SecurityGroup == null) dRow["SecurityGroup"] = string.Empty;
                    else dRow["SecurityGroup"] = qbPOSEmployeeList.SecurityGroup;

                    // The row is added after every field has been normalized.
                    outEmployeeTable.Rows.Add(dRow);
                }
                i++;
            }
            // The returned table is named "Employee".
            outEmployeeTable.TableName = "Employee";
            return outEmployeeTable;
        }
        #endregion
    }
}
