/*
 * Turns three kinds of point-of-sale record collections (item inventory, price adjustments and
 * price discounts) into DataTables that can be exported. Each method builds a fixed set of named
 * columns, walks its collection and skips null entries. For each remaining record it copies the
 * record's properties into a new DataRow by column name, replaces null properties with empty
 * strings, and adds the row. It names the table at the end. The three methods share no state with
 * each other or with other members here, so they can be called in any order, and each call returns
 * a newly created table.
 */
using System;
using QBPOSStreams;

using System.Data;
using EDI.Constant;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds the "ItemInventory" table with 57 columns and one row for each non-null record in
        /// the collection, in collection order. An empty collection yields a table with every
        /// column and no rows. The argument is not checked for null, so a null collection makes the
        /// foreach throw a NullReferenceException before any row exists.
        /// </summary>
        public DataTable CreatePOSItemInventoryDataTable(POSItemInventoryCollection qbPOSItemInventoryListColl)
        {
            // Columns.Add with only a name creates a column whose DataType is string. Each name
            // added here must match the key used with the row indexer below. A name that is
            // misspelled on either side makes the indexer throw ArgumentException while the first
            // row is being filled.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("ListID");
            dataTable.Columns.Add("TimeCreated");
            dataTable.Columns.Add("TimeModified");
            // ALU and UPC are stored as separate columns. The UOM- and Vend- columns further down
            // hold further ALU and UPC values, so each code ends up in its own cell and none are
            // merged.
            dataTable.Columns.Add("ALU");
            dataTable.Columns.Add("Attribute");
            dataTable.Columns.Add("COGSAccount");
            dataTable.Columns.Add("Cost");
            dataTable.Columns.Add("DepartmentListID");
            dataTable.Columns.Add("Desc1");
            dataTable.Columns.Add("Desc2");
            dataTable.Columns.Add("IncomeAccount");
            dataTable.Columns.Add("IsEligibleForCommission");
            dataTable.Columns.Add("IsPrintingTags");
            dataTable.Columns.Add("IsUnorderable");
            dataTable.Columns.Add("IsEligibleForRewards");
            dataTable.Columns.Add("IsWebItem");
            dataTable.Columns.Add("ItemType");
            dataTable.Columns.Add("MarginPercent");
            dataTable.Columns.Add("MarkupPercent");
            dataTable.Columns.Add("MSRP");
            // OnHandStore01 and ReorderPointStore01 sit beside the general QuantityOnHand and
            // ReorderPoint columns. Each is filled from its own property, so the table can hold
            // different values in the store-specific and general columns.
            dataTable.Columns.Add("OnHandStore01");
            dataTable.Columns.Add("ReorderPointStore01");
            dataTable.Columns.Add("OrderByUnit");
            dataTable.Columns.Add("OrderCost");
            dataTable.Columns.Add("Price1");
            dataTable.Columns.Add("ReorderPoint");
            dataTable.Columns.Add("SellByUnit");
            dataTable.Columns.Add("Size");
            dataTable.Columns.Add("TaxCode");
            dataTable.Columns.Add("UnitOfMeasure");
            dataTable.Columns.Add("UPC");
            dataTable.Columns.Add("VendorListID");
            dataTable.Columns.Add("Manufacturer");
            dataTable.Columns.Add("Weight");
            dataTable.Columns.Add("SerialFlag");
            dataTable.Columns.Add("WebDesc");
            dataTable.Columns.Add("WebPrice");
            dataTable.Columns.Add("Keywords");
            dataTable.Columns.Add("WebCategories");
            dataTable.Columns.Add("IsEcommerce");
            dataTable.Columns.Add("OnlineStoreNames");
            // IsBelowReorder is a column filled from the record as given. It is not derived here
            // from QuantityOnHand and ReorderPoint, so the table shows whatever the record
            // reports, even if the two numbers disagree with it.
            dataTable.Columns.Add("IsBelowReorder");
            dataTable.Columns.Add("ItemNumber");
            dataTable.Columns.Add("QuantityOnCustomerOrder");
            dataTable.Columns.Add("QuantityOnHand");
            dataTable.Columns.Add("QuantityOnPendingOrder");
            dataTable.Columns.Add("StoreExchangeStatus");
            // The UOM-prefixed columns flatten one unit-of-measure set per item into plain cells.
            // A row therefore carries at most one such set, taken straight from the record's UOM
            // properties.
            dataTable.Columns.Add("UOMALU");
            dataTable.Columns.Add("UOMMSRP");
            dataTable.Columns.Add("UOMNumberOfBaseUnits");
            dataTable.Columns.Add("UOMPrice1");
            dataTable.Columns.Add("UOMUnitOfMeasure");
            dataTable.Columns.Add("UOMUPC");
            // The Vend-prefixed columns likewise hold one vendor set per row. VendVendorListID is
            // kept apart from the item-level VendorListID column above, and the two are never
            // compared.
            dataTable.Columns.Add("VendALU");
            dataTable.Columns.Add("VendOrderCost");
            dataTable.Columns.Add("VendUPC");
            dataTable.Columns.Add("VendVendorListID");
            // Each pass handles one record. Null entries are skipped and produce no row, so the
            // row count can be lower than the collection count. For example, three entries with
            // the middle one null give two rows.
            foreach (POSItemInventoryList item in qbPOSItemInventoryListColl)
            {
                int i = 0;
                if (item != null)
                {
                    // NewRow gives a row with this table's schema that is not yet attached to the
                    // table. It joins the table only at Rows.Add, so an exception while the row is
                    // being filled never leaves a half-filled row in the table.
                    DataRow dr = dataTable.NewRow();
                    // This first block copies every property into the cell of the same name. The
                    // null checks that follow then rewrite the cells whose property is null; the
                    // cells whose property is set are written again with the same value.
                    dr["ListID"] = item.ListID;
                    dr["TimeCreated"] = item.TimeCreated;
                    dr["TimeModified"] = item.TimeModified;
                    dr["ALU"] = item.ALU;
                    dr["Attribute"] = item.Attribute;
                    dr["COGSAccount"] = item.COGSAccount;
                    dr["Cost"] = item.Cost;
                    dr["DepartmentListID"] = item.DepartmentListID;
                    dr["Desc1"] = item.Desc1;
                    dr["Desc2"] = item.Desc2;
                    dr["IncomeAccount"] = item.IncomeAccount;
                    dr["IsEligibleForCommission"] = item.IsEligibleForCommission;
                    dr["IsPrintingTags"] = item.IsPrintingTags;
                    dr["IsUnorderable"] = item.IsUnorderable;
                    dr["IsEligibleForRewards"] = item.IsEligibleForRewards;
                    dr["IsWebItem"] = item.IsWebItem;
                    dr["ItemType"] = item.ItemType;
                    dr["MarginPercent"] = item.MarginPercent;
                    dr["MarkupPercent"] = item.MarkupPercent;
                    dr["MSRP"] = item.MSRP;
                    dr["OnHandStore01"] = item.OnHandStore01;
                    dr["ReorderPointStore01"] = item.ReorderPointStore01;
                    dr["OrderByUnit"] = item.OrderByUnit;
                    dr["OrderCost"] = item.OrderCost;
                    dr["Price1"] = item.Price1;
                    dr["ReorderPoint"] = item.ReorderPoint;
                    dr["SellByUnit"] = item.SellByUnit;
                    dr["Size"] = item.Size;
                    dr["TaxCode"] = item.TaxCode;
                    dr["UnitOfMeasure"] = item.UnitOfMeasure;
                    dr["UPC"] = item.UPC;
                    dr["VendorListID"] = item.VendorListID;
                    dr["Manufacturer"] = item.Manufacturer;
                    dr["Weight"] = item.Weight;
                    dr["SerialFlag"] = item.SerialFlag;
                    dr["WebDesc"] = item.WebDesc;
                    dr["WebPrice"] = item.WebPrice;
                    dr["Keywords"] = item.Keywords;
                    dr["WebCategories"] = item.WebCategories;
                    dr["IsEcommerce"] = item.IsEcommerce;
                    dr["OnlineStoreNames"] = item.OnlineStoreNames;
                    dr["IsBelowReorder"] = item.IsBelowReorder;
                    dr["ItemNumber"] = item.ItemNumber;
                    dr["QuantityOnCustomerOrder"] = item.QuantityOnCustomerOrder;
                    dr["QuantityOnHand"] = item.QuantityOnHand;
                    dr["QuantityOnPendingOrder"] = item.QuantityOnPendingOrder;
                    dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    dr["UOMALU"] = item.UOMALU;
                    dr["UOMMSRP"] = item.UOMMSRP;
                    dr["UOMNumberOfBaseUnits"] = item.UOMNumberOfBaseUnits;
                    dr["UOMPrice1"] = item.UOMPrice1;
                    dr["UOMUnitOfMeasure"] = item.UOMUnitOfMeasure;
                    dr["UOMUPC"] = item.UOMUPC;
                    dr["VendALU"] = item.VendALU;
                    dr["VendOrderCost"] = item.VendOrderCost;
                    dr["VendUPC"] = item.VendUPC;
                    dr["VendVendorListID"] = item.VendVendorListID;

                    // From here on every field follows one rule: a null property leaves an empty
                    // string in its cell, and any other value is written as it is. For example, an
                    // item with a null ALU and a set UPC ends with an empty ALU cell and its UPC
                    // in the UPC cell. Because every column gets this treatment, no cell in a
                    // finished row is left holding the null from the source.
                    if (item.ListID == null)
                    {
                        dr["ListID"] = string.Empty;
                    }
                    else
                    {
                        dr["ListID"] = item.ListID;
                    }

                    // The two timestamp columns get the same null rule. A record without a
                    // creation or modification time shows empty text there, not a default date.
                    if (item.TimeCreated == null)
                    {
                        dr["TimeCreated"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeCreated"] = item.TimeCreated;
                    }

                    if (item.TimeModified == null)
                    {
                        dr["TimeModified"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeModified"] = item.TimeModified;
                    }

                    if (item.ALU == null)
                    {
                        dr["ALU"] = string.Empty;
                    }
                    else
                    {
                        dr["ALU"] = item.ALU;
                    }

                    if (item.Attribute == null)
                    {
                        dr["Attribute"] = string.Empty;
                    }
                    else
                    {
                        dr["Attribute"] = item.Attribute;
                    }

                    if (item.COGSAccount == null)
                    {
                        dr["COGSAccount"] = string.Empty;
                    }
                    else
                    {
                        dr["COGSAccount"] = item.COGSAccount;
                    }


                    // Cost and the other money and quantity fields go through the same null test
                    // as the text fields. A missing cost is therefore exported as empty text, not
                    // as zero, so readers can tell an unknown cost from a zero cost.
                    if (item.Cost == null)
                    {
                        dr["Cost"] = string.Empty;
                    }
                    else
                    {
                        dr["Cost"] = item.Cost;
                    }

                    if (item.DepartmentListID == null)
                    {
                        dr["DepartmentListID"] = string.Empty;
                    }
                    else
                    {
                        dr["DepartmentListID"] = item.DepartmentListID;
                    }

                    if (item.Desc1 == null)
                    {
                        dr["Desc1"] = string.Empty;
                    }
                    else
                    {
                        dr["Desc1"] = item.Desc1;
                    }

                    if (item.Desc2 == null)
                    {
                        dr["Desc2"] = string.Empty;
                    }
                    else
                    {
                        dr["Desc2"] = item.Desc2;
                    }

                    if (item.IncomeAccount == null)
                    {
                        dr["IncomeAccount"] = string.Empty;
                    }
                    else
                    {
                        dr["IncomeAccount"] = item.IncomeAccount;
                    }

                    // Flag fields such as IsEligibleForCommission follow the same rule. A null
                    // flag becomes empty text, which keeps a missing flag distinct from a flag
                    // that is set to false.
                    if (item.IsEligibleForCommission == null)
                    {
                        dr["IsEligibleForCommission"] = string.Empty;
                    }
                    else
                    {
                        dr["IsEligibleForCommission"] = item.IsEligibleForCommission;
                    }

                    if (item.IsPrintingTags == null)
                    {
                        dr["IsPrintingTags"] = string.Empty;
                    }
                    else
                    {
                        dr["IsPrintingTags"] = item.IsPrintingTags;
                    }

                    // IsUnorderable is only copied. It does not filter rows, so unorderable items
                    // are exported like any other item.
                    if (item.IsUnorderable == null)
                    {
                        dr["IsUnorderable"] = string.Empty;
                    }
                    else
                    {
                        dr["IsUnorderable"] = item.IsUnorderable;
                    }


                    if (item.IsEligibleForRewards == null)
                    {
                        dr["IsEligibleForRewards"] = string.Empty;
                    }
                    else
                    {
                        dr["IsEligibleForRewards"] = item.IsEligibleForRewards;
                    }

                    if (item.IsWebItem == null)
                    {
                        dr["IsWebItem"] = string.Empty;
                    }
                    else
                    {
                        dr["IsWebItem"] = item.IsWebItem;
                    }

                    if (item.ItemType == null)
                    {
                        dr["ItemType"] = string.Empty;
                    }
                    else
                    {
                        dr["ItemType"] = item.ItemType;
                    }

                    // MarginPercent and MarkupPercent are copied as the record holds them. Neither
                    // is computed here from Cost and Price1, so the cells can disagree with those
                    // prices if the source data does.
                    if (item.MarginPercent == null)
                    {
                        dr["MarginPercent"] = string.Empty;
                    }
                    else
                    {
                        dr["MarginPercent"] = item.MarginPercent;
                    }

                    if (item.MarkupPercent == null)
                    {
                        dr["MarkupPercent"] = string.Empty;
                    }
                    else
                    {
                        dr["MarkupPercent"] = item.MarkupPercent;
                    }

                    if (item.MSRP == null)
                    {
                        dr["MSRP"] = string.Empty;
                    }
                    else
                    {
                        dr["MSRP"] = item.MSRP;
                    }

                    // The store-specific quantity is null-checked separately from QuantityOnHand.
                    // One can be empty while the other holds a value.
                    if (item.OnHandStore01 == null)
                    {
                        dr["OnHandStore01"] = string.Empty;
                    }
                    else
                    {
                        dr["OnHandStore01"] = item.OnHandStore01;
                    }

                    if (item.ReorderPointStore01 == null)
                    {
                        dr["ReorderPointStore01"] = string.Empty;
                    }
                    else
                    {
                        dr["ReorderPointStore01"] = item.ReorderPointStore01;
                    }

                    if (item.OrderByUnit == null)
                    {
                        dr["OrderByUnit"] = string.Empty;
                    }
                    else
                    {
                        dr["OrderByUnit"] = item.OrderByUnit;
                    }

                    if (item.OrderCost == null)
                    {
                        dr["OrderCost"] = string.Empty;
                    }
                    else
                    {
                        dr["OrderCost"] = item.OrderCost;
                    }
                    // Price1 is the only price-level column in this table. If the record carries
                    // other price levels, they are not exported by this method.
                    if (item.Price1 == null)
                    {
                        dr["Price1"] = string.Empty;
                    }
                    else
                    {
                        dr["Price1"] = item.Price1;
                    }
                    if (item.ReorderPoint == null)
                    {
                        dr["ReorderPoint"] = string.Empty;
                    }
                    else
                    {
                        dr["ReorderPoint"] = item.ReorderPoint;
                    }
                    if (item.SellByUnit == null)
                    {
                        dr["SellByUnit"] = string.Empty;
                    }
                    else
                    {
                        dr["SellByUnit"] = item.SellByUnit;
                    }
                    if (item.Size == null)
                    {
                        dr["Size"] = string.Empty;
                    }
                    else
                    {
                        dr["Size"] = item.Size;
                    }
                    if (item.TaxCode == null)
                    {
                        dr["TaxCode"] = string.Empty;
                    }
                    else
                    {
                        dr["TaxCode"] = item.TaxCode;
                    }
                    if (item.UnitOfMeasure == null)
                    {
                        dr["UnitOfMeasure"] = string.Empty;
                    }
                    else
                    {
                        dr["UnitOfMeasure"] = item.UnitOfMeasure;
                    }
                    if (item.UPC == null)
                    {
                        dr["UPC"] = string.Empty;
                    }
                    else
                    {
                        dr["UPC"] = item.UPC;
                    }
                    if (item.VendorListID == null)
                    {
                        dr["VendorListID"] = string.Empty;
                    }
                    else
                    {
                        dr["VendorListID"] = item.VendorListID;
                    }
                    if (item.Manufacturer == null)
                    {
                        dr["Manufacturer"] = string.Empty;
                    }
                    else
                    {
                        dr["Manufacturer"] = item.Manufacturer;
                    }
                    // Weight and the other descriptive fields that follow each get an independent
                    // null check. A null in one never blanks a neighboring cell.
                    if (item.Weight == null)
                    {
                        dr["Weight"] = string.Empty;
                    }
                    else
                    {
                        dr["Weight"] = item.Weight;
                    }
                    if (item.SerialFlag == null)
                    {
                        dr["SerialFlag"] = string.Empty;
                    }
                    else
                    {
                        dr["SerialFlag"] = item.SerialFlag;
                    }
                    if (item.WebDesc == null)
                    {
                        dr["WebDesc"] = string.Empty;
                    }
                    else
                    {
                        dr["WebDesc"] = item.WebDesc;
                    }
                    if (item.WebPrice == null)
                    {
                        dr["WebPrice"] = string.Empty;
                    }
                    else
                    {
                        dr["WebPrice"] = item.WebPrice;
                    }
                    if (item.Keywords == null)
                    {
                        dr["Keywords"] = string.Empty;
                    }
                    else
                    {
                        dr["Keywords"] = item.Keywords;
                    }
                    if (item.WebCategories == null)
                    {
                        dr["WebCategories"] = string.Empty;
                    }
                    else
                    {
                        dr["WebCategories"] = item.WebCategories;
                    }

                    // IsEcommerce and OnlineStoreNames are copied independently. A row can have
                    // online store names while IsEcommerce is empty, or the reverse, exactly as in
                    // the record.
                    if (item.IsEcommerce == null)
                    {
                        dr["IsEcommerce"] = string.Empty;
                    }
                    else
                    {
                        dr["IsEcommerce"] = item.IsEcommerce;
                    }

                    if (item.OnlineStoreNames == null)
                    {
                        dr["OnlineStoreNames"] = string.Empty;
                    }
                    else
                    {
                        dr["OnlineStoreNames"] = item.OnlineStoreNames;
                    }

                    // As with the other flags, a null IsBelowReorder becomes empty text rather
                    // than false.
                    if (item.IsBelowReorder == null)
                    {
                        dr["IsBelowReorder"] = string.Empty;
                    }
                    else
                    {
                        dr["IsBelowReorder"] = item.IsBelowReorder;
                    }

                    if (item.ItemNumber == null)
                    {
                        dr["ItemNumber"] = string.Empty;
                    }
                    else
                    {
                        dr["ItemNumber"] = item.ItemNumber;
                    }


                    // The three quantity columns are checked one at a time. For example, a record
                    // with QuantityOnHand set and QuantityOnPendingOrder null exports the number
                    // in the first cell and empty text in the second.
                    if (item.QuantityOnCustomerOrder == null)
                    {
                        dr["QuantityOnCustomerOrder"] = string.Empty;
                    }
                    else
                    {
                        dr["QuantityOnCustomerOrder"] = item.QuantityOnCustomerOrder;
                    }

                    if (item.QuantityOnHand == null)
                    {
                        dr["QuantityOnHand"] = string.Empty;
                    }
                    else
                    {
                        dr["QuantityOnHand"] = item.QuantityOnHand;
                    }

                    if (item.QuantityOnPendingOrder == null)
                    {
                        dr["QuantityOnPendingOrder"] = string.Empty;
                    }
                    else
                    {
                        dr["QuantityOnPendingOrder"] = item.QuantityOnPendingOrder;
                    }

                    if (item.StoreExchangeStatus == null)
                    {
                        dr["StoreExchangeStatus"] = string.Empty;
                    }
                    else
                    {
                        dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    }

                    // The unit-of-measure fields are null-checked like the rest, so an item
                    // without a unit-of-measure set ends with six empty UOM cells, not a missing
                    // row.
                    if (item.UOMALU == null)
                    {
                        dr["UOMALU"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMALU"] = item.UOMALU;
                    }

                    if (item.UOMMSRP == null)
                    {
                        dr["UOMMSRP"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMMSRP"] = item.UOMMSRP;
                    }

                    // UOMNumberOfBaseUnits is exported as given. Nothing here multiplies it into
                    // UOMPrice1 or the base prices, so the UOM price and the base price stay as
                    // separate values.
                    if (item.UOMNumberOfBaseUnits == null)
                    {
                        dr["UOMNumberOfBaseUnits"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMNumberOfBaseUnits"] = item.UOMNumberOfBaseUnits;
                    }

                    if (item.UOMPrice1 == null)
                    {
                        dr["UOMPrice1"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMPrice1"] = item.UOMPrice1;
                    }

                    if (item.UOMUnitOfMeasure == null)
                    {
                        dr["UOMUnitOfMeasure"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMUnitOfMeasure"] = item.UOMUnitOfMeasure;
                    }

                    if (item.UOMUPC == null)
                    {
                        dr["UOMUPC"] = string.Empty;
                    }
                    else
                    {
                        dr["UOMUPC"] = item.UOMUPC;
                    }

                    // The vendor fields follow the same rule. An item with no vendor data exports
                    // four empty Vend cells.
                    if (item.VendALU == null)
                    {
                        dr["VendALU"] = string.Empty;
                    }
                    else
                    {
                        dr["VendALU"] = item.VendALU;
                    }

                    if (item.VendOrderCost == null)
                    {
                        dr["VendOrderCost"] = string.Empty;
                    }
                    else
                    {
                        dr["VendOrderCost"] = item.VendOrderCost;
                    }

                    if (item.VendUPC == null)
                    {
                        dr["VendUPC"] = string.Empty;
                    }
                    else
                    {
                        dr["VendUPC"] = item.VendUPC;
                    }

                    // This is the last field rewritten before the row is attached. A column added
                    // to the schema above also needs its copy here, or its cell keeps only the
                    // value from the first block.
                    if (item.VendVendorListID == null)
                    {
                        dr["VendVendorListID"] = string.Empty;
                    }
                    else
                    {
                        dr["VendVendorListID"] = item.VendVendorListID;
                    }

                    // The row joins the table only after all 57 cells are set. Rows appear in the
                    // collection's order, with null entries left out.
                    dataTable.Rows.Add(dr);
                }
                i++;
            }
            // The name is set after the loop. An empty collection still returns a table named
            // "ItemInventory" with all its columns and zero rows; this is the name the table
            // carries if it is added to a DataSet or serialized.
            dataTable.TableName = "ItemInventory";
            return dataTable;
        }

        /// <summary>
        /// Builds the "PriceAdjustment" table with 19 columns and one row for each non-null
        /// adjustment record. Each row holds the adjustment's header fields together with a single
        /// set of Line- fields (line list ID, line ID, new price, old price and old cost). An empty
        /// collection gives a named table with no rows, and a null collection makes the foreach
        /// throw.
        /// </summary>
        public DataTable CreatePOSPriceAdjustmentDataTable(POSPriceAdjustmentCollection qbPOSPriceAdjustmentListColl)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("TxnID");
            dataTable.Columns.Add("TimeCreated");
            dataTable.Columns.Add("TimeModified");
            dataTable.Columns.Add("DateApplied");
            dataTable.Columns.Add("DateRestored");
            dataTable.Columns.Add("PriceAdjustmentName");
            dataTable.Columns.Add("Comments");
            dataTable.Columns.Add("Associate");
            dataTable.Columns.Add("AppliedBy");
            dataTable.Columns.Add("RestoredBy");
            dataTable.Columns.Add("ItemsCount");
            dataTable.Columns.Add("PriceAdjustmentStatus");
            dataTable.Columns.Add("PriceLevelNumber");
            dataTable.Columns.Add("StoreExchangeStatus");
            // The Line- columns hold the values of one line per row. A record can carry only one
            // such set into this table, because a row has one cell per Line- column.
            dataTable.Columns.Add("LineListID");
            dataTable.Columns.Add("LineTxnLineID");
            dataTable.Columns.Add("LineNewPrice");
            dataTable.Columns.Add("LineOldPrice");
            dataTable.Columns.Add("LineOldCost");

            // Each non-null record becomes exactly one row. Null entries are skipped, so the row
            // count can be lower than the collection count.
            foreach (POSPriceAdjustmentList item in qbPOSPriceAdjustmentListColl)
            {
                int i = 0;
                if (item != null)
                {
                    // The row stays detached until Rows.Add, so a failure while copying leaves no
                    // partial row in the table.
                    DataRow dr = dataTable.NewRow();
                    // The first block copies each property into its cell by name. The checks below
                    // then rewrite the cells whose property is null as empty strings.
                    dr["TxnID"] = item.TxnID;
                    dr["TimeCreated"] = item.TimeCreated;
                    dr["TimeModified"] = item.TimeModified;
                    dr["DateApplied"] = item.DateApplied;
                    dr["DateRestored"] = item.DateRestored;
                    dr["PriceAdjustmentName"] = item.PriceAdjustmentName;
                    dr["Comments"] = item.Comments;
                    dr["Associate"] = item.Associate;
                    dr["AppliedBy"] = item.AppliedBy;
                    dr["RestoredBy"] = item.RestoredBy;
                    dr["ItemsCount"] = item.ItemsCount;
                    dr["PriceAdjustmentStatus"] = item.PriceAdjustmentStatus;
                    dr["PriceLevelNumber"] = item.PriceLevelNumber;
                    dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    dr["LineListID"] = item.LineListID;
                    dr["LineTxnLineID"] = item.LineTxnLineID;
                    dr["LineNewPrice"] = item.LineNewPrice;
                    dr["LineOldPrice"] = item.LineOldPrice;
                    dr["LineOldCost"] = item.LineOldCost;

                    // The null rule here matches the other tables: a null property leaves empty
                    // text in its cell, and a set value is written unchanged. A record with no
                    // TxnID therefore still produces a row, with an empty TxnID cell.
                    if (item.TxnID == null)
                    {
                        dr["TxnID"] = string.Empty;
                    }
                    else
                    {
                        dr["TxnID"] = item.TxnID;
                    }

                    if (item.TimeCreated == null)
                    {
                        dr["TimeCreated"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeCreated"] = item.TimeCreated;
                    }

                    if (item.TimeModified == null)
                    {
                        dr["TimeModified"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeModified"] = item.TimeModified;
                    }

                    // DateApplied and DateRestored get the same rule. If DateRestored is null, its
                    // cell is empty text, and nothing here requires either date to be present or
                    // compares the two.
                    if (item.DateApplied == null)
                    {
                        dr["DateApplied"] = string.Empty;
                    }
                    else
                    {
                        dr["DateApplied"] = item.DateApplied;
                    }

                    if (item.DateRestored == null)
                    {
                        dr["DateRestored"] = string.Empty;
                    }
                    else
                    {
                        dr["DateRestored"] = item.DateRestored;
                    }

                    if (item.PriceAdjustmentName == null)
                    {
                        dr["PriceAdjustmentName"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceAdjustmentName"] = item.PriceAdjustmentName;
                    }

                    if (item.Comments == null)
                    {
                        dr["Comments"] = string.Empty;
                    }
                    else
                    {
                        dr["Comments"] = item.Comments;
                    }

                    if (item.Associate == null)
                    {
                        dr["Associate"] = string.Empty;
                    }
                    else
                    {
                        dr["Associate"] = item.Associate;
                    }

                    // AppliedBy and RestoredBy are checked independently of the dates. A row can
                    // name a person who restored the adjustment while DateRestored is empty, or
                    // the reverse, exactly as in the record.
                    if (item.AppliedBy == null)
                    {
                        dr["AppliedBy"] = string.Empty;
                    }
                    else
                    {
                        dr["AppliedBy"] = item.AppliedBy;
                    }

                    if (item.RestoredBy == null)
                    {
                        dr["RestoredBy"] = string.Empty;
                    }
                    else
                    {
                        dr["RestoredBy"] = item.RestoredBy;
                    }

                    // ItemsCount is copied as reported by the record, not counted from the Line-
                    // fields. The single row here does not limit what the count says.
                    if (item.ItemsCount == null)
                    {
                        dr["ItemsCount"] = string.Empty;
                    }
                    else
                    {
                        dr["ItemsCount"] = item.ItemsCount;
                    }

                    // PriceAdjustmentStatus is only copied. It does not filter rows, so
                    // adjustments in every status are exported.
                    if (item.PriceAdjustmentStatus == null)
                    {
                        dr["PriceAdjustmentStatus"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceAdjustmentStatus"] = item.PriceAdjustmentStatus;
                    }

                    // PriceLevelNumber goes through the same null test. A null level becomes empty
                    // text, not level zero.
                    if (item.PriceLevelNumber == null)
                    {
                        dr["PriceLevelNumber"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceLevelNumber"] = item.PriceLevelNumber;
                    }

                    if (item.StoreExchangeStatus == null)
                    {
                        dr["StoreExchangeStatus"] = string.Empty;
                    }
                    else
                    {
                        dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    }

                    // The line identifiers are text fields with the usual null rule. An adjustment
                    // without a line exports empty LineListID and LineTxnLineID cells.
                    if (item.LineListID == null)
                    {
                        dr["LineListID"] = string.Empty;
                    }
                    else
                    {
                        dr["LineListID"] = item.LineListID;
                    }

                    if (item.LineTxnLineID == null)
                    {
                        dr["LineTxnLineID"] = string.Empty;
                    }
                    else
                    {
                        dr["LineTxnLineID"] = item.LineTxnLineID;
                    }
                    // The three Line price fields are held in decimal locals, so unlike the fields
                    // above they get no null test. Whatever value the record holds, including
                    // zero, is written to the cell. For example, a line with no recorded old cost
                    // exports 0 in LineOldCost, not empty text.
                    decimal newPrice = item.LineNewPrice;
                    dr["LineNewPrice"] = item.LineNewPrice;

                    decimal oldPrice = item.LineOldPrice;

                    dr["LineOldPrice"] = item.LineOldPrice;

                    decimal oldCost = item.LineOldCost;
                    dr["LineOldCost"] = item.LineOldCost;

                    // The row is added only after all 19 cells are set, keeping the collection's
                    // order.
                    dataTable.Rows.Add(dr);

                }
                i++;
            }
            // An empty collection still returns a table named "PriceAdjustment" with all 19
            // columns and no rows.
            dataTable.TableName = "PriceAdjustment";
            return dataTable;

        }

        /// <summary>
        /// Builds the "PriceDiscount" table with 21 columns and one row for each non-null discount
        /// record, in collection order. Each row combines the discount's header fields with one set
        /// of Line- fields (line list ID, line ID and unit of measure). An empty collection returns
        /// a named table with no rows, and a null collection makes the foreach throw.
        /// </summary>
        public DataTable CreatePOSPriceDiscountDataTable(POSPriceDiscountCollection qbPOSPriceDiscountListColl)
        {
            DataTable dataTable = new DataTable();

            dataTable.Columns.Add("TxnID");
            dataTable.Columns.Add("TimeCreated");
            dataTable.Columns.Add("TimeModified");
            dataTable.Columns.Add("StoreExchangeStatus");
            dataTable.Columns.Add("PriceDiscountName");
            dataTable.Columns.Add("PriceDiscountReason");
            dataTable.Columns.Add("Comments");
            dataTable.Columns.Add("Associate");
            dataTable.Columns.Add("LastAssociate");
            dataTable.Columns.Add("PriceDiscountType");
            dataTable.Columns.Add("IsInactive");
            // PriceDiscountPriceLevels takes up a single cell. Whatever the record holds for it is
            // stored as one value, not spread across several columns.
            dataTable.Columns.Add("PriceDiscountPriceLevels");
            dataTable.Columns.Add("PriceDiscountXValue");
            dataTable.Columns.Add("PriceDiscountYValue");
            dataTable.Columns.Add("IsApplicableOverXValue");
            dataTable.Columns.Add("StartDate");
            dataTable.Columns.Add("StopDate");
            dataTable.Columns.Add("ItemsCount");
            dataTable.Columns.Add("LineListID");
            dataTable.Columns.Add("LineTxnLineID");
            dataTable.Columns.Add("LineUnitOfMeasure");


            // Null entries are skipped, so each row maps to one non-null discount record and rows
            // follow the collection's order.
            foreach (POSPriceDiscountList item in qbPOSPriceDiscountListColl)
            {
                int i = 0;
                if (item != null)
                {
                    // The row is detached until Rows.Add, so a failure mid-copy never adds a
                    // partial row.
                    DataRow dr = dataTable.NewRow();
                    // This first block copies each property into its cell by name. The checks
                    // below rewrite the cells whose property is null as empty strings.
                    dr["TxnID"] = item.TxnID;
                    dr["TimeCreated"] = item.TimeCreated;
                    dr["TimeModified"] = item.TimeModified;
                    dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    dr["PriceDiscountName"] = item.PriceDiscountName;
                    dr["PriceDiscountReason"] = item.PriceDiscountReason;
                    dr["Comments"] = item.Comments;
                    dr["Associate"] = item.Associate;
                    dr["LastAssociate"] = item.LastAssociate;
                    dr["PriceDiscountType"] = item.PriceDiscountType;
                    dr["IsInactive"] = item.IsInactive;
                    dr["PriceDiscountPriceLevels"] = item.PriceDiscountPriceLevels;
                    dr["PriceDiscountXValue"] = item.PriceDiscountXValue;
                    dr["PriceDiscountYValue"] = item.PriceDiscountYValue;
                    dr["IsApplicableOverXValue"] = item.IsApplicableOverXValue;
                    dr["StartDate"] = item.StartDate;
                    dr["StopDate"] = item.StopDate;
                    dr["ItemsCount"] = item.ItemsCount;
                    dr["LineListID"] = item.LineListID;
                    dr["LineTxnLineID"] = item.LineTxnLineID;
                    dr["LineUnitOfMeasure"] = item.LineUnitOfMeasure;

                    // The same null rule as in the other two tables applies to all 21 fields. A
                    // null property leaves empty text in its cell, and a set value is written
                    // unchanged.
                    if (item.TxnID == null)
                    {
                        dr["TxnID"] = string.Empty;
                    }
                    else
                    {
                        dr["TxnID"] = item.TxnID;
                    }

                    if (item.TimeCreated == null)
                    {
                        dr["TimeCreated"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeCreated"] = item.TimeCreated;
                    }

                    if (item.TimeModified == null)
                    {
                        dr["TimeModified"] = string.Empty;
                    }
                    else
                    {
                        dr["TimeModified"] = item.TimeModified;
                    }

                    if (item.StoreExchangeStatus == null)
                    {
                        dr["StoreExchangeStatus"] = string.Empty;
                    }
                    else
                    {
                        dr["StoreExchangeStatus"] = item.StoreExchangeStatus;
                    }


                    // Name and reason are checked independently. A discount with a name but no
                    // reason exports the name and an empty reason cell.
                    if (item.PriceDiscountName == null)
                    {
                        dr["PriceDiscountName"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountName"] = item.PriceDiscountName;
                    }


                    if (item.PriceDiscountReason == null)
                    {
                        dr["PriceDiscountReason"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountReason"] = item.PriceDiscountReason;
                    }


                    if (item.Comments == null)
                    {
                        dr["Comments"] = string.Empty;
                    }
                    else
                    {
                        dr["Comments"] = item.Comments;
                    }

                    if (item.Associate == null)
                    {
                        dr["Associate"] = string.Empty;
                    }
                    else
                    {
                        dr["Associate"] = item.Associate;
                    }

                    // Associate and LastAssociate are separate columns, each with its own null
                    // check. One can be empty while the other is filled.
                    if (item.LastAssociate == null)
                    {
                        dr["LastAssociate"] = string.Empty;
                    }
                    else
                    {
                        dr["LastAssociate"] = item.LastAssociate;
                    }

                    // PriceDiscountType is copied as-is. The X and Y values further down are not
                    // interpreted according to it in this method.
                    if (item.PriceDiscountType == null)
                    {
                        dr["PriceDiscountType"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountType"] = item.PriceDiscountType;
                    }

                    // IsInactive is only copied. It does not filter rows, so inactive discounts
                    // are exported alongside active ones, and a null flag becomes empty text, not
                    // false.
                    if (item.IsInactive == null)
                    {
                        dr["IsInactive"] = string.Empty;
                    }
                    else
                    {
                        dr["IsInactive"] = item.IsInactive;
                    }

                    if (item.PriceDiscountPriceLevels == null)
                    {
                        dr["PriceDiscountPriceLevels"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountPriceLevels"] = item.PriceDiscountPriceLevels;
                    }

                    // The X and Y values are copied as separate cells with the usual null rule.
                    // Nothing here combines them with IsApplicableOverXValue or checks one against
                    // the other.
                    if (item.PriceDiscountXValue == null)
                    {
                        dr["PriceDiscountXValue"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountXValue"] = item.PriceDiscountXValue;
                    }

                    if (item.PriceDiscountYValue == null)
                    {
                        dr["PriceDiscountYValue"] = string.Empty;
                    }
                    else
                    {
                        dr["PriceDiscountYValue"] = item.PriceDiscountYValue;
                    }

                    if (item.IsApplicableOverXValue == null)
                    {
                        dr["IsApplicableOverXValue"] = string.Empty;
                    }
                    else
                    {
                        dr["IsApplicableOverXValue"] = item.IsApplicableOverXValue;
                    }

                    // A null StartDate or StopDate becomes empty text. The two dates are not
                    // compared, so a stop date earlier than the start date is exported as given.
                    if (item.StartDate == null)
                    {
                        dr["StartDate"] = string.Empty;
                    }
                    else
                    {
                        dr["StartDate"] = item.StartDate;
                    }

                    if (item.StopDate == null)
                    {
                        dr["StopDate"] = string.Empty;
                    }
                    else
                    {
                        dr["StopDate"] = item.StopDate;
                    }

                    // ItemsCount is copied from the record, not counted from the Line- fields in
                    // this row.
                    if (item.ItemsCount == null)
                    {
                        dr["ItemsCount"] = string.Empty;
                    }
                    else
                    {
                        dr["ItemsCount"] = item.ItemsCount;
                    }

                    // The line fields are text with the usual null rule. A discount with no line
                    // exports three empty Line- cells.
                    if (item.LineListID == null)
                    {
                        dr["LineListID"] = string.Empty;
                    }
                    else
                    {
                        dr["LineListID"] = item.LineListID;
                    }

                    if (item.LineTxnLineID == null)
                    {
                        dr["LineTxnLineID"] = string.Empty;
                    }
                    else
                    {
                        dr["LineTxnLineID"] = item.LineTxnLineID;
                    }

                    // This is the last field set before the row is attached. A column added to the
                    // schema above also needs its copy here, or its cell keeps only the value from
                    // the first block.
                    if (item.LineUnitOfMeasure == null)
                    {
                        dr["LineUnitOfMeasure"] = string.Empty;
                    }
                    else
                    {
                        dr["LineUnitOfMeasure"] = item.LineUnitOfMeasure;
                    }

                    // The row joins the table only after all 21 cells are set.
                    dataTable.Rows.Add(dr);

                }
                i++;
            }
            // An empty collection still returns a table named "PriceDiscount" with all 21 columns
            // and no rows.
            dataTable.TableName = "PriceDiscount";
            return dataTable;

        }

    }

}
