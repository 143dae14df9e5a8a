using DataProcessingBlocks;
using DataProcessingBlocks.XeroConnection;
using Xero.NetStandard.OAuth2.Model.Accounting;

namespace TransactionImporter
{
    /// <summary>
    /// The Xero data that the main window exports.
    /// </summary>
    public enum XeroExportType
    {
        InvoiceSupplier,
        InvoiceCustomer,
        BankTransactions,
        PaySlips
    }

    /// <summary>
    /// Xero exports: the records of the chosen type are read from the connected organisation
    /// through XeroApiData and made into the export table, inside backgroundWorkerQBItemLoader
    /// like the other exports.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Export request
        /// <summary>
        /// The Xero type of an export, where Xero is chosen.
        /// </summary>
        private sealed partial class ExportRequest
        {
            public XeroExportType? XeroType;
        }
        #endregion

        #region Xero export jobs
        /// <summary>
        /// The reading and table builder of a Xero export type; the payslips are those of the
        /// payroll of the organisation's country (AU, NZ or UK; other organisations have none).
        /// </summary>
        private static ExportJob CreateXeroExportJob(XeroExportType type)
        {
            GenerateExportData data = GenerateExportData.GetInstance();
            switch (type)
            {
                case XeroExportType.InvoiceSupplier:
                case XeroExportType.InvoiceCustomer:
                    {
                        Invoices found = null;
                        return new ExportJob
                        {
                            All = () => found = XeroApiData.InvoiceList().Result,
                            Build = () => type == XeroExportType.InvoiceSupplier ? data.CreateInvoiceDataTableForXero(found._Invoices) : data.CreateInvoiceCustomerDataTableForXero(found._Invoices)
                        };
                    }
                case XeroExportType.BankTransactions:
                    {
                        BankTransactions found = null;
                        return new ExportJob { All = () => found = XeroApiData.BankTransactionsList().Result, Build = () => data.CreateBankDataTableForXero(found._BankTransactions) };
                    }
                default:
                    switch (CommonUtilities.GetInstance().CountryVersion)
                    {
                        case "AU":
                            {
                                Xero.NetStandard.OAuth2.Model.PayrollAu.Payslips found = null;
                                return new ExportJob { All = () => found = XeroApiData.PayslipsAUTransactionsList().Result, Build = () => data.CreateAUPaySlipDataTableForXero(found._Payslips) };
                            }
                        case "NZ":
                            {
                                Xero.NetStandard.OAuth2.Model.PayrollNz.PaySlips found = null;
                                return new ExportJob { All = () => found = XeroApiData.PayslipsNZTransactionsList().Result, Build = () => data.CreateNZPaySlipsDataTableForXero(found._PaySlips) };
                            }
                        case "UK":
                            {
                                Xero.NetStandard.OAuth2.Model.PayrollUk.Payslips found = null;
                                return new ExportJob { All = () => found = XeroApiData.PayslipsUKTransactionsList().Result, Build = () => data.CreateUKPayslipsDataTableForXero(found._PaySlips) };
                            }
                        default:
                            return new ExportJob();
                    }
            }
        }
        #endregion
    }
}
