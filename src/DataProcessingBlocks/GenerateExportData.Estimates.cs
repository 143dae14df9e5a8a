/*
 * Flattens a collection of estimates into one DataTable named "Estimate", with one row per
 * non-null transaction line and one per non-null group line. Each row repeats the estimate's
 * header fields (customer, addresses, terms, totals, tax, currency), then fills its line-specific
 * columns from parallel per-estimate lists read at the line's position. Data-extension fields can
 * add extra columns while line rows are being built. Null header fields and missing list entries
 * are written as empty strings, and null header properties are also replaced with empty strings on
 * the estimate objects themselves.
 */
#region Using Directives
using System;
using System.Linq;
using System.Data;
using Streams;
using Intuit.Ipp.Core;
using System.Windows.Forms;
#endregion

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region Public Methods

        /// <summary>
        /// Builds the whole export table in one pass over the collection. The attributes only
        /// silence two analyzer rules and turn off JIT optimization for this method; they do not
        /// change the result. A new table is created on every call, but the input estimates are
        /// changed, because each header property that was null is set to an empty string while rows
        /// are written.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "External Code")]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "External Code")]
        public DataTable CreateEstimateDataTable(QBEstimateCollection QBEstimateColl)
        {
            // Columns are created without a data type, so each cell takes whatever object is
            // assigned, mostly strings here. The fixed set below covers header, line and
            // group-line fields. More columns can be appended later from data-extension names, so
            // the final column count depends on the data.
            DataTable dt = new DataTable();
            dt.Columns.Add("TxnID");
            dt.Columns.Add("CustomerRefFullName");
            dt.Columns.Add("ClassRefFullName");
            dt.Columns.Add("TemplateRefFullName");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("BillAddr1");
            dt.Columns.Add("BillAddr2");
            dt.Columns.Add("BillAddr3");
            dt.Columns.Add("BillAddr4");
            dt.Columns.Add("BillAddr5");
            dt.Columns.Add("BillCity");
            dt.Columns.Add("BillState");
            dt.Columns.Add("BillPostalCode");
            dt.Columns.Add("BillCountry");
            dt.Columns.Add("BillNote");
            dt.Columns.Add("BillAddrBlock1");
            dt.Columns.Add("BillAddrBlock2");
            dt.Columns.Add("BillAddrBlock3");
            dt.Columns.Add("BillAddrBlock4");
            dt.Columns.Add("BillAddr1Block5");
            dt.Columns.Add("ShipAddr1");
            dt.Columns.Add("ShipAddr2");
            dt.Columns.Add("ShipAddr3");
            dt.Columns.Add("ShipAddr4");
            dt.Columns.Add("ShipAddr5");
            dt.Columns.Add("ShipCity");
            dt.Columns.Add("ShipState");
            dt.Columns.Add("ShipPostalCode");
            dt.Columns.Add("ShipCountry");
            dt.Columns.Add("ShipNote");
            dt.Columns.Add("ShipAddrBlock1");
            dt.Columns.Add("ShipAddrBlock2");
            dt.Columns.Add("ShipAddrBlock3");
            dt.Columns.Add("ShipAddrBlock4");
            dt.Columns.Add("ShipAddr1Block5");
            dt.Columns.Add("IsActive");
            dt.Columns.Add("PONumber");
            dt.Columns.Add("TermsRefFullName");
            dt.Columns.Add("DueDate");
            dt.Columns.Add("SalesRepRefFullName");
            dt.Columns.Add("FOB");
            dt.Columns.Add("Subtotal");
            dt.Columns.Add("ItemSalesTaxRefFullName");
            dt.Columns.Add("SalesTaxPercentage");
            dt.Columns.Add("SalesTaxTotal");
            dt.Columns.Add("TotalAmount");
            dt.Columns.Add("CurrencyRefFullName");
            dt.Columns.Add("ExchangeRate");
            dt.Columns.Add("TotalAmountInHomeCurrency");
            dt.Columns.Add("Memo");
            dt.Columns.Add("Amount");
            dt.Columns.Add("CustomerMsgRefFullName");
            dt.Columns.Add("IsToBeEmailed");
            dt.Columns.Add("CustomerSalesTaxCodeRefFullName");
            dt.Columns.Add("Other");
            dt.Columns.Add("TxnType");
            dt.Columns.Add("LinkType");
            dt.Columns.Add("OwnerID");
            dt.Columns.Add("ExtName");
            dt.Columns.Add("DataExtType");
            dt.Columns.Add("DataExtValue");
            // ItemFullName through Other2, plus InventorySiteLocationRefFullName, are written only
            // by line rows. Group-line rows leave these cells as DBNull.
            dt.Columns.Add("ItemFullName");
            dt.Columns.Add("Desc");
            dt.Columns.Add("Quantity");
            dt.Columns.Add("UOM");
            dt.Columns.Add("OverrideUOMSetFullName");
            dt.Columns.Add("Rate");
            dt.Columns.Add("EstimateClassFullName");
            dt.Columns.Add("EstimateAmount");
            dt.Columns.Add("EstimateInventorySiteFullName");
            dt.Columns.Add("EstimateSalesTaxFullName");
            dt.Columns.Add("EstimateMarkUpRatePercent");
            dt.Columns.Add("Other1");
            dt.Columns.Add("Other2");
            // The EstimateItemGroup..., EstimateLineGroup... and EstLineGroup... columns are
            // written only by group-line rows. Line rows leave these cells as DBNull.
            dt.Columns.Add("EstimateItemGroupFullName");
            dt.Columns.Add("EstimateLineGroupDesc");
            dt.Columns.Add("EstimateLineGroupQuantity");
            dt.Columns.Add("EstimateLineGroupUOM");
            dt.Columns.Add("EstimateLineGroupOverrideUOMSetFullName");
            dt.Columns.Add("EstimateGroupTotalAmount");
            dt.Columns.Add("EstLineGroupItemFullName");
            dt.Columns.Add("EstLineGroupDesc");
            dt.Columns.Add("EstLineGroupQuantity");
            dt.Columns.Add("EstLineGroupUOM");
            dt.Columns.Add("EstLineGroupOverrideUOMSetFullName");
            dt.Columns.Add("EstLineGroupRate");
            dt.Columns.Add("EstLineGroupClassFullName");
            dt.Columns.Add("EstLineGroupAmount");
            dt.Columns.Add("EstLineGroupInventorySiteFullName");
            dt.Columns.Add("EstLineGroupeSalesTaxFullName");
            dt.Columns.Add("EstLineGroupMarkUpRatePercent");
            dt.Columns.Add("EstLineGroupOther1");
            dt.Columns.Add("EstLineGroupOther2");
            // This column is added last among the fixed columns, but the line loop fills it from
            // InventorySiteLocationRef at the same index as the inventory site.
            dt.Columns.Add("InventorySiteLocationRefFullName");
            // Each estimate adds all of its line rows first and then all of its group-line rows,
            // so rows stay grouped by estimate in that order. An empty collection yields a table
            // with only the fixed columns and no rows.
            foreach (Estimate estimate in QBEstimateColl)
            {
                // j indexes the line-level parallel lists and k the group-level ones. Both restart
                // at zero for each estimate and advance once per iteration, including iterations
                // that write no row, so each stays equal to the counter i of its own loop.
                int j = 0;
                int k = 0;
                for (int i = 0; i < estimate.TxnLineID.Count; i++)
                {
                    // A null TxnLineID entry produces no row, but j still advances, so the next
                    // line reads the next position of every parallel list. Example: TxnLineID =
                    // ["L1", null, "L3"] gives two rows, built from positions 0 and 2.
                    if (estimate.TxnLineID[j] != null)
                    {
                        // NewRow gives a detached row matching the table's current schema,
                        // including any data-extension columns added for earlier rows. Columns not
                        // written below stay DBNull.
                        DataRow dr = dt.NewRow();

                        // Each header assignment is chained: a null property is first set to an
                        // empty string on the estimate, and that value is then stored in the cell.
                        // The same header values are copied onto every row of the estimate, so
                        // each row can be read on its own.
                        dr["TxnID"] = estimate.TxnID = (estimate.TxnID == null) ? string.Empty : estimate.TxnID;
                        dr["CustomerRefFullName"] = estimate.CustomerRefFullName = (estimate.CustomerRefFullName == null) ? string.Empty : estimate.CustomerRefFullName;
                        dr["ClassRefFullName"] = estimate.ClassRefFullName = (estimate.ClassRefFullName == null) ? string.Empty : estimate.ClassRefFullName;
                        dr["TemplateRefFullName"] = estimate.TemplateRefFullName = (estimate.TemplateRefFullName == null) ? string.Empty : estimate.TemplateRefFullName;
                        dr["TxnDate"] = estimate.TxnDate = (estimate.TxnDate == null) ? string.Empty : estimate.TxnDate;
                        dr["RefNumber"] = estimate.RefNumber = (estimate.RefNumber == null) ? string.Empty : estimate.RefNumber;
                        dr["BillAddr1"] = estimate.BillAddress1 = (estimate.BillAddress1 == null) ? string.Empty : estimate.BillAddress1;
                        dr["BillAddr2"] = estimate.BillAddress2 = (estimate.BillAddress2 == null) ? string.Empty : estimate.BillAddress2;
                        dr["BillAddr3"] = estimate.BillAddress3 = (estimate.BillAddress3 == null) ? string.Empty : estimate.BillAddress3;
                        dr["BillAddr4"] = estimate.BillAddress4 = (estimate.BillAddress4 == null) ? string.Empty : estimate.BillAddress4;
                        dr["BillAddr5"] = estimate.BillAddress5 = (estimate.BillAddress5 == null) ? string.Empty : estimate.BillAddress5;
                        dr["BillCity"] = estimate.BillCity = (estimate.BillCity == null) ? string.Empty : estimate.BillCity;
                        dr["BillState"] = estimate.BillState = (estimate.BillState == null) ? string.Empty : estimate.BillState;
                        dr["BillPostalCode"] = estimate.BillPostalCode = (estimate.BillPostalCode == null) ? string.Empty : estimate.BillPostalCode;
                        dr["BillCountry"] = estimate.BillCountry = (estimate.BillCountry == null) ? string.Empty : estimate.BillCountry;
                        dr["BillNote"] = estimate.BillNote = (estimate.BillNote == null) ? string.Empty : estimate.BillNote;
                        dr["BillAddrBlock1"] = estimate.BillAddressBlock1 = (estimate.BillAddressBlock1 == null) ? string.Empty : estimate.BillAddressBlock1;
                        dr["BillAddrBlock2"] = estimate.BillAddressBlock2 = (estimate.BillAddressBlock2 == null) ? string.Empty : estimate.BillAddressBlock2;
                        dr["BillAddrBlock3"] = estimate.BillAddressBlock3 = (estimate.BillAddressBlock3 == null) ? string.Empty : estimate.BillAddressBlock3;
                        dr["BillAddrBlock4"] = estimate.BillAddressBlock4 = (estimate.BillAddressBlock4 == null) ? string.Empty : estimate.BillAddressBlock4;
                        dr["BillAddr1Block5"] = estimate.BillAddressBlock5 = (estimate.BillAddressBlock5 == null) ? string.Empty : estimate.BillAddressBlock5;
                        dr["ShipAddr1"] = estimate.ShipAddress1 = (estimate.ShipAddress1 == null) ? string.Empty : estimate.ShipAddress1;
                        dr["ShipAddr2"] = estimate.ShipAddress2 = (estimate.ShipAddress2 == null) ? string.Empty : estimate.ShipAddress2;
                        dr["ShipAddr3"] = estimate.ShipAddress3 = (estimate.ShipAddress3 == null) ? string.Empty : estimate.ShipAddress3;
                        dr["ShipAddr4"] = estimate.ShipAddress4 = (estimate.ShipAddress4 == null) ? string.Empty : estimate.ShipAddress4;
                        dr["ShipAddr5"] = estimate.ShipAddress5 = (estimate.ShipAddress5 == null) ? string.Empty : estimate.ShipAddress5;
                        dr["ShipCity"] = estimate.ShipAddressCity = (estimate.ShipAddressCity == null) ? string.Empty : estimate.ShipAddressCity;
                        dr["ShipState"] = estimate.ShipAddressState = (estimate.ShipAddressState == null) ? string.Empty : estimate.ShipAddressState;
                        dr["ShipPostalCode"] = estimate.ShipAddressPostalCode = (estimate.ShipAddressPostalCode == null) ? string.Empty : estimate.ShipAddressPostalCode;
                        dr["ShipCountry"] = estimate.ShipAddressCountry = (estimate.ShipAddressCountry == null) ? string.Empty : estimate.ShipAddressCountry;
                        dr["ShipNote"] = estimate.ShipAddressNote = (estimate.ShipAddressNote == null) ? string.Empty : estimate.ShipAddressNote;
                        dr["ShipAddrBlock1"] = estimate.ShipAddressBlock1 = (estimate.ShipAddressBlock1 == null) ? string.Empty : estimate.ShipAddressBlock1;
                        dr["ShipAddrBlock2"] = estimate.ShipAddressBlock2 = (estimate.ShipAddressBlock2 == null) ? string.Empty : estimate.ShipAddressBlock2;
                        dr["ShipAddrBlock3"] = estimate.ShipAddressBlock3 = (estimate.ShipAddressBlock3 == null) ? string.Empty : estimate.ShipAddressBlock3;
                        dr["ShipAddrBlock4"] = estimate.ShipAddressBlock4 = (estimate.ShipAddressBlock4 == null) ? string.Empty : estimate.ShipAddressBlock4;
                        dr["ShipAddr1Block5"] = estimate.ShipAddressBlock5 = (estimate.ShipAddressBlock5 == null) ? string.Empty : estimate.ShipAddressBlock5;
                        dr["IsActive"] = estimate.IsActive = (estimate.IsActive == null) ? string.Empty : estimate.IsActive;
                        dr["PONumber"] = estimate.PONumber = (estimate.PONumber == null) ? string.Empty : estimate.PONumber;
                        dr["TermsRefFullName"] = estimate.TermsRefFullName = (estimate.TermsRefFullName == null) ? string.Empty : estimate.TermsRefFullName;
                        dr["DueDate"] = estimate.DueDate = (estimate.DueDate == null) ? string.Empty : estimate.DueDate;
                        dr["SalesRepRefFullName"] = estimate.SalesRepRefFullName = (estimate.SalesRepRefFullName == null) ? string.Empty : estimate.SalesRepRefFullName;
                        dr["FOB"] = estimate.FOB = (estimate.FOB == null) ? string.Empty : estimate.FOB;
                        dr["Subtotal"] = estimate.SubTotal = (estimate.SubTotal == null) ? string.Empty : estimate.SubTotal;
                        dr["ItemSalesTaxRefFullName"] = estimate.ItemSalesTaxRefFullName = (estimate.ItemSalesTaxRefFullName == null) ? string.Empty : estimate.ItemSalesTaxRefFullName;
                        dr["SalesTaxPercentage"] = estimate.SalesTaxPercentage = (estimate.SalesTaxPercentage == null) ? string.Empty : estimate.SalesTaxPercentage;
                        dr["SalesTaxTotal"] = estimate.SalesTaxTotal = (estimate.SalesTaxTotal == null) ? string.Empty : estimate.SalesTaxTotal;
                        dr["TotalAmount"] = estimate.TotalAmount = (estimate.TotalAmount == null) ? string.Empty : estimate.TotalAmount;
                        dr["CurrencyRefFullName"] = estimate.CurrencyRefFullName = (estimate.CurrencyRefFullName == null) ? string.Empty : estimate.CurrencyRefFullName;
                        dr["ExchangeRate"] = estimate.ExchangeRate = (estimate.ExchangeRate == null) ? string.Empty : estimate.ExchangeRate;
                        dr["TotalAmountInHomeCurrency"] = estimate.TotalAmountInHomeCurrency = (estimate.TotalAmountInHomeCurrency == null) ? string.Empty : estimate.TotalAmountInHomeCurrency;
                        dr["Subtotal"] = estimate.SubTotal = (estimate.SubTotal == null) ? string.Empty : estimate.SubTotal;
                        dr["Memo"] = estimate.Memo = (estimate.Memo == null) ? string.Empty : estimate.Memo;
                        // Amount is copied as it is, without the null-to-empty step the
                        // neighbouring fields get, so a null value leaves this cell DBNull.
                        dr["Amount"] = estimate.Amount;
                        dr["CustomerMsgRefFullName"] = estimate.CustomerMsgRefFullName = (estimate.CustomerMsgRefFullName == null) ? string.Empty : estimate.CustomerMsgRefFullName;
                        dr["IsToBeEmailed"] = estimate.IsToBeEmailed = (estimate.IsToBeEmailed == null) ? string.Empty : estimate.IsToBeEmailed;
                        dr["CustomerSalesTaxCodeRefFullName"] = estimate.CustomerSalesTaxCodeRefFullName = (estimate.CustomerSalesTaxCodeRefFullName == null) ? string.Empty : estimate.CustomerSalesTaxCodeRefFullName;
                        dr["Other"] = estimate.Other = (estimate.Other == null) ? string.Empty : estimate.Other;
                        dr["TxnType"] = estimate.TxnType = (estimate.TxnType == null) ? string.Empty : estimate.TxnType;
                        dr["LinkType"] = estimate.LinkType = (estimate.LinkType == null) ? string.Empty : estimate.LinkType;
                        // The row is indexed with "OwnerId" while the column was created as
                        // "OwnerID". DataTable name lookup falls back to a case-insensitive match
                        // when there is no exact one, so both refer to the same column.
                        dr["OwnerId"] = estimate.OwnerId = (estimate.OwnerId == null) ? string.Empty : estimate.OwnerId;
                        dr["ExtName"] = estimate.ExtName = (estimate.ExtName == null) ? string.Empty : estimate.ExtName;
                        dr["DataExtType"] = estimate.DataExtType = (estimate.DataExtType == null) ? string.Empty : estimate.DataExtType;
                        dr["DataExtValue"] = estimate.DataExtValue;
                        // This sets the cell's final value, replacing the list assigned just
                        // above. The cell gets the j-th data-extension value, or an empty string
                        // when the list is empty or has no entry at j. ElementAtOrDefault returns
                        // null past the end of a list of references instead of throwing.
                        if (estimate.DataExtValue.Count == 0 || estimate.DataExtValue.ElementAtOrDefault(j) == null)
                        {
                            dr["DataExtValue"] = string.Empty;
                        }
                        else
                        {
                            dr["DataExtValue"] = estimate.DataExtValue[j];
                        }

                        // Every line field below follows the same pattern: read position j of its
                        // own parallel list, and write an empty string when that list is empty,
                        // too short, or holds null there. Lists of different lengths therefore
                        // raise no exception; a list shorter than TxnLineID just leaves the later
                        // rows blank in that column.
                        if (estimate.EstLineItemRefFullName.Count == 0 || estimate.EstLineItemRefFullName.ElementAtOrDefault(j) == null)
                        {
                            dr["ItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemFullName"] = estimate.EstLineItemRefFullName[j];
                        }

                        if (estimate.EstLineDescription.Count == 0 || estimate.EstLineDescription.ElementAtOrDefault(j) == null)
                        {
                            dr["Desc"] = string.Empty;
                        }
                        else
                        {
                            dr["Desc"] = estimate.EstLineDescription[j];
                        }

                        // Quantity, rate and amount entries are stored as they are, with no
                        // numeric parsing, because the columns are untyped.
                        if (estimate.EstLineQuantity.Count == 0 || estimate.EstLineQuantity.ElementAtOrDefault(j) == null)
                        {
                            dr["Quantity"] = string.Empty;
                        }
                        else
                        {
                            dr["Quantity"] = estimate.EstLineQuantity[j];
                        }

                        if (estimate.EstLineUOM.Count == 0 || estimate.EstLineUOM.ElementAtOrDefault(j) == null)
                        {
                            dr["UOM"] = string.Empty;
                        }
                        else
                        {
                            dr["UOM"] = estimate.EstLineUOM[j];
                        }

                        if (estimate.EstLineOverrideUOMSetRefFullName.Count == 0 || estimate.EstLineOverrideUOMSetRefFullName.ElementAtOrDefault(j) == null)
                        {
                            dr["OverrideUOMSetFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["OverrideUOMSetFullName"] = estimate.EstLineOverrideUOMSetRefFullName[j];
                        }

                        if (estimate.EstLineRate.Count == 0 || estimate.EstLineRate.ElementAtOrDefault(j) == null)
                        {
                            dr["Rate"] = string.Empty;
                        }
                        else
                        {
                            dr["Rate"] = estimate.EstLineRate[j];
                        }

                        if (estimate.EstLineClassRefFullName.Count == 0 || estimate.EstLineClassRefFullName.ElementAtOrDefault(j) == null)
                        {
                            dr["EstimateClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateClassFullName"] = estimate.EstLineClassRefFullName[j];
                        }

                        if (estimate.EstLineAmount.Count == 0 || estimate.EstLineAmount.ElementAtOrDefault(j) == null)
                        {
                            dr["EstimateAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateAmount"] = estimate.EstLineAmount[j];
                        }

                        if (estimate.EstLineInventorySiteRefFullName.Count == 0 || estimate.EstLineInventorySiteRefFullName.ElementAtOrDefault(j) == null)
                        {
                            dr["EstimateInventorySiteFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateInventorySiteFullName"] = estimate.EstLineInventorySiteRefFullName[j];
                        }

                        // InventorySiteLocationRef is read at the same position j as the inventory
                        // site, so both lists must line up entry by entry with TxnLineID for each
                        // row to get the matching location.
                        if (estimate.InventorySiteLocationRef.Count == 0 || estimate.InventorySiteLocationRef.ElementAtOrDefault(j) == null)
                        {
                            dr["InventorySiteLocationRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["InventorySiteLocationRefFullName"] = estimate.InventorySiteLocationRef[j];
                        }

                        if (estimate.EstLineSalesTaxCodeRefFullName.Count == 0 || estimate.EstLineSalesTaxCodeRefFullName.ElementAtOrDefault(j) == null)
                        {
                            dr["EstimateSalesTaxFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateSalesTaxFullName"] = estimate.EstLineSalesTaxCodeRefFullName[j];
                        }

                        // Markup comes from two lists, a rate and a percent, and both feed the
                        // single EstimateMarkUpRatePercent column. The cell is empty only when
                        // neither list has a value at j, whether because both lists are empty or
                        // both are null or missing there.
                        if (
                                (estimate.EstLineMarkUpRatePercent.Count == 0 && estimate.EstLineMarkUpRate.Count == 0)
                                ||
                                (estimate.EstLineMarkUpRatePercent.ElementAtOrDefault(j) == null
                                    && estimate.EstLineMarkUpRate.ElementAtOrDefault(j) == null)
                            )
                        {
                            dr["EstimateMarkUpRatePercent"] = string.Empty;
                        }
                        else if (estimate.EstLineMarkUpRate.Count == 0 || estimate.EstLineMarkUpRate.ElementAtOrDefault(j) == null)
                        {
                            // Reached only when the rate has nothing at j. Because the first test
                            // failed, the percent entry at j is known to be non-null here, so
                            // indexing it directly cannot go out of range.
                            dr["EstimateMarkUpRatePercent"] = estimate.EstLineMarkUpRatePercent[j];
                        }
                        else
                        {
                            // When both lists have a value at j, line rows take the rate, not the
                            // percent. Example: rate "5" and percent "10" at j give "5". The
                            // group-line rows below check the percent first instead.
                            dr["EstimateMarkUpRatePercent"] = estimate.EstLineMarkUpRate[j];
                        }

                        // All data-extension names are scanned for every line row, not only
                        // position j. A plain name applies to every line row of the estimate. A
                        // name of the form "Name|TxnLineID" applies only to the row whose line id
                        // matches.
                        for (int p = 0; p < estimate.DataExtName.Count; p++)
                        {
                            // A null or empty name is skipped, so the value at the same index is
                            // ignored.
                            if (!string.IsNullOrEmpty(estimate.DataExtName[p]))
                            {
                                // Example: DataExtName[p] = "Color|L2" and DataExtValue[p] =
                                // "Red|L2". On the row for TxnLineID "L2", both second parts
                                // match, so column "Color" receives "Red"; rows for other lines
                                // get nothing from this entry. This relies on DataExtValue having
                                // an entry at every index of DataExtName, and on that value also
                                // containing a '|'.
                                if (estimate.DataExtName[p].Contains("|"))
                                {
                                    string[] DataExtNames = estimate.DataExtName[p].Split('|');
                                    string[] DataExtValues = estimate.DataExtValue[p].Split('|');
                                    if (estimate.TxnLineID[j] == DataExtNames[1] && estimate.TxnLineID[j] == DataExtValues[1])
                                    {
                                        // Columns are added while rows are still being built. Rows
                                        // added before a column existed hold DBNull in it, and
                                        // later rows of any estimate can fill it.
                                        if (!dt.Columns.Contains(DataExtNames[0]))
                                        {
                                            dt.Columns.Add(DataExtNames[0]);
                                        }
                                        dr[DataExtNames[0]] = DataExtValues[0];
                                    }
                                }
                                else
                                {
                                    // A plain name becomes a column the first time it appears and
                                    // is reused afterwards. If the same name occurs twice in the
                                    // list, the later value overwrites the earlier one in this
                                    // row.
                                    if (!dt.Columns.Contains(estimate.DataExtName[p]))
                                    {
                                        dt.Columns.Add(estimate.DataExtName[p]);
                                    }
                                    dr[estimate.DataExtName[p]] = estimate.DataExtValue[p];
                                }
                            }
                        }

                        // Other1 and Other2 are written after the data-extension loop, so these
                        // values replace anything a data extension with either name put into the
                        // row.
                        if (estimate.EstLineOther1.Count == 0 || estimate.EstLineOther1.ElementAtOrDefault(j) == null)
                        {
                            dr["Other1"] = string.Empty;
                        }
                        else
                        {
                            dr["Other1"] = estimate.EstLineOther1[j];
                        }

                        if (estimate.EstLineOther2.Count == 0 || estimate.EstLineOther2.ElementAtOrDefault(j) == null)
                        {
                            dr["Other2"] = string.Empty;
                        }
                        else
                        {
                            dr["Other2"] = estimate.EstLineOther2[j];
                        }

                        // The row joins the table only after every cell for this line has been
                        // set.
                        dt.Rows.Add(dr);
                    }

                    // j is incremented outside the null check so that positions stay aligned with
                    // TxnLineID even when an entry is skipped.
                    j++;
                }

                // Group-line rows are built the same way, driven by EstGroupLineTxnLineID and
                // indexed by k. A null id skips the row, but k still advances.
                for (int i = 0; i < estimate.EstGroupLineTxnLineID.Count; i++)
                {
                    if (estimate.EstGroupLineTxnLineID[k] != null)
                    {
                        DataRow dr = dt.NewRow();

                        // The header is copied exactly as in the line loop. If that loop wrote any
                        // row for this estimate, these null checks find nothing left to replace,
                        // because the estimate's properties were already set.
                        dr["TxnID"] = estimate.TxnID = (estimate.TxnID == null) ? string.Empty : estimate.TxnID;
                        dr["CustomerRefFullName"] = estimate.CustomerRefFullName = (estimate.CustomerRefFullName == null) ? string.Empty : estimate.CustomerRefFullName;
                        dr["ClassRefFullName"] = estimate.ClassRefFullName = (estimate.ClassRefFullName == null) ? string.Empty : estimate.ClassRefFullName;
                        dr["TemplateRefFullName"] = estimate.TemplateRefFullName = (estimate.TemplateRefFullName == null) ? string.Empty : estimate.TemplateRefFullName;
                        dr["TxnDate"] = estimate.TxnDate = (estimate.TxnDate == null) ? string.Empty : estimate.TxnDate;
                        dr["RefNumber"] = estimate.RefNumber = (estimate.RefNumber == null) ? string.Empty : estimate.RefNumber;
                        dr["BillAddr1"] = estimate.BillAddress1 = (estimate.BillAddress1 == null) ? string.Empty : estimate.BillAddress1;
                        dr["BillAddr2"] = estimate.BillAddress2 = (estimate.BillAddress2 == null) ? string.Empty : estimate.BillAddress2;
                        dr["BillAddr3"] = estimate.BillAddress3 = (estimate.BillAddress3 == null) ? string.Empty : estimate.BillAddress3;
                        dr["BillAddr4"] = estimate.BillAddress4 = (estimate.BillAddress4 == null) ? string.Empty : estimate.BillAddress4;
                        dr["BillAddr5"] = estimate.BillAddress5 = (estimate.BillAddress5 == null) ? string.Empty : estimate.BillAddress5;
                        dr["BillCity"] = estimate.BillCity = (estimate.BillCity == null) ? string.Empty : estimate.BillCity;
                        dr["BillState"] = estimate.BillState = (estimate.BillState == null) ? string.Empty : estimate.BillState;
                        dr["BillPostalCode"] = estimate.BillPostalCode = (estimate.BillPostalCode == null) ? string.Empty : estimate.BillPostalCode;
                        dr["BillCountry"] = estimate.BillCountry = (estimate.BillCountry == null) ? string.Empty : estimate.BillCountry;
                        dr["BillNote"] = estimate.BillNote = (estimate.BillNote == null) ? string.Empty : estimate.BillNote;
                        dr["BillAddrBlock1"] = estimate.BillAddressBlock1 = (estimate.BillAddressBlock1 == null) ? string.Empty : estimate.BillAddressBlock1;
                        dr["BillAddrBlock2"] = estimate.BillAddressBlock2 = (estimate.BillAddressBlock2 == null) ? string.Empty : estimate.BillAddressBlock2;
                        dr["BillAddrBlock3"] = estimate.BillAddressBlock3 = (estimate.BillAddressBlock3 == null) ? string.Empty : estimate.BillAddressBlock3;
                        dr["BillAddrBlock4"] = estimate.BillAddressBlock4 = (estimate.BillAddressBlock4 == null) ? string.Empty : estimate.BillAddressBlock4;
                        dr["BillAddr1Block5"] = estimate.BillAddressBlock5 = (estimate.BillAddressBlock5 == null) ? string.Empty : estimate.BillAddressBlock5;
                        dr["ShipAddr1"] = estimate.ShipAddress1 = (estimate.ShipAddress1 == null) ? string.Empty : estimate.ShipAddress1;
                        dr["ShipAddr2"] = estimate.ShipAddress2 = (estimate.ShipAddress2 == null) ? string.Empty : estimate.ShipAddress2;
                        dr["ShipAddr3"] = estimate.ShipAddress3 = (estimate.ShipAddress3 == null) ? string.Empty : estimate.ShipAddress3;
                        dr["ShipAddr4"] = estimate.ShipAddress4 = (estimate.ShipAddress4 == null) ? string.Empty : estimate.ShipAddress4;
                        dr["ShipAddr5"] = estimate.ShipAddress5 = (estimate.ShipAddress5 == null) ? string.Empty : estimate.ShipAddress5;
                        dr["ShipCity"] = estimate.ShipAddressCity = (estimate.ShipAddressCity == null) ? string.Empty : estimate.ShipAddressCity;
                        dr["ShipState"] = estimate.ShipAddressState = (estimate.ShipAddressState == null) ? string.Empty : estimate.ShipAddressState;
                        dr["ShipPostalCode"] = estimate.ShipAddressPostalCode = (estimate.ShipAddressPostalCode == null) ? string.Empty : estimate.ShipAddressPostalCode;
                        dr["ShipCountry"] = estimate.ShipAddressCountry = (estimate.ShipAddressCountry == null) ? string.Empty : estimate.ShipAddressCountry;
                        dr["ShipNote"] = estimate.ShipAddressNote = (estimate.ShipAddressNote == null) ? string.Empty : estimate.ShipAddressNote;
                        dr["ShipAddrBlock1"] = estimate.ShipAddressBlock1 = (estimate.ShipAddressBlock1 == null) ? string.Empty : estimate.ShipAddressBlock1;
                        dr["ShipAddrBlock2"] = estimate.ShipAddressBlock2 = (estimate.ShipAddressBlock2 == null) ? string.Empty : estimate.ShipAddressBlock2;
                        dr["ShipAddrBlock3"] = estimate.ShipAddressBlock3 = (estimate.ShipAddressBlock3 == null) ? string.Empty : estimate.ShipAddressBlock3;
                        dr["ShipAddrBlock4"] = estimate.ShipAddressBlock4 = (estimate.ShipAddressBlock4 == null) ? string.Empty : estimate.ShipAddressBlock4;
                        dr["ShipAddr1Block5"] = estimate.ShipAddressBlock5 = (estimate.ShipAddressBlock5 == null) ? string.Empty : estimate.ShipAddressBlock5;
                        dr["IsActive"] = estimate.IsActive = (estimate.IsActive == null) ? string.Empty : estimate.IsActive;
                        dr["PONumber"] = estimate.PONumber = (estimate.PONumber == null) ? string.Empty : estimate.PONumber;
                        dr["TermsRefFullName"] = estimate.TermsRefFullName = (estimate.TermsRefFullName == null) ? string.Empty : estimate.TermsRefFullName;
                        dr["DueDate"] = estimate.DueDate = (estimate.DueDate == null) ? string.Empty : estimate.DueDate;
                        dr["SalesRepRefFullName"] = estimate.SalesRepRefFullName = (estimate.SalesRepRefFullName == null) ? string.Empty : estimate.SalesRepRefFullName;
                        dr["FOB"] = estimate.FOB = (estimate.FOB == null) ? string.Empty : estimate.FOB;
                        dr["Subtotal"] = estimate.SubTotal = (estimate.SubTotal == null) ? string.Empty : estimate.SubTotal;
                        dr["ItemSalesTaxRefFullName"] = estimate.ItemSalesTaxRefFullName = (estimate.ItemSalesTaxRefFullName == null) ? string.Empty : estimate.ItemSalesTaxRefFullName;
                        dr["SalesTaxPercentage"] = estimate.SalesTaxPercentage = (estimate.SalesTaxPercentage == null) ? string.Empty : estimate.SalesTaxPercentage;
                        dr["SalesTaxTotal"] = estimate.SalesTaxTotal = (estimate.SalesTaxTotal == null) ? string.Empty : estimate.SalesTaxTotal;
                        dr["TotalAmount"] = estimate.TotalAmount = (estimate.TotalAmount == null) ? string.Empty : estimate.TotalAmount;
                        dr["CurrencyRefFullName"] = estimate.CurrencyRefFullName = (estimate.CurrencyRefFullName == null) ? string.Empty : estimate.CurrencyRefFullName;
                        dr["ExchangeRate"] = estimate.ExchangeRate = (estimate.ExchangeRate == null) ? string.Empty : estimate.ExchangeRate;
                        dr["TotalAmountInHomeCurrency"] = estimate.TotalAmountInHomeCurrency = (estimate.TotalAmountInHomeCurrency == null) ? string.Empty : estimate.TotalAmountInHomeCurrency;
                        dr["Subtotal"] = estimate.SubTotal = (estimate.SubTotal == null) ? string.Empty : estimate.SubTotal;
                        dr["Memo"] = estimate.Memo = (estimate.Memo == null) ? string.Empty : estimate.Memo;
                        dr["Amount"] = estimate.Amount;
                        dr["CustomerMsgRefFullName"] = estimate.CustomerMsgRefFullName = (estimate.CustomerMsgRefFullName == null) ? string.Empty : estimate.CustomerMsgRefFullName;
                        dr["IsToBeEmailed"] = estimate.IsToBeEmailed = (estimate.IsToBeEmailed == null) ? string.Empty : estimate.IsToBeEmailed;
                        dr["CustomerSalesTaxCodeRefFullName"] = estimate.CustomerSalesTaxCodeRefFullName = (estimate.CustomerSalesTaxCodeRefFullName == null) ? string.Empty : estimate.CustomerSalesTaxCodeRefFullName;
                        dr["Other"] = estimate.Other = (estimate.Other == null) ? string.Empty : estimate.Other;
                        dr["TxnType"] = estimate.TxnType = (estimate.TxnType == null) ? string.Empty : estimate.TxnType;
                        dr["LinkType"] = estimate.LinkType = (estimate.LinkType == null) ? string.Empty : estimate.LinkType;
                        dr["OwnerId"] = estimate.OwnerId = (estimate.OwnerId == null) ? string.Empty : estimate.OwnerId;
                        dr["ExtName"] = estimate.ExtName = (estimate.ExtName == null) ? string.Empty : estimate.ExtName;
                        dr["DataExtType"] = estimate.DataExtType = (estimate.DataExtType == null) ? string.Empty : estimate.DataExtType;
                        // Group rows take the data-extension value at position k, but unlike line
                        // rows they add no data-extension columns. Any such columns stay DBNull on
                        // group rows.
                        if (estimate.DataExtValue.Count == 0 || estimate.DataExtValue.ElementAtOrDefault(k) == null)
                        {
                            dr["DataExtValue"] = string.Empty;
                        }
                        else
                        {
                            dr["DataExtValue"] = estimate.DataExtValue[k];
                        }

                        // Two families of group lists are read at the same position k. The
                        // EstLineGroup... lists fill EstimateItemGroupFullName through
                        // EstimateGroupTotalAmount. The EstGroupLine... lists fill the
                        // EstLineGroup... columns from EstLineGroupItemFullName onward.
                        if (estimate.EstLineGroupItemRefFullName.Count == 0 || estimate.EstLineGroupItemRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateItemGroupFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateItemGroupFullName"] = estimate.EstLineGroupItemRefFullName[k];
                        }
                        if (estimate.EstLineGroupDesc.Count == 0 || estimate.EstLineGroupDesc.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateLineGroupDesc"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateLineGroupDesc"] = estimate.EstLineGroupDesc[k];
                        }

                        if (estimate.EstLineGroupQuantity.Count == 0 || estimate.EstLineGroupQuantity.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateLineGroupQuantity"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateLineGroupQuantity"] = estimate.EstLineGroupQuantity[k];
                        }

                        if (estimate.EstLineGroupUOM.Count == 0 || estimate.EstLineGroupUOM.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateLineGroupUOM"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateLineGroupUOM"] = estimate.EstLineGroupUOM[k];
                        }

                        if (estimate.EstLineGroupOverrideUOMSiteRefFullName.Count == 0 || estimate.EstLineGroupOverrideUOMSiteRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateLineGroupOverrideUOMSetFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateLineGroupOverrideUOMSetFullName"] = estimate.EstLineGroupOverrideUOMSiteRefFullName[k];
                        }

                        if (estimate.EstLineGroupTotalAmount.Count == 0 || estimate.EstLineGroupTotalAmount.ElementAtOrDefault(k) == null)
                        {
                            dr["EstimateGroupTotalAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["EstimateGroupTotalAmount"] = estimate.EstLineGroupTotalAmount[k];
                        }

                        // From here on, each group-line field reads its own list at k and writes
                        // an empty string when that list is empty, too short, or null there, the
                        // same as the line fields.
                        if (estimate.EstGroupLineItemRefFullName.Count == 0 || estimate.EstGroupLineItemRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupItemFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupItemFullName"] = estimate.EstGroupLineItemRefFullName[k];
                        }

                        if (estimate.EstGroupLineDescription.Count == 0 || estimate.EstGroupLineDescription.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupDesc"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupDesc"] = estimate.EstGroupLineDescription[k];
                        }

                        if (estimate.EstGroupLineQuantity.Count == 0 || estimate.EstGroupLineQuantity.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupQuantity"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupQuantity"] = estimate.EstGroupLineQuantity[k];
                        }

                        if (estimate.EstGroupLineUOM.Count == 0 || estimate.EstGroupLineUOM.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupUOM"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupUOM"] = estimate.EstGroupLineUOM[k];
                        }

                        if (estimate.EstGroupLineOverrideUOMSetRefFullName.Count == 0 || estimate.EstGroupLineOverrideUOMSetRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupOverrideUOMSetFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupOverrideUOMSetFullName"] = estimate.EstGroupLineOverrideUOMSetRefFullName[k];
                        }

                        if (estimate.EstGroupLineRate.Count == 0 || estimate.EstGroupLineRate.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupRate"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupRate"] = estimate.EstGroupLineRate[k];
                        }

                        if (estimate.EstGroupLineClassRefFullName.Count == 0 || estimate.EstGroupLineClassRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupClassFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupClassFullName"] = estimate.EstGroupLineClassRefFullName[k];
                        }

                        if (estimate.EstGroupLineAmount.Count == 0 || estimate.EstGroupLineAmount.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupAmount"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupAmount"] = estimate.EstGroupLineAmount[k];
                        }

                        if (estimate.EstGroupLineSalesTaxCodeRefFullName.Count == 0 || estimate.EstGroupLineSalesTaxCodeRefFullName.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupeSalesTaxFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupeSalesTaxFullName"] = estimate.EstGroupLineSalesTaxCodeRefFullName[k];
                        }

                        // The same two-list markup rule as for line rows, but the order is
                        // reversed: the percent wins when present at k, otherwise the rate is
                        // used. Example: percent "10" and rate "5" at k give "10".
                        if ((estimate.EstGroupLineMarkUpRatePercent.Count == 0 && estimate.EstGroupLineMarkUpRate.Count == 0)
                            ||
                            (estimate.EstGroupLineMarkUpRatePercent.ElementAtOrDefault(k) == null
                                && estimate.EstGroupLineMarkUpRate.ElementAtOrDefault(k) == null)
                            )
                        {
                            dr["EstLineGroupMarkUpRatePercent"] = string.Empty;
                        }
                        else
                        {
                            // Because the outer test failed, at least one of the two entries at k
                            // is non-null, so exactly one of these branches always writes the
                            // cell.
                            if (estimate.EstGroupLineMarkUpRatePercent.Count != 0 && estimate.EstGroupLineMarkUpRatePercent.ElementAtOrDefault(k) != null)
                            {
                                dr["EstLineGroupMarkUpRatePercent"] = estimate.EstGroupLineMarkUpRatePercent[k];
                            }
                            else if (estimate.EstGroupLineMarkUpRate.Count != 0 && estimate.EstGroupLineMarkUpRate.ElementAtOrDefault(k) != null)
                            {
                                dr["EstLineGroupMarkUpRatePercent"] = estimate.EstGroupLineMarkUpRate[k];
                            }
                        }
                        // Other1 and Other2 for group rows go into their own EstLineGroupOther1/2
                        // columns, leaving the line-level Other1/Other2 cells DBNull.
                        if (estimate.EstGroupLineOther1.Count == 0 || estimate.EstGroupLineOther1.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupOther1"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupOther1"] = estimate.EstGroupLineOther1[k];
                        }

                        if (estimate.EstGroupLineOther2.Count == 0 || estimate.EstGroupLineOther2.ElementAtOrDefault(k) == null)
                        {
                            dr["EstLineGroupOther2"] = string.Empty;
                        }
                        else
                        {
                            dr["EstLineGroupOther2"] = estimate.EstGroupLineOther2[k];
                        }

                        // As with line rows, the row is added only after all of its group-line
                        // cells are set.
                        dt.Rows.Add(dr);
                    }

                    // Like j, k advances whether or not a row was added, keeping every group list
                    // aligned with EstGroupLineTxnLineID.
                    k++;
                }
            }

            // The table name is set once, after all rows and columns exist. It does not affect the
            // columns or the rows.
            dt.TableName = "Estimate";

            // The caller gets the filled table; its columns are the fixed set plus any
            // data-extension names met in line rows.
            return dt;
        }
        #endregion

    }
}
