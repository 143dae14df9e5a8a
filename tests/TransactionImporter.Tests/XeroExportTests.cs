/*
 * Exports Xero invoices, bank transactions and pay slips into a DataTable on the main window,
 * after first sending records or connecting a payroll source. Each case then checks chosen columns
 * row by row. The invoice and bank cases also save the table as a CSV file in the temp folder and
 * look for the contact in its text. A last test checks that the list of export types follows the
 * chosen host.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EDI.Constant;
using Xunit;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// Xero exports from the main window, over records sent to the connected organisation.
    /// </summary>
    public class XeroExportTests
    {
        [Theory]
        [InlineData(XeroExportType.InvoiceSupplier, "Type;Contact Name;LineItemsDescription;LineItemsLineAmount;Total;Date", "ACCPAY Bolt Co Steel 10 10 07-03-2026")]
        [InlineData(XeroExportType.InvoiceCustomer, "Type;Contact Name;LineItemsDescription;LineItemsLineAmount;Total;Date", "ACCREC Acme Ltd Bolts 7 11 07-03-2026|ACCREC Acme Ltd Nuts 4 11 07-03-2026")]
        [InlineData(XeroExportType.BankTransactions, "Type;Contact Name;Bank Account Code;LineItemsDescription;Total;Date", "RECEIVE Acme Ltd 090 Takings 40 07-03-2026")]
        public void ExportShowsTheXeroRecordsAndSavesThem(XeroExportType type, string columns, string expected)
        {
            using (MainWindow window = new MainWindow())
            {
                window.ConnectXero();
                // Bank exports need a sent bank transaction. Both invoice types import both
                // invoices, and each expected result lists only rows of its own type.
                if (type == XeroExportType.BankTransactions)
                {
                    Assert.True(window.SendXeroBank("090", 40m));
                }
                else
                {
                    Assert.StartsWith("1 added", window.ImportXero(XeroImportType.InvoiceSupplier, "InvoiceNumber,ContactName,LineItemsDescription,LineItemsUnitAmount,Date\nB-1,Bolt Co,Steel,10,2026-03-07\n"));
                    Assert.StartsWith("1 added", window.ImportXero(XeroImportType.InvoiceCustomer, "InvoiceNumber,ContactName,LineItemsDescription,LineItemsQuantity,LineItemsUnitAmount,Date\nI-1,Acme Ltd,Bolts,2,3.5,2026-03-07\nI-1,Acme Ltd,Nuts,1,4,2026-03-07\n"));
                }
                DataTable table = window.Export(type);
                Assert.True(table != null, window.ExportStatus);
                string[] names = columns.Split(';');
                // Each row's named columns are joined with spaces, and rows with |. The customer
                // invoice gives one row per line, each repeating the invoice Total of 7 + 4 = 11,
                // and the date is expected in day-month-year form.
                Assert.Equal(expected, string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", names.Select(c => r[c])))));
                string file = Path.Combine(Path.GetTempPath(), "ti-" + Guid.NewGuid().ToString("N") + ".csv");
                window.SaveExport(file);
                // Split(' ')[1] takes the first word of the contact name, such as Bolt or Acme,
                // which must appear in the saved file.
                Assert.Contains(expected.Split('|')[0].Split(' ')[1], File.ReadAllText(file));
            }
        }

        [Theory]
        [InlineData("AU", "Payslip", "Payslips", "PayslipID", "EmployeeName;Tax;NetPay;RatePerUnit;NumberOfUnits;LeaveRatePerUnit;TimesheetNumberOfUnits", "Ann Lee 200 800 25 40 30 4")]
        [InlineData("NZ", "PaySlip", "PaySlips", "PaySlipID", "EmployeeName;TotalPay;EarningdisplayName;Earningamount;TimesheetEarningdisplayName;TimesheetEarningamount", "Ann Lee 800 Ordinary 1000 Overtime 150")]
        [InlineData("UK", "Payslip", "PaySlips", "PaySlipID", "EmployeeName;TotalPay;EarningdisplayName;Earningamount;TimesheetEarningdisplayName;TimesheetEarningamount", "Ann Lee 800 Ordinary 1000 Overtime 150")]
        public void PaySlipsOfThePayRunsExportInTheLayoutOfTheOrganisationsCountry(string version, string record, string list, string idName, string columns, string expected)
        {
            using (MainWindow window = new MainWindow())
            {
                // The same payslip ID appears in the pay run's list and on the payslip record,
                // which ties the two together.
                string payslip = Guid.NewGuid().ToString();
                // The JSON key names vary with the version (Payslip or PaySlip, Payslips or
                // PaySlips, PayslipID or PaySlipID), so each case passes in its own record, list
                // and ID names.
                window.ConnectXeroPayroll(version, "{ \"PayRun\": [ { \"PayRunID\": \"" + Guid.NewGuid() + "\", \"" + list + "\": [ { \"" + idName + "\": \"" + payslip + "\" } ] } ], "
                    + "\"" + record + "\": [ { \"" + idName + "\": \"" + payslip + "\", \"FirstName\": \"Ann\", \"LastName\": \"Lee\", \"Tax\": 200, \"NetPay\": 800, \"TotalPay\": 800, "
                    + "\"EarningsLines\": [ { \"DisplayName\": \"Ordinary\", \"RatePerUnit\": 25, \"NumberOfUnits\": 40, \"Amount\": 1000 } ], "
                    + "\"LeaveEarningsLines\": [ { \"RatePerUnit\": 30, \"NumberOfUnits\": 8 } ], "
                    + "\"TimesheetEarningsLines\": [ { \"DisplayName\": \"Overtime\", \"RatePerUnit\": 37.5, \"NumberOfUnits\": 4, \"Amount\": 150 } ] } ] }");
                DataTable table = window.Export(XeroExportType.PaySlips);
                Assert.True(table != null, window.ExportStatus);
                // In the AU layout, the earnings line gives RatePerUnit 25 and NumberOfUnits 40,
                // the leave line gives a rate of 30, and the timesheet line gives 4 units. NZ and
                // UK instead show the display name and amount of the earnings and timesheet lines:
                // Ordinary 1000 and Overtime 150.
                Assert.Equal(expected, string.Join("|", table.Rows.Cast<DataRow>().Select(r => string.Join(" ", columns.Split(';').Select(c => r[c])))));
            }
        }

        [Fact]
        public void ExportTypesFollowTheHostAndMYOBOffersNone()
        {
            using (MainWindow window = new MainWindow())
            {
                ComboBox types = window.Control<ComboBox>("comboBoxExportType");
                window.Control<RadioButton>("radioButtonXero").Checked = true;
                // With Xero chosen, every XeroExportType value is expected in the combo box in
                // enum order; selecting radioButtonMYOB must leave it empty.
                Assert.Equal(Enum.GetValues(typeof(XeroExportType)).Cast<object>(), types.Items.Cast<object>());
                window.Control<RadioButton>("radioButtonMYOB").Checked = true;
                Assert.Empty(types.Items);
            }
        }
    }
}
