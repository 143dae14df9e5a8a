/*
 * Flattens a collection of purchase orders into one DataTable with a row per order line, for
 * export. A fixed set of columns covers header, line and group fields, and custom-field columns
 * are added while rows are built. For each order, one row goes in for every non-null line ID, and
 * then one for every non-null group line ID. Each row copies the order's header fields, then fills
 * only its own line or group columns, so the other section's columns stay DBNull. Missing or null
 * line values become empty strings, and null header properties are replaced with empty strings on
 * the source object itself.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Streams;
using EDI.Constant;
using System.Text.RegularExpressions;
using System.Net.Mail;
using System.Xml.Serialization;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {

        /// <summary>
        /// Builds and returns a new table named "Purchase Order" from the given orders, with no
        /// shared state; the attribute stops the JIT from optimizing this method's body. Line and
        /// group values are read from parallel lists by position. An order with no line IDs and no
        /// group line IDs adds no rows, but rows already added still get every column. Custom-field
        /// names on any order become extra columns, so the column set depends on the input data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public DataTable CreatePurchaseOrderDataTable(QBPurchaseOrderCollection QPurchaseOrderListColl)
        {
            // Columns are added by name only, so each one has the default string type and no
            // default value; any cell a row does not set reads back as DBNull.
            DataTable Ext_dt = new DataTable();
            // Header columns come first; each row repeats them, so every row of one order carries
            // the same header values.
            Ext_dt.Columns.Add("TxnID");
            Ext_dt.Columns.Add("TxnNumber");

            // The vendor list ID and the vendor full name get separate columns, so both can be
            // exported side by side.
            Ext_dt.Columns.Add("VendorListID");
            Ext_dt.Columns.Add("VendorRefFullName");
            Ext_dt.Columns.Add("ClassRefFullName");
            Ext_dt.Columns.Add("InventorySiteRefFullName");
            Ext_dt.Columns.Add("ShipToEntityRefFullName");
            Ext_dt.Columns.Add("TemplateRefFullName");
            // Dates and amounts are copied as-is into these string columns, with no parsing or
            // reformatting here.
            Ext_dt.Columns.Add("TxnDate");
            Ext_dt.Columns.Add("RefNumber");
            // Addr1 through Country and Note are filled from the Vendor-prefixed properties, not
            // from same-named ones.
            Ext_dt.Columns.Add("Addr1");
            Ext_dt.Columns.Add("Addr2");
            Ext_dt.Columns.Add("Addr3");
            Ext_dt.Columns.Add("City");
            Ext_dt.Columns.Add("State");
            Ext_dt.Columns.Add("PostalCode");
            Ext_dt.Columns.Add("Country");
            Ext_dt.Columns.Add("Note");
            // The Ship-prefixed columns hold the ship-to address, kept apart from the vendor
            // address columns above.
            Ext_dt.Columns.Add("ShipAddr1");
            Ext_dt.Columns.Add("ShipAddr2");
            Ext_dt.Columns.Add("ShipAddr3");
            Ext_dt.Columns.Add("ShipCity");
            Ext_dt.Columns.Add("ShipState");
            Ext_dt.Columns.Add("ShipPostalCode");
            Ext_dt.Columns.Add("ShipCountry");
            Ext_dt.Columns.Add("TermsRefFullName");
            Ext_dt.Columns.Add("DueDate");
            Ext_dt.Columns.Add("ExpectedDate");
            Ext_dt.Columns.Add("ShipMethodRefFullName");
            Ext_dt.Columns.Add("TotalAmount");
            Ext_dt.Columns.Add("CurrencyRefFullName");
            Ext_dt.Columns.Add("ExchangeRate");
            Ext_dt.Columns.Add("TotalAmountInHomeCurrency");
            Ext_dt.Columns.Add("IsManuallyClosed");
            Ext_dt.Columns.Add("IsFullyReceived");
            Ext_dt.Columns.Add("Memo");
            Ext_dt.Columns.Add("VendorMsg");
            Ext_dt.Columns.Add("IsToBePrinted");
            Ext_dt.Columns.Add("IsToBeEmailed");
            Ext_dt.Columns.Add("Other1");
            Ext_dt.Columns.Add("Other2");
            Ext_dt.Columns.Add("FOB");
            // LinkedTxnID is filled from the order's LinkedTxn property, which is read as one
            // value per order.
            Ext_dt.Columns.Add("LinkedTxnID");

            // Line-level columns are set only on rows made from the first inner loop; group rows
            // leave them DBNull.
            Ext_dt.Columns.Add("ItemRefFullName");
            Ext_dt.Columns.Add("Desc");
            Ext_dt.Columns.Add("Quantity");
            Ext_dt.Columns.Add("UnitOfMeasure");
            Ext_dt.Columns.Add("OverrideUOMFullName");
            Ext_dt.Columns.Add("Rate");
            Ext_dt.Columns.Add("Amount");
            Ext_dt.Columns.Add("CustomerRefFullName");
            Ext_dt.Columns.Add("ManufacturerPartNumber");
            Ext_dt.Columns.Add("ServiceDate");
            Ext_dt.Columns.Add("ReceivedQuantity");
            // LineClass, LineIsManuallyClosed and LineOther1/2 take the Line prefix so they don't
            // clash with the header columns of the same meaning.
            Ext_dt.Columns.Add("LineClass");
            Ext_dt.Columns.Add("LineIsManuallyClosed");
            Ext_dt.Columns.Add("LineOther1");
            Ext_dt.Columns.Add("LineOther2");

            // Group columns are set only on rows made from the second inner loop; line rows leave
            // them DBNull.
            Ext_dt.Columns.Add("GroupItemFullName");
            Ext_dt.Columns.Add("GroupDesc");
            Ext_dt.Columns.Add("GroupQuantity");
            Ext_dt.Columns.Add("GroupInventorySiteLocation");
            // The GroupLine columns are filled with the same index as the group columns, so each
            // group row pairs a group entry with the group-line entry at the same position.
            Ext_dt.Columns.Add("GroupLineItemFullName");
            Ext_dt.Columns.Add("GroupLineDesc");
            Ext_dt.Columns.Add("GroupLineQuantity");
            Ext_dt.Columns.Add("GroupLineUOM");
            Ext_dt.Columns.Add("GroupLineOverrideUOM");
            Ext_dt.Columns.Add("GroupLineRate");
            Ext_dt.Columns.Add("GroupLineAmount");
            Ext_dt.Columns.Add("GroupLineOther1");
            Ext_dt.Columns.Add("GroupLineOther2");

            // Each order is handled on its own: line rows first, then group rows, so in the table
            // an order's group rows always follow its line rows.
            foreach (QBPurchaseOrderList objPurchaseOrderList in QPurchaseOrderListColl)
            {
                // Index into the order's parallel line lists (TxnLineID, ItemFullName, Desc,
                // Quantity and so on); it stays equal to x because it is raised once on every
                // pass.
                int itemRef = 0;

                // Index into the order's parallel group lists; it moves one step on every pass of
                // the group loop, whether or not a row is added.
                int goupItemRef = 0;

                // One pass per entry in TxnLineID; that list's length decides how many line
                // positions are read from every other line list.
                for (int x = 0; x < objPurchaseOrderList.TxnLineID.Count; x++)
                {
                    // A null line ID makes no row for this position, but itemRef still goes up
                    // below, so the later positions stay lined up across all the parallel lists.
                    if (objPurchaseOrderList.TxnLineID[itemRef] != null)
                    {
                        DataRow datarow;

                        // NewRow only builds a row that matches the table's current columns; it is
                        // not in the table until Rows.Add below.
                        datarow = Ext_dt.NewRow();
                        // Each header assignment swaps a null property for an empty string and
                        // writes that back to the order object, so callers see the normalized
                        // value after this method runs.
                        datarow["TxnID"] = objPurchaseOrderList.TxnID = (objPurchaseOrderList.TxnID == null ? string.Empty : objPurchaseOrderList.TxnID);
                        datarow["TxnNumber"] = objPurchaseOrderList.TxnNumber = (objPurchaseOrderList.TxnNumber == null ? string.Empty : objPurchaseOrderList.TxnNumber);


                        datarow["VendorListID"] = objPurchaseOrderList.VendorListID = (objPurchaseOrderList.VendorListID == null ? string.Empty : objPurchaseOrderList.VendorListID);
                        // The same fixed header copy is repeated for every row of the order, for
                        // example five line rows give five identical copies of these values.
                        datarow["VendorRefFullName"] = objPurchaseOrderList.VendorRefFullName = (objPurchaseOrderList.VendorRefFullName == null ? string.Empty : objPurchaseOrderList.VendorRefFullName);
                        datarow["ClassRefFullName"] = objPurchaseOrderList.ClassRefFullName = (objPurchaseOrderList.ClassRefFullName == null ? string.Empty : objPurchaseOrderList.ClassRefFullName);
                        datarow["InventorySiteRefFullName"] = objPurchaseOrderList.InventorySiteRefFullName = (objPurchaseOrderList.InventorySiteRefFullName == null ? string.Empty : objPurchaseOrderList.InventorySiteRefFullName);
                        datarow["ShipToEntityRefFullName"] = objPurchaseOrderList.ShipToEntityRefFullName = (objPurchaseOrderList.ShipToEntityRefFullName == null ? string.Empty : objPurchaseOrderList.ShipToEntityRefFullName);
                        datarow["TemplateRefFullName"] = objPurchaseOrderList.TemplateRefFullName = (objPurchaseOrderList.TemplateRefFullName == null ? string.Empty : objPurchaseOrderList.TemplateRefFullName);
                        datarow["TxnDate"] = objPurchaseOrderList.TxnDate = (objPurchaseOrderList.TxnDate == null ? string.Empty : objPurchaseOrderList.TxnDate);
                        datarow["RefNumber"] = objPurchaseOrderList.RefNumber = (objPurchaseOrderList.RefNumber == null ? string.Empty : objPurchaseOrderList.RefNumber);
                        // Vendor address properties map to the shorter column names Addr1, Addr2,
                        // Addr3, City, State, PostalCode, Country and Note.
                        datarow["Addr1"] = objPurchaseOrderList.VendorAddress1 = (objPurchaseOrderList.VendorAddress1 == null ? string.Empty : objPurchaseOrderList.VendorAddress1);
                        datarow["Addr2"] = objPurchaseOrderList.VendorAddress2 = (objPurchaseOrderList.VendorAddress2 == null ? string.Empty : objPurchaseOrderList.VendorAddress2);
                        datarow["Addr3"] = objPurchaseOrderList.VendorAddress3 = (objPurchaseOrderList.VendorAddress3 == null ? string.Empty : objPurchaseOrderList.VendorAddress3);
                        datarow["City"] = objPurchaseOrderList.VendorCity = (objPurchaseOrderList.VendorCity == null ? string.Empty : objPurchaseOrderList.VendorCity);
                        datarow["State"] = objPurchaseOrderList.VendorState = (objPurchaseOrderList.VendorState == null ? string.Empty : objPurchaseOrderList.VendorState);
                        datarow["PostalCode"] = objPurchaseOrderList.VendorPostalCode = (objPurchaseOrderList.VendorPostalCode == null ? string.Empty : objPurchaseOrderList.VendorPostalCode);
                        datarow["Country"] = objPurchaseOrderList.VendorCountry = (objPurchaseOrderList.VendorCountry == null ? string.Empty : objPurchaseOrderList.VendorCountry);
                        datarow["Note"] = objPurchaseOrderList.VendorNote = (objPurchaseOrderList.VendorNote == null ? string.Empty : objPurchaseOrderList.VendorNote);
                        // Ship-to address properties fill the ShipAddr1 to ShipCountry columns in
                        // the same way, with null made empty.
                        datarow["ShipAddr1"] = objPurchaseOrderList.ShipAddress1 = (objPurchaseOrderList.ShipAddress1 == null ? string.Empty : objPurchaseOrderList.ShipAddress1);
                        datarow["ShipAddr2"] = objPurchaseOrderList.ShipAddress2 = (objPurchaseOrderList.ShipAddress2 == null ? string.Empty : objPurchaseOrderList.ShipAddress2);
                        datarow["ShipAddr3"] = objPurchaseOrderList.ShipAddress3 = (objPurchaseOrderList.ShipAddress3 == null ? string.Empty : objPurchaseOrderList.ShipAddress3);
                        datarow["ShipCity"] = objPurchaseOrderList.ShipCity = (objPurchaseOrderList.ShipCity == null ? string.Empty : objPurchaseOrderList.ShipCity);
                        datarow["ShipState"] = objPurchaseOrderList.ShipState = (objPurchaseOrderList.ShipState == null ? string.Empty : objPurchaseOrderList.ShipState);
                        datarow["ShipPostalCode"] = objPurchaseOrderList.ShipPostalCode = (objPurchaseOrderList.ShipPostalCode == null ? string.Empty : objPurchaseOrderList.ShipPostalCode);
                        datarow["ShipCountry"] = objPurchaseOrderList.ShipCountry = (objPurchaseOrderList.ShipCountry == null ? string.Empty : objPurchaseOrderList.ShipCountry);

                        datarow["TermsRefFullName"] = objPurchaseOrderList.TermsRefFullName = (objPurchaseOrderList.TermsRefFullName == null ? string.Empty : objPurchaseOrderList.TermsRefFullName);
                        datarow["DueDate"] = objPurchaseOrderList.DueDate = (objPurchaseOrderList.DueDate == null ? string.Empty : objPurchaseOrderList.DueDate);
                        datarow["ExpectedDate"] = objPurchaseOrderList.ExpectedDate = (objPurchaseOrderList.ExpectedDate == null ? string.Empty : objPurchaseOrderList.ExpectedDate);
                        datarow["ShipMethodRefFullName"] = objPurchaseOrderList.ShipMethodRefFullName = (objPurchaseOrderList.ShipMethodRefFullName == null ? string.Empty : objPurchaseOrderList.ShipMethodRefFullName);
                        // TotalAmount is the order total, copied to each line row, so summing this
                        // column across an order's rows counts the total once per row.
                        datarow["TotalAmount"] = objPurchaseOrderList.TotalAmount = (objPurchaseOrderList.TotalAmount == null ? string.Empty : objPurchaseOrderList.TotalAmount);
                        datarow["CurrencyRefFullName"] = objPurchaseOrderList.CurrencyRefFullName = (objPurchaseOrderList.CurrencyRefFullName == null ? string.Empty : objPurchaseOrderList.CurrencyRefFullName);
                        datarow["ExchangeRate"] = objPurchaseOrderList.ExchangeRate = (objPurchaseOrderList.ExchangeRate == null ? string.Empty : objPurchaseOrderList.ExchangeRate);
                        datarow["TotalAmountInHomeCurrency"] = objPurchaseOrderList.TotalAmountInHomeCurrency = (objPurchaseOrderList.TotalAmountInHomeCurrency == null ? string.Empty : objPurchaseOrderList.TotalAmountInHomeCurrency);
                        datarow["IsManuallyClosed"] = objPurchaseOrderList.IsManuallyClosed = (objPurchaseOrderList.IsManuallyClosed == null ? string.Empty : objPurchaseOrderList.IsManuallyClosed);
                        datarow["IsFullyReceived"] = objPurchaseOrderList.IsFullyReceived = (objPurchaseOrderList.IsFullyReceived == null ? string.Empty : objPurchaseOrderList.IsFullyReceived);
                        datarow["Memo"] = objPurchaseOrderList.Memo = (objPurchaseOrderList.Memo == null ? string.Empty : objPurchaseOrderList.Memo);
                        // The VendorMsg column takes the VendorMsgFullName property.
                        datarow["VendorMsg"] = objPurchaseOrderList.VendorMsgFullName = (objPurchaseOrderList.VendorMsgFullName == null ? string.Empty : objPurchaseOrderList.VendorMsgFullName);
                        datarow["IsToBePrinted"] = objPurchaseOrderList.IsToBePrinted = (objPurchaseOrderList.IsToBePrinted == null ? string.Empty : objPurchaseOrderList.IsToBePrinted);
                        datarow["IsToBeEmailed"] = objPurchaseOrderList.IsToBeEmailed = (objPurchaseOrderList.IsToBeEmailed == null ? string.Empty : objPurchaseOrderList.IsToBeEmailed);
                        datarow["Other1"] = objPurchaseOrderList.Other1 = (objPurchaseOrderList.Other1 == null ? string.Empty : objPurchaseOrderList.Other1);
                        datarow["Other2"] = objPurchaseOrderList.Other2 = (objPurchaseOrderList.Other2 == null ? string.Empty : objPurchaseOrderList.Other2);
                        datarow["FOB"] = objPurchaseOrderList.FOB = (objPurchaseOrderList.FOB == null ? string.Empty : objPurchaseOrderList.FOB);
                        // LinkedTxnID comes from the order's single LinkedTxn value, not from any
                        // per-line list.
                        datarow["LinkedTxnID"] = objPurchaseOrderList.LinkedTxn = (objPurchaseOrderList.LinkedTxn == null ? string.Empty : objPurchaseOrderList.LinkedTxn);

                        //Line Level Field Name in Datarow

                        if (objPurchaseOrderList.ItemFullName.Count == 0 || objPurchaseOrderList.ItemFullName.ElementAtOrDefault(itemRef) == null)
                        {
                            // An empty list, an index past its end (where ElementAtOrDefault gives
                            // the default value), or a null entry all come out as an empty string;
                            // only a present, non-null entry is copied.
                            datarow["ItemRefFullName"] = string.Empty;
                        }
                        else
                        {
                            datarow["ItemRefFullName"] = objPurchaseOrderList.ItemFullName[itemRef];
                        }

                        // Desc is read at the same position as ItemFullName, so these lists must
                        // be built in the same order as TxnLineID for a row to mix values of one
                        // line.
                        if (objPurchaseOrderList.Desc.Count == 0 || objPurchaseOrderList.Desc.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["Desc"] = string.Empty;
                        }
                        else
                        {
                            datarow["Desc"] = objPurchaseOrderList.Desc[itemRef];
                        }

                        // Quantity follows the same rule: with a shorter Quantity list, for
                        // example two entries against three line IDs, the third line row gets an
                        // empty Quantity.
                        if (objPurchaseOrderList.Quantity.Count == 0 || objPurchaseOrderList.Quantity.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["Quantity"] = string.Empty;
                        }
                        else
                        {
                            datarow["Quantity"] = objPurchaseOrderList.Quantity[itemRef];
                        }

                        // The UOM list fills the UnitOfMeasure column; a column name that differs
                        // from its source property is easy to mix up when remapping.
                        if (objPurchaseOrderList.UOM.Count == 0 || objPurchaseOrderList.UOM.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["UnitOfMeasure"] = string.Empty;
                        }
                        else
                        {
                            datarow["UnitOfMeasure"] = objPurchaseOrderList.UOM[itemRef];
                        }
                        // OverrideUOMFullName has its own column, apart from UnitOfMeasure, and
                        // falls back to empty under the same rule.
                        if (objPurchaseOrderList.OverrideUOMFullName.Count == 0 || objPurchaseOrderList.OverrideUOMFullName.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["OverrideUOMFullName"] = string.Empty;
                        }
                        else
                        {
                            datarow["OverrideUOMFullName"] = objPurchaseOrderList.OverrideUOMFullName[itemRef];
                        }


                        // Rate and Amount are copied as stored; nothing here checks that Amount
                        // equals Quantity times Rate.
                        if (objPurchaseOrderList.Rate.Count == 0 || objPurchaseOrderList.Rate.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["Rate"] = string.Empty;
                        }
                        else
                        {

                            datarow["Rate"] = objPurchaseOrderList.Rate[itemRef];
                        }
                        if (objPurchaseOrderList.Amount.Count == 0 || objPurchaseOrderList.Amount.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["Amount"] = string.Empty;
                        }
                        else
                        {
                            datarow["Amount"] = objPurchaseOrderList.Amount[itemRef];
                        }
                        // CustomerRefFullName is read per line, so different lines of one order
                        // can name different customers.
                        if (objPurchaseOrderList.CustomerRefFullName.Count == 0 || objPurchaseOrderList.CustomerRefFullName.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["CustomerRefFullName"] = string.Empty;
                        }
                        else
                        {

                            datarow["CustomerRefFullName"] = objPurchaseOrderList.CustomerRefFullName[itemRef];
                        }
                        // ManufacturerPartNumber is a per-line list indexed by itemRef like the
                        // others.
                        if (objPurchaseOrderList.ManufacturerPartNumber.Count == 0 || objPurchaseOrderList.ManufacturerPartNumber.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["ManufacturerPartNumber"] = string.Empty;
                        }
                        else
                        {

                            datarow["ManufacturerPartNumber"] = objPurchaseOrderList.ManufacturerPartNumber[itemRef];
                        }
                        // LineClass is per line and separate from the header ClassRefFullName
                        // copied above.
                        if (objPurchaseOrderList.LineClass.Count == 0 || objPurchaseOrderList.LineClass.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["LineClass"] = string.Empty;
                        }
                        else
                        {
                            datarow["LineClass"] = objPurchaseOrderList.LineClass[itemRef];
                        }
                        // ServiceDate is copied as stored with no date formatting; a missing entry
                        // gives an empty string.
                        if (objPurchaseOrderList.ServiceDate.Count == 0 || objPurchaseOrderList.ServiceDate.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["ServiceDate"] = string.Empty;
                        }
                        else
                        {
                            datarow["ServiceDate"] = objPurchaseOrderList.ServiceDate[itemRef];
                        }

                        // ReceivedQuantity is per line and kept apart from the header
                        // IsFullyReceived flag.
                        if (objPurchaseOrderList.ReceivedQuantity.Count == 0 || objPurchaseOrderList.ReceivedQuantity.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["ReceivedQuantity"] = string.Empty;
                        }
                        else
                        {
                            datarow["ReceivedQuantity"] = objPurchaseOrderList.ReceivedQuantity[itemRef];

                        }
                        // LineIsManuallyClosed is the per-line closed flag, separate from the
                        // header IsManuallyClosed.
                        if (objPurchaseOrderList.LineIsManuallyClosed.Count == 0 || objPurchaseOrderList.LineIsManuallyClosed.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["LineIsManuallyClosed"] = string.Empty;
                        }
                        else
                        {
                            datarow["LineIsManuallyClosed"] = objPurchaseOrderList.LineIsManuallyClosed[itemRef];
                        }
                        // Custom fields are a list of names and values per order, indexed by k
                        // rather than itemRef, so the same set is written to every line row of the
                        // order.
                        for (int k = 0; k < objPurchaseOrderList.DataExtName.Count; k++)
                        {
                            // Null or empty names are skipped, since a column needs a name.
                            if (!string.IsNullOrEmpty(objPurchaseOrderList.DataExtName[k]))
                            {
                                // A new custom-field name adds a column at once; rows already in
                                // the table, including those of earlier orders, read DBNull in it.
                                if (Ext_dt.Columns.Contains(objPurchaseOrderList.DataExtName[k]) == false)
                                {
                                    // The row being built was made before this column existed, yet
                                    // it can still be written to, because a DataRow is bound to
                                    // its table's live column list.
                                    Ext_dt.Columns.Add(objPurchaseOrderList.DataExtName[k]);
                                }

                                // The value is taken from DataExtValue at index k, so it pairs
                                // with the name at the same index; a repeated name leaves the
                                // later value in the cell.
                                datarow[objPurchaseOrderList.DataExtName[k]] = objPurchaseOrderList.DataExtValue[k];
                            }
                        }
                        // Other1 and Other2 are written again here with the same null-to-empty
                        // rule, so the cells end with the order's current values.
                        datarow["Other1"] = objPurchaseOrderList.Other1 = (objPurchaseOrderList.Other1 == null ? string.Empty : objPurchaseOrderList.Other1);
                        datarow["Other2"] = objPurchaseOrderList.Other2 = (objPurchaseOrderList.Other2 == null ? string.Empty : objPurchaseOrderList.Other2);

                        // LineOther1 and LineOther2 are the per-line counterparts of the header
                        // Other1 and Other2.
                        if (objPurchaseOrderList.LineOther1.Count == 0 || objPurchaseOrderList.LineOther1.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["LineOther1"] = string.Empty;
                        }
                        else
                        {
                            datarow["LineOther1"] = objPurchaseOrderList.LineOther1[itemRef];
                        }
                        if (objPurchaseOrderList.LineOther2.Count == 0 || objPurchaseOrderList.LineOther2.ElementAtOrDefault(itemRef) == null)
                        {
                            datarow["LineOther2"] = string.Empty;

                        }
                        else
                        {
                            datarow["LineOther2"] = objPurchaseOrderList.LineOther2[itemRef];
                        }



                        // The row joins the table only once all its cells are set; later column
                        // additions still extend it.
                        Ext_dt.Rows.Add(datarow);
                    }
                    // Raised outside the null check, so a skipped line leaves its position used;
                    // for TxnLineID ["L1", null, "L3"] rows come from positions 0 and 2.
                    itemRef++;
                }
                // Group rows are built after all line rows of this order; the number of passes is
                // set by GroupLineTxnLineID's length.
                for (int k = 0; k < objPurchaseOrderList.GroupLineTxnLineID.Count; k++)
                {
                    // Declared inside the loop, so it starts again at zero on every pass.
                    int GroupItemLinerRef = 0;
                    // A null group line ID makes no row, but goupItemRef still goes up below,
                    // keeping group positions lined up.
                    if (objPurchaseOrderList.GroupLineTxnLineID[goupItemRef] != null)
                    {
                        DataRow datarow;


                        // A group row gets the same full header copy as a line row, then group
                        // values in place of line values.
                        datarow = Ext_dt.NewRow();
                        // The same null-to-empty write-back as in the line loop; by this point the
                        // line loop has normalized these properties if it added a row.
                        datarow["TxnID"] = objPurchaseOrderList.TxnID = (objPurchaseOrderList.TxnID == null ? string.Empty : objPurchaseOrderList.TxnID);
                        datarow["TxnNumber"] = objPurchaseOrderList.TxnNumber = (objPurchaseOrderList.TxnNumber == null ? string.Empty : objPurchaseOrderList.TxnNumber);

                        datarow["VendorListID"] = objPurchaseOrderList.VendorListID = (objPurchaseOrderList.VendorListID == null ? string.Empty : objPurchaseOrderList.VendorListID);
                        datarow["VendorRefFullName"] = objPurchaseOrderList.VendorRefFullName = (objPurchaseOrderList.VendorRefFullName == null ? string.Empty : objPurchaseOrderList.VendorRefFullName);
                        datarow["ClassRefFullName"] = objPurchaseOrderList.ClassRefFullName = (objPurchaseOrderList.ClassRefFullName == null ? string.Empty : objPurchaseOrderList.ClassRefFullName);
                        datarow["InventorySiteRefFullName"] = objPurchaseOrderList.InventorySiteRefFullName = (objPurchaseOrderList.InventorySiteRefFullName == null ? string.Empty : objPurchaseOrderList.InventorySiteRefFullName);
                        datarow["ShipToEntityRefFullName"] = objPurchaseOrderList.ShipToEntityRefFullName = (objPurchaseOrderList.ShipToEntityRefFullName == null ? string.Empty : objPurchaseOrderList.ShipToEntityRefFullName);
                        datarow["TemplateRefFullName"] = objPurchaseOrderList.TemplateRefFullName = (objPurchaseOrderList.TemplateRefFullName == null ? string.Empty : objPurchaseOrderList.TemplateRefFullName);
                        datarow["TxnDate"] = objPurchaseOrderList.TxnDate = (objPurchaseOrderList.TxnDate == null ? string.Empty : objPurchaseOrderList.TxnDate);
                        datarow["RefNumber"] = objPurchaseOrderList.RefNumber = (objPurchaseOrderList.RefNumber == null ? string.Empty : objPurchaseOrderList.RefNumber);
                        datarow["Addr1"] = objPurchaseOrderList.VendorAddress1 = (objPurchaseOrderList.VendorAddress1 == null ? string.Empty : objPurchaseOrderList.VendorAddress1);
                        datarow["Addr2"] = objPurchaseOrderList.VendorAddress2 = (objPurchaseOrderList.VendorAddress2 == null ? string.Empty : objPurchaseOrderList.VendorAddress2);
                        datarow["Addr3"] = objPurchaseOrderList.VendorAddress3 = (objPurchaseOrderList.VendorAddress3 == null ? string.Empty : objPurchaseOrderList.VendorAddress3);
                        datarow["City"] = objPurchaseOrderList.VendorCity = (objPurchaseOrderList.VendorCity == null ? string.Empty : objPurchaseOrderList.VendorCity);
                        datarow["State"] = objPurchaseOrderList.VendorState = (objPurchaseOrderList.VendorState == null ? string.Empty : objPurchaseOrderList.VendorState);
                        datarow["PostalCode"] = objPurchaseOrderList.VendorPostalCode = (objPurchaseOrderList.VendorPostalCode == null ? string.Empty : objPurchaseOrderList.VendorPostalCode);
                        datarow["Country"] = objPurchaseOrderList.VendorCountry = (objPurchaseOrderList.VendorCountry == null ? string.Empty : objPurchaseOrderList.VendorCountry);
                        datarow["Note"] = objPurchaseOrderList.VendorNote = (objPurchaseOrderList.VendorNote == null ? string.Empty : objPurchaseOrderList.VendorNote);
                        datarow["ShipAddr1"] = objPurchaseOrderList.ShipAddress1 = (objPurchaseOrderList.ShipAddress1 == null ? string.Empty : objPurchaseOrderList.ShipAddress1);
                        datarow["ShipAddr2"] = objPurchaseOrderList.ShipAddress2 = (objPurchaseOrderList.ShipAddress2 == null ? string.Empty : objPurchaseOrderList.ShipAddress2);
                        datarow["ShipAddr3"] = objPurchaseOrderList.ShipAddress3 = (objPurchaseOrderList.ShipAddress3 == null ? string.Empty : objPurchaseOrderList.ShipAddress3);
                        datarow["ShipCity"] = objPurchaseOrderList.ShipCity = (objPurchaseOrderList.ShipCity == null ? string.Empty : objPurchaseOrderList.ShipCity);
                        datarow["ShipState"] = objPurchaseOrderList.ShipState = (objPurchaseOrderList.ShipState == null ? string.Empty : objPurchaseOrderList.ShipState);
                        datarow["ShipPostalCode"] = objPurchaseOrderList.ShipPostalCode = (objPurchaseOrderList.ShipPostalCode == null ? string.Empty : objPurchaseOrderList.ShipPostalCode);
                        datarow["ShipCountry"] = objPurchaseOrderList.ShipCountry = (objPurchaseOrderList.ShipCountry == null ? string.Empty : objPurchaseOrderList.ShipCountry);

                        datarow["TermsRefFullName"] = objPurchaseOrderList.TermsRefFullName = (objPurchaseOrderList.TermsRefFullName == null ? string.Empty : objPurchaseOrderList.TermsRefFullName);
                        datarow["DueDate"] = objPurchaseOrderList.DueDate = (objPurchaseOrderList.DueDate == null ? string.Empty : objPurchaseOrderList.DueDate);
                        datarow["ExpectedDate"] = objPurchaseOrderList.ExpectedDate = (objPurchaseOrderList.ExpectedDate == null ? string.Empty : objPurchaseOrderList.ExpectedDate);
                        datarow["ShipMethodRefFullName"] = objPurchaseOrderList.ShipMethodRefFullName = (objPurchaseOrderList.ShipMethodRefFullName == null ? string.Empty : objPurchaseOrderList.ShipMethodRefFullName);
                        datarow["TotalAmount"] = objPurchaseOrderList.TotalAmount = (objPurchaseOrderList.TotalAmount == null ? string.Empty : objPurchaseOrderList.TotalAmount);
                        datarow["CurrencyRefFullName"] = objPurchaseOrderList.CurrencyRefFullName = (objPurchaseOrderList.CurrencyRefFullName == null ? string.Empty : objPurchaseOrderList.CurrencyRefFullName);
                        datarow["ExchangeRate"] = objPurchaseOrderList.ExchangeRate = (objPurchaseOrderList.ExchangeRate == null ? string.Empty : objPurchaseOrderList.ExchangeRate);
                        datarow["TotalAmountInHomeCurrency"] = objPurchaseOrderList.TotalAmountInHomeCurrency = (objPurchaseOrderList.TotalAmountInHomeCurrency == null ? string.Empty : objPurchaseOrderList.TotalAmountInHomeCurrency);
                        datarow["IsManuallyClosed"] = objPurchaseOrderList.IsManuallyClosed = (objPurchaseOrderList.IsManuallyClosed == null ? string.Empty : objPurchaseOrderList.IsManuallyClosed);
                        datarow["IsFullyReceived"] = objPurchaseOrderList.IsFullyReceived = (objPurchaseOrderList.IsFullyReceived == null ? string.Empty : objPurchaseOrderList.IsFullyReceived);
                        datarow["Memo"] = objPurchaseOrderList.Memo = (objPurchaseOrderList.Memo == null ? string.Empty : objPurchaseOrderList.Memo);
                        datarow["VendorMsg"] = objPurchaseOrderList.VendorMsgFullName = (objPurchaseOrderList.VendorMsgFullName == null ? string.Empty : objPurchaseOrderList.VendorMsgFullName);
                        datarow["IsToBePrinted"] = objPurchaseOrderList.IsToBePrinted = (objPurchaseOrderList.IsToBePrinted == null ? string.Empty : objPurchaseOrderList.IsToBePrinted);
                        datarow["IsToBeEmailed"] = objPurchaseOrderList.IsToBeEmailed = (objPurchaseOrderList.IsToBeEmailed == null ? string.Empty : objPurchaseOrderList.IsToBeEmailed);
                        datarow["Other1"] = objPurchaseOrderList.Other1 = (objPurchaseOrderList.Other1 == null ? string.Empty : objPurchaseOrderList.Other1);
                        datarow["Other2"] = objPurchaseOrderList.Other2 = (objPurchaseOrderList.Other2 == null ? string.Empty : objPurchaseOrderList.Other2);
                        datarow["FOB"] = objPurchaseOrderList.FOB = (objPurchaseOrderList.FOB == null ? string.Empty : objPurchaseOrderList.FOB);
                        // The header block for group rows is the same as for line rows, so a
                        // change to header columns needs making in both places.
                        datarow["LinkedTxnID"] = objPurchaseOrderList.LinkedTxn = (objPurchaseOrderList.LinkedTxn == null ? string.Empty : objPurchaseOrderList.LinkedTxn);


                        //Group level field name for datarow
                        if (objPurchaseOrderList.GroupItemFullName.Count == 0 || objPurchaseOrderList.GroupItemFullName.ElementAtOrDefault(goupItemRef) == null)
                        {
                            // The same fallback as for line values: an empty list, a short list or
                            // a null entry gives an empty string.
                            datarow["GroupItemFullName"] = string.Empty;
                        }
                        else
                        {
                            // The group item name is read at the same index as the group line ID
                            // that gated this row.
                            datarow["GroupItemFullName"] = objPurchaseOrderList.GroupItemFullName[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupDesc.Count == 0 || objPurchaseOrderList.GroupDesc.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupDesc"] = string.Empty;
                        }
                        else
                        {
                            // GroupDesc is read at the same index as GroupItemFullName.
                            datarow["GroupDesc"] = objPurchaseOrderList.GroupDesc[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupQuantity.Count == 0 || objPurchaseOrderList.GroupQuantity.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupQuantity"] = string.Empty;
                        }
                        else
                        {
                            // GroupQuantity is the quantity for the group, separate from
                            // GroupLineQuantity below.
                            datarow["GroupQuantity"] = objPurchaseOrderList.GroupQuantity[goupItemRef];
                        }
                        if (objPurchaseOrderList.GroupInventorySiteLocation.Count == 0 || objPurchaseOrderList.GroupInventorySiteLocation.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupInventorySiteLocation"] = string.Empty;
                        }
                        else
                        {
                            // GroupInventorySiteLocation is read per group position like the other
                            // group values.
                            datarow["GroupInventorySiteLocation"] = objPurchaseOrderList.GroupInventorySiteLocation[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupLineItemFullName.Count == 0 || objPurchaseOrderList.GroupLineItemFullName.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineItemFullName"] = string.Empty;
                        }
                        else
                        {
                            // Group-line values use goupItemRef too, so each group row holds one
                            // group entry and one group-line entry from the same position.
                            datarow["GroupLineItemFullName"] = objPurchaseOrderList.GroupLineItemFullName[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupLineDesc.Count == 0 || objPurchaseOrderList.GroupLineDesc.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineDesc"] = string.Empty;
                        }
                        else
                        {
                            // GroupLineDesc falls back to empty under the same rule.
                            datarow["GroupLineDesc"] = objPurchaseOrderList.GroupLineDesc[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupLineQuantity.Count == 0 || objPurchaseOrderList.GroupLineQuantity.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineQuantity"] = string.Empty;
                        }
                        else
                        {
                            // GroupLineQuantity is read at the same position; a shorter list gives
                            // an empty string for later rows.
                            datarow["GroupLineQuantity"] = objPurchaseOrderList.GroupLineQuantity[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupLineUOM.Count == 0 || objPurchaseOrderList.GroupLineUOM.ElementAtOrDefault(goupItemRef) == null)
                        {

                            // A missing group-line unit of measure gives an empty GroupLineUOM.
                            datarow["GroupLineUOM"] = string.Empty;
                        }
                        else
                        {
                            datarow["GroupLineUOM"] = objPurchaseOrderList.GroupLineUOM[goupItemRef];
                        }
                        if (objPurchaseOrderList.GroupLineOverrideUOM.Count == 0 || objPurchaseOrderList.GroupLineOverrideUOM.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineOverrideUOM"] = string.Empty;
                        }
                        else
                        {
                            // GroupLineOverrideUOM is separate from GroupLineUOM, as on line rows.
                            datarow["GroupLineOverrideUOM"] = objPurchaseOrderList.GroupLineOverrideUOM[goupItemRef];
                        }

                        if (objPurchaseOrderList.GroupLineRate.Count == 0 || objPurchaseOrderList.GroupLineRate.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineRate"] = string.Empty;
                        }
                        else
                        {
                            // GroupLineRate and GroupLineAmount are copied as stored, with no
                            // calculation.
                            datarow["GroupLineRate"] = objPurchaseOrderList.GroupLineRate[goupItemRef];
                        }
                        if (objPurchaseOrderList.GroupLineAmount.Count == 0 || objPurchaseOrderList.GroupLineAmount.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineAmount"] = string.Empty;
                        }
                        else
                        {
                            datarow["GroupLineAmount"] = objPurchaseOrderList.GroupLineAmount[goupItemRef];
                        }

                        // Group-line custom fields come from their own name and value lists,
                        // indexed by p, and are written to every group row of the order.
                        for (int p = 0; p < objPurchaseOrderList.GroupLineDataExtName.Count; p++)
                        {
                            if (!string.IsNullOrEmpty(objPurchaseOrderList.GroupLineDataExtName[p]))
                            {
                                // As with line custom fields, a new name adds a column at once,
                                // and earlier rows read DBNull in it; a name used by both line and
                                // group custom fields shares one column.
                                if (Ext_dt.Columns.Contains(objPurchaseOrderList.GroupLineDataExtName[p]) == false)
                                {
                                    Ext_dt.Columns.Add(objPurchaseOrderList.GroupLineDataExtName[p]);
                                }

                                // The value is taken from GroupLineDataExtValue at the same index
                                // p as its name.
                                datarow[objPurchaseOrderList.GroupLineDataExtName[p]] = objPurchaseOrderList.GroupLineDataExtValue[p];
                            }
                        }

                        if (objPurchaseOrderList.GroupLineOther1.Count == 0 || objPurchaseOrderList.GroupLineOther1.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineOther1"] = string.Empty;
                        }
                        else
                        {
                            // GroupLineOther1 and GroupLineOther2 fall back to empty under the
                            // same rule as the other group values.
                            datarow["GroupLineOther1"] = objPurchaseOrderList.GroupLineOther1[goupItemRef];
                        }
                        if (objPurchaseOrderList.GroupLineOther2.Count == 0 || objPurchaseOrderList.GroupLineOther2.ElementAtOrDefault(goupItemRef) == null)
                        {
                            datarow["GroupLineOther2"] = string.Empty;
                        }
                        else
                        {
                            datarow["GroupLineOther2"] = objPurchaseOrderList.GroupLineOther2[goupItemRef];
                        }


                        // The group row joins the table after the order's line rows and any
                        // earlier group rows.
                        Ext_dt.Rows.Add(datarow);


                        // Raised only when a row was added.
                        GroupItemLinerRef++;
                    }
                    // Raised on every pass, null or not, so goupItemRef always equals k at the
                    // start of the next pass.
                    goupItemRef++;

                }
            }

            // The table name is set only after all rows are built, and is the same fixed name for
            // any input.
            Ext_dt.TableName = "Purchase Order";
            // An empty collection returns a table with only the fixed columns and no rows.
            return Ext_dt;
        }
    }
}
