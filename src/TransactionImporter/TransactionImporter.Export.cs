/*
 * Lets the user pick an export type (QuickBooks Desktop, POS, Online or Xero) and a filter, fills
 * a record collection on backgroundWorkerQBItemLoader, shows the resulting DataTable in a grid and
 * writes it out as .csv or .xlsx. The Export button reads every control into an ExportRequest on
 * the UI thread and passes it to the worker. The worker turns the request into an ExportJob, picks
 * one filling delegate with ExportJob.For, runs it, and then runs the job's Build on that same
 * collection. The type box handler builds a throwaway job from an empty request only to learn
 * which inputs to enable. m_ExportSplash is set when a run starts and cleared when it completes,
 * and the shared QBCommonUtilities.process flag is set to Continue before each run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DataProcessingBlocks;
using OfficeOpenXml;
using Streams;

namespace TransactionImporter
{
    /// <summary>
    /// The QuickBooks Desktop data that the main window exports.
    /// </summary>
    public enum QBExportType
    {
        /// <summary>
        /// The order of these members is the order shown in the export type box. InitializeExport
        /// binds the box to Enum.GetValues, which returns members by their underlying value, and
        /// here that follows declaration order. Invoice is also default(QBExportType), which the
        /// Export button puts into ExportRequest.Type when the chosen item belongs to another
        /// host's enum.
        /// </summary>
        Invoice,
        Bill,
        SalesReceipt,
        SalesOrder,
        Estimate,
        CreditMemo,
        Check,
        CreditCardCharge,
        CreditCardCredit,
        BillPaymentCheck,
        BillPaymentCreditCard,
        ReceivePayment,
        Transfer,
        Deposit,
        ItemReceipt,
        InventoryAdjustment,
        TransferInventory,
        BuildAssembly,
        TimeTracking,
        VehicleMileage,
        PurchaseOrder,
        VendorCredit,
        JournalEntry,
        /// <summary>
        /// Every type from Customer to UnitOfMeasureSet except BillingRate is built with ListJob.
        /// These types offer only the All and ModifiedDate filters, take the include-inactive
        /// choice, and have no entity variants.
        /// </summary>
        Customer,
        Vendor,
        Employee,
        Account,
        ItemInventory,
        ItemNonInventory,
        ItemService,
        ItemInventoryAssembly,
        InventorySite,
        PayrollItemWage,
        PriceLevel,
        BillingRate,
        Class,
        Vehicle,
        OtherName,
        ItemGroup,
        UnitOfMeasureSet,
        /// <summary>
        /// The two report types offer only All and TransactionDate. They also enable the report
        /// name box, whose text goes into ExportRequest.ReportType.
        /// </summary>
        GeneralSummaryReport,
        GeneralDetailReport
    }

    /// <summary>
    /// Which records of the type are exported. Names chosen in the entity box narrow every filter
    /// that the type's collection offers with entities.
    /// </summary>
    public enum QBExportFilter
    {
        /// <summary>
        /// ExportJob.For maps each value to a pair of delegates, one without names and one with
        /// names. All is also For's fallback for any value it does not list.
        /// </summary>
        All,
        TransactionDate,
        ModifiedDate,
        RefNumber,
        /// <summary>
        /// This filter uses the paid box's text (All, PaidOnly or NotPaidOnly). Among the
        /// QuickBooks Desktop types, only Invoice and Bill supply delegates for it.
        /// </summary>
        PaidStatus
    }

    /// <summary>
    /// The export part of the main window: choose the export type and its filters, export into
    /// the grid (inside backgroundWorkerQBItemLoader, with the export splash screen's progress
    /// and Quit), and save the table as .csv or .xlsx.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Export request
        /// <summary>
        /// The choices of one export, read from the controls before the worker starts.
        /// </summary>
        private sealed partial class ExportRequest
        {
            /// <summary>
            /// Read by CreateExportJob only when the XeroType, OnlineType and POSType values of the
            /// request are all empty. Otherwise the worker dispatches on those values first.
            /// </summary>
            public QBExportType Type;
            public QBExportFilter Filter;
            /// <summary>
            /// The type box handler probes with a fresh request, so it sees these Today defaults.
            /// The delegates it builds are never called, which means the defaults have no effect on
            /// the probe.
            /// </summary>
            public DateTime From = DateTime.Today;
            public DateTime To = DateTime.Today;
            public string FromRef = string.Empty;
            public string ToRef = string.Empty;
            /// <summary>
            /// This default matches the first entry of the paid status box, which InitializeExport
            /// selects at start.
            /// </summary>
            public string PaidStatus = "All";
            /// <summary>
            /// An empty list makes the worker pick the variant without names. One or more names
            /// make it pick the entity variant, for example AllEntities instead of All.
            /// </summary>
            public List<string> Entities = new List<string>();
            public bool IncludeInactive;
            /// <summary>
            /// Set from the report name box's text. The worker copies it into two static fields
            /// only when the job is a report.
            /// </summary>
            public string ReportType = string.Empty;
        }

        /// <summary>
        /// One export type's ways of filling its collection, one per filter (with and without
        /// entities; null where the collection offers none), and the builder of its table.
        /// </summary>
        private sealed class ExportJob
        {
            /// <summary>
            /// Each delegate fills the job's collection for one filter. A null delegate means the
            /// combination is not offered. The type box hides a filter only when both its plain and
            /// entity delegates are null. The worker throws when the single delegate it needs is
            /// null.
            /// </summary>
            public Func<object> All, AllEntities, TxnDate, TxnDateEntities, Modified, ModifiedEntities, RefNumber, RefNumberEntities, Paid, PaidEntities;
            /// <summary>
            /// Reads the collection that the chosen delegate filled, because both lambdas capture
            /// the same collection instance in CreateExportJob. For that reason, populate and Build
            /// must come from one job object.
            /// </summary>
            public Func<DataTable> Build;
            /// <summary>
            /// Set only by ListJob among the QuickBooks Desktop types. When it is true, the
            /// include-inactive box is enabled, and that box's state then reaches the request.
            /// </summary>
            public bool HasInactive;
            /// <summary>
            /// True only for the two report types here. It turns on the report name box and makes
            /// the worker publish ReportType before filling the collection.
            /// </summary>
            public bool IsReport;

            /// <summary>The way of filling the collection for the filter, or null.</summary>
            public Func<object> For(QBExportFilter filter, bool entities)
            {
                // For example, PaidStatus with names returns PaidEntities. For a Customer job that
                // delegate is null, because ListJob sets only All, Modified and Build.
                switch (filter)
                {
                    case QBExportFilter.TransactionDate:
                        return entities ? TxnDateEntities : TxnDate;
                    case QBExportFilter.ModifiedDate:
                        return entities ? ModifiedEntities : Modified;
                    case QBExportFilter.RefNumber:
                        return entities ? RefNumberEntities : RefNumber;
                    case QBExportFilter.PaidStatus:
                        return entities ? PaidEntities : Paid;
                    // Covers QBExportFilter.All and any value that has no case of its own.
                    default:
                        return entities ? AllEntities : All;
                }
            }
        }
        #endregion

        #region Export controls
        /// <summary>
        /// The export controls are built in code by InitializeExport, not in the designer file, so
        /// they are declared here beside their handlers.
        /// </summary>
        private GroupBox groupBoxExport;
        private ComboBox comboBoxExportType;
        private ComboBox comboBoxExportFilter;
        private DateTimePicker dateTimePickerExportFrom;
        private DateTimePicker dateTimePickerExportTo;
        private TextBox textBoxExportFromRef;
        private TextBox textBoxExportToRef;
        private ComboBox comboBoxExportPaidStatus;
        private TextBox textBoxExportEntities;
        private CheckBox checkBoxExportInactive;
        private ComboBox comboBoxExportReportType;
        private Button buttonExport;
        private DataGridView dataGridViewExport;
        private TextBox textBoxExportFileName;
        private Button buttonExportBrowse;
        private Button buttonExportSave;
        private Label labelExportStatus;
        /// <summary>
        /// Non-null only from the Export click until the worker completes. The completion handler
        /// treats a null value as "no run of ours" and returns early.
        /// </summary>
        private ExportSplashScreen m_ExportSplash;
        #endregion

        #region Building the export part
        /// <summary>
        /// Creates the export controls below the import part and hooks the export to
        /// backgroundWorkerQBItemLoader.
        /// </summary>
        private void InitializeExport()
        {
            // Placed at y 308, just below the import group box, which spans y 130 to 300.
            groupBoxExport = new GroupBox { Name = "groupBoxExport", Text = "Export", Location = new System.Drawing.Point(12, 308), Size = new System.Drawing.Size(600, 430) };
            comboBoxExportType = new ComboBox { Name = "comboBoxExportType", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(12, 22), Size = new System.Drawing.Size(200, 22) };
            comboBoxExportFilter = new ComboBox { Name = "comboBoxExportFilter", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(220, 22), Size = new System.Drawing.Size(150, 22) };
            // A DropDown rather than a DropDownList, so the user can type a report name that is
            // not in the list. The request takes the box's Text, not its SelectedItem.
            comboBoxExportReportType = new ComboBox { Name = "comboBoxExportReportType", DropDownStyle = ComboBoxStyle.DropDown, Location = new System.Drawing.Point(378, 22), Size = new System.Drawing.Size(210, 22) };
            dateTimePickerExportFrom = new DateTimePicker { Name = "dateTimePickerExportFrom", Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(12, 52), Size = new System.Drawing.Size(110, 22) };
            dateTimePickerExportTo = new DateTimePicker { Name = "dateTimePickerExportTo", Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(128, 52), Size = new System.Drawing.Size(110, 22) };
            textBoxExportFromRef = new TextBox { Name = "textBoxExportFromRef", Location = new System.Drawing.Point(246, 52), Size = new System.Drawing.Size(80, 22) };
            textBoxExportToRef = new TextBox { Name = "textBoxExportToRef", Location = new System.Drawing.Point(332, 52), Size = new System.Drawing.Size(80, 22) };
            comboBoxExportPaidStatus = new ComboBox { Name = "comboBoxExportPaidStatus", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(420, 52), Size = new System.Drawing.Size(110, 22) };
            textBoxExportEntities = new TextBox { Name = "textBoxExportEntities", Location = new System.Drawing.Point(12, 82), Size = new System.Drawing.Size(400, 22) };
            checkBoxExportInactive = new CheckBox { Name = "checkBoxExportInactive", Text = "Include inactive", Location = new System.Drawing.Point(420, 82), Size = new System.Drawing.Size(160, 22) };
            buttonExport = new Button { Name = "buttonExport", Text = "Export", Location = new System.Drawing.Point(12, 112), Size = new System.Drawing.Size(90, 28) };
            labelExportStatus = new Label { Name = "labelExportStatus", Location = new System.Drawing.Point(110, 118), Size = new System.Drawing.Size(470, 20) };
            // With AllowUserToAddRows off, the grid shows no blank new row. The row count in the
            // status line therefore matches the table.
            dataGridViewExport = new DataGridView { Name = "dataGridViewExport", Location = new System.Drawing.Point(12, 148), Size = new System.Drawing.Size(576, 234), ReadOnly = true, AllowUserToAddRows = false };
            textBoxExportFileName = new TextBox { Name = "textBoxExportFileName", Location = new System.Drawing.Point(12, 394), Size = new System.Drawing.Size(380, 22) };
            buttonExportBrowse = new Button { Name = "buttonExportBrowse", Text = "Browse...", Location = new System.Drawing.Point(398, 390), Size = new System.Drawing.Size(90, 28) };
            // Stays disabled until the worker returns a table. It is disabled again whenever a new
            // export starts.
            buttonExportSave = new Button { Name = "buttonExportSave", Text = "Save", Location = new System.Drawing.Point(498, 390), Size = new System.Drawing.Size(90, 28), Enabled = false };

            // These strings are what the collections receive as PaidStatus. The request converts
            // SelectedItem with Convert.ToString.
            comboBoxExportPaidStatus.Items.AddRange(new object[] { "All", "PaidOnly", "NotPaidOnly" });
            comboBoxExportPaidStatus.SelectedIndex = 0;
            comboBoxExportType.SelectedIndexChanged += comboBoxExportType_SelectedIndexChanged;
            buttonExport.Click += buttonExport_Click;
            buttonExportBrowse.Click += buttonExportBrowse_Click;
            buttonExportSave.Click += buttonExportSave_Click;
            // The designer only turns on progress reporting and cancellation for this worker. Its
            // three handlers are attached here, so the export works only after InitializeExport
            // has run.
            backgroundWorkerQBItemLoader.DoWork += backgroundWorkerQBItemLoader_DoWork;
            backgroundWorkerQBItemLoader.ProgressChanged += backgroundWorkerQBItemLoader_ProgressChanged;
            backgroundWorkerQBItemLoader.RunWorkerCompleted += backgroundWorkerQBItemLoader_RunWorkerCompleted;

            // All controls are added together, before the group box joins the form.
            groupBoxExport.Controls.AddRange(new Control[]
            {
                comboBoxExportType, comboBoxExportFilter, comboBoxExportReportType, dateTimePickerExportFrom, dateTimePickerExportTo,
                textBoxExportFromRef, textBoxExportToRef, comboBoxExportPaidStatus, textBoxExportEntities, checkBoxExportInactive,
                buttonExport, labelExportStatus, dataGridViewExport, textBoxExportFileName, buttonExportBrowse, buttonExportSave
            });
            Controls.Add(groupBoxExport);
            // Grows the form to fit the new group. With the sizes above, the height becomes 308 +
            // 430 + 8 = 746. The width stays as the designer set it.
            ClientSize = new System.Drawing.Size(ClientSize.Width, groupBoxExport.Bottom + 8);
            // Set last, after the handlers and every control they touch exist. Any selection
            // change that binding raises therefore finds the filter, entity, inactive and report
            // boxes already created.
            comboBoxExportType.DataSource = Enum.GetValues(typeof(QBExportType));
        }

        /// <summary>
        /// Offers the filters that the chosen type's collection has, and the entity, inactive and
        /// report-type inputs where they apply.
        /// </summary>
        private void comboBoxExportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Items from any of the four export enums are accepted. Anything else, such as a null
            // selection while the data source changes, leaves the boxes as they are.
            if (!(comboBoxExportType.SelectedItem is QBExportType) && !(comboBoxExportType.SelectedItem is POSExportType) && !(comboBoxExportType.SelectedItem is OnlineExportType) && !(comboBoxExportType.SelectedItem is XeroExportType))
            {
                return;
            }
            // The job is built from a new, empty request only to see which delegates are null.
            // None of them is called here. The Xero job takes no request at all.
            ExportJob job = comboBoxExportType.SelectedItem is XeroExportType ? CreateXeroExportJob((XeroExportType)comboBoxExportType.SelectedItem) : comboBoxExportType.SelectedItem is OnlineExportType ? CreateOnlineExportJob((OnlineExportType)comboBoxExportType.SelectedItem, new ExportRequest()) : comboBoxExportType.SelectedItem is POSExportType ? CreatePOSExportJob((POSExportType)comboBoxExportType.SelectedItem, new ExportRequest()) : CreateExportJob((QBExportType)comboBoxExportType.SelectedItem, new ExportRequest());
            // The current filter is kept so the choice survives a change of type when the new type
            // offers the same filter.
            object chosen = comboBoxExportFilter.SelectedItem;
            comboBoxExportFilter.Items.Clear();
            foreach (QBExportFilter filter in Enum.GetValues(typeof(QBExportFilter)))
            {
                // A filter is listed if either the plain or the entity variant exists. The worker
                // can still reject it later, for example ModifiedDate with names for
                // CreditCardCredit, which has Modified but no ModifiedEntities.
                if (job.For(filter, false) != null || job.For(filter, true) != null)
                {
                    comboBoxExportFilter.Items.Add(filter);
                }
            }
            // Example: with Invoice and PaidStatus selected, switching to Customer leaves only All
            // and ModifiedDate in the list. PaidStatus is no longer there, so the box falls back
            // to All.
            comboBoxExportFilter.SelectedItem = chosen != null && comboBoxExportFilter.Items.Contains(chosen) ? chosen : QBExportFilter.All;
            // Enabled when at least one filter has an entity variant. It is disabled for Transfer,
            // Deposit, TransferInventory, BuildAssembly, the ListJob types and the reports. While
            // disabled, the request gets no names.
            textBoxExportEntities.Enabled = Enum.GetValues(typeof(QBExportFilter)).Cast<QBExportFilter>().Any(f => job.For(f, true) != null);
            checkBoxExportInactive.Enabled = job.HasInactive;
            comboBoxExportReportType.Enabled = job.IsReport;
            // Emptied on every type change, so names from one report type never linger under
            // another.
            comboBoxExportReportType.Items.Clear();
            if (job.IsReport)
            {
                // Online reports take their names from m_OnlineReportNames. GeneralSummaryReport
                // lists seven summary names. Any other report type, here GeneralDetailReport,
                // lists nine detail names.
                comboBoxExportReportType.Items.AddRange(comboBoxExportType.SelectedItem is OnlineExportType ? m_OnlineReportNames : (QBExportType)comboBoxExportType.SelectedItem == QBExportType.GeneralSummaryReport
                    ? new object[] { "ProfitAndLossStandard", "BalanceSheetStandard", "SalesByCustomerSummary", "SalesByItemSummary", "SalesByRepSummary", "PurchaseByVendorSummary", "PurchaseByItemSummary" }
                    : new object[] { "TxnListByDate", "AuditTrail", "Journal", "SalesByRepDetail", "CheckDetail", "DepositDetail", "IncomeTaxDetail", "OpenPOs", "PendingSales" });
                // Preselects the first name, so ReportType is not empty unless the user clears the
                // text.
                comboBoxExportReportType.SelectedIndex = 0;
            }
        }
        #endregion

        #region Export
        private void buttonExport_Click(object sender, EventArgs e)
        {
            // A second click while the worker runs does nothing, because RunWorkerAsync on a busy
            // BackgroundWorker throws InvalidOperationException. When CheckXeroConnected returns
            // false, the click also stops here.
            if (backgroundWorkerQBItemLoader.IsBusy || comboBoxExportType.SelectedItem == null || !CheckXeroConnected())
            {
                return;
            }
            // Skipped in Xero mode. In Online mode, isOnlineConnected must be true. In every other
            // mode, including POS, CommonUtilities must hold a company file.
            if (!xeroflag && (rdbQBOnlinebutton ? !isOnlineConnected : CommonUtilities.GetInstance().CompanyFile == null))
            {
                MessageBox.Show(this, "Open a QuickBooks company file first.", MessageCodes.GetValue("ProductName"));
                return;
            }
            // All controls are read here on the UI thread, because DoWork runs on a pool thread
            // and must not touch them. For names, the text "a; b ;;c" becomes the list a, b, c:
            // empty pieces and pieces that are only spaces are dropped.
            ExportRequest request = new ExportRequest
            {
                Type = comboBoxExportType.SelectedItem is QBExportType ? (QBExportType)comboBoxExportType.SelectedItem : default(QBExportType),
                POSType = comboBoxExportType.SelectedItem as POSExportType?,
                OnlineType = comboBoxExportType.SelectedItem as OnlineExportType?,
                XeroType = comboBoxExportType.SelectedItem as XeroExportType?,
                Filter = comboBoxExportFilter.SelectedItem is QBExportFilter ? (QBExportFilter)comboBoxExportFilter.SelectedItem : QBExportFilter.All,
                From = dateTimePickerExportFrom.Value.Date,
                // The last moment of the day, so that a modified-date range takes in the whole day.
                To = dateTimePickerExportTo.Value.Date.AddDays(1).AddSeconds(-1),
                FromRef = textBoxExportFromRef.Text.Trim(),
                ToRef = textBoxExportToRef.Text.Trim(),
                PaidStatus = Convert.ToString(comboBoxExportPaidStatus.SelectedItem),
                Entities = textBoxExportEntities.Enabled
                    ? textBoxExportEntities.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0).ToList()
                    : new List<string>(),
                IncludeInactive = checkBoxExportInactive.Enabled && checkBoxExportInactive.Checked,
                ReportType = comboBoxExportReportType.Text.Trim()
            };
            // Both buttons are disabled for the run. The completion handler enables Export again
            // and enables Save only when a table came back.
            buttonExport.Enabled = false;
            buttonExportSave.Enabled = false;
            labelExportStatus.Text = "Exporting " + comboBoxExportType.SelectedItem + "...";
            // Empties the shared sb builder on the CommonUtilities instance before the run.
            CommonUtilities.GetInstance().sb.Clear();
            // Resets the shared flag. Otherwise a Quit left from an earlier run would make the
            // completion status say this run was stopped by Quit.
            QBCommonUtilities.process = "Continue";
            // The splash is shown non-modally with this form as owner, so the form keeps pumping
            // messages and the worker's progress and completion events still arrive.
            m_ExportSplash = ExportSplashScreen.GetInstance();
            m_ExportSplash.MessageToShow = "Exporting " + comboBoxExportType.SelectedItem + (xeroflag ? " from Xero..." : " from QuickBooks...");
            // Sets CancelSplash to true on the export splash before it is shown.
            m_ExportSplash.CancelSplash = true;
            m_ExportSplash.Show(this);
            // The request is passed as the worker's argument, and DoWork reads it back from
            // e.Argument.
            backgroundWorkerQBItemLoader.RunWorkerAsync(request);
        }

        private void backgroundWorkerQBItemLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            // Anything other than an ExportRequest ends the work with a null result. The
            // completion handler then reports the export as stopped.
            ExportRequest request = e.Argument as ExportRequest;
            if (request == null)
            {
                return;
            }
            // Same order of dispatch as in the type box handler: Xero, then Online, then POS, then
            // QuickBooks Desktop. This time the real request is used, so the delegates capture the
            // user's dates, reference numbers, names and inactive choice.
            ExportJob job = request.XeroType.HasValue ? CreateXeroExportJob(request.XeroType.Value) : request.OnlineType.HasValue ? CreateOnlineExportJob(request.OnlineType.Value, request) : request.POSType.HasValue ? CreatePOSExportJob(request.POSType.Value, request) : CreateExportJob(request.Type, request);
            // The entity variant is chosen only when names were given. The same filter can
            // therefore be available without names and missing with them.
            Func<object> populate = job.For(request.Filter, request.Entities.Count > 0);
            // The exception ends DoWork. The completion handler receives it as e.Error and shows
            // its message in the status label.
            if (populate == null)
            {
                // Names the first of XeroType, OnlineType and POSType that has a value, else the
                // QuickBooks Desktop type. Example: Transfer by TransactionDate gives "Exporting
                // Transfer by TransactionDate is not available."
                throw new InvalidOperationException("Exporting " + ((object)request.XeroType ?? (object)request.OnlineType ?? (object)request.POSType ?? request.Type) + " by " + request.Filter + (request.Entities.Count > 0 ? " with chosen names" : string.Empty) + " is not available.");
            }
            // The report name is stored in the static fields on QBCommonUtilities and
            // GenerateExportData before populate and Build run.
            if (job.IsReport)
            {
                QBCommonUtilities.GeneralDetailReportValue = request.ReportType;
                GenerateExportData.GeneralReportValue = request.ReportType;
            }
            // A collection comes back null when the export was cancelled; the table is built
            // from what the collection holds.
            e.Result = populate() == null ? null : job.Build();
        }

        /// <summary>
        /// Runs on the UI thread, so the splash can be updated directly. The guard skips updates
        /// after the splash has been closed or disposed.
        /// </summary>
        private void backgroundWorkerQBItemLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_ExportSplash != null && !m_ExportSplash.IsDisposed)
            {
                // Clamps the value to 0 through 100. A report of 130 shows as 100, and -5 shows as
                // 0.
                m_ExportSplash.SetExportPercentageComplete(Math.Max(0, Math.Min(100, e.ProgressPercentage)));
                // Once real progress arrives, the splash is told it is no longer in an endless
                // loop.
                m_ExportSplash.IsEndLessLoop = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns or throws.
        /// </summary>
        private void backgroundWorkerQBItemLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Without a splash from the Export click there is nothing to close, and the buttons
            // and grid are left untouched.
            if (m_ExportSplash == null)
            {
                return;
            }
            // The field is cleared right after closing, so later progress events, which check for
            // null, no longer reach the closed splash.
            m_ExportSplash.CloseExportSplash();
            m_ExportSplash = null;
            buttonExport.Enabled = true;
            // On an error the grid keeps its previous data, and Save stays disabled as the click
            // left it. The full exception text goes to the error log.
            if (e.Error != null)
            {
                labelExportStatus.Text = e.Error.Message;
                CommonUtilities.WriteErrorLog(e.Error.ToString());
                return;
            }
            // A null result means the collection came back empty-handed or the request was
            // missing. The grid is then cleared and Save stays off.
            DataTable table = e.Result as DataTable;
            dataGridViewExport.DataSource = table;
            buttonExportSave.Enabled = table != null;
            // Example: 250 rows and a shared process of Quit give "250 rows (stopped by Quit)".
            // Quit can end the filling early and still leave a partial table.
            labelExportStatus.Text = table == null
                ? "The export was stopped."
                : table.Rows.Count + " rows" + (QBCommonUtilities.process == "Quit" ? " (stopped by Quit)" : string.Empty);
        }
        #endregion

        #region Export jobs
        /// <summary>
        /// The collection, its ways of filling per filter and its table builder, for the type.
        /// </summary>
        private ExportJob CreateExportJob(QBExportType type, ExportRequest r)
        {
            // Reads the company file path when the job is created. Jobs built by the worker use
            // the file open at that moment.
            string f = CommonUtilities.GetInstance().CompanyFile;
            // The entity list is shared with the request, not copied, so the entity delegates see
            // the request's names.
            List<string> n = r.Entities;
            // The table builders come from the GenerateExportData instance.
            GenerateExportData data = GenerateExportData.GetInstance();
            switch (type)
            {
                // Each case creates one collection and closes every lambda over it, so the
                // delegate that fills it and Build read the same object.
                case QBExportType.Invoice:
                    {
                        // Invoice offers all five filters with and without names. Its entity
                        // variants pass an extra true argument.
                        QBInvoicesListCollection c = new QBInvoicesListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateInvoicesList(f), AllEntities = () => c.PopulateInvoicesListEntityFilter(f, n),
                            TxnDate = () => c.PopulateInvoicesList(f, r.From, r.To), TxnDateEntities = () => c.PopulateInvoicesList(f, r.From, r.To, n, true),
                            Modified = () => c.ModifiedPopulateInvoicesList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateInvoicesList(f, r.From, r.To, n, true),
                            RefNumber = () => c.PopulateInvoicesList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateInvoicesList(f, r.FromRef, r.ToRef, n, true),
                            Paid = () => c.PopulateInvoicesList(f, r.PaidStatus), PaidEntities = () => c.PopulateInvoicesList(f, r.PaidStatus, n, true),
                            Build = () => data.CreateInvoiceDataTable(c)
                        };
                    }
                // Bill, like Invoice, offers PaidStatus and passes the extra true argument on its
                // entity variants.
                case QBExportType.Bill:
                    {
                        QBBillListCollection c = new QBBillListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateBillList(f), AllEntities = () => c.PopulateBillListEntityFilter(f, n),
                            TxnDate = () => c.PopulateBillList(f, r.From, r.To), TxnDateEntities = () => c.PopulateBillList(f, r.From, r.To, n, true),
                            Modified = () => c.ModifiedPopulateBillList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateBillList(f, r.From, r.To, n, true),
                            RefNumber = () => c.PopulateBillList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateBillList(f, r.FromRef, r.ToRef, n, true),
                            Paid = () => c.PopulateBillList(f, r.PaidStatus), PaidEntities = () => c.PopulateBillList(f, r.PaidStatus, n, true),
                            Build = () => data.CreateBillDataTable(c)
                        };
                    }
                // From SalesReceipt through JournalEntry, most transaction types offer All,
                // TransactionDate, ModifiedDate and RefNumber, each with names. They have no
                // PaidStatus.
                case QBExportType.SalesReceipt:
                    {
                        QBSalesReceiptListCollection c = new QBSalesReceiptListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateSalesReceiptList(f), AllEntities = () => c.PopulateSalesReceiptListEntityFilter(f, n),
                            TxnDate = () => c.PopulateSalesReceiptList(f, r.From, r.To), TxnDateEntities = () => c.PopulateSalesReceiptList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateSalesReceiptList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateSalesReceiptList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateSalesReceiptList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateSalesReceiptList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateSalesReceiptDataTable(c)
                        };
                    }
                case QBExportType.SalesOrder:
                    {
                        QBSalesOrderCollection c = new QBSalesOrderCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateSalesOrderList(f), AllEntities = () => c.PopulateSalesOrderListEntityFilter(f, n),
                            TxnDate = () => c.PopulateSalesOrderList(f, r.From, r.To), TxnDateEntities = () => c.PopulateSalesOrderList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateSalesOrderList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateSalesOrderList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateSalesOrderList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateSalesOrderList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateSalesOrderDataTable(c)
                        };
                    }
                case QBExportType.Estimate:
                    {
                        QBEstimateCollection c = new QBEstimateCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateEstimateList(f), AllEntities = () => c.PopulateEstimateEntityFilter(f, n),
                            TxnDate = () => c.PopulateEstimateList(f, r.From, r.To), TxnDateEntities = () => c.PopulateEstimateList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateEstimateList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateEstimateList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateEstimateList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateEstimateList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateEstimateDataTable(c)
                        };
                    }
                case QBExportType.CreditMemo:
                    {
                        QBCreditMemoListCollection c = new QBCreditMemoListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateCreditMemoList(f), AllEntities = () => c.PopulateCreditMemoListEntityFilter(f, n),
                            TxnDate = () => c.PopulateCreditMemoList(f, r.From, r.To), TxnDateEntities = () => c.PopulateCreditMemoList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateCreditMemoList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateCreditMemoList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateCreditMemoList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateCreditMemoList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateCreditMemoDataTable(c)
                        };
                    }
                case QBExportType.Check:
                    {
                        QBCheckListCollection c = new QBCheckListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateCheckList(f), AllEntities = () => c.PopulateCheckListEntityFilter(f, n),
                            TxnDate = () => c.PopulateCheckList(f, r.From, r.To), TxnDateEntities = () => c.PopulateCheckList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateCheckList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateCheckList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateCheckList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateCheckList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateCheckDataTable(c)
                        };
                    }
                case QBExportType.CreditCardCharge:
                    {
                        QBCreditCardChargeListCollection c = new QBCreditCardChargeListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateCreditCardChargeList(f), AllEntities = () => c.PopulateCreditCardChargeListEntityFilter(f, n),
                            TxnDate = () => c.PopulateCreditCardChargeList(f, r.From, r.To), TxnDateEntities = () => c.PopulateCreditCardChargeList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateCreditCardChargeList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateCreditCardChargeList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateCreditCardChargeList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateCreditCardChargeList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateCreditCardChargeDataTable(c)
                        };
                    }
                // The ModifiedDate end is passed as a yyyy-MM-dd string, not a DateTime. This type
                // has no ModifiedEntities, so ModifiedDate with names ends in the worker's
                // exception.
                case QBExportType.CreditCardCredit:
                    {
                        QBCreditCardCreditListCollection c = new QBCreditCardCreditListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateCreditCardCreditList(f), AllEntities = () => c.PopulateCreditCardCreditEntityFilter(f, n),
                            TxnDate = () => c.PopulateCreditCardCreditList(f, r.From, r.To), TxnDateEntities = () => c.PopulateCreditCardCreditList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateCreditCardCreditList(f, r.From, r.To.ToString("yyyy-MM-dd")),
                            RefNumber = () => c.PopulateCreditCardCreditList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateCreditCardCreditList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateCreditCardCreditDataTable(c)
                        };
                    }
                // Both bill payment types below fill their collections with PopulateBillPayment
                // methods. Their tables come from CreateBillPaymentsCheckDataTable.
                case QBExportType.BillPaymentCheck:
                    {
                        QBBillPaymentCheckListCollection c = new QBBillPaymentCheckListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateBillPaymentList(f), AllEntities = () => c.PopulateBillPaymentListEntityFilter(f, n),
                            TxnDate = () => c.PopulateBillPaymentList(f, r.From, r.To), TxnDateEntities = () => c.PopulateBillPaymentList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateBillPaymentList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateBillPaymentList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateBillPaymentList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateBillPaymentList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateBillPaymentsCheckDataTable(c)
                        };
                    }
                case QBExportType.BillPaymentCreditCard:
                    {
                        QBBillPaymentCreditCardCollection c = new QBBillPaymentCreditCardCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateBillPaymentCreditCard(f), AllEntities = () => c.PopulateBillPaymentCreditCardEntityFilter(f, n),
                            TxnDate = () => c.PopulateBillPaymentCreditCard(f, r.From, r.To), TxnDateEntities = () => c.PopulateBillPaymentCreditCard(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateBillPaymentCreditCard(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateBillPaymentCreditCard(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateBillPaymentCreditCard(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateBillPaymentCreditCard(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateBillPaymentsCheckDataTable(c)
                        };
                    }
                case QBExportType.ReceivePayment:
                    {
                        QBReceivedPaymentsListCollection c = new QBReceivedPaymentsListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateReceivedPaymentsList(f), AllEntities = () => c.PopulateReceivedPaymentsListEntityFilter(f, n),
                            TxnDate = () => c.PopulateReceivedPaymentsList(f, r.From, r.To), TxnDateEntities = () => c.PopulateReceivedPaymentsList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateReceivedPaymentsList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateReceivedPaymentsList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateReceivedPaymentsList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateReceivedPaymentsList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateReceivePaymentsDataTable(c)
                        };
                    }
                // Only All and ModifiedDate are offered, both without names. ModifiedDate passes
                // the range to populateTransferEntryList.
                case QBExportType.Transfer:
                    {
                        QBBankTransferCollection c = new QBBankTransferCollection();
                        return new ExportJob
                        {
                            All = () => c.populateTransferEntryList(f),
                            Modified = () => c.populateTransferEntryList(f, r.From, r.To),
                            Build = () => data.CreateTransferEntryDataTable(c)
                        };
                    }
                // No RefNumber filter and no entity variants. The ModifiedDate end is passed as a
                // yyyy-MM-dd string.
                case QBExportType.Deposit:
                    {
                        QBDepositListCollection c = new QBDepositListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateDepositList(f),
                            TxnDate = () => c.PopulateDepositList(f, r.From, r.To),
                            Modified = () => c.ModifiedPopulateDepositList(f, r.From, r.To.ToString("yyyy-MM-dd")),
                            Build = () => data.CreateDepositDataTable(c)
                        };
                    }
                // The entity variants pass an extra true argument, and both ModifiedDate delegates
                // pass the end as a yyyy-MM-dd string.
                case QBExportType.ItemReceipt:
                    {
                        QBItemReceiptListCollection c = new QBItemReceiptListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateItemReceiptList(f), AllEntities = () => c.PopulateItemReceiptListEntityFilter(f, n),
                            TxnDate = () => c.PopulateItemReceiptList(f, r.From, r.To), TxnDateEntities = () => c.PopulateItemReceiptList(f, r.From, r.To, n, true),
                            Modified = () => c.ModifiedPopulateItemReceiptList(f, r.From, r.To.ToString("yyyy-MM-dd")), ModifiedEntities = () => c.ModifiedPopulateItemReceiptList(f, r.From, r.To.ToString("yyyy-MM-dd"), n, true),
                            RefNumber = () => c.PopulateItemReceiptList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateItemReceiptList(f, r.FromRef, r.ToRef, n, true),
                            Build = () => data.CreateItemReceiptDataTable(c)
                        };
                    }
                // ModifiedDate passes the end as a yyyy-MM-dd string and has no entity variant.
                case QBExportType.InventoryAdjustment:
                    {
                        QBInventoryAdjustmentListCollection c = new QBInventoryAdjustmentListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateInventoryAdjustmentList(f), AllEntities = () => c.PopulateInventoryAdjustmentEntityFilter(f, n),
                            TxnDate = () => c.PopulateInventoryAdjustmentList(f, r.From, r.To), TxnDateEntities = () => c.PopulateInventoryAdjustmentList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateInventoryAdjustmentList(f, r.From, r.To.ToString("yyyy-MM-dd")),
                            RefNumber = () => c.PopulateInventoryAdjustmentList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateInventoryAdjustmentList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateInventoryAdjustmentDataTable(c)
                        };
                    }
                // Four filters, none with names. The entity box is therefore disabled for this
                // type.
                case QBExportType.TransferInventory:
                    {
                        QBTransferInventoryListCollection c = new QBTransferInventoryListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateTransferInventoryList(f),
                            TxnDate = () => c.PopulateTransferInventoryList(f, r.From, r.To),
                            Modified = () => c.ModifiedPopulateTransferInventoryList(f, r.From, r.To.ToString("yyyy-MM-dd")),
                            RefNumber = () => c.PopulateTransferInventoryList(f, r.FromRef, r.ToRef),
                            Build = () => data.CreateTransferInventoryDataTable(c)
                        };
                    }
                // TransactionDate passes a DateTime end and false. ModifiedDate calls the same
                // method name with a yyyy-MM-dd end string and false.
                case QBExportType.BuildAssembly:
                    {
                        QBBuildAssemblylListCollection c = new QBBuildAssemblylListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateBuildAssemblyList(f),
                            TxnDate = () => c.PopulateBuildAssemblyList(f, r.From, r.To, false),
                            Modified = () => c.PopulateBuildAssemblyList(f, r.From, r.To.ToString("yyyy-MM-dd"), false),
                            RefNumber = () => c.PopulateBuildAssemblyList(f, r.FromRef, r.ToRef),
                            Build = () => data.CreateBuildAssemblyDataTable(c)
                        };
                    }
                // No RefNumber filter. The method names here start with a lower-case p.
                case QBExportType.TimeTracking:
                    {
                        QBTimeEntryListCollection c = new QBTimeEntryListCollection();
                        return new ExportJob
                        {
                            All = () => c.populateTimeEntryList(f), AllEntities = () => c.populateTimeEntryListEntityFilter(f, n),
                            TxnDate = () => c.populateTimeEntryList(f, r.From, r.To), TxnDateEntities = () => c.populateTimeEntryList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedpopulateTimeEntryList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedpopulateTimeEntryList(f, r.From, r.To, n),
                            Build = () => data.CreateTimeEntryDataTable(c)
                        };
                    }
                // No RefNumber filter. All calls PopulateVehiclemileageList, spelled differently
                // from the date-filtered PopulateVehicleMileageList.
                case QBExportType.VehicleMileage:
                    {
                        QBVehicleMileageListCollection c = new QBVehicleMileageListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateVehiclemileageList(f), AllEntities = () => c.PopulateVehicleMileageListEntityFilter(f, n),
                            TxnDate = () => c.PopulateVehicleMileageList(f, r.From, r.To), TxnDateEntities = () => c.PopulateVehicleMileageList(f, r.From, r.To, n, true),
                            Modified = () => c.ModifiedPopulateVehicleMileageList(f, r.From, r.To.ToString("yyyy-MM-dd")), ModifiedEntities = () => c.ModifiedPopulateVehicleMileageList(f, r.From, r.To.ToString("yyyy-MM-dd"), n, true),
                            Build = () => data.CreateVehicleMileageDataTable(c)
                        };
                    }
                case QBExportType.PurchaseOrder:
                    {
                        QBPurchaseOrderCollection c = new QBPurchaseOrderCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulatePurchaseOrderList(f), AllEntities = () => c.PopulatePurchaseOrderListEntityFilter(f, n),
                            TxnDate = () => c.PopulatePurchaseOrderList(f, r.From, r.To), TxnDateEntities = () => c.PopulatePurchaseOrderList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulatePurchaseOrderList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulatePurchaseOrderList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulatePurchaseOrderList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulatePurchaseOrderList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreatePurchaseOrderDataTable(c)
                        };
                    }
                case QBExportType.VendorCredit:
                    {
                        QBVendorCreditListCollection c = new QBVendorCreditListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateVendorCreditList(f), AllEntities = () => c.PopulateVendorCreditListEntityFilter(f, n),
                            TxnDate = () => c.PopulateVendorCreditList(f, r.From, r.To), TxnDateEntities = () => c.PopulateVendorCreditList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateVendorCreditList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateVendorCreditList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateVendorCreditList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateVendorCreditList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateVendorCreditDataTable(c)
                        };
                    }
                case QBExportType.JournalEntry:
                    {
                        QBJournalEntryListCollection c = new QBJournalEntryListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateJournalEntryList(f), AllEntities = () => c.PopulateJournalEntryListEntityFilter(f, n),
                            TxnDate = () => c.PopulateJournalEntryList(f, r.From, r.To), TxnDateEntities = () => c.PopulateJournalEntryList(f, r.From, r.To, n),
                            Modified = () => c.ModifiedPopulateJournalEntryList(f, r.From, r.To), ModifiedEntities = () => c.ModifiedPopulateJournalEntryList(f, r.From, r.To, n),
                            RefNumber = () => c.PopulateJournalEntryList(f, r.FromRef, r.ToRef), RefNumberEntities = () => c.PopulateJournalEntryList(f, r.FromRef, r.ToRef, n),
                            Build = () => data.CreateJournalEntryDataTable(c)
                        };
                    }
                // List types pass IncludeInactive to both the plain fill and the modified-range
                // fill. The value is true only when the box was enabled and checked.
                case QBExportType.Customer:
                    {
                        QBCustomerListCollection c = new QBCustomerListCollection();
                        return ListJob(() => c.PopulateCustomerList(f, r.IncludeInactive), () => c.PopulateCustomerList(f, r.From, r.To, r.IncludeInactive), () => data.CreateCustomerDataTable(c));
                    }
                case QBExportType.Vendor:
                    {
                        QBVendorListCollection c = new QBVendorListCollection();
                        return ListJob(() => c.PopulateVendorList(f, r.IncludeInactive), () => c.PopulateVendorList(f, r.From, r.To, r.IncludeInactive), () => data.CreateVendorDataTable(c));
                    }
                case QBExportType.Employee:
                    {
                        QBEmployeeListCollection c = new QBEmployeeListCollection();
                        return ListJob(() => c.PopulateEmployeeList(f, r.IncludeInactive), () => c.PopulateEmployeeList(f, r.From, r.To, r.IncludeInactive), () => data.CreateEmployeeDataTable(c));
                    }
                case QBExportType.Account:
                    {
                        QBAccountListCollection c = new QBAccountListCollection();
                        return ListJob(() => c.PopulateAccountList(f, r.IncludeInactive), () => c.PopulateAccountList(f, r.From, r.To, r.IncludeInactive), () => data.CreateAccountDataTable(c));
                    }
                case QBExportType.ItemInventory:
                    {
                        QBItemListCollection c = new QBItemListCollection();
                        return ListJob(() => c.PopulateItemList(f, r.IncludeInactive), () => c.PopulateItemList(f, r.From, r.To, r.IncludeInactive), () => data.CreateItemDataTable(c));
                    }
                case QBExportType.ItemNonInventory:
                    {
                        QBNonInventoryItemListCollection c = new QBNonInventoryItemListCollection();
                        return ListJob(() => c.PopulateNonInventoryItemList(f, r.IncludeInactive), () => c.PopulateNonInventoryItemList(f, r.From, r.To, r.IncludeInactive), () => data.CreateNonInventoryItemDataTable(c));
                    }
                case QBExportType.ItemService:
                    {
                        QBItemServiceListCollection c = new QBItemServiceListCollection();
                        return ListJob(() => c.PopulateItemServiceList(f, r.IncludeInactive), () => c.PopulateItemServiceList(f, r.From, r.To, r.IncludeInactive), () => data.CreateItemServiceDataTable(c));
                    }
                case QBExportType.ItemInventoryAssembly:
                    {
                        QBItemInventoryAssemblyCollection c = new QBItemInventoryAssemblyCollection();
                        return ListJob(() => c.PopulateInventoryAssemblyItemList(f, r.IncludeInactive), () => c.PopulateInventoryAssemblyItemList(f, r.From, r.To, r.IncludeInactive), () => data.CreateInventoryAssemblyItemDataTable(c));
                    }
                case QBExportType.InventorySite:
                    {
                        QBInventorySiteListCollection c = new QBInventorySiteListCollection();
                        return ListJob(() => c.PopulateInventorySiteList(f, r.IncludeInactive), () => c.PopulateInventorySiteList(f, r.From, r.To, r.IncludeInactive), () => data.CreateInventorySiteDataTable(c));
                    }
                case QBExportType.PayrollItemWage:
                    {
                        QBPayrollItemWageListCollection c = new QBPayrollItemWageListCollection();
                        return ListJob(() => c.PopulatePayrollItemWageList(f, r.IncludeInactive), () => c.PopulatePayrollItemWageList(f, r.From, r.To, r.IncludeInactive), () => data.CreatePayrollItemWageDataTable(c));
                    }
                case QBExportType.PriceLevel:
                    {
                        PriceLevelListCollection c = new PriceLevelListCollection();
                        return ListJob(() => c.PopulatePriceLevelList(f, r.IncludeInactive), () => c.PopulatePriceLevelList(f, r.From, r.To, r.IncludeInactive), () => data.CreatePriceLevelDataTable(c));
                    }
                // BillingRate is built by hand rather than with ListJob, so it has entity variants
                // and no inactive choice. Its ModifiedDate calls PopulateBillingRateList with the
                // range.
                case QBExportType.BillingRate:
                    {
                        QBBillingRateListCollection c = new QBBillingRateListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateBillingRateList(f), AllEntities = () => c.PopulateBillingRateEntityFilter(f, n),
                            Modified = () => c.PopulateBillingRateList(f, r.From, r.To), ModifiedEntities = () => c.PopulateBillingRateList(f, r.From, r.To, n),
                            Build = () => data.CreateBillingRateDataTable(c)
                        };
                    }
                case QBExportType.Class:
                    {
                        QBClassListCollection c = new QBClassListCollection();
                        return ListJob(() => c.PopulateClassList(f, r.IncludeInactive), () => c.PopulateClassList(f, r.From, r.To, r.IncludeInactive), () => data.CreateClassListDataTable(c));
                    }
                case QBExportType.Vehicle:
                    {
                        QBVehicleListCollection c = new QBVehicleListCollection();
                        return ListJob(() => c.PopulateVehicleList(f, r.IncludeInactive), () => c.PopulateVehicleList(f, r.From, r.To, r.IncludeInactive), () => data.CreateVehicleListDataTable(c));
                    }
                case QBExportType.OtherName:
                    {
                        QBOtherListCollection c = new QBOtherListCollection();
                        return ListJob(() => c.PopulateOtherList(f, r.IncludeInactive), () => c.PopulateOtherList(f, r.From, r.To, r.IncludeInactive), () => data.CreateOtherDataTable(c));
                    }
                case QBExportType.ItemGroup:
                    {
                        QBItemGroupListCollection c = new QBItemGroupListCollection();
                        return ListJob(() => c.PopulateItemGroupList(f, r.IncludeInactive), () => c.PopulateItemGroupList(f, r.From, r.To, r.IncludeInactive), () => data.CreateItemGroupDataTable(c));
                    }
                case QBExportType.UnitOfMeasureSet:
                    {
                        QBUnitOfMeasureListCollection c = new QBUnitOfMeasureListCollection();
                        return ListJob(() => c.PopulateUnitOfMeasureList(f, r.IncludeInactive), () => c.PopulateUnitOfMeasureList(f, r.From, r.To, r.IncludeInactive), () => data.CreateUnitOfMeasureDataTable(c));
                    }
                // A report fills All or TransactionDate only. IsReport makes the worker store the
                // report name first.
                case QBExportType.GeneralSummaryReport:
                    {
                        GeneralSummaryReportCollection c = new GeneralSummaryReportCollection();
                        return new ExportJob
                        {
                            IsReport = true,
                            All = () => c.PopulateGeneralSummaryReportList(f),
                            TxnDate = () => c.PopulateGeneralSummaryReportList(f, r.From, r.To),
                            Build = () => data.CreateGeneralSummaryReportDataTable(c)
                        };
                    }
                // Reached only by GeneralDetailReport among the named members, since every other
                // member has its own case.
                default:
                    {
                        GeneralDetailReportCollection c = new GeneralDetailReportCollection();
                        return new ExportJob
                        {
                            IsReport = true,
                            All = () => c.PopulateGeneralDetailReportList(f),
                            TxnDate = () => c.PopulateGeneralDetailReportList(f, r.From, r.To),
                            Build = () => data.CreateGeneralDetailReportDataTable(c)
                        };
                    }
            }
        }

        /// <summary>
        /// A list's job: all records or those modified in the period, active only unless
        /// inactive ones are asked for.
        /// </summary>
        private static ExportJob ListJob(Func<object> all, Func<object> modified, Func<DataTable> build)
        {
            // Only All and Modified are set, so For returns null for TransactionDate, RefNumber,
            // PaidStatus and every entity variant. The type box lists All and ModifiedDate for
            // these types and disables the entity box.
            return new ExportJob { HasInactive = true, All = all, Modified = modified, Build = build };
        }
        #endregion

        #region Save
        private void buttonExportBrowse_Click(object sender, EventArgs e)
        {
            // The filter index only chooses what the dialog lists. The save handler decides the
            // format from the file name's extension.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Comma-separated values (*.csv)|*.csv|Excel workbook (*.xlsx)|*.xlsx" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The chosen path goes into the text box, and the user can still edit it
                    // before saving.
                    textBoxExportFileName.Text = dialog.FileName;
                }
            }
        }

        private void buttonExportSave_Click(object sender, EventArgs e)
        {
            // Saves the table currently bound to the grid, which is the last successful export.
            DataTable table = dataGridViewExport.DataSource as DataTable;
            string fileName = textBoxExportFileName.Text.Trim();
            // Nothing happens without a table or a file name. A name of only spaces counts as
            // empty after Trim.
            if (table == null || fileName.Length == 0)
            {
                return;
            }
            // Only an extension of .xlsx, in any case, writes a workbook. Any other name,
            // including one with no extension, is written as comma-separated values.
            if (string.Equals(Path.GetExtension(fileName), ".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                SaveExcelFile(table, fileName);
            }
            else
            {
                SaveCsvFile(table, fileName);
            }
            // The row count comes from the same table that was written.
            labelExportStatus.Text = table.Rows.Count + " rows saved to " + fileName;
        }

        /// <summary>
        /// Writes the table as comma-separated values: a line of column names, then one line per
        /// row, with fields quoted where they hold a comma, a quote or a line break.
        /// </summary>
        public static void SaveCsvFile(DataTable table, string fileName)
        {
            // Null and DBNull become empty fields. Other values pass through Convert.ToString, so
            // numbers and dates follow the current culture. Example: He said "hi", ok becomes "He
            // said ""hi"", ok" because it holds a comma and quotes.
            Func<object, string> field = value =>
            {
                string text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value);
                return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
            };
            // The whole file is built in memory before it is written once.
            StringBuilder text = new StringBuilder();
            // Column names get the same quoting as values, so a header containing a comma stays
            // one field.
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => field(c.ColumnName))));
            foreach (DataRow row in table.Rows)
            {
                // ItemArray holds the values in column order, so each line lines up with the
                // header.
                text.AppendLine(string.Join(",", row.ItemArray.Select(field)));
            }
            // new UTF8Encoding(false) writes no byte-order mark. WriteAllText replaces any
            // existing file, and line ends come from AppendLine's Environment.NewLine.
            File.WriteAllText(fileName, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// Writes the table as an Excel workbook with one sheet named after the table, the column
        /// names in the first row.
        /// </summary>
        public static void SaveExcelFile(DataTable table, string fileName)
        {
            // The using block disposes the package once it has been saved.
            using (ExcelPackage package = new ExcelPackage())
            {
                // A table with no name gets a sheet called Export.
                string sheetName = string.IsNullOrEmpty(table.TableName) ? "Export" : table.TableName;
                // Excel allows sheet names of at most 31 characters. A 40-character table name
                // keeps its first 31.
                ExcelWorksheet sheet = package.Workbook.Worksheets.Add(sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName);
                // Passing true prints the column names in row 1, with the data starting in row 2.
                sheet.Cells["A1"].LoadFromDataTable(table, true);
                // Any existing file at the path is deleted before SaveAs writes the new workbook.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                package.SaveAs(new FileInfo(fileName));
            }
        }
        #endregion
    }
}
