/*
 * Flattens a collection of item receipts into one DataTable named "ItemReceipt", with one row per
 * expense line, item line and group line. Each receipt holds its header values as single
 * properties and its lines as parallel lists that share a line position. For each line-ID list,
 * the method creates a row for every non-null ID, copies the header values into it, then reads the
 * same position from each matching per-line list. A receipt's rows come in the order expense
 * lines, item lines, group lines, and receipts keep their collection order. A missing value,
 * whether null or past the end of a shorter list, becomes an empty string, while a column that a
 * row type never fills keeps DBNull. As a side effect, header properties found null on a receipt
 * are replaced with empty strings on the receipt object itself.
 */
using System.Data;
using System.Linq;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds and returns a new table on every call. An empty collection yields the full column
        /// set with no rows. A receipt whose three line-ID lists are all empty, or hold only nulls,
        /// adds nothing. A null collection fails at the foreach, and so does any receipt whose line
        /// lists are null, because every list's Count is read before its contents.
        /// </summary>
        public DataTable CreateItemReceiptDataTable(Streams.QBItemReceiptListCollection QbItemReceiptListColl)
        {
            // Every column is added by name only, so each one has string type. The first block of
            // columns holds the header and linked-transaction values repeated on every row. The
            // ExpLine, ItemLine and GroupLine blocks are each written only by rows of their own
            // kind.
            DataTable dtCustomer = new DataTable();
            dtCustomer.Columns.Add("TxnID");
            dtCustomer.Columns.Add("TxnNumber");
            dtCustomer.Columns.Add("TxnDate");
            dtCustomer.Columns.Add("VenderRefFullName");
            dtCustomer.Columns.Add("APAccountRefFullName");
            dtCustomer.Columns.Add("LiabilityAccountRefFullName");
            dtCustomer.Columns.Add("TotalAmount");
            dtCustomer.Columns.Add("CurrencyRefFullName");
            dtCustomer.Columns.Add("ExchangeRate");
            dtCustomer.Columns.Add("TotalAmountInHomeCurrency");
            dtCustomer.Columns.Add("RefNumber");
            dtCustomer.Columns.Add("Memo");
            dtCustomer.Columns.Add("ExternalGUID");
            // The linked-transaction columns come from single properties on the receipt, not from
            // lists, so every row of one receipt carries the same linked-transaction values.
            dtCustomer.Columns.Add("LinkedTxnID");
            dtCustomer.Columns.Add("LinkedTxnDate");
            dtCustomer.Columns.Add("LinkedTxnType");
            dtCustomer.Columns.Add("LinkedTxnRefNumber");
            dtCustomer.Columns.Add("LinkedTxnLinkType");
            dtCustomer.Columns.Add("LinkedTxnAmount");
            // Expense-line columns. Only rows built in the expense loop below assign values to
            // this block.
            dtCustomer.Columns.Add("ExpLineTxnLineID");
            dtCustomer.Columns.Add("ExpLineAccountFullName");
            dtCustomer.Columns.Add("ExpLineAmount");
            dtCustomer.Columns.Add("ExpLineMemo");
            dtCustomer.Columns.Add("ExpLineCustomerFullName");
            dtCustomer.Columns.Add("ExpLineClassFullName");
            dtCustomer.Columns.Add("ExpLineBillableStatus");
            // Item-line columns. They are filled only by the item loop, read at the same position
            // as the ItemLineTxnLineID entry that produced the row.
            dtCustomer.Columns.Add("ItemLineItemFullName");
            dtCustomer.Columns.Add("ItemLineInventorySiteLocationFullName");
            dtCustomer.Columns.Add("ItemLineSerialNumber");
            dtCustomer.Columns.Add("ItemLineLotNumber");
            dtCustomer.Columns.Add("ItemLineDesc");
            dtCustomer.Columns.Add("ItemLineQuantity");
            dtCustomer.Columns.Add("ItemLineUOM");
            dtCustomer.Columns.Add("ItemLineCost");
            dtCustomer.Columns.Add("ItemLineAmount");
            dtCustomer.Columns.Add("ItemLineCustomerFullName");
            dtCustomer.Columns.Add("ItemLineClassFullName");
            dtCustomer.Columns.Add("ItemLineBillableStatus");
            dtCustomer.Columns.Add("ItemLineSalesRepFullName");
            dtCustomer.Columns.Add("DataExtRet");
            // Group-line columns. They are filled only by the group loop, read at the same
            // position as the GroupLineTxnLineID entry that produced the row.
            dtCustomer.Columns.Add("GroupLineTxnLineID");
            dtCustomer.Columns.Add("ItemGroupFullName");
            dtCustomer.Columns.Add("GroupLineItemFullName");
            dtCustomer.Columns.Add("GroupLineDesc");
            dtCustomer.Columns.Add("GroupLineQuantity");
            dtCustomer.Columns.Add("GroupLineUnitOfMeasure");
            dtCustomer.Columns.Add("GroupLineTotalAmount");
            dtCustomer.Columns.Add("GroupLineCustomerFullName");
            dtCustomer.Columns.Add("GroupLineClassFullName");
            dtCustomer.Columns.Add("GroupLineSalesRepFullName");
            dtCustomer.Columns.Add("GroupLineBillableStatus");

            // Each element of the collection is cast to ItemReceiptList as the foreach walks it,
            // and each one is processed completely (expense, item, then group rows) before the
            // next one starts.
            foreach (Streams.ItemReceiptList str in QbItemReceiptListColl)
            {
                // Each counter restarts at zero for each receipt and advances once per pass of its
                // loop. It therefore always equals that loop's index and points into that
                // section's parallel lists.
                int intItemLineTxnLineIDCounter = 0;
                int intGroupLineTxnLineIDCounter = 0;
                int intExpLineTxnLineIDCounter = 0;

                // The number of entries in ExpensesLineTxnLineID alone decides how many expense
                // rows can come from this receipt. The other expense lists may be shorter, and any
                // entries past this count are never read.
                for (int j = 0; j < str.ExpensesLineTxnLineID.Count; j++)
                {
                    // NewRow gives a detached row with the table's schema. It joins the table only
                    // at Rows.Add below, so a row made for a null ID is dropped and never appears.
                    DataRow dr = dtCustomer.NewRow();

                    // A null line ID means no row for this position. The counter still moves on
                    // after the if, keeping later IDs paired with their values.
                    if (str.ExpensesLineTxnLineID[intExpLineTxnLineIDCounter] != null)
                    {
                        string s;
                        // Each of these assignments does three things: it replaces a null receipt
                        // property with an empty string, writes that back to the receipt, and
                        // stores it in the row. For example, if TxnNumber is null, the cell gets
                        // "", and str.TxnNumber stays "" for later rows and for any code that
                        // reads the receipt afterwards.
                        dr["TxnID"] = (s = str.TxnID = str.TxnID == null ? string.Empty : str.TxnID);
                        dr["TxnNumber"] = (s = str.TxnNumber = str.TxnNumber == null ? string.Empty : str.TxnNumber);
                        dr["TxnDate"] = (s = str.TxnDate = str.TxnDate == null ? string.Empty : str.TxnDate);
                        dr["VenderRefFullName"] = (s = str.VenderRefFullName = str.VenderRefFullName == null ? string.Empty : str.VenderRefFullName);
                        dr["LiabilityAccountRefFullName"] = (s = str.LiabilityAccountRefFullName = str.LiabilityAccountRefFullName == null ? string.Empty : str.LiabilityAccountRefFullName);
                        dr["APAccountRefFullName"] = (s = str.APAccountRefFullName = str.APAccountRefFullName == null ? string.Empty : str.APAccountRefFullName);

                        dr["TotalAmount"] = (s = str.TotalAmount = str.TotalAmount == null ? string.Empty : str.TotalAmount);
                        dr["CurrencyRefFullName"] = (s = str.CurrencyRefFullName = str.CurrencyRefFullName == null ? string.Empty : str.CurrencyRefFullName);
                        dr["ExchangeRate"] = (s = str.ExchangeRate = str.ExchangeRate == null ? string.Empty : str.ExchangeRate);

                        dr["Memo"] = (s = str.Memo = str.Memo == null ? string.Empty : str.Memo);

                        dr["TotalAmountInHomeCurrency"] = (s = str.TotalAmountInHomeCurrency = str.TotalAmountInHomeCurrency == null ? string.Empty : str.TotalAmountInHomeCurrency);
                        dr["RefNumber"] = (s = str.RefNumber = str.RefNumber == null ? string.Empty : str.RefNumber);
                        dr["ExternalGUID"] = (s = str.ExternalGUID = str.ExternalGUID == null ? string.Empty : str.ExternalGUID);
                        dr["LinkedTxnID"] = (s = str.LinkedTxnTxnID = str.LinkedTxnTxnID == null ? string.Empty : str.LinkedTxnTxnID);
                        // The linked-transaction fields are only copied into the row. Unlike the
                        // header fields above, a null here becomes "" in the cell and stays null
                        // on the receipt.
                        if (str.LinkedTxnTxnDate == null)
                        {
                            dr["LinkedTxnDate"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnDate"] = str.LinkedTxnTxnDate;
                        }
                        if (str.LinkedTxnTxnType == null)
                        {
                            dr["LinkedTxnType"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnType"] = str.LinkedTxnTxnType;
                        }
                        if (str.LinkedTxnRefNumber == null)
                        {
                            dr["LinkedTxnRefNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnRefNumber"] = str.LinkedTxnRefNumber;
                        }
                        if (str.LinkedTxnAmount == null)
                        {
                            dr["LinkedTxnAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnAmount"] = str.LinkedTxnAmount;
                        }

                        // ElementAtOrDefault returns null for a position past the end of the list,
                        // so a shorter list gives an empty cell instead of an out-of-range
                        // exception. The Count check handles an empty list first. For example,
                        // with three expense IDs and only two account names, the third row gets ""
                        // here.
                        if (str.ExpensesLineAccountRefFullName.Count == 0 || str.ExpensesLineAccountRefFullName.ElementAtOrDefault(intExpLineTxnLineIDCounter) == null)
                        {
                            dr["ExpLineAccountFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineAccountFullName"] = str.ExpensesLineAccountRefFullName[intExpLineTxnLineIDCounter];
                        }
                        // The amount list holds nullable values. Past the end, ElementAtOrDefault
                        // returns a null one, so HasValue is false and the cell is "". Otherwise
                        // the number is stored in the string column as text.
                        if (str.ExpensesLineAmount.Count == 0 || str.ExpensesLineAmount.ElementAtOrDefault(intExpLineTxnLineIDCounter).HasValue == false)
                        {
                            dr["ExpLineAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineAmount"] = str.ExpensesLineAmount[intExpLineTxnLineIDCounter];
                        }

                        // Memo, customer, class and billable status below follow the same rule:
                        // read the value at the row's position, or use "" when it is null or the
                        // list does not reach that far.
                        if (str.ExpensesLineMemo.Count == 0 || str.ExpensesLineMemo.ElementAtOrDefault(intExpLineTxnLineIDCounter) == null)
                        {
                            dr["ExpLineMemo"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineMemo"] = str.ExpensesLineMemo[intExpLineTxnLineIDCounter];
                        }

                        if (str.ExpensesLineCustomerRefFullName.Count == 0 || str.ExpensesLineCustomerRefFullName.ElementAtOrDefault(intExpLineTxnLineIDCounter) == null)
                        {
                            dr["ExpLineCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineCustomerFullName"] = str.ExpensesLineCustomerRefFullName[intExpLineTxnLineIDCounter];
                        }
                        if (str.ExpensesLineClassRefFullName.Count == 0 || str.ExpensesLineClassRefFullName.ElementAtOrDefault(intExpLineTxnLineIDCounter) == null)
                        {
                            dr["ExpLineClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineClassFullName"] = str.ExpensesLineClassRefFullName[intExpLineTxnLineIDCounter];
                        }


                        if (str.ExpensesLineBillableStatus.Count == 0 || str.ExpensesLineBillableStatus.ElementAtOrDefault(intExpLineTxnLineIDCounter) == null)
                        {
                            dr["ExpLineBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ExpLineBillableStatus"] = str.ExpensesLineBillableStatus[intExpLineTxnLineIDCounter];
                        }


                        // Only rows that reach this point become part of the table. Their cells in
                        // the item and group blocks, and any expense cell not assigned above, keep
                        // DBNull.
                        dtCustomer.Rows.Add(dr);

                    }
                    // The increment sits outside the null-ID check so the counter matches j even
                    // when an ID is skipped. For IDs [a, null, c], rows are added for positions 0
                    // and 2, and the row for c reads position 2 of every expense list. Moving the
                    // increment inside the check would make c read position 1.
                    intExpLineTxnLineIDCounter++;
                }

                // Item rows come from ItemLineTxnLineID and follow the same scheme as the expense
                // loop. They are added after all of this receipt's expense rows.
                for (int j = 0; j < str.ItemLineTxnLineID.Count; j++)
                {
                    if (str.ItemLineTxnLineID[intItemLineTxnLineIDCounter] != null)
                    {
                        // Here the row is created only after the ID check passes, so no detached
                        // row is built for a null ID.
                        DataRow dr = dtCustomer.NewRow();

                        string s;
                        // The header values are copied and written back again. If the expense loop
                        // added rows, they are already non-null, and the result is unchanged.
                        dr["TxnID"] = (s = str.TxnID = str.TxnID == null ? string.Empty : str.TxnID);
                        dr["TxnNumber"] = (s = str.TxnNumber = str.TxnNumber == null ? string.Empty : str.TxnNumber);
                        dr["TxnDate"] = (s = str.TxnDate = str.TxnDate == null ? string.Empty : str.TxnDate);
                        dr["VenderRefFullName"] = (s = str.VenderRefFullName = str.VenderRefFullName == null ? string.Empty : str.VenderRefFullName);
                        dr["LiabilityAccountRefFullName"] = (s = str.LiabilityAccountRefFullName = str.LiabilityAccountRefFullName == null ? string.Empty : str.LiabilityAccountRefFullName);
                        dr["APAccountRefFullName"] = (s = str.APAccountRefFullName = str.APAccountRefFullName == null ? string.Empty : str.APAccountRefFullName);

                        dr["TotalAmount"] = (s = str.TotalAmount = str.TotalAmount == null ? string.Empty : str.TotalAmount);
                        dr["CurrencyRefFullName"] = (s = str.CurrencyRefFullName = str.CurrencyRefFullName == null ? string.Empty : str.CurrencyRefFullName);
                        dr["ExchangeRate"] = (s = str.ExchangeRate = str.ExchangeRate == null ? string.Empty : str.ExchangeRate);
                        dr["TotalAmountInHomeCurrency"] = (s = str.TotalAmountInHomeCurrency = str.TotalAmountInHomeCurrency == null ? string.Empty : str.TotalAmountInHomeCurrency);
                        dr["RefNumber"] = (s = str.RefNumber = str.RefNumber == null ? string.Empty : str.RefNumber);

                        dr["Memo"] = (s = str.Memo = str.Memo == null ? string.Empty : str.Memo);

                        dr["ExternalGUID"] = (s = str.ExternalGUID = str.ExternalGUID == null ? string.Empty : str.ExternalGUID);
                        dr["LinkedTxnID"] = (s = str.LinkedTxnTxnID = str.LinkedTxnTxnID == null ? string.Empty : str.LinkedTxnTxnID);

                        if (str.LinkedTxnTxnDate == null)
                        {
                            dr["LinkedTxnDate"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnDate"] = str.LinkedTxnTxnDate;
                        }
                        if (str.LinkedTxnTxnType == null)
                        {
                            dr["LinkedTxnType"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnType"] = str.LinkedTxnTxnType;
                        }
                        if (str.LinkedTxnRefNumber == null)
                        {
                            dr["LinkedTxnRefNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnRefNumber"] = str.LinkedTxnRefNumber;
                        }
                        if (str.LinkedTxnAmount == null)
                        {
                            dr["LinkedTxnAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["LinkedTxnAmount"] = str.LinkedTxnAmount;
                        }

                        // Each item field is read at the row's position. A null value, an empty
                        // list, or a list shorter than ItemLineTxnLineID gives "".
                        if (str.ItemLineItemRefFullName.Count == 0 || str.ItemLineItemRefFullName.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineItemFullName"] = str.ItemLineItemRefFullName[intItemLineTxnLineIDCounter];
                        }

                        // The item's inventory-site location, serial number and lot number are
                        // copied separately. Each is read from its own list at the same position,
                        // so any of them can be blank on its own.
                        if (str.ItemLineInventorySiteLocationRefFullName.Count == 0 || str.ItemLineInventorySiteLocationRefFullName.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineInventorySiteLocationFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineInventorySiteLocationFullName"] = str.ItemLineInventorySiteLocationRefFullName[intItemLineTxnLineIDCounter];
                        }


                        if (str.ItemLineSerialNumber.Count == 0 || str.ItemLineSerialNumber.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineSerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineSerialNumber"] = str.ItemLineSerialNumber[intItemLineTxnLineIDCounter];
                        }

                        if (str.ItemLineLotNumber.Count == 0 || str.ItemLineLotNumber.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineLotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineLotNumber"] = str.ItemLineLotNumber[intItemLineTxnLineIDCounter];
                        }


                        if (str.ItemLineDesc.Count == 0 || str.ItemLineDesc.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineDesc"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineDesc"] = str.ItemLineDesc[intItemLineTxnLineIDCounter];
                        }



                        // Quantity, cost and amount are nullable values tested with HasValue. A
                        // missing or null entry becomes "", and any other value is stored as text
                        // in the string column.
                        if (str.ItemLineQuantity.Count == 0 || str.ItemLineQuantity.ElementAtOrDefault(intItemLineTxnLineIDCounter).HasValue == false)
                        {
                            dr["ItemLineQuantity"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineQuantity"] = str.ItemLineQuantity[intItemLineTxnLineIDCounter];
                        }

                        // The unit of measure comes from ItemLineUOM and is tested against null
                        // like the other text fields.
                        if (str.ItemLineUOM.Count == 0 || str.ItemLineUOM.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineUOM"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineUOM"] = str.ItemLineUOM[intItemLineTxnLineIDCounter];
                        }


                        if (str.ItemLineCost.Count == 0 || str.ItemLineCost.ElementAtOrDefault(intItemLineTxnLineIDCounter).HasValue == false)
                        {
                            dr["ItemLineCost"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineCost"] = str.ItemLineCost[intItemLineTxnLineIDCounter];
                        }

                        if (str.ItemLineAmount.Count == 0 || str.ItemLineAmount.ElementAtOrDefault(intItemLineTxnLineIDCounter).HasValue == false)
                        {
                            dr["ItemLineAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineAmount"] = str.ItemLineAmount[intItemLineTxnLineIDCounter];
                        }

                        // Customer, class, billable status and sales rep below all use the same
                        // position and the same empty-string fallback.
                        if (str.ItemLineCustomerRefFullName.Count == 0 || str.ItemLineCustomerRefFullName.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineCustomerFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineCustomerFullName"] = str.ItemLineCustomerRefFullName[intItemLineTxnLineIDCounter];
                        }
                        if (str.ItemLineClassRefFullName.Count == 0 || str.ItemLineClassRefFullName.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineClassFullName"] = str.ItemLineClassRefFullName[intItemLineTxnLineIDCounter];
                        }

                        if (str.ItemLineBillableStatus.Count == 0 || str.ItemLineBillableStatus.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineBillableStatus"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineBillableStatus"] = str.ItemLineBillableStatus[intItemLineTxnLineIDCounter];
                        }

                        if (str.ItemLineSalesRepRefFullName.Count == 0 || str.ItemLineSalesRepRefFullName.ElementAtOrDefault(intItemLineTxnLineIDCounter) == null)
                        {
                            dr["ItemLineSalesRepFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemLineSalesRepFullName"] = str.ItemLineSalesRepRefFullName[intItemLineTxnLineIDCounter];
                        }

                        // Adds the finished item row. Its expense and group cells keep DBNull.
                        dtCustomer.Rows.Add(dr);

                    }
                    // As in the expense loop, this increment sits outside the null-ID check so
                    // positions stay aligned when an item ID is null.
                    intItemLineTxnLineIDCounter++;
                }

                // The group rows are added once per receipt, reading the group lists from their
                // first position.
                {
                    intGroupLineTxnLineIDCounter = 0;
                    // The number of entries in GroupLineTxnLineID decides how many group rows can
                    // be added. The group lists are read in step with the loop index.
                    for (int k = 0; k < str.GroupLineTxnLineID.Count; k++)
                    {
                        if (str.GroupLineTxnLineID[intGroupLineTxnLineIDCounter] != null)
                        {
                            DataRow dr = dtCustomer.NewRow();
                            // Unlike the header fields that follow, TxnID is only replaced with ""
                            // in the row and is not written back to the receipt here.
                            dr["TxnID"] = str.TxnID == null ? string.Empty : str.TxnID;
                            string s;
                            dr["TxnNumber"] = (s = str.TxnNumber = str.TxnNumber == null ? string.Empty : str.TxnNumber);
                            dr["TxnDate"] = (s = str.TxnDate = str.TxnDate == null ? string.Empty : str.TxnDate);
                            dr["VenderRefFullName"] = (s = str.VenderRefFullName = str.VenderRefFullName == null ? string.Empty : str.VenderRefFullName);
                            dr["LiabilityAccountRefFullName"] = (s = str.LiabilityAccountRefFullName = str.LiabilityAccountRefFullName == null ? string.Empty : str.LiabilityAccountRefFullName);
                            dr["APAccountRefFullName"] = (s = str.APAccountRefFullName = str.APAccountRefFullName == null ? string.Empty : str.APAccountRefFullName);

                            dr["TotalAmount"] = (s = str.TotalAmount = str.TotalAmount == null ? string.Empty : str.TotalAmount);
                            dr["CurrencyRefFullName"] = (s = str.CurrencyRefFullName = str.CurrencyRefFullName == null ? string.Empty : str.CurrencyRefFullName);
                            dr["ExchangeRate"] = (s = str.ExchangeRate = str.ExchangeRate == null ? string.Empty : str.ExchangeRate);

                            dr["Memo"] = (s = str.Memo = str.Memo == null ? string.Empty : str.Memo);
                            dr["TotalAmountInHomeCurrency"] = (s = str.TotalAmountInHomeCurrency = str.TotalAmountInHomeCurrency == null ? string.Empty : str.TotalAmountInHomeCurrency);
                            dr["RefNumber"] = (s = str.RefNumber = str.RefNumber == null ? string.Empty : str.RefNumber);
                            dr["ExternalGUID"] = (s = str.ExternalGUID = str.ExternalGUID == null ? string.Empty : str.ExternalGUID);
                            dr["LinkedTxnID"] = (s = str.LinkedTxnTxnID = str.LinkedTxnTxnID == null ? string.Empty : str.LinkedTxnTxnID);
                            if (str.LinkedTxnTxnDate == null)
                            {
                                dr["LinkedTxnDate"] = string.Empty;
                            }
                            else
                            {
                                dr["LinkedTxnDate"] = str.LinkedTxnTxnDate;
                            }
                            if (str.LinkedTxnTxnType == null)
                            {
                                dr["LinkedTxnType"] = string.Empty;
                            }
                            else
                            {
                                dr["LinkedTxnType"] = str.LinkedTxnTxnType;
                            }
                            if (str.LinkedTxnRefNumber == null)
                            {
                                dr["LinkedTxnRefNumber"] = string.Empty;
                            }
                            else
                            {
                                dr["LinkedTxnRefNumber"] = str.LinkedTxnRefNumber;
                            }
                            if (str.LinkedTxnAmount == null)
                            {
                                dr["LinkedTxnAmount"] = string.Empty;
                            }
                            else
                            {
                                dr["LinkedTxnAmount"] = str.LinkedTxnAmount;
                            }

                            // The GroupLineItemFullName cell is filled from the
                            // GroupLineItemGroupRefFullName list at this row's position, with ""
                            // when that entry is missing.
                            if (str.GroupLineItemGroupRefFullName.Count == 0 || str.GroupLineItemGroupRefFullName.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineItemFullName"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineItemFullName"] = str.GroupLineItemGroupRefFullName[intGroupLineTxnLineIDCounter];
                            }

                            if (str.GroupLineDesc.Count == 0 || str.GroupLineDesc.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineDesc"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineDesc"] = str.GroupLineDesc[intGroupLineTxnLineIDCounter];
                            }

                            // The null test gives "" both for a stored null and for a position
                            // past the end of GroupLineQuantity, because ElementAtOrDefault
                            // returns the default there.
                            if (str.GroupLineQuantity.Count == 0 || str.GroupLineQuantity.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineQuantity"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineQuantity"] = str.GroupLineQuantity[intGroupLineTxnLineIDCounter];
                            }

                            if (str.GroupLineUnitOfMeasure.Count == 0 || str.GroupLineUnitOfMeasure.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineUnitOfMeasure"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineUnitOfMeasure"] = str.GroupLineUnitOfMeasure[intGroupLineTxnLineIDCounter];
                            }

                            // The group total is a nullable value. A missing or empty entry
                            // becomes "", and any other value is stored as text.
                            if (str.GroupLineTotalAmount.Count == 0 || str.GroupLineTotalAmount.ElementAtOrDefault(intGroupLineTxnLineIDCounter).HasValue == false)
                            {
                                dr["GroupLineTotalAmount"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineTotalAmount"] = str.GroupLineTotalAmount[intGroupLineTxnLineIDCounter];
                            }

                            // Customer, class, billable status and sales rep for group rows come
                            // from the lists named GroupLineItemLine…, all read at the same
                            // position as the group line ID.
                            if (str.GroupLineItemLineCustomerRefFullName.Count == 0 || str.GroupLineItemLineCustomerRefFullName.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineCustomerFullName"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineCustomerFullName"] = str.GroupLineItemLineCustomerRefFullName[intGroupLineTxnLineIDCounter];
                            }

                            if (str.GroupLineItemLineClassRefFullName.Count == 0 || str.GroupLineItemLineClassRefFullName.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineClassFullName"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineClassFullName"] = str.GroupLineItemLineClassRefFullName[intGroupLineTxnLineIDCounter];
                            }

                            if (str.GroupLineItemLineBillableStatus.Count == 0 || str.GroupLineItemLineBillableStatus.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineBillableStatus"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineBillableStatus"] = str.GroupLineItemLineBillableStatus[intGroupLineTxnLineIDCounter];
                            }

                            if (str.GroupLineItemLineSalesRepRefFullName.Count == 0 || str.GroupLineItemLineSalesRepRefFullName.ElementAtOrDefault(intGroupLineTxnLineIDCounter) == null)
                            {
                                dr["GroupLineSalesRepFullName"] = string.Empty;
                            }
                            else
                            {
                                dr["GroupLineSalesRepFullName"] = str.GroupLineItemLineSalesRepRefFullName[intGroupLineTxnLineIDCounter];
                            }


                            // Adds the group row. Its expense and item cells keep DBNull.
                            dtCustomer.Rows.Add(dr);
                        }
                        // The counter advances for every position, including null IDs, so each
                        // group list stays paired with GroupLineTxnLineID.
                        intGroupLineTxnLineIDCounter++;
                    }

                }
            }
            // The table name is set once, after all receipts are processed, so even a table with
            // no rows carries "ItemReceipt".
            dtCustomer.TableName = "ItemReceipt";
            // The caller gets a new table built on this call and takes ownership of it. The
            // receipt objects keep whatever header values were changed from null to "" along the
            // way.
            return dtCustomer;
        }
    }
}
