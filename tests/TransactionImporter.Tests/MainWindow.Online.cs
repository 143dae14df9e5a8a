using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using DataProcessingBlocks;
using EDI.Constant;
using Intuit.Ipp.QueryFilter;

namespace TransactionImporter.Tests
{
    /// <summary>
    /// QuickBooks Online chosen and signed in to a new company of the local store.
    /// </summary>
    internal sealed partial class MainWindow
    {
        public void ConnectOnline()
        {
            Environment.SetEnvironmentVariable("TI_QBO_STORE", Path.Combine(Path.GetTempPath(), "ti-qbo"));
            Control<RadioButton>("radioButtonQBOnline").Checked = true;
            Form.ConnectOnline("ti-" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Imports CSV text as the given online type and returns the summary shown at the end.
        /// </summary>
        public string ImportOnline(OnlineImportType type, string csv, bool overwrite = false, string extension = ".csv")
        {
            return PressImport(type, TempFile(extension, csv), overwrite);
        }

        /// <summary>
        /// Adds a record to the connected company's store.
        /// </summary>
        public T AddOnline<T>(T entity) where T : Intuit.Ipp.Data.IEntity
        {
            return new Intuit.Ipp.DataService.DataService(CommonUtilities.GetQBOServiceContext().Result).Add(entity);
        }

        /// <summary>
        /// Queries the connected company's store.
        /// </summary>
        public ReadOnlyCollection<T> QueryOnline<T>(string query)
        {
            return new QueryService<T>(CommonUtilities.GetQBOServiceContext().Result).ExecuteIdsQuery(query);
        }
    }
}
