/*
 * Flattens a collection of credit card credits into one string-column DataTable for export. Each
 * credit produces one row per expense line, one per item line, and one per non-null line inside a
 * non-null item group, in that order. Every row repeats the credit's header fields, so a credit
 * with three expense lines and two item lines yields five rows that share one TxnID. Line values
 * come from parallel lists on each credit, read at a per-section cursor. Group lines are stored
 * flat across all groups, so each group's slice is found by summing the line counts of the groups
 * before it.
 */
using System.Data;
using System.Linq;
using Streams;
using System.Windows.Forms;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds the table in one pass: all columns first, then rows for each credit in collection
        /// order. Cells outside a row's own section are never assigned, so an expense row holds
        /// DBNull in every Item* and GroupLine* column.
        /// </summary>
        public DataTable CreateCreditCardCreditDataTable(Streams.QBCreditCardCreditListCollection QbCreditCardChargeList)
        {
            // Has 45 columns, each added by name only, which gives it the default string type: 12
            // header, 8 expense, 13 item and 12 group columns.
            System.Data.DataTable ItemDataTable = new System.Data.DataTable();
            ItemDataTable.Columns.Add("TxnID");
            ItemDataTable.Columns.Add("AccountFullName");
            ItemDataTable.Columns.Add("PayeeEntityFullName");
            ItemDataTable.Columns.Add("TxnDate");
            ItemDataTable.Columns.Add("Amount");
            ItemDataTable.Columns.Add("CurrencyFullName");
            ItemDataTable.Columns.Add("ExchangeRate");
            ItemDataTable.Columns.Add("AmountInHomeCurrency");
            ItemDataTable.Columns.Add("RefNumber");
            ItemDataTable.Columns.Add("Memo");
            ItemDataTable.Columns.Add("IsTaxIncluded");
            ItemDataTable.Columns.Add("SalesTaxCodeFullName");
            // Expense columns, filled only by rows from the expense loop.
            ItemDataTable.Columns.Add("ExpAccountFullName");
            ItemDataTable.Columns.Add("ExpAmount");
            ItemDataTable.Columns.Add("ExpMemo");
            ItemDataTable.Columns.Add("ExpCustomerFullName");
            ItemDataTable.Columns.Add("ExpClassFullName");
            ItemDataTable.Columns.Add("ExpSalesTaxCodeFullName");
            ItemDataTable.Columns.Add("ExpBillableStatus");
            ItemDataTable.Columns.Add("ExpSalesRepRefFullName");
            // Item columns, filled only by rows from the item loop.
            ItemDataTable.Columns.Add("ItemFullName");
            ItemDataTable.Columns.Add("SerialNumber");
            ItemDataTable.Columns.Add("LotNumber");
            ItemDataTable.Columns.Add("Desc");
            ItemDataTable.Columns.Add("Quantity");
            ItemDataTable.Columns.Add("UOM");
            ItemDataTable.Columns.Add("Cost");
            ItemDataTable.Columns.Add("ItemAmount");
            ItemDataTable.Columns.Add("ItemCustomerFullName");
            ItemDataTable.Columns.Add("ItemClassFullName");
            ItemDataTable.Columns.Add("ItemSalesTaxFullName");
            ItemDataTable.Columns.Add("ItemBillableStatus");
            ItemDataTable.Columns.Add("ItemSalesRepRefFullName");
            // Group columns, filled only by rows from the nested group loop.
            ItemDataTable.Columns.Add("ItemGroupFullName");
            ItemDataTable.Columns.Add("GroupLineItemFullName");
            ItemDataTable.Columns.Add("GroupLineDesc");
            ItemDataTable.Columns.Add("GroupLineQuantity");
            ItemDataTable.Columns.Add("GroupLineUOM");
            ItemDataTable.Columns.Add("GroupLineCost");
            ItemDataTable.Columns.Add("GroupLineAmount");
            ItemDataTable.Columns.Add("GroupLineCustomerFullName");
            ItemDataTable.Columns.Add("GroupLineClassFullName");
            ItemDataTable.Columns.Add("GroupLineSalesTaxFullName");
            ItemDataTable.Columns.Add("GroupLineBillableStatus");
            ItemDataTable.Columns.Add("GroupLineSalesRepRefFullName");

            // A credit with no expense, item or group lines adds no row, so its header values
            // never reach the table.
            foreach (CreditCardCreditList item in QbCreditCardChargeList)
            {
                // c, d and i are per-credit cursors into the expense, item and group lists. They
                // restart at zero for each credit and advance in step with j, x and k.
                int c = 0;
                int d = 0;
                int i = 0;
                string str = null;

                // ExpTxnLineID's count alone decides how many expense rows this credit gets; every
                // other Exp* list is read at the same position c.
                for (int j = 0; j < item.ExpTxnLineID.Count; j++)
                {
                    DataRow dr = ItemDataTable.NewRow();
                    // A null header string is replaced by an empty string and written back onto
                    // the credit, so afterwards the credit's header string properties are
                    // non-null. The same assignment repeats in every loop, giving identical header
                    // cells on all of a credit's rows.
                    dr["TxnID"] = str = item.TxnID = item.TxnID == null ? string.Empty : item.TxnID;
                    dr["AccountFullName"] = str = item.AccountFullName = item.AccountFullName == null ? string.Empty : item.AccountFullName;
                    dr["PayeeEntityFullName"] = str = item.PayeeEntityFullName = item.PayeeEntityFullName == null ? string.Empty : item.PayeeEntityFullName;
                    dr["TxnDate"] = str = item.TxnDate = item.TxnDate == null ? string.Empty : item.TxnDate;
                    // Amount, ExchangeRate and AmountInHomeCurrency are copied as they are,
                    // without the null-to-empty step used for the header strings.
                    dr["Amount"] = item.Amount;
                    dr["CurrencyFullName"] = str = item.CurrencyFullName = item.CurrencyFullName == null ? string.Empty : item.CurrencyFullName;
                    dr["ExchangeRate"] = item.ExchangeRate;
                    dr["AmountInHomeCurrency"] = item.AmountInHomeCurrency;
                    dr["RefNumber"] = str = item.RefNumber = item.RefNumber == null ? string.Empty : item.RefNumber;
                    dr["Memo"] = str = item.Memo = item.Memo == null ? string.Empty : item.Memo;
                    dr["IsTaxIncluded"] = str = item.IsTaxIncluded = item.IsTaxIncluded == null ? string.Empty : item.IsTaxIncluded;
                    dr["SalesTaxCodeFullName"] = str = item.SalesTaxCodeFullName = item.SalesTaxCodeFullName == null ? string.Empty : item.SalesTaxCodeFullName;

                    // Count == 0 covers an empty list. ElementAtOrDefault returns the element
                    // type's default instead of throwing when c is past the end, so for a list of
                    // reference values a shorter list or a null entry gives an empty cell.
                    if (item.ExpAccountfullName.Count == 0 || item.ExpAccountfullName.ElementAtOrDefault(c) == null)
                    { dr["ExpAccountFullName"] = string.Empty; }
                    else { dr["ExpAccountFullName"] = item.ExpAccountfullName[c]; }

                    if (item.ExpAmount.Count == 0 || item.ExpAmount.ElementAtOrDefault(c) == null)
                    { dr["ExpAmount"] = string.Empty; }
                    else { dr["ExpAmount"] = item.ExpAmount[c]; }

                    // Example: with three expense lines but only two memos, c is 2 on the third
                    // row, ElementAtOrDefault returns null, and that row gets an empty ExpMemo.
                    if (item.ExpMemo.Count == 0 || item.ExpMemo.ElementAtOrDefault(c) == null)
                    { dr["ExpMemo"] = string.Empty; }
                    else { dr["ExpMemo"] = item.ExpMemo[c]; }

                    if (item.ExpCustomerFullName.Count == 0 || item.ExpCustomerFullName.ElementAtOrDefault(c) == null)
                    { dr["ExpCustomerFullName"] = string.Empty; }
                    else { dr["ExpCustomerFullName"] = item.ExpCustomerFullName[c]; }

                    if (item.ExpClassName.Count == 0 || item.ExpClassName.ElementAtOrDefault(c) == null)
                    { dr["ExpClassFullName"] = string.Empty; }
                    else { dr["ExpClassFullName"] = item.ExpClassName[c]; }

                    if (item.ExpSalesTaxCodefullName.Count == 0 || item.ExpSalesTaxCodefullName.ElementAtOrDefault(c) == null)
                    { dr["ExpSalesTaxCodeFullName"] = string.Empty; }
                    else { dr["ExpSalesTaxCodeFullName"] = item.ExpSalesTaxCodefullName[c]; }

                    if (item.ExpBillableStatus.Count == 0 || item.ExpBillableStatus.ElementAtOrDefault(c) == null)
                    { dr["ExpBillableStatus"] = string.Empty; }
                    else { dr["ExpBillableStatus"] = item.ExpBillableStatus[c]; }

                    if (item.ExpSalesRepRef.Count == 0 || item.ExpSalesRepRef.ElementAtOrDefault(c) == null)
                    { dr["ExpSalesRepRefFullName"] = string.Empty; }
                    else { dr["ExpSalesRepRefFullName"] = item.ExpSalesRepRef[c]; }
                    // Rows keep insertion order, so all of a credit's expense rows come before its
                    // item rows.
                    ItemDataTable.Rows.Add(dr);
                    // c always equals j after this step, so the expense lists and ExpTxnLineID
                    // stay aligned line for line.
                    c++;
                }

                // One row per item line, counted by ItemTxnLineID. These rows leave the Exp* and
                // group columns unset.
                for (int x = 0; x < item.ItemTxnLineID.Count; x++)
                {
                    DataRow dr = ItemDataTable.NewRow();
                    dr["TxnID"] = str = item.TxnID = item.TxnID == null ? string.Empty : item.TxnID;
                    dr["AccountFullName"] = str = item.AccountFullName = item.AccountFullName == null ? string.Empty : item.AccountFullName;
                    dr["PayeeEntityFullName"] = str = item.PayeeEntityFullName = item.PayeeEntityFullName == null ? string.Empty : item.PayeeEntityFullName;
                    dr["TxnDate"] = str = item.TxnDate = item.TxnDate == null ? string.Empty : item.TxnDate;
                    dr["Amount"] = item.Amount;
                    dr["CurrencyFullName"] = str = item.CurrencyFullName = item.CurrencyFullName == null ? string.Empty : item.CurrencyFullName;
                    dr["ExchangeRate"] = item.ExchangeRate;
                    dr["AmountInHomeCurrency"] = item.AmountInHomeCurrency;
                    dr["RefNumber"] = str = item.RefNumber = item.RefNumber == null ? string.Empty : item.RefNumber;
                    dr["Memo"] = str = item.Memo = item.Memo == null ? string.Empty : item.Memo;
                    dr["IsTaxIncluded"] = str = item.IsTaxIncluded = item.IsTaxIncluded == null ? string.Empty : item.IsTaxIncluded;
                    dr["SalesTaxCodeFullName"] = str = item.SalesTaxCodeFullName = item.SalesTaxCodeFullName == null ? string.Empty : item.SalesTaxCodeFullName;
                    // d plays the role c plays for expenses: every item list is read at the same
                    // position, so all cells in one row describe the same item line.
                    if (item.ItemFullName.Count == 0 || item.ItemFullName.ElementAtOrDefault(d) == null)
                    { dr["ItemFullName"] = string.Empty; }
                    else { dr["ItemFullName"] = item.ItemFullName[d]; }

                    if (item.SerialNumber.Count == 0 || item.SerialNumber.ElementAtOrDefault(d) == null)
                    { dr["SerialNumber"] = string.Empty; }
                    else { dr["SerialNumber"] = item.SerialNumber[d]; }

                    if (item.LotNumber.Count == 0 || item.LotNumber.ElementAtOrDefault(d) == null)
                    { dr["LotNumber"] = string.Empty; }
                    else { dr["LotNumber"] = item.LotNumber[d]; }

                    if (item.Desc.Count == 0 || item.Desc.ElementAtOrDefault(d) == null)
                    { dr["Desc"] = string.Empty; }
                    else { dr["Desc"] = item.Desc[d]; }

                    if (item.Quantity.Count == 0 || item.Quantity.ElementAtOrDefault(d) == null)
                    { dr["Quantity"] = string.Empty; }
                    else { dr["Quantity"] = item.Quantity[d]; }

                    if (item.UOM.Count == 0 || item.UOM.ElementAtOrDefault(d) == null)
                    { dr["UOM"] = string.Empty; }
                    else { dr["UOM"] = item.UOM[d]; }

                    if (item.Cost.Count == 0 || item.Cost.ElementAtOrDefault(d) == null)
                    { dr["Cost"] = string.Empty; }
                    else { dr["Cost"] = item.Cost[d]; }

                    if (item.ItemAmount.Count == 0 || item.ItemAmount.ElementAtOrDefault(d) == null)
                    { dr["ItemAmount"] = string.Empty; }
                    else { dr["ItemAmount"] = item.ItemAmount[d]; }

                    if (item.ItemCustomerFullName.Count == 0 || item.ItemCustomerFullName.ElementAtOrDefault(d) == null)
                    { dr["ItemCustomerFullName"] = string.Empty; }
                    else { dr["ItemCustomerFullName"] = item.ItemCustomerFullName[d]; }

                    if (item.ItemClassFullName.Count == 0 || item.ItemClassFullName.ElementAtOrDefault(d) == null)
                    { dr["ItemClassFullName"] = string.Empty; }
                    else { dr["ItemClassFullName"] = item.ItemClassFullName[d]; }

                    if (item.ItemSalesTaxCodeFullName.Count == 0 || item.ItemSalesTaxCodeFullName.ElementAtOrDefault(d) == null)
                    { dr["ItemSalesTaxFullName"] = string.Empty; }
                    else { dr["ItemSalesTaxFullName"] = item.ItemSalesTaxCodeFullName[d]; }

                    if (item.ItemBillableStatus.Count == 0 || item.ItemBillableStatus.ElementAtOrDefault(d) == null)
                    { dr["ItemBillableStatus"] = string.Empty; }
                    else { dr["ItemBillableStatus"] = item.ItemBillableStatus[d]; }

                    if (item.ItemSalesRepRef.Count == 0 || item.ItemSalesRepRef.ElementAtOrDefault(d) == null)
                    { dr["ItemSalesRepRefFullName"] = string.Empty; }
                    else { dr["ItemSalesRepRefFullName"] = item.ItemSalesRepRef[d]; }

                    // Item rows follow the credit's expense rows and come before its group rows.
                    ItemDataTable.Rows.Add(dr);
                    d++;
                }

                // Each group loops over its own group lines only, so each non-null group line
                // gives one row under its own group.
                for (int k = 0; k < item.GroupTxnLineID.Count; k++)
                {
                    // Offset of group i's first line in the flat GroupLine* lists. Example:
                    // GroupLineCount = [2, 3] gives cnt 0 for group 0 and 2 for group 1, whose
                    // lines sit at positions 2, 3 and 4. Recomputing it from i on each pass keeps
                    // the offset right even after a null group skipped its inner loop.
                    int cnt = item.GroupLineCount.Take(i).Sum();
                    // A group with a null TxnLineID emits no rows. i still advances below, and its
                    // line count still enters the next group's offset, so later groups are read
                    // from the right slice.
                    if (item.GroupTxnLineID[i] != null)
                    {
                        // cnt starts at this group's first line, after the lines of the groups
                        // before it, and moves in step with b. It indexes every GroupLine* list
                        // in parallel with GroupLineTxnLineID.
                        for (int b = 0; b < item.GroupLineCount[i]; b++)
                        {
                            // GroupLineTxnLineID is indexed directly, so it must hold at least as
                            // many entries as the counts summed through this group. A shorter list
                            // throws here rather than giving an empty cell. A null line adds no
                            // row, but cnt still moves.
                            if (item.GroupLineTxnLineID[cnt] != null)
                            {
                                // Group rows carry the header, ItemGroupFullName and GroupLine*
                                // values and leave the Exp* and Item* columns unset.
                                DataRow dr = ItemDataTable.NewRow();
                                dr["TxnID"] = str = item.TxnID = item.TxnID == null ? string.Empty : item.TxnID;
                                dr["AccountFullName"] = str = item.AccountFullName = item.AccountFullName == null ? string.Empty : item.AccountFullName;
                                dr["PayeeEntityFullName"] = str = item.PayeeEntityFullName = item.PayeeEntityFullName == null ? string.Empty : item.PayeeEntityFullName;
                                dr["TxnDate"] = str = item.TxnDate = item.TxnDate == null ? string.Empty : item.TxnDate;
                                dr["Amount"] = item.Amount;
                                dr["CurrencyFullName"] = str = item.CurrencyFullName = item.CurrencyFullName == null ? string.Empty : item.CurrencyFullName;
                                dr["ExchangeRate"] = item.ExchangeRate;
                                dr["AmountInHomeCurrency"] = item.AmountInHomeCurrency;
                                dr["RefNumber"] = str = item.RefNumber = item.RefNumber == null ? string.Empty : item.RefNumber;
                                dr["Memo"] = str = item.Memo = item.Memo == null ? string.Empty : item.Memo;
                                dr["IsTaxIncluded"] = str = item.IsTaxIncluded = item.IsTaxIncluded == null ? string.Empty : item.IsTaxIncluded;
                                dr["SalesTaxCodeFullName"] = str = item.SalesTaxCodeFullName = item.SalesTaxCodeFullName == null ? string.Empty : item.SalesTaxCodeFullName;

                                // The group name is read at the group index i, not at cnt, so
                                // every row from one group repeats that group's name.
                                if (item.ItemGroupFullName.Count == 0 || item.ItemGroupFullName.ElementAtOrDefault(i) == null)
                                { dr["ItemGroupFullName"] = string.Empty; }
                                else { dr["ItemGroupFullName"] = item.ItemGroupFullName[i]; }

                                // Per-line group values are read at cnt, with the same empty-cell
                                // fallback as the expense and item sections.
                                if (item.GroupLineItemFullName.Count == 0 || item.GroupLineItemFullName.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineItemFullName"] = string.Empty; }
                                else { dr["GroupLineItemFullName"] = item.GroupLineItemFullName[cnt]; }

                                if (item.GroupLineDesc.Count == 0 || item.GroupLineDesc.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineDesc"] = string.Empty; }
                                else { dr["GroupLineDesc"] = item.GroupLineDesc[cnt]; }

                                if (item.GroupLineQuantity.Count == 0 || item.GroupLineQuantity.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineQuantity"] = string.Empty; }
                                else { dr["GroupLineQuantity"] = item.GroupLineQuantity[cnt]; }

                                if (item.GroupLineUOM.Count == 0 || item.GroupLineUOM.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineUOM"] = string.Empty; }
                                else { dr["GroupLineUOM"] = item.GroupLineUOM[cnt]; }

                                if (item.GroupLineCost.Count == 0 || item.GroupLineCost.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineCost"] = string.Empty; }
                                else { dr["GroupLineCost"] = item.GroupLineCost[cnt]; }

                                if (item.GroupLineAmount.Count == 0 || item.GroupLineAmount.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineAmount"] = string.Empty; }
                                else { dr["GroupLineAmount"] = item.GroupLineAmount[cnt]; }

                                if (item.GroupLineCustomerFullName.Count == 0 || item.GroupLineCustomerFullName.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineCustomerFullName"] = string.Empty; }
                                else { dr["GroupLineCustomerFullName"] = item.GroupLineCustomerFullName[cnt]; }

                                if (item.GroupLineClassFullName.Count == 0 || item.GroupLineClassFullName.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineClassFullName"] = string.Empty; }
                                else { dr["GroupLineClassFullName"] = item.GroupLineClassFullName[cnt]; }

                                if (item.GroupLineSalesTaxCodeFullName.Count == 0 || item.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineSalesTaxFullName"] = string.Empty; }
                                else { dr["GroupLineSalesTaxFullName"] = item.GroupLineSalesTaxCodeFullName[cnt]; }

                                if (item.GroupLineBillableStatus.Count == 0 || item.GroupLineBillableStatus.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineBillableStatus"] = string.Empty; }
                                else { dr["GroupLineBillableStatus"] = item.GroupLineBillableStatus[cnt]; }

                                if (item.GroupLineSalesRepRef.Count == 0 || item.GroupLineSalesRepRef.ElementAtOrDefault(cnt) == null)
                                { dr["GroupLineSalesRepRefFullName"] = string.Empty; }
                                else { dr["GroupLineSalesRepRefFullName"] = item.GroupLineSalesRepRef[cnt]; }

                                // Only non-null group lines reach this point, so the row count of
                                // a group can be smaller than its GroupLineCount entry.
                                ItemDataTable.Rows.Add(dr);
                            }
                            // cnt advances for every position in the group, including skipped null
                            // lines, which keeps it in step with b.
                            cnt++;
                        }
                    }
                    // i tracks k, so GroupTxnLineID, ItemGroupFullName and GroupLineCount are all
                    // read at the same group position.
                    i++;
                }
            }
            // The table is named before it is returned, so downstream code, such as a DataSet that
            // holds it, can refer to it as CreditCardCredit.
            ItemDataTable.TableName = "CreditCardCredit";
            return ItemDataTable;
        }
    }
}
