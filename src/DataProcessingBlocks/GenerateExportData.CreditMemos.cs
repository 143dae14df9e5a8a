/*
 * Turns a collection of credit memo records into one flat DataTable named "CreditMemo", with one
 * row for each item line and one for each group line whose line ID is not null. Every row repeats
 * its memo's header values. A memo with three such item lines and two such group lines gives five
 * rows that all share TxnID, customer, addresses and totals. Per-line values come from parallel
 * lists read by the line's position, and a missing or null entry becomes an empty string. Data
 * extension names become extra columns, created as rows are filled, so the final column set
 * depends on the input. Null header string properties on the input items are replaced with empty
 * strings as a side effect.
 */
using System;
using System.Data;
using System.Linq;
using Streams;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// This method used to create data table for credit memo
        /// </summary>
        /// <param name="QbCreditMemoListColl">QB Credit Memo collection</param>
        /// <returns>This will return data table</returns>
        public DataTable CreateCreditMemoDataTable(QBCreditMemoListCollection QbCreditMemoListColl)
        {
            #region Create Datacoloumns..

            // The fixed columns are added by name only, which gives each of them the string data
            // type. Columns for data extensions are appended later inside the loop, so rows added
            // before such a column appears hold DBNull in it.
            DataTable dtCreditMemo = new DataTable();
            dtCreditMemo.Columns.Add("TxnID");
            dtCreditMemo.Columns.Add("CustomerRefFullName");
            dtCreditMemo.Columns.Add("ClassRefFullName");
            dtCreditMemo.Columns.Add("ARAccountRefFullName");
            dtCreditMemo.Columns.Add("TemplateRefFullName");
            dtCreditMemo.Columns.Add("TxnDate");
            dtCreditMemo.Columns.Add("RefNumber");
            dtCreditMemo.Columns.Add("Addr1");
            dtCreditMemo.Columns.Add("Addr2");
            dtCreditMemo.Columns.Add("City");
            dtCreditMemo.Columns.Add("State");
            dtCreditMemo.Columns.Add("PostalCode");
            dtCreditMemo.Columns.Add("Country");
            dtCreditMemo.Columns.Add("ShipAddr1");
            dtCreditMemo.Columns.Add("ShipAddr2");
            dtCreditMemo.Columns.Add("ShipCity");
            dtCreditMemo.Columns.Add("ShipState");
            dtCreditMemo.Columns.Add("ShipPostalCode");
            dtCreditMemo.Columns.Add("ShipCountry");
            // IsPending and the other flag-like header fields are handled as nullable text: a null
            // becomes an empty string, not false.
            dtCreditMemo.Columns.Add("IsPending");
            dtCreditMemo.Columns.Add("PONumber");
            dtCreditMemo.Columns.Add("TermsFullName");
            dtCreditMemo.Columns.Add("DueDate");
            dtCreditMemo.Columns.Add("SalesRepFullName");
            dtCreditMemo.Columns.Add("FOB");
            dtCreditMemo.Columns.Add("shipDate");
            dtCreditMemo.Columns.Add("ShipMethodFullName");
            dtCreditMemo.Columns.Add("ItemSalesTaxFullName");
            dtCreditMemo.Columns.Add("SalesTaxPercentage");
            // The four amount columns (TotalAmount, CreditRemaining, ExchangeRate,
            // CreditRemainingInHomeCurrency) are filled straight from the item, with no
            // empty-string substitution.
            dtCreditMemo.Columns.Add("TotalAmount");
            dtCreditMemo.Columns.Add("CreditRemaining");
            dtCreditMemo.Columns.Add("CurrencyFullName");
            dtCreditMemo.Columns.Add("ExchangeRate");
            dtCreditMemo.Columns.Add("CreditRemainingInHomeCurrency");
            dtCreditMemo.Columns.Add("Memo");
            dtCreditMemo.Columns.Add("CustomerMsgFullName");
            dtCreditMemo.Columns.Add("IsToBePrinted");
            dtCreditMemo.Columns.Add("IsToBeEmailed");
            dtCreditMemo.Columns.Add("IsTaxIncluded");
            dtCreditMemo.Columns.Add("CustomerSalesTaxcodeFullName");
            // "Other" holds the single memo-level value. "Other1" and "Other2" below are filled
            // per item line from lists indexed like the other line columns.
            dtCreditMemo.Columns.Add("Other");
            // LinkedTxnID is stored as one header value and repeated on every row of the memo, not
            // looked up per line.
            dtCreditMemo.Columns.Add("LinkedTxnID");
            // The columns from here through "Other2" are filled only on rows built from item
            // lines. Group-line rows leave them DBNull.
            dtCreditMemo.Columns.Add("ItemRefFullName");
            dtCreditMemo.Columns.Add("Desc");
            dtCreditMemo.Columns.Add("Quantity");
            dtCreditMemo.Columns.Add("UOM");
            dtCreditMemo.Columns.Add("Rate");
            dtCreditMemo.Columns.Add("Amount");
            dtCreditMemo.Columns.Add("InventorySiteRefFullName");
            dtCreditMemo.Columns.Add("InventorySiteLocationRefFullName");
            dtCreditMemo.Columns.Add("SerialNumber");
            dtCreditMemo.Columns.Add("LotNumber");
            dtCreditMemo.Columns.Add("ServiceDate");
            dtCreditMemo.Columns.Add("SalesTaxCodeFullName");
            dtCreditMemo.Columns.Add("Other1");
            dtCreditMemo.Columns.Add("Other2");
            //Group Lines
            dtCreditMemo.Columns.Add("GroupItemFullName");
            // These group columns are filled only on rows built from group lines, and item-line
            // rows leave them DBNull. So each row carries item-line detail or group-line detail,
            // never both.
            dtCreditMemo.Columns.Add("GroupLineItemFullName");
            dtCreditMemo.Columns.Add("GroupLineDesc");
            dtCreditMemo.Columns.Add("GroupLineQuantity");
            dtCreditMemo.Columns.Add("GroupLineUOM");
            dtCreditMemo.Columns.Add("GroupLineRate");
            dtCreditMemo.Columns.Add("GroupLineAmount");
            dtCreditMemo.Columns.Add("GroupLineServiceDate");
            dtCreditMemo.Columns.Add("GroupLineSalesTaxCodeFullName");
            dtCreditMemo.Columns.Add("GroupLineOther1");
            dtCreditMemo.Columns.Add("GroupLineOther2");

            #endregion

            // Memos are handled in collection order. All of a memo's item-line rows are added
            // before its group-line rows, so each memo's rows are contiguous in the result.
            foreach (CreditMemoList item in QbCreditMemoListColl)
            {
                // i indexes the item-line lists and j the group-line lists. Both restart at zero
                // for every memo because the per-line lists belong to that memo alone.
                int i = 0, j = 0;
                // TxnLineID sets how many item lines are considered. The other per-line lists may
                // be shorter, and each is guarded by the position lookups below.
                for (int dtLinesCount = 0; dtLinesCount < item.TxnLineID.Count; dtLinesCount++)
                {
                    // A null line ID skips the row, but i still advances at the bottom of the
                    // loop, so i keeps pointing at the same position in every parallel list.
                    // Example: TxnLineID = [L1, null, L3] gives rows from positions 0 and 2, and
                    // position 2 reads the third Desc, Quantity and so on.
                    if (item.TxnLineID[i] != null)
                    {
                        // NewRow gives a row shaped by the table's current columns, all DBNull
                        // until set. Header values are written first, then line values, then data
                        // extensions.
                        DataRow dr = dtCreditMemo.NewRow();
                        // Each header string is set to an empty string if null and written back
                        // into the item before being copied to the row. Later rows of the same
                        // memo, and any caller reading the item afterwards, therefore see empty
                        // strings instead of nulls.
                        dr["TxnID"] = item.TxnID = (item.TxnID == null) ? string.Empty : item.TxnID;
                        dr["CustomerRefFullName"] = item.CustomerRefFullName = (item.CustomerRefFullName == null)
                                                                                   ? string.Empty
                                                                                   : item.CustomerRefFullName;
                        dr["ClassRefFullName"] = item.ClassRefFullName = (item.ClassRefFullName == null)
                                                                             ? string.Empty
                                                                             : item.ClassRefFullName;
                        dr["ARAccountRefFullName"] = item.ARAccountRefFullName = (item.ARAccountRefFullName == null)
                                                                                     ? string.Empty
                                                                                     : item.ARAccountRefFullName;
                        dr["TemplateRefFullName"] = item.TemplateRefFullName = (item.TemplateRefFullName == null)
                                                                                   ? string.Empty
                                                                                   : item.TemplateRefFullName;
                        dr["TxnDate"] = item.TxnDate = (item.TxnDate == null) ? string.Empty : item.TxnDate;
                        dr["RefNumber"] = item.RefNumber = (item.RefNumber == null) ? string.Empty : item.RefNumber;
                        dr["Addr1"] = item.Addr1 = (item.Addr1 == null) ? string.Empty : item.Addr1;
                        dr["Addr2"] = item.Addr2 = (item.Addr2 == null) ? string.Empty : item.Addr2;
                        dr["City"] = item.City = (item.City == null) ? string.Empty : item.City;
                        dr["State"] = item.State = (item.State == null) ? string.Empty : item.State;
                        dr["PostalCode"] = item.PostalCode = (item.PostalCode == null) ? string.Empty : item.PostalCode;
                        dr["Country"] = item.Country = (item.Country == null) ? string.Empty : item.Country;
                        dr["ShipAddr1"] = item.ShipAddr1 = (item.ShipAddr1 == null) ? string.Empty : item.ShipAddr1;
                        dr["ShipAddr2"] = item.ShipAddr2 = (item.ShipAddr2 == null) ? string.Empty : item.ShipAddr2;
                        dr["ShipCity"] = item.ShipCity = (item.ShipCity == null) ? string.Empty : item.ShipCity;
                        dr["ShipState"] = item.ShipState = (item.ShipState == null) ? string.Empty : item.ShipState;
                        dr["ShipPostalCode"] = item.ShipPostalCode = (item.ShipPostalCode == null)
                                                                         ? string.Empty
                                                                         : item.ShipPostalCode;
                        dr["ShipCountry"] = item.ShipCountry = (item.ShipCountry == null) ? string.Empty : item.ShipCountry;
                        dr["IsPending"] = item.IsPending = (item.IsPending == null) ? string.Empty : item.IsPending;
                        dr["PONumber"] = item.PONumber = (item.PONumber == null) ? string.Empty : item.PONumber;
                        dr["TermsFullName"] = item.TermsRefFullName = (item.TermsRefFullName == null)
                                                                          ? string.Empty
                                                                          : item.TermsRefFullName;
                        dr["DueDate"] = item.DueDate = (item.DueDate == null) ? string.Empty : item.DueDate;
                        dr["SalesRepFullName"] = item.SalesRepRefFullName = (item.SalesRepRefFullName == null)
                                                                                ? string.Empty
                                                                                : item.SalesRepRefFullName;
                        dr["FOB"] = item.FOB = (item.FOB == null) ? string.Empty : item.FOB;
                        dr["shipDate"] = item.ShipDate = (item.ShipDate == null) ? string.Empty : item.ShipDate;
                        dr["ShipMethodFullName"] = item.ShipMethodRefFullName = (item.ShipMethodRefFullName == null)
                                                                                    ? string.Empty
                                                                                    : item.ShipMethodRefFullName;
                        dr["ItemSalesTaxFullName"] = item.ItemSalesTaxRefFullName = (item.ItemSalesTaxRefFullName == null)
                                                                                        ? string.Empty
                                                                                        : item.ItemSalesTaxRefFullName;
                        dr["SalesTaxPercentage"] = item.SalesTaxPercentage = (item.SalesTaxPercentage == null)
                                                                                 ? string.Empty
                                                                                 : item.SalesTaxPercentage;
                        // The amount fields are copied as they stand, unlike the string fields
                        // around them, which get a null substitution.
                        dr["TotalAmount"] = item.TotalAmount;
                        dr["CreditRemaining"] = item.CreditRemaining;
                        dr["CurrencyFullName"] = item.CurrencyRefFullName = (item.CurrencyRefFullName == null)
                                                                                ? string.Empty
                                                                                : item.CurrencyRefFullName;
                        dr["ExchangeRate"] = item.ExchangeRate;
                        dr["CreditRemainingInHomeCurrency"] = item.CreditRemainingInHomeCurrency;
                        dr["Memo"] = item.Memo = (item.Memo == null) ? string.Empty : item.Memo;
                        dr["CustomerMsgFullName"] = item.CustomerMsgRefFullName = (item.CustomerMsgRefFullName == null)
                                                                                      ? string.Empty
                                                                                      : item.CustomerMsgRefFullName;
                        dr["IsToBePrinted"] = item.IsToBePrinted = (item.IsToBePrinted == null) ? string.Empty : item.IsToBePrinted;
                        dr["IsToBeEmailed"] = item.IsToBeEmailed = (item.IsToBeEmailed == null) ? string.Empty : item.IsToBeEmailed;
                        dr["IsTaxIncluded"] = item.IsTaxIncluded = (item.IsTaxIncluded == null) ? string.Empty : item.IsTaxIncluded;
                        dr["CustomerSalesTaxcodeFullName"] = item.CustomerSalesTaxCodeRefFullName =
                                                             (item.CustomerSalesTaxCodeRefFullName == null)
                                                                 ? string.Empty
                                                                 : item.CustomerSalesTaxCodeRefFullName;
                        // LinkedTxnID and Other are normalised the same way as the other header
                        // strings.
                        dr["LinkedTxnID"] = item.LinkedTxnID = (item.LinkedTxnID == null) ? string.Empty : item.LinkedTxnID;
                        dr["Other"] = item.Other = (item.Other == null) ? string.Empty : item.Other;

                        // The index overload of Where keeps only the element at position i.
                        // ElementAtOrDefault(0) then returns that element, or null when the list
                        // has fewer than i+1 entries, so a short list gives an empty cell instead
                        // of an index error. Example: with two item names, i = 1 writes the second
                        // name, while i = 2 finds nothing and writes an empty string.
                        if (item.ItemRefFullName.Count == 0 ||
                            item.ItemRefFullName.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["ItemRefFullName"] = string.Empty;
                        else
                            dr["ItemRefFullName"] = item.ItemRefFullName[i];

                        // Same positional lookup. With TxnLineID of length 3 and Desc holding
                        // ["A", null], the rows get "A", an empty string and an empty string.
                        if (item.Desc.Count == 0 || item.Desc.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["Desc"] = string.Empty;
                        else
                            dr["Desc"] = item.Desc[i];

                        // Quantity holds nullable values, so the test uses HasValue. A position
                        // past the end yields a default null, and a present but null entry is
                        // treated the same, so both give an empty cell.
                        if (item.Quantity.Count == 0 || !(item.Quantity.Where((a, jj) => i == jj).ElementAtOrDefault(0).HasValue))
                            dr["Quantity"] = string.Empty;
                        else
                            dr["Quantity"] = item.Quantity[i];

                        if (item.UOM.Count == 0 || item.UOM.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["UOM"] = string.Empty;
                        else
                            dr["UOM"] = item.UOM[i];

                        // Rate and Amount below follow the same HasValue pattern as Quantity.
                        if (item.Rate.Count == 0 || !(item.Rate.Where((a, jj) => i == jj).ElementAtOrDefault(0).HasValue))
                            dr["Rate"] = string.Empty;
                        else
                            dr["Rate"] = item.Rate[i];

                        if (item.Amount.Count == 0 || !(item.Amount.Where((a, jj) => i == jj).ElementAtOrDefault(0).HasValue))
                            dr["Amount"] = string.Empty;
                        else
                            dr["Amount"] = item.Amount[i];

                        // The inventory site, location, serial number, lot number, service date
                        // and tax code lookups all use the same position i as the item name. This
                        // keeps every column of a row tied to the same line.
                        if (item.InventorySiteRefFullName.Count == 0 ||
                            item.InventorySiteRefFullName.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["InventorySiteRefFullName"] = string.Empty;
                        else
                            dr["InventorySiteRefFullName"] = item.InventorySiteRefFullName[i];

                        if (item.InventorySiteLocationRef.Count == 0 ||
                            item.InventorySiteLocationRef.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["InventorySiteLocationRefFullName"] = string.Empty;
                        else
                            dr["InventorySiteLocationRefFullName"] = item.InventorySiteLocationRef[i];

                        if (item.SerialNumber.Count == 0 ||
                            item.SerialNumber.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["SerialNumber"] = string.Empty;
                        else
                            dr["SerialNumber"] = item.SerialNumber[i];

                        if (item.LotNumber.Count == 0 || item.LotNumber.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["LotNumber"] = string.Empty;
                        else
                            dr["LotNumber"] = item.LotNumber[i];

                        if (item.ServiceDate.Count == 0 ||
                            item.ServiceDate.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["ServiceDate"] = string.Empty;
                        else
                            dr["ServiceDate"] = item.ServiceDate[i];

                        if (item.SalesTaxCodeRefFullName.Count == 0 ||
                            item.SalesTaxCodeRefFullName.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                            dr["SalesTaxCodeFullName"] = string.Empty;
                        else
                            dr["SalesTaxCodeFullName"] = item.SalesTaxCodeRefFullName[i];

                        //For DataEx
                        for (int k = 0; k < item.DataExtName.Count; k++)
                        {
                            // Every data extension entry of the memo is checked for each item
                            // line, and entries with a null or empty name are ignored. A name
                            // containing a pipe is line-level and applies only to its matching
                            // line. A name without one is memo-level and is written into every
                            // item-line row.
                            if (!String.IsNullOrEmpty(item.DataExtName[k]))
                            {
                                //for Linelevel CustFld
                                if (item.DataExtName[k].Contains("|"))
                                {
                                    // The text before the first pipe is the column name and the
                                    // text after it is the owning line ID. The value at the same
                                    // index k is split the same way, and its second part is
                                    // compared too.
                                    string[] dataextTName = item.DataExtName[k].Split('|');
                                    string[] dataextTValue = item.DataExtValue[k].Split('|');

                                    // The entry applies only when the line IDs from both the name
                                    // and the value equal this row's line ID. Example: name
                                    // "Color|L2" with value "Blue|L2" sets column "Color" to
                                    // "Blue" on the row for line L2 and is skipped for the other
                                    // lines.
                                    if (item.TxnLineID[i] == dataextTName[1] && item.TxnLineID[i] == dataextTValue[1])
                                    {
                                        // The column is created the first time any row needs it,
                                        // which changes the schema while rows are being built.
                                        // Rows already added to the table hold DBNull in the new
                                        // column.
                                        if (!dtCreditMemo.Columns.Contains(dataextTName[0]))
                                            dtCreditMemo.Columns.Add(dataextTName[0]);

                                        // Only the part of the value before its first pipe is
                                        // stored; the line ID part is dropped.
                                        dr[dataextTName[0]] = dataextTValue[0];
                                    }
                                }
                                else
                                {
                                    // A memo-level entry is written on every item-line row of the
                                    // memo. If two entries share a name, the later one overwrites
                                    // the earlier on the same row.
                                    if (!dtCreditMemo.Columns.Contains(item.DataExtName[k]))
                                        dtCreditMemo.Columns.Add(item.DataExtName[k]);

                                    // Without a pipe the value is stored whole, as read from
                                    // DataExtValue at the same index.
                                    dr[item.DataExtName[k]] = item.DataExtValue[k];
                                }
                            }
                        }

                        // Other1 may itself be null. The null-conditional chain then yields null,
                        // the Count test is false and the second test is true, so a null list, an
                        // empty list and a short list all give an empty cell.
                        if (item.Other1?.Count == 0 || item.Other1?.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                        {
                            dr["Other1"] = string.Empty;
                        }
                        else
                        {
                            dr["Other1"] = item.Other1[i];
                        }

                        // Other2 follows the same null-tolerant lookup as Other1.
                        if (item.Other2?.Count == 0 || item.Other2?.Where((a, jj) => i == jj).ElementAtOrDefault(0) == null)
                        {
                            dr["Other2"] = string.Empty;
                        }
                        else
                        {
                            dr["Other2"] = item.Other2[i];
                        }

                        // The row is added only after every column has been set, including any
                        // data extension columns created for it.
                        dtCreditMemo.Rows.Add(dr);
                    }
                    // i advances for null and non-null line IDs alike, so it always equals the
                    // loop counter.
                    i++;
                }

                #region for GroupItem Lines
                // Group lines get a second pass over the memo, with their own index j and their
                // own parallel lists, whose names begin with GroupLine or GroupItem.
                for (int GroupLineTxnLineCount = 0; GroupLineTxnLineCount < item.GroupLineTxnLineID.Count; GroupLineTxnLineCount++)
                {
                    // A null group line ID advances j and moves to the next iteration, so j stays
                    // equal to the loop counter and the block below runs only for non-null IDs.
                    if (item.GroupLineTxnLineID[j] == null)
                    {
                        j++;
                        continue;
                    }
                    if (item.GroupLineTxnLineID[j] != null)
                    {
                        // Group-line rows start from a fresh NewRow, so any data extension columns
                        // added during the item-line pass stay DBNull on them.
                        DataRow dr = dtCreditMemo.NewRow();
                        // Header values are written the same way as for item lines. If the
                        // item-line pass produced a row, the item's properties are already
                        // normalised, and here they are normalised again to the same result.
                        dr["TxnID"] = item.TxnID = (item.TxnID == null) ? string.Empty : item.TxnID;
                        dr["CustomerRefFullName"] = item.CustomerRefFullName = (item.CustomerRefFullName == null) ? string.Empty : item.CustomerRefFullName;
                        dr["ClassRefFullName"] = item.ClassRefFullName = (item.ClassRefFullName == null) ? string.Empty : item.ClassRefFullName;
                        dr["ARAccountRefFullName"] = item.ARAccountRefFullName = (item.ARAccountRefFullName == null) ? string.Empty : item.ARAccountRefFullName;
                        dr["TemplateRefFullName"] = item.TemplateRefFullName = (item.TemplateRefFullName == null) ? string.Empty : item.TemplateRefFullName;
                        dr["TxnDate"] = item.TxnDate = (item.TxnDate == null) ? string.Empty : item.TxnDate;
                        dr["RefNumber"] = item.RefNumber = (item.RefNumber == null) ? string.Empty : item.RefNumber;
                        dr["Addr1"] = item.Addr1 = (item.Addr1 == null) ? string.Empty : item.Addr1;
                        dr["Addr2"] = item.Addr2 = (item.Addr2 == null) ? string.Empty : item.Addr2;
                        dr["City"] = item.City = (item.City == null) ? string.Empty : item.City;
                        dr["State"] = item.State = (item.State == null) ? string.Empty : item.State;
                        dr["PostalCode"] = item.PostalCode = (item.PostalCode == null) ? string.Empty : item.PostalCode;
                        dr["Country"] = item.Country = (item.Country == null) ? string.Empty : item.Country;
                        dr["ShipAddr1"] = item.ShipAddr1 = (item.ShipAddr1 == null) ? string.Empty : item.ShipAddr1;
                        dr["ShipAddr2"] = item.ShipAddr2 = (item.ShipAddr2 == null) ? string.Empty : item.ShipAddr2;
                        dr["ShipCity"] = item.ShipCity = (item.ShipCity == null) ? string.Empty : item.ShipCity;
                        dr["ShipState"] = item.ShipState = (item.ShipState == null) ? string.Empty : item.ShipState;
                        dr["ShipPostalCode"] = item.ShipPostalCode = (item.ShipPostalCode == null) ? string.Empty : item.ShipPostalCode;
                        dr["ShipCountry"] = item.ShipCountry = (item.ShipCountry == null) ? string.Empty : item.ShipCountry;
                        dr["IsPending"] = item.IsPending = (item.IsPending == null) ? string.Empty : item.IsPending;
                        dr["PONumber"] = item.PONumber = (item.PONumber == null) ? string.Empty : item.PONumber;
                        dr["TermsFullName"] = item.TermsRefFullName = (item.TermsRefFullName == null) ? string.Empty : item.TermsRefFullName;
                        dr["DueDate"] = item.DueDate = (item.DueDate == null) ? string.Empty : item.DueDate;
                        dr["SalesRepFullName"] = item.SalesRepRefFullName = (item.SalesRepRefFullName == null) ? string.Empty : item.SalesRepRefFullName;
                        dr["FOB"] = item.FOB = (item.FOB == null) ? string.Empty : item.FOB;
                        dr["shipDate"] = item.ShipDate = (item.ShipDate == null) ? string.Empty : item.ShipDate;
                        dr["ShipMethodFullName"] = item.ShipMethodRefFullName = (item.ShipMethodRefFullName == null) ? string.Empty : item.ShipMethodRefFullName;
                        dr["ItemSalesTaxFullName"] = item.ItemSalesTaxRefFullName = (item.ItemSalesTaxRefFullName == null) ? string.Empty : item.ItemSalesTaxRefFullName;
                        dr["SalesTaxPercentage"] = item.SalesTaxPercentage = (item.SalesTaxPercentage == null) ? string.Empty : item.SalesTaxPercentage;
                        dr["TotalAmount"] = item.TotalAmount;
                        dr["CreditRemaining"] = item.CreditRemaining;
                        dr["CurrencyFullName"] = item.CurrencyRefFullName = (item.CurrencyRefFullName == null) ? string.Empty : item.CurrencyRefFullName;
                        dr["ExchangeRate"] = item.ExchangeRate;
                        dr["CreditRemainingInHomeCurrency"] = item.CreditRemainingInHomeCurrency;
                        dr["Memo"] = item.Memo = (item.Memo == null) ? string.Empty : item.Memo;
                        dr["CustomerMsgFullName"] = item.CustomerMsgRefFullName = (item.CustomerMsgRefFullName == null) ? string.Empty : item.CustomerMsgRefFullName;
                        dr["IsToBePrinted"] = item.IsToBePrinted = (item.IsToBePrinted == null) ? string.Empty : item.IsToBePrinted;
                        dr["IsToBeEmailed"] = item.IsToBeEmailed = (item.IsToBeEmailed == null) ? string.Empty : item.IsToBeEmailed;
                        dr["IsTaxIncluded"] = item.IsTaxIncluded = (item.IsTaxIncluded == null) ? string.Empty : item.IsTaxIncluded;
                        dr["CustomerSalesTaxcodeFullName"] = item.CustomerSalesTaxCodeRefFullName = (item.CustomerSalesTaxCodeRefFullName == null) ? string.Empty : item.CustomerSalesTaxCodeRefFullName;
                        dr["LinkedTxnID"] = item.LinkedTxnID = (item.LinkedTxnID == null) ? string.Empty : item.LinkedTxnID;
                        dr["Other"] = item.Other = (item.Other == null) ? string.Empty : item.Other;

                        // The same positional lookup is used with j. A group list shorter than
                        // GroupLineTxnLineID gives empty cells for the trailing group lines.
                        if (item.GroupItemRefFullName.Count == 0 || item.GroupItemRefFullName.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupItemFullName"] = string.Empty;
                        else
                            dr["GroupItemFullName"] = item.GroupItemRefFullName[j];

                        if (item.GroupLineItemRefFullName.Count == 0 || item.GroupLineItemRefFullName.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupLineItemFullName"] = string.Empty;
                        else
                            dr["GroupLineItemFullName"] = item.GroupLineItemRefFullName[j];

                        // Example: with four group line IDs and three descriptions, the row for
                        // the fourth group line gets an empty GroupLineDesc.
                        if (item.GroupLineDesc.Count == 0 || item.GroupLineDesc.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupLineDesc"] = string.Empty;
                        else
                            dr["GroupLineDesc"] = item.GroupLineDesc[j];

                        // GroupLineQuantity, GroupLineRate and GroupLineAmount hold nullable
                        // values and use HasValue, as their item-line counterparts do.
                        if (item.GroupLineQuantity.Count == 0 || !(item.GroupLineQuantity.Where((a, jj) => j == jj).ElementAtOrDefault(0).HasValue))
                            dr["GroupLineQuantity"] = string.Empty;
                        else
                            dr["GroupLineQuantity"] = item.GroupLineQuantity[j];

                        if (item.GroupLineUOM.Count == 0 || item.GroupLineUOM.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupLineUOM"] = string.Empty;
                        else
                            dr["GroupLineUOM"] = item.GroupLineUOM[j];

                        if (item.GroupLineRate.Count == 0 || !(item.GroupLineRate.Where((a, jj) => j == jj).ElementAtOrDefault(0).HasValue))
                            dr["GroupLineRate"] = string.Empty;
                        else
                            dr["GroupLineRate"] = item.GroupLineRate[j];

                        if (item.GroupLineAmount.Count == 0 || !(item.GroupLineAmount.Where((a, jj) => j == jj).ElementAtOrDefault(0).HasValue))
                            dr["GroupLineAmount"] = string.Empty;
                        else
                            dr["GroupLineAmount"] = item.GroupLineAmount[j];

                        if (item.GroupLineServiceDate.Count == 0 || item.GroupLineServiceDate.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupLineServiceDate"] = string.Empty;
                        else
                            dr["GroupLineServiceDate"] = item.GroupLineServiceDate[j];

                        if (item.GroupLineSalesTaxCodeRefFullName.Count == 0 || item.GroupLineSalesTaxCodeRefFullName.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                            dr["GroupLineSalesTaxCodeFullName"] = string.Empty;
                        else
                            dr["GroupLineSalesTaxCodeFullName"] = item.GroupLineSalesTaxCodeRefFullName[j];

                        // GroupLineOther1 and GroupLineOther2 fill the group-line counterparts of
                        // Other1 and Other2 at position j.
                        if (item.GroupLineOther1.Count == 0 || item.GroupLineOther1.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                        {
                            dr["GroupLineOther1"] = string.Empty;
                        }
                        else
                        {
                            dr["GroupLineOther1"] = item.GroupLineOther1[j];
                        }

                        if (item.GroupLineOther2.Count == 0 || item.GroupLineOther2.Where((a, jj) => j == jj).ElementAtOrDefault(0) == null)
                        {
                            dr["GroupLineOther2"] = string.Empty;
                        }
                        else
                        {
                            dr["GroupLineOther2"] = item.GroupLineOther2[j];
                        }

                        // No data extensions are applied to group-line rows. Only header and group
                        // columns carry values here.
                        dtCreditMemo.Rows.Add(dr);
                    }
                    // j advances for every non-null group line, in step with the loop counter.
                    j++;
                }

                #endregion
            }
            // The table name is set once, after all memos are processed.
            dtCreditMemo.TableName = "CreditMemo";
            // An empty collection, or memos whose line IDs are all null, give a table with only
            // the fixed columns and no rows.
            return dtCreditMemo;
        }
    }
}
