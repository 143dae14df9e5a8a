/*
 * Converts three kinds of record collections into DataTables for export, one method per kind. The
 * summary-report method merges all reports into a single table. It takes columns from each
 * report's title array and builds rows by walking that report's flat cell arrays with a shared
 * cursor. The deposit method writes one row per non-null deposit line, and the vehicle-mileage
 * method writes one row per record. Both of these replace null string fields on the input records
 * with empty strings as they copy them.
 */
using Streams;
using System;
using System.Data;
using System.Linq;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        #region CreateGeneralSummaryReportDataTable
        /// <summary>
        /// Builds one table from every report in the collection and names it
        /// "GeneralSummaryReport". An empty collection gives a table with no columns and no rows.
        /// Text rows fill the first column only. Other rows are built from the data, subtotal and
        /// total arrays, which are read in order through the cursor d.
        /// </summary>
        public DataTable CreateGeneralSummaryReportDataTable(GeneralSummaryReportCollection QBGeneralSummaryColl)
        {
            //data table creation
            DataTable WorkTable = new DataTable();
            System.Data.DataRow row = WorkTable.NewRow();
            // m, d and u are declared outside the report loop. Row and cell positions are
            // restarted at zero at the start of each report.
            int m = 0;
            int d = 0, u = 0;
            foreach (GeneralSummaryReport prop in QBGeneralSummaryColl)
            {
                m = 0; d = 0; u = 0;
                // A report with no title array adds no columns and no rows. Its row data is
                // skipped as well, even when NumRows is non-zero.
                if (prop.ColDescColTitle != null)
                {
                    for (int n = 0; n < prop.ColDescColTitle.Length; n++)
                    {
                        //creating columns or header row
                        if (prop.ColDescColTitle.GetValue(n) == null && n == 0 && !WorkTable.Columns.Contains(" "))
                        {
                            WorkTable.Columns.Add(" ");
                        }
                        else if (prop.ColDescColTitle.GetValue(n) != null && !WorkTable.Columns.Contains(prop.ColDescColTitle.GetValue(n).ToString()))
                        {
                            // All reports add columns to the same table. A title already present
                            // is reused.
                            WorkTable.Columns.Add(prop.ColDescColTitle.GetValue(n).ToString());
                        }
                    }
                    //entering rows - considering row data, sub-total and total
                    for (; m < Convert.ToInt32(prop.NumRows); m++)
                    {
                        row = WorkTable.NewRow();
                        // A text row writes only column 0. It does not move d, so the next
                        // non-text row resumes from where the previous row's cells ended.
                        if (prop.TextRow.GetValue(m) != null)
                        {
                            row[0] = prop.TextRow.GetValue(m).ToString();
                        }
                        else
                        {
                            // d is the position in the flat cell arrays, and u is where the
                            // previous row's cells ended. The bound lets one row scan at most
                            // NumColumns + 1 positions past u. For example, with NumColumns = 3
                            // and data IDs 1,2,3 at d = 0,1,2 and ID 1 at d = 3: columns 0 to 2
                            // are filled, the row ends with d = u = 3, and the next row may scan
                            // up to d = 6.
                            while (d <= Convert.ToInt32(prop.NumColumns) + u)
                            {
                                if (prop.DataRowColData.GetValue(d) != null)
                                {
                                    // A row continues only while column IDs increase. An ID that
                                    // is not greater than the next one marks the last cell of this
                                    // row.
                                    if (Convert.ToInt32(prop.DataRowColID.GetValue(d)) < Convert.ToInt32(prop.DataRowColID.GetValue(d + 1)))
                                    {
                                        // The next cell belongs to this row only when it exists
                                        // and does not restart at column ID 1.
                                        if ((prop.DataRowColData.GetValue(d + 1) != null) && Convert.ToInt32(prop.DataRowColID.GetValue(d + 1).ToString()) != 1)
                                        {
                                            // Column IDs are 1-based. The cell goes to ordinal ID
                                            // - 1 in the shared table, so it is placed by
                                            // position, not by matching a title.
                                            row[Convert.ToInt32(prop.DataRowColID.GetValue(d)) - 1] = prop.DataRowColData.GetValue(d).ToString();
                                            d++;
                                            continue;
                                        }
                                        // The next cell is missing or starts a new row at ID 1.
                                        // This cell is written as the row's last one, and u
                                        // records where the next row begins.
                                        row[Convert.ToInt32(prop.DataRowColID.GetValue(d)) - 1] = prop.DataRowColData.GetValue(d).ToString();
                                        d++; u = d;
                                        break;
                                    }
                                    // The ID does not increase, so this cell closes the row.
                                    row[Convert.ToInt32(prop.DataRowColID.GetValue(d)) - 1] = prop.DataRowColData.GetValue(d).ToString();
                                    d++; u = d;
                                    break;
                                }
                                // Subtotal cells use the same continue-or-end rule as data cells
                                // but do not compare IDs. Only a missing next cell or a next ID of
                                // 1 ends the row.
                                if (prop.SubtotalRowColData.GetValue(d) != null)
                                {
                                    if (prop.SubtotalRowColData.GetValue(d + 1) != null && Convert.ToInt32(prop.SubtotalRowColID.GetValue(d + 1).ToString()) != 1)
                                    {
                                        row[Convert.ToInt32(prop.SubtotalRowColID.GetValue(d)) - 1] = prop.SubtotalRowColData.GetValue(d).ToString();
                                        d++;
                                        continue;
                                    }
                                    row[Convert.ToInt32(prop.SubtotalRowColID.GetValue(d)) - 1] = prop.SubtotalRowColData.GetValue(d).ToString();
                                    d++; u = d;
                                    break;
                                }

                                if (prop.TotalRowColData.GetValue(d) != null)
                                {
                                    // On the continuing path this branch writes the cell without
                                    // advancing d itself. The shared d++ after the three checks
                                    // moves it on.
                                    if (prop.TotalRowColData.GetValue(d + 1) != null && Convert.ToInt32(prop.TotalRowColID.GetValue(d + 1).ToString()) != 1)
                                        row[Convert.ToInt32(prop.TotalRowColID.GetValue(d)) - 1] = prop.TotalRowColData.GetValue(d).ToString();
                                    else
                                    {
                                        // This is the last total cell of the row. The cursor is
                                        // saved in u so the next row's scan starts after it.
                                        row[Convert.ToInt32(prop.TotalRowColID.GetValue(d)) - 1] = prop.TotalRowColData.GetValue(d).ToString();
                                        d++; u = d;
                                        break;
                                    }
                                }
                                // No array has a cell at this position, so it is skipped. The
                                // while bound stops a row from skipping indefinitely.
                                d++;
                            }
                        }
                        // A row is kept only if at least one of its first NumColumns cells is set.
                        // A row with a null text entry and no cells found within the bound is
                        // dropped, but it still counts toward NumRows.
                        bool flag = false;
                        if (row.ItemArray.Length != 0)
                        {
                            for (int x = 0; x < Convert.ToInt32(prop.NumColumns); x++)
                            {
                                if (!row.IsNull(x))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        if (flag)
                        {
                            WorkTable.Rows.Add(row);
                        }
                    }
                }
            }
            // The name identifies this table to whatever consumes the returned tables.
            WorkTable.TableName = "GeneralSummaryReport";
            return WorkTable;
        }
        #endregion

        #region CreateDepositDataTable

        /// <summary>
        /// Builds a fixed 23-column "Deposit" table in which every column is a string column. Each
        /// non-null deposit line becomes one row that repeats the deposit's header fields. A
        /// deposit with no line IDs, or a null line-ID list, produces no row at all, and so its
        /// cash-back values are not exported either.
        /// </summary>
        public DataTable CreateDepositDataTable(QBDepositListCollection QbDepositListColl)
        {
            //data table creation
            DataTable workTable = new DataTable();
            // No columns or rows exist yet, so there are no pending changes for this call to
            // commit.
            workTable.AcceptChanges();
            workTable.Columns.Add("TxnID");
            workTable.Columns.Add("TimeCreated");
            workTable.Columns.Add("TimeModified");
            workTable.Columns.Add("EditSequence");
            workTable.Columns.Add("TxnDate");
            workTable.Columns.Add("DepositToAccountRefFullName");
            workTable.Columns.Add("Memo");
            workTable.Columns.Add("DepositTotal");
            workTable.Columns.Add("CurrencyRefFullName");
            workTable.Columns.Add("ExchangeRate");
            workTable.Columns.Add("DepositTotalInHomeCurrency");
            workTable.Columns.Add("CashBackTxnLineID");
            workTable.Columns.Add("CashBack Account FullName");
            workTable.Columns.Add("CashBack Memo");
            workTable.Columns.Add("CashBack Amount");
            workTable.Columns.Add("DepositLineTxnLineID");
            workTable.Columns.Add("EntityRefFullName");
            workTable.Columns.Add("AccountRefFullName");
            workTable.Columns.Add("DepositLineMemo");
            workTable.Columns.Add("ChequeNumber");
            workTable.Columns.Add("PaymentMethodRefFullName");
            workTable.Columns.Add("ClassRefFullName");
            workTable.Columns.Add("DepositAmount");
            foreach (QBDepositList prop in QbDepositListColl)
            {
                // depositCount is incremented once per pass of the pointer loop, so it always
                // equals pointer. It indexes every per-line list.
                int depositCount = default(int);
                int pointer = default(int);
                // With a null line-ID list, the lifted comparison against null is false, so the
                // loop body never runs.
                for (pointer = 0; pointer < prop.DepositeTxnLineID?.Count; pointer++)
                {
                    if (prop.DepositeTxnLineID[pointer] != null)
                    {
                        DataRow newTxnNincRow = workTable.NewRow();
                        // A null header field is replaced by an empty string both in the row and
                        // on the record itself, so the caller's collection is changed.
                        newTxnNincRow["TxnID"] = prop.TxnID = prop.TxnID == null ? string.Empty : prop.TxnID;
                        newTxnNincRow["TimeCreated"] = prop.TimeCreated = prop.TimeCreated == null ? string.Empty : prop.TimeCreated;
                        newTxnNincRow["TimeModified"] = prop.TimeModified = prop.TimeModified == null ? string.Empty : prop.TimeModified;
                        newTxnNincRow["EditSequence"] = prop.EditSequence = prop.EditSequence == null ? string.Empty : prop.EditSequence;
                        newTxnNincRow["TxnDate"] = prop.TxnDate = prop.TxnDate == null ? string.Empty : prop.TxnDate;
                        newTxnNincRow["DepositToAccountRefFullName"] = prop.DepositToAccountRefFullName = prop.DepositToAccountRefFullName == null ? string.Empty : prop.DepositToAccountRefFullName;
                        newTxnNincRow["Memo"] = prop.Memo = prop.Memo == null ? string.Empty : prop.Memo;
                        newTxnNincRow["DepositTotal"] = prop.DepositTotal = prop.DepositTotal == null ? string.Empty : prop.DepositTotal;
                        newTxnNincRow["CurrencyRefFullName"] = prop.CurrencyRefFullName = prop.CurrencyRefFullName == null ? string.Empty : prop.CurrencyRefFullName;
                        newTxnNincRow["ExchangeRate"] = prop.ExchangeRate = prop.ExchangeRate == null ? string.Empty : prop.ExchangeRate;
                        newTxnNincRow["DepositTotalInHomeCurrency"] = prop.DepositTotalInHomeCurrency = prop.DepositTotalInHomeCurrency == null ? string.Empty : prop.DepositTotalInHomeCurrency;

                        //For CashBackTxnLineID
                        if (prop.TxnLineID.Count == 0 || prop.TxnLineID.ElementAtOrDefault(0) == null)
                        {
                            newTxnNincRow["CashBackTxnLineID"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["CashBackTxnLineID"] = prop.TxnLineID[0];
                        }

                        //For Account FullName
                        if (prop.ItemFullName.Count == 0 || prop.ItemFullName.ElementAtOrDefault(0) == null)
                        {
                            newTxnNincRow["CashBack Account FullName"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["CashBack Account FullName"] = prop.ItemFullName[0];
                        }

                        //For CashBack Memo
                        if (prop.CashBackMemo.Count == 0 || prop.CashBackMemo.ElementAtOrDefault(0) == null)
                        {
                            newTxnNincRow["CashBack Memo"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["CashBack Memo"] = prop.CashBackMemo[0];
                        }

                        //For CashBack Amount
                        if (prop.Amount.Count == 0 || prop.Amount.ElementAtOrDefault(0) == null)
                        {
                            newTxnNincRow["CashBack Amount"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["CashBack Amount"] = prop.Amount[0];
                        }

                        //For Income DepositLineTxnLineID
                        if (prop.DepositeTxnLineID.Count == 0 || prop.DepositeTxnLineID.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["DepositLineTxnLineID"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["DepositLineTxnLineID"] = prop.DepositeTxnLineID[depositCount];
                        }

                        //For Income EntityRefFullName
                        if (prop.EntityRefFullName.Count == 0 || prop.EntityRefFullName.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["EntityRefFullName"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["EntityRefFullName"] = prop.EntityRefFullName[depositCount];
                        }

                        //For Income AccountRefFullName
                        if (prop.AccountRefFullName.Count == 0 || prop.AccountRefFullName.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["AccountRefFullName"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["AccountRefFullName"] = prop.AccountRefFullName[depositCount];
                        }

                        //For Income DepositLineMemo
                        if (prop.DepositLineMemo.Count == 0 || prop.DepositLineMemo.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["DepositLineMemo"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["DepositLineMemo"] = prop.DepositLineMemo[depositCount];
                        }

                        //For Income ChequeNumber
                        if (prop.CheckNumber.Count == 0 || prop.CheckNumber.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["ChequeNumber"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["ChequeNumber"] = prop.CheckNumber[depositCount];
                        }

                        //For Income PaymentMethodRefFullName
                        if (prop.PaymentMethodRefFullName.Count == 0 || prop.PaymentMethodRefFullName.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["PaymentMethodRefFullName"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["PaymentMethodRefFullName"] = prop.PaymentMethodRefFullName[depositCount];
                        }

                        //For Income ClassRefFullName
                        if (prop.ClassRefFullName.Count == 0 || prop.ClassRefFullName.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["ClassRefFullName"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["ClassRefFullName"] = prop.ClassRefFullName[depositCount];
                        }

                        //For Income DepositAmount
                        if (prop.DepositAmount.Count == 0 || prop.DepositAmount.ElementAtOrDefault(depositCount) == null)
                        {
                            newTxnNincRow["DepositAmount"] = string.Empty;
                        }
                        else
                        {
                            newTxnNincRow["DepositAmount"] = prop.DepositAmount[depositCount];
                        }

                        // Only lines whose ID is non-null reach this point. For line IDs [A, null,
                        // B], two rows are added, using indexes 0 and 2 of every per-line list.
                        workTable.Rows.Add(newTxnNincRow);
                    }
                    // The counter also advances for skipped null lines, which keeps later lines
                    // aligned with their own entries in the per-line lists.
                    depositCount++;
                }
            }
            workTable.TableName = "Deposit";
            return workTable;
        }

        #endregion

        #region CreateVehicleMileageDataTable

        /// <summary>
        /// Builds an 18-column "VehicleMileage" table with exactly one row for each record in the
        /// collection. There is no filtering and no per-line expansion.
        /// </summary>
        public DataTable CreateVehicleMileageDataTable(QBVehicleMileageListCollection QbVehicleMileageListColl)
        {
            //data table creation
            DataTable workTable = new DataTable();
            workTable.Columns.Add("TxnID");
            workTable.Columns.Add("TimeCreated");
            workTable.Columns.Add("TimeModified");
            workTable.Columns.Add("VehicleFullName");
            workTable.Columns.Add("CustomerFullName");
            workTable.Columns.Add("ItemFullName");
            workTable.Columns.Add("ClassFullName");
            workTable.Columns.Add("TripStartDate");
            workTable.Columns.Add("TripEndDate");
            workTable.Columns.Add("OdometerStart");
            workTable.Columns.Add("OdometerEnd");
            workTable.Columns.Add("TotalMiles");
            workTable.Columns.Add("Notes");
            workTable.Columns.Add("BillableStatus");
            workTable.Columns.Add("StandardMileageRate");
            workTable.Columns.Add("StandardMileageTotalAmount");
            workTable.Columns.Add("BillableRate");
            workTable.Columns.Add("BillableAmount");
            foreach (VehicleMileageList prop in QbVehicleMileageListColl)
            {
                {
                    DataRow newTxnNincRow = workTable.NewRow();
                    // Null fields become empty strings in both the row and the record, so the
                    // input records are modified as they are copied.
                    newTxnNincRow["TxnID"] = prop.TxnID = prop.TxnID == null ? string.Empty : prop.TxnID;
                    newTxnNincRow["TimeCreated"] = prop.TimeCreated = prop.TimeCreated == null ? string.Empty : prop.TimeCreated;
                    newTxnNincRow["TimeModified"] = prop.TimeModified = prop.TimeModified == null ? string.Empty : prop.TimeModified;
                    // Several column names drop the "Ref" in the property name, for example
                    // VehicleFullName is filled from VehicleRefFullName. Renaming either side
                    // means keeping this mapping in step.
                    newTxnNincRow["VehicleFullName"] = prop.VehicleRefFullName = prop.VehicleRefFullName == null ? string.Empty : prop.VehicleRefFullName;
                    newTxnNincRow["CustomerFullName"] = prop.CustomerRefFullName = prop.CustomerRefFullName == null ? string.Empty : prop.CustomerRefFullName;
                    newTxnNincRow["ItemFullName"] = prop.ItemRefFullName = prop.ItemRefFullName == null ? string.Empty : prop.ItemRefFullName;
                    newTxnNincRow["ClassFullName"] = prop.ClassRefFullName = prop.ClassRefFullName == null ? string.Empty : prop.ClassRefFullName;
                    newTxnNincRow["TripStartDate"] = prop.TripStartDate = prop.TripStartDate == null ? string.Empty : prop.TripStartDate;
                    newTxnNincRow["TripEndDate"] = prop.TripEndDate = prop.TripEndDate == null ? string.Empty : prop.TripEndDate;
                    newTxnNincRow["OdometerStart"] = prop.OdometerStart = prop.OdometerStart == null ? string.Empty : prop.OdometerStart;
                    newTxnNincRow["OdometerEnd"] = prop.OdometerEnd = prop.OdometerEnd == null ? string.Empty : prop.OdometerEnd;
                    newTxnNincRow["TotalMiles"] = prop.TotalMiles = prop.TotalMiles == null ? string.Empty : prop.TotalMiles;
                    newTxnNincRow["Notes"] = prop.Notes = prop.Notes == null ? string.Empty : prop.Notes;
                    newTxnNincRow["BillableStatus"] = prop.BillableStatus = prop.BillableStatus == null ? string.Empty : prop.BillableStatus;
                    newTxnNincRow["StandardMileageRate"] = prop.StandardMileageRate = prop.StandardMileageRate == null ? string.Empty : prop.StandardMileageRate;
                    newTxnNincRow["StandardMileageTotalAmount"] = prop.StandardMileageTotalAmount = prop.StandardMileageTotalAmount == null ? string.Empty : prop.StandardMileageTotalAmount;
                    newTxnNincRow["BillableRate"] = prop.BillableRate = prop.BillableRate == null ? string.Empty : prop.BillableRate;
                    newTxnNincRow["BillableAmount"] = prop.BillableAmount = prop.BillableAmount == null ? string.Empty : prop.BillableAmount;
                    workTable.Rows.Add(newTxnNincRow);
                }
            }
            // The table is named only after every row has been added. An empty collection still
            // returns a named table with all columns and no rows.
            workTable.TableName = "VehicleMileage";
            return workTable;
        }

        #endregion
    }
}
