using System;
using System.Collections.Generic;

namespace QuickBookEntities
{
    #region Xero employee parts
    /// <summary>
    /// One bank account of a Xero employee, as the employee import reads it from a row.
    /// </summary>
    public class XeroBankAccounts
    {
        public string StatementText { get; set; }
        public string AccountName { get; set; }
        public string BSB { get; set; }
        public string AccountNumber { get; set; }
        public bool Remainder { get; set; }
        public decimal Amount { get; set; }
    }

    /// <summary>
    /// The opening balances of a Xero employee, as the employee import reads them from a row.
    /// </summary>
    public class XeroOpeningBalances
    {
        public DateTime OpeningBalanceDate { get; set; }
        public string EarningsLines { get; set; }
        public string DeductionLines { get; set; }
        public string Tax { get; set; }
        public string SuperLines { get; set; }
        public string ReimbursementLines { get; set; }
        public string LeaveLines { get; set; }
    }

    /// <summary>
    /// One earnings line of an employee's pay template; the rate is named, not yet looked up.
    /// </summary>
    public class EarningsLine
    {
        public string EarningsRate { get; set; }
        public string CalculationType { get; set; }
        public decimal? Amount { get; set; }
        public decimal? AnnualSalary { get; set; }
        public decimal? FixedAmount { get; set; }
        public decimal? NormalNumberOfUnits { get; set; }
        public decimal? NumberOfUnits { get; set; }
        public decimal? NumberOfUnitsPerWeek { get; set; }
        public decimal? RatePerUnit { get; set; }
    }

    /// <summary>
    /// One superannuation line of an employee's pay template.
    /// </summary>
    public class SuperLine
    {
        public string SuperannuationFund { get; set; }
        public string ContributionType { get; set; }
        public string CalculationType { get; set; }
        public string ExpenseAccountCode { get; set; }
        public string LiabilityAccountCode { get; set; }
        public decimal? Amount { get; set; }
        public decimal? MinimumMonthlyEarnings { get; set; }
        public decimal? Percentage { get; set; }
    }

    /// <summary>
    /// The pay template of a Xero employee: its earnings and superannuation lines.
    /// </summary>
    public class XeroPayTemplate
    {
        public List<EarningsLine> EarningsLines { get; set; } = new List<EarningsLine>();
        public List<SuperLine> SuperLines { get; set; } = new List<SuperLine>();
    }
    #endregion

    #region Xero payslip and timesheet lines
    /// <summary>
    /// An earnings line of a payslip; EarningsRateID holds the rate's name or id as given.
    /// </summary>
    public class XeroEarningsLine
    {
        public string EarningsRateID { get; set; }
        public string RatePerUnit { get; set; }
        public string NumberOfUnits { get; set; }
        public string Amount { get; set; }
    }

    public class XeroLeaveEarningsLine
    {
        public string EarningsRateID { get; set; }
        public string RatePerUnit { get; set; }
        public string NumberOfUnits { get; set; }
    }

    public class TimesheetEarningsLine
    {
        public string EarningsRateID { get; set; }
        public string RatePerUnit { get; set; }
        public string NumberOfUnits { get; set; }
    }

    public class DeductionLine
    {
        public string DeductionTypeID { get; set; }
        public string CalculationType { get; set; }
        public string NumberOfUnits { get; set; }
        public string Percentage { get; set; }
        public string Amount { get; set; }
    }

    public class XeroLeaveAccrualLine
    {
        public string LeaveTypeID { get; set; }
        public string NumberOfUnits { get; set; }
        public string AutoCalculate { get; set; }
    }

    public class XeroReimbursementLine
    {
        public string ReimbursementTypeID { get; set; }
        public string Description { get; set; }
        public string ExpenseAccount { get; set; }
        public string Amount { get; set; }
    }

    public class XeroSuperannuationLines
    {
        public string SuperannuationMembership { get; set; }
        public string ContributionType { get; set; }
        public string CalculationType { get; set; }
        public string MinimumMonthlyEarnings { get; set; }
        public string ExpenseAccountCode { get; set; }
        public string LiabilityAccountCode { get; set; }
        public string PaymentDateForPeriod { get; set; }
        public string Percentage { get; set; }
        public string Amount { get; set; }
    }

    public class XeroTaxLine
    {
        public string TaxTypeName { get; set; }
        public string Description { get; set; }
        public string ManualTaxType { get; set; }
        public string Amount { get; set; }
        public string LiabilityAccount { get; set; }
    }

    /// <summary>
    /// A line of an imported timesheet: the earnings rate and tracking option by name.
    /// </summary>
    public class XeroTimesheetLines
    {
        public string EarningsRateID { get; set; }
        public string TrackingItemID { get; set; }
        public string TimesheetLineID { get; set; }
    }

    #endregion

    #region Xero employee values
    /// <summary>
    /// The statuses an employee's Status text is read as.
    /// </summary>
    public enum EmployeesStatus
    {
        Active,
        Terminated
    }

    /// <summary>
    /// The genders an employee's Gender text is read as (the sender turns them into M and F).
    /// </summary>
    public enum EmployeesGender
    {
        Male,
        Female
    }

    /// <summary>
    /// The Australian states and territories an address's Region text is read as.
    /// </summary>
    public enum EmployeesState
    {
        ACT,
        NSW,
        NT,
        QLD,
        SA,
        TAS,
        VIC,
        WA
    }
    #endregion
}
