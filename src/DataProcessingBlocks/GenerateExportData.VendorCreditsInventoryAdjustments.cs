/*
 * Flattens vendor credit and inventory adjustment transactions into DataTables, with one row per
 * transaction line and the transaction's header fields repeated on every row. Each source object
 * holds its line data as parallel lists, one list per field, and the methods walk those lists by a
 * shared position, so entry n of every list describes the same line. Vendor credits yield expense
 * rows, then item rows, then group sub-line rows, while inventory adjustments yield one row per
 * adjustment line. A transaction with no lines yields no rows, and null header text becomes an
 * empty string both in the row and on the source object. The two methods share no state and can be
 * called in any order.
 */
using System.Linq;
using System.Data;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {   
        /// <summary>
        /// Builds the "VendorCredit" table from every credit in the collection. Credits are visited
        /// in collection order, and within each credit the method adds all expense lines, then all
        /// item lines, then the sub-lines of each item group. A row fills only the columns for its
        /// own kind of line and leaves the other line columns unassigned. For example, a credit
        /// with two expense lines, one item line and one group of three sub-lines produces six
        /// rows, each repeating TxnID, vendor, date and amounts.
        /// </summary>
        public DataTable CreateVendorCreditDataTable(Streams.QBVendorCreditListCollection QbVendorCreditList)
        {
            DataTable dtVendorCredit = new DataTable();
            // Columns are added by name only, so each one has the default string type. The header
            // columns come first, then the Exp columns filled by expense rows, the item columns
            // filled by item rows, and the group columns filled by group sub-line rows.
            dtVendorCredit.Columns.Add("TxnID");
            dtVendorCredit.Columns.Add("VendorRefFullName");
            dtVendorCredit.Columns.Add("APAccountFullName");
            dtVendorCredit.Columns.Add("TxnDate");
            dtVendorCredit.Columns.Add("CreditAmount");
            dtVendorCredit.Columns.Add("CurrencyFullName");
            dtVendorCredit.Columns.Add("ExchangeRate");
            dtVendorCredit.Columns.Add("CreditAmountInHomeCurrency");
            dtVendorCredit.Columns.Add("RefNumber");
            dtVendorCredit.Columns.Add("Memo");
            dtVendorCredit.Columns.Add("ExternalGUID");
            // ExpTxnLineID is set only on expense rows, so which line columns are filled in a row
            // shows which kind of line it came from.
            dtVendorCredit.Columns.Add("ExpTxnLineID");
            dtVendorCredit.Columns.Add("ExpAccountFullName");
            dtVendorCredit.Columns.Add("ExpAmount");
            dtVendorCredit.Columns.Add("ExpMemo");
            dtVendorCredit.Columns.Add("ExpCustomerFullName");
            dtVendorCredit.Columns.Add("ExpClassFullName");
            dtVendorCredit.Columns.Add("ExpBillableStatus");
            dtVendorCredit.Columns.Add("ExpSalesRepRefFullName");
            // Item-line columns: ItemFullName through ItemSalesRepRefFullName are filled only by
            // item rows.
            dtVendorCredit.Columns.Add("ItemFullName");
            dtVendorCredit.Columns.Add("SerialNumber");
            dtVendorCredit.Columns.Add("LotNumber");
            dtVendorCredit.Columns.Add("Desc");
            dtVendorCredit.Columns.Add("Quantity");
            dtVendorCredit.Columns.Add("UOM");
            dtVendorCredit.Columns.Add("Cost");
            dtVendorCredit.Columns.Add("ItemAmount");
            dtVendorCredit.Columns.Add("ItemCustomerFullName");
            dtVendorCredit.Columns.Add("ItemClassFullName");
            dtVendorCredit.Columns.Add("ItemBillableStatus");
            dtVendorCredit.Columns.Add("ItemSalesRepRefFullName");
            // ItemGroupFullName repeats on every sub-line row of one group, while the GroupLine
            // columns describe the individual sub-line.
            dtVendorCredit.Columns.Add("ItemGroupFullName");
            dtVendorCredit.Columns.Add("GroupLineItemFullName");
            dtVendorCredit.Columns.Add("GroupLineDesc");
            dtVendorCredit.Columns.Add("GroupLineQuantity");
            dtVendorCredit.Columns.Add("GroupLineUOM");
            dtVendorCredit.Columns.Add("GroupLineCost");
            dtVendorCredit.Columns.Add("GroupLineAmount");
            dtVendorCredit.Columns.Add("GroupLineCustomerFullName");
            dtVendorCredit.Columns.Add("GroupLineClassFullName");
            dtVendorCredit.Columns.Add("GroupLineSalesRepRefFullName");
            dtVendorCredit.Columns.Add("GroupLineBillableStatus");

            // Each credit is handled on its own, and only the rows already added carry over from
            // one credit to the next.
            foreach (Streams.VendorCreditList qbvendorCredit in QbVendorCreditList)
            {
                // These counters are reset for each credit: i drives the expense loop, k indexes
                // the item lists and j indexes the groups.
                int i = 0;
                int j = 00;
                int k = 0;

                // ExpTxnLineID sets how many expense lines there are. The other Exp lists are read
                // at the same position i and may be shorter.
                for (i = 0; i < qbvendorCredit.ExpTxnLineID.Count; i++)
                {
                    // A null line ID skips the line entirely, so no row is written even when other
                    // Exp lists hold values at i.
                    if (qbvendorCredit.ExpTxnLineID[i] != null)
                    {
                        DataRow dr = dtVendorCredit.NewRow();
                        // The header is copied again for every row. A null text field is replaced
                        // by an empty string, and that replacement is also stored back on the
                        // source credit, so later rows and any later reader of the object see the
                        // empty string.
                        dr["TxnID"] = qbvendorCredit.TxnID = (qbvendorCredit.TxnID == null ? string.Empty : qbvendorCredit.TxnID);
                        dr["VendorRefFullName"] = qbvendorCredit.VendorRefFullName = (qbvendorCredit.VendorRefFullName == null ? string.Empty : qbvendorCredit.VendorRefFullName);
                        dr["APAccountFullName"] = qbvendorCredit.APAccountFullName = (qbvendorCredit.APAccountFullName == null ? string.Empty : qbvendorCredit.APAccountFullName);
                        dr["TxnDate"] = qbvendorCredit.TxnDate = (qbvendorCredit.TxnDate == null ? string.Empty : qbvendorCredit.TxnDate);
                        // The three amount fields are copied as they are, with no null
                        // replacement.
                        dr["CreditAmount"] = qbvendorCredit.CreditAmount;
                        dr["CurrencyFullName"] = qbvendorCredit.CurrencyFullName = (qbvendorCredit.CurrencyFullName == null ? string.Empty : qbvendorCredit.CurrencyFullName);
                        dr["ExchangeRate"] = qbvendorCredit.ExchangeRate;
                        dr["CreditAmountInHomeCurrency"] = qbvendorCredit.CreditAmountInHomeCurrency;
                        dr["RefNumber"] = qbvendorCredit.RefNumber = (qbvendorCredit.RefNumber == null ? string.Empty : qbvendorCredit.RefNumber);
                        dr["Memo"] = qbvendorCredit.Memo = (qbvendorCredit.Memo == null ? string.Empty : qbvendorCredit.Memo);
                        dr["ExternalGUID"] = qbvendorCredit.ExternalGUID = (qbvendorCredit.ExternalGUID == null ? string.Empty : qbvendorCredit.ExternalGUID);
                        // ExpTxnLineID[i] is known to be non-null here, so it is copied without a
                        // check.
                        dr["ExpTxnLineID"] = qbvendorCredit.ExpTxnLineID[i];
                        // An empty list, a position past the end of the list, or a null entry all
                        // give an empty cell. ElementAtOrDefault returns the element default
                        // instead of throwing when i is out of range, so a shorter list is
                        // tolerated. The same pattern repeats for each per-line field below.
                        if (qbvendorCredit.ExpAccountfullName.Count == 0 || qbvendorCredit.ExpAccountfullName.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpAccountFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpAccountFullName"] = qbvendorCredit.ExpAccountfullName[i];
                        }
                        if (qbvendorCredit.ExpAmount.Count == 0 || qbvendorCredit.ExpAmount.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpAmount"] = qbvendorCredit.ExpAmount[i];
                        }
                        if (qbvendorCredit.ExpMemo.Count == 0 || qbvendorCredit.ExpMemo.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpMemo"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpMemo"] = qbvendorCredit.ExpMemo[i];
                        }
                        if (qbvendorCredit.ExpCustomerFullName.Count == 0 || qbvendorCredit.ExpCustomerFullName.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpCustomerFullName"] = qbvendorCredit.ExpCustomerFullName[i];
                        }
                        // The values come from ExpClassName but land in the ExpClassFullName
                        // column.
                        if (qbvendorCredit.ExpClassName.Count == 0 || qbvendorCredit.ExpClassName.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpClassFullName"] = qbvendorCredit.ExpClassName[i];
                        }

                        if (qbvendorCredit.ExpBillableStatus.Count == 0 || qbvendorCredit.ExpBillableStatus.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpBillableStatus"] = qbvendorCredit.ExpBillableStatus[i];
                        }

                        if (qbvendorCredit.ExpSalesRepRefFullName.Count == 0 || qbvendorCredit.ExpSalesRepRefFullName.ElementAtOrDefault(i) == null)
                        {
                            dr["ExpSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpSalesRepRefFullName"] = qbvendorCredit.ExpSalesRepRefFullName[i];
                        }
                        // A row from NewRow is not part of the table until Rows.Add, so the row is
                        // added only after all its columns are set.
                        dtVendorCredit.Rows.Add(dr);
                    }
                }

                // For item lines, ItemTxnLineID sets the count, and k indexes the lists instead of
                // the loop variable.
                for (int items = 0; items < qbvendorCredit.ItemTxnLineID.Count; items++)
                {
                    // k starts at zero and advances once at the end of every pass, so it always
                    // equals items here. A null line ID skips the row but not the advance.
                    if (qbvendorCredit.ItemTxnLineID[k] != null)
                    {
                        DataRow dr = dtVendorCredit.NewRow();
                        // The header is copied the same way as for expense rows, including the
                        // write-back of empty strings to the credit.
                        dr["TxnID"] = qbvendorCredit.TxnID = (qbvendorCredit.TxnID == null ? string.Empty : qbvendorCredit.TxnID);
                        dr["VendorRefFullName"] = qbvendorCredit.VendorRefFullName = (qbvendorCredit.VendorRefFullName == null ? string.Empty : qbvendorCredit.VendorRefFullName);
                        dr["APAccountFullName"] = qbvendorCredit.APAccountFullName = (qbvendorCredit.APAccountFullName == null ? string.Empty : qbvendorCredit.APAccountFullName);
                        dr["TxnDate"] = qbvendorCredit.TxnDate = (qbvendorCredit.TxnDate == null ? string.Empty : qbvendorCredit.TxnDate);
                        dr["CreditAmount"] = qbvendorCredit.CreditAmount;
                        dr["CurrencyFullName"] = qbvendorCredit.CurrencyFullName = (qbvendorCredit.CurrencyFullName == null ? string.Empty : qbvendorCredit.CurrencyFullName);
                        dr["ExchangeRate"] = qbvendorCredit.ExchangeRate;
                        dr["CreditAmountInHomeCurrency"] = qbvendorCredit.CreditAmountInHomeCurrency;
                        dr["RefNumber"] = qbvendorCredit.RefNumber = (qbvendorCredit.RefNumber == null ? string.Empty : qbvendorCredit.RefNumber);
                        dr["Memo"] = qbvendorCredit.Memo = (qbvendorCredit.Memo == null ? string.Empty : qbvendorCredit.Memo);
                        dr["ExternalGUID"] = qbvendorCredit.ExternalGUID = (qbvendorCredit.ExternalGUID == null ? string.Empty : qbvendorCredit.ExternalGUID);
                        // Item fields follow the same empty-cell rule as expense fields, read at
                        // position k.
                        if (qbvendorCredit.ItemFullName.Count == 0 || qbvendorCredit.ItemFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemFullName"] = qbvendorCredit.ItemFullName[k];
                        }

                        if (qbvendorCredit.SerialNumber.Count == 0 || qbvendorCredit.SerialNumber.ElementAtOrDefault(k) == null)
                        {
                            dr["SerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SerialNumber"] = qbvendorCredit.SerialNumber[k];
                        }

                        if (qbvendorCredit.LotNumber.Count == 0 || qbvendorCredit.LotNumber.ElementAtOrDefault(k) == null)
                        {
                            dr["LotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LotNumber"] = qbvendorCredit.LotNumber[k];
                        }

                        if (qbvendorCredit.Desc.Count == 0 || qbvendorCredit.Desc.ElementAtOrDefault(k) == null)
                        {
                            dr["Desc"] = string.Empty;
                        }
                        else
                        {
                            dr["Desc"] = qbvendorCredit.Desc[k];
                        }

                        if (qbvendorCredit.Quantity.Count == 0 || qbvendorCredit.Quantity.ElementAtOrDefault(k) == null)
                        {
                            dr["Quantity"] = string.Empty;
                        }
                        else
                        {
                            dr["Quantity"] = qbvendorCredit.Quantity[k];
                        }

                        if (qbvendorCredit.UOM.Count == 0 || qbvendorCredit.UOM.ElementAtOrDefault(k) == null)
                        {
                            dr["UOM"] = string.Empty;
                        }
                        else
                        {
                            dr["UOM"] = qbvendorCredit.UOM[k];
                        }

                        if (qbvendorCredit.Cost.Count == 0 || qbvendorCredit.Cost.ElementAtOrDefault(k) == null)
                        {
                            dr["Cost"] = string.Empty;
                        }
                        else
                        {
                            dr["Cost"] = qbvendorCredit.Cost[k];
                        }

                        if (qbvendorCredit.ItemAmount.Count == 0 || qbvendorCredit.ItemAmount.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemAmount"] = qbvendorCredit.ItemAmount[k];
                        }

                        if (qbvendorCredit.ItemCustomerFullName.Count == 0 || qbvendorCredit.ItemCustomerFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemCustomerFullName"] = qbvendorCredit.ItemCustomerFullName[k];
                        }

                        if (qbvendorCredit.ItemClassFullName.Count == 0 || qbvendorCredit.ItemClassFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemClassFullName"] = qbvendorCredit.ItemClassFullName[k];
                        }

                        if (qbvendorCredit.ItemBillableStatus.Count == 0 || qbvendorCredit.ItemBillableStatus.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemBillableStatus"] = qbvendorCredit.ItemBillableStatus[k];
                        }

                        if (qbvendorCredit.ItemSalesRepRefFullName.Count == 0 || qbvendorCredit.ItemSalesRepRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["ItemSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemSalesRepRefFullName"] = qbvendorCredit.ItemSalesRepRefFullName[k];
                        }

                        // One row is added for each item line whose ID is not null.
                        dtVendorCredit.Rows.Add(dr);
                    }
                    // k advances even for skipped lines, which keeps it aligned with the parallel
                    // item lists.
                    k++;
                }

                // There is one pass per item group. j is the group index for GroupTxnLineID,
                // GroupLineCount and ItemGroupFullName, and it advances once at the end of each
                // pass.
                for (int items = 0; items < qbvendorCredit.GroupTxnLineID.Count; items++)
                {
                    // The sub-lines of all groups are stored back to back in the GroupLine lists,
                    // so this group's first sub-line sits at the sum of the counts of the groups
                    // before it. With GroupLineCount = [2, 3, 1], group 0 starts at 0, group 1 at
                    // 2 and group 2 at 5. The offset is recomputed from the counts on each pass,
                    // so a skipped group still shifts later offsets by its own count.
                    int k1 = qbvendorCredit.GroupLineCount.Take(j).Sum();
                    // A null group line ID skips all of that group's sub-lines.
                    if (qbvendorCredit.GroupTxnLineID[j] != null)
                    {
                        // k1 runs across this group's own sub-lines, which follow those of the
                        // groups before it, and indexes every GroupLine* list. k11 bounds the loop
                        // and moves in step with k1.
                        for (int k11 = 0; k11 < qbvendorCredit.GroupLineCount[j]; k11++)
                        {
                            // GroupLineTxnLineID is read with a plain indexer, so it must hold at
                            // least as many entries as the counts of this group and all groups
                            // before it add up to. A null entry skips that one sub-line.
                            if (qbvendorCredit.GroupLineTxnLineID[k1] != null)
                            {
                                DataRow dr = dtVendorCredit.NewRow();
                                // The header is copied as for the other line kinds, writing empty
                                // strings back to the credit where fields were null.
                                dr["TxnID"] = qbvendorCredit.TxnID = (qbvendorCredit.TxnID == null ? string.Empty : qbvendorCredit.TxnID);
                                dr["VendorRefFullName"] = qbvendorCredit.VendorRefFullName = (qbvendorCredit.VendorRefFullName == null ? string.Empty : qbvendorCredit.VendorRefFullName);
                                dr["APAccountFullName"] = qbvendorCredit.APAccountFullName = (qbvendorCredit.APAccountFullName == null ? string.Empty : qbvendorCredit.APAccountFullName);
                                dr["TxnDate"] = qbvendorCredit.TxnDate = (qbvendorCredit.TxnDate == null ? string.Empty : qbvendorCredit.TxnDate);
                                dr["CreditAmount"] = qbvendorCredit.CreditAmount;
                                dr["CurrencyFullName"] = qbvendorCredit.CurrencyFullName = (qbvendorCredit.CurrencyFullName == null ? string.Empty : qbvendorCredit.CurrencyFullName);
                                dr["ExchangeRate"] = qbvendorCredit.ExchangeRate;
                                dr["CreditAmountInHomeCurrency"] = qbvendorCredit.CreditAmountInHomeCurrency;
                                dr["RefNumber"] = qbvendorCredit.RefNumber = (qbvendorCredit.RefNumber == null ? string.Empty : qbvendorCredit.RefNumber);
                                dr["Memo"] = qbvendorCredit.Memo = (qbvendorCredit.Memo == null ? string.Empty : qbvendorCredit.Memo);
                                dr["ExternalGUID"] = qbvendorCredit.ExternalGUID = (qbvendorCredit.ExternalGUID == null ? string.Empty : qbvendorCredit.ExternalGUID);

                                // ItemGroupFullName is read by group index j with a plain indexer,
                                // so it needs an entry for every group. A null entry gives an
                                // empty cell, and every sub-line row of the group repeats the same
                                // group name.
                                if (qbvendorCredit.ItemGroupFullName[j] == null)
                                {
                                    dr["ItemGroupFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["ItemGroupFullName"] = qbvendorCredit.ItemGroupFullName[j];
                                }
                                // The per-sub-line fields are read at k1 with the same empty-cell
                                // rule, so shorter GroupLine lists are tolerated.
                                if (qbvendorCredit.GroupLineItemFullName.Count == 0 || qbvendorCredit.GroupLineItemFullName.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineItemFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineItemFullName"] = qbvendorCredit.GroupLineItemFullName[k1];
                                }

                                if (qbvendorCredit.GroupLineDesc.Count == 0 || qbvendorCredit.GroupLineDesc.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineDesc"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineDesc"] = qbvendorCredit.GroupLineDesc[k1];
                                }

                                if (qbvendorCredit.GroupLineQuantity.Count == 0 || qbvendorCredit.GroupLineQuantity.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineQuantity"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineQuantity"] = qbvendorCredit.GroupLineQuantity[k1];
                                }

                                if (qbvendorCredit.GroupLineUOM.Count == 0 || qbvendorCredit.GroupLineUOM.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineUOM"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineUOM"] = qbvendorCredit.GroupLineUOM[k1];
                                }

                                if (qbvendorCredit.GroupLineCost.Count == 0 || qbvendorCredit.GroupLineCost.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineCost"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineCost"] = qbvendorCredit.GroupLineCost[k1];
                                }

                                if (qbvendorCredit.GroupLineAmount.Count == 0 || qbvendorCredit.GroupLineAmount.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineAmount"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineAmount"] = qbvendorCredit.GroupLineAmount[k1];
                                }

                                if (qbvendorCredit.GroupLineCustomerFullName.Count == 0 || qbvendorCredit.GroupLineCustomerFullName.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineCustomerFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineCustomerFullName"] = qbvendorCredit.GroupLineCustomerFullName[k1];
                                }

                                if (qbvendorCredit.GroupLineClassFullName.Count == 0 || qbvendorCredit.GroupLineClassFullName.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineClassFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineClassFullName"] = qbvendorCredit.GroupLineClassFullName[k1];
                                }

                                if (qbvendorCredit.GroupLineBillableStatus.Count == 0 || qbvendorCredit.GroupLineBillableStatus.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineBillableStatus"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineBillableStatus"] = qbvendorCredit.GroupLineBillableStatus[k1];
                                }

                                if (qbvendorCredit.GroupLineSalesRepRefFullName.Count == 0 || qbvendorCredit.GroupLineSalesRepRefFullName.ElementAtOrDefault(k1) == null)
                                {
                                    dr["GroupLineSalesRepRefFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineSalesRepRefFullName"] = qbvendorCredit.GroupLineSalesRepRefFullName[k1];
                                }

                                // One row is added per non-null sub-line of a non-null group.
                                dtVendorCredit.Rows.Add(dr);
                            }
                            // k1 advances for skipped sub-lines too, keeping the later sub-lines
                            // of this group at their proper positions.
                            k1++;
                        }


                    }
                    // j advances whether or not the group was skipped, which matches the offset
                    // sum at the top of the loop.
                    j++;
                }
            }
            // The table is named only after it is filled, and the name does not change the rows.
            dtVendorCredit.TableName = "VendorCredit";
            // An empty collection still returns the full set of columns, with no rows.
            return dtVendorCredit;
        }

        /// <summary>
        /// Builds the "InventoryAdjustment" table, with one row for each adjustment line whose line
        /// ID is not null and the adjustment's header fields repeated on each row. Adjustments are
        /// visited in collection order and their lines in list order, and an adjustment with no
        /// lines adds no rows. Every column is added by name only, so each has the default string
        /// type.
        /// </summary>
        public DataTable CreateInventoryAdjustmentDataTable(Streams.QBInventoryAdjustmentListCollection QbInventoryAdjustmentList)
        {
            DataTable dtInventoryAdjustment = new DataTable();
            // The header columns come first, followed by one set of per-line columns.
            dtInventoryAdjustment.Columns.Add("TxnID");
            dtInventoryAdjustment.Columns.Add("AccountFullName");
            dtInventoryAdjustment.Columns.Add("InventorySiteRefFullName");
            dtInventoryAdjustment.Columns.Add("TxnDate");
            dtInventoryAdjustment.Columns.Add("RefNumber");
            dtInventoryAdjustment.Columns.Add("CustomerRefFullName");
            dtInventoryAdjustment.Columns.Add("ClassRefFullName");
            dtInventoryAdjustment.Columns.Add("Memo");
            dtInventoryAdjustment.Columns.Add("ExternalGUID");
            // TxnLineID holds the adjustment line's own ID, separate from the header TxnID.
            dtInventoryAdjustment.Columns.Add("TxnLineID");
            dtInventoryAdjustment.Columns.Add("ItemFullName");
            dtInventoryAdjustment.Columns.Add("SerialNumber");
            dtInventoryAdjustment.Columns.Add("LotNumber");
            dtInventoryAdjustment.Columns.Add("InventorySiteLocationRefFullName");
            dtInventoryAdjustment.Columns.Add("QuantityDifference");
            dtInventoryAdjustment.Columns.Add("ValueDifference");

            // Each adjustment is handled on its own, and no counter carries over between
            // adjustments.
            foreach (Streams.InventoryAdjustmentList qbInventoryAdjustment in QbInventoryAdjustmentList)
            {
                // i is reset for each adjustment and indexes every line list. It advances at the
                // end of each pass together with j, so the two are always equal.
                int i = 0;
                for (int j = 0; j < qbInventoryAdjustment.InvenAdjLineTxnLineID.Count; j++)
                {
                    // InvenAdjLineTxnLineID sets the number of lines. A null ID at i skips that
                    // line, but i still advances.
                    if (qbInventoryAdjustment.InvenAdjLineTxnLineID[i] != null)
                    {
                        DataRow dr = dtInventoryAdjustment.NewRow();
                        // The same null-to-empty rule as the vendor credit header applies here,
                        // including writing the empty string back onto the source adjustment.
                        dr["TxnID"] = qbInventoryAdjustment.TxnID = (qbInventoryAdjustment.TxnID == null ? string.Empty : qbInventoryAdjustment.TxnID);
                        dr["AccountFullName"] = qbInventoryAdjustment.AccountFullName = (qbInventoryAdjustment.AccountFullName == null ? string.Empty : qbInventoryAdjustment.AccountFullName);
                        dr["InventorySiteRefFullName"] = qbInventoryAdjustment.InventorySiteRefFullName = (qbInventoryAdjustment.InventorySiteRefFullName == null ? string.Empty : qbInventoryAdjustment.InventorySiteRefFullName);
                        dr["TxnDate"] = qbInventoryAdjustment.TxnDate = (qbInventoryAdjustment.TxnDate == null ? string.Empty : qbInventoryAdjustment.TxnDate);
                        dr["RefNumber"] = qbInventoryAdjustment.RefNumber = (qbInventoryAdjustment.RefNumber == null ? string.Empty : qbInventoryAdjustment.RefNumber);
                        dr["Memo"] = qbInventoryAdjustment.Memo = (qbInventoryAdjustment.Memo == null ? string.Empty : qbInventoryAdjustment.Memo);
                        dr["CustomerRefFullName"] = qbInventoryAdjustment.CustomerRefFullName = (qbInventoryAdjustment.CustomerRefFullName == null ? string.Empty : qbInventoryAdjustment.CustomerRefFullName);
                        dr["ClassRefFullName"] = qbInventoryAdjustment.ClassRefFullName = (qbInventoryAdjustment.ClassRefFullName == null ? string.Empty : qbInventoryAdjustment.ClassRefFullName);
                        dr["ExternalGUID"] = qbInventoryAdjustment.ExternalGUID = (qbInventoryAdjustment.ExternalGUID == null ? string.Empty : qbInventoryAdjustment.ExternalGUID);
                        // The line ID is known to be non-null here, so it is copied without a
                        // check.
                        dr["TxnLineID"] = qbInventoryAdjustment.InvenAdjLineTxnLineID[i];
                        // Line fields are read at position i from parallel lists that may be
                        // shorter than the ID list. An empty list, a position past the end, or a
                        // null entry gives an empty cell. The item value comes from
                        // InvenAdjLineItemRef but fills the ItemFullName column.
                        if (qbInventoryAdjustment.InvenAdjLineItemRef.Count == 0 || qbInventoryAdjustment.InvenAdjLineItemRef.ElementAtOrDefault(i) == null)
                        {
                            dr["ItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemFullName"] = qbInventoryAdjustment.InvenAdjLineItemRef[i];
                        }
                        if (qbInventoryAdjustment.InvenAdjLineSerialNumber.Count == 0 || qbInventoryAdjustment.InvenAdjLineSerialNumber.ElementAtOrDefault(i) == null)
                        {
                            dr["SerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SerialNumber"] = qbInventoryAdjustment.InvenAdjLineSerialNumber[i];
                        }

                        if (qbInventoryAdjustment.InvenAdjLineLotNumber.Count == 0 || qbInventoryAdjustment.InvenAdjLineLotNumber.ElementAtOrDefault(i) == null)
                        {
                            dr["LotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LotNumber"] = qbInventoryAdjustment.InvenAdjLineLotNumber[i];
                        }

                        // The location values come from InvenAdjLineInvSiteLocRef.
                        if (qbInventoryAdjustment.InvenAdjLineInvSiteLocRef.Count == 0 || qbInventoryAdjustment.InvenAdjLineInvSiteLocRef.ElementAtOrDefault(i) == null)
                        {
                            dr["InventorySiteLocationRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["InventorySiteLocationRefFullName"] = qbInventoryAdjustment.InvenAdjLineInvSiteLocRef[i];
                        }

                        // Quantity and value differences are copied as they are when present, with
                        // no arithmetic, so the table only reshapes the data.
                        if (qbInventoryAdjustment.InvenAdjLineQuantityDifference.Count == 0 || qbInventoryAdjustment.InvenAdjLineQuantityDifference.ElementAtOrDefault(i) == null)
                        {
                            dr["QuantityDifference"] = string.Empty;
                        }
                        else
                        {
                            dr["QuantityDifference"] = qbInventoryAdjustment.InvenAdjLineQuantityDifference[i];
                        }

                        if (qbInventoryAdjustment.InvenAdjLineValueDifference.Count == 0 || qbInventoryAdjustment.InvenAdjLineValueDifference.ElementAtOrDefault(i) == null)
                        {
                            dr["ValueDifference"] = string.Empty;
                        }
                        else
                        {
                            dr["ValueDifference"] = qbInventoryAdjustment.InvenAdjLineValueDifference[i];
                        }
                        // A row is added only for a line with a non-null ID, after all its columns
                        // are set.
                        dtInventoryAdjustment.Rows.Add(dr);
                    }
                    // i advances for skipped lines as well, keeping every later line aligned with
                    // its entries in the parallel lists.
                    i++;
                }
            }
            // The name is set after the rows are added, and the table is returned with its columns
            // even when no adjustment produced a row.
            dtInventoryAdjustment.TableName = "InventoryAdjustment";
            return dtInventoryAdjustment;
        }
    }
}
