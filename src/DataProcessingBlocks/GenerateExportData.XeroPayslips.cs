/*
 * Turns lists of Xero payroll payslips for Australia, New Zealand and the United Kingdom into flat
 * DataTables, with one method per region and one row per payslip. Each method first builds its own
 * fixed set of text columns. It then walks the payslips, copying header values straight into the
 * row and looping over each nested line collection to fill a shared group of columns for that kind
 * of line. If copying a payslip throws, the error is shown in a message box, that payslip gets no
 * row, and the loop carries on. The methods share no state: each call builds and returns a new
 * table named "PaySlips".
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Flattens Australian payslips into a new table. The NoOptimization attribute tells the
        /// JIT not to optimise this method. A null list makes the foreach throw before any try
        /// block is entered, so the exception reaches the caller. An empty list gives a table with
        /// all columns and no rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public DataTable CreateAUPaySlipDataTableForXero(List<Xero.NetStandard.OAuth2.Model.PayrollAu.Payslip> allPayslips)
        {
          
            // A fresh table is made on every call, so successive calls never share rows and the
            // caller owns the result.
            DataTable PayslipsDataTable = new DataTable();

            PayslipsDataTable.AcceptChanges();
            // Columns.Add with only a name creates a string-typed column. Every value written
            // below, whether number, enum, GUID or date, is therefore stored as its text form. The
            // order of these calls fixes the order of ItemArray, which is what the row is later
            // added from.
            PayslipsDataTable.Columns.Add("PayslipID");
            PayslipsDataTable.Columns.Add("EmployeeName");
            PayslipsDataTable.Columns.Add("Tax");
            PayslipsDataTable.Columns.Add("NetPay");
            PayslipsDataTable.Columns.Add("EarningsRate");
            PayslipsDataTable.Columns.Add("RatePerUnit");
            PayslipsDataTable.Columns.Add("NumberOfUnits");
            PayslipsDataTable.Columns.Add("EarningsFixedAmount");
            PayslipsDataTable.Columns.Add("LeaveEarningsRateID");
            PayslipsDataTable.Columns.Add("LeaveRatePerUnit");
            PayslipsDataTable.Columns.Add("LeaveNumberOfUnits");
            PayslipsDataTable.Columns.Add("TimesheetEarningsRateID");
            PayslipsDataTable.Columns.Add("TimesheetRatePerUnit");
            PayslipsDataTable.Columns.Add("TimesheetNumberOfUnits");
            PayslipsDataTable.Columns.Add("DeductionAmount");
            PayslipsDataTable.Columns.Add("DeductionCalculationType");
            PayslipsDataTable.Columns.Add("DeductionTypeID");
            PayslipsDataTable.Columns.Add("DeductionPercentage");
            PayslipsDataTable.Columns.Add("LeaveAccrualTypeID");
            PayslipsDataTable.Columns.Add("LeaveAccrualNumberOfUnits");
            PayslipsDataTable.Columns.Add("LeaveAccrualAutoCalculate");
            PayslipsDataTable.Columns.Add("ReimbursementTypeID");
            PayslipsDataTable.Columns.Add("ReimbursementDescription");
            PayslipsDataTable.Columns.Add("ReimbursementAmount");
            PayslipsDataTable.Columns.Add("SuperMembership");
            PayslipsDataTable.Columns.Add("SuperannuationContributionType");
            PayslipsDataTable.Columns.Add("SuperannuationCalculationType");
            PayslipsDataTable.Columns.Add("SuperannuationMinimumMonthlyEarnings");
            PayslipsDataTable.Columns.Add("SuperannuationExpenseAccountCode");
            PayslipsDataTable.Columns.Add("SuperannuationLiabilityAccountCode");
            PayslipsDataTable.Columns.Add("SuperannuationPercentage");
            PayslipsDataTable.Columns.Add("SuperannuationAmount");
            PayslipsDataTable.Columns.Add("PayslipTaxLineID");
            PayslipsDataTable.Columns.Add("TaxTypeName");
            PayslipsDataTable.Columns.Add("TaxDescription");
            PayslipsDataTable.Columns.Add("TaxAmount");
            PayslipsDataTable.Columns.Add("UpdatedDateUTC");



            // The try sits inside the loop, so a failure on one payslip drops only that payslip's
            // row.
            foreach (var Payslip in allPayslips)
            {
                try
                {
                    XeroPaySlipEntry ObjXeroPaySlipEntry = new XeroPaySlipEntry();
                    // NewRow returns a detached row with this table's schema and DBNull in every
                    // column. Any line collection that is null or empty leaves its columns as
                    // DBNull.
                    DataRow dr = PayslipsDataTable.NewRow();
                    // C# string concatenation treats a null part as empty. A FirstName of "Ana"
                    // with a null LastName gives "Ana " with a trailing space.
                    dr["EmployeeName"] = Payslip.FirstName + " " + Payslip.LastName;
                    dr["PayslipID"] = Payslip.PayslipID;
                    dr["Tax"] = Payslip.Tax;
                    dr["NetPay"] = Payslip.NetPay;
                    // The null check stops foreach from throwing on a payslip that has no earnings
                    // lines. An empty list simply skips the loop.
                    if (Payslip.EarningsLines != null)
                    {
                        // Every pass writes the same four columns, so after the loop the row holds
                        // the values of the last earnings line. For example, lines with
                        // RatePerUnit 25 and then 30 leave 30 in RatePerUnit.
                        foreach (var YearningStr in Payslip.EarningsLines)
                        {
                            dr["EarningsRate"] = YearningStr.EarningsRateID;
                            dr["RatePerUnit"] = YearningStr.RatePerUnit;
                            dr["NumberOfUnits"] = YearningStr.NumberOfUnits;
                            dr["EarningsFixedAmount"] = YearningStr.FixedAmount;
                        }
                    }
                    // Leave earnings use their own "Leave"-prefixed columns, so they never
                    // overwrite the ordinary earnings values above. The last line in the
                    // collection is the one kept.
                    if (Payslip.LeaveEarningsLines != null)
                    {
                        foreach (var LeaveEarning in Payslip.LeaveEarningsLines)
                        {
                            dr["LeaveEarningsRateID"] = LeaveEarning.EarningsRateID;
                            dr["LeaveRatePerUnit"] = LeaveEarning.RatePerUnit;
                            dr["LeaveNumberOfUnits"] = LeaveEarning.NumberOfUnits;
                        }
                    }

                    // Timesheet earnings follow the same pattern in "Timesheet"-prefixed columns.
                    // The row keeps the rate, rate per unit and units of the last timesheet line.
                    if (Payslip.TimesheetEarningsLines != null)
                    {
                        foreach (var TimesheetEarning in Payslip.TimesheetEarningsLines)
                        {
                            dr["TimesheetEarningsRateID"] = TimesheetEarning.EarningsRateID;
                            dr["TimesheetRatePerUnit"] = TimesheetEarning.RatePerUnit;
                            dr["TimesheetNumberOfUnits"] = TimesheetEarning.NumberOfUnits;
                        }
                    }
                    // Each deduction line writes amount, calculation type, type ID and percentage.
                    // The row ends up holding whichever line came last.
                    if (Payslip.DeductionLines != null)
                    {
                        foreach (var DeductionLine in Payslip.DeductionLines)
                        {
                            dr["DeductionAmount"] = DeductionLine.Amount;
                            dr["DeductionCalculationType"] = DeductionLine.CalculationType;
                            dr["DeductionTypeID"] = DeductionLine.DeductionTypeID;
                            dr["DeductionPercentage"] = DeductionLine.Percentage;
                        }
                    }
                    // Leave accrual lines fill three columns, including the AutoCalculate flag,
                    // which is stored as its text form like every other value.
                    if (Payslip.LeaveAccrualLines != null)
                    {
                        foreach (var LeaveAccrual in Payslip.LeaveAccrualLines)
                        {
                            dr["LeaveAccrualTypeID"] = LeaveAccrual.LeaveTypeID;
                            dr["LeaveAccrualNumberOfUnits"] = LeaveAccrual.NumberOfUnits;
                            dr["LeaveAccrualAutoCalculate"] = LeaveAccrual.AutoCalculate;
                        }
                    }
                    // Reimbursement type, description and amount are taken from the last
                    // reimbursement line present.
                    if (Payslip.ReimbursementLines != null)
                    {
                        foreach (var ReimbursementLine in Payslip.ReimbursementLines)
                        {
                            dr["ReimbursementTypeID"] = ReimbursementLine.ReimbursementTypeID;
                            dr["ReimbursementDescription"] = ReimbursementLine.Description;
                            dr["ReimbursementAmount"] = ReimbursementLine.Amount;
                        }
                    }

                    // Superannuation is the widest group, with eight columns covering membership,
                    // contribution and calculation types, account codes, percentage and amount.
                    // All eight come from the same last line, so they always describe one
                    // superannuation line together.
                    if (Payslip.SuperannuationLines != null)
                    {
                        foreach (var SuperannuationLine in Payslip.SuperannuationLines)
                        {
                            dr["SuperMembership"] = SuperannuationLine.SuperMembershipID;
                            dr["SuperannuationContributionType"] = SuperannuationLine.ContributionType;
                            dr["SuperannuationCalculationType"] = SuperannuationLine.CalculationType;
                            dr["SuperannuationMinimumMonthlyEarnings"] = SuperannuationLine.MinimumMonthlyEarnings;
                            dr["SuperannuationExpenseAccountCode"] = SuperannuationLine.ExpenseAccountCode;
                            dr["SuperannuationLiabilityAccountCode"] = SuperannuationLine.LiabilityAccountCode;
                            dr["SuperannuationPercentage"] = SuperannuationLine.Percentage;
                            dr["SuperannuationAmount"] = SuperannuationLine.Amount;
                        }
                    }

                    // Tax lines fill the four Tax columns. Like every collection here, only the
                    // final tax line's values remain in the row.
                    if (Payslip.TaxLines != null)
                    {
                        foreach (var Taxitem in Payslip.TaxLines)
                        {
                            dr["PayslipTaxLineID"] = Taxitem.PayslipTaxLineID;
                            dr["TaxTypeName"] = Taxitem.TaxTypeName;
                            dr["TaxDescription"] = Taxitem.Description;
                            dr["TaxAmount"] = Taxitem.Amount;
                        }
                    }
                    // Convert.ToDateTime on a null object returns DateTime.MinValue. Checking
                    // HasValue first keeps a missing timestamp as DBNull instead of writing that
                    // minimum date.
                    if(Payslip.UpdatedDateUTC.HasValue)
                    {
                        dr["UpdatedDateUTC"] = Convert.ToDateTime(Payslip.UpdatedDateUTC);
                    }
                   

                    // Rows.Add with an object array builds a new row from the copied values,
                    // matched to columns by position, and dr itself stays detached. Because this
                    // is the last step in the try, an exception anywhere above means nothing is
                    // added for this payslip.
                    PayslipsDataTable.Rows.Add(dr.ItemArray);
                }
                catch (Exception Ex)
                {
                    // The message box is modal, so each failing payslip pauses the loop until it
                    // is dismissed. The exception is not rethrown, so the caller can only notice
                    // dropped payslips from the row count.
                    MessageBox.Show(Ex.Message);
                }

            }
            // The name is set after filling. All three regional methods use the same name, so it
            // cannot tell the caller which region a table came from.
            PayslipsDataTable.TableName = "PaySlips";


            return PayslipsDataTable;
        }

        /// <summary>
        /// Flattens New Zealand payslips. It keeps the same per-payslip try/catch and
        /// last-line-wins behaviour as the Australian method, but adds a block of payslip-level
        /// totals and a display name for most line groups. A null list throws from the foreach
        /// outside any try block. An empty list returns only the columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public DataTable CreateNZPaySlipsDataTableForXero(List<Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlip> allPayslips)
        {

            DataTable PayslipsDataTable = new DataTable();

            PayslipsDataTable.AcceptChanges();
            // These are text columns, like the Australian ones, but several names differ, for
            // example EarningsRateID here against EarningsRate there. Code that reads the result
            // must know which region produced it.
            PayslipsDataTable.Columns.Add("PayslipID");
            PayslipsDataTable.Columns.Add("EmployeeName");
            PayslipsDataTable.Columns.Add("TotalEarnings");
            PayslipsDataTable.Columns.Add("GrossEarnings");
            PayslipsDataTable.Columns.Add("TotalPay");
            PayslipsDataTable.Columns.Add("TotalEmployerTaxes");
            PayslipsDataTable.Columns.Add("TotalEmployeeTaxes");
            PayslipsDataTable.Columns.Add("TotalDeductions");
            PayslipsDataTable.Columns.Add("TotalReimbursements");
            PayslipsDataTable.Columns.Add("TotalStatutoryDeductions");
            PayslipsDataTable.Columns.Add("TotalSuperannuation");
            PayslipsDataTable.Columns.Add("BacsHash");
            PayslipsDataTable.Columns.Add("PaymentMethod");
            PayslipsDataTable.Columns.Add("EarningsLineID");
            PayslipsDataTable.Columns.Add("EarningsRateID");
            PayslipsDataTable.Columns.Add("EarningdisplayName");
            PayslipsDataTable.Columns.Add("EarningratePerUnit");
            PayslipsDataTable.Columns.Add("EarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("Earningamount");
            PayslipsDataTable.Columns.Add("LeaveEarningsLineID");
            PayslipsDataTable.Columns.Add("LeaveEarningsRateID");
            PayslipsDataTable.Columns.Add("LeaveEarningdisplayName");
            PayslipsDataTable.Columns.Add("LeaveEarningratePerUnit");
            PayslipsDataTable.Columns.Add("LeaveEarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("LeaveEarningamount");
            PayslipsDataTable.Columns.Add("TimesheetEarningsLineID");
            PayslipsDataTable.Columns.Add("TimesheetEarningsRateID");
            PayslipsDataTable.Columns.Add("TimesheetEarningdisplayName");
            PayslipsDataTable.Columns.Add("TimesheetEarningratePerUnit");
            PayslipsDataTable.Columns.Add("TimesheetEarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("TimesheetEarningamount");
            PayslipsDataTable.Columns.Add("DeductionTypeID");
            PayslipsDataTable.Columns.Add("DeductiondisplayName");
            PayslipsDataTable.Columns.Add("Deductionamount");
            PayslipsDataTable.Columns.Add("ReimbursementTypeId");
            PayslipsDataTable.Columns.Add("ReimbursementDescription");
            PayslipsDataTable.Columns.Add("ReimbursementAmount");
            PayslipsDataTable.Columns.Add("ReimbursementRateperunit");
            PayslipsDataTable.Columns.Add("ReimbursementNumberofunit");
            PayslipsDataTable.Columns.Add("LeaveAccrualLineTypeId");
            PayslipsDataTable.Columns.Add("LeaveAccrualLineNumberofunit");
            PayslipsDataTable.Columns.Add("SuperannuationTypeId");
            PayslipsDataTable.Columns.Add("SuperannuationDisplayName");
            PayslipsDataTable.Columns.Add("SuperannuationAmount");
            PayslipsDataTable.Columns.Add("SuperannuationPercentage");
            PayslipsDataTable.Columns.Add("PayslipTaxLineID");
            PayslipsDataTable.Columns.Add("TaxTypeName");
            PayslipsDataTable.Columns.Add("TaxDescription");
            PayslipsDataTable.Columns.Add("TaxAmount");
            PayslipsDataTable.Columns.Add("UpdatedDateUTC");

            // Each iteration is guarded on its own, so one bad payslip costs only its own row.
            foreach (var Payslip in allPayslips)
            {
                try
                {
                    // The row starts with DBNull in every column, and anything not assigned below
                    // stays that way.
                    DataRow dr = PayslipsDataTable.NewRow();
                    // The New Zealand model spells the identifier PaySlipID, but it is written to
                    // the same PayslipID column as in the other tables.
                    dr["PayslipID"] = Payslip.PaySlipID;
                    dr["EmployeeName"] = Payslip.FirstName + " " + Payslip.LastName;
                    // The totals from here to PaymentMethod are copied from the payslip header as
                    // given, one value per row, with no summing over the lines below.
                    dr["TotalEarnings"] = Payslip.TotalEarnings;
                    dr["GrossEarnings"] = Payslip.GrossEarnings;
                    dr["TotalPay"] = Payslip.TotalPay;
                    dr["TotalEmployerTaxes"] = Payslip.TotalEmployerTaxes;
                    dr["TotalEmployeeTaxes"] = Payslip.TotalEmployeeTaxes;
                    dr["TotalDeductions"] = Payslip.TotalDeductions;
                    dr["TotalReimbursements"] = Payslip.TotalReimbursements;
                    dr["TotalStatutoryDeductions"] = Payslip.TotalStatutoryDeductions;
                    dr["TotalSuperannuation"] = Payslip.TotalSuperannuation;
                    dr["BacsHash"] = Payslip.BacsHash;
                    dr["PaymentMethod"] = Payslip.PaymentMethod;

                    // Earnings lines write six columns, including the line's own ID and display
                    // name. With several lines, the last one overwrites the earlier ones, so one
                    // line's ID, rate, units and amount stay together.
                    if (Payslip.EarningsLines != null)
                    {
                        foreach (var EarningsLines in Payslip.EarningsLines)
                        {
                            dr["EarningsLineID"] = EarningsLines.EarningsLineID;
                            dr["EarningsRateID"] = EarningsLines.EarningsRateID;
                            dr["EarningdisplayName"] = EarningsLines.DisplayName;
                            dr["EarningratePerUnit"] = EarningsLines.RatePerUnit;
                            dr["EarningnumberOfUnits"] = EarningsLines.NumberOfUnits;
                            dr["Earningamount"] = EarningsLines.Amount;
                        }
                    }
                    // Leave earnings mirror the earnings block in "LeaveEarning"-prefixed columns,
                    // so they do not overwrite the ordinary earnings values.
                    if (Payslip.LeaveEarningsLines != null)
                    {
                        foreach (var ObjLeaveEarningsLine in Payslip.LeaveEarningsLines)
                        {
                            dr["LeaveEarningsLineID"] = ObjLeaveEarningsLine.EarningsLineID;
                            dr["LeaveEarningsRateID"] = ObjLeaveEarningsLine.EarningsRateID;
                            dr["LeaveEarningdisplayName"] = ObjLeaveEarningsLine.DisplayName;
                            dr["LeaveEarningratePerUnit"] = ObjLeaveEarningsLine.RatePerUnit;
                            dr["LeaveEarningnumberOfUnits"] = ObjLeaveEarningsLine.NumberOfUnits;
                            dr["LeaveEarningamount"] = ObjLeaveEarningsLine.Amount;
                        }
                    }
                    // Timesheet earnings fill their own six columns from the last timesheet line.
                    if (Payslip.TimesheetEarningsLines != null)
                    {
                        foreach (var TimesheetEarningsLin in Payslip.TimesheetEarningsLines)
                        {
                            dr["TimesheetEarningsLineID"] = TimesheetEarningsLin.EarningsLineID;
                            dr["TimesheetEarningsRateID"] = TimesheetEarningsLin.EarningsRateID;
                            dr["TimesheetEarningdisplayName"] = TimesheetEarningsLin.DisplayName;
                            dr["TimesheetEarningratePerUnit"] = TimesheetEarningsLin.RatePerUnit;
                            dr["TimesheetEarningnumberOfUnits"] = TimesheetEarningsLin.NumberOfUnits;
                            dr["TimesheetEarningamount"] = TimesheetEarningsLin.Amount;
                        }
                    }
                    // Deductions here carry a display name instead of the calculation type and
                    // percentage kept in the Australian table.
                    if (Payslip.DeductionLines != null)
                    {
                        foreach (var DeductionLines in Payslip.DeductionLines)
                        {
                            dr["DeductionTypeID"] = DeductionLines.DeductionTypeID;
                            dr["DeductiondisplayName"] = DeductionLines.DisplayName;
                            dr["Deductionamount"] = DeductionLines.Amount;
                        }
                    }

                    // Only the leave type and unit count of the last accrual line are stored.
                    if (Payslip.LeaveAccrualLines != null)
                    {
                        foreach (var LeaveAccrualLine in Payslip.LeaveAccrualLines)
                        {
                            dr["LeaveAccrualLineTypeId"] = LeaveAccrualLine.LeaveTypeID;
                            dr["LeaveAccrualLineNumberofunit"] = LeaveAccrualLine.NumberOfUnits;
                        }
                    }
                    // Reimbursements here also carry rate per unit and number of units, giving
                    // five columns from the last reimbursement line.
                    if (Payslip.ReimbursementLines != null)
                    {
                        foreach (var ReimbursementLines in Payslip.ReimbursementLines)
                        {
                            dr["ReimbursementTypeId"] = ReimbursementLines.ReimbursementTypeID;
                            dr["ReimbursementDescription"] = ReimbursementLines.Description;
                            dr["ReimbursementAmount"] = ReimbursementLines.Amount;
                            dr["ReimbursementRateperunit"] = ReimbursementLines.RatePerUnit;
                            dr["ReimbursementNumberofunit"] = ReimbursementLines.NumberOfUnits;
                        }
                    }
                    // Superannuation lines fill four columns keyed by type ID rather than by
                    // membership, as the Australian table does.
                    if (Payslip.SuperannuationLines != null)
                    {
                        foreach (var SuperannuationLine in Payslip.SuperannuationLines)
                        {
                            dr["SuperannuationTypeId"] = SuperannuationLine.SuperannuationTypeID;
                            dr["SuperannuationDisplayName"] = SuperannuationLine.DisplayName;
                            dr["SuperannuationAmount"] = SuperannuationLine.Amount;
                            dr["SuperannuationPercentage"] = SuperannuationLine.Percentage;
                        }
                    }
                    // LastEdited is written to the UpdatedDateUTC column, so all three tables
                    // expose the edit time under one column name. The HasValue check keeps a
                    // missing value as DBNull instead of the DateTime.MinValue that
                    // Convert.ToDateTime gives for null.
                    if (Payslip.LastEdited.HasValue)
                    {
                        dr["UpdatedDateUTC"] = Convert.ToDateTime(Payslip.LastEdited);
                    }
                  

                    // Values are copied into a new row by column position. Any exception above
                    // prevents this step, so a partly filled row is never added.
                    PayslipsDataTable.Rows.Add(dr.ItemArray);
                }
                catch (Exception Ex)
                {
                    // The failure is shown and swallowed, and the loop moves on to the next
                    // payslip.
                    MessageBox.Show(Ex.Message);
                }

            }
            // This is the same table name the other regional methods use.
            PayslipsDataTable.TableName = "PaySlips";


            return PayslipsDataTable;
        }

        /// <summary>
        /// Flattens UK payslips in the same way as the New Zealand method. Two of the header totals
        /// differ, and a group of benefit-line columns takes the place of superannuation. Unlike
        /// the other two methods, this one has no NoOptimization attribute. A null list throws from
        /// the foreach, and an empty list returns only the columns.
        /// </summary>
        public DataTable CreateUKPayslipsDataTableForXero(List<Xero.NetStandard.OAuth2.Model.PayrollUk.Payslip> allPayslips)
        {

            DataTable PayslipsDataTable = new DataTable();

            PayslipsDataTable.AcceptChanges();
            // These are string columns in the order ItemArray will follow when the row is added.
            // CourtOrders, Benefits and the BenefitLines group replace the superannuation and
            // statutory-deduction columns of the New Zealand table.
            PayslipsDataTable.Columns.Add("PayslipID");
            PayslipsDataTable.Columns.Add("EmployeeName");
            PayslipsDataTable.Columns.Add("TotalEarnings");
            PayslipsDataTable.Columns.Add("GrossEarnings");
            PayslipsDataTable.Columns.Add("TotalPay");
            PayslipsDataTable.Columns.Add("TotalEmployerTaxes");
            PayslipsDataTable.Columns.Add("TotalEmployeeTaxes");
            PayslipsDataTable.Columns.Add("TotalDeductions");
            PayslipsDataTable.Columns.Add("TotalReimbursements");
            PayslipsDataTable.Columns.Add("TotalCourtOrders");
            PayslipsDataTable.Columns.Add("TotalBenefits");
            PayslipsDataTable.Columns.Add("BacsHash");
            PayslipsDataTable.Columns.Add("PaymentMethod");
            PayslipsDataTable.Columns.Add("EarningsLineID");
            PayslipsDataTable.Columns.Add("EarningsRateID");
            PayslipsDataTable.Columns.Add("EarningdisplayName");
            PayslipsDataTable.Columns.Add("EarningratePerUnit");
            PayslipsDataTable.Columns.Add("EarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("Earningamount");
            PayslipsDataTable.Columns.Add("LeaveEarningsLineID");
            PayslipsDataTable.Columns.Add("LeaveEarningsRateID");
            PayslipsDataTable.Columns.Add("LeaveEarningdisplayName");
            PayslipsDataTable.Columns.Add("LeaveEarningratePerUnit");
            PayslipsDataTable.Columns.Add("LeaveEarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("LeaveEarningamount");
            PayslipsDataTable.Columns.Add("TimesheetEarningsLineID");
            PayslipsDataTable.Columns.Add("TimesheetEarningsRateID");
            PayslipsDataTable.Columns.Add("TimesheetEarningdisplayName");
            PayslipsDataTable.Columns.Add("TimesheetEarningratePerUnit");
            PayslipsDataTable.Columns.Add("TimesheetEarningnumberOfUnits");
            PayslipsDataTable.Columns.Add("TimesheetEarningamount");
            PayslipsDataTable.Columns.Add("DeductionTypeID");
            PayslipsDataTable.Columns.Add("Deductionamount");
            PayslipsDataTable.Columns.Add("ReimbursementTypeId");
            PayslipsDataTable.Columns.Add("ReimbursementDescription");
            PayslipsDataTable.Columns.Add("ReimbursementAmount");
            PayslipsDataTable.Columns.Add("LeaveAccrualLineTypeId");
            PayslipsDataTable.Columns.Add("LeaveAccrualLineNumberofunit");
            PayslipsDataTable.Columns.Add("BenefitLinesTypeId");
            PayslipsDataTable.Columns.Add("BenefitLinesDisplayName");
            PayslipsDataTable.Columns.Add("BenefitLinesAmount");
            PayslipsDataTable.Columns.Add("BenefitLinesPercentage");
            PayslipsDataTable.Columns.Add("PayslipTaxLineID");
            PayslipsDataTable.Columns.Add("TaxDescription");
            PayslipsDataTable.Columns.Add("TaxAmount");
            PayslipsDataTable.Columns.Add("UpdatedDateUTC");
            // The per-payslip try keeps one failure from stopping the rest of the list.
            foreach (var Payslip in allPayslips)
            {
                try
                {
                    // Every column starts as DBNull until something is assigned.
                    DataRow dr = PayslipsDataTable.NewRow();
                    dr["PayslipID"] = Payslip.PaySlipID;
                    // A null first or last name is treated as empty, so a payslip with only
                    // LastName "Lee" produces " Lee".
                    dr["EmployeeName"] =Payslip.FirstName +" "+Payslip.LastName;
                    dr["TotalEarnings"] = Payslip.TotalEarnings;
                    dr["GrossEarnings"] = Payslip.GrossEarnings;
                    dr["TotalPay"] = Payslip.TotalPay;
                    dr["TotalEmployerTaxes"] = Payslip.TotalEmployerTaxes;
                    dr["TotalEmployeeTaxes"] = Payslip.TotalEmployeeTaxes;
                    dr["TotalDeductions"] = Payslip.TotalDeductions;
                    dr["TotalReimbursements"] = Payslip.TotalReimbursements;
                    // Court-order and benefit totals come straight from the header, alongside the
                    // shared totals above.
                    dr["TotalCourtOrders"] = Payslip.TotalCourtOrders;
                    dr["TotalBenefits"] = Payslip.TotalBenefits;
                    dr["BacsHash"] = Payslip.BacsHash;
                    dr["PaymentMethod"] = Payslip.PaymentMethod;

                    // The earnings loop fills all six earnings columns, and the last line's values
                    // are the ones kept.
                    if (Payslip.EarningsLines != null)
                    {
                        foreach (var EarningsLines in Payslip.EarningsLines)
                        {
                            dr["EarningsLineID"] = EarningsLines.EarningsLineID;
                            dr["EarningsRateID"] = EarningsLines.EarningsRateID;
                            dr["EarningdisplayName"] = EarningsLines.DisplayName;
                            dr["EarningratePerUnit"] = EarningsLines.RatePerUnit;
                            dr["EarningnumberOfUnits"] = EarningsLines.NumberOfUnits;
                            dr["Earningamount"] = EarningsLines.Amount;
                        }
                    }
                    // Leave earnings write the rate ID, rate per unit, units and amount from the
                    // last leave line.
                    if (Payslip.LeaveEarningsLines != null)
                    {
                        foreach (var ObjLeaveEarningsLine in Payslip.LeaveEarningsLines)
                        {
                            dr["LeaveEarningsRateID"] = ObjLeaveEarningsLine.EarningsRateID;
                            dr["LeaveEarningratePerUnit"] = ObjLeaveEarningsLine.RatePerUnit;
                            dr["LeaveEarningnumberOfUnits"] = ObjLeaveEarningsLine.NumberOfUnits;
                            dr["LeaveEarningamount"] = ObjLeaveEarningsLine.Amount;
                        }
                    }
                    // Timesheet lines fill all six timesheet columns, overwritten on each pass so
                    // the final line remains.
                    if (Payslip.TimesheetEarningsLines != null)
                    {
                        foreach (var TimesheetEarningsLin in Payslip.TimesheetEarningsLines)
                        {
                            dr["TimesheetEarningsLineID"] = TimesheetEarningsLin.EarningsLineID;
                            dr["TimesheetEarningsRateID"] = TimesheetEarningsLin.EarningsRateID;
                            dr["TimesheetEarningdisplayName"] = TimesheetEarningsLin.DisplayName;
                            dr["TimesheetEarningratePerUnit"] = TimesheetEarningsLin.RatePerUnit;
                            dr["TimesheetEarningnumberOfUnits"] = TimesheetEarningsLin.NumberOfUnits;
                            dr["TimesheetEarningamount"] = TimesheetEarningsLin.Amount;
                        }
                    }
                    // UK deductions store only the type ID and amount.
                    if (Payslip.DeductionLines != null)
                    {
                        foreach (var DeductionLines in Payslip.DeductionLines)
                        {
                            dr["DeductionTypeID"] = DeductionLines.DeductionTypeID;                            
                            dr["Deductionamount"] = DeductionLines.Amount;
                        }
                    }

                    // The last accrual line's leave type and units are kept.
                    if (Payslip.LeaveAccrualLines != null)
                    {
                        foreach (var LeaveAccrualLine in Payslip.LeaveAccrualLines)
                        {
                            dr["LeaveAccrualLineTypeId"] = LeaveAccrualLine.LeaveTypeID;
                            dr["LeaveAccrualLineNumberofunit"] = LeaveAccrualLine.NumberOfUnits;
                        }
                    }
                    // Reimbursements store type, description and amount only. There are no rate or
                    // unit columns in this table.
                    if (Payslip.ReimbursementLines != null)
                    {
                        foreach (var ReimbursementLines in Payslip.ReimbursementLines)
                        {
                            dr["ReimbursementTypeId"] = ReimbursementLines.ReimbursementTypeID;
                            dr["ReimbursementDescription"] = ReimbursementLines.Description;
                            dr["ReimbursementAmount"] = ReimbursementLines.Amount;                          
                        }
                    }
                    // Benefit lines take the place of the superannuation group, with type ID,
                    // display name, amount and percentage. The last benefit line wins.
                    if (Payslip.BenefitLines != null)
                    {
                        foreach (var BenefitLine in Payslip.BenefitLines)
                        {
                            dr["BenefitLinesTypeId"] = BenefitLine.BenefitTypeID;
                            dr["BenefitLinesDisplayName"] = BenefitLine.DisplayName;
                            dr["BenefitLinesAmount"] = BenefitLine.Amount;
                            dr["BenefitLinesPercentage"] = BenefitLine.Percentage;
                        }
                    }
                    // The HasValue guard keeps a missing LastEdited as DBNull rather than
                    // DateTime.MinValue, and the value lands in the common UpdatedDateUTC column.
                    if (Payslip.LastEdited.HasValue)
                    {
                        dr["UpdatedDateUTC"] = Convert.ToDateTime(Payslip.LastEdited);
                    }
                   

                    // A new row is built from the copied array. It is reached only if every
                    // assignment above succeeded.
                    PayslipsDataTable.Rows.Add(dr.ItemArray);
                }
                catch (Exception Ex)
                {
                    // The error is shown modally and the payslip is skipped without rethrowing.
                    MessageBox.Show(Ex.Message);
                }

            }
            // The same "PaySlips" name is used as in the Australian and New Zealand tables.
            PayslipsDataTable.TableName = "PaySlips";


            return PayslipsDataTable;
        }
    }
}
