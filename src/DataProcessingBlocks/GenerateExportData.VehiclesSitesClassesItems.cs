/*
 * Builds export DataTables from five kinds of record collections: vehicles, inventory sites,
 * classes, items and non-inventory items. Each method creates a new table with a fixed set of
 * string-typed columns, walks its collection with foreach, and copies each record's fields into a
 * new row, turning null values into empty strings. The site, item and non-inventory item builders
 * also widen their table while it is being filled, adding one column per non-empty DataExtName
 * entry, so their final column set depends on the data. The methods share no state, can be called
 * in any order, and each returns a new table after setting the TableName it carries.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using Streams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Returns a table named VehicleList with six string columns and one row per vehicle, in
        /// the collection's enumeration order. An empty collection yields the six columns and no
        /// rows. Besides filling the row, the method assigns the null-to-empty result back to each
        /// vehicle's properties, so the objects passed in are written to during the call.
        /// </summary>
        public DataTable CreateVehicleListDataTable(QBVehicleListCollection QbVehicleListColl)
        {
            #region Code for Creating DataTable for VehicleList

            // Columns.Add with only a name creates a string-typed column, so every cell holds text
            // or DBNull. The names given here are the keys that the row assignments below must
            // match.
            DataTable VehicleListDataTable = new DataTable();
            VehicleListDataTable.Columns.Add("VehicleListID");
            VehicleListDataTable.Columns.Add("VehicleName");
            VehicleListDataTable.Columns.Add("IsActive");
            VehicleListDataTable.Columns.Add("Desc");
            VehicleListDataTable.Columns.Add("TimeCreated");
            VehicleListDataTable.Columns.Add("TimeModified");
     

            // Rows are appended in the order the collection enumerates its vehicles, so the
            // table's row order follows the collection.
            foreach (QBVehicleList QbVehicle in QbVehicleListColl)
            {
                int rowCnt = 0;
                if (QbVehicleListColl[rowCnt] != null)
                {
                    // NewRow returns a detached row shaped to the table's current columns. It
                    // becomes part of the table only at Rows.Add further down.
                    DataRow WorkRow = VehicleListDataTable.NewRow();

                    // Each of these lines does two things. The conditional swaps null for
                    // string.Empty, and the assignment stores that value back on the vehicle
                    // before the same value goes into the cell. For example, a vehicle whose Desc
                    // is null leaves this block with Desc equal to the empty string on both the
                    // object and the row.
                    WorkRow["VehicleListID"] = (QbVehicle.ListID = ((QbVehicle.ListID == null) ? string.Empty : QbVehicle.ListID));
                    WorkRow["VehicleName"] = (QbVehicle.Name = ((QbVehicle.Name == null) ? string.Empty : QbVehicle.Name));
                    WorkRow["IsActive"] = (QbVehicle.IsActive = ((QbVehicle.IsActive == null) ? string.Empty : QbVehicle.IsActive));
                    WorkRow["Desc"] = (QbVehicle.Desc = ((QbVehicle.Desc == null) ? string.Empty : QbVehicle.Desc));
                    WorkRow["TimeCreated"] = (QbVehicle.TimeCreated = ((QbVehicle.TimeCreated == null) ? string.Empty : QbVehicle.TimeCreated));
                    WorkRow["TimeModified"] = (QbVehicle.TimeModified = ((QbVehicle.TimeModified == null) ? string.Empty : QbVehicle.TimeModified));
                
                  // Each cell is written again from the property, with null mapped to the empty
                  // string, so no cell in these six columns is left null whatever the property
                  // holds at this point.
                  if (QbVehicle.ListID == null)
                        WorkRow["VehicleListID"] = string.Empty;
                    else
                        WorkRow["VehicleListID"] = QbVehicle.ListID;

                    if (QbVehicle.Name == null)
                        WorkRow["VehicleName"] = string.Empty;
                    else
                        WorkRow["VehicleName"] = QbVehicle.Name;

                    if (QbVehicle.IsActive == null)
                        WorkRow["IsActive"] = string.Empty;
                    else
                        WorkRow["IsActive"] = QbVehicle.IsActive;

                    if (QbVehicle.Desc == null)
                        WorkRow["Desc"] = string.Empty;
                    else
                        WorkRow["Desc"] = QbVehicle.Desc;

                    if (QbVehicle.TimeCreated == null)
                        WorkRow["TimeCreated"] = string.Empty;
                    else
                        WorkRow["TimeCreated"] = QbVehicle.TimeCreated;

                    if (QbVehicle.TimeModified == null)
                        WorkRow["TimeModified"] = string.Empty;
                    else
                        WorkRow["TimeModified"] = QbVehicle.TimeModified;
             
                    // Only this call attaches the filled row to the table. A row that was built
                    // but never added would not appear in the result.
                    VehicleListDataTable.Rows.Add(WorkRow);

                }
                rowCnt++;
            }

            // The name is set once the rows are in place. It is what identifies the table inside a
            // DataSet, and it becomes the element name if the table is serialized to XML.
            VehicleListDataTable.TableName = "VehicleList";
            #endregion

            // The caller receives a new table on every call. Nothing is cached between calls.
            return VehicleListDataTable;
        }


        /// <summary>
        /// Returns a table named InventorySite with nineteen fixed string columns, plus one extra
        /// column for each distinct non-empty extension name found on any site. For each site, null
        /// fields become empty strings, both on the site object and in the row. Extension values
        /// are then placed under their named columns.
        /// </summary>
        public DataTable CreateInventorySiteDataTable(QBInventorySiteListCollection QbInventorySiteListColl)
        {
            #region Code for Creating DataTable for InventorySite

            // The fixed columns keep this order. Extension columns are appended after SiteCountry,
            // in the order their names are first met while walking the sites.
            DataTable InventorySiteDataTable = new DataTable();
            InventorySiteDataTable.Columns.Add("ListID");
            InventorySiteDataTable.Columns.Add("Name");
            InventorySiteDataTable.Columns.Add("IsActive");
            InventorySiteDataTable.Columns.Add("ParentSiteRefFullName");
            InventorySiteDataTable.Columns.Add("IsDefaultSite");
            InventorySiteDataTable.Columns.Add("SiteDesc");
            InventorySiteDataTable.Columns.Add("Contact");
            InventorySiteDataTable.Columns.Add("Phone");
            InventorySiteDataTable.Columns.Add("Fax");
            InventorySiteDataTable.Columns.Add("Email");
            InventorySiteDataTable.Columns.Add("SiteAddr1");
            InventorySiteDataTable.Columns.Add("SiteAddr2");
            InventorySiteDataTable.Columns.Add("SiteAddr3");
            InventorySiteDataTable.Columns.Add("SiteAddr4");
            InventorySiteDataTable.Columns.Add("SiteAddr5");
            InventorySiteDataTable.Columns.Add("SiteCity");
            InventorySiteDataTable.Columns.Add("SiteState");
            InventorySiteDataTable.Columns.Add("SitePostalCode");
            InventorySiteDataTable.Columns.Add("SiteCountry");

            // Sites become rows in enumeration order. With an empty collection the method returns
            // only the nineteen fixed columns.
            foreach (InventorySiteList QbInventorySite in QbInventorySiteListColl)
            {
                int rowCnt = 0;
                if (QbInventorySiteListColl[rowCnt] != null)
                {
                    // The row takes the table's columns as they stand now. Extension columns that
                    // this same site adds below still receive their values in this row.
                    DataRow WorkRow = InventorySiteDataTable.NewRow();
                    // As in the vehicle builder, each assignment normalizes null to string.Empty,
                    // writes that back onto the site, and puts the same value in the cell. For
                    // example, a site with Fax null ends with Fax equal to the empty string on the
                    // object and in the row.
                    WorkRow["ListID"] = (QbInventorySite.ListID = ((QbInventorySite.ListID == null) ? string.Empty : QbInventorySite.ListID));
                    WorkRow["Name"] = (QbInventorySite.Name = ((QbInventorySite.Name == null) ? string.Empty : QbInventorySite.Name));
                    WorkRow["IsActive"] = (QbInventorySite.IsActive = ((QbInventorySite.IsActive == null) ? string.Empty : QbInventorySite.IsActive));
                    WorkRow["ParentSiteRefFullName"] = (QbInventorySite.ParentSiteRefFullName = ((QbInventorySite.ParentSiteRefFullName == null) ? string.Empty : QbInventorySite.ParentSiteRefFullName));
                    WorkRow["IsDefaultSite"] = (QbInventorySite.IsDefaultSite = ((QbInventorySite.IsDefaultSite == null) ? string.Empty : QbInventorySite.IsDefaultSite));
                    WorkRow["SiteDesc"] = (QbInventorySite.SiteDesc = ((QbInventorySite.SiteDesc == null) ? string.Empty : QbInventorySite.SiteDesc));
                    WorkRow["Contact"] = (QbInventorySite.Contact = ((QbInventorySite.Contact == null) ? string.Empty : QbInventorySite.Contact));
                    WorkRow["Phone"] = (QbInventorySite.Phone = ((QbInventorySite.Phone == null) ? string.Empty : QbInventorySite.Phone));
                    WorkRow["Fax"] = (QbInventorySite.Fax = ((QbInventorySite.Fax == null) ? string.Empty : QbInventorySite.Fax));
                    WorkRow["Email"] = (QbInventorySite.Email = ((QbInventorySite.Email == null) ? string.Empty : QbInventorySite.Email));
                    WorkRow["SiteAddr1"] = (QbInventorySite.SiteAddr1 = ((QbInventorySite.SiteAddr1 == null) ? string.Empty : QbInventorySite.SiteAddr1));
                    WorkRow["SiteAddr2"] = (QbInventorySite.SiteAddr2 = ((QbInventorySite.SiteAddr2 == null) ? string.Empty : QbInventorySite.SiteAddr2));
                    WorkRow["SiteAddr3"] = (QbInventorySite.SiteAddr3 = ((QbInventorySite.SiteAddr3 == null) ? string.Empty : QbInventorySite.SiteAddr3));
                    WorkRow["SiteAddr4"] = (QbInventorySite.SiteAddr4 = ((QbInventorySite.SiteAddr4 == null) ? string.Empty : QbInventorySite.SiteAddr4));
                    WorkRow["SiteAddr5"] = (QbInventorySite.SiteAddr5 = ((QbInventorySite.SiteAddr5 == null) ? string.Empty : QbInventorySite.SiteAddr5));
                    WorkRow["SiteCity"] = (QbInventorySite.SiteCity = ((QbInventorySite.SiteCity == null) ? string.Empty : QbInventorySite.SiteCity));
                    WorkRow["SiteState"] = (QbInventorySite.SiteState = ((QbInventorySite.SiteState == null) ? string.Empty : QbInventorySite.SiteState));
                    WorkRow["SitePostalCode"] = (QbInventorySite.SitePostalCode = ((QbInventorySite.SitePostalCode == null) ? string.Empty : QbInventorySite.SitePostalCode));
                    WorkRow["SiteCountry"] = (QbInventorySite.SiteCountry = ((QbInventorySite.SiteCountry == null) ? string.Empty : QbInventorySite.SiteCountry));
                  
                    

                    // These checks rewrite the cells from the properties, again mapping null to
                    // the empty string, so the fixed columns end with text in every cell.
                    if (QbInventorySite.ListID == null)
                        WorkRow["ListID"] = string.Empty;
                    else
                        WorkRow["ListID"] = QbInventorySite.ListID;

                    if (QbInventorySite.IsActive == null)
                        WorkRow["IsActive"] = string.Empty;
                    else
                        WorkRow["IsActive"] = QbInventorySite.IsActive;


                    if (QbInventorySite.ParentSiteRefFullName == null)
                        WorkRow["ParentSiteRefFullName"] = string.Empty;
                    else
                        WorkRow["ParentSiteRefFullName"] = QbInventorySite.ParentSiteRefFullName;

                    if (QbInventorySite.IsDefaultSite == null)
                        WorkRow["IsDefaultSite"] = string.Empty;
                    else
                        WorkRow["IsDefaultSite"] = QbInventorySite.IsDefaultSite;

                    if (QbInventorySite.SiteDesc == null)
                        WorkRow["SiteDesc"] = string.Empty;
                    else
                        WorkRow["SiteDesc"] = QbInventorySite.SiteDesc;

                    if (QbInventorySite.Contact == null)
                        WorkRow["Contact"] = string.Empty;
                    else
                        WorkRow["Contact"] = QbInventorySite.Contact;

                    if (QbInventorySite.Phone == null)
                        WorkRow["Phone"] = string.Empty;
                    else
                        WorkRow["Phone"] = QbInventorySite.Phone;


                    if (QbInventorySite.Fax == null)
                        WorkRow["Fax"] = string.Empty;
                    else
                        WorkRow["Fax"] = QbInventorySite.Fax;

                    if (QbInventorySite.Email == null)
                        WorkRow["Email"] = string.Empty;
                    else
                        WorkRow["Email"] = QbInventorySite.Email;

                    if (QbInventorySite.SiteAddr1 == null)
                        WorkRow["SiteAddr1"] = string.Empty;
                    else
                        WorkRow["SiteAddr1"] = QbInventorySite.SiteAddr1;

                    if (QbInventorySite.SiteAddr2 == null)
                        WorkRow["SiteAddr2"] = string.Empty;
                    else
                        WorkRow["SiteAddr2"] = QbInventorySite.SiteAddr2;

                    if (QbInventorySite.SiteAddr3 == null)
                        WorkRow["SiteAddr3"] = string.Empty;
                    else
                        WorkRow["SiteAddr3"] = QbInventorySite.SiteAddr3;

                    if (QbInventorySite.SiteAddr4 == null)
                        WorkRow["SiteAddr4"] = string.Empty;
                    else
                        WorkRow["SiteAddr4"] = QbInventorySite.SiteAddr4;


                    if (QbInventorySite.SiteAddr5 == null)
                        WorkRow["SiteAddr5"] = string.Empty;
                    else
                        WorkRow["SiteAddr5"] = QbInventorySite.SiteAddr5;

                    if (QbInventorySite.SiteCity == null)
                        WorkRow["SiteCity"] = string.Empty;
                    else
                        WorkRow["SiteCity"] = QbInventorySite.SiteCity;

                    if (QbInventorySite.SiteState == null)
                        WorkRow["SiteState"] = string.Empty;
                    else
                        WorkRow["SiteState"] = QbInventorySite.SiteState;

                    if (QbInventorySite.SitePostalCode == null)
                        WorkRow["SitePostalCode"] = string.Empty;
                    else
                        WorkRow["SitePostalCode"] = QbInventorySite.SitePostalCode;

                    if (QbInventorySite.SiteCountry == null)
                        WorkRow["SiteCountry"] = string.Empty;
                    else
                        WorkRow["SiteCountry"] = QbInventorySite.SiteCountry;

                    
                    // Extension fields arrive as two parallel arrays: DataExtName[i] names a
                    // column and DataExtValue[i] gives its value. DataExtValue must therefore have
                    // at least as many entries as DataExtName, and DataExtName must not be null,
                    // since its Length is read before any check.
                    for (int i = 0; i < QbInventorySite.DataExtName.Length; i++)
                    {
                        // A null or empty name is skipped together with the value at the same
                        // index, so no column is created and no cell is written for it.
                        if (!String.IsNullOrEmpty(QbInventorySite.DataExtName[i]))
                        {
                            // Without this check, a name already added for an earlier site would
                            // be added again, and Columns.Add rejects a duplicate name with a
                            // DuplicateNameException. A name that matches a fixed column, such as
                            // Phone, also counts as present, so no new column is made for it.
                            if (!InventorySiteDataTable.Columns.Contains(QbInventorySite.DataExtName[i]))
                            {
                                // Adding a column while rows already exist gives those earlier
                                // rows DBNull in it. For example, site A carries extension name
                                // Zone and site B carries Zone and Bin. After A the table has
                                // twenty columns, after B twenty-one, and A's row holds DBNull
                                // under Bin.
                                InventorySiteDataTable.Columns.Add(QbInventorySite.DataExtName[i]);
                            }
                            // The extension value is written after the fixed fields, so an
                            // extension whose name matches a fixed column overwrites that cell;
                            // for example, an extension named Phone replaces the site's Phone
                            // value. The value is stored as given, without the empty-string
                            // substitution used for the fixed fields.
                            WorkRow[QbInventorySite.DataExtName[i]] = QbInventorySite.DataExtValue[i];
                        }
                    }

                    // The row is attached only after its extension values are set, so it joins the
                    // table with all its cells filled.
                    InventorySiteDataTable.Rows.Add(WorkRow);
                }
                rowCnt++;
            }

            // Set after all rows and extension columns are in place. Changing this string changes
            // how the table is identified by whatever consumes it.
            InventorySiteDataTable.TableName = "InventorySite";
            #endregion

            return InventorySiteDataTable;
        } 

        /// <summary>
        /// Returns a table named Class with five string columns and one row per class. Unlike the
        /// site and item builders it adds no extension columns, so its shape never varies. Nulls
        /// are replaced by empty strings in the row, and the replacement is also written back onto
        /// each class object.
        /// </summary>
        public DataTable CreateClassListDataTable(QBClassListCollection QbClassListColl)
        {
            #region Code for Creating DataTable for ClassList
            // The column names differ from the property names for two fields: ListID fills
            // ClassListID and IsActive fills ClassIsActive. Any code reading this table must use
            // the column names.
            DataTable ClassListDataTable = new DataTable();
            ClassListDataTable.Columns.Add("ClassListID");
            ClassListDataTable.Columns.Add("ClassName");
            ClassListDataTable.Columns.Add("ClassIsActive");
            ClassListDataTable.Columns.Add("ParentRefFullName");
            ClassListDataTable.Columns.Add("Sublevel");

            // Classes become rows in the order the collection enumerates them. An empty collection
            // yields a table with the five columns and no rows.
            foreach (ClassList QbClass in QbClassListColl)
            {
                int rowCnt = 0;
                if (QbClassListColl[rowCnt] != null)
                {
                    DataRow WorkRow = ClassListDataTable.NewRow();
                    // Each line normalizes a null property to string.Empty, stores it back on the
                    // class, and writes it to the mapped column. For example, a top-level class
                    // with ParentRefFullName null ends with an empty ParentRefFullName on both the
                    // object and the row.
                    WorkRow["ClassListID"] = (QbClass.ListID = ((QbClass.ListID == null) ? string.Empty : QbClass.ListID));
                    WorkRow["ClassName"] = (QbClass.Name = ((QbClass.Name == null) ? string.Empty : QbClass.Name));
                    WorkRow["ClassIsActive"] = (QbClass.IsActive = ((QbClass.IsActive == null) ? string.Empty : QbClass.IsActive));
                    WorkRow["ParentRefFullName"] = (QbClass.ParentRefFullName = ((QbClass.ParentRefFullName == null) ? string.Empty : QbClass.ParentRefFullName));
                    WorkRow["Sublevel"] = (QbClass.Sublevel = ((QbClass.Sublevel == null) ? string.Empty : QbClass.Sublevel));

                    // The cells are rewritten from the properties with the same null-to-empty
                    // rule. Name is not rechecked here; its cell keeps the value set above.
                    if (QbClass.ListID == null)
                        WorkRow["ClassListID"] = string.Empty;
                    else
                        WorkRow["ClassListID"] = QbClass.ListID;

                    if (QbClass.IsActive == null)
                        WorkRow["ClassIsActive"] = string.Empty;
                    else
                        WorkRow["ClassIsActive"] = QbClass.IsActive;

                    if (QbClass.ParentRefFullName == null)
                        WorkRow["ParentRefFullName"] = string.Empty;
                    else
                        WorkRow["ParentRefFullName"] = QbClass.ParentRefFullName;

                    if (QbClass.Sublevel == null)
                        WorkRow["Sublevel"] = string.Empty;
                    else
                        WorkRow["Sublevel"] = QbClass.Sublevel;

                    // The filled row is attached here. Until this call the row exists only as a
                    // detached DataRow.
                    ClassListDataTable.Rows.Add(WorkRow);
                }
                rowCnt++;
            }

            // The table is named Class, not ClassList, and consumers look it up by that name.
            ClassListDataTable.TableName = "Class";
            #endregion

            return ClassListDataTable;
        }

        /// <summary>
        /// Returns a table named Item with twenty-five fixed string columns plus extension columns.
        /// Unlike the vehicle, site and class builders, it does not write normalized values back
        /// onto the item objects. The first pass copies the raw property values, and the second
        /// pass turns nulls into empty strings in the row only.
        /// </summary>
        public DataTable CreateItemDataTable(QBItemListCollection QbItemListColl)
        {
            #region Creation of DataTable for Item
            // Column order here fixes the order of the fixed part of the table. Extension columns
            // follow IsActive, in the order their names first appear.
            DataTable ItemDataTable = new DataTable();
            ItemDataTable.Columns.Add("ListId");
            ItemDataTable.Columns.Add("Name");
            ItemDataTable.Columns.Add("TimeCreated");
            ItemDataTable.Columns.Add("TimeModified");
            ItemDataTable.Columns.Add("FullName");
            ItemDataTable.Columns.Add("BarCodeValue");
            ItemDataTable.Columns.Add("SalesDesc");
            ItemDataTable.Columns.Add("SalesPrice");
            ItemDataTable.Columns.Add("PurchaseDesc");
            ItemDataTable.Columns.Add("Sublevel");
            ItemDataTable.Columns.Add("ManufacturerPartNumber");
            ItemDataTable.Columns.Add("PurchaseCost");
            ItemDataTable.Columns.Add("ReorderPoint");
            ItemDataTable.Columns.Add("QuantityOnHand");
            ItemDataTable.Columns.Add("AverageCost");
            ItemDataTable.Columns.Add("QuantityOnOrder");
            ItemDataTable.Columns.Add("QuantityOnSalesOrder");
            ItemDataTable.Columns.Add("UnitOfMeasureSetRefFullName");
            ItemDataTable.Columns.Add("ParentRefFullName");
            ItemDataTable.Columns.Add("SalesTaxCodeRefFullName");
            ItemDataTable.Columns.Add("IncomeAccountRefFullName");
            ItemDataTable.Columns.Add("COGSAccountRefFullName");
            ItemDataTable.Columns.Add("PrefVendorRefFullName");
            ItemDataTable.Columns.Add("AssetAccountRefFullName");
            ItemDataTable.Columns.Add("IsActive");
            


            // Items become rows in enumeration order. With an empty collection the method returns
            // just the fixed columns.
            foreach (QBItemList qbItemlist in QbItemListColl)
            {
                int rowCnt = 0;
                if (QbItemListColl[rowCnt] != null)
                {
                    DataRow WorkRow = ItemDataTable.NewRow();
                    // Raw values, nulls included, go in first. The checks that follow replace each
                    // null with an empty string in the row, while the item object keeps its null.
                    WorkRow["ListId"] = qbItemlist.ListId;
                    WorkRow["Name"] = qbItemlist.Name;
                    WorkRow["TimeCreated"] = qbItemlist.TimeCreated;
                    WorkRow["TimeModified"] = qbItemlist.TimeModified;
                    WorkRow["FullName"] = qbItemlist.FullName;
                    WorkRow["BarCodeValue"] = qbItemlist.BarCodeValue;
                    WorkRow["SalesDesc"] = qbItemlist.SalesDesc;
                    WorkRow["SalesPrice"] = qbItemlist.SalesPrice;
                    WorkRow["PurchaseDesc"] = qbItemlist.PurchaseDesc;
                    // The Sublevel column is filled from SublevelFullName, not from a property
                    // named Sublevel. The null check below uses the same source.
                    WorkRow["Sublevel"] = qbItemlist.SublevelFullName;
                    WorkRow["ManufacturerPartNumber"] = qbItemlist.ManufacturerPartNumber;
                    WorkRow["PurchaseCost"] = qbItemlist.PurchaseCost;
                    WorkRow["ReorderPoint"] = qbItemlist.ReorderPoint;
                    WorkRow["QuantityOnHand"] = qbItemlist.QuantityOnHand;
                    WorkRow["AverageCost"] = qbItemlist.AverageCost;
                    WorkRow["QuantityOnOrder"] = qbItemlist.QuantityOnOrder;
                    WorkRow["QuantityOnSalesOrder"] = qbItemlist.QuantityOnSalesOrder;
                    WorkRow["UnitOfMeasureSetRefFullName"] = qbItemlist.UnitOfMeasureSetRefFullName;
                    WorkRow["ParentRefFullName"] = qbItemlist.ParentRefFullName;
                    WorkRow["SalesTaxCodeRefFullName"] = qbItemlist.SalesTaxCodeRefFullName;
                    WorkRow["IncomeAccountRefFullName"] = qbItemlist.IncomeAccountRefFullName;
                    WorkRow["COGSAccountRefFullName"] = qbItemlist.COGSAccountRefFullName;
                    WorkRow["PrefVendorRefFullName"] = qbItemlist.PrefVendorRefFullName;
                    WorkRow["AssetAccountRefFullName"] = qbItemlist.AssetAccountRefFullName;
                    WorkRow["IsActive"] = qbItemlist.IsActive;

                    // Each check rewrites one cell from its property, using string.Empty when the
                    // property is null. For example, an item with PrefVendorRefFullName null first
                    // gets that null in the cell, then an empty string.
                    if (qbItemlist.ListId == null)
                        WorkRow["ListId"] = string.Empty;
                    else
                        WorkRow["ListId"] = qbItemlist.ListId;

                    if (qbItemlist.Name == null)
                        WorkRow["Name"] = string.Empty;
                    else
                        WorkRow["Name"] = qbItemlist.Name;

                    if (qbItemlist.BarCodeValue == null)
                        WorkRow["BarCodeValue"] = string.Empty;
                    else
                        WorkRow["BarCodeValue"] = qbItemlist.BarCodeValue;

                    if (qbItemlist.TimeCreated == null)
                        WorkRow["TimeCreated"] = string.Empty;
                    else
                        WorkRow["TimeCreated"] = qbItemlist.TimeCreated;

                    if (qbItemlist.TimeModified == null)
                        WorkRow["TimeModified"] = string.Empty;
                    else
                        WorkRow["TimeModified"] = qbItemlist.TimeModified;

                    if (qbItemlist.FullName == null)
                        WorkRow["FullName"] = string.Empty;
                    else
                        WorkRow["FullName"] = qbItemlist.FullName;


                    if (qbItemlist.SalesDesc == null)
                        WorkRow["SalesDesc"] = string.Empty;
                    else
                        WorkRow["SalesDesc"] = qbItemlist.SalesDesc;

                    if (qbItemlist.SalesPrice == null)
                        WorkRow["SalesPrice"] = string.Empty;
                    else
                        WorkRow["SalesPrice"] = qbItemlist.SalesPrice;

                    if (qbItemlist.PurchaseDesc == null)
                        WorkRow["PurchaseDesc"] = string.Empty;
                    else
                        WorkRow["PurchaseDesc"] = qbItemlist.PurchaseDesc;

                    // This check reads SublevelFullName as well, keeping the Sublevel column tied
                    // to that property in both passes.
                    if (qbItemlist.SublevelFullName == null)
                        WorkRow["Sublevel"] = string.Empty;
                    else
                        WorkRow["Sublevel"] = qbItemlist.SublevelFullName;

                    if (qbItemlist.ManufacturerPartNumber == null)
                        WorkRow["ManufacturerPartNumber"] = string.Empty;
                    else
                        WorkRow["ManufacturerPartNumber"] = qbItemlist.ManufacturerPartNumber;

                    if (qbItemlist.PurchaseCost == null)
                        WorkRow["PurchaseCost"] = string.Empty;
                    else
                        WorkRow["PurchaseCost"] = qbItemlist.PurchaseCost;

                    if (qbItemlist.ReorderPoint == null)
                        WorkRow["ReorderPoint"] = string.Empty;
                    else
                        WorkRow["ReorderPoint"] = qbItemlist.ReorderPoint;

                    if (qbItemlist.QuantityOnHand == null)
                        WorkRow["QuantityOnHand"] = string.Empty;
                    else
                        WorkRow["QuantityOnHand"] = qbItemlist.QuantityOnHand;

                    if (qbItemlist.AverageCost == null)
                        WorkRow["AverageCost"] = string.Empty;
                    else
                        WorkRow["AverageCost"] = qbItemlist.AverageCost;

                    if (qbItemlist.QuantityOnOrder == null)
                        WorkRow["QuantityOnOrder"] = string.Empty;
                    else
                        WorkRow["QuantityOnOrder"] = qbItemlist.QuantityOnOrder;

                    if (qbItemlist.QuantityOnSalesOrder == null)
                        WorkRow["QuantityOnSalesOrder"] = string.Empty;
                    else
                        WorkRow["QuantityOnSalesOrder"] = qbItemlist.QuantityOnSalesOrder;

                    if (qbItemlist.UnitOfMeasureSetRefFullName == null)
                        WorkRow["UnitOfMeasureSetRefFullName"] = string.Empty;
                    else
                        WorkRow["UnitOfMeasureSetRefFullName"] = qbItemlist.UnitOfMeasureSetRefFullName;

                    if (qbItemlist.ParentRefFullName == null)
                        WorkRow["ParentRefFullName"] = string.Empty;
                    else
                        WorkRow["ParentRefFullName"] = qbItemlist.ParentRefFullName;

                    if (qbItemlist.SalesTaxCodeRefFullName == null)
                        WorkRow["SalesTaxCodeRefFullName"] = string.Empty;
                    else
                        WorkRow["SalesTaxCodeRefFullName"] = qbItemlist.SalesTaxCodeRefFullName;


                    if (qbItemlist.IncomeAccountRefFullName == null)
                        WorkRow["IncomeAccountRefFullName"] = string.Empty;
                    else
                        WorkRow["IncomeAccountRefFullName"] = qbItemlist.IncomeAccountRefFullName;

                    if (qbItemlist.COGSAccountRefFullName == null)
                        WorkRow["COGSAccountRefFullName"] = string.Empty;
                    else
                        WorkRow["COGSAccountRefFullName"] = qbItemlist.COGSAccountRefFullName;

                    if (qbItemlist.PrefVendorRefFullName == null)
                        WorkRow["PrefVendorRefFullName"] = string.Empty;
                    else
                        WorkRow["PrefVendorRefFullName"] = qbItemlist.PrefVendorRefFullName;

                    if (qbItemlist.AssetAccountRefFullName == null)
                        WorkRow["AssetAccountRefFullName"] = string.Empty;
                    else
                        WorkRow["AssetAccountRefFullName"] = qbItemlist.AssetAccountRefFullName;

                    if (qbItemlist.IsActive == null)
                        WorkRow["IsActive"] = string.Empty;
                    else
                        WorkRow["IsActive"] = qbItemlist.IsActive;
                    // This uses the same parallel-array rules as the site builder. DataExtName
                    // must be non-null, DataExtValue must be at least as long, and each non-empty
                    // name maps to a column that is created on first sight.
                    for (int i = 0; i < qbItemlist.DataExtName.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(qbItemlist.DataExtName[i]))
                        {
                            // The check is needed because a name seen on an earlier item, or one
                            // equal to a fixed column such as Name, is already in the table, and
                            // adding it again would throw DuplicateNameException.
                            if (!ItemDataTable.Columns.Contains(qbItemlist.DataExtName[i]))
                            {
                                // Rows added before this point get DBNull in the new column. For
                                // example, if only the third item carries extension name Color,
                                // the first two rows hold DBNull there.
                                ItemDataTable.Columns.Add(qbItemlist.DataExtName[i]);
                            }
                            // Written after the fixed fields, so an extension named like a fixed
                            // column replaces that cell's value, without the null-to-empty rule.
                            WorkRow[qbItemlist.DataExtName[i]] = qbItemlist.DataExtValue[i];
                        }
                    }
                    // The row is attached with both its fixed and extension cells already set.
                    ItemDataTable.Rows.Add(WorkRow);
                }
                rowCnt++;
            }
            // This table is named Item, the same name that CreateNonInventoryItemDataTable gives
            // its own table.
            ItemDataTable.TableName = "Item";
            #endregion

            return ItemDataTable;
        }

        /// <summary>
        /// Returns a table with twenty-one fixed string columns plus extension columns, one row per
        /// non-inventory item. As in the item builder, nulls become empty strings in the row only,
        /// and the item objects are not written to. Two columns are filled twice from different
        /// properties, and the second write decides the final value.
        /// </summary>
        public DataTable CreateNonInventoryItemDataTable(QBNonInventoryItemListCollection QBNonInventoryItemListColl)
        {
            #region Creation of DataTable for NonInventoryItem
            // Desc and Price sit beside SalesDesc, SalesPrice, PurchaseDesc and PurchaseCost as
            // separate columns, each filled independently below.
            DataTable NonInventoryItemDataTable = new DataTable();
            NonInventoryItemDataTable.Columns.Add("ListID");
            NonInventoryItemDataTable.Columns.Add("TimeCreated");
            NonInventoryItemDataTable.Columns.Add("TimeModified");
            NonInventoryItemDataTable.Columns.Add("Name");
            NonInventoryItemDataTable.Columns.Add("FullName");
            NonInventoryItemDataTable.Columns.Add("BarCodeValue");
            NonInventoryItemDataTable.Columns.Add("ParentRefFullName");
            NonInventoryItemDataTable.Columns.Add("Sublevel");
            NonInventoryItemDataTable.Columns.Add("ManufacturerPartNumber");
            NonInventoryItemDataTable.Columns.Add("UnitOfMeasureSetRefFullName");
            NonInventoryItemDataTable.Columns.Add("SalesTaxCodeRefFullName");
            NonInventoryItemDataTable.Columns.Add("Desc");
            NonInventoryItemDataTable.Columns.Add("Price");
            NonInventoryItemDataTable.Columns.Add("AccountRefFullName");
            NonInventoryItemDataTable.Columns.Add("SalesDesc");
            NonInventoryItemDataTable.Columns.Add("SalesPrice");
            NonInventoryItemDataTable.Columns.Add("IncomeAccountRefFullName");
            NonInventoryItemDataTable.Columns.Add("PurchaseDesc");
            NonInventoryItemDataTable.Columns.Add("PurchaseCost");
            NonInventoryItemDataTable.Columns.Add("ExpenseAccountRefFullName");
            NonInventoryItemDataTable.Columns.Add("PrefVendorRefFullName");


            // Items become rows in enumeration order. An empty collection gives only the fixed
            // columns.
            foreach (QBNonInventoryItemList QbNonInventoryItem in QBNonInventoryItemListColl)
            {
                int rowCnt = 0;
                if (QBNonInventoryItemListColl[rowCnt] != null)
                {
                    DataRow WorkRow = NonInventoryItemDataTable.NewRow();
                    // These assignments copy raw values. The checks further down overwrite every
                    // fixed cell, so the final content of each column comes from the check that
                    // names it.
                    WorkRow["ListID"] = QbNonInventoryItem.ListID;
                    WorkRow["TimeCreated"] = QbNonInventoryItem.TimeCreated;
                    WorkRow["TimeModified"] = QbNonInventoryItem.TimeModified;
                    WorkRow["Name"] = QbNonInventoryItem.Name;
                    WorkRow["FullName"] = QbNonInventoryItem.FullName;
                    WorkRow["BarCodeValue"] = QbNonInventoryItem.BarCodeValue;
                    WorkRow["ParentRefFullName"] = QbNonInventoryItem.ParentRefFullName;
                    WorkRow["Sublevel"] = QbNonInventoryItem.Sublevel;
                    WorkRow["ManufacturerPartNumber"] = QbNonInventoryItem.ManufacturerPartNumber;
                    WorkRow["UnitOfMeasureSetRefFullName"] = QbNonInventoryItem.UnitOfMeasureSetRefFullName;
                    WorkRow["SalesTaxCodeRefFullName"] = QbNonInventoryItem.SalesTaxCodeRefFullName;
                    // Desc is first filled from SalesDesc, but the Desc check below overwrites it
                    // with the item's own Desc, or with an empty string if Desc is null. For
                    // example, SalesDesc set to a word and Desc null give an empty Desc cell.
                    WorkRow["Desc"] = QbNonInventoryItem.SalesDesc;
                    // Price is first filled from PurchaseCost, and the Price check below replaces
                    // it with the item's Price property. So the final Price cell comes from Price,
                    // not PurchaseCost.
                    WorkRow["Price"] = QbNonInventoryItem.PurchaseCost;
                    WorkRow["AccountRefFullName"] = QbNonInventoryItem.AccountRefFullName;
                    WorkRow["SalesDesc"] = QbNonInventoryItem.SalesDesc;
                    WorkRow["SalesPrice"] = QbNonInventoryItem.SalesPrice;
                    WorkRow["IncomeAccountRefFullName"] = QbNonInventoryItem.IncomeAccountRefFullName;
                    WorkRow["PurchaseDesc"] = QbNonInventoryItem.PurchaseDesc;
                    WorkRow["PurchaseCost"] = QbNonInventoryItem.PurchaseCost;
                    WorkRow["ExpenseAccountRefFullName"] = QbNonInventoryItem.ExpenseAccountRefFullName;
                    WorkRow["PrefVendorRefFullName"] = QbNonInventoryItem.PrefVendorRefFullName;

                    // When ListID is set, the cell is written under the name ListId. DataRow
                    // lookup by column name falls back to a case-insensitive match, so this write
                    // reaches the ListID column.
                    if (QbNonInventoryItem.ListID == null)
                        WorkRow["ListID"] = string.Empty;
                    else
                        WorkRow["ListId"] = QbNonInventoryItem.ListID;

                    if (QbNonInventoryItem.TimeCreated == null)
                        WorkRow["TimeCreated"] = string.Empty;
                    else
                        WorkRow["TimeCreated"] = QbNonInventoryItem.TimeCreated;

                    if (QbNonInventoryItem.TimeModified == null)
                        WorkRow["TimeModified"] = string.Empty;
                    else
                        WorkRow["TimeModified"] = QbNonInventoryItem.TimeModified;

                    if (QbNonInventoryItem.Name == null)
                        WorkRow["Name"] = string.Empty;
                    else
                        WorkRow["Name"] = QbNonInventoryItem.Name;

                    if (QbNonInventoryItem.FullName == null)
                        WorkRow["FullName"] = string.Empty;
                    else
                        WorkRow["FullName"] = QbNonInventoryItem.FullName;

                    if (QbNonInventoryItem.BarCodeValue == null)
                        WorkRow["BarCodeValue"] = string.Empty;
                    else
                        WorkRow["BarCodeValue"] = QbNonInventoryItem.BarCodeValue;

                    if (QbNonInventoryItem.ParentRefFullName == null)
                        WorkRow["ParentRefFullName"] = string.Empty;
                    else
                        WorkRow["ParentRefFullName"] = QbNonInventoryItem.ParentRefFullName;

                    if (QbNonInventoryItem.Sublevel == null)
                        WorkRow["Sublevel"] = string.Empty;
                    else
                        WorkRow["Sublevel"] = QbNonInventoryItem.Sublevel;

                    if (QbNonInventoryItem.ManufacturerPartNumber == null)
                        WorkRow["ManufacturerPartNumber"] = string.Empty;
                    else
                        WorkRow["ManufacturerPartNumber"] = QbNonInventoryItem.ManufacturerPartNumber;

                    if (QbNonInventoryItem.UnitOfMeasureSetRefFullName == null)
                        WorkRow["UnitOfMeasureSetRefFullName"] = string.Empty;
                    else
                        WorkRow["UnitOfMeasureSetRefFullName"] = QbNonInventoryItem.UnitOfMeasureSetRefFullName;

                    if (QbNonInventoryItem.SalesTaxCodeRefFullName == null)
                        WorkRow["SalesTaxCodeRefFullName"] = string.Empty;
                    else
                        WorkRow["SalesTaxCodeRefFullName"] = QbNonInventoryItem.SalesTaxCodeRefFullName;

                    // This decides the final Desc cell: the Desc property when it is non-null,
                    // otherwise string.Empty.
                    if (QbNonInventoryItem.Desc == null)
                        WorkRow["Desc"] = string.Empty;
                    else
                        WorkRow["Desc"] = QbNonInventoryItem.Desc;

                    // This decides the final Price cell: the Price property when it is non-null,
                    // otherwise string.Empty.
                    if (QbNonInventoryItem.Price == null)
                        WorkRow["Price"] = string.Empty;
                    else
                        WorkRow["Price"] = QbNonInventoryItem.Price;

                    if (QbNonInventoryItem.AccountRefFullName == null)
                        WorkRow["AccountRefFullName"] = string.Empty;
                    else
                        WorkRow["AccountRefFullName"] = QbNonInventoryItem.AccountRefFullName;


                    if (QbNonInventoryItem.SalesDesc == null)
                        WorkRow["SalesDesc"] = string.Empty;
                    else
                        WorkRow["SalesDesc"] = QbNonInventoryItem.SalesDesc;

                    if (QbNonInventoryItem.SalesPrice == null)
                        WorkRow["SalesPrice"] = string.Empty;
                    else
                        WorkRow["SalesPrice"] = QbNonInventoryItem.SalesPrice;

                    if (QbNonInventoryItem.IncomeAccountRefFullName == null)
                        WorkRow["IncomeAccountRefFullName"] = string.Empty;
                    else
                        WorkRow["IncomeAccountRefFullName"] = QbNonInventoryItem.IncomeAccountRefFullName;

                    if (QbNonInventoryItem.PurchaseDesc == null)
                        WorkRow["PurchaseDesc"] = string.Empty;
                    else
                        WorkRow["PurchaseDesc"] = QbNonInventoryItem.PurchaseDesc;

                    // PurchaseCost fills only its own column here. Its earlier copy into Price has
                    // already been replaced by the Price check above.
                    if (QbNonInventoryItem.PurchaseCost == null)
                        WorkRow["PurchaseCost"] = string.Empty;
                    else
                        WorkRow["PurchaseCost"] = QbNonInventoryItem.PurchaseCost;

                    if (QbNonInventoryItem.ExpenseAccountRefFullName == null)
                        WorkRow["ExpenseAccountRefFullName"] = string.Empty;
                    else
                        WorkRow["ExpenseAccountRefFullName"] = QbNonInventoryItem.ExpenseAccountRefFullName;

                    if (QbNonInventoryItem.PrefVendorRefFullName == null)
                        WorkRow["PrefVendorRefFullName"] = string.Empty;
                    else
                        WorkRow["PrefVendorRefFullName"] = QbNonInventoryItem.PrefVendorRefFullName;



                    // This uses the same extension rules as the other builders. Names and values
                    // are read by shared index, and empty names are skipped.
                    for (int i = 0; i < QbNonInventoryItem.DataExtName.Length; i++)
                    {
                        if (!String.IsNullOrEmpty(QbNonInventoryItem.DataExtName[i]))
                        {
                            // The check stops a name met on an earlier item, or one equal to a
                            // fixed column such as Desc, from being added a second time.
                            if (!NonInventoryItemDataTable.Columns.Contains(QbNonInventoryItem.DataExtName[i]))
                            {
                                // Earlier rows hold DBNull in a column added here. Only rows whose
                                // item carries the name get a value.
                                NonInventoryItemDataTable.Columns.Add(QbNonInventoryItem.DataExtName[i]);
                            }
                            // This runs after all fixed cells are final, so an extension named
                            // like a fixed column overwrites it with the raw extension value.
                            WorkRow[QbNonInventoryItem.DataExtName[i]] = QbNonInventoryItem.DataExtValue[i];
                        }
                    }
                    // The row is attached here with its fixed and extension cells filled.
                    NonInventoryItemDataTable.Rows.Add(WorkRow);
                }
                rowCnt++;
            }
            // The table is named Item, like the one from CreateItemDataTable. A caller placing
            // both in one DataSet must rename one, since a DataTableCollection rejects two tables
            // with the same name and namespace.
            NonInventoryItemDataTable.TableName = "Item";
            #endregion

            // A new table is returned on each call. Its extension columns reflect only the items
            // in this collection.
            return NonInventoryItemDataTable;
        }
    }
}
