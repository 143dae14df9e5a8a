/*
 * Flattens point-of-sale sales orders and purchase orders into two DataTables of string columns.
 * Each order becomes one row per non-null transaction line ID, and the order's header values are
 * repeated on each of those rows. Each builder first sets its column layout and then walks the
 * collection one order at a time. For each line position it copies the header fields, copies them
 * again through null guards that turn a null into an empty string, and reads the line's item
 * fields using that same position. The two builders share no state, can be called in either order,
 * and each returns a new table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Windows.Forms;
using QBPOSStreams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region POS_SalesOrder

        /// <summary>
        /// Define API code for Sales Order DataTable (CreatePOSSalesOrderDataTable).
        /// CreatePOSSalesOrderDataTable() create a new Sales Order DataTable for POS export.
        /// </summary>
        /// <param name="qbPOSSalesOrderListColl"></param>
        /// <returns datatable="SalesOrdeDT">return the Sales Order DataTable</returns>
        public DataTable CreatePOSSalesOrderDataTable(POSSalesOrderCollection qbPOSSalesOrderListColl)
        {
            // The table gets 66 columns in three groups: 23 order header columns, 15 shipping
            // columns, and 28 line item columns. Columns.Add with only a name creates a column of
            // type string, so every value assigned later is stored in a string column. A new table
            // is built on each call, so no rows carry over between calls.
            DataTable SalesOrdeDT = new DataTable();
            // Column names here must match the indexer keys used on the DataRow further down,
            // letter for letter. A key with no matching column makes the row indexer throw at the
            // moment of assignment, and that aborts the whole export.
            SalesOrdeDT.Columns.Add("TxnID");
            SalesOrdeDT.Columns.Add("TimeCreated");
            SalesOrdeDT.Columns.Add("TimeModified");
            SalesOrdeDT.Columns.Add("Associate");
            SalesOrdeDT.Columns.Add("Cashier");
            SalesOrdeDT.Columns.Add("CustomerListID");
            SalesOrdeDT.Columns.Add("DepositBalance");
            SalesOrdeDT.Columns.Add("Discount");
            SalesOrdeDT.Columns.Add("DiscountPercent");
            SalesOrdeDT.Columns.Add("Instructions");
            SalesOrdeDT.Columns.Add("ItemsCount");
            SalesOrdeDT.Columns.Add("PriceLevelNumber");
            SalesOrdeDT.Columns.Add("PromoCode");
            SalesOrdeDT.Columns.Add("Qty");
            SalesOrdeDT.Columns.Add("SalesOrderNumber");
            SalesOrdeDT.Columns.Add("SalesOrderStatusDesc");
            SalesOrdeDT.Columns.Add("SalesOrderType");
            SalesOrdeDT.Columns.Add("Subtotal");
            SalesOrdeDT.Columns.Add("TaxAmount");
            SalesOrdeDT.Columns.Add("TaxCategory");
            SalesOrdeDT.Columns.Add("TaxPercentage");
            SalesOrdeDT.Columns.Add("Total");
            SalesOrdeDT.Columns.Add("TxnDate");
            //New Added For Shipinh
            SalesOrdeDT.Columns.Add("ShipAddressName");
            // The shipping columns sit between the header columns and the item columns. Each one
            // is filled from a property of the same name on the order, so changing a name here
            // also means changing the matching row assignment and its null guard.
            SalesOrdeDT.Columns.Add("ShipCity");
            SalesOrdeDT.Columns.Add("ShipCompanyName");
            SalesOrdeDT.Columns.Add("ShipCountry");
            SalesOrdeDT.Columns.Add("ShipFullName");
            SalesOrdeDT.Columns.Add("ShipPhone");
            SalesOrdeDT.Columns.Add("ShipPhone2");
            SalesOrdeDT.Columns.Add("ShipPhone3");
            SalesOrdeDT.Columns.Add("ShipPhone4");
            SalesOrdeDT.Columns.Add("ShipPostalCode");
            SalesOrdeDT.Columns.Add("ShipBy");
            SalesOrdeDT.Columns.Add("Shipping");
            SalesOrdeDT.Columns.Add("ShipState");
            SalesOrdeDT.Columns.Add("ShipStreet");
            SalesOrdeDT.Columns.Add("ShipStreet2");
            // From SalesListID onward the columns describe a single line item. Most item names
            // carry a Sales prefix, which keeps them distinct from header columns such as
            // Discount, Qty and TaxAmount. That matters because DataColumnCollection.Add throws
            // DuplicateNameException when a name is already in the table.
            SalesOrdeDT.Columns.Add("SalesListID");
            SalesOrdeDT.Columns.Add("SalesALU");
            SalesOrdeDT.Columns.Add("SalesAssociate");
            SalesOrdeDT.Columns.Add("SalesAttribute");
            SalesOrdeDT.Columns.Add("SalesCommission");
            SalesOrdeDT.Columns.Add("SalesDesc1");
            SalesOrdeDT.Columns.Add("SalesDesc2");
            SalesOrdeDT.Columns.Add("SalesDiscount");
            SalesOrdeDT.Columns.Add("SalesDiscountPercent");
            SalesOrdeDT.Columns.Add("SalesDiscountType");
            SalesOrdeDT.Columns.Add("SalesDiscountSource");
            SalesOrdeDT.Columns.Add("SalesExtendedPrice");
            SalesOrdeDT.Columns.Add("SalesExtendedTax");
            SalesOrdeDT.Columns.Add("SalesItemNumber");
            SalesOrdeDT.Columns.Add("SalesNumberOfBaseUnits");
            SalesOrdeDT.Columns.Add("SalesPrice");
            SalesOrdeDT.Columns.Add("SalesPriceLevelNumber");
            SalesOrdeDT.Columns.Add("SalesQty");
            SalesOrdeDT.Columns.Add("SalesQtySold");
            SalesOrdeDT.Columns.Add("SalesSerialNumber");
            SalesOrdeDT.Columns.Add("SalesSize");
            SalesOrdeDT.Columns.Add("SalesTaxAmount");
            SalesOrdeDT.Columns.Add("SalesTaxCode");
            SalesOrdeDT.Columns.Add("SalesTaxPercentage");
            SalesOrdeDT.Columns.Add("SalesUnitOfMeasure");
            SalesOrdeDT.Columns.Add("SalesUPC");
            SalesOrdeDT.Columns.Add("SalesManufacturer");
            SalesOrdeDT.Columns.Add("SalesWeight");

            // Each order in the collection can add zero or more rows, and rows are appended in
            // collection order and then line order. An empty collection yields a table with the
            // full column layout and no rows.
            foreach (POSSalesOrderList qbSalesOrderRet in qbPOSSalesOrderListColl)
            {
                // Populate Line Items
                int i = 0;
                // The loop runs once per entry in TxnLineID. The order's TxnLineID must not be
                // null, because reading Length on a null reference throws NullReferenceException.
                // An empty TxnLineID produces no rows for that order. Inside the loop, i starts at
                // 0 and goes up by one on every pass, so it always equals j, and i is the index
                // used for all lookups below.
                for (int j = 0; j < qbSalesOrderRet.TxnLineID.Length; j++)
                {
                    // A null line ID produces no row, but i still advances at the bottom of the
                    // loop. Later positions therefore keep their own index. Example: TxnLineID =
                    // {a, null, c} gives two rows, read at positions 0 and 2, and the item values
                    // for the second row come from SalesOrderItemDetails[2].
                    if (qbSalesOrderRet.TxnLineID[i] == null)
                    {
                    }
                    else
                    {
                        // NewRow returns a row that follows the table's layout but is not yet part
                        // of the table. It joins the table only when Rows.Add runs after all the
                        // columns have been set, so a throw partway through leaves the table
                        // without this row.
                        DataRow dr = SalesOrdeDT.NewRow();
                        // These direct copies set every header and shipping column straight from
                        // the order. The null-guarded block that follows assigns the same columns
                        // again, so the final stored value is whatever the guard writes.
                        dr["TxnID"] = qbSalesOrderRet.TxnID;
                        dr["TimeCreated"] = qbSalesOrderRet.TimeCreated;
                        dr["TimeModified"] = qbSalesOrderRet.TimeModified;
                        dr["Associate"] = qbSalesOrderRet.Associate;
                        dr["Cashier"] = qbSalesOrderRet.Cashier;
                        dr["CustomerListID"] = qbSalesOrderRet.CustomerListID;
                        dr["DepositBalance"] = qbSalesOrderRet.DepositBalance;
                        dr["Discount"] = qbSalesOrderRet.Discount;
                        dr["DiscountPercent"] = qbSalesOrderRet.DiscountPercent;
                        dr["Instructions"] = qbSalesOrderRet.Instructions;
                        dr["ItemsCount"] = qbSalesOrderRet.ItemsCount;
                        dr["PriceLevelNumber"] = qbSalesOrderRet.PriceLevelNumber;
                        dr["PromoCode"] = qbSalesOrderRet.PromoCode;
                        dr["Qty"] = qbSalesOrderRet.Qty;
                        dr["SalesOrderNumber"] = qbSalesOrderRet.SalesOrderNumber;
                        dr["SalesOrderStatusDesc"] = qbSalesOrderRet.SalesOrderStatusDesc;
                        dr["SalesOrderType"] = qbSalesOrderRet.SalesOrderType;
                        dr["Subtotal"] = qbSalesOrderRet.Subtotal;
                        dr["TaxAmount"] = qbSalesOrderRet.TaxAmount;
                        dr["TaxCategory"] = qbSalesOrderRet.TaxCategory;
                        dr["TaxPercentage"] = qbSalesOrderRet.TaxPercentage;
                        dr["Total"] = qbSalesOrderRet.Total;
                        dr["TxnDate"] = qbSalesOrderRet.TxnDate;

                        //New Added For Shiping
                        dr["ShipAddressName"] = qbSalesOrderRet.ShipAddressName;
                        dr["ShipCity"] = qbSalesOrderRet.ShipCity;
                        dr["ShipCompanyName"] = qbSalesOrderRet.ShipCompanyName;
                        dr["ShipCountry"] = qbSalesOrderRet.ShipCountry;
                        dr["ShipFullName"] = qbSalesOrderRet.ShipFullName;
                        dr["ShipPhone"] = qbSalesOrderRet.ShipPhone;
                        dr["ShipPhone2"] = qbSalesOrderRet.ShipPhone2;
                        dr["ShipPhone3"] = qbSalesOrderRet.ShipPhone3;
                        dr["ShipPhone4"] = qbSalesOrderRet.ShipPhone4;
                        dr["ShipPostalCode"] = qbSalesOrderRet.ShipPostalCode;
                        dr["ShipBy"] = qbSalesOrderRet.ShipBy;
                        dr["Shipping"] = qbSalesOrderRet.Shipping;
                        dr["ShipState"] = qbSalesOrderRet.ShipState;
                        dr["ShipStreet"] = qbSalesOrderRet.ShipStreet;
                        dr["ShipStreet2"] = qbSalesOrderRet.ShipStreet2;


                        // The guard pattern, repeated for each header and shipping column, writes
                        // the source value when it is not null and string.Empty when it is. The
                        // result is that no header or shipping cell of a sales order row is left
                        // holding null. For example, an order with no PromoCode gets an empty
                        // PromoCode cell on each of its rows.
                        if (qbSalesOrderRet.TxnID == null)
                        {
                            dr["TxnID"] = string.Empty;
                        }
                        else
                        {
                            dr["TxnID"] = qbSalesOrderRet.TxnID;
                        }

                        if (qbSalesOrderRet.TimeCreated == null)
                        {
                            dr["TimeCreated"] = string.Empty;
                        }
                        else
                        {
                            dr["TimeCreated"] = qbSalesOrderRet.TimeCreated;
                        }

                        if (qbSalesOrderRet.TimeModified == null)
                        {
                            dr["TimeModified"] = string.Empty;
                        }
                        else
                        {
                            dr["TimeModified"] = qbSalesOrderRet.TimeModified;
                        }

                        if (qbSalesOrderRet.Associate == null)
                        {
                            dr["Associate"] = string.Empty;
                        }
                        else
                        {
                            dr["Associate"] = qbSalesOrderRet.Associate;
                        }
                        if (qbSalesOrderRet.Cashier == null)
                        {
                            dr["Cashier"] = string.Empty;
                        }
                        else
                        {
                            dr["Cashier"] = qbSalesOrderRet.Cashier;
                        }
                        if (qbSalesOrderRet.CustomerListID == null)
                        {
                            dr["CustomerListID"] = string.Empty;
                        }
                        else
                        {
                            dr["CustomerListID"] = qbSalesOrderRet.CustomerListID;
                        }
                        // DepositBalance, Discount and the other amount fields use the same
                        // equality-to-null test as the text fields. For these the empty string
                        // stands in for a missing amount, so readers of the table must accept both
                        // numeric text and empty text in these columns.
                        if (qbSalesOrderRet.DepositBalance == null)
                        {
                            dr["DepositBalance"] = string.Empty;
                        }
                        else
                        {
                            dr["DepositBalance"] = qbSalesOrderRet.DepositBalance;
                        }
                        if (qbSalesOrderRet.Discount == null)
                        {
                            dr["Discount"] = string.Empty;
                        }
                        else
                        {
                            dr["Discount"] = qbSalesOrderRet.Discount;
                        }
                        if (qbSalesOrderRet.DiscountPercent == null)
                        {
                            dr["DiscountPercent"] = string.Empty;
                        }
                        else
                        {
                            dr["DiscountPercent"] = qbSalesOrderRet.DiscountPercent;
                        }

                        if (qbSalesOrderRet.Instructions == null)
                        {
                            dr["Instructions"] = string.Empty;
                        }
                        else
                        {
                            dr["Instructions"] = qbSalesOrderRet.Instructions;
                        }
                        if (qbSalesOrderRet.ItemsCount == null)
                        {
                            dr["ItemsCount"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemsCount"] = qbSalesOrderRet.ItemsCount;
                        }
                        if (qbSalesOrderRet.PriceLevelNumber == null)
                        {
                            dr["PriceLevelNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["PriceLevelNumber"] = qbSalesOrderRet.PriceLevelNumber;
                        }
                        if (qbSalesOrderRet.PromoCode == null)
                        {
                            dr["PromoCode"] = string.Empty;
                        }
                        else
                        {
                            dr["PromoCode"] = qbSalesOrderRet.PromoCode;
                        }
                        if (qbSalesOrderRet.Qty == null)
                        {
                            dr["Qty"] = string.Empty;
                        }
                        else
                        {
                            dr["Qty"] = qbSalesOrderRet.Qty;
                        }
                        if (qbSalesOrderRet.SalesOrderNumber == null)
                        {
                            dr["SalesOrderNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesOrderNumber"] = qbSalesOrderRet.SalesOrderNumber;
                        }
                        if (qbSalesOrderRet.SalesOrderStatusDesc == null)
                        {
                            dr["SalesOrderStatusDesc"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesOrderStatusDesc"] = qbSalesOrderRet.SalesOrderStatusDesc;
                        }
                        if (qbSalesOrderRet.SalesOrderType == null)
                        {
                            dr["SalesOrderType"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesOrderType"] = qbSalesOrderRet.SalesOrderType;
                        }
                        if (qbSalesOrderRet.Subtotal == null)
                        {
                            dr["Subtotal"] = string.Empty;
                        }
                        else
                        {
                            dr["Subtotal"] = qbSalesOrderRet.Subtotal;
                        }
                        if (qbSalesOrderRet.TaxAmount == null)
                        {
                            dr["TaxAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["TaxAmount"] = qbSalesOrderRet.TaxAmount;
                        }
                        if (qbSalesOrderRet.TaxCategory == null)
                        {
                            dr["TaxCategory"] = string.Empty;
                        }
                        else
                        {
                            dr["TaxCategory"] = qbSalesOrderRet.TaxCategory;
                        }
                        if (qbSalesOrderRet.TaxPercentage == null)
                        {
                            dr["TaxPercentage"] = string.Empty;
                        }
                        else
                        {
                            dr["TaxPercentage"] = qbSalesOrderRet.TaxPercentage;
                        }
                        if (qbSalesOrderRet.Total == null)
                        {
                            dr["Total"] = string.Empty;
                        }
                        else
                        {
                            dr["Total"] = qbSalesOrderRet.Total;
                        }
                        if (qbSalesOrderRet.TxnDate == null)
                        {
                            dr["TxnDate"] = string.Empty;
                        }
                        else
                        {
                            dr["TxnDate"] = qbSalesOrderRet.TxnDate;
                        }

                        //For Shipping
                        if (qbSalesOrderRet.ShipAddressName == null)
                        {
                            dr["ShipAddressName"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipAddressName"] = qbSalesOrderRet.ShipAddressName;
                        }

                        // The remaining shipping fields follow the same rule as the header. Each
                        // one goes in as-is when present and as an empty string when null, and
                        // every row of one order carries the same shipping values.
                        if (qbSalesOrderRet.ShipCity == null)
                        {
                            dr["ShipCity"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipCity"] = qbSalesOrderRet.ShipCity;
                        }
                        if (qbSalesOrderRet.ShipCompanyName == null)
                        {
                            dr["ShipCompanyName"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipCompanyName"] = qbSalesOrderRet.ShipCompanyName;
                        }
                        if (qbSalesOrderRet.ShipCountry == null)
                        {
                            dr["ShipCountry"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipCountry"] = qbSalesOrderRet.ShipCountry;
                        }
                        if (qbSalesOrderRet.ShipFullName == null)
                        {
                            dr["ShipFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipFullName"] = qbSalesOrderRet.ShipFullName;
                        }
                        if (qbSalesOrderRet.ShipPhone == null)
                        {
                            dr["ShipPhone"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipPhone"] = qbSalesOrderRet.ShipPhone;
                        }
                        if (qbSalesOrderRet.ShipPhone2 == null)
                        {
                            dr["ShipPhone2"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipPhone2"] = qbSalesOrderRet.ShipPhone2;
                        }
                        if (qbSalesOrderRet.ShipPhone3 == null)
                        {
                            dr["ShipPhone3"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipPhone3"] = qbSalesOrderRet.ShipPhone3;
                        }
                        if (qbSalesOrderRet.ShipPhone4 == null)
                        {
                            dr["ShipPhone4"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipPhone4"] = qbSalesOrderRet.ShipPhone4;
                        }
                        if (qbSalesOrderRet.ShipPostalCode == null)
                        {
                            dr["ShipPostalCode"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipPostalCode"] = qbSalesOrderRet.ShipPostalCode;
                        }
                        if (qbSalesOrderRet.ShipBy == null)
                        {
                            dr["ShipBy"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipBy"] = qbSalesOrderRet.ShipBy;
                        }
                        if (qbSalesOrderRet.Shipping == null)
                        {
                            dr["Shipping"] = string.Empty;
                        }
                        else
                        {
                            dr["Shipping"] = qbSalesOrderRet.Shipping;
                        }
                        if (qbSalesOrderRet.ShipState == null)
                        {
                            dr["ShipState"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipState"] = qbSalesOrderRet.ShipState;
                        }
                        if (qbSalesOrderRet.ShipStreet == null)
                        {
                            dr["ShipStreet"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipStreet"] = qbSalesOrderRet.ShipStreet;
                        }
                        if (qbSalesOrderRet.ShipStreet2 == null)
                        {
                            dr["ShipStreet2"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipStreet2"] = qbSalesOrderRet.ShipStreet2;
                        }
                        //End For Shiping
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].ListID[i] == null)
                        {
                            dr["SalesListID"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesListID"] = qbSalesOrderRet.SalesOrderItemDetails[i].ListID[i];
                        }
                        // Item values, like the ListID test before this one, are read as
                        // SalesOrderItemDetails[i].Field[i]. The line position selects the detail
                        // entry, and the same position then selects the element inside that
                        // entry's field array. The order therefore needs at least i+1 detail
                        // entries, and each field array in entry i needs at least i+1 elements.
                        // Otherwise the lookup throws an out-of-range exception. Example: at i = 1
                        // the value comes from SalesOrderItemDetails[1].SalesALU[1].
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesALU[i] == null)
                        {
                            dr["SalesALU"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesALU"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesALU[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesAssociate[i] == null)
                        {
                            dr["SalesAssociate"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesAssociate"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesAssociate[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesAttribute[i] == null)
                        {
                            dr["SalesAttribute"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesAttribute"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesAttribute[i];
                        }
                        // Commission is tested with HasValue rather than compared to null, which
                        // means these field arrays hold nullable value types. The same test is
                        // used for Discount, ExtendedPrice, ExtendedTax, Price and TaxAmount. A
                        // missing value becomes an empty string; a present value is stored as the
                        // nullable itself and ends up in a string column.
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesCommission[i].HasValue)
                        {
                            dr["SalesCommission"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesCommission"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesCommission[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesDesc1[i] == null)
                        {
                            dr["SalesDesc1"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDesc1"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDesc1[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesDesc2[i] == null)
                        {
                            dr["SalesDesc2"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDesc2"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDesc2[i];
                        }
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscount[i].HasValue)
                        {
                            dr["SalesDiscount"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDiscount"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscount[i];
                        }
                        // DiscountPercent is tested by comparing to null, while the SalesDiscount
                        // field just above uses HasValue. Either form leaves an empty cell when
                        // the element holds no value, so the row shape is the same.
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountPercent[i] == null)
                        {
                            dr["SalesDiscountPercent"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDiscountPercent"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountPercent[i];
                        }

                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountType[i] == null)
                        {
                            dr["SalesDiscountType"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDiscountType"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountType[i];
                        }

                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountSource[i] == null)
                        {
                            dr["SalesDiscountSource"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesDiscountSource"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesDiscountSource[i];
                        }

                        // Extended price and extended tax are copied as they are, not recomputed
                        // from price, quantity or tax percentage. A missing value stays empty even
                        // when the other line fields are present.
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesExtendedPrice[i].HasValue)
                        {
                            dr["SalesExtendedPrice"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesExtendedPrice"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesExtendedPrice[i];
                        }
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesExtendedTax[i].HasValue)
                        {
                            dr["SalesExtendedTax"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesExtendedTax"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesExtendedTax[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesItemNumber[i] == null)
                        {
                            dr["SalesItemNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesItemNumber"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesItemNumber[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesNumberOfBaseUnits[i] == null)
                        {
                            dr["SalesNumberOfBaseUnits"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesNumberOfBaseUnits"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesNumberOfBaseUnits[i];
                        }
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesPrice[i].HasValue)
                        {
                            dr["SalesPrice"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesPrice"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesPrice[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesPriceLevelNumber[i] == null)
                        {
                            dr["SalesPriceLevelNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesPriceLevelNumber"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesPriceLevelNumber[i];
                        }
                        // SalesQty and SalesQtySold are separate columns filled from separate
                        // arrays of the same detail entry. Both are read at index i, and each can
                        // be empty on its own when its element is null.
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesQty[i] == null)
                        {
                            dr["SalesQty"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesQty"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesQty[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesQtySold[i] == null)
                        {
                            dr["SalesQtySold"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesQtySold"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesQtySold[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesSerialNumber[i] == null)
                        {
                            dr["SalesSerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesSerialNumber"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesSerialNumber[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesSize[i] == null)
                        {
                            dr["SalesSize"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesSize"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesSize[i];
                        }
                        if (!qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxAmount[i].HasValue)
                        {
                            dr["SalesTaxAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesTaxAmount"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxAmount[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxCode[i] == null)
                        {
                            dr["SalesTaxCode"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesTaxCode"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxCode[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxPercentage[i] == null)
                        {
                            dr["SalesTaxPercentage"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesTaxPercentage"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesTaxPercentage[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesUnitOfMeasure[i] == null)
                        {
                            dr["SalesUnitOfMeasure"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesUnitOfMeasure"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesUnitOfMeasure[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesUPC[i] == null)
                        {
                            dr["SalesUPC"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesUPC"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesUPC[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesManufacturer[i] == null)
                        {
                            dr["SalesManufacturer"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesManufacturer"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesManufacturer[i];
                        }
                        if (qbSalesOrderRet.SalesOrderItemDetails[i].SalesWeight[i] == null)
                        {
                            dr["SalesWeight"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesWeight"] = qbSalesOrderRet.SalesOrderItemDetails[i].SalesWeight[i];
                        }
                        // The row is added only after all 66 columns have been assigned, so every
                        // row in the table is complete. Rows are added in the order the loops
                        // visit them, grouped by order.
                        SalesOrdeDT.Rows.Add(dr);
                    }

                    // The increment sits outside the null check, so skipped lines still move the
                    // index forward. Moving it into the else branch would shift every later line
                    // onto the wrong detail entry.
                    i++;
                }
            }
            // The name is applied once, after filling, and an empty result is named too. Each call
            // returns its own table, so renaming one result does not affect another.
            SalesOrdeDT.TableName = "SalesOrder";
            return SalesOrdeDT;
        }

        #endregion

        #region POS_PurchaseOrder

        /// <summary>
        /// Define API code for Purchase Order DataTable (CreatePOSPurchaseOrderDataTable).
        /// CreatePOSPurchaseOrderDataTable() create a new Purchase Order DataTable for POS export.
        /// </summary>
        /// <param name="QPurchaseOrderListColl"></param>
        /// <returns datatable="PurchaseOrderDT">return the Purchase Order DataTable</returns>
        public DataTable CreatePOSPurchaseOrderDataTable(POSPurchaseOrderCollection QPurchaseOrderListColl)
        {
            // The purchase order table has 42 columns: 28 order header columns followed by 14 line
            // item columns, all of type string through Columns.Add with a name. Unlike the sales
            // order table, the item columns here carry no prefix.
            DataTable PurchaseOrderDT = new DataTable();
            PurchaseOrderDT.Columns.Add("TxnID");
            PurchaseOrderDT.Columns.Add("Associate");
            PurchaseOrderDT.Columns.Add("CancelDate");
            PurchaseOrderDT.Columns.Add("CompanyName");
            PurchaseOrderDT.Columns.Add("Discount");
            PurchaseOrderDT.Columns.Add("DiscountPercent");
            PurchaseOrderDT.Columns.Add("Fee");
            PurchaseOrderDT.Columns.Add("Instructions");
            PurchaseOrderDT.Columns.Add("ItemsCount");
            PurchaseOrderDT.Columns.Add("PurchaseOrderNumber");
            PurchaseOrderDT.Columns.Add("PurchaseOrderStatusDesc");
            PurchaseOrderDT.Columns.Add("QtyDue");
            PurchaseOrderDT.Columns.Add("QtyOrdered");
            PurchaseOrderDT.Columns.Add("QtyReceived");
            PurchaseOrderDT.Columns.Add("SalesOrderNumber");
            PurchaseOrderDT.Columns.Add("ShipToStoreNumber");
            PurchaseOrderDT.Columns.Add("StartShipDate");
            PurchaseOrderDT.Columns.Add("StoreNumber");
            PurchaseOrderDT.Columns.Add("Subtotal");
            PurchaseOrderDT.Columns.Add("Terms");
            PurchaseOrderDT.Columns.Add("TermsDiscount");
            PurchaseOrderDT.Columns.Add("TermsDiscountDays");
            PurchaseOrderDT.Columns.Add("TermsNetDays");
            PurchaseOrderDT.Columns.Add("Total");
            PurchaseOrderDT.Columns.Add("TxnDate");
            PurchaseOrderDT.Columns.Add("UnfilledPercent");
            PurchaseOrderDT.Columns.Add("VendorCode");
            PurchaseOrderDT.Columns.Add("VendorListID");

            // Item column names here must not repeat a header name, because Add would throw
            // DuplicateNameException. For that reason the line's received quantity is kept apart
            // from the header QtyReceived column under the name LineQtyReceived.
            PurchaseOrderDT.Columns.Add("ListID");
            PurchaseOrderDT.Columns.Add("ALU");
            PurchaseOrderDT.Columns.Add("Attribute");
            PurchaseOrderDT.Columns.Add("Cost");
            PurchaseOrderDT.Columns.Add("Desc1");
            PurchaseOrderDT.Columns.Add("Desc2");
            PurchaseOrderDT.Columns.Add("ExtendedCost");
            PurchaseOrderDT.Columns.Add("NumberOfBaseUnits");
            PurchaseOrderDT.Columns.Add("ItemNumber");
            PurchaseOrderDT.Columns.Add("Qty");
            PurchaseOrderDT.Columns.Add("LineQtyReceived");
            PurchaseOrderDT.Columns.Add("Size");
            PurchaseOrderDT.Columns.Add("UnitOfMeasure");
            PurchaseOrderDT.Columns.Add("UPC");

            // Purchase orders are expanded the same way as sales orders. Each order adds one row
            // per non-null entry in TxnLineID, with the header values repeated on each of those
            // rows.
            foreach (POSPurchaseOrderList qbPOSPurchaseOrderRet in QPurchaseOrderListColl)
            {
                // Here too, i is reset for each order and tracks j exactly, and it is the index
                // used for every lookup. An order whose TxnLineID is null throws
                // NullReferenceException when its Length is read, and an empty TxnLineID
                // contributes no rows.
                int i = 0;
                for (int j = 0; j < qbPOSPurchaseOrderRet.TxnLineID.Length; j++)
                {
                    // A null line ID is skipped without adding a row, but i still advances at the
                    // bottom of the loop. Example: with line IDs {x, null}, only position 0
                    // produces a row.
                    if (qbPOSPurchaseOrderRet.TxnLineID[i] == null)
                    {
                    }
                    else
                    {
                        // The new row takes its layout from the purchase order table and is added
                        // only after its cells are assigned.
                        DataRow dr = PurchaseOrderDT.NewRow();
                        // These direct copies give all 28 header columns a first value from the
                        // order. Only some of them are assigned again through the null guards
                        // below.
                        dr["TxnID"] = qbPOSPurchaseOrderRet.TxnID;
                        dr["Associate"] = qbPOSPurchaseOrderRet.Associate;
                        dr["CancelDate"] = qbPOSPurchaseOrderRet.CancelDate;
                        dr["CompanyName"] = qbPOSPurchaseOrderRet.CompanyName;
                        dr["Discount"] = qbPOSPurchaseOrderRet.Discount;
                        dr["DiscountPercent"] = qbPOSPurchaseOrderRet.DiscountPercent;
                        dr["Fee"] = qbPOSPurchaseOrderRet.Fee;
                        dr["Instructions"] = qbPOSPurchaseOrderRet.Instructions;
                        dr["ItemsCount"] = qbPOSPurchaseOrderRet.ItemsCount;
                        dr["PurchaseOrderNumber"] = qbPOSPurchaseOrderRet.PurchaseOrderNumber;
                        dr["PurchaseOrderStatusDesc"] = qbPOSPurchaseOrderRet.PurchaseOrderStatusDesc;
                        dr["QtyDue"] = qbPOSPurchaseOrderRet.QtyDue;
                        dr["QtyOrdered"] = qbPOSPurchaseOrderRet.QtyOrdered;
                        dr["QtyReceived"] = qbPOSPurchaseOrderRet.QtyReceived;
                        dr["SalesOrderNumber"] = qbPOSPurchaseOrderRet.SalesOrderNumber;
                        dr["ShipToStoreNumber"] = qbPOSPurchaseOrderRet.ShipToStoreNumber;
                        dr["StartShipDate"] = qbPOSPurchaseOrderRet.StartShipDate;
                        dr["StoreNumber"] = qbPOSPurchaseOrderRet.StoreNumber;
                        dr["Subtotal"] = qbPOSPurchaseOrderRet.Subtotal;
                        dr["Terms"] = qbPOSPurchaseOrderRet.Terms;
                        dr["TermsDiscount"] = qbPOSPurchaseOrderRet.TermsDiscount;
                        dr["TermsDiscountDays"] = qbPOSPurchaseOrderRet.TermsDiscountDays;
                        dr["TermsNetDays"] = qbPOSPurchaseOrderRet.TermsNetDays;
                        dr["Total"] = qbPOSPurchaseOrderRet.Total;
                        dr["TxnDate"] = qbPOSPurchaseOrderRet.TxnDate;
                        dr["UnfilledPercent"] = qbPOSPurchaseOrderRet.UnfilledPercent;
                        dr["VendorCode"] = qbPOSPurchaseOrderRet.VendorCode;
                        dr["VendorListID"] = qbPOSPurchaseOrderRet.VendorListID;

                        // Twelve header columns are null-guarded: TxnID, Associate, CancelDate,
                        // Discount, DiscountPercent, ItemsCount, PurchaseOrderNumber, QtyOrdered,
                        // SalesOrderNumber, ShipToStoreNumber, Subtotal and Total. The other
                        // sixteen, such as CompanyName, Terms, TxnDate, VendorCode and
                        // VendorListID, keep the value from the direct copy above. A guarded
                        // column becomes string.Empty when its source is null.
                        if (qbPOSPurchaseOrderRet.TxnID == null)
                        {
                            dr["TxnID"] = string.Empty;
                        }
                        else
                        {
                            dr["TxnID"] = qbPOSPurchaseOrderRet.TxnID;
                        }
                        if (qbPOSPurchaseOrderRet.Associate == null)
                        {
                            dr["Associate"] = string.Empty;
                        }
                        else
                        {
                            dr["Associate"] = qbPOSPurchaseOrderRet.Associate;
                        }
                        if (qbPOSPurchaseOrderRet.CancelDate == null)
                        {
                            dr["CancelDate"] = string.Empty;
                        }
                        else
                        {
                            dr["CancelDate"] = qbPOSPurchaseOrderRet.CancelDate;
                        }
                        if (qbPOSPurchaseOrderRet.Discount == null)
                        {
                            dr["Discount"] = string.Empty;
                        }
                        else
                        {
                            dr["Discount"] = qbPOSPurchaseOrderRet.Discount;
                        }
                        if (qbPOSPurchaseOrderRet.DiscountPercent == null)
                        {
                            dr["DiscountPercent"] = string.Empty;
                        }
                        else
                        {
                            dr["DiscountPercent"] = qbPOSPurchaseOrderRet.DiscountPercent;
                        }
                        if (qbPOSPurchaseOrderRet.ItemsCount == null)
                        {
                            dr["ItemsCount"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemsCount"] = qbPOSPurchaseOrderRet.ItemsCount;
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderNumber == null)
                        {
                            dr["PurchaseOrderNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["PurchaseOrderNumber"] = qbPOSPurchaseOrderRet.PurchaseOrderNumber;
                        }

                        // QtyOrdered is guarded here, but QtyDue and QtyReceived rely only on the
                        // direct copy. The three quantity columns can therefore come out
                        // differently when their source values are missing.
                        if (qbPOSPurchaseOrderRet.QtyOrdered == null)
                        {
                            dr["QtyOrdered"] = string.Empty;
                        }
                        else
                        {
                            dr["QtyOrdered"] = qbPOSPurchaseOrderRet.QtyOrdered;
                        }
                        if (qbPOSPurchaseOrderRet.SalesOrderNumber == null)
                        {
                            dr["SalesOrderNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SalesOrderNumber"] = qbPOSPurchaseOrderRet.SalesOrderNumber;
                        }
                        if (qbPOSPurchaseOrderRet.ShipToStoreNumber == null)
                        {
                            dr["ShipToStoreNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ShipToStoreNumber"] = qbPOSPurchaseOrderRet.ShipToStoreNumber;
                        }

                        if (qbPOSPurchaseOrderRet.Subtotal == null)
                        {
                            dr["Subtotal"] = string.Empty;
                        }
                        else
                        {
                            dr["Subtotal"] = qbPOSPurchaseOrderRet.Subtotal;
                        }
                        if (qbPOSPurchaseOrderRet.Total == null)
                        {
                            dr["Total"] = string.Empty;
                        }
                        else
                        {
                            dr["Total"] = qbPOSPurchaseOrderRet.Total;
                        }

                        // Line values are read as PurchaseOrderItemDetails[i].Field[i], with one
                        // index for both the detail entry and the element within it. The order
                        // needs at least i+1 detail entries, and each field array in entry i needs
                        // at least i+1 elements, or the lookup throws an out-of-range exception.
                        // Example: at i = 2, ALU comes from PurchaseOrderItemDetails[2].ALU[2].
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ListID[i] == null)
                        {
                            dr["ListID"] = string.Empty;
                        }
                        else
                        {
                            dr["ListID"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ListID[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ALU[i] == null)
                        {
                            dr["ALU"] = string.Empty;
                        }
                        else
                        {
                            dr["ALU"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ALU[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Attribute[i] == null)
                        {
                            dr["Attribute"] = string.Empty;
                        }
                        else
                        {
                            dr["Attribute"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Attribute[i];
                        }
                        // Cost uses HasValue because its array holds nullable values, and
                        // ExtendedCost is handled the same way below. A missing cost becomes an
                        // empty string; a present one is stored in the string column.
                        if (!qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Cost[i].HasValue)
                        {
                            dr["Cost"] = string.Empty;
                        }
                        else
                        {
                            dr["Cost"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Cost[i];
                        }

                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Desc1[i] == null)
                        {
                            dr["Desc1"] = string.Empty;
                        }
                        else
                        {
                            dr["Desc1"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Desc1[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Desc2[i] == null)
                        {
                            dr["Desc2"] = string.Empty;
                        }
                        else
                        {
                            dr["Desc2"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Desc2[i];
                        }

                        // Extended cost is copied from its own array, not worked out from Cost and
                        // Qty. The two columns can therefore disagree or be empty on their own.
                        if (!qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ExtendedCost[i].HasValue)
                        {
                            dr["ExtendedCost"] = string.Empty;
                        }
                        else
                        {
                            dr["ExtendedCost"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ExtendedCost[i];
                        }

                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].NumberOfBaseUnits[i] == null)
                        {
                            dr["NumberOfBaseUnits"] = string.Empty;
                        }
                        else
                        {
                            dr["NumberOfBaseUnits"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].NumberOfBaseUnits[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ItemNumber[i] == null)
                        {
                            dr["ItemNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemNumber"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].ItemNumber[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Qty[i] == null)
                        {
                            dr["Qty"] = string.Empty;
                        }
                        else
                        {
                            dr["Qty"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Qty[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Size[i] == null)
                        {
                            dr["Size"] = string.Empty;
                        }
                        else
                        {
                            dr["Size"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].Size[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].UnitOfMeasure[i] == null)
                        {
                            dr["UnitOfMeasure"] = string.Empty;
                        }
                        else
                        {
                            dr["UnitOfMeasure"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].UnitOfMeasure[i];
                        }
                        if (qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].UPC[i] == null)
                        {
                            dr["UPC"] = string.Empty;
                        }
                        else
                        {
                            dr["UPC"] = qbPOSPurchaseOrderRet.PurchaseOrderItemDetails[i].UPC[i];
                        }

                        // The row joins the table only after all its assignments succeed. If an
                        // index lookup throws, the row is never added and the exception leaves the
                        // method.
                        PurchaseOrderDT.Rows.Add(dr);
                    }
                    // As in the sales order loop, the index advances on skipped lines too. That
                    // keeps position i lined up with TxnLineID[i] and with the i-th detail entry.
                    i++;
                }
            }
            // The name is set after all rows are added, and an empty result is named too. The
            // returned table is built fresh and holds no reference to the collection it came from.
            PurchaseOrderDT.TableName = "PurchaseOrder";
            return PurchaseOrderDT;
        }

        #endregion
    }
}
