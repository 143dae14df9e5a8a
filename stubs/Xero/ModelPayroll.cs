// Replacement for the payroll model types of Xero.NetStandard.OAuth2 (the Xero SDK is not served
// here): the Australian, New Zealand and United Kingdom payroll types with only the members the
// program calls.
using System;
using System.Collections.Generic;

namespace Xero.NetStandard.OAuth2.Model.PayrollAu
{
    public enum EmployeeStatus { ACTIVE, TERMINATED }

    public enum State { ACT, NSW, NT, QLD, SA, TAS, VIC, WA }

    public enum CalendarType { WEEKLY, FORTNIGHTLY, FOURWEEKLY, MONTHLY, TWICEMONTHLY, QUARTERLY }

    public enum EarningsRateCalculationType { USEEARNINGSRATE, ENTEREARNINGSRATE, ANNUALSALARY }

    public enum SuperannuationContributionType { SGC, SALARYSACRIFICE, EMPLOYERADDITIONAL, EMPLOYEE }

    public enum SuperannuationCalculationType { FIXEDAMOUNT, PERCENTAGEOFEARNINGS, STATUTORY }

    public enum DeductionTypeCalculationType { FIXEDAMOUNT, PRETAX, POSTTAX }

    public enum ManualTaxType { PAYGMANUAL, ETPOMANUAL, ETPRMANUAL, SCHEDULE5MANUAL, SCHEDULE5STSLMANUAL, SCHEDULE4MANUAL }

    /// <summary>
    /// The states of a timesheet; the numbers are those the timesheet import casts to.
    /// </summary>
    public enum TimesheetStatus { DRAFT = 1, PROCESSED = 2, APPROVED = 3, REJECTED = 4, REQUESTED = 5 }

    public class ValidationError
    {
        public string Message { get; set; }

        /// <summary>
        /// ToString gives only the message in this stub, while the SDK's generated models return a
        /// multi-line listing of the class name and each property with its value.
        /// </summary>
        public override string ToString()
        {
            return Message;
        }
    }

    public class HomeAddress
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public State? Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }

    public class BankAccount
    {
        public string StatementText { get; set; }
        public string AccountName { get; set; }
        public string BSB { get; set; }
        public string AccountNumber { get; set; }
        public bool? Remainder { get; set; }
        public decimal? Amount { get; set; }
    }

    public class EarningsLine
    {
        public Guid? EarningsRateID { get; set; }
        public EarningsRateCalculationType? CalculationType { get; set; }
        public decimal? AnnualSalary { get; set; }
        public decimal? NumberOfUnitsPerWeek { get; set; }
        public decimal? RatePerUnit { get; set; }
        public decimal? NormalNumberOfUnits { get; set; }
        public decimal? Amount { get; set; }
        public decimal? NumberOfUnits { get; set; }
        public decimal? FixedAmount { get; set; }
    }

    public class SuperLine
    {
        public Guid? SuperMembershipID { get; set; }
        public SuperannuationContributionType? ContributionType { get; set; }
        public SuperannuationCalculationType? CalculationType { get; set; }
        public decimal? MinimumMonthlyEarnings { get; set; }
        public string ExpenseAccountCode { get; set; }
        public string LiabilityAccountCode { get; set; }
        public decimal? Percentage { get; set; }
        public decimal? Amount { get; set; }
    }

    public class PayTemplate
    {
        public List<EarningsLine> EarningsLines { get; set; }
        public List<SuperLine> SuperLines { get; set; }
    }

    public class Employee
    {
        public enum GenderEnum { N, M, F, I }

        public Guid? EmployeeID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleNames { get; set; }
        public string LastName { get; set; }
        public EmployeeStatus? Status { get; set; }
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public string JobTitle { get; set; }
        public GenderEnum? Gender { get; set; }
        public HomeAddress HomeAddress { get; set; }
        public DateTime? StartDate { get; set; }
        public Guid? PayrollCalendarID { get; set; }
        public string Phone { get; set; }
        public string Mobile { get; set; }
        public string Classification { get; set; }
        public string TwitterUserName { get; set; }
        public bool? IsAuthorisedToApproveLeave { get; set; }
        public bool? IsAuthorisedToApproveTimesheets { get; set; }
        public string EmployeeGroupName { get; set; }
        public List<BankAccount> BankAccounts { get; set; }
        public PayTemplate PayTemplate { get; set; }
    }

    public class Employees
    {
        public List<Employee> _Employees { get; set; }
    }

    public class PayrollCalendar
    {
        public Guid? PayrollCalendarID { get; set; }
        public string Name { get; set; }
        public CalendarType? CalendarType { get; set; }
        public DateTime? StartDate { get; set; }
    }

    public class PayrollCalendars
    {
        public List<PayrollCalendar> _PayrollCalendars { get; set; }
    }

    public class EarningsRate
    {
        public Guid? EarningsRateID { get; set; }
        public string Name { get; set; }
    }

    public class DeductionType
    {
        public Guid? DeductionTypeID { get; set; }
        public string Name { get; set; }
    }

    public class LeaveType
    {
        public Guid? LeaveTypeID { get; set; }
        public string Name { get; set; }
    }

    public class ReimbursementType
    {
        public Guid? ReimbursementTypeID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The pay items of an organisation: its earnings rates, deduction, leave and reimbursement types.
    /// </summary>
    public class PayItem
    {
        public List<EarningsRate> EarningsRates { get; set; }
        public List<DeductionType> DeductionTypes { get; set; }
        public List<LeaveType> LeaveTypes { get; set; }
        public List<ReimbursementType> ReimbursementTypes { get; set; }
    }

    public class PayItems
    {
        public PayItem _PayItems { get; set; }
    }

    /// <summary>
    /// A line of a timesheet: the units worked on each day of its period.
    /// </summary>
    public class TimesheetLine
    {
        public Guid? EarningsRateID { get; set; }
        public Guid? TrackingItemID { get; set; }
        public List<double> NumberOfUnits { get; set; }
    }

    public class Timesheet
    {
        public Guid? TimesheetID { get; set; }
        public Guid? EmployeeID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public TimesheetStatus? Status { get; set; }
        public decimal? Hours { get; set; }
        public List<TimesheetLine> TimesheetLines { get; set; }
        public List<ValidationError> ValidationErrors { get; set; }
    }

    public class Timesheets
    {
        public List<Timesheet> _Timesheets { get; set; }
    }

    public class TimesheetObject
    {
        public Timesheet Timesheet { get; set; }
    }

    public class SettingsTrackingCategory
    {
        public Guid? TrackingCategoryID { get; set; }
    }

    public class SettingsTrackingCategories
    {
        public SettingsTrackingCategory TimesheetCategories { get; set; }
    }

    public class Settings
    {
        public SettingsTrackingCategories TrackingCategories { get; set; }
    }

    public class SettingsObject
    {
        public Settings Settings { get; set; }
    }

    public class LeaveEarningsLine
    {
        public Guid? EarningsRateID { get; set; }
        public decimal? RatePerUnit { get; set; }
        public decimal? NumberOfUnits { get; set; }
    }

    public class DeductionLine
    {
        public Guid? DeductionTypeID { get; set; }
        public DeductionTypeCalculationType? CalculationType { get; set; }
        public decimal? Percentage { get; set; }
        public decimal? Amount { get; set; }
        public decimal? NumberOfUnits { get; set; }
    }

    public class LeaveAccrualLine
    {
        public Guid? LeaveTypeID { get; set; }
        public decimal? NumberOfUnits { get; set; }
        public bool? AutoCalculate { get; set; }
    }

    public class ReimbursementLine
    {
        public Guid? ReimbursementTypeID { get; set; }
        public string Description { get; set; }
        public string ExpenseAccount { get; set; }
        public decimal? Amount { get; set; }
    }

    public class SuperannuationLine
    {
        public Guid? SuperMembershipID { get; set; }
        public SuperannuationContributionType? ContributionType { get; set; }
        public SuperannuationCalculationType? CalculationType { get; set; }
        public decimal? MinimumMonthlyEarnings { get; set; }
        public string ExpenseAccountCode { get; set; }
        public string LiabilityAccountCode { get; set; }
        public DateTime? PaymentDateForThisPeriod { get; set; }
        public decimal? Percentage { get; set; }
        public decimal? Amount { get; set; }
    }

    public class TaxLine
    {
        public Guid? PayslipTaxLineID { get; set; }
        public string TaxTypeName { get; set; }
        public string Description { get; set; }
        public ManualTaxType? ManualTaxType { get; set; }
        public decimal? Amount { get; set; }
    }

    /// <summary>
    /// The lines of a payslip, as an update sends them.
    /// </summary>
    public class PayslipLines
    {
        public List<EarningsLine> EarningsLines { get; set; }
        public List<LeaveEarningsLine> LeaveEarningsLines { get; set; }
        public List<EarningsLine> TimesheetEarningsLines { get; set; }
        public List<DeductionLine> DeductionLines { get; set; }
        public List<LeaveAccrualLine> LeaveAccrualLines { get; set; }
        public List<ReimbursementLine> ReimbursementLines { get; set; }
        public List<SuperannuationLine> SuperannuationLines { get; set; }
        public List<TaxLine> TaxLines { get; set; }
    }

    public class Payslip : PayslipLines
    {
        public Guid? PayslipID { get; set; }
        public Guid? EmployeeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public decimal? Tax { get; set; }
        public decimal? NetPay { get; set; }
        public DateTime? UpdatedDateUTC { get; set; }
    }

    public class Payslips
    {
        public List<Payslip> _Payslips { get; set; }
    }

    public class PayslipObject
    {
        public Payslip Payslip { get; set; }
    }

    /// <summary>
    /// A pay run, naming the payslips it holds.
    /// </summary>
    public class PayRun
    {
        public Guid? PayRunID { get; set; }
        public List<Payslip> Payslips { get; set; }
    }

    public class PayRuns
    {
        public List<PayRun> _PayRuns { get; set; }
    }
}

namespace Xero.NetStandard.OAuth2.Model.PayrollNz
{
    /// <summary>
    /// The period types of a pay run calendar, named as the timesheet import matches them.
    /// </summary>
    public enum CalendarType { Weekly, Fortnightly, Fourweekly, Monthly, Twicemonthly, Quarterly }

    /// <summary>
    /// A reason the payroll API refused a call.
    /// </summary>
    public class Problem
    {
        public string Detail { get; set; }

        /// <summary>
        /// ToString gives only Detail in this stub, while the SDK's generated Problem returns a
        /// multi-line listing of the class name and all its properties.
        /// </summary>
        public override string ToString()
        {
            return Detail;
        }
    }

    public class Address
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Suburb { get; set; }
        public string PostCode { get; set; }
        public string CountryName { get; set; }
    }

    public class Employee
    {
        public enum GenderEnum { M, F }

        public Guid? EmployeeID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public GenderEnum? Gender { get; set; }
        public Address Address { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid? PayrollCalendarID { get; set; }
    }

    public class Employees
    {
        public List<Employee> _Employees { get; set; }
    }

    public class EmployeeObject
    {
        public Employee Employee { get; set; }
    }

    /// <summary>
    /// A pay run calendar with its current period.
    /// </summary>
    public class PayRunCalendar
    {
        public Guid? PayrollCalendarID { get; set; }
        public string Name { get; set; }
        public CalendarType? CalendarType { get; set; }
        public DateTime? PeriodStartDate { get; set; }
        public DateTime? PeriodEndDate { get; set; }
    }

    public class PayRunCalendars
    {
        public List<PayRunCalendar> _PayRunCalendars { get; set; }
    }

    public class PayRunCalendarObject
    {
        public PayRunCalendar PayRunCalendar { get; set; }
    }

    public class EarningsRate
    {
        public Guid? EarningsRateID { get; set; }
        public string Name { get; set; }
    }

    public class EarningsRates
    {
        public List<EarningsRate> _EarningsRates { get; set; }
    }

    public class Deduction
    {
        public Guid? DeductionId { get; set; }
        public string DeductionName { get; set; }
    }

    public class Deductions
    {
        public List<Deduction> _Deductions { get; set; }
    }

    public class Reimbursement
    {
        public Guid? ReimbursementID { get; set; }
        public string Name { get; set; }
    }

    public class Reimbursements
    {
        public List<Reimbursement> _Reimbursements { get; set; }
    }

    /// <summary>
    /// The payroll's tracking settings: the accounting tracking category timesheets use.
    /// </summary>
    public class TrackingCategory
    {
        public Guid? TimesheetTrackingCategoryID { get; set; }
    }

    public class TrackingCategories
    {
        public TrackingCategory _TrackingCategories { get; set; }
    }

    /// <summary>
    /// A line of a timesheet: the units worked on one day.
    /// </summary>
    public class TimesheetLine
    {
        public Guid? TimesheetLineID { get; set; }
        public DateTime? Date { get; set; }
        public Guid? EarningsRateID { get; set; }
        public Guid? TrackingItemID { get; set; }
        public decimal? NumberOfUnits { get; set; }
    }

    public class TimesheetLineObject
    {
        public TimesheetLine TimesheetLine { get; set; }
    }

    public class Timesheet
    {
        /// <summary>
        /// The numbers are those the timesheet import casts to.
        /// </summary>
        public enum StatusEnum { Draft = 1, Approved = 2, Completed = 3 }

        public Guid? TimesheetID { get; set; }
        public Guid? PayrollCalendarID { get; set; }
        public Guid? EmployeeID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public StatusEnum? Status { get; set; }
        public decimal? TotalHours { get; set; }
        public List<TimesheetLine> TimesheetLines { get; set; }
    }

    public class Timesheets
    {
        public List<Timesheet> _Timesheets { get; set; }
    }

    public class TimesheetObject
    {
        public Timesheet Timesheet { get; set; }
        public Problem Problem { get; set; }
    }

    public class EarningsLine
    {
        public Guid? EarningsLineID { get; set; }
        public Guid? EarningsRateID { get; set; }
        public string DisplayName { get; set; }
        public decimal? RatePerUnit { get; set; }
        public decimal? NumberOfUnits { get; set; }
        public decimal? Amount { get; set; }
    }

    public class LeaveEarningsLine : EarningsLine
    {
    }

    public class TimesheetEarningsLine : EarningsLine
    {
    }

    public class DeductionLine
    {
        public Guid? DeductionTypeID { get; set; }
        public string DisplayName { get; set; }
        public decimal? Amount { get; set; }
        public decimal? Percentage { get; set; }
    }

    public class LeaveAccrualLine
    {
        public Guid? LeaveTypeID { get; set; }
        public decimal? NumberOfUnits { get; set; }
    }

    public class ReimbursementLine
    {
        public Guid? ReimbursementTypeID { get; set; }
        public string Description { get; set; }
        public decimal? Amount { get; set; }
        public decimal? RatePerUnit { get; set; }
        public decimal? NumberOfUnits { get; set; }
    }

    public class SuperannuationLine
    {
        public Guid? SuperannuationTypeID { get; set; }
        public string DisplayName { get; set; }
        public decimal? Amount { get; set; }
        public decimal? Percentage { get; set; }
    }

    public class PaySlip
    {
        public enum PaymentMethodEnum { Cheque, Electronically, Manual }

        public Guid? PaySlipID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public decimal? TotalEarnings { get; set; }
        public decimal? GrossEarnings { get; set; }
        public decimal? TotalPay { get; set; }
        public decimal? TotalEmployerTaxes { get; set; }
        public decimal? TotalEmployeeTaxes { get; set; }
        public decimal? TotalDeductions { get; set; }
        public decimal? TotalReimbursements { get; set; }
        public decimal? TotalStatutoryDeductions { get; set; }
        public decimal? TotalSuperannuation { get; set; }
        public string BacsHash { get; set; }
        public PaymentMethodEnum? PaymentMethod { get; set; }
        public List<EarningsLine> EarningsLines { get; set; }
        public List<LeaveEarningsLine> LeaveEarningsLines { get; set; }
        public List<TimesheetEarningsLine> TimesheetEarningsLines { get; set; }
        public List<DeductionLine> DeductionLines { get; set; }
        public List<LeaveAccrualLine> LeaveAccrualLines { get; set; }
        public List<ReimbursementLine> ReimbursementLines { get; set; }
        public List<SuperannuationLine> SuperannuationLines { get; set; }
        public DateTime? LastEdited { get; set; }
    }

    public class PaySlips
    {
        public List<PaySlip> _PaySlips { get; set; }
        public Problem Problem { get; set; }
    }

    public class PaySlipObject
    {
        public PaySlip PaySlip { get; set; }
    }

    public class PayRun
    {
        public Guid? PayRunID { get; set; }
        public List<PaySlip> PaySlips { get; set; }
    }

    public class PayRuns
    {
        public List<PayRun> _PayRuns { get; set; }
    }

    public class PayRunObject
    {
        public PayRun PayRun { get; set; }
    }
}

namespace Xero.NetStandard.OAuth2.Model.PayrollUk
{
    /// <summary>
    /// The period types of a pay run calendar, named as the timesheet import matches them.
    /// </summary>
    public enum CalendarType { Weekly, Fortnightly, Fourweekly, Monthly, Twicemonthly, Quarterly }

    public class Problem
    {
        public string Detail { get; set; }

        /// <summary>
        /// ToString gives only Detail in this stub, while the SDK's generated Problem returns a
        /// multi-line listing of the class name and all its properties.
        /// </summary>
        public override string ToString()
        {
            return Detail;
        }
    }

    public class Address
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string CountryName { get; set; }
    }

    public class Employee
    {
        public enum GenderEnum { M, F }

        public Guid? EmployeeID { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public DateTime? DateOfBirth { get; set; }
        public GenderEnum? Gender { get; set; }
        public Address Address { get; set; }
        public string PhoneNumber { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Guid? PayrollCalendarID { get; set; }
        public string NationalInsuranceNumber { get; set; }
    }

    public class Employees
    {
        public List<Employee> _Employees { get; set; }
    }

    public class EmployeeObject
    {
        public Employee Employee { get; set; }
    }

    public class PayRunCalendar
    {
        public Guid? PayrollCalendarID { get; set; }
        public string Name { get; set; }
        public CalendarType? CalendarType { get; set; }
        public DateTime? PeriodStartDate { get; set; }
        public DateTime? PeriodEndDate { get; set; }
    }

    public class PayRunCalendars
    {
        public List<PayRunCalendar> _PayRunCalendars { get; set; }
    }

    public class PayRunCalendarObject
    {
        public PayRunCalendar PayRunCalendar { get; set; }
    }

    public class EarningsRate
    {
        public Guid? EarningsRateID { get; set; }
        public string Name { get; set; }
    }

    public class EarningsRates
    {
        public List<EarningsRate> _EarningsRates { get; set; }
    }

    public class TrackingCategory
    {
        public Guid? TimesheetTrackingCategoryID { get; set; }
    }

    public class TrackingCategories
    {
        public TrackingCategory _TrackingCategories { get; set; }
    }

    public class TimesheetLine
    {
        public Guid? TimesheetLineID { get; set; }
        public DateTime? Date { get; set; }
        public Guid? EarningsRateID { get; set; }
        public Guid? TrackingItemID { get; set; }
        public double? NumberOfUnits { get; set; }
    }

    public class TimesheetLineObject
    {
        public TimesheetLine TimesheetLine { get; set; }
    }

    public class Timesheet
    {
        /// <summary>
        /// The numbers are those the timesheet import casts to.
        /// </summary>
        public enum StatusEnum { Draft = 1, Approved = 2, Completed = 3 }

        public Guid? TimesheetID { get; set; }
        public Guid? PayrollCalendarID { get; set; }
        public Guid? EmployeeID { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public StatusEnum? Status { get; set; }
        public double? TotalHours { get; set; }
        public List<TimesheetLine> TimesheetLines { get; set; }
    }

    public class Timesheets
    {
        public List<Timesheet> _Timesheets { get; set; }
    }

    public class TimesheetObject
    {
        public Timesheet Timesheet { get; set; }
        public Problem Problem { get; set; }
    }

    public class EarningsLine
    {
        public Guid? EarningsLineID { get; set; }
        public Guid? EarningsRateID { get; set; }
        public string DisplayName { get; set; }
        public double? RatePerUnit { get; set; }
        public double? NumberOfUnits { get; set; }
        public double? Amount { get; set; }
    }

    public class LeaveEarningsLine : EarningsLine
    {
    }

    public class TimesheetEarningsLine : EarningsLine
    {
    }

    public class DeductionLine
    {
        public Guid? DeductionTypeID { get; set; }
        public double? Amount { get; set; }
    }

    public class LeaveAccrualLine
    {
        public Guid? LeaveTypeID { get; set; }
        public double? NumberOfUnits { get; set; }
    }

    public class ReimbursementLine
    {
        public Guid? ReimbursementTypeID { get; set; }
        public string Description { get; set; }
        public double? Amount { get; set; }
    }

    public class BenefitLine
    {
        public Guid? BenefitTypeID { get; set; }
        public string DisplayName { get; set; }
        public double? Amount { get; set; }
        public double? Percentage { get; set; }
    }

    public class Payslip
    {
        public enum PaymentMethodEnum { Cheque, Electronically, Manual }

        public Guid? PaySlipID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public double? TotalEarnings { get; set; }
        public double? GrossEarnings { get; set; }
        public double? TotalPay { get; set; }
        public double? TotalEmployerTaxes { get; set; }
        public double? TotalEmployeeTaxes { get; set; }
        public double? TotalDeductions { get; set; }
        public double? TotalReimbursements { get; set; }
        public double? TotalCourtOrders { get; set; }
        public double? TotalBenefits { get; set; }
        public string BacsHash { get; set; }
        public PaymentMethodEnum? PaymentMethod { get; set; }
        public List<EarningsLine> EarningsLines { get; set; }
        public List<LeaveEarningsLine> LeaveEarningsLines { get; set; }
        public List<TimesheetEarningsLine> TimesheetEarningsLines { get; set; }
        public List<DeductionLine> DeductionLines { get; set; }
        public List<LeaveAccrualLine> LeaveAccrualLines { get; set; }
        public List<ReimbursementLine> ReimbursementLines { get; set; }
        public List<BenefitLine> BenefitLines { get; set; }
        public DateTime? LastEdited { get; set; }
    }

    public class Payslips
    {
        public List<Payslip> _PaySlips { get; set; }
    }

    public class PayslipObject
    {
        public Payslip PaySlip { get; set; }
    }

    public class PayRun
    {
        public Guid? PayRunID { get; set; }
        public List<Payslip> PaySlips { get; set; }
    }

    public class PayRuns
    {
        public List<PayRun> _PayRuns { get; set; }
    }

    public class PayRunObject
    {
        public PayRun PayRun { get; set; }
    }
}
