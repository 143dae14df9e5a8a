/*
 * Turns a collection of cheque records into one flat DataTable for export, with one row per
 * expense line, item line or group line. Each cheque holds its lines as parallel lists, one list
 * per field, and the method walks them by shared position, copying the cheque's header values onto
 * every row it writes. Item rows also carry the cheque's custom fields, which add columns to the
 * table as new names appear, so the final column set depends on the data. Group lines are nested:
 * a per-group count says how many entries of the group-line lists belong to each group. Null
 * header text fields on the input cheques are overwritten with string.Empty whenever a row is
 * written for that cheque.
 */
using System;
using System.Data;
using Streams;
using System.Linq;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region CHECK

        /// <summary>
        /// Flattens every cheque into one DataTable named "Check". Each non-null expense line, item
        /// line and group line becomes its own row, and each row repeats the cheque's header
        /// values. An empty collection still returns the full column set with no rows.
        /// </summary>
        public DataTable CreateCheckDataTable(QBCheckListCollection QbCheckListColl)
        {
            // Columns.Add(name) creates string-typed columns, so numeric values are stored as text
            // and string.Empty is valid in any cell. The order of these Add calls is the column
            // order of the table.
            DataTable dtCheckDt = new DataTable();
            //Header Info
            dtCheckDt.Columns.Add("TxnID");
            // TxnID identifies the cheque, so after flattening, the rows of one cheque can be
            // grouped back together by this column.
            dtCheckDt.Columns.Add("AccountFullName");
            dtCheckDt.Columns.Add("PayeeEntityFullName");
            dtCheckDt.Columns.Add("RefNumber");
            dtCheckDt.Columns.Add("TxnDate");
            dtCheckDt.Columns.Add("DueDate");
            dtCheckDt.Columns.Add("Amount");
            dtCheckDt.Columns.Add("CurrencyFullName");
            dtCheckDt.Columns.Add("ExchangeRate");
            dtCheckDt.Columns.Add("AmountInHomeCurrency");
            dtCheckDt.Columns.Add("Memo");
            // Address1 to Address5 are five separate flat columns filled from five separate cheque
            // fields, not from a list.
            dtCheckDt.Columns.Add("Address1");
            dtCheckDt.Columns.Add("Address2");
            dtCheckDt.Columns.Add("Address3");
            dtCheckDt.Columns.Add("Address4");
            dtCheckDt.Columns.Add("Address5");
            // IsToBePrinted and IsTaxIncluded go through the same null-to-empty substitution as
            // the names, so a missing flag exports as an empty cell rather than as a false value.
            dtCheckDt.Columns.Add("IsToBePrinted");
            dtCheckDt.Columns.Add("IsTaxIncluded");

            //Expense Line Info
            dtCheckDt.Columns.Add("LinkedTxnID");
            // Despite the section heading, these two are cheque-level values and are written on
            // every row, not just expense rows.
            dtCheckDt.Columns.Add("LinkedRefNumber");

            // A reader of these columns must accept both string.Empty and DBNull. Empty means the
            // expense line had no value at that position, while DBNull means the row came from the
            // item or group section.
            dtCheckDt.Columns.Add("ExpAccountFullName");
            dtCheckDt.Columns.Add("ExpAmount");
            dtCheckDt.Columns.Add("ExpMemo");
            dtCheckDt.Columns.Add("ExpCustomerFullName");
            dtCheckDt.Columns.Add("ExpClassFullName");
            // Filled from the cheque's ExpSalesTaxCodefullName list, whose name differs from this
            // column only in the case of one letter.
            dtCheckDt.Columns.Add("ExpSalesTaxCodeFullName");
            dtCheckDt.Columns.Add("ExpBillableStatus");
            dtCheckDt.Columns.Add("ExpSalesRepRefFullName");


            //Item Line Info
            dtCheckDt.Columns.Add("ItemFullName");
            dtCheckDt.Columns.Add("SerialNumber");
            dtCheckDt.Columns.Add("LotNumber");
            // Desc, Quantity, UOM and Cost carry no prefix but belong to item rows only. The group
            // section writes the same kinds of value into its own GroupLine columns.
            dtCheckDt.Columns.Add("Desc");
            dtCheckDt.Columns.Add("Quantity");
            dtCheckDt.Columns.Add("UOM");
            dtCheckDt.Columns.Add("Cost");
            dtCheckDt.Columns.Add("ItemAmount");
            dtCheckDt.Columns.Add("ItemCustomerFullName");
            dtCheckDt.Columns.Add("ItemClassFullName");
            // Filled from ItemSalesTaxCodeFullName. The column name drops the word Code, so code
            // that looks columns up by list name will not find it.
            dtCheckDt.Columns.Add("ItemSalesTaxFullName");
            dtCheckDt.Columns.Add("ItemBillableStatus");
            dtCheckDt.Columns.Add("ItemSalesRepRefFullName");
            dtCheckDt.Columns.Add("DataExtRet");

            //Group Line Info
            dtCheckDt.Columns.Add("ItemGroupFullName");
            // The GroupLine columns take their values at the line's running position across all
            // groups, while ItemGroupFullName, just above, is taken at the group's own position.
            dtCheckDt.Columns.Add("GroupLineItemFullName");
            dtCheckDt.Columns.Add("GroupLineDesc");
            dtCheckDt.Columns.Add("GroupLineQuantity");
            dtCheckDt.Columns.Add("GroupLineUOM");
            dtCheckDt.Columns.Add("GroupLineCost");
            dtCheckDt.Columns.Add("GroupLineAmount");
            dtCheckDt.Columns.Add("GroupLineCustomerFullName");
            dtCheckDt.Columns.Add("GroupLineClassFullName");
            // Filled from GroupLineSalesTaxCodeFullName, which again is named differently from the
            // column.
            dtCheckDt.Columns.Add("GroupLineSalesTaxFullName");
            dtCheckDt.Columns.Add("GroupLineBillableStatus");
            dtCheckDt.Columns.Add("GroupLineSalesRepRefFullName");


            // Within one cheque, rows come out as all expense rows, then all item rows, then all
            // group rows. Cheques keep the collection's order.
            foreach (CheckList Checklist in QbCheckListColl)
            {
                // Each counter moves in step with its loop counter and serves as the index into
                // that section's parallel lists.
                int itemExpLine = 0;
                // The counters restart at zero for every cheque because each cheque carries its
                // own parallel lists. A cheque whose three ID lists are empty, or hold only nulls,
                // produces no rows and so does not appear in the table at all.
                int itemItemLine = 0;
                // itemGroupLine indexes the per-group lists GroupTxnLineID, GroupLineCount and
                // ItemGroupFullName. The lines inside each group use a separate index computed
                // from GroupLineCount.
                int itemGroupLine = 0;

                // The count of ExpTxnLineID sets how many expense lines there are. The other Exp
                // lists are read at the same position and may be shorter.
                for (int ctrExpLine = 0; ctrExpLine < Checklist.ExpTxnLineID.Count; ctrExpLine++)
                {
                    // A null line ID produces no row for that position, but the index still
                    // advances so the parallel lists stay aligned.
                    if (Checklist.ExpTxnLineID[itemExpLine] != null)
                    {
                        // NewRow takes the table's current columns, including custom-field columns
                        // added by item rows of earlier cheques, so every cell starts as DBNull
                        // until it is assigned.
                        DataRow dRow = dtCheckDt.NewRow();
                        //Header Info
                        dRow["TxnID"] = (Checklist.TxnID = (Checklist.TxnID == null) ? string.Empty : Checklist.TxnID);
                        // Because each conditional writes back to the cheque, exporting the same
                        // collection twice gives the same cells. After the first export, though,
                        // the cheque objects no longer hold null in these fields.
                        dRow["AccountFullName"] = (Checklist.AccountFullName = (Checklist.AccountFullName == null) ? string.Empty : Checklist.AccountFullName);
                        dRow["PayeeEntityFullName"] = (Checklist.PayeeEntityFullName = (Checklist.PayeeEntityFullName == null) ? string.Empty : Checklist.PayeeEntityFullName);
                        dRow["RefNumber"] = (Checklist.RefNumber = (Checklist.RefNumber == null) ? string.Empty : Checklist.RefNumber);
                        // TxnDate is handled like the text fields, so the cell receives the
                        // cheque's value unchanged, with no parsing or reformatting.
                        dRow["TxnDate"] = (Checklist.TxnDate = (Checklist.TxnDate == null) ? string.Empty : Checklist.TxnDate);
                        // Amount, ExchangeRate and AmountInHomeCurrency are copied as they are,
                        // without the null-to-empty substitution applied to the text fields.
                        dRow["Amount"] = Checklist.Amount;
                        dRow["CurrencyFullName"] = (Checklist.CurrencyFullName = (Checklist.CurrencyFullName == null) ? string.Empty : Checklist.CurrencyFullName);
                        dRow["ExchangeRate"] = Checklist.ExchangeRate;
                        dRow["AmountInHomeCurrency"] = Checklist.AmountInHomeCurrency;
                        dRow["Memo"] = (Checklist.Memo = (Checklist.Memo == null) ? string.Empty : Checklist.Memo);
                        dRow["Address1"] = (Checklist.Address1 = (Checklist.Address1 == null) ? string.Empty : Checklist.Address1);
                        dRow["Address2"] = (Checklist.Address2 = (Checklist.Address2 == null) ? string.Empty : Checklist.Address2);
                        dRow["Address3"] = (Checklist.Address3 = (Checklist.Address3 == null) ? string.Empty : Checklist.Address3);
                        dRow["Address4"] = (Checklist.Address4 = (Checklist.Address4 == null) ? string.Empty : Checklist.Address4);
                        dRow["Address5"] = (Checklist.Address5 = (Checklist.Address5 == null) ? string.Empty : Checklist.Address5);
                        dRow["IsToBePrinted"] = (Checklist.IsToBePrinted = (Checklist.IsToBePrinted == null) ? string.Empty : Checklist.IsToBePrinted);
                        dRow["IsTaxIncluded"] = (Checklist.IsTaxIncluded = (Checklist.IsTaxIncluded == null) ? string.Empty : Checklist.IsTaxIncluded);
                        dRow["LinkedTxnID"] = (Checklist.LinkedTxnID = (Checklist.LinkedTxnID == null) ? string.Empty : Checklist.LinkedTxnID);
                        dRow["LinkedRefNumber"] = (Checklist.LinkedRefNumber = (Checklist.LinkedRefNumber == null) ? string.Empty : Checklist.LinkedRefNumber);


                        //Expense Line Info
                        if (Checklist.ExpAccountfullName.Count == 0 || Checklist.ExpAccountfullName.ElementAtOrDefault(itemExpLine) == null)
                        {
                            // Reached when the list is empty or has no entry at this position.
                            // ElementAtOrDefault returns null past the end instead of throwing, so
                            // a short list leaves blank cells rather than failing.
                            dRow["ExpAccountFullName"] = string.Empty;
                        }
                        else
                        {
                            // Indexing here cannot go out of range, because ElementAtOrDefault has
                            // just returned a non-null value at this position.
                            dRow["ExpAccountFullName"] = Checklist.ExpAccountfullName[itemExpLine];
                        }

                        // Each remaining Exp column repeats the same test. Take ExpTxnLineID [a,
                        // null, c] and ExpAmount ["10"]: position 0 writes "10", position 1 makes
                        // no row, and position 2 finds no entry, so it writes string.Empty.
                        if (Checklist.ExpAmount.Count == 0 || Checklist.ExpAmount.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpAmount"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpAmount"] = Checklist.ExpAmount[itemExpLine];
                        }

                        // A null stored inside the list is treated the same as a missing entry,
                        // because ElementAtOrDefault returns that null too, and the cell gets
                        // string.Empty.
                        if (Checklist.ExpMemo.Count == 0 || Checklist.ExpMemo.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpMemo"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpMemo"] = Checklist.ExpMemo[itemExpLine];
                        }

                        if (Checklist.ExpCustomerFullName.Count == 0 || Checklist.ExpCustomerFullName.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpCustomerFullName"] = Checklist.ExpCustomerFullName[itemExpLine];

                        }
                        // The source list is ExpClassName, not ExpClassFullName. Only the column
                        // carries the FullName suffix.
                        if (Checklist.ExpClassName.Count == 0 || Checklist.ExpClassName.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpClassFullName"] = Checklist.ExpClassName[itemExpLine];
                        }

                        if (Checklist.ExpSalesTaxCodefullName.Count == 0 || Checklist.ExpSalesTaxCodefullName.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpSalesTaxCodeFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpSalesTaxCodeFullName"] = Checklist.ExpSalesTaxCodefullName[itemExpLine];
                        }
                        // The billable status is copied as stored on the cheque, with no mapping
                        // to any other wording here.
                        if (Checklist.ExpBillableStatus.Count == 0 || Checklist.ExpBillableStatus.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpBillableStatus"] = string.Empty;

                        }
                        else
                        {
                            dRow["ExpBillableStatus"] = Checklist.ExpBillableStatus[itemExpLine];
                        }

                        if (Checklist.ExpSalesRepRefFullName.Count == 0 || Checklist.ExpSalesRepRefFullName.ElementAtOrDefault(itemExpLine) == null)
                        {
                            dRow["ExpSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow["ExpSalesRepRefFullName"] = Checklist.ExpSalesRepRefFullName[itemExpLine];
                        }
                        // Expense rows leave the item, group and custom-field cells unset, so
                        // those cells hold DBNull rather than string.Empty.
                        dtCheckDt.Rows.Add(dRow);
                    }
                    // Kept outside the null check so a skipped line still moves every parallel
                    // list to the next position.
                    itemExpLine++;
                }

                // Same scheme as the expense loop. ItemTxnLineID sets the line count, and the Item
                // lists are read at itemItemLine.
                for (int ctrItemLine = 0; ctrItemLine < Checklist.ItemTxnLineID.Count; ctrItemLine++)
                {
                    // itemItemLine equals ctrItemLine throughout this loop, so this reads the
                    // current position of ItemTxnLineID. That list must itself be non-null, since
                    // its Count is read with no check.
                    if (Checklist.ItemTxnLineID[itemItemLine] != null)
                    {
                        // Item rows leave the expense and group cells as DBNull.
                        DataRow dRow1 = dtCheckDt.NewRow();
                        // Same header block as in the expense loop. If an expense row was already
                        // written for this cheque, the null header fields were replaced then, so
                        // the substitution now finds string.Empty.
                        dRow1["TxnID"] = (Checklist.TxnID = (Checklist.TxnID == null) ? string.Empty : Checklist.TxnID);
                        dRow1["AccountFullName"] = (Checklist.AccountFullName = (Checklist.AccountFullName == null) ? string.Empty : Checklist.AccountFullName);
                        dRow1["PayeeEntityFullName"] = (Checklist.PayeeEntityFullName = (Checklist.PayeeEntityFullName == null) ? string.Empty : Checklist.PayeeEntityFullName);
                        dRow1["RefNumber"] = (Checklist.RefNumber = (Checklist.RefNumber == null) ? string.Empty : Checklist.RefNumber);
                        dRow1["TxnDate"] = (Checklist.TxnDate = (Checklist.TxnDate == null) ? string.Empty : Checklist.TxnDate);
                        dRow1["Amount"] = Checklist.Amount;
                        dRow1["CurrencyFullName"] = (Checklist.CurrencyFullName = (Checklist.CurrencyFullName == null) ? string.Empty : Checklist.CurrencyFullName);
                        dRow1["ExchangeRate"] = Checklist.ExchangeRate;
                        dRow1["AmountInHomeCurrency"] = Checklist.AmountInHomeCurrency;
                        dRow1["Memo"] = (Checklist.Memo = (Checklist.Memo == null) ? string.Empty : Checklist.Memo);
                        dRow1["Address1"] = (Checklist.Address1 = (Checklist.Address1 == null) ? string.Empty : Checklist.Address1);
                        dRow1["Address2"] = (Checklist.Address2 = (Checklist.Address2 == null) ? string.Empty : Checklist.Address2);
                        dRow1["Address3"] = (Checklist.Address3 = (Checklist.Address3 == null) ? string.Empty : Checklist.Address3);
                        dRow1["Address4"] = (Checklist.Address4 = (Checklist.Address4 == null) ? string.Empty : Checklist.Address4);
                        dRow1["Address5"] = (Checklist.Address5 = (Checklist.Address5 == null) ? string.Empty : Checklist.Address5);
                        dRow1["IsToBePrinted"] = (Checklist.IsToBePrinted = (Checklist.IsToBePrinted == null) ? string.Empty : Checklist.IsToBePrinted);
                        dRow1["IsTaxIncluded"] = (Checklist.IsTaxIncluded = (Checklist.IsTaxIncluded == null) ? string.Empty : Checklist.IsTaxIncluded);
                        dRow1["LinkedTxnID"] = (Checklist.LinkedTxnID = (Checklist.LinkedTxnID == null) ? string.Empty : Checklist.LinkedTxnID);
                        dRow1["LinkedRefNumber"] = (Checklist.LinkedRefNumber = (Checklist.LinkedRefNumber == null) ? string.Empty : Checklist.LinkedRefNumber);
                        //Item Line Info
                        if (Checklist.ItemFullName.Count == 0 || Checklist.ItemFullName.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemFullName"] = string.Empty;

                        }
                        else
                        {
                            dRow1["ItemFullName"] = Checklist.ItemFullName[itemItemLine];
                        }
                        // SerialNumber and LotNumber are separate lists. An item line with a value
                        // in one and none in the other gets string.Empty in the other through the
                        // same fallback.
                        if (Checklist.SerialNumber.Count == 0 || Checklist.SerialNumber.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["SerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dRow1["SerialNumber"] = Checklist.SerialNumber[itemItemLine];
                        }
                        if (Checklist.LotNumber.Count == 0 || Checklist.LotNumber.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["LotNumber"] = string.Empty;
                        }
                        else
                        {
                            dRow1["LotNumber"] = Checklist.LotNumber[itemItemLine];
                        }

                        if (Checklist.Desc.Count == 0 || Checklist.Desc.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["Desc"] = string.Empty;
                        }
                        else
                        {
                            dRow1["Desc"] = Checklist.Desc[itemItemLine];
                        }

                        // Quantity, UOM and Cost go into string columns, so numbers arrive as text
                        // and an absent value is string.Empty rather than zero.
                        if (Checklist.Quantity.Count == 0 || Checklist.Quantity.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["Quantity"] = string.Empty;
                        }
                        else
                        {
                            dRow1["Quantity"] = Checklist.Quantity[itemItemLine];

                        }

                        if (Checklist.UOM.Count == 0 || Checklist.UOM.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["UOM"] = string.Empty;
                        }
                        else
                        {
                            dRow1["UOM"] = Checklist.UOM[itemItemLine];

                        }

                        if (Checklist.Cost.Count == 0 || Checklist.Cost.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["Cost"] = string.Empty;
                        }
                        else
                        {
                            dRow1["Cost"] = Checklist.Cost[itemItemLine];

                        }

                        // ItemAmount is read per item position and sits on the same row as the
                        // cheque-level Amount header column, so each item row carries both values.
                        if (Checklist.ItemAmount.Count == 0 || Checklist.ItemAmount.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemAmount"] = string.Empty;
                        }
                        else
                        {
                            dRow1["ItemAmount"] = Checklist.ItemAmount[itemItemLine];
                        }

                        if (Checklist.ItemCustomerFullName.Count == 0 || Checklist.ItemCustomerFullName.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemCustomerFullName"] = string.Empty;

                        }
                        else
                        {
                            dRow1["ItemCustomerFullName"] = Checklist.ItemCustomerFullName[itemItemLine];

                        }

                        if (Checklist.ItemClassFullName.Count == 0 || Checklist.ItemClassFullName.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow1["ItemClassFullName"] = Checklist.ItemClassFullName[itemItemLine];
                        }

                        // The list is ItemSalesTaxCodeFullName, but the column it fills is
                        // ItemSalesTaxFullName.
                        if (Checklist.ItemSalesTaxCodeFullName.Count == 0 || Checklist.ItemSalesTaxCodeFullName.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemSalesTaxFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow1["ItemSalesTaxFullName"] = Checklist.ItemSalesTaxCodeFullName[itemItemLine];

                        }

                        if (Checklist.ItemBillableStatus.Count == 0 || Checklist.ItemBillableStatus.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemBillableStatus"] = string.Empty;

                        }
                        else
                        {
                            dRow1["ItemBillableStatus"] = Checklist.ItemBillableStatus[itemItemLine];

                        }

                        if (Checklist.ItemSalesRepRefFullName.Count == 0 || Checklist.ItemSalesRepRefFullName.ElementAtOrDefault(itemItemLine) == null)
                        {
                            dRow1["ItemSalesRepRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dRow1["ItemSalesRepRefFullName"] = Checklist.ItemSalesRepRefFullName[itemItemLine];

                        }
                        // Custom fields are held once per cheque, not per line. Every item row of
                        // a cheque therefore gets the same custom-field values, and expense and
                        // group rows get none.
                        for (int dataExtctr = 0; dataExtctr < Checklist.DataExtName.Count; dataExtctr++)
                        {
                            // Entries with a null or empty name are skipped, together with their
                            // value at the same position.
                            if (!string.IsNullOrEmpty(Checklist.DataExtName[dataExtctr]))
                            {
                                // DataColumnCollection matches names without regard to case, so a
                                // name that differs from an existing column only in case reuses
                                // that column. A name repeated within one cheque writes the same
                                // cell twice, and the later value wins.
                                if (!dtCheckDt.Columns.Contains(Checklist.DataExtName[dataExtctr]))
                                {
                                    // New columns are appended after the fixed ones, in the order
                                    // the names first appear across all cheques. Rows already in
                                    // the table hold DBNull in a column added later.
                                    dtCheckDt.Columns.Add(Checklist.DataExtName[dataExtctr]);
                                }
                                // DataExtValue is read at the same position as DataExtName, so it
                                // needs at least as many entries. A name equal to an existing
                                // column, such as "Memo", writes into that column and replaces the
                                // header value for this row.
                                dRow1[Checklist.DataExtName[dataExtctr]] = Checklist.DataExtValue[dataExtctr];

                            }

                        }

                        // The row is added only after any new custom-field columns exist, so every
                        // name assigned above already has a column.
                        dtCheckDt.Rows.Add(dRow1);
                    }
                    // Advances even for skipped lines, keeping the Item lists aligned with
                    // ItemTxnLineID.
                    itemItemLine++;
                }

                // The inner loop walks only the group lines of the current group, so each
                // non-null group line gives one row under its own group.
                for (int ctrGroupLine = 0; ctrGroupLine < Checklist.GroupTxnLineID.Count; ctrGroupLine++)
                {
                    // Starts at this group's first line, after the lines of the groups before it.
                    int itemGroupLine1 = Checklist.GroupLineCount.Take(itemGroupLine).Sum();
                    // itemGroupLine equals ctrGroupLine here. When this group ID is null the whole
                    // group is skipped, but the next group's start is recomputed from
                    // GroupLineCount. With GroupLineCount [2, 3], group 0 uses positions 0 and 1,
                    // and group 1 starts at Take(1).Sum() = 2 and uses 2 to 4, whether or not
                    // group 0 was skipped.
                    if (Checklist.GroupTxnLineID[itemGroupLine] != null)
                    {
                        // GroupLineCount needs an entry for each non-null group ID.
                        // GroupLineTxnLineID needs entries up to the last position these counts
                        // reach, because it is indexed directly and throws past its end, while the
                        // other GroupLine lists fall back to string.Empty.
                        for (int ctrGrpNumLine = 0; ctrGrpNumLine < Checklist.GroupLineCount[itemGroupLine]; ctrGrpNumLine++)
                        {
                            // A null group-line ID yields no row, but itemGroupLine1 still
                            // advances to keep the GroupLine lists aligned.
                            if (Checklist.GroupLineTxnLineID[itemGroupLine1] != null)
                            {
                                // Group rows leave the expense, item and custom-field cells as
                                // DBNull.
                                DataRow dRow2 = dtCheckDt.NewRow();
                                // Same header block as in the other two sections, including the
                                // write-back of string.Empty into the cheque.
                                dRow2["TxnID"] = (Checklist.TxnID = (Checklist.TxnID == null) ? string.Empty : Checklist.TxnID);
                                dRow2["AccountFullName"] = (Checklist.AccountFullName = (Checklist.AccountFullName == null) ? string.Empty : Checklist.AccountFullName);
                                dRow2["PayeeEntityFullName"] = (Checklist.PayeeEntityFullName = (Checklist.PayeeEntityFullName == null) ? string.Empty : Checklist.PayeeEntityFullName);
                                dRow2["RefNumber"] = (Checklist.RefNumber = (Checklist.RefNumber == null) ? string.Empty : Checklist.RefNumber);
                                dRow2["TxnDate"] = (Checklist.TxnDate = (Checklist.TxnDate == null) ? string.Empty : Checklist.TxnDate);
                                dRow2["Amount"] = Checklist.Amount;
                                dRow2["CurrencyFullName"] = (Checklist.CurrencyFullName = (Checklist.CurrencyFullName == null) ? string.Empty : Checklist.CurrencyFullName);
                                dRow2["ExchangeRate"] = Checklist.ExchangeRate;
                                dRow2["AmountInHomeCurrency"] = Checklist.AmountInHomeCurrency;
                                dRow2["Memo"] = (Checklist.Memo = (Checklist.Memo == null) ? string.Empty : Checklist.Memo);
                                dRow2["Address1"] = (Checklist.Address1 = (Checklist.Address1 == null) ? string.Empty : Checklist.Address1);
                                dRow2["Address2"] = (Checklist.Address2 = (Checklist.Address2 == null) ? string.Empty : Checklist.Address2);
                                dRow2["Address3"] = (Checklist.Address3 = (Checklist.Address3 == null) ? string.Empty : Checklist.Address3);
                                dRow2["Address4"] = (Checklist.Address4 = (Checklist.Address4 == null) ? string.Empty : Checklist.Address4);
                                dRow2["Address5"] = (Checklist.Address5 = (Checklist.Address5 == null) ? string.Empty : Checklist.Address5);
                                dRow2["IsToBePrinted"] = (Checklist.IsToBePrinted = (Checklist.IsToBePrinted == null) ? string.Empty : Checklist.IsToBePrinted);
                                dRow2["IsTaxIncluded"] = (Checklist.IsTaxIncluded = (Checklist.IsTaxIncluded == null) ? string.Empty : Checklist.IsTaxIncluded);
                                dRow2["LinkedTxnID"] = (Checklist.LinkedTxnID = (Checklist.LinkedTxnID == null) ? string.Empty : Checklist.LinkedTxnID);
                                dRow2["LinkedRefNumber"] = (Checklist.LinkedRefNumber = (Checklist.LinkedRefNumber == null) ? string.Empty : Checklist.LinkedRefNumber);
                                //Group Line Info
                                if (Checklist.ItemGroupFullName.Count == 0 || Checklist.ItemGroupFullName.ElementAtOrDefault(itemGroupLine) == null)
                                {
                                    // Reached when ItemGroupFullName is shorter than
                                    // GroupTxnLineID or holds null for this group.
                                    dRow2["ItemGroupFullName"] = string.Empty;
                                }
                                else
                                {
                                    // Read at the group's position, not the line's, so every row
                                    // of one group repeats the same ItemGroupFullName.
                                    dRow2["ItemGroupFullName"] = Checklist.ItemGroupFullName[itemGroupLine];
                                }
                                // From here on the lists are read at itemGroupLine1, the running
                                // line position across all groups of this cheque.
                                if (Checklist.GroupLineItemFullName.Count == 0 || Checklist.GroupLineItemFullName.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineItemFullName"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineItemFullName"] = Checklist.GroupLineItemFullName[itemGroupLine1];

                                }
                                if (Checklist.GroupLineDesc.Count == 0 || Checklist.GroupLineDesc.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineDesc"] = string.Empty;

                                }
                                else
                                {
                                    dRow2["GroupLineDesc"] = Checklist.GroupLineDesc[itemGroupLine1];

                                }
                                // The numeric group columns are string cells like the item ones,
                                // so absent values become string.Empty rather than zero.
                                if (Checklist.GroupLineQuantity.Count == 0 || Checklist.GroupLineQuantity.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineQuantity"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineQuantity"] = Checklist.GroupLineQuantity[itemGroupLine1];
                                }
                                if (Checklist.GroupLineUOM.Count == 0 || Checklist.GroupLineUOM.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineUOM"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineUOM"] = Checklist.GroupLineUOM[itemGroupLine1];

                                }
                                if (Checklist.GroupLineCost.Count == 0 || Checklist.GroupLineCost.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineCost"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineCost"] = Checklist.GroupLineCost[itemGroupLine1];

                                }
                                if (Checklist.GroupLineAmount.Count == 0 || Checklist.GroupLineAmount.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineAmount"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineAmount"] = Checklist.GroupLineAmount[itemGroupLine1];

                                }
                                if (Checklist.GroupLineCustomerFullName.Count == 0 || Checklist.GroupLineCustomerFullName.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineCustomerFullName"] = string.Empty;

                                }
                                else
                                {
                                    dRow2["GroupLineCustomerFullName"] = Checklist.GroupLineCustomerFullName[itemGroupLine1];
                                }
                                if (Checklist.GroupLineClassFullName.Count == 0 || Checklist.GroupLineClassFullName.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineClassFullName"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineClassFullName"] = Checklist.GroupLineClassFullName[itemGroupLine1];

                                }
                                // The list is GroupLineSalesTaxCodeFullName, but the column it
                                // fills is GroupLineSalesTaxFullName.
                                if (Checklist.GroupLineSalesTaxCodeFullName.Count == 0 || Checklist.GroupLineSalesTaxCodeFullName.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineSalesTaxFullName"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineSalesTaxFullName"] = Checklist.GroupLineSalesTaxCodeFullName[itemGroupLine1];

                                }
                                if (Checklist.GroupLineBillableStatus.Count == 0 || Checklist.GroupLineBillableStatus.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineBillableStatus"] = string.Empty;
                                }
                                else
                                {
                                    dRow2["GroupLineBillableStatus"] = Checklist.GroupLineBillableStatus[itemGroupLine1];

                                }

                                if (Checklist.GroupLineSalesRepRefFullName.Count == 0 || Checklist.GroupLineSalesRepRefFullName.ElementAtOrDefault(itemGroupLine1) == null)
                                {
                                    dRow2["GroupLineSalesRepRefFullName"] = string.Empty;

                                }
                                else
                                {
                                    dRow2["GroupLineSalesRepRefFullName"] = Checklist.GroupLineSalesRepRefFullName[itemGroupLine1];

                                }

                                // Group rows are added one per line, in line order within the
                                // group, and groups follow the order of GroupTxnLineID.
                                dtCheckDt.Rows.Add(dRow2);
                            }
                            // Runs whether or not a row was written, mirroring the ID list one
                            // step at a time.
                            itemGroupLine1++;
                        }
                    }
                    // Advances for null group IDs too, so ItemGroupFullName stays aligned with
                    // GroupTxnLineID.
                    itemGroupLine++;
                }
            }
            // Set after all rows and custom-field columns are built, so the returned table carries
            // this name even when it has no rows.
            dtCheckDt.TableName = "Check";
            // Every call builds and returns a new table. Its column count is the fixed set plus
            // one for each distinct custom-field name met on item rows, so calls over different
            // data can return different schemas.
            return dtCheckDt;
        }
        #endregion
    }
}
