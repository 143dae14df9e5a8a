/*
 * Flattens a collection of sales orders into one DataTable. Each item line and each group line
 * becomes a row, and the order's header fields are repeated on every row.
 * CreateSalesOrderDataTable first defines a fixed column set. It then walks each order twice:
 * first over its TxnLineID list, reading every per-line list at the same position, then over its
 * GroupLineTxnLineID list, reading the group lists at that position. Custom fields from
 * DataExtName and DataExtValue become extra columns, added on demand while item lines are
 * processed. Header values that are null are written back to the order as empty strings, so the
 * input orders are changed as a side effect.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds and returns the table; the NoOptimization attribute makes the runtime run this
        /// method without JIT optimizations. An empty collection yields a table with only the fixed
        /// columns and no rows. An order with no item lines and no group lines adds no rows at all,
        /// so its header data does not appear in the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public System.Data.DataTable CreateSalesOrderDataTable(Streams.QBSalesOrderCollection QSalesOrderListColl)
        {
            // Columns.Add with only a name creates string-typed columns whose default is DBNull,
            // so any column a row does not assign stays DBNull rather than empty string. Item rows
            // leave all group columns unset, and group rows leave all item-line columns unset.
            DataTable tblSalesOrderList = new DataTable();
            // Columns from TxnID through LinkedTxnID hold order-level values and are filled
            // identically on every row produced for the same order, whether it is an item row or a
            // group row.
            tblSalesOrderList.Columns.Add("TxnID");
            tblSalesOrderList.Columns.Add("TxnNumber");
            tblSalesOrderList.Columns.Add("CustomerRefFullName");
            tblSalesOrderList.Columns.Add("ClassRefFullName");
            tblSalesOrderList.Columns.Add("TemplateRefFullName");
            tblSalesOrderList.Columns.Add("TxnDate");
            tblSalesOrderList.Columns.Add("RefNumber");
            tblSalesOrderList.Columns.Add("Addr1");
            tblSalesOrderList.Columns.Add("Addr2");
            tblSalesOrderList.Columns.Add("Addr3");
            tblSalesOrderList.Columns.Add("ShipAddr1");
            tblSalesOrderList.Columns.Add("ShipAddr2");
            tblSalesOrderList.Columns.Add("ShipAddr3");
            tblSalesOrderList.Columns.Add("ShipAddr4");
            tblSalesOrderList.Columns.Add("ShipCity");
            tblSalesOrderList.Columns.Add("ShipState");
            tblSalesOrderList.Columns.Add("ShipPostalCode");
            tblSalesOrderList.Columns.Add("ShipCountry");
            tblSalesOrderList.Columns.Add("City");
            tblSalesOrderList.Columns.Add("State");
            tblSalesOrderList.Columns.Add("PostalCode");
            tblSalesOrderList.Columns.Add("Country");
            tblSalesOrderList.Columns.Add("Note");
            tblSalesOrderList.Columns.Add("PONumber");
            tblSalesOrderList.Columns.Add("TermsRefFullName");
            tblSalesOrderList.Columns.Add("SalesRepRefFullName");
            tblSalesOrderList.Columns.Add("ShipDate");
            tblSalesOrderList.Columns.Add("ShipMethodRefFullName");
            tblSalesOrderList.Columns.Add("DueDate");
            tblSalesOrderList.Columns.Add("Subtotal");
            tblSalesOrderList.Columns.Add("ItemSalesTaxRefFullName");
            tblSalesOrderList.Columns.Add("SalesTaxPercentage");
            tblSalesOrderList.Columns.Add("SalesTaxTotal");
            tblSalesOrderList.Columns.Add("CurrencyRefFullName");
            tblSalesOrderList.Columns.Add("TotalAmount");
            tblSalesOrderList.Columns.Add("ExchangeRate");
            tblSalesOrderList.Columns.Add("TotalAmountInHomeCurrency");
            tblSalesOrderList.Columns.Add("CustomerMsgRefFullName");
            tblSalesOrderList.Columns.Add("IsToBePrinted");
            tblSalesOrderList.Columns.Add("IsToBeEmailed");
            tblSalesOrderList.Columns.Add("CustomerSalesTaxCodeRefFullName");
            tblSalesOrderList.Columns.Add("Other");
            tblSalesOrderList.Columns.Add("FOB");
            tblSalesOrderList.Columns.Add("IsManuallyClosed");
            tblSalesOrderList.Columns.Add("IsFullyInvoiced");
            tblSalesOrderList.Columns.Add("Memo");
            tblSalesOrderList.Columns.Add("LinkedTxnID");
            // Columns from TxnLineID through LineClass, including Other1 and Other2, are filled
            // only by item rows, each from the per-line list entry at that row's position.
            tblSalesOrderList.Columns.Add("TxnLineID");
            tblSalesOrderList.Columns.Add("ItemRefFullName");
            tblSalesOrderList.Columns.Add("Desc");
            tblSalesOrderList.Columns.Add("Quantity");
            tblSalesOrderList.Columns.Add("UnitOfMeasure");
            tblSalesOrderList.Columns.Add("OverrideUOMFullName");
            tblSalesOrderList.Columns.Add("Rate");
            tblSalesOrderList.Columns.Add("Amount");
            tblSalesOrderList.Columns.Add("InventorySiteRefFullName");
            tblSalesOrderList.Columns.Add("InventorySiteLocationRefFullName");
            tblSalesOrderList.Columns.Add("SerialNumber");
            tblSalesOrderList.Columns.Add("LotNumber");
            tblSalesOrderList.Columns.Add("SalesTaxCodeRefFullName");
            tblSalesOrderList.Columns.Add("Other1");
            tblSalesOrderList.Columns.Add("Other2");
            tblSalesOrderList.Columns.Add("Invoiced");
            tblSalesOrderList.Columns.Add("LineIsManuallyClosed");
            tblSalesOrderList.Columns.Add("LineClass");
            // Columns from GroupTxnLineID onward are filled only by rows from the second loop.
            // There every group list, including GroupTxnLineID and GroupItemFullName, is read at
            // the position of the group line itself.
            tblSalesOrderList.Columns.Add("GroupTxnLineID");
            tblSalesOrderList.Columns.Add("GroupItemFullName");
            tblSalesOrderList.Columns.Add("GroupDesc");
            tblSalesOrderList.Columns.Add("GroupQuantity");
            tblSalesOrderList.Columns.Add("IsPrintItemsInGroup");
            tblSalesOrderList.Columns.Add("RatePercent");
            tblSalesOrderList.Columns.Add("GroupLineTxnLineID");
            tblSalesOrderList.Columns.Add("GroupLineItemFullName");
            tblSalesOrderList.Columns.Add("GroupLineDesc");
            tblSalesOrderList.Columns.Add("GroupLineQuantity");
            tblSalesOrderList.Columns.Add("GroupLineUOM");
            tblSalesOrderList.Columns.Add("GroupLineOverrideUOM");
            tblSalesOrderList.Columns.Add("GroupLineRate");
            tblSalesOrderList.Columns.Add("GroupLineAmount");
            tblSalesOrderList.Columns.Add("GroupLineServiceDate");
            tblSalesOrderList.Columns.Add("GroupLineSalesTaxCodeFullName");
            tblSalesOrderList.Columns.Add("GroupLineOther1");
            tblSalesOrderList.Columns.Add("GroupLineOther2");
            // Each order contributes its item rows first and then its group-line rows, so the rows
            // for one order stay contiguous and in that sequence in the table.
            foreach (Streams.SalesOrderList SalesOrderRet in QSalesOrderListColl)
            {
                // row indexes the item-line lists and line indexes the group-line lists; both
                // restart at zero for every order.
                int row = 0;
                int line = 0;
                // The loop bound is TxnLineID.Count, so TxnLineID decides how many item lines
                // exist; every other per-line list is read at the same position and treated as
                // parallel to it.
                for (int TLI = 0; TLI < SalesOrderRet.TxnLineID.Count; TLI++)
                {
                    // A null entry at this position produces no row, but row still advances below,
                    // so the following lines keep reading their own positions. Example: a
                    // TxnLineID list of three entries with the second null yields rows for
                    // positions 0 and 2 only, and position 2 still reads Desc[2], Rate[2] and so
                    // on.
                    if (SalesOrderRet.TxnLineID[row] != null)
                    {
                        // NewRow gives a detached row with the table's schema; it joins the table
                        // only at Rows.Add at the end of this block.
                        DataRow dr1 = tblSalesOrderList.NewRow();

                        // Each header assignment both stores the value in the row and writes it
                        // back to the order. A null header field is therefore replaced by empty
                        // string on the order object itself, and it stays empty for later rows of
                        // this order and for anything that reads the order afterwards.
                        dr1["TxnID"] = SalesOrderRet.TxnID = (SalesOrderRet.TxnID == null ? string.Empty : SalesOrderRet.TxnID);

                        dr1["TxnNumber"] = SalesOrderRet.TxnNumber = (SalesOrderRet.TxnNumber == null ? string.Empty : SalesOrderRet.TxnNumber);
                        dr1["CustomerRefFullName"] = SalesOrderRet.CustomerFullName = (SalesOrderRet.CustomerFullName == null ? string.Empty : SalesOrderRet.CustomerFullName);
                        dr1["ClassRefFullName"] = SalesOrderRet.ClassRefFullName = (SalesOrderRet.ClassRefFullName == null ? string.Empty : SalesOrderRet.ClassRefFullName);
                        dr1["TemplateRefFullName"] = SalesOrderRet.TemplateRefFullName = (SalesOrderRet.TemplateRefFullName == null ? string.Empty : SalesOrderRet.TemplateRefFullName);
                        dr1["TxnDate"] = SalesOrderRet.TxnDate = (SalesOrderRet.TxnDate == null ? string.Empty : SalesOrderRet.TxnDate);
                        dr1["RefNumber"] = SalesOrderRet.RefNumber = (SalesOrderRet.RefNumber == null ? string.Empty : SalesOrderRet.RefNumber);
                        dr1["Addr1"] = SalesOrderRet.Addr1 = (SalesOrderRet.Addr1 == null ? string.Empty : SalesOrderRet.Addr1);
                        dr1["Addr2"] = SalesOrderRet.Addr2 = (SalesOrderRet.Addr2 == null ? string.Empty : SalesOrderRet.Addr2);
                        dr1["Addr3"] = SalesOrderRet.Addr3 = (SalesOrderRet.Addr3 == null ? string.Empty : SalesOrderRet.Addr3);
                        dr1["City"] = SalesOrderRet.City = (SalesOrderRet.City == null ? string.Empty : SalesOrderRet.City);
                        dr1["State"] = SalesOrderRet.State = (SalesOrderRet.State == null ? string.Empty : SalesOrderRet.State);
                        dr1["PostalCode"] = SalesOrderRet.PostalCode = (SalesOrderRet.PostalCode == null ? string.Empty : SalesOrderRet.PostalCode);
                        dr1["Country"] = SalesOrderRet.Country = (SalesOrderRet.Country == null ? string.Empty : SalesOrderRet.Country);
                        dr1["Note"] = SalesOrderRet.Note = (SalesOrderRet.Note == null ? string.Empty : SalesOrderRet.Note);
                        // Ship-to values come from the ShipToAdd properties but go into the
                        // ShipAddr columns; consumers of the table see only the column names.
                        dr1["ShipAddr1"] = SalesOrderRet.ShipToAdd1 = (SalesOrderRet.ShipToAdd1 == null ? string.Empty : SalesOrderRet.ShipToAdd1);
                        dr1["ShipAddr2"] = SalesOrderRet.ShipToAdd2 = (SalesOrderRet.ShipToAdd2 == null ? string.Empty : SalesOrderRet.ShipToAdd2);
                        dr1["ShipAddr3"] = SalesOrderRet.ShipToAdd3 = (SalesOrderRet.ShipToAdd3 == null ? string.Empty : SalesOrderRet.ShipToAdd3);
                        dr1["ShipAddr4"] = SalesOrderRet.ShipToAdd4 = (SalesOrderRet.ShipToAdd4 == null ? string.Empty : SalesOrderRet.ShipToAdd4);
                        dr1["ShipCity"] = SalesOrderRet.ShipCity = (SalesOrderRet.ShipCity == null ? string.Empty : SalesOrderRet.ShipCity);
                        dr1["ShipState"] = SalesOrderRet.ShipState = (SalesOrderRet.ShipState == null ? string.Empty : SalesOrderRet.ShipState);
                        dr1["ShipPostalCode"] = SalesOrderRet.ShipPostalCode = (SalesOrderRet.ShipPostalCode == null ? string.Empty : SalesOrderRet.ShipPostalCode);
                        dr1["ShipCountry"] = SalesOrderRet.ShipCountry = (SalesOrderRet.ShipCountry == null ? string.Empty : SalesOrderRet.ShipCountry);
                        dr1["PONumber"] = SalesOrderRet.PONumber = (SalesOrderRet.PONumber == null ? string.Empty : SalesOrderRet.PONumber);
                        dr1["TermsRefFullName"] = SalesOrderRet.TermsRefFullName = (SalesOrderRet.TermsRefFullName == null ? string.Empty : SalesOrderRet.TermsRefFullName);
                        dr1["DueDate"] = SalesOrderRet.DueDate = (SalesOrderRet.DueDate == null ? string.Empty : SalesOrderRet.DueDate);
                        dr1["SalesRepRefFullName"] = SalesOrderRet.SalesRepRefFullName = (SalesOrderRet.SalesRepRefFullName == null ? string.Empty : SalesOrderRet.SalesRepRefFullName);
                        dr1["ShipDate"] = SalesOrderRet.ShipDate = (SalesOrderRet.ShipDate == null ? string.Empty : SalesOrderRet.ShipDate);
                        dr1["ShipMethodRefFullName"] = SalesOrderRet.ShipMethodFullName = (SalesOrderRet.ShipMethodFullName == null ? string.Empty : SalesOrderRet.ShipMethodFullName);
                        // Totals, tax and currency values are copied with no calculation here; the
                        // row receives exactly what the order holds, or empty string when it holds
                        // null.
                        dr1["Subtotal"] = SalesOrderRet.SubTotal = (SalesOrderRet.SubTotal == null ? string.Empty : SalesOrderRet.SubTotal);
                        dr1["ItemSalesTaxRefFullName"] = SalesOrderRet.ItemSalesTaxRefFullName = (SalesOrderRet.ItemSalesTaxRefFullName == null ? string.Empty : SalesOrderRet.ItemSalesTaxRefFullName);
                        dr1["SalesTaxPercentage"] = SalesOrderRet.SalesTaxPercentage = (SalesOrderRet.SalesTaxPercentage == null ? string.Empty : SalesOrderRet.SalesTaxPercentage);
                        dr1["SalesTaxTotal"] = SalesOrderRet.SalesTaxTotal = (SalesOrderRet.SalesTaxTotal == null ? string.Empty : SalesOrderRet.SalesTaxTotal);
                        dr1["CurrencyRefFullName"] = SalesOrderRet.CurrencyRefFullName = (SalesOrderRet.CurrencyRefFullName == null ? string.Empty : SalesOrderRet.CurrencyRefFullName);
                        dr1["TotalAmount"] = SalesOrderRet.TotalAmount = (SalesOrderRet.TotalAmount == null ? string.Empty : SalesOrderRet.TotalAmount);
                        dr1["ExchangeRate"] = SalesOrderRet.ExchangeRate = (SalesOrderRet.ExchangeRate == null ? string.Empty : SalesOrderRet.ExchangeRate);
                        dr1["TotalAmountInHomeCurrency"] = SalesOrderRet.TotalAmountInHomeCurrency = (SalesOrderRet.TotalAmountInHomeCurrency == null ? string.Empty : SalesOrderRet.TotalAmountInHomeCurrency);
                        dr1["CustomerMsgRefFullName"] = SalesOrderRet.CustomerMsgRefFullName = (SalesOrderRet.CustomerMsgRefFullName == null ? string.Empty : SalesOrderRet.CustomerMsgRefFullName);
                        dr1["IsToBePrinted"] = SalesOrderRet.IsToBePrinted = (SalesOrderRet.IsToBePrinted == null ? string.Empty : SalesOrderRet.IsToBePrinted);
                        dr1["IsToBeEmailed"] = SalesOrderRet.IsToBeEmailed = (SalesOrderRet.IsToBeEmailed == null ? string.Empty : SalesOrderRet.IsToBeEmailed);
                        dr1["CustomerSalesTaxCodeRefFullName"] = SalesOrderRet.CustomerSalesTaxCodeRefFullName = (SalesOrderRet.CustomerSalesTaxCodeRefFullName == null ? string.Empty : SalesOrderRet.CustomerSalesTaxCodeRefFullName);
                        dr1["Other"] = SalesOrderRet.Other = (SalesOrderRet.Other == null ? string.Empty : SalesOrderRet.Other);
                        dr1["FOB"] = SalesOrderRet.FOB = (SalesOrderRet.FOB == null ? string.Empty : SalesOrderRet.FOB);
                        dr1["IsManuallyClosed"] = SalesOrderRet.IsManuallyClosed = (SalesOrderRet.IsManuallyClosed == null ? string.Empty : SalesOrderRet.IsManuallyClosed);
                        dr1["IsFullyInvoiced"] = SalesOrderRet.IsFullyInvoiced = (SalesOrderRet.IsFullyInvoiced == null ? string.Empty : SalesOrderRet.IsFullyInvoiced);
                        dr1["Memo"] = SalesOrderRet.Memo = (SalesOrderRet.Memo == null ? string.Empty : SalesOrderRet.Memo);
                        // LinkedTxn is a single order-level value, so every row of the order
                        // carries the same LinkedTxnID.
                        dr1["LinkedTxnID"] = SalesOrderRet.LinkedTxn = (SalesOrderRet.LinkedTxn == null ? string.Empty : SalesOrderRet.LinkedTxn);

                        // ElementAtOrDefault returns null instead of throwing when the position is
                        // past the end, so a per-line list shorter than TxnLineID yields empty
                        // string for the missing lines. Example: with three TxnLineID entries and
                        // a Desc list of two, the row for position 2 gets an empty Desc. The Count
                        // check gives the same result for an empty list.
                        if (SalesOrderRet.TxnLineID.Count == 0 || SalesOrderRet.TxnLineID.ElementAtOrDefault(row) == null)
                        { dr1["TxnLineID"] = string.Empty; }
                        else { dr1["TxnLineID"] = SalesOrderRet.TxnLineID[row]; }

                        // Entries are matched purely by position, so a list that omits an entry
                        // instead of holding null at that spot shifts every later value onto the
                        // wrong line.
                        if (SalesOrderRet.ItemFullName.Count == 0 || SalesOrderRet.ItemFullName.ElementAtOrDefault(row) == null)
                        { dr1["ItemRefFullName"] = string.Empty; }
                        else { dr1["ItemRefFullName"] = SalesOrderRet.ItemFullName[row]; }

                        if (SalesOrderRet.Desc.Count == 0 || SalesOrderRet.Desc.ElementAtOrDefault(row) == null)
                        { dr1["Desc"] = string.Empty; }
                        else { dr1["Desc"] = SalesOrderRet.Desc[row]; }

                        if (SalesOrderRet.Quantity.Count == 0 || SalesOrderRet.Quantity.ElementAtOrDefault(row) == null)
                        { dr1["Quantity"] = string.Empty; }
                        else { dr1["Quantity"] = SalesOrderRet.Quantity[row]; }

                        if (SalesOrderRet.UOM.Count == 0 || SalesOrderRet.UOM.ElementAtOrDefault(row) == null)
                        { dr1["UnitOfMeasure"] = string.Empty; }
                        else { dr1["UnitOfMeasure"] = SalesOrderRet.UOM[row]; }

                        if (SalesOrderRet.OverrideUOMFullName.Count == 0 || SalesOrderRet.OverrideUOMFullName.ElementAtOrDefault(row) == null)
                        { dr1["OverrideUOMFullName"] = string.Empty; }
                        else { dr1["OverrideUOMFullName"] = SalesOrderRet.OverrideUOMFullName[row]; }

                        if (SalesOrderRet.Rate.Count == 0 || SalesOrderRet.Rate.ElementAtOrDefault(row) == null)
                        { dr1["Rate"] = string.Empty; }
                        else { dr1["Rate"] = SalesOrderRet.Rate[row]; }

                        if (SalesOrderRet.Amount.Count == 0 || SalesOrderRet.Amount.ElementAtOrDefault(row) == null)
                        { dr1["Amount"] = string.Empty; }
                        else { dr1["Amount"] = SalesOrderRet.Amount[row]; }

                        if (SalesOrderRet.InventorySiteRefFullName.Count == 0 || SalesOrderRet.InventorySiteRefFullName.ElementAtOrDefault(row) == null)
                        { dr1["InventorySiteRefFullName"] = string.Empty; }
                        else { dr1["InventorySiteRefFullName"] = SalesOrderRet.InventorySiteRefFullName[row]; }

                        // The InventorySiteLocationRef list fills the column named
                        // InventorySiteLocationRefFullName.
                        if (SalesOrderRet.InventorySiteLocationRef.Count == 0 || SalesOrderRet.InventorySiteLocationRef.ElementAtOrDefault(row) == null)
                        { dr1["InventorySiteLocationRefFullName"] = string.Empty; }
                        else { dr1["InventorySiteLocationRefFullName"] = SalesOrderRet.InventorySiteLocationRef[row]; }

                        if (SalesOrderRet.SerialNumber.Count == 0 || SalesOrderRet.SerialNumber.ElementAtOrDefault(row) == null)
                        { dr1["SerialNumber"] = string.Empty; }
                        else { dr1["SerialNumber"] = SalesOrderRet.SerialNumber[row]; }

                        if (SalesOrderRet.LotNumber.Count == 0 || SalesOrderRet.LotNumber.ElementAtOrDefault(row) == null)
                        { dr1["LotNumber"] = string.Empty; }
                        else { dr1["LotNumber"] = SalesOrderRet.LotNumber[row]; }

                        if (SalesOrderRet.SalesTaxCodeFullName.Count == 0 || SalesOrderRet.SalesTaxCodeFullName.ElementAtOrDefault(row) == null)
                        { dr1["SalesTaxCodeRefFullName"] = string.Empty; }
                        else { dr1["SalesTaxCodeRefFullName"] = SalesOrderRet.SalesTaxCodeFullName[row]; }

                        // Invoiced, LineIsManuallyClosed and LineClass are per-line values,
                        // separate from the order-level IsFullyInvoiced and IsManuallyClosed
                        // copied above.
                        if (SalesOrderRet.Invoiced.Count == 0 || SalesOrderRet.Invoiced.ElementAtOrDefault(row) == null)
                        { dr1["Invoiced"] = string.Empty; }
                        else { dr1["Invoiced"] = SalesOrderRet.Invoiced[row]; }

                        if (SalesOrderRet.LineIsManuallyClosed.Count == 0 || SalesOrderRet.LineIsManuallyClosed.ElementAtOrDefault(row) == null)
                        { dr1["LineIsManuallyClosed"] = string.Empty; }
                        else { dr1["LineIsManuallyClosed"] = SalesOrderRet.LineIsManuallyClosed[row]; }

                        if (SalesOrderRet.LineClass.Count == 0 || SalesOrderRet.LineClass.ElementAtOrDefault(row) == null)
                        { dr1["LineClass"] = string.Empty; }
                        else { dr1["LineClass"] = SalesOrderRet.LineClass[row]; }

                        if (SalesOrderRet.SalesRepRefFullName == null)
                        { dr1["SalesRepRefFullName"] = string.Empty; }
                        else { dr1["SalesRepRefFullName"] = SalesOrderRet.SalesRepRefFullName; }

                        // Custom fields are applied to each item row in two forms. A name
                        // containing a pipe applies only to the item line whose ID follows the
                        // pipe; a name without one applies to every item row of the order.
                        // DataExtName and DataExtValue are read at the same index j, so they are
                        // treated as parallel lists.
                        for (int j = 0; j < SalesOrderRet.DataExtName.Count; j++)
                        {
                            // Null or empty names are skipped, so they never become columns or
                            // values.
                            if (!string.IsNullOrEmpty(SalesOrderRet.DataExtName[j]))
                            {
                                if (SalesOrderRet.DataExtName[j].Contains("|"))
                                {
                                    // Name[0] is the column name and Name[1] the line ID; the
                                    // value is split the same way into the value itself and its
                                    // line ID, and any further pieces are ignored. Example: name
                                    // "Color|L1" with value "Red|L1", on the line whose TxnLineID
                                    // is "L1", sets column Color to "Red" on that row and leaves
                                    // the order's other rows untouched.
                                    string[] Name = SalesOrderRet.DataExtName[j].Split('|');
                                    string[] Value = SalesOrderRet.DataExtValue[j].Split('|');
                                    // Both the name's and the value's line ID must equal this
                                    // line's TxnLineID, so a pair whose halves carry different IDs
                                    // is written to no row.
                                    if (SalesOrderRet.TxnLineID[row] == Name[1] && (SalesOrderRet.TxnLineID[row] == Value[1]))
                                    {
                                        // Columns are created the first time a name is met and
                                        // appended after the fixed columns in that order; rows
                                        // already in the table get DBNull in the new column.
                                        if (!tblSalesOrderList.Columns.Contains(Name[0]))
                                        {
                                            tblSalesOrderList.Columns.Add(Name[0]);
                                        }
                                        // A later entry with the same name that also matches this
                                        // line writes to the same column again, so the last
                                        // matching entry wins.
                                        dr1[Name[0]] = Value[0];
                                    }
                                }
                                else
                                {
                                    // A name without a pipe is used whole as the column name. A
                                    // name equal to a fixed column, such as Memo, writes into that
                                    // existing column and overrides the header value already set
                                    // on this row.
                                    if (!tblSalesOrderList.Columns.Contains(SalesOrderRet.DataExtName[j]))
                                    {
                                        tblSalesOrderList.Columns.Add(SalesOrderRet.DataExtName[j]);
                                    }
                                    // This value is written on every item row of the order,
                                    // because the custom-field loop runs again for each line.
                                    dr1[SalesOrderRet.DataExtName[j]] = SalesOrderRet.DataExtValue[j];
                                }
                            }
                        }
                        // Other1 and Other2 are per-line values read by position like the other
                        // line lists. They are filled after the custom fields, so a custom field
                        // named Other1 or Other2 is replaced by these values on item rows.
                        if (SalesOrderRet.Other1.Count == 0 || SalesOrderRet.Other1.ElementAtOrDefault(row) == null)
                        { dr1["Other1"] = string.Empty; }
                        else { dr1["Other1"] = SalesOrderRet.Other1[row]; }

                        if (SalesOrderRet.Other2.Count == 0 || SalesOrderRet.Other2.ElementAtOrDefault(row) == null)
                        { dr1["Other2"] = string.Empty; }
                        else { dr1["Other2"] = SalesOrderRet.Other2[row]; }
                        // The row joins the table only now, after all its fields and any custom
                        // columns it needed are in place.
                        tblSalesOrderList.Rows.Add(dr1);
                    }
                    // row advances on every pass, null entry or not, so it always equals TLI.
                    row = row + 1;
                }

                // Group lines are driven by GroupLineTxnLineID alone. They receive the header
                // fields and the group columns, but no item-line values and no custom fields,
                // which are handled only in the item loop.
                for (int G = 0; G < SalesOrderRet.GroupLineTxnLineID.Count; G++)
                {
                    // A null group-line ID skips the row while line still advances, keeping every
                    // group list aligned by position.
                    if (SalesOrderRet.GroupLineTxnLineID[line] != null)
                    {
                        DataRow dr1 = tblSalesOrderList.NewRow();

                        // Header fields are copied the same way as for item rows. If an item row
                        // was produced above, these fields are already non-null and the write-back
                        // leaves them as they are.
                        dr1["TxnID"] = SalesOrderRet.TxnID = (SalesOrderRet.TxnID == null ? string.Empty : SalesOrderRet.TxnID);

                        dr1["TxnNumber"] = SalesOrderRet.TxnNumber = (SalesOrderRet.TxnNumber == null ? string.Empty : SalesOrderRet.TxnNumber);
                        dr1["CustomerRefFullName"] = SalesOrderRet.CustomerFullName = (SalesOrderRet.CustomerFullName == null ? string.Empty : SalesOrderRet.CustomerFullName);
                        dr1["ClassRefFullName"] = SalesOrderRet.ClassRefFullName = (SalesOrderRet.ClassRefFullName == null ? string.Empty : SalesOrderRet.ClassRefFullName);
                        dr1["TemplateRefFullName"] = SalesOrderRet.TemplateRefFullName = (SalesOrderRet.TemplateRefFullName == null ? string.Empty : SalesOrderRet.TemplateRefFullName);
                        dr1["TxnDate"] = SalesOrderRet.TxnDate = (SalesOrderRet.TxnDate == null ? string.Empty : SalesOrderRet.TxnDate);
                        dr1["RefNumber"] = SalesOrderRet.RefNumber = (SalesOrderRet.RefNumber == null ? string.Empty : SalesOrderRet.RefNumber);
                        dr1["Addr1"] = SalesOrderRet.Addr1 = (SalesOrderRet.Addr1 == null ? string.Empty : SalesOrderRet.Addr1);
                        dr1["Addr2"] = SalesOrderRet.Addr2 = (SalesOrderRet.Addr2 == null ? string.Empty : SalesOrderRet.Addr2);
                        dr1["Addr3"] = SalesOrderRet.Addr3 = (SalesOrderRet.Addr3 == null ? string.Empty : SalesOrderRet.Addr3);
                        dr1["City"] = SalesOrderRet.City = (SalesOrderRet.City == null ? string.Empty : SalesOrderRet.City);
                        dr1["State"] = SalesOrderRet.State = (SalesOrderRet.State == null ? string.Empty : SalesOrderRet.State);
                        dr1["PostalCode"] = SalesOrderRet.PostalCode = (SalesOrderRet.PostalCode == null ? string.Empty : SalesOrderRet.PostalCode);
                        dr1["Country"] = SalesOrderRet.Country = (SalesOrderRet.Country == null ? string.Empty : SalesOrderRet.Country);
                        dr1["Note"] = SalesOrderRet.Note = (SalesOrderRet.Note == null ? string.Empty : SalesOrderRet.Note);
                        dr1["ShipAddr1"] = SalesOrderRet.ShipToAdd1 = (SalesOrderRet.ShipToAdd1 == null ? string.Empty : SalesOrderRet.ShipToAdd1);
                        dr1["ShipAddr2"] = SalesOrderRet.ShipToAdd2 = (SalesOrderRet.ShipToAdd2 == null ? string.Empty : SalesOrderRet.ShipToAdd2);
                        dr1["ShipAddr3"] = SalesOrderRet.ShipToAdd3 = (SalesOrderRet.ShipToAdd3 == null ? string.Empty : SalesOrderRet.ShipToAdd3);
                        dr1["ShipAddr4"] = SalesOrderRet.ShipToAdd4 = (SalesOrderRet.ShipToAdd4 == null ? string.Empty : SalesOrderRet.ShipToAdd4);
                        dr1["ShipCity"] = SalesOrderRet.ShipCity = (SalesOrderRet.ShipCity == null ? string.Empty : SalesOrderRet.ShipCity);
                        dr1["ShipState"] = SalesOrderRet.ShipState = (SalesOrderRet.ShipState == null ? string.Empty : SalesOrderRet.ShipState);
                        dr1["ShipPostalCode"] = SalesOrderRet.ShipPostalCode = (SalesOrderRet.ShipPostalCode == null ? string.Empty : SalesOrderRet.ShipPostalCode);
                        dr1["ShipCountry"] = SalesOrderRet.ShipCountry = (SalesOrderRet.ShipCountry == null ? string.Empty : SalesOrderRet.ShipCountry);
                        dr1["PONumber"] = SalesOrderRet.PONumber = (SalesOrderRet.PONumber == null ? string.Empty : SalesOrderRet.PONumber);
                        dr1["TermsRefFullName"] = SalesOrderRet.TermsRefFullName = (SalesOrderRet.TermsRefFullName == null ? string.Empty : SalesOrderRet.TermsRefFullName);
                        dr1["DueDate"] = SalesOrderRet.DueDate = (SalesOrderRet.DueDate == null ? string.Empty : SalesOrderRet.DueDate);
                        dr1["SalesRepRefFullName"] = SalesOrderRet.SalesRepRefFullName = (SalesOrderRet.SalesRepRefFullName == null ? string.Empty : SalesOrderRet.SalesRepRefFullName);
                        dr1["ShipDate"] = SalesOrderRet.ShipDate = (SalesOrderRet.ShipDate == null ? string.Empty : SalesOrderRet.ShipDate);
                        dr1["ShipMethodRefFullName"] = SalesOrderRet.ShipMethodFullName = (SalesOrderRet.ShipMethodFullName == null ? string.Empty : SalesOrderRet.ShipMethodFullName);
                        dr1["Subtotal"] = SalesOrderRet.SubTotal = (SalesOrderRet.SubTotal == null ? string.Empty : SalesOrderRet.SubTotal);
                        dr1["ItemSalesTaxRefFullName"] = SalesOrderRet.ItemSalesTaxRefFullName = (SalesOrderRet.ItemSalesTaxRefFullName == null ? string.Empty : SalesOrderRet.ItemSalesTaxRefFullName);
                        dr1["SalesTaxPercentage"] = SalesOrderRet.SalesTaxPercentage = (SalesOrderRet.SalesTaxPercentage == null ? string.Empty : SalesOrderRet.SalesTaxPercentage);
                        dr1["SalesTaxTotal"] = SalesOrderRet.SalesTaxTotal = (SalesOrderRet.SalesTaxTotal == null ? string.Empty : SalesOrderRet.SalesTaxTotal);
                        dr1["CurrencyRefFullName"] = SalesOrderRet.CurrencyRefFullName = (SalesOrderRet.CurrencyRefFullName == null ? string.Empty : SalesOrderRet.CurrencyRefFullName);
                        // These two, like the other header fields, replace a null with empty
                        // string on the order object.
                        dr1["TotalAmount"] = SalesOrderRet.TotalAmount = (SalesOrderRet.TotalAmount == null ? string.Empty : SalesOrderRet.TotalAmount);
                        dr1["ExchangeRate"] = SalesOrderRet.ExchangeRate = (SalesOrderRet.ExchangeRate == null ? string.Empty : SalesOrderRet.ExchangeRate);
                        dr1["TotalAmountInHomeCurrency"] = SalesOrderRet.TotalAmountInHomeCurrency = (SalesOrderRet.TotalAmountInHomeCurrency == null ? string.Empty : SalesOrderRet.TotalAmountInHomeCurrency);
                        dr1["CustomerMsgRefFullName"] = SalesOrderRet.CustomerMsgRefFullName = (SalesOrderRet.CustomerMsgRefFullName == null ? string.Empty : SalesOrderRet.CustomerMsgRefFullName);
                        dr1["IsToBePrinted"] = SalesOrderRet.IsToBePrinted = (SalesOrderRet.IsToBePrinted == null ? string.Empty : SalesOrderRet.IsToBePrinted);
                        dr1["IsToBeEmailed"] = SalesOrderRet.IsToBeEmailed = (SalesOrderRet.IsToBeEmailed == null ? string.Empty : SalesOrderRet.IsToBeEmailed);
                        dr1["CustomerSalesTaxCodeRefFullName"] = SalesOrderRet.CustomerSalesTaxCodeRefFullName = (SalesOrderRet.CustomerSalesTaxCodeRefFullName == null ? string.Empty : SalesOrderRet.CustomerSalesTaxCodeRefFullName);
                        dr1["Other"] = SalesOrderRet.Other = (SalesOrderRet.Other == null ? string.Empty : SalesOrderRet.Other);
                        dr1["FOB"] = SalesOrderRet.FOB = (SalesOrderRet.FOB == null ? string.Empty : SalesOrderRet.FOB);
                        dr1["IsManuallyClosed"] = SalesOrderRet.IsManuallyClosed = (SalesOrderRet.IsManuallyClosed == null ? string.Empty : SalesOrderRet.IsManuallyClosed);
                        dr1["IsFullyInvoiced"] = SalesOrderRet.IsFullyInvoiced = (SalesOrderRet.IsFullyInvoiced == null ? string.Empty : SalesOrderRet.IsFullyInvoiced);
                        dr1["Memo"] = SalesOrderRet.Memo = (SalesOrderRet.Memo == null ? string.Empty : SalesOrderRet.Memo);
                        dr1["LinkedTxnID"] = SalesOrderRet.LinkedTxn = (SalesOrderRet.LinkedTxn == null ? string.Empty : SalesOrderRet.LinkedTxn);

                        // GroupTxnLineID, ItemGroupFullName, GroupDesc, GroupQuantity and
                        // IsPrintItemsInGroup are read at the group-line position, so each needs
                        // one entry per group line, aligned with GroupLineTxnLineID, to reach the
                        // right row. A shorter list yields empty strings for the later lines.
                        // Example: two group lines and a GroupDesc list of one give the second row
                        // an empty GroupDesc.
                        if (SalesOrderRet.GroupTxnLineID.Count == 0 || SalesOrderRet.GroupTxnLineID.ElementAtOrDefault(line) == null)
                        { dr1["GroupTxnLineID"] = string.Empty; }
                        else { dr1["GroupTxnLineID"] = SalesOrderRet.GroupTxnLineID[line]; }

                        if (SalesOrderRet.ItemGroupFullName.Count == 0 || SalesOrderRet.ItemGroupFullName.ElementAtOrDefault(line) == null)
                        { dr1["GroupItemFullName"] = string.Empty; }
                        else { dr1["GroupItemFullName"] = SalesOrderRet.ItemGroupFullName[line]; }

                        if (SalesOrderRet.GroupDesc.Count == 0 || SalesOrderRet.GroupDesc.ElementAtOrDefault(line) == null)
                        { dr1["GroupDesc"] = string.Empty; }
                        else { dr1["GroupDesc"] = SalesOrderRet.GroupDesc[line]; }

                        if (SalesOrderRet.GroupQuantity.Count == 0 || SalesOrderRet.GroupQuantity.ElementAtOrDefault(line) == null)
                        { dr1["GroupQuantity"] = string.Empty; }
                        else { dr1["GroupQuantity"] = SalesOrderRet.GroupQuantity[line]; }

                        if (SalesOrderRet.IsPrintItemsInGroup.Count == 0 || SalesOrderRet.IsPrintItemsInGroup.ElementAtOrDefault(line) == null)
                        { dr1["IsPrintItemsInGroup"] = string.Empty; }
                        else { dr1["IsPrintItemsInGroup"] = SalesOrderRet.IsPrintItemsInGroup[line]; }

                        // This repeats the ID that drove the loop; it is non-null because of the
                        // check above, so the column always gets the ID itself.
                        if (SalesOrderRet.GroupLineTxnLineID.Count == 0 || SalesOrderRet.GroupLineTxnLineID.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineTxnLineID"] = string.Empty; }
                        else { dr1["GroupLineTxnLineID"] = SalesOrderRet.GroupLineTxnLineID[line]; }

                        // The member item's name goes into GroupLineItemFullName; ItemRefFullName
                        // stays DBNull on group rows.
                        if (SalesOrderRet.GroupLineItemFullName.Count == 0 || SalesOrderRet.GroupLineItemFullName.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineItemFullName"] = string.Empty; }
                        else { dr1["GroupLineItemFullName"] = SalesOrderRet.GroupLineItemFullName[line]; }

                        if (SalesOrderRet.GroupLineDesc.Count == 0 || SalesOrderRet.GroupLineDesc.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineDesc"] = string.Empty; }
                        else { dr1["GroupLineDesc"] = SalesOrderRet.GroupLineDesc[line]; }

                        if (SalesOrderRet.GroupLineQuantity.Count == 0 || SalesOrderRet.GroupLineQuantity.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineQuantity"] = string.Empty; }
                        else { dr1["GroupLineQuantity"] = SalesOrderRet.GroupLineQuantity[line]; }

                        if (SalesOrderRet.GroupLineUOM.Count == 0 || SalesOrderRet.GroupLineUOM.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineUOM"] = string.Empty; }
                        else { dr1["GroupLineUOM"] = SalesOrderRet.GroupLineUOM[line]; }

                        if (SalesOrderRet.GroupLineOverrideUOM.Count == 0 || SalesOrderRet.GroupLineOverrideUOM.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineOverrideUOM"] = string.Empty; }
                        else { dr1["GroupLineOverrideUOM"] = SalesOrderRet.GroupLineOverrideUOM[line]; }

                        if (SalesOrderRet.GroupLineRate.Count == 0 || SalesOrderRet.GroupLineRate.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineRate"] = string.Empty; }
                        else { dr1["GroupLineRate"] = SalesOrderRet.GroupLineRate[line]; }

                        if (SalesOrderRet.GroupLineAmount.Count == 0 || SalesOrderRet.GroupLineAmount.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineAmount"] = string.Empty; }
                        else { dr1["GroupLineAmount"] = SalesOrderRet.GroupLineAmount[line]; }

                        // GroupLineServiceDate has no counterpart among the item-line columns, so
                        // only group rows carry a service date.
                        if (SalesOrderRet.GroupLineServiceDate.Count == 0 || SalesOrderRet.GroupLineServiceDate.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineServiceDate"] = string.Empty; }
                        else { dr1["GroupLineServiceDate"] = SalesOrderRet.GroupLineServiceDate[line]; }

                        if (SalesOrderRet.GroupLineSalesTaxCodeFullName.Count == 0 || SalesOrderRet.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineSalesTaxCodeFullName"] = string.Empty; }
                        else { dr1["GroupLineSalesTaxCodeFullName"] = SalesOrderRet.GroupLineSalesTaxCodeFullName[line]; }

                        if (SalesOrderRet.GroupLineOther1.Count == 0 || SalesOrderRet.GroupLineOther1.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineOther1"] = string.Empty; }
                        else { dr1["GroupLineOther1"] = SalesOrderRet.GroupLineOther1[line]; }

                        if (SalesOrderRet.GroupLineOther2.Count == 0 || SalesOrderRet.GroupLineOther2.ElementAtOrDefault(line) == null)
                        { dr1["GroupLineOther2"] = string.Empty; }
                        else { dr1["GroupLineOther2"] = SalesOrderRet.GroupLineOther2[line]; }
                        // Group rows are appended after all item rows of the same order.
                        tblSalesOrderList.Rows.Add(dr1);
                    }
                    // line advances for null entries too, so it always equals G.
                    line = line + 1;
                }
            }
            // The table name is set after all rows are added, and callers receive it named "Sales
            // Order" whether or not it has any rows.
            tblSalesOrderList.TableName = "Sales Order";
            return tblSalesOrderList;
        }
    }
}
