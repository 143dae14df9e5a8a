/*
 * Turns item lists and general detail reports into DataTables for export, one method per source.
 * The assembly method writes one row per non-null component slot, repeating the assembly's own
 * fields on each row and pairing the component name and quantity by index. The service method
 * writes one row per service item. Both methods store null fields as empty strings and add a
 * column the first time a custom field name appears, so a table can end up wider than its fixed
 * column list. The report method merges every report into one table: it adds columns from the
 * report's column titles, then rebuilds rows from flat per-cell arrays, placing each cell by its
 * 1-based column ID and ending a row when the IDs stop rising.
 */
using System;
using System.Data;
using System.Drawing.Text;
using System.Linq;
using Streams;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Flattens each assembly into one row per component. The assembly's fields repeat on every
        /// row, and slot k of ItemInventoryFullName and of Quantity fills the last two columns.
        /// Example: names ["Frame", null, "Wheel"] with quantities [1, null, 2] give two rows,
        /// Frame with 1 and Wheel with 2, both carrying the same ListID, Name and other fields. An
        /// assembly whose name array is empty adds no rows, and an empty collection returns the
        /// fixed columns with no rows.
        /// </summary>
        public DataTable CreateInventoryAssemblyItemDataTable(QBItemInventoryAssemblyCollection QBItemInventoryAssemblyColl)
        {
            // Columns are added by name only, so each takes the default string type. The setters
            // below must use these exact names, such as COGSAcoountRefFullName and QunatityOnHand,
            // which differ from the properties they are filled from.
            DataTable InventoryAssemblyItemTable = new DataTable();
            InventoryAssemblyItemTable.Columns.Add("ListID");
            InventoryAssemblyItemTable.Columns.Add("TimeCreated");
            InventoryAssemblyItemTable.Columns.Add("TimeModified");
            InventoryAssemblyItemTable.Columns.Add("Name");
            InventoryAssemblyItemTable.Columns.Add("FullName");
            InventoryAssemblyItemTable.Columns.Add("BarCodeValue");
            InventoryAssemblyItemTable.Columns.Add("IsActive");
            InventoryAssemblyItemTable.Columns.Add("ParentRefFullName");
            InventoryAssemblyItemTable.Columns.Add("Sublevel");
            InventoryAssemblyItemTable.Columns.Add("UnitOfMeasureSetRefFullName");
            InventoryAssemblyItemTable.Columns.Add("SalesTaxCodeRefFullName");
            InventoryAssemblyItemTable.Columns.Add("SalesDesc");
            InventoryAssemblyItemTable.Columns.Add("SalesPrice");
            InventoryAssemblyItemTable.Columns.Add("IncomeAccountRefFullName");
            InventoryAssemblyItemTable.Columns.Add("PurchaseDesc");
            InventoryAssemblyItemTable.Columns.Add("PurchaseCost");
            InventoryAssemblyItemTable.Columns.Add("COGSAcoountRefFullName");
            InventoryAssemblyItemTable.Columns.Add("PrefVendorRefFullName");
            InventoryAssemblyItemTable.Columns.Add("AssetAccountRefFullName");
            InventoryAssemblyItemTable.Columns.Add("BuildPoint");
            InventoryAssemblyItemTable.Columns.Add("QunatityOnHand");
            InventoryAssemblyItemTable.Columns.Add("AverageCost");
            InventoryAssemblyItemTable.Columns.Add("QuantityOnOrder");
            InventoryAssemblyItemTable.Columns.Add("QuantityOnSalesOrder");
            ////For InventoryAssembly
            InventoryAssemblyItemTable.Columns.Add("ItemInventoryFullName");
            InventoryAssemblyItemTable.Columns.Add("Quantity");
            // Assemblies are handled in enumeration order, and each one produces zero or more
            // rows, all added to the same table.
            foreach (QBItemInventoryAssemblyList QBItemInventoryAssembly in QBItemInventoryAssemblyColl)
            {
                int rowIndex = 0;
                // row indexes both component arrays and restarts at 0 for each assembly, so every
                // assembly starts at its own first component.
                int row = 0;
                DataRow dRow = InventoryAssemblyItemTable.NewRow();
                // The loop bound comes from the name array alone. Quantity is read at the same
                // indexes, so it must hold at least as many entries as ItemInventoryFullName.
                int lenList = QBItemInventoryAssembly.ItemInventoryFullName.Length;
                if (QBItemInventoryAssembly != null)
                {
                    for (int i = 0; i < lenList; i++)
                    {
                        // A null component name skips the slot completely, so the quantity in that
                        // slot is never written and no row appears for it.
                        if (QBItemInventoryAssembly.ItemInventoryFullName[row] != null)
                        {
                            // Each component gets a fresh row. The row created before the loop is
                            // replaced here and is never added to the table.
                            dRow = InventoryAssemblyItemTable.NewRow();
                            // This first pass copies every field as is. The null checks that
                            // follow write each cell again with either the same value or an empty
                            // string, so their value is the one that reaches the table.
                            dRow["ListID"] = QBItemInventoryAssembly.ListID;
                            dRow["TimeCreated"] = QBItemInventoryAssembly.TimeCreated;
                            dRow["TimeModified"] = QBItemInventoryAssembly.TimeModified;
                            dRow["Name"] = QBItemInventoryAssembly.Name;
                            dRow["FullName"] = QBItemInventoryAssembly.FullName;
                            dRow["BarCodeValue"] = QBItemInventoryAssembly.BarCodeValue;
                            dRow["IsActive"] = QBItemInventoryAssembly.IsActive;
                            dRow["ParentRefFullName"] = QBItemInventoryAssembly.ParentRefFullName;
                            dRow["Sublevel"] = QBItemInventoryAssembly.Sublevel;
                            dRow["UnitOfMeasureSetRefFullName"] = QBItemInventoryAssembly.UnitOfMeasureSetRefFullName;
                            dRow["SalesTaxCodeRefFullName"] = QBItemInventoryAssembly.SalesTaxCodeRefFullName;
                            dRow["SalesDesc"] = QBItemInventoryAssembly.SalesDesc;
                            dRow["SalesPrice"] = QBItemInventoryAssembly.SalesPrice;
                            dRow["IncomeAccountRefFullName"] = QBItemInventoryAssembly.IncomeAccountRefFullName;
                            dRow["PurchaseDesc"] = QBItemInventoryAssembly.PurchaseDesc;
                            dRow["PurchaseCost"] = QBItemInventoryAssembly.PurchaseCost;
                            dRow["COGSAcoountRefFullName"] = QBItemInventoryAssembly.COGSAccountRefFullName;
                            dRow["PrefVendorRefFullName"] = QBItemInventoryAssembly.PrefVendorRefFullName;
                            dRow["AssetAccountRefFullName"] = QBItemInventoryAssembly.AssetAccountRefFullName;
                            dRow["BuildPoint"] = QBItemInventoryAssembly.BuildPoint;
                            dRow["QunatityOnHand"] = QBItemInventoryAssembly.QunatityOnHand;
                            dRow["AverageCost"] = QBItemInventoryAssembly.AverageCost;
                            dRow["QuantityOnOrder"] = QBItemInventoryAssembly.QuantityOnOrder;
                            dRow["QuantityOnSalesOrder"] = QBItemInventoryAssembly.QuantityOnSalesOrder;
                            // For now these cells take the whole arrays. The indexed name and
                            // quantity set at the end of the null checks replace them before the
                            // row is added.
                            dRow["ItemInventoryFullName"] = QBItemInventoryAssembly.ItemInventoryFullName;
                            dRow["Quantity"] = QBItemInventoryAssembly.Quantity;

                            // Lookup by name falls back to a case-insensitive match when no exact
                            // match exists, so the ListId spelling in the else branch still
                            // reaches the ListID column.
                            if (QBItemInventoryAssembly.ListID == null)
                                dRow["ListID"] = string.Empty;
                            else
                                dRow["ListId"] = QBItemInventoryAssembly.ListID;
                            // Every remaining field follows the same rule. A null value is stored
                            // as an empty string rather than left as DBNull, so blank fields
                            // export as empty text.
                            if (QBItemInventoryAssembly.TimeCreated == null)
                                dRow["TimeCreated"] = string.Empty;
                            else
                                dRow["TimeCreated"] = QBItemInventoryAssembly.TimeCreated;
                            if (QBItemInventoryAssembly.TimeModified == null)
                                dRow["TimeModified"] = string.Empty;
                            else
                                dRow["TimeModified"] = QBItemInventoryAssembly.TimeModified;
                            if (QBItemInventoryAssembly.Name == null)
                                dRow["Name"] = string.Empty;
                            else
                                dRow["Name"] = QBItemInventoryAssembly.Name;
                            if (QBItemInventoryAssembly.FullName == null)
                                dRow["FullName"] = string.Empty;
                            else
                                dRow["FullName"] = QBItemInventoryAssembly.FullName;
                            if (QBItemInventoryAssembly.BarCodeValue == null)
                                dRow["BarCodeValue"] = string.Empty;
                            else
                                dRow["BarCodeValue"] = QBItemInventoryAssembly.BarCodeValue;
                            if (QBItemInventoryAssembly.IsActive == null)
                                dRow["IsActive"] = string.Empty;
                            else
                                dRow["IsActive"] = QBItemInventoryAssembly.IsActive;
                            if (QBItemInventoryAssembly.ParentRefFullName == null)
                                dRow["ParentRefFullName"] = string.Empty;
                            else
                                dRow["ParentRefFullName"] = QBItemInventoryAssembly.ParentRefFullName;
                            if (QBItemInventoryAssembly.Sublevel == null)
                                dRow["Sublevel"] = string.Empty;
                            else
                                dRow["Sublevel"] = QBItemInventoryAssembly.Sublevel;
                            if (QBItemInventoryAssembly.UnitOfMeasureSetRefFullName == null)
                                dRow["UnitOfMeasureSetRefFullName"] = string.Empty;
                            else
                                dRow["UnitOfMeasureSetRefFullName"] = QBItemInventoryAssembly.UnitOfMeasureSetRefFullName;
                            if (QBItemInventoryAssembly.SalesTaxCodeRefFullName == null)
                                dRow["SalesTaxCodeRefFullName"] = string.Empty;
                            else
                                dRow["SalesTaxCodeRefFullName"] = QBItemInventoryAssembly.SalesTaxCodeRefFullName;
                            if (QBItemInventoryAssembly.SalesDesc == null)
                                dRow["SalesDesc"] = string.Empty;
                            else
                                dRow["SalesDesc"] = QBItemInventoryAssembly.SalesDesc;
                            if (QBItemInventoryAssembly.SalesPrice == null)
                                dRow["SalesPrice"] = string.Empty;
                            else
                                dRow["SalesPrice"] = QBItemInventoryAssembly.SalesPrice;
                            if (QBItemInventoryAssembly.IncomeAccountRefFullName == null)
                                dRow["IncomeAccountRefFullName"] = string.Empty;
                            else
                                dRow["IncomeAccountRefFullName"] = QBItemInventoryAssembly.IncomeAccountRefFullName;
                            if (QBItemInventoryAssembly.PurchaseDesc == null)
                                dRow["PurchaseDesc"] = string.Empty;
                            else
                                dRow["PurchaseDesc"] = QBItemInventoryAssembly.PurchaseDesc;
                            if (QBItemInventoryAssembly.PurchaseCost == null)
                                dRow["PurchaseCost"] = string.Empty;
                            else
                                dRow["PurchaseCost"] = QBItemInventoryAssembly.PurchaseCost;
                            if (QBItemInventoryAssembly.COGSAccountRefFullName == null)
                                dRow["COGSAcoountRefFullName"] = string.Empty;
                            else
                                dRow["COGSAcoountRefFullName"] = QBItemInventoryAssembly.COGSAccountRefFullName;
                            if (QBItemInventoryAssembly.PrefVendorRefFullName == null)
                                dRow["PrefVendorRefFullName"] = string.Empty;
                            else
                                dRow["PrefVendorRefFullName"] = QBItemInventoryAssembly.PrefVendorRefFullName;
                            if (QBItemInventoryAssembly.AssetAccountRefFullName == null)
                                dRow["AssetAccountRefFullName"] = string.Empty;
                            else
                                dRow["AssetAccountRefFullName"] = QBItemInventoryAssembly.AssetAccountRefFullName;
                            if (QBItemInventoryAssembly.BuildPoint == null)
                                dRow["BuildPoint"] = string.Empty;
                            else
                                dRow["BuildPoint"] = QBItemInventoryAssembly.BuildPoint;
                            if (QBItemInventoryAssembly.QunatityOnHand == null)
                                dRow["QunatityOnHand"] = string.Empty;
                            else
                                dRow["QunatityOnHand"] = QBItemInventoryAssembly.QunatityOnHand;
                            if (QBItemInventoryAssembly.AverageCost == null)
                                dRow["AverageCost"] = string.Empty;
                            else
                                dRow["AverageCost"] = QBItemInventoryAssembly.AverageCost;
                            if (QBItemInventoryAssembly.QuantityOnOrder == null)
                                dRow["QuantityOnOrder"] = string.Empty;
                            else
                                dRow["QuantityOnOrder"] = QBItemInventoryAssembly.QuantityOnOrder;
                            if (QBItemInventoryAssembly.QuantityOnSalesOrder == null)
                                dRow["QuantityOnSalesOrder"] = string.Empty;
                            else
                                dRow["QuantityOnSalesOrder"] = QBItemInventoryAssembly.QuantityOnSalesOrder;
                            // The name in this slot was already tested non-null before the row was
                            // created, so in practice only the else branch writes it.
                            if (QBItemInventoryAssembly.ItemInventoryFullName[row] == null)
                                dRow["ItemInventoryFullName"] = string.Empty;
                            else
                                dRow["ItemInventoryFullName"] = QBItemInventoryAssembly.ItemInventoryFullName[row];
                            // Quantity entries are nullable. A missing quantity is written as an
                            // empty string, and the component row is still added with its name.
                            if (!QBItemInventoryAssembly.Quantity[row].HasValue)
                                dRow["Quantity"] = string.Empty;
                            else
                                dRow["Quantity"] = QBItemInventoryAssembly.Quantity[row];
                            // Custom fields: DataExtName and DataExtValue are read as parallel
                            // arrays. A blank name is skipped. A name seen for the first time adds
                            // a column to the whole table, so rows added earlier hold DBNull in
                            // that column.
                            for (int dataext = 0; dataext < QBItemInventoryAssembly.DataExtName.Length; dataext++)
                            {
                                if (!string.IsNullOrEmpty(QBItemInventoryAssembly.DataExtName[dataext]))
                                {
                                    if (!InventoryAssemblyItemTable.Columns.Contains(QBItemInventoryAssembly.DataExtName[dataext]))
                                    {
                                        InventoryAssemblyItemTable.Columns.Add(QBItemInventoryAssembly.DataExtName[dataext]);
                                    }
                                    // If the same name appears twice in one assembly, it writes
                                    // the same cell twice and the later value wins.
                                    dRow[QBItemInventoryAssembly.DataExtName[dataext]] = QBItemInventoryAssembly.DataExtValue[dataext];
                                }
                            }

                            // row moves on for every slot, so component name and
                            // quantity stay paired by index.
                            InventoryAssemblyItemTable.Rows.Add(dRow);
                        }
                        row++;
                    }
                    rowIndex++;
                }
            }
            // The table name is set once, after all rows and custom-field columns are in place.
            InventoryAssemblyItemTable.TableName = "ItemAssembly";
            return InventoryAssemblyItemTable;          
        }
        /// <summary>
        /// Builds one row per service item. It uses the same null-to-empty rule and the same
        /// custom-field columns as the assembly table, but without expanding components.
        /// PricePercentage is filled from SalesPricePercentage. Desc is first copied from SalesDesc
        /// and then overwritten from Desc, so it ends up holding Desc, or an empty string when Desc
        /// is null. The table is named Item Service.
        /// </summary>
        public DataTable CreateItemServiceDataTable(QBItemServiceListCollection QBItemServiceListColl)
        {
            // As in the assembly table, columns are added by name only and take the string type.
            // Desc, Price and PricePercentage sit beside SalesDesc and SalesPrice as separate
            // columns.
            DataTable DataTableItemService = new DataTable();
            DataTableItemService.Columns.Add("ListID");
            DataTableItemService.Columns.Add("TimeCreated");
            DataTableItemService.Columns.Add("TimeModified");
            DataTableItemService.Columns.Add("Name");
            DataTableItemService.Columns.Add("FullName");
            DataTableItemService.Columns.Add("BarCodeValue");
            DataTableItemService.Columns.Add("ParentRefFullName");
            DataTableItemService.Columns.Add("Sublevel");
            DataTableItemService.Columns.Add("UnitOfMeasureSetRefFullName");
            DataTableItemService.Columns.Add("SalesTaxCodeRefFullName");
            DataTableItemService.Columns.Add("Desc");
            DataTableItemService.Columns.Add("Price");
            DataTableItemService.Columns.Add("PricePercentage");
            DataTableItemService.Columns.Add("AccountRefFullName");
            DataTableItemService.Columns.Add("SalesDesc");
            DataTableItemService.Columns.Add("SalesPrice");
            DataTableItemService.Columns.Add("IncomeAccountRefFullName");
            DataTableItemService.Columns.Add("PurchaseDesc");
            DataTableItemService.Columns.Add("PurchaseCost");
            DataTableItemService.Columns.Add("PurchaseTaxCodeRefFullName");
            DataTableItemService.Columns.Add("ExpenseAccountRefFullName");
            DataTableItemService.Columns.Add("PrefVendorRefFullName");

            // Rows follow the collection's enumeration order, and each item that passes the guard
            // produces exactly one row.
            foreach (QBItemServiceList QBItemList in QBItemServiceListColl)
            {
                // rowIndex is set back to 0 at the top of every pass, so the guard below tests the
                // collection's element 0 each time, not QBItemList itself.
                int rowIndex = 0;
                if (QBItemServiceListColl[rowIndex] != null)
                {
                    DataRow dRow = DataTableItemService.NewRow();
                    // This is a raw copy. The null checks after it decide the final value of each
                    // cell.
                    dRow["ListID"] = QBItemList.ListID;
                    dRow["TimeCreated"] = QBItemList.TimeCreated;
                    dRow["TimeModified"] = QBItemList.TimeModified;
                    dRow["Name"] = QBItemList.Name;
                    dRow["FullName"] = QBItemList.FullName;
                    dRow["BarCodeValue"] = QBItemList.BarCodeValue;
                    dRow["ParentRefFullName"] = QBItemList.ParentRefFullName;
                    dRow["Sublevel"] = QBItemList.Sublevel;
                    dRow["UnitOfMeasureSetRefFullName"] = QBItemList.UnitOfMeasureSetRefFullName;
                    dRow["SalesTaxCodeRefFullName"] = QBItemList.SalesTaxCodeRefFullName;
                    // Desc takes SalesDesc only as a first value. Example: Desc null with
                    // SalesDesc "Labor" ends with Desc empty and SalesDesc Labor. Desc "Install"
                    // ends with Install in Desc.
                    dRow["Desc"] = QBItemList.SalesDesc;
                    dRow["Price"] = QBItemList.Price;
                    dRow["PricePercentage"] = QBItemList.SalesPricePercentage;
                    dRow["AccountRefFullName"] = QBItemList.AccountRefFullName;
                    dRow["SalesDesc"] = QBItemList.SalesDesc;
                    dRow["SalesPrice"] = QBItemList.SalesPrice;
                    dRow["IncomeAccountRefFullName"] = QBItemList.IncomeAccountRefFullName;
                    dRow["PurchaseDesc"] = QBItemList.PurchaseDesc;
                    dRow["PurchaseCost"] = QBItemList.PurchaseCost;
                    dRow["PurchaseTaxCodeRefFullName"] = QBItemList.PurchaseTaxCodeRefFullName;
                    dRow["ExpenseAccountRefFullName"] = QBItemList.ExpenseAccountRefFullName;
                    dRow["PrefVendorRefFullName"] = QBItemList.PrefVendorRefFullName;

                    // The ListId spelling again reaches the ListID column through the
                    // case-insensitive name lookup.
                    if (QBItemList.ListID == null)
                        dRow["ListID"] = string.Empty;
                    else
                        dRow["ListId"] = QBItemList.ListID;
                    if (QBItemList.TimeCreated == null)
                        dRow["TimeCreated"] = string.Empty;
                    else
                        dRow["TimeCreated"] = QBItemList.TimeCreated;
                    if (QBItemList.TimeModified == null)
                        dRow["TimeModified"] = string.Empty;
                    else
                        dRow["TimeModified"] = QBItemList.TimeModified;
                    if (QBItemList.Name == null)
                        dRow["Name"] = string.Empty;
                    else
                        dRow["Name"] = QBItemList.Name;
                    if (QBItemList.FullName == null)
                        dRow["FullName"] = string.Empty;
                    else
                        dRow["FullName"] = QBItemList.FullName;
                    if (QBItemList.BarCodeValue == null)
                        dRow["BarCodeValue"] = string.Empty;
                    else
                        dRow["BarCodeValue"] = QBItemList.BarCodeValue;
                    if (QBItemList.ParentRefFullName == null)
                        dRow["ParentRefFullName"] = string.Empty;
                    else
                        dRow["ParentRefFullName"] = QBItemList.ParentRefFullName;
                    if (QBItemList.Sublevel == null)
                        dRow["Sublevel"] = string.Empty;
                    else
                        dRow["Sublevel"] = QBItemList.Sublevel;
                    if (QBItemList.UnitOfMeasureSetRefFullName == null)
                        dRow["UnitOfMeasureSetRefFullName"] = string.Empty;
                    else
                        dRow["UnitOfMeasureSetRefFullName"] = QBItemList.UnitOfMeasureSetRefFullName;
                    if (QBItemList.SalesTaxCodeRefFullName == null)
                        dRow["SalesTaxCodeRefFullName"] = string.Empty;
                    else
                        dRow["SalesTaxCodeRefFullName"] = QBItemList.SalesTaxCodeRefFullName;
                    if (QBItemList.Desc == null)
                        dRow["Desc"] = string.Empty;
                    else
                        dRow["Desc"] = QBItemList.Desc;
                    if (QBItemList.Price == null)
                        dRow["Price"] = string.Empty;
                    else
                        dRow["Price"] = QBItemList.Price;
                    if (QBItemList.SalesPricePercentage == null)
                        dRow["PricePercentage"] = string.Empty;
                    else
                        dRow["PricePercentage"] = QBItemList.SalesPricePercentage;
                    if (QBItemList.AccountRefFullName == null)
                        dRow["AccountRefFullName"] = string.Empty;
                    else
                        dRow["AccountRefFullName"] = QBItemList.AccountRefFullName;
                    if (QBItemList.SalesDesc == null)
                        dRow["SalesDesc"] = string.Empty;
                    else
                        dRow["SalesDesc"] = QBItemList.SalesDesc;
                    if (QBItemList.SalesPrice == null)
                        dRow["SalesPrice"] = string.Empty;
                    else
                        dRow["SalesPrice"] = QBItemList.SalesPrice;
                    if (QBItemList.IncomeAccountRefFullName == null)
                        dRow["IncomeAccountRefFullName"] = string.Empty;
                    else
                        dRow["IncomeAccountRefFullName"] = QBItemList.IncomeAccountRefFullName;
                    if (QBItemList.PurchaseDesc == null)
                        dRow["PurchaseDesc"] = string.Empty;
                    else
                        dRow["PurchaseDesc"] = QBItemList.PurchaseDesc;
                    if (QBItemList.PurchaseCost == null)
                        dRow["PurchaseCost"] = string.Empty;
                    else
                        dRow["PurchaseCost"] = QBItemList.PurchaseCost;
                    if (QBItemList.PurchaseTaxCodeRefFullName == null)
                        dRow["PurchaseTaxCodeRefFullName"] = string.Empty;
                    else
                        dRow["PurchaseTaxCodeRefFullName"] = QBItemList.PurchaseTaxCodeRefFullName;
                    if (QBItemList.ExpenseAccountRefFullName == null)
                        dRow["ExpenseAccountRefFullName"] = string.Empty;
                    else
                        dRow["ExpenseAccountRefFullName"] = QBItemList.ExpenseAccountRefFullName;
                    if (QBItemList.PrefVendorRefFullName == null)
                        dRow["PrefVendorRefFullName"] = string.Empty;
                    else
                        dRow["PrefVendorRefFullName"] = QBItemList.PrefVendorRefFullName;

                    // Same custom-field rule as the assembly table. Each new non-blank name
                    // becomes a column for the whole table, earlier rows keep DBNull there, and a
                    // repeated name keeps its last value.
                    for (int dataext = 0; dataext < QBItemList.DataExtName.Length; dataext++)
                    {
                        if (!string.IsNullOrEmpty(QBItemList.DataExtName[dataext]))
                        {
                            if (!DataTableItemService.Columns.Contains(QBItemList.DataExtName[dataext]))
                            {
                                DataTableItemService.Columns.Add(QBItemList.DataExtName[dataext]);
                            }
                            dRow[QBItemList.DataExtName[dataext]] = QBItemList.DataExtValue[dataext];
                        }
                    }

                    DataTableItemService.Rows.Add(dRow);
                }
                rowIndex++;
            }
            DataTableItemService.TableName = "Item Service";
            return DataTableItemService;
        }
        
        /// <summary>
        /// Merges every report in the collection into one table. For each report it adds any
        /// missing columns from the column titles, then rebuilds up to NumRows table rows.
        /// DataRowColID, SubtotalRowColID and TotalRowColID hold 1-based column numbers, and the
        /// matching ColData arrays hold cell values, one slot per cell across all rows. TextRow
        /// entries become single-cell rows. The report named by the class's GeneralReportValue
        /// decides whether the first text row is kept.
        /// </summary>
        public DataTable CreateGeneralDetailReportDataTable(GeneralDetailReportCollection QBGeneralDetailColl)
        {
            DataTable generalDetailTable = new DataTable();
            DataRow dRow = generalDetailTable.NewRow();

            int loopcount = 1;
            if (versions.Contains("AU"))
            {
                if (!(GeneralReportValue.ToString() == "TxnListByDate") &&
                    !(GeneralReportValue.ToString() == "IncomeTaxDetail") &&
                    !(GeneralReportValue.ToString() == "SalesByRepDetail") &&
                    !(GeneralReportValue.ToString() == "AuditTrail") &&
                    !(GeneralReportValue.ToString() == "Journal") &&
                    !(GeneralReportValue.ToString() == "CheckDetail") &&
                    !(GeneralReportValue.ToString() == "MissingChecks") &&
                    !(GeneralReportValue.ToString() == "PendingSales") &&
                    !(GeneralReportValue.ToString() == "OpenPOs") &&
                    GeneralReportValue.ToString() == "DepositDetail")
                {
                }
            }
            else if (versions.Contains("US"))
            {
                if (!(GeneralReportValue.ToString() == "SalesByRepDetail") &&
                    !(GeneralReportValue.ToString() == "IncomeTaxDetail") &&
                    !(GeneralReportValue.ToString() == "TxnListByDate") &&
                    !(GeneralReportValue.ToString() == "AuditTrail") &&
                    !(GeneralReportValue.ToString() == "CheckDetail") &&
                    !(GeneralReportValue.ToString() == "MissingChecks") &&
                    !(GeneralReportValue.ToString() == "Journal") &&
                    !(GeneralReportValue.ToString() == "OpenPOs") &&
                    !(GeneralReportValue.ToString() == "PendingSales") && GeneralReportValue.ToString() == "DepositDetail")
                {
                }
            }

            // Columns accumulate across all reports in the collection. j and DataCount are
            // declared inside each report branch, so every report reads its cell arrays from slot
            // 0.
            foreach (GeneralDetailReport QBGeneralDetailList in QBGeneralDetailColl)
            {
                if (QBGeneralDetailList.ColDescColTitle != null)
                {
                    // A null title produces a column only in the first position, where it becomes
                    // a column named with a single space, added once. A null title in any later
                    // position adds nothing, so the table can have fewer columns than there are
                    // titles.
                    for (int j = 0; j < QBGeneralDetailList.ColDescColTitle.Length; j++)
                    {
                        if (QBGeneralDetailList.ColDescColTitle.GetValue(j) == null && j == 0 && !generalDetailTable.Columns.Contains(" "))
                        {
                            generalDetailTable.Columns.Add(" ");
                        }
                        else if (QBGeneralDetailList.ColDescColTitle.GetValue(j) != null && !generalDetailTable.Columns.Contains(QBGeneralDetailList.ColDescColTitle.GetValue(j).ToString()))
                        {
                            // Column names must be unique. Columns build up on the one table
                            // across all reports in the collection, so a title already present
                            // is reused.
                            generalDetailTable.Columns.Add(QBGeneralDetailList.ColDescColTitle.GetValue(j).ToString());
                        }
                    }
                    for (int rec = 0; rec < QBGeneralDetailList.DataRowColID.Length; rec++)
                    {
                        if (QBGeneralDetailList.DataRowColID.GetValue(rec) != null && QBGeneralDetailList.DataRowColID.GetValue(rec).Equals("2"))
                        {
                            loopcount = rec;
                            break;
                        }
                    }
                    // The nine reports listed here and the final else branch run identical steps.
                    // Only MissingChecks differs, and only in how it handles the text row at index
                    // 0.
                    if ((GeneralReportValue.ToString() == "AuditTrail") ||
                            (GeneralReportValue.ToString() == "SalesByRepDetail") ||
                            (GeneralReportValue.ToString() == "TxnListByDate") ||
                            (GeneralReportValue.ToString() == "CheckDetail") ||
                            (GeneralReportValue.ToString() == "DepositDetail") ||
                            (GeneralReportValue.ToString() == "IncomeTaxDetail") ||
                            (GeneralReportValue.ToString() == "Journal") ||
                            (GeneralReportValue.ToString() == "OpenPOs") ||
                            (GeneralReportValue.ToString() == "PendingSales"))
                    {
                        // j is the read position in the flat cell arrays, and DataCount is the
                        // slot where the last finished row stopped. Both persist across the rows
                        // of this report, so each row resumes where the previous one ended.
                        int i = 0, j = 0, DataCount = 0;
                        #region General Report
                        // Each pass builds a candidate row. The row is added only if one of its
                        // first NumColumns cells ends up holding a value.
                        for (i = 0; i < Convert.ToInt32(QBGeneralDetailList.NumRows); i++)
                        {
                            dRow = generalDetailTable.NewRow();
                            // A text row fills only column 0 and leaves j unchanged, so it
                            // consumes no slots from the cell arrays.
                            if (QBGeneralDetailList.TextRow.GetValue(i) != null)
                            {
                                dRow[0] = QBGeneralDetailList.TextRow.GetValue(i).ToString();
                            }
                            else
                            {
                                // The bound NumColumns + DataCount lets one row read at most
                                // NumColumns slots past where the last row stopped, and empty
                                // slots count toward that limit. Example: NumColumns 3 and
                                // DataCount 6 allow slots 6, 7 and 8 before the bound stops the
                                // row.
                                while (j < Convert.ToInt32(QBGeneralDetailList.NumColumns) + DataCount)
                                {
                                    // At each slot the data array is checked first, then subtotal,
                                    // then total. The first non-null value fills the cell, and the
                                    // other arrays are not read for that slot.
                                    if (QBGeneralDetailList.DataRowColData.GetValue(j) != null)
                                    {
                                        // A row continues while column IDs rise from one slot to
                                        // the next. Convert.ToInt32 turns a null ID into 0, so a
                                        // missing next ID makes the comparison fail and ends the
                                        // row at this cell.
                                        if (Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) < Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1)))
                                        {
                                            // Even when the IDs rise, the row ends here if the
                                            // next slot holds no data, or if its ID is 1, which
                                            // the code treats as the start of the next row.
                                            if (QBGeneralDetailList.DataRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1).ToString()) != 1)
                                            {
                                                // Column IDs are 1-based, so ID 2 writes to column
                                                // index 1. Placement is by position in the table,
                                                // not by matching the column title.
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            }
                                            else
                                            {
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                                // To end a row, j steps past this cell and DataCount
                                                // records that slot. This both sets where the next
                                                // row resumes and moves its read window forward.
                                                j = j + 1;
                                                DataCount = j;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // The next ID is not higher, so this cell is the last
                                            // one in the row. Trace with IDs 1,2,3,1,2 and data
                                            // a,b,c,d,e: the first row writes a, b and c to
                                            // columns 0 to 2 and stops with j and DataCount at 3.
                                            // The next row then starts with d in column 0.
                                            dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.SubtotalRowColData.GetValue(j) != null)
                                    {
                                        // Subtotal cells skip the ID comparison. The row continues
                                        // while the next subtotal slot has a value whose ID is not
                                        // 1, and ends at this cell otherwise.
                                        if (QBGeneralDetailList.SubtotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.TotalRowColData.GetValue(j) != null)
                                    {
                                        // Total cells follow the same rule as subtotals, using the
                                        // total ID array both for placement and for detecting the
                                        // start of the next row.
                                        if (QBGeneralDetailList.TotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    // A slot with no data, subtotal or total value is passed over
                                    // without writing anything, but it still uses up part of the
                                    // row's window.
                                    j++;
                                }
                            }
                            // The emptiness test looks only at the first NumColumns columns. A row
                            // with nothing there is discarded, though its slots in the cell arrays
                            // have already been consumed.
                            bool anyValue = false;
                            for (int columnIndex = 0; columnIndex < Convert.ToInt32(QBGeneralDetailList.NumColumns); columnIndex++)
                            {
                                if (!(dRow.IsNull(columnIndex)))
                                {
                                    anyValue = true;
                                    break;
                                }
                            }
                            if (anyValue)
                            {
                                // Rows are added only at this point, so a candidate row that stays
                                // empty leaves no blank line in the table.
                                generalDetailTable.Rows.Add(dRow);
                            }
                        }
                        #endregion
                    }
                    else if (GeneralReportValue.ToString() == "MissingChecks")
                    {
                        int i = 0, j = 0, DataCount = 0;
                        #region General Report
                        for (i = 0; i < Convert.ToInt32(QBGeneralDetailList.NumRows); i++)
                        {
                            dRow = generalDetailTable.NewRow();
                            if (QBGeneralDetailList.TextRow.GetValue(i) != null)
                            {
                                // For MissingChecks the text row at index 0 is not copied. That
                                // row stays empty, so the check below drops it. Text rows after it
                                // are kept in column 0 as for other reports.
                                if (i > 0)
                                    dRow[0] = QBGeneralDetailList.TextRow.GetValue(i).ToString();
                            }
                            else
                            {
                                // From here on, cells are read exactly as in the branch above:
                                // same slot order, same ID rules and same window limit.
                                while (j < Convert.ToInt32(QBGeneralDetailList.NumColumns) + DataCount)
                                {
                                    if (QBGeneralDetailList.DataRowColData.GetValue(j) != null)
                                    {
                                        if (Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) < Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1)))
                                        {
                                            if (QBGeneralDetailList.DataRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1).ToString()) != 1)
                                            {
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            }
                                            else
                                            {
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                                j = j + 1;
                                                DataCount = j;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.SubtotalRowColData.GetValue(j) != null)
                                    {
                                        if (QBGeneralDetailList.SubtotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.TotalRowColData.GetValue(j) != null)
                                    {
                                        if (QBGeneralDetailList.TotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    j++;
                                }
                            }
                            // Same filter as above: a row with no value in the report's first
                            // NumColumns columns is not added.
                            bool anyValue = false;
                            for (int columnIndex = 0; columnIndex < Convert.ToInt32(QBGeneralDetailList.NumColumns); columnIndex++)
                            {
                                if (!(dRow.IsNull(columnIndex)))
                                {
                                    anyValue = true;
                                    break;
                                }
                            }
                            if (anyValue)
                            {
                                generalDetailTable.Rows.Add(dRow);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Reports not named in either condition take these steps, which match the
                        // listed reports, including keeping the text row at index 0.
                        int i = 0, j = 0, DataCount = 0;
                        #region General Report
                        for (i = 0; i < Convert.ToInt32(QBGeneralDetailList.NumRows); i++)
                        {
                            dRow = generalDetailTable.NewRow();
                            if (QBGeneralDetailList.TextRow.GetValue(i) != null)
                            {
                                dRow[0] = QBGeneralDetailList.TextRow.GetValue(i).ToString();
                            }
                            else
                            {
                                while (j < Convert.ToInt32(QBGeneralDetailList.NumColumns) + DataCount)
                                {
                                    if (QBGeneralDetailList.DataRowColData.GetValue(j) != null)
                                    {
                                        if (Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) < Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1)))
                                        {
                                            if (QBGeneralDetailList.DataRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j + 1).ToString()) != 1)
                                            {
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            }
                                            else
                                            {
                                                dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                                j = j + 1;
                                                DataCount = j;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.DataRowColID.GetValue(j)) - 1] = QBGeneralDetailList.DataRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.SubtotalRowColData.GetValue(j) != null)
                                    {
                                        if (QBGeneralDetailList.SubtotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.SubtotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.SubtotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    else if (QBGeneralDetailList.TotalRowColData.GetValue(j) != null)
                                    {
                                        if (QBGeneralDetailList.TotalRowColData.GetValue(j + 1) != null && Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j + 1).ToString()) != 1)
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                        }
                                        else
                                        {
                                            dRow[Convert.ToInt32(QBGeneralDetailList.TotalRowColID.GetValue(j)) - 1] = QBGeneralDetailList.TotalRowColData.GetValue(j).ToString();
                                            j = j + 1;
                                            DataCount = j;
                                            break;
                                        }
                                    }
                                    j++;
                                }
                            }
                            bool anyValue = false;
                            for (int columnIndex = 0; columnIndex < Convert.ToInt32(QBGeneralDetailList.NumColumns); columnIndex++)
                            {
                                if (!(dRow.IsNull(columnIndex)))
                                {
                                    anyValue = true;
                                    break;
                                }
                            }
                            if (anyValue)
                            {
                                generalDetailTable.Rows.Add(dRow);
                            }
                        }
                        #endregion
                    }
                }
            }
            // The merged table is returned under one name. An empty collection gives a table with
            // no columns and no rows.
            generalDetailTable.TableName = "GeneralDetailReport";
            return generalDetailTable;
        }
    }
}
