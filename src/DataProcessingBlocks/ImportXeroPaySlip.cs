/*
 * Turns the rows of a pay-slip DataTable into a XeroPaySlipEntryCollection, one XeroPaySlipEntry
 * per row that is not wholly null, while driving the progress bar of the TransactionImporter
 * form's background worker. GetInstance hands out one shared instance, and ImportPaySlipData
 * resets its isIgnoreAll and isQuit flags at the start of each run. Each row is read column by
 * column: header fields go straight onto the entry, and each group of prefixed columns (Earnings,
 * Leave, Timesheet, Deduction, LeaveAccrual, Reimbursement, Super, Tax) fills one child line that
 * is attached only when its key column held text. Values are copied as strings with no parsing or
 * validation, and cancelling the worker makes the method return null instead of a partial
 * collection.
 */
using System;
using System.Windows.Forms;
using DataProcessingBlocks;
using System.Data;
using EDI.Constant;
using QuickBookEntities;
using TransactionImporter;

namespace DataProcessingBlocks
{
    /// <summary>
    /// Callers share one instance through GetInstance; the two public flags are the only per-run
    /// state, and ImportPaySlipData resets them on entry.
    /// </summary>
    class ImportXeroPaySlip
    {
        #region Private Declaration

        /// <summary>
        /// Created lazily by GetInstance on first use and kept for the rest of the process.
        /// </summary>
        private static ImportXeroPaySlip m_ImportXeroPaySlip;
        /// <summary>
        /// Only ever reset to false in this class, at the start of each import; nothing here sets
        /// it to true.
        /// </summary>
        public bool isIgnoreAll = false;
        public bool isQuit = false;

        /// <summary>
        /// Returns the same instance on every call, creating it on the first one.
        /// </summary>
        public static ImportXeroPaySlip GetInstance()
        {
            if (m_ImportXeroPaySlip == null)
                m_ImportXeroPaySlip = new ImportXeroPaySlip();

            return m_ImportXeroPaySlip;

        }
        #endregion

        #region ImportItemBlock Methods and Functions

        #region Import Data From DataTable
        /// <summary>
        /// this procedure imports payslip data from the datatable to the list
        /// </summary>
        /// <param name="dt">pass the datatable that contain payslip data</param>
        /// <param name="logDirectory">any data validation result will write to the log directory</param>
        /// <returns></returns>
        public XeroPaySlipEntryCollection ImportPaySlipData(DataTable dt, ref string logDirectory)
        {


            // Filled in row order; each row that is not wholly null adds exactly one entry, so
            // rows sharing a PayslipId are not merged here.
            XeroPaySlipEntryCollection coll = new XeroPaySlipEntryCollection();
            // Cleared per run so a choice from an earlier import does not carry over into this
            // one.
            isIgnoreAll = false;
            isQuit = false;
            // Starts at 1 so the first report is for row one: with 4 rows the loop reports 25, 50,
            // 75 and 100.
            int totalItem = 1;
            int totalprecent = 1;
            string validationString = string.Empty;
            string[] possibleDateFormat = { "d-M-yyyy", "d/M/yyyy", "d-MM-yyyy", "d/MM/yyyy", "dd-M-yyyy", "dd/M/yyyy", "dd-MM-yyyy", "dd/MM/yyyy", "M-d-yyyy", "M/d/yyyy", "MM-d-yyyy", "MM/d/yyyy", "M-dd-yyyy", "M/dd/yyyy", "MM-dd-yyyy", "MM/dd/yyyy", "yyyy-M-d", "yyyy/M/d", "yyyy-MM-d", "yyyy/MM/d", "yyyy-M-dd", "yyyy/M/dd", "yyyy-MM-dd", "yyyy/MM/dd" };

            // Requires the TransactionImporter form to be open; if Application.OpenForms has no
            // form of that name the indexer yields null and reading the worker throws before any
            // row is processed.
            System.ComponentModel.BackgroundWorker bw =
                   ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {

                // Cancellation is checked before each row; once it is requested, the else branch
                // returns null and all entries built so far are discarded.
                if (!bw.CancellationPending)
                {

                    // Pauses 100 ms per row, so a 50-row table spends at least five seconds in
                    // this loop alone.
                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        // Integer division; the row count cannot be zero here because the loop
                        // body only runs when rows exist. Any exception from ReportProgress, such
                        // as when the worker does not report progress, is swallowed so the import
                        // continues.
                        bw.ReportProgress(totalItem * 100 / dt.Rows.Count);
                    }
                    catch (Exception ex) { }
                    // Status text such as "3 of 10 records"; it is set before the empty-row check,
                    // so rows skipped below still advance the count.
                    CommonUtilities.GetInstance().ValidateRowCount = totalItem + " of " + dt.Rows.Count + " records";
                    totalItem++;
                    try
                    {
                        // Detects a row whose every cell is null. With 3 columns all DBNull the
                        // counter reaches 3 on the last column, so temp stays true; if any cell,
                        // including the last, holds a value, temp ends false.
                        int emptyrowcounter = 0;
                        bool temp = false;
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // IsNull tests only for DBNull; a cell holding an empty string counts
                            // as filled, so such a row is not skipped here even though its blank
                            // fields are ignored later.
                            temp = dr.IsNull(dt.Columns[i]);
                            if (temp)
                            {
                                emptyrowcounter++;
                                if (emptyrowcounter != dt.Columns.Count)
                                {
                                    temp = false;
                                }
                            }
                        }
                        // True only when all columns were DBNull; such a row is skipped without
                        // producing an entry.
                        if (temp && emptyrowcounter == dt.Columns.Count)
                        {
                            continue;
                        }
                    }
                    catch { }


                    // Fields left unset keep whatever the entry's constructor gives them, because
                    // blank cells never overwrite them.
                    XeroPaySlipEntry paySlipEntry = new XeroPaySlipEntry();

                    // Every field uses the same guard: the column must exist and its text must be
                    // non-empty, so a missing column and a blank or DBNull cell (whose ToString is
                    // empty) are treated alike.
                    if (dt.Columns.Contains("PayslipId") && dr["PayslipId"].ToString() != string.Empty)
                    {
                        paySlipEntry.PayslipId = dr["PayslipId"].ToString();

                    }
                    if (dt.Columns.Contains("EmployeeName") && dr["EmployeeName"].ToString() != string.Empty)
                    {
                        paySlipEntry.EmployeeName = dr["EmployeeName"].ToString();
                    }
                    if (dt.Columns.Contains("PayslipDate") && dr["PayslipDate"].ToString() != string.Empty)
                    {
                        // Kept as the raw cell text; no date format is applied to it.
                        paySlipEntry.PayslipDate = dr["PayslipDate"].ToString();

                    }
                    //Earnings

                    QuickBookEntities.XeroEarningsLine xeroEarningsLine = new QuickBookEntities.XeroEarningsLine();
                    // Each row yields at most one line of each kind, built from the columns
                    // sharing that group's prefix.
                    if (dt.Columns.Contains("EarningsRate") && dr["EarningsRate"].ToString() != string.Empty)
                    {
                        xeroEarningsLine.EarningsRateID = dr["EarningsRate"].ToString();

                    }
                    if (dt.Columns.Contains("EarningsRatePerUnit") && dr["EarningsRatePerUnit"].ToString() != string.Empty)
                    {
                        xeroEarningsLine.RatePerUnit = dr["EarningsRatePerUnit"].ToString();

                    }
                    // The source column must be named exactly EarningsNummberOfUnits, as written
                    // here, or the units are never read.
                    if (dt.Columns.Contains("EarningsNummberOfUnits") && dr["EarningsNummberOfUnits"].ToString() != string.Empty)
                    {
                        xeroEarningsLine.NumberOfUnits = dr["EarningsNummberOfUnits"].ToString();

                    }
                    if (dt.Columns.Contains("EarningsFixedAmount") && dr["EarningsFixedAmount"].ToString() != string.Empty)
                    {
                        xeroEarningsLine.Amount = dr["EarningsFixedAmount"].ToString();

                    }
                    // The earnings line is attached only when EarningsRate held text; a rate per
                    // unit, units or amount given without it is dropped.
                    if (xeroEarningsLine.EarningsRateID!=null)
                    paySlipEntry.EarningsLines.Add(xeroEarningsLine);
                    //LeaveEarningsLine

                    QuickBookEntities.XeroLeaveEarningsLine leaveEarninglines = new QuickBookEntities.XeroLeaveEarningsLine();
                    if (dt.Columns.Contains("Leave") && dr["Leave"].ToString() != string.Empty)
                    {
                        leaveEarninglines.EarningsRateID = dr["Leave"].ToString();

                    }
                    if (dt.Columns.Contains("LeaveRatePerUnit") && dr["LeaveRatePerUnit"].ToString() != string.Empty)
                    {
                        leaveEarninglines.RatePerUnit = dr["LeaveRatePerUnit"].ToString();

                    }
                    if (dt.Columns.Contains("LeaveNumberOfUnits") && dr["LeaveNumberOfUnits"].ToString() != string.Empty)
                    {
                        leaveEarninglines.NumberOfUnits = dr["LeaveNumberOfUnits"].ToString();

                    }
                    // The leave line is attached only when the Leave column held text; its rate
                    // and units alone are dropped.
                    if (leaveEarninglines.EarningsRateID!= null)
                    paySlipEntry.Leave.Add(leaveEarninglines);

                    //TimesheetLine

                    QuickBookEntities.TimesheetEarningsLine timesheetEarningsLines = new QuickBookEntities.TimesheetEarningsLine();
                    if (dt.Columns.Contains("TimesheetEarnings") && dr["TimesheetEarnings"].ToString() != string.Empty)
                    {
                        timesheetEarningsLines.EarningsRateID = dr["TimesheetEarnings"].ToString();

                    }
                    if (dt.Columns.Contains("TimesheetEarningsRatePerUnit") && dr["TimesheetEarningsRatePerUnit"].ToString() != string.Empty)
                    {
                        timesheetEarningsLines.RatePerUnit = dr["TimesheetEarningsRatePerUnit"].ToString();

                    }
                    if (dt.Columns.Contains("TimesheetEarningsNumberOfUnits") && dr["TimesheetEarningsNumberOfUnits"].ToString() != string.Empty)
                    {
                        timesheetEarningsLines.NumberOfUnits = dr["TimesheetEarningsNumberOfUnits"].ToString();

                    }
                    // Attached only when TimesheetEarnings held text; otherwise the rate and units
                    // from this row are lost.
                    if (timesheetEarningsLines.EarningsRateID != null)
                        paySlipEntry.TimesheetEarningsLine.Add(timesheetEarningsLines);
                    //DeductionLine
                    QuickBookEntities.DeductionLine deductionline = new QuickBookEntities.DeductionLine();
                    if (dt.Columns.Contains("Deduction") && dr["Deduction"].ToString() != string.Empty)
                    {
                        deductionline.DeductionTypeID = dr["Deduction"].ToString();

                    }
                    if (dt.Columns.Contains("DeductionCalculation") && dr["DeductionCalculation"].ToString() != string.Empty)
                    {
                        deductionline.CalculationType = dr["DeductionCalculation"].ToString();

                    }
                    if (dt.Columns.Contains("DeductionNumberOfUnits") && dr["DeductionNumberOfUnits"].ToString() != string.Empty)
                    {
                        deductionline.NumberOfUnits = dr["DeductionNumberOfUnits"].ToString();

                    }
                    if (dt.Columns.Contains("DeductionPercentage") && dr["DeductionPercentage"].ToString() != string.Empty)
                    {
                        deductionline.Percentage = dr["DeductionPercentage"].ToString();

                    }
                    if (dt.Columns.Contains("DeductionAmount") && dr["DeductionAmount"].ToString() != string.Empty)
                    {
                        deductionline.Amount = dr["DeductionAmount"].ToString();

                    }
                    // Attached only when Deduction held text; calculation type, units, percentage
                    // and amount alone are dropped.
                    if (deductionline.DeductionTypeID != null)
                        paySlipEntry.DeductionLine.Add(deductionline);

                    //LeaveAccrualLine
                    QuickBookEntities.XeroLeaveAccrualLine leaveaccrualline = new QuickBookEntities.XeroLeaveAccrualLine();
                    if (dt.Columns.Contains("LeaveAccrual") && dr["LeaveAccrual"].ToString() != string.Empty)
                    {
                        // The LeaveAccrual column supplies the leave type ID, which later decides
                        // whether the accrual line is kept.
                        leaveaccrualline.LeaveTypeID = dr["LeaveAccrual"].ToString();

                    }
                   
                    if (dt.Columns.Contains("LeaveAccrualNumberOfUnits") && dr["LeaveAccrualNumberOfUnits"].ToString() != string.Empty)
                    {
                        leaveaccrualline.NumberOfUnits = dr["LeaveAccrualNumberOfUnits"].ToString();

                    }

                    if (dt.Columns.Contains("LeaveAccrualAutoCalculate") && dr["LeaveAccrualAutoCalculate"].ToString() != string.Empty)
                    {
                        // Copied as text; no true/false conversion is done here.
                        leaveaccrualline.AutoCalculate = dr["LeaveAccrualAutoCalculate"].ToString();

                    }
                    // Attached only when LeaveAccrual held text.
                    if (leaveaccrualline.LeaveTypeID != null)
                        paySlipEntry.LeaveAccrualLine.Add(leaveaccrualline);

                    //ReimbursementLine

                    QuickBookEntities.XeroReimbursementLine reimbursementline = new QuickBookEntities.XeroReimbursementLine();
                    if (dt.Columns.Contains("Reimbursement") && dr["Reimbursement"].ToString() != string.Empty)
                    {
                        reimbursementline.ReimbursementTypeID = dr["Reimbursement"].ToString();

                    }
                    if (dt.Columns.Contains("ReimbursementDescription") && dr["ReimbursementDescription"].ToString() != string.Empty)
                    {
                        reimbursementline.Description = dr["ReimbursementDescription"].ToString();

                    }
                    if (dt.Columns.Contains("ReimbursementExpenseAccount") && dr["ReimbursementExpenseAccount"].ToString() != string.Empty)
                    {
                        reimbursementline.ExpenseAccount = dr["ReimbursementExpenseAccount"].ToString();

                    }
                    if (dt.Columns.Contains("ReimbursementAmount") && dr["ReimbursementAmount"].ToString() != string.Empty)
                    {
                        reimbursementline.Amount = dr["ReimbursementAmount"].ToString();

                    }
                    // Attached only when Reimbursement held text; a description, account or amount
                    // without it is dropped.
                    if (reimbursementline.ReimbursementTypeID != null)
                        paySlipEntry.ReimbursementLine.Add(reimbursementline);
                    //SuperannuationLines
                    QuickBookEntities.XeroSuperannuationLines superannuationline = new QuickBookEntities.XeroSuperannuationLines();
                    if (dt.Columns.Contains("SuperannuationMembership") && dr["SuperannuationMembership"].ToString() != string.Empty)
                    {
                        superannuationline.SuperannuationMembership = dr["SuperannuationMembership"].ToString();

                    }
                    if (dt.Columns.Contains("SuperContributionType") && dr["SuperContributionType"].ToString() != string.Empty)
                    {
                        superannuationline.ContributionType = dr["SuperContributionType"].ToString();

                    }
                    if (dt.Columns.Contains("SuperCalculationType") && dr["SuperCalculationType"].ToString() != string.Empty)
                    {
                        superannuationline.CalculationType = dr["SuperCalculationType"].ToString();

                    }
                    if (dt.Columns.Contains("SuperMinMonthlyEarnings") && dr["SuperMinMonthlyEarnings"].ToString() != string.Empty)
                    {
                        superannuationline.MinimumMonthlyEarnings = dr["SuperMinMonthlyEarnings"].ToString();

                    }
                    if (dt.Columns.Contains("SuperExpenseAccountCode") && dr["SuperExpenseAccountCode"].ToString() != string.Empty)
                    {
                        superannuationline.ExpenseAccountCode = dr["SuperExpenseAccountCode"].ToString();

                    }
                    if (dt.Columns.Contains("SuperLiabilityAccountCode") && dr["SuperLiabilityAccountCode"].ToString() != string.Empty)
                    {
                        superannuationline.LiabilityAccountCode = dr["SuperLiabilityAccountCode"].ToString();

                    }
                    if (dt.Columns.Contains("SuperPaymentDateForPeriod") && dr["SuperPaymentDateForPeriod"].ToString() != string.Empty)
                    {
                        superannuationline.PaymentDateForPeriod = dr["SuperPaymentDateForPeriod"].ToString();

                    }
                    if (dt.Columns.Contains("SuperPercentage") && dr["SuperPercentage"].ToString() != string.Empty)
                    {
                        superannuationline.Percentage = dr["SuperPercentage"].ToString();

                    }
                    if (dt.Columns.Contains("SuperAmount") && dr["SuperAmount"].ToString() != string.Empty)
                    {
                        superannuationline.Amount = dr["SuperAmount"].ToString();

                    }
                    // A superannuation line is attached only when a SuperannuationMembership was
                    // given.
                    if (superannuationline.SuperannuationMembership!= null)
                        paySlipEntry.SuperannuationLines.Add(superannuationline);

                    //TaxLines
                    QuickBookEntities.XeroTaxLine taxline = new QuickBookEntities.XeroTaxLine();
                    // The tax line takes its amount from TaxAmount but is only kept when TaxType
                    // is also given.
                    if (dt.Columns.Contains("TaxAmount") && dr["TaxAmount"].ToString() != string.Empty)
                    {
                        taxline.Amount = dr["TaxAmount"].ToString();

                    }
                    if (dt.Columns.Contains("TaxType") && dr["TaxType"].ToString() != string.Empty)
                    {
                        taxline.TaxTypeName = dr["TaxType"].ToString();

                    }
                    if (dt.Columns.Contains("Description") && dr["Description"].ToString() != string.Empty)
                    {
                        // The unprefixed Description column feeds the tax line, separately from
                        // ReimbursementDescription.
                        taxline.Description = dr["Description"].ToString();

                    }
                    if (dt.Columns.Contains("ManualTaxType") && dr["ManualTaxType"].ToString() != string.Empty)
                    {
                        taxline.ManualTaxType = dr["ManualTaxType"].ToString();

                    }
                    if (dt.Columns.Contains("TaxLiabilityAccount") && dr["TaxLiabilityAccount"].ToString() != string.Empty)
                    {
                        taxline.LiabilityAccount = dr["TaxLiabilityAccount"].ToString();

                    }
                    // Attached only when TaxType held text; a TaxAmount without a type is dropped.
                    if (taxline.TaxTypeName != null)
                        paySlipEntry.TaxLine.Add(taxline);

                    // Added even when no child line was attached, so a row with only header fields
                    // still becomes an entry.
                    coll.Add(paySlipEntry);
                }
                else if (bw.CancellationPending)
                {
                    // A null result signals cancellation to the caller, which must handle it
                    // instead of a collection.
                    return null;
                }


            }
            // A second pass over all rows that only reports progress again, restarting from the
            // first row's percentage and sleeping 100 ms per row; it builds nothing.
            foreach (DataRow dr in dt.Rows)
            {


                // If cancellation arrives during this pass the loop just runs out without
                // reporting, and the collection is still returned below.
                if (!bw.CancellationPending)
                {


                    System.Threading.Thread.Sleep(100);
                    try
                    {
                        bw.ReportProgress(totalprecent * 100 / dt.Rows.Count);
                    }
                    catch (Exception)
                    { }

                    totalprecent++;

                }



            }
            return coll;
        }
        #endregion
    }
    #endregion
}
