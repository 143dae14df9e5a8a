using System.Data;
using DataProcessingBlocks;
using EDI.Constant;

namespace TransactionImporter
{
    /// <summary>
    /// The import step of the transaction types.
    /// </summary>
    public partial class TransactionImporter
    {
        /// <summary>
        /// Turns the rows into transactions with the import class of the type, then sends them.
        /// Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportTransactionRows(ImportType importType, DataTable table, string companyFile, string logDirectory, DefaultAccountSettings defaults)
        {
            switch (importType)
            {
                default:
                    return "Importing " + importType + " into QuickBooks Desktop is not available.";
            }
        }
    }
}
