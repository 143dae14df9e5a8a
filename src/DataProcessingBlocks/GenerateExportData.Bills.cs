/*
 * Flattens a collection of bills into one DataTable named "Bill" for export, with one row per
 * expense line, item line and group line of each bill. CreateBillDataTable first fixes the column
 * set. It then walks each bill's parallel per-line lists in three passes, one per line kind, and
 * copies the bill's header fields onto every row. Group lines are found by position, using the
 * running totals in GroupLineCount. Custom-field columns are added while item rows are built, and
 * null header strings are replaced with empty strings on the bill objects themselves, so the call
 * changes its input.
 */
using DataProcessingBlocks;
using System;
using System.Data;
using System.Linq;


namespace DataProcessingBlocks
{
    #region Export DataTable Creation

    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds and returns the table; each bill contributes its expense rows first, then its
        /// item rows, then its group-line rows. A bill whose line lists are all empty, or hold only
        /// nulls, adds no rows. An empty collection yields a table with only the fixed columns.
        /// </summary>
        public DataTable CreateBillDataTable(Streams.QBBillListCollection QbBillListcoll)
        {
            // Columns added by name alone are string-typed and have no default, so any column a
            // row does not set is left as DBNull.
            DataTable Billdt = new DataTable();

            //Bill
            Billdt.Columns.Add("TxnID");
            Billdt.Columns.Add("VendorFullName");
            Billdt.Columns.Add("APAccountFullName");
            Billdt.Columns.Add("TxnDate");
            Billdt.Columns.Add("DueDate");
            Billdt.Columns.Add("AmountDue");
            Billdt.Columns.Add("CurrencyFullName");
            Billdt.Columns.Add("ExchangeRate");
            Billdt.Columns.Add("AmountDueInHomeCurrency");
            Billdt.Columns.Add("RefNumber");
            Billdt.Columns.Add("TermsFullName");
            Billdt.Columns.Add("Memo");
            Billdt.Columns.Add("IsTaxIncluded");
            Billdt.Columns.Add("SalesTaxCodeFullName");
            Billdt.Columns.Add("IsPaid");
            // Of the linked-transaction columns, only LinkedTxnID is set on every row kind; the
            // other five are set only on item rows.
            Billdt.Columns.Add("LinkedTxnID");
            Billdt.Columns.Add("LinkedTxnType");
            Billdt.Columns.Add("LinkedTxnDate");
            Billdt.Columns.Add("LinkedTxnRefNumber");
            Billdt.Columns.Add("LinkedTxnLinkType");
            Billdt.Columns.Add("LinkedTxnAmount");
            // OpenAmount, AmountDue, ExchangeRate and AmountDueInHomeCurrency are copied as they
            // are, with no null-to-empty substitution.
            Billdt.Columns.Add("OpenAmount");

            //Bill Expense Line
            Billdt.Columns.Add("ExpAccountFullName");
            // The Exp* columns are set only on expense rows and stay DBNull on item and group
            // rows.
            Billdt.Columns.Add("ExpAmount");
            Billdt.Columns.Add("ExpMemo");
            Billdt.Columns.Add("ExpCustomerFullName");
            Billdt.Columns.Add("ExpClassFullName");
            Billdt.Columns.Add("ExpSalesTaxFullName");
            Billdt.Columns.Add("ExpBillableStatus");
            Billdt.Columns.Add("ExpSalesRepRefFullName");

            //Bill Item Line
            Billdt.Columns.Add("ItemFullName");
            Billdt.Columns.Add("SerialNumber");
            Billdt.Columns.Add("LotNumber");
            Billdt.Columns.Add("Desc");
            Billdt.Columns.Add("Quantity");
            Billdt.Columns.Add("UOM");
            Billdt.Columns.Add("Cost");
            // The Item* columns, together with SerialNumber, LotNumber, Desc, Quantity, UOM and
            // Cost, are set only on item rows.
            Billdt.Columns.Add("ItemAmount");
            Billdt.Columns.Add("ItemCustomerFullName");
            Billdt.Columns.Add("ItemClassFullName");
            Billdt.Columns.Add("ItemSalesTaxFullName");
            Billdt.Columns.Add("ItemBillableStatus");
            Billdt.Columns.Add("ItemSalesRepRefFullName");
            Billdt.Columns.Add("DataExtRet");

            //Bill Group Item Line
            Billdt.Columns.Add("ItemGroupFullName");
            // The GroupLine* columns and ItemGroupFullName are set only on group-line rows.
            Billdt.Columns.Add("GroupLineItemFullName");
            Billdt.Columns.Add("GroupLineDesc");
            Billdt.Columns.Add("GroupLineQuantity");
            Billdt.Columns.Add("GroupLineUOM");
            Billdt.Columns.Add("GroupLineCost");
            Billdt.Columns.Add("GroupLineAmount");
            Billdt.Columns.Add("GroupLineCustomerFullName");
            Billdt.Columns.Add("GroupLineClassFullName");
            Billdt.Columns.Add("GroupLineSalesTaxFullName");
            Billdt.Columns.Add("GroupLineBillableStatus");
            Billdt.Columns.Add("GroupLineSalesRepRefFullName");

            // Each bill is handled on its own; its three position counters start again at zero
            // here.
            foreach (Streams.BillList Qbbill in QbBillListcoll)
            {
                // ExpCnt and ItemCnt advance once per pass of their loops, so they always equal
                // the loop variables i and j. GroupCnt plays the same role for k and is also used
                // to locate each group's lines.
                int ExpCnt = 0;
                int ItemCnt = 0;
                int GroupCnt = 0;


                // TxnLineID sets how many expense positions there are; the expense value lists are
                // read at the same position.
                for (int i = 0; i < Qbbill.TxnLineID.Count; i++)
                {
                    // A null line ID means no expense line at this position, so no row is made.
                    // The counter below still advances, which keeps the other lists aligned.
                    if (Qbbill.TxnLineID[i] != null)
                    {
                        // NewRow gives a detached row with the table's current columns; it joins
                        // the table only at Rows.Add.
                        DataRow dr = Billdt.NewRow();

                        // Each of these double assignments writes the empty-string substitute back
                        // into the bill object before copying it, so later loops for the same bill
                        // read non-null values.
                        dr["TxnID"] = Qbbill.TxnID = Qbbill.TxnID == null ? string.Empty : Qbbill.TxnID;
                        dr["VendorFullName"] = Qbbill.VendorRefFullName = Qbbill.VendorRefFullName == null ? string.Empty : Qbbill.VendorRefFullName;
                        dr["APAccountFullName"] = Qbbill.APAccountRefFullName = Qbbill.APAccountRefFullName == null ? string.Empty : Qbbill.APAccountRefFullName;
                        dr["TxnDate"] = Qbbill.TxnDate = Qbbill.TxnDate == null ? string.Empty : Qbbill.TxnDate;
                        dr["DueDate"] = Qbbill.DueDate = Qbbill.DueDate == null ? string.Empty : (Qbbill.DueDate);
                        // Numeric-looking header fields go straight into the string columns.
                        dr["AmountDue"] = Qbbill.AmountDue;
                        dr["CurrencyFullName"] = Qbbill.CurrencyRefFullName = Qbbill.CurrencyRefFullName == null ? string.Empty : Qbbill.CurrencyRefFullName;
                        dr["ExchangeRate"] = Qbbill.ExchangeRate;
                        dr["AmountDueInHomeCurrency"] = Qbbill.AmountDueInHomecurrency;
                        dr["RefNumber"] = Qbbill.RefNumber = Qbbill.RefNumber == null ? string.Empty : Qbbill.RefNumber;
                        dr["TermsFullName"] = Qbbill.TermsRefFullName = Qbbill.TermsRefFullName == null ? string.Empty : Qbbill.TermsRefFullName;
                        dr["Memo"] = Qbbill.Memo = Qbbill.Memo == null ? string.Empty : Qbbill.Memo;
                        dr["IsTaxIncluded"] = Qbbill.IsTaxIncluded = Qbbill.IsTaxIncluded == null ? string.Empty : (Qbbill.IsTaxIncluded);
                        dr["SalesTaxCodeFullName"] = Qbbill.SalesTaxCodeRefFullName = Qbbill.SalesTaxCodeRefFullName == null ? string.Empty : Qbbill.SalesTaxCodeRefFullName;
                        dr["IsPaid"] = Qbbill.IsPaid = Qbbill.IsPaid == null ? string.Empty : Qbbill.IsPaid;
                        // LinkedTxnID is normalised here like the other header strings.
                        // LinkedTxnType, LinkedTxnDate, LinkedTxnRefNumber, LinkedTxnLinkType and
                        // LinkedTxnAmount are not set on expense rows.
                        dr["LinkedTxnID"] = Qbbill.LinkedTxnID = Qbbill.LinkedTxnID == null ? string.Empty : Qbbill.LinkedTxnID;
                        dr["OpenAmount"] = Qbbill.OpenAmount;

                        // ElementAtOrDefault returns null past the end of the list, so a value
                        // list shorter than TxnLineID gives empty strings instead of an exception.
                        // For example, with three expense positions and two account names,
                        // position 2 gets an empty ExpAccountFullName.
                        if ((Qbbill.AccountRefFullName.Count == 0) || (Qbbill.AccountRefFullName.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpAccountFullName"] = string.Empty;
                        }
                        else
                        {
                            // The index is known to be in range here, because the
                            // ElementAtOrDefault check above returned a non-null value at ExpCnt.
                            dr["ExpAccountFullName"] = Qbbill.AccountRefFullName[ExpCnt];
                        }

                        if ((Qbbill.ExpAmount.Count == 0) || (Qbbill.ExpAmount.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpAmount"] = string.Empty;
                        }
                        else
                        {
                            // Each expense value list is read at the same position, ExpCnt, so all
                            // of them must be ordered like TxnLineID.
                            dr["ExpAmount"] = Qbbill.ExpAmount[ExpCnt];
                        }

                        if ((Qbbill.ExpMemo.Count == 0) || (Qbbill.ExpMemo.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpMemo"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpMemo"] = Qbbill.ExpMemo[ExpCnt];
                        }

                        if ((Qbbill.ExpCustomerRefFullName.Count == 0) || (Qbbill.ExpCustomerRefFullName.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpCustomerFullName"] = Qbbill.ExpCustomerRefFullName[ExpCnt];
                        }

                        if ((Qbbill.ExpclassRefFullName.Count == 0) || (Qbbill.ExpclassRefFullName.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpClassFullName"] = Qbbill.ExpclassRefFullName[ExpCnt];
                        }

                        if ((Qbbill.ExpSalesTaxFullName.Count == 0) || (Qbbill.ExpSalesTaxFullName.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpSalesTaxFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpSalesTaxFullName"] = Qbbill.ExpSalesTaxFullName[ExpCnt];
                        }

                        if ((Qbbill.ExpBillableStatus.Count == 0) || (Qbbill.ExpBillableStatus.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpBillableStatus"] = Qbbill.ExpBillableStatus[ExpCnt];
                        }

                        // The list is named ExpSalesRepRef but fills the ExpSalesRepRefFullName
                        // column.
                        if ((Qbbill.ExpSalesRepRef.Count == 0) || (Qbbill.ExpSalesRepRef.ElementAtOrDefault(ExpCnt) == null))
                        {
                            dr["ExpSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpSalesRepRefFullName"] = Qbbill.ExpSalesRepRef[ExpCnt];
                        }


                        // One row is added per non-null expense line ID.
                        Billdt.Rows.Add(dr);

                    }
                    // Advancing outside the null check keeps ExpCnt equal to i even when a
                    // position is skipped.
                    ExpCnt++;
                }

                // Item lines are walked the same way, with ItemTxnLineID setting the number of
                // positions.
                for (int j = 0; j < Qbbill.ItemTxnLineID.Count; j++)
                {
                    // ItemCnt equals j here, so this reads the current position.
                    if (Qbbill.ItemTxnLineID[ItemCnt] != null)
                    {
                        DataRow dr = Billdt.NewRow();
                        // The header values were already normalised by the bill's expense pass if
                        // it ran, so these assignments normally just copy.
                        dr["TxnID"] = Qbbill.TxnID = Qbbill.TxnID == null ? string.Empty : Qbbill.TxnID;
                        dr["VendorFullName"] = Qbbill.VendorRefFullName = Qbbill.VendorRefFullName == null ? string.Empty : Qbbill.VendorRefFullName;
                        dr["APAccountFullName"] = Qbbill.APAccountRefFullName = Qbbill.APAccountRefFullName == null ? string.Empty : Qbbill.APAccountRefFullName;
                        dr["TxnDate"] = Qbbill.TxnDate = Qbbill.TxnDate == null ? string.Empty : Qbbill.TxnDate;
                        dr["DueDate"] = Qbbill.DueDate = Qbbill.DueDate == null ? string.Empty : (Qbbill.DueDate);
                        dr["AmountDue"] = Qbbill.AmountDue;
                        dr["CurrencyFullName"] = Qbbill.CurrencyRefFullName = Qbbill.CurrencyRefFullName == null ? string.Empty : Qbbill.CurrencyRefFullName;
                        dr["ExchangeRate"] = Qbbill.ExchangeRate;
                        dr["AmountDueInHomeCurrency"] = Qbbill.AmountDueInHomecurrency;
                        dr["RefNumber"] = Qbbill.RefNumber = Qbbill.RefNumber == null ? string.Empty : Qbbill.RefNumber;
                        dr["TermsFullName"] = Qbbill.TermsRefFullName = Qbbill.TermsRefFullName == null ? string.Empty : Qbbill.TermsRefFullName;
                        dr["Memo"] = Qbbill.Memo = Qbbill.Memo == null ? string.Empty : Qbbill.Memo;
                        dr["IsTaxIncluded"] = Qbbill.IsTaxIncluded = Qbbill.IsTaxIncluded == null ? string.Empty : (Qbbill.IsTaxIncluded);
                        dr["SalesTaxCodeFullName"] = Qbbill.SalesTaxCodeRefFullName = Qbbill.SalesTaxCodeRefFullName == null ? string.Empty : Qbbill.SalesTaxCodeRefFullName;
                        dr["IsPaid"] = Qbbill.IsPaid = Qbbill.IsPaid == null ? string.Empty : Qbbill.IsPaid;
                        dr["LinkedTxnID"] = Qbbill.LinkedTxnID = Qbbill.LinkedTxnID == null ? string.Empty : Qbbill.LinkedTxnID;
                        dr["OpenAmount"] = Qbbill.OpenAmount;

                        // All item value lists are read at ItemCnt; a missing or null entry
                        // becomes an empty string, as in the expense pass.
                        if ((Qbbill.ItemRefFullName.Count == 0) || (Qbbill.ItemRefFullName.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemFullName"] = Qbbill.ItemRefFullName[ItemCnt];
                        }

                        // Serial and lot numbers come from separate lists, each aligned with
                        // ItemTxnLineID.
                        if ((Qbbill.SerialNumber.Count == 0) || (Qbbill.SerialNumber.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["SerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SerialNumber"] = Qbbill.SerialNumber[ItemCnt];
                        }

                        if ((Qbbill.LotNumber.Count == 0) || (Qbbill.LotNumber.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["LotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LotNumber"] = Qbbill.LotNumber[ItemCnt];
                        }

                        if ((Qbbill.Desc.Count == 0) || (Qbbill.Desc.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["Desc"] = string.Empty;
                        }
                        else
                        {
                            dr["Desc"] = Qbbill.Desc[ItemCnt];
                        }

                        if ((Qbbill.Quantity.Count == 0) || (Qbbill.Quantity.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["Quantity"] = string.Empty;
                        }
                        else
                        {
                            // Quantity, Cost and ItemAmount are copied as stored, with no
                            // formatting.
                            dr["Quantity"] = Qbbill.Quantity[ItemCnt];
                        }

                        if ((Qbbill.UOM.Count == 0) || (Qbbill.UOM.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["UOM"] = string.Empty;
                        }
                        else
                        {
                            dr["UOM"] = Qbbill.UOM[ItemCnt];
                        }

                        if ((Qbbill.Cost.Count == 0) || (Qbbill.Cost.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["Cost"] = string.Empty;
                        }
                        else
                        {
                            dr["Cost"] = Qbbill.Cost[ItemCnt];
                        }

                        if ((Qbbill.ItemAmount.Count == 0) || (Qbbill.ItemAmount.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemAmount"] = Qbbill.ItemAmount[ItemCnt];
                        }

                        if ((Qbbill.ItemCustomerRefFullName.Count == 0) || (Qbbill.ItemCustomerRefFullName.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemCustomerFullName"] = Qbbill.ItemCustomerRefFullName[ItemCnt];
                        }

                        if ((Qbbill.ItemClassRefFullName.Count == 0) || (Qbbill.ItemClassRefFullName.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemClassFullName"] = Qbbill.ItemClassRefFullName[ItemCnt];
                        }

                        if ((Qbbill.ItemSalesTaxFullName.Count == 0) || (Qbbill.ItemSalesTaxFullName.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemSalesTaxFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemSalesTaxFullName"] = Qbbill.ItemSalesTaxFullName[ItemCnt];
                        }

                        if ((Qbbill.ItemBillableStatus.Count == 0) || (Qbbill.ItemBillableStatus.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemBillableStatus"] = Qbbill.ItemBillableStatus[ItemCnt];
                        }

                        if ((Qbbill.ItemSalesRepRef.Count == 0) || (Qbbill.ItemSalesRepRef.ElementAtOrDefault(ItemCnt) == null))
                        {
                            dr["ItemSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemSalesRepRefFullName"] = Qbbill.ItemSalesRepRef[ItemCnt];
                        }

                        // This rewrites the LinkedTxnID value already set above; it is a
                        // bill-level field, so every item row of a bill carries the same value.
                        if (Qbbill.LinkedTxnID == null)
                        {
                            dr["LinkedTxnID"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnID"] = Qbbill.LinkedTxnID;
                        }

                        // The bill's TxnType feeds the LinkedTxnType column.
                        if (Qbbill.TxnType == null)
                        {
                            dr["LinkedTxnType"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnType"] = Qbbill.TxnType;
                        }

                        // LinkTxnDate, LinkRefNumber, LinkType and LinkAmount are single
                        // bill-level values, repeated on each item row rather than indexed per
                        // line.
                        if (Qbbill.LinkTxnDate == null)
                        {
                            dr["LinkedTxnDate"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnDate"] = Qbbill.LinkTxnDate;
                        }

                        if (Qbbill.LinkRefNumber == null)
                        {
                            dr["LinkedTxnRefNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnRefNumber"] = Qbbill.LinkRefNumber;
                        }

                        if (Qbbill.LinkType == null)
                        {
                            dr["LinkedTxnLinkType"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnLinkType"] = Qbbill.LinkType;
                        }

                        if (Qbbill.LinkAmount == null)
                        {
                            dr["LinkedTxnAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnAmount"] = Qbbill.LinkAmount;
                        }

                        // Custom fields are written only to item rows. Each non-empty name becomes
                        // a column that holds its matching value.
                        for (int index = 0; index < Qbbill.DataExtName.Count; index++)
                        {
                            // A null or empty name is skipped, since it cannot serve as a column
                            // name.
                            if (!(string.IsNullOrEmpty(Qbbill.DataExtName[index])))
                            {
                                // The column is added the first time a name is seen. Rows already
                                // in the table, from this or earlier bills, get DBNull in it, and
                                // rows created after this get the column from NewRow.
                                if (!Billdt.Columns.Contains(Qbbill.DataExtName[index]))
                                {
                                    Billdt.Columns.Add(Qbbill.DataExtName[index]);
                                }
                                // DataExtValue is read at the same index as DataExtName, so it
                                // must have at least as many entries. If a name repeats, the later
                                // value overwrites the earlier one in this row.
                                dr[Qbbill.DataExtName[index]] = Qbbill.DataExtValue[index];
                            }
                        }

                        // One row is added per non-null item line ID.
                        Billdt.Rows.Add(dr);

                    }
                    // Advancing outside the null check keeps ItemCnt equal to j.
                    ItemCnt++;
                }

                // Group rows are produced only for positions where GroupTxnLineID is non-null.
                // ItemGroupFullName is read at that group position, GroupCnt, and the group-line
                // columns at the group-line position, GroupLindCnt.
                for (int k = 0; k < Qbbill.GroupTxnLineID.Count; k++)
                {
                    // Starts at this group's first line, after the lines of the groups before it,
                    // so each group walks only its own group lines.
                    int GroupLindCnt = Qbbill.GroupLineCount.Take(GroupCnt).Sum();
                    if (Qbbill.GroupTxnLineID[GroupCnt] != null)
                    {
                        // GroupLineCount holds one line count per group, read at GroupCnt, so it
                        // needs at least as many entries as GroupTxnLineID.
                        for (int GLCnt = 0; GLCnt < Qbbill.GroupLineCount[GroupCnt]; GLCnt++)
                        {
                            // GroupLineTxnLineID is indexed directly, so it must hold at least the
                            // total of GroupLineCount up to and including this group. A null entry
                            // skips only that one line.
                            if (Qbbill.GroupLineTxnLineID[GroupLindCnt] != null)
                            {
                                // Group-line rows repeat the header fields in the same way as the
                                // other row kinds.
                                DataRow dr = Billdt.NewRow();

                                dr["TxnID"] = Qbbill.TxnID = Qbbill.TxnID == null ? string.Empty : Qbbill.TxnID;
                                dr["VendorFullName"] = Qbbill.VendorRefFullName = Qbbill.VendorRefFullName == null ? string.Empty : Qbbill.VendorRefFullName;
                                dr["APAccountFullName"] = Qbbill.APAccountRefFullName = Qbbill.APAccountRefFullName == null ? string.Empty : Qbbill.APAccountRefFullName;
                                dr["TxnDate"] = Qbbill.TxnDate = Qbbill.TxnDate == null ? string.Empty : Qbbill.TxnDate;
                                dr["DueDate"] = Qbbill.DueDate = Qbbill.DueDate == null ? string.Empty : (Qbbill.DueDate);
                                dr["AmountDue"] = Qbbill.AmountDue;
                                dr["CurrencyFullName"] = Qbbill.CurrencyRefFullName = Qbbill.CurrencyRefFullName == null ? string.Empty : Qbbill.CurrencyRefFullName;
                                dr["ExchangeRate"] = Qbbill.ExchangeRate;
                                dr["AmountDueInHomeCurrency"] = Qbbill.AmountDueInHomecurrency;
                                dr["RefNumber"] = Qbbill.RefNumber = Qbbill.RefNumber == null ? string.Empty : Qbbill.RefNumber;
                                dr["TermsFullName"] = Qbbill.TermsRefFullName = Qbbill.TermsRefFullName == null ? string.Empty : Qbbill.TermsRefFullName;
                                dr["Memo"] = Qbbill.Memo = Qbbill.Memo == null ? string.Empty : Qbbill.Memo;
                                dr["IsTaxIncluded"] = Qbbill.IsTaxIncluded = Qbbill.IsTaxIncluded == null ? string.Empty : (Qbbill.IsTaxIncluded);
                                dr["SalesTaxCodeFullName"] = Qbbill.SalesTaxCodeRefFullName = Qbbill.SalesTaxCodeRefFullName == null ? string.Empty : Qbbill.SalesTaxCodeRefFullName;
                                dr["IsPaid"] = Qbbill.IsPaid = Qbbill.IsPaid == null ? string.Empty : Qbbill.IsPaid;
                                dr["LinkedTxnID"] = Qbbill.LinkedTxnID = Qbbill.LinkedTxnID == null ? string.Empty : Qbbill.LinkedTxnID;
                                dr["OpenAmount"] = Qbbill.OpenAmount;

                                // ItemGroupFullName is read at the group position, so every line
                                // row of one group carries the same group name.
                                if ((Qbbill.ItemGroupRefFullName.Count == 0) || (Qbbill.ItemGroupRefFullName.ElementAtOrDefault(GroupCnt) == null))
                                {
                                    dr["ItemGroupFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["ItemGroupFullName"] = Qbbill.ItemGroupRefFullName[GroupCnt];
                                }

                                // The remaining group-line values are read at GroupLindCnt, the
                                // line's position across all groups of the bill.
                                if ((Qbbill.GroupLineItemRefFullName.Count == 0) || (Qbbill.GroupLineItemRefFullName.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineItemFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineItemFullName"] = Qbbill.GroupLineItemRefFullName[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineDesc.Count == 0) || (Qbbill.GroupLineDesc.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineDesc"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineDesc"] = Qbbill.GroupLineDesc[GroupLindCnt];
                                }

                                // Quantity, cost and amount for group lines come from their own
                                // lists, separate from the item-line lists.
                                if ((Qbbill.GroupLineQuantity.Count == 0) || (Qbbill.GroupLineQuantity.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineQuantity"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineQuantity"] = Qbbill.GroupLineQuantity[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineUOM.Count == 0) || (Qbbill.GroupLineUOM.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineUOM"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineUOM"] = Qbbill.GroupLineUOM[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineCost.Count == 0) || (Qbbill.GroupLineCost.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineCost"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineCost"] = Qbbill.GroupLineCost[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineAmount.Count == 0) || (Qbbill.GroupLineAmount.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineAmount"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineAmount"] = Qbbill.GroupLineAmount[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineCustomerRefFullName.Count == 0) || (Qbbill.GroupLineCustomerRefFullName.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineCustomerFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineCustomerFullName"] = Qbbill.GroupLineCustomerRefFullName[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineClassRefFullName.Count == 0) || (Qbbill.GroupLineClassRefFullName.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineClassFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineClassFullName"] = Qbbill.GroupLineClassRefFullName[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineSalesTaxFullName.Count == 0) || (Qbbill.GroupLineSalesTaxFullName.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineSalesTaxFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineSalesTaxFullName"] = Qbbill.GroupLineSalesTaxFullName[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineBillableStatus.Count == 0) || (Qbbill.GroupLineBillableStatus.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineBillableStatus"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineBillableStatus"] = Qbbill.GroupLineBillableStatus[GroupLindCnt];
                                }

                                if ((Qbbill.GroupLineSalesRepRef.Count == 0) || (Qbbill.GroupLineSalesRepRef.ElementAtOrDefault(GroupLindCnt) == null))
                                {
                                    dr["GroupLineSalesRepRefFullName"] = string.Empty;
                                }
                                else
                                {
                                    dr["GroupLineSalesRepRefFullName"] = Qbbill.GroupLineSalesRepRef[GroupLindCnt];
                                }


                                // One row is added per non-null group line inside a non-null
                                // group.
                                Billdt.Rows.Add(dr);
                            }
                            // Advancing outside the line null check moves GroupLindCnt past
                            // skipped lines, so it stays aligned with the line lists.
                            GroupLindCnt++;
                        }
                    }
                    // GroupCnt advances once per group, whether or not the group was null, so it
                    // always equals k.
                    GroupCnt++;
                }
            }

            // The table name is set after all rows and custom-field columns are in place.
            Billdt.TableName = "Bill";
            // The caller gets the whole flattened table. Its columns are the fixed set plus any
            // custom-field names met on item rows.
            return Billdt;
        }
    }
    #endregion
}
