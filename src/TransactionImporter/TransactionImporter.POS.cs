/*
 * Connects the importer to QuickBooks Point of Sale and moves data in both directions. One
 * CommonUtilities instance is shared by every call and holds the request processor, company file,
 * session ticket and qbposXML version. OpenPOSCompanyFile has to run first: it creates the
 * processor, records the company file and starts the session that BeginPOSSession replaces at each
 * import. ImportPOSRows hands the table to the import class of the chosen type and passes the
 * resulting entries to SendPOSEntries, which sends each one, or updates price discounts that
 * FindPOSTxnID finds when overwrite is set. CreatePOSExportJob wires a Point of Sale collection to
 * the fill and table-building delegates of an ExportJob.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DataProcessingBlocks;
using EDI.Constant;
using POSDataProcessingImportClass;
using QBPOSStreams;

namespace TransactionImporter
{
    /// <summary>
    /// The QuickBooks Point of Sale data that the main window exports.
    /// </summary>
    public enum POSExportType
    {
        /// <summary>
        /// Enum.GetValues lists members in value order, which here is declaration order, so this is
        /// the order in which the export list offers them.
        /// </summary>
        Customer,
        Department,
        Employee,
        InventoryCostAdjustment,
        InventoryQtyAdjustment,
        ItemInventory,
        PriceAdjustment,
        PriceDiscount,
        PurchaseOrder,
        SalesOrder,
        SalesReceipt,
        TimeEntry,
        Voucher
    }

    /// <summary>
    /// QuickBooks Point of Sale: opening a company file and importing rows into it.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Delegates
        /// <summary>
        /// The entry fills statusMessage and requestText through ref. SendPOSEntries puts
        /// statusMessage into the failure line when the call returns false. rowcount is the 1-based
        /// number of the record.
        /// </summary>
        private delegate bool SendPOSEntry<T>(T entry, ref string statusMessage, ref string requestText, int rowcount);
        /// <summary>
        /// Takes the same arguments as SendPOSEntry plus the TxnID that FindPOSTxnID found, which
        /// the entry changes instead of adding a new record.
        /// </summary>
        private delegate bool UpdatePOSEntry<T>(T entry, ref string statusMessage, ref string requestText, int rowcount, string txnID);
        #endregion

        #region Connect
        #region Export request
        /// <summary>
        /// The Point of Sale type of an export, where Point of Sale is chosen.
        /// </summary>
        private sealed partial class ExportRequest
        {
            /// <summary>
            /// It is nullable so a request for another host can leave it unset.
            /// </summary>
            public POSExportType? POSType;
        }
        #endregion

        /// <summary>
        /// Offers the import and export types of the chosen host: XeroImportType (XeroExportType) with
        /// Xero chosen, POSImportType with Point of Sale, OnlineImportType with QuickBooks Online, else
        /// ImportType.
        /// </summary>
        private void ChooseImportTypesOfHost()
        {
            // The chain is checked in order: Xero wins over both radio buttons, and Point of Sale
            // wins over QuickBooks Online. With none of them set, the desktop ImportType is used.
            Type types = xeroflag ? typeof(XeroImportType) : rdbQBPOSbutton ? typeof(POSImportType) : rdbQBOnlinebutton ? typeof(OnlineImportType) : typeof(ImportType);
            // The element type of the array already bound is compared with the wanted enum type.
            // On a match both lists are left as they are, with their current selections. The
            // export list is only rebound together with the import list.
            if (comboBoxImportType.DataSource is Array && ((Array)comboBoxImportType.DataSource).GetType().GetElementType() == types)
            {
                return;
            }
            comboBoxImportType.DataSource = Enum.GetValues(types);
            if (comboBoxExportType != null)
            {
                // Export types follow the same host order as the import types, with QBExportType
                // as the desktop choice.
                comboBoxExportType.DataSource = Enum.GetValues(xeroflag ? typeof(XeroExportType) : rdbQBPOSbutton ? typeof(POSExportType) : rdbQBOnlinebutton ? typeof(OnlineExportType) : typeof(QBExportType));
            }
        }

        /// <summary>
        /// Opens a QuickBooks Point of Sale company file: a session through the Point of Sale
        /// request processor whose ticket every POS request uses, written for qbposXML 3.0.
        /// </summary>
        public void OpenPOSCompanyFile(string companyFile)
        {
            // The processor is created only once and kept in the shared instance, so later opens
            // reuse it until ClosePOSSession clears it.
            CommonUtilities common = CommonUtilities.GetInstance();
            if (common.QBPOSRequestProcessor == null)
            {
                common.QBPOSRequestProcessor = new Interop.QBPOSXMLRPLib.RequestProcessor();
            }
            // CompanyFile must be set before BeginPOSSession, which opens its session on
            // common.CompanyFile.
            common.CompanyFile = companyFile;
            BeginPOSSession();
            // Set after the session starts. FindPOSTxnID writes this value into the qbposxml
            // header of each query it sends.
            common.SuportedVersion = "3.0";
            labelCompanyFile.Text = companyFile;
        }

        /// <summary>
        /// Starts a new session on the open Point of Sale company file for the entries to send
        /// with; the export helpers end the window's session and keep their own.
        /// </summary>
        private static void BeginPOSSession()
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            // The session on the current ticket is ended first, so each call leaves one session
            // open, under the new ticket.
            common.QBPOSRequestProcessor.EndSession(common.QBSessionTicket);
            common.QBSessionTicket = common.QBPOSRequestProcessor.BeginSession(common.CompanyFile);
            // ticketvalue mirrors QBSessionTicket, so both fields hold the new ticket.
            common.ticketvalue = common.QBSessionTicket;
        }

        /// <summary>
        /// Ends the Point of Sale session when the window closes.
        /// </summary>
        private void ClosePOSSession()
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            if (common.QBPOSRequestProcessor != null)
            {
                // Nulling the processor makes a later OpenPOSCompanyFile create a new one. The
                // whole step is skipped when no processor was ever created.
                common.QBPOSRequestProcessor.EndSession(common.QBSessionTicket);
                common.QBPOSRequestProcessor = null;
            }
        }
        #endregion

        #region Import
        /// <summary>
        /// Turns the rows into Point of Sale records with the import class of the type, then
        /// adds them. Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportPOSRows(POSImportType importType, DataTable table)
        {
            // Both values are read once from the shared instance. logDirectory goes by ref into
            // the import class, which can therefore replace the path.
            string logDirectory = CommonUtilities.GetInstance().logDirectoryPath;
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            // Each import gets a fresh session, and every entry and every FindPOSTxnID query sends
            // with the ticket set here.
            BeginPOSSession();
            switch (importType)
            {
                case POSImportType.CustomFieldList:
                    // Each case passes the import class's entries, a label for failure lines and
                    // the send delegate. For custom fields the overwrite choice picks
                    // DataExtValueToQuickBooks or DataExtAddToQuickBooks inside the send delegate.
                    // Because no find delegate is given, every success counts as added.
                    return SendPOSEntries(ImportPOSDataExtClass.GetInstance().ImportPOSDataExt(companyFile, table, ref logDirectory),
                        entry => entry.DataExtName + " of " + entry.ListDataExtType,
                        (POSDataExtQBEntry entry, ref string status, ref string request, int row) => rdbuttonoverwrite ? entry.DataExtValueToQuickBooks(ref status, ref request, row) : entry.DataExtAddToQuickBooks(ref status, ref request, row));
                case POSImportType.Employee:
                    return SendPOSEntries(ImportPOSEmployeeClass.GetInstance().ImportPOSEmployeeData(companyFile, table, ref logDirectory),
                        entry => NameOfPerson(entry.FirstName, entry.LastName),
                        (POSEmployeeQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.InventoryCostAdjustment:
                    return SendPOSEntries(ImportPOSInventoryCostAdjustClass.GetInstance().ImportPOSInventoryCostAdjustmentData(companyFile, table, ref logDirectory),
                        entry => entry.RefNumber,
                        (POSInventoryCostAdjustmentQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.InventoryQtyAdjustment:
                    return SendPOSEntries(ImportPOSInventoryQtyAdjustmentClass.GetInstance().ImportPOSInventoryQtyAdjustData(companyFile, table, ref logDirectory),
                        entry => entry.RefNumber,
                        (POSInventoryQtyAdjustmentQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.ItemInventory:
                    return SendPOSEntries(ImportPOSItemInventoryClass.GetInstance().ImportPOSItemInventoryData(companyFile, table, ref logDirectory),
                        entry => entry.Desc1,
                        (POSItemInventoryQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.PriceDiscount:
                    // Only price discounts get find and update delegates, so only they can be
                    // counted as updated. An existing discount is matched by its exact
                    // PriceDiscountName.
                    return SendPOSEntries(ImportPOSPriceDiscount.GetInstance().ImportPOSPriceDiscountData(companyFile, table, ref logDirectory),
                        entry => entry.PriceDiscountName,
                        (POSPriceDiscountQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row),
                        entry => FindPOSTxnID("PriceDiscount", "PriceDiscountName", entry.PriceDiscountName),
                        (POSPriceDiscountQBEntry entry, ref string status, ref string request, int row, string txnID) => entry.UpdatePriceDiscountInQuickBooks(ref status, ref request, row, txnID));
                case POSImportType.SalesOrder:
                    return SendPOSEntries(ImportPOSSalesOrderClass.GetInstance().ImportPOSSalesOrderData(companyFile, table, ref logDirectory),
                        entry => entry.SalesOrderNumber,
                        (POSSalesOrderQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.SalesReceipt:
                    return SendPOSEntries(ImportPOSSalesReceiptClass.GetInstance().ImportPOSSalesReceiptData(companyFile, table, ref logDirectory),
                        entry => entry.SalesReceiptNumber,
                        (POSSalesReceiptQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.TimeEntry:
                    // A time entry has no single name, so its label joins EmployeeListID and
                    // ClockInTime with a space.
                    return SendPOSEntries(ImportPOSTimeEntryClass.GetInstance().ImportPOSTimeEntryData(companyFile, table, ref logDirectory),
                        entry => entry.EmployeeListID + " " + entry.ClockInTime,
                        (POSTimeQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.TransferSlip:
                    return SendPOSEntries(ImportPOSTransferSlipClass.GetInstance().ImportPOSTransferSlipData(companyFile, table, ref logDirectory),
                        entry => entry.RefNumber,
                        (POSTransferSlipQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                case POSImportType.Voucher:
                    return SendPOSEntries(ImportPOSVoucherClass.GetInstance().ImportPOSVoucherData(companyFile, table, ref logDirectory),
                        entry => entry.InvoiceNumber,
                        (POSVoucherQBEntry entry, ref string status, ref string request, int row) => entry.ExportToQuickBooks(ref status, ref request, row));
                default:
                    // POSImportType members without a case above get this message, and no rows are
                    // sent.
                    return "Importing " + importType + " into QuickBooks Point of Sale is not available.";
            }
        }

        /// <summary>
        /// Sends Point of Sale records one by one and sums up what was added, updated and what
        /// failed. With overwrite set, a record that find names an existing transaction of goes
        /// through update instead.
        /// </summary>
        private string SendPOSEntries<T>(IList<T> entries, Func<T, string> name, SendPOSEntry<T> send, Func<T, string> find = null, UpdatePOSEntry<T> update = null)
        {
            // A null list returns this message, and nothing is sent.
            if (entries == null)
            {
                return "The import was stopped.";
            }
            int added = 0, updated = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                // Cancellation stops the loop before the next record, and the counts and failures
                // gathered so far are still returned.
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                // Reports the percentage done after this record, using integer division: record 3
                // of 8 reports 300 / 8 = 37. An empty list never reaches this line, so Count is
                // never zero here.
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                string status = string.Empty;
                string request = string.Empty;
                // txnID stays null unless overwrite is set and a find delegate was given, so in
                // every other case the record goes to send.
                string txnID = rdbuttonoverwrite && find != null ? find(entry) : null;
                // A found record that update rejects falls to the else branch and counts as
                // failed. Send is not tried for it, because txnID is not null.
                if (txnID != null && update(entry, ref status, ref request, row, txnID))
                {
                    updated++;
                }
                else if (txnID == null && send(entry, ref status, ref request, row))
                {
                    added++;
                }
                else
                {
                    failed++;
                    // Uses the status the entry's own call wrote, trimmed, giving a line such as
                    // "Record 4 (label): status".
                    failures.AppendLine("Record " + row + " (" + name(entry) + "): " + status.Trim());
                }
            }
            // For example, five records with one failure give "3 added, 1 updated, 1 failed", a
            // newline, then one failure line.
            return added + " added, " + updated + " updated, " + failed + " failed" + Environment.NewLine + failures;
        }

        /// <summary>
        /// The TxnID of the Point of Sale transaction of the type whose nameElement is name, or
        /// null when there is none; asked in the import's session.
        /// </summary>
        private static string FindPOSTxnID(string type, string nameElement, string name)
        {
            CommonUtilities common = CommonUtilities.GetInstance();
            System.Xml.XmlDocument reply = new System.Xml.XmlDocument();
            // The query carries no filter, so the whole list of the type comes back and the match
            // is made here. It uses the import's session ticket and the version set when the
            // company file opened, with onError set to stopOnError.
            reply.LoadXml(common.QBPOSRequestProcessor.ProcessRequest(common.QBSessionTicket,
                "<?xml version=\"1.0\"?><?qbposxml version=\"" + common.SuportedVersion + "\"?><QBPOSXML><QBPOSXMLMsgsRq onError=\"stopOnError\"><" + type + "QueryRq requestID=\"1\" /></QBPOSXMLMsgsRq></QBPOSXML>"));
            // type + "Ret" matches elements such as PriceDiscountRet. The first element whose
            // nameElement child equals name exactly (case-sensitive) wins, and any later
            // duplicates are ignored.
            foreach (System.Xml.XmlNode ret in reply.GetElementsByTagName(type + "Ret"))
            {
                if (ret[nameElement] != null && ret[nameElement].InnerText == name)
                {
                    return ret["TxnID"].InnerText;
                }
            }
            // When nothing matched, SendPOSEntries sends the record as a new one.
            return null;
        }
        #endregion

        #region Export
        /// <summary>
        /// The Point of Sale collection, its ways of filling per filter and its table builder,
        /// for the type.
        /// </summary>
        private ExportJob CreatePOSExportJob(POSExportType type, ExportRequest r)
        {
            // f holds the company file at the time the job is built, and n holds the entity list
            // reference. The lambdas capture r, so r.From and r.To are read only when a filler
            // runs.
            string f = CommonUtilities.GetInstance().CompanyFile;
            List<string> n = r.Entities;
            GenerateExportData data = GenerateExportData.GetInstance();
            switch (type)
            {
                case POSExportType.Department:
                    {
                        // Each case creates one collection that both the fillers and Build
                        // capture. Build therefore reads whatever the chosen filler put into that
                        // same collection, and a filler has to run before Build.
                        POSDepartmentCollection c = new POSDepartmentCollection();
                        return new ExportJob { All = () => c.PopulateDepartmentList(f), Modified = () => c.PopulateDepartmentList(f, r.From, r.To), Build = () => data.CreatePOSDepartmentDataTable(c) };
                    }
                case POSExportType.Employee:
                    {
                        POSEmployeeCollection c = new POSEmployeeCollection();
                        return new ExportJob { All = () => c.PopulateEmployeeList(f), Modified = () => c.PopulateEmployeeList(f, r.From, r.To), Build = () => data.CreatePOSEmployeeDataTable(c) };
                    }
                case POSExportType.TimeEntry:
                    {
                        POSTimeEntryCollection c = new POSTimeEntryCollection();
                        // TimeEntry, like the other transaction types below, sets its date-range
                        // filler as TxnDate, whereas list types such as Department set Modified.
                        // Every job here sets only one of the two.
                        return new ExportJob { All = () => c.PopulateTimeEntryList(f), TxnDate = () => c.PopulateTimeEntryList(f, r.From, r.To), Build = () => data.CreatePOSTimeEntryDataTable(c) };
                    }
                case POSExportType.ItemInventory:
                    {
                        POSItemInventoryCollection c = new POSItemInventoryCollection();
                        return new ExportJob { All = () => c.PopulateItemInventoryList(f), Modified = () => c.PopulateItemInventoryList(f, r.From, r.To), Build = () => data.CreatePOSItemInventoryDataTable(c) };
                    }
                case POSExportType.PriceAdjustment:
                    {
                        POSPriceAdjustmentCollection c = new POSPriceAdjustmentCollection();
                        return new ExportJob { All = () => c.PopulatePriceAdjustmentList(f), Modified = () => c.PopulatePriceAdjustmentList(f, r.From, r.To), Build = () => data.CreatePOSPriceAdjustmentDataTable(c) };
                    }
                case POSExportType.PriceDiscount:
                    {
                        POSPriceDiscountCollection c = new POSPriceDiscountCollection();
                        return new ExportJob { All = () => c.PopulatePriceDiscountList(f), Modified = () => c.PopulatePriceDiscountList(f, r.From, r.To), Build = () => data.CreatePOSPriceDiscountDataTable(c) };
                    }
                case POSExportType.SalesOrder:
                    {
                        POSSalesOrderCollection c = new POSSalesOrderCollection();
                        return new ExportJob { All = () => c.PopulateSalesOrderList(f), TxnDate = () => c.PopulateSalesOrderList(f, r.From, r.To), Build = () => data.CreatePOSSalesOrderDataTable(c) };
                    }
                case POSExportType.PurchaseOrder:
                    {
                        POSPurchaseOrderCollection c = new POSPurchaseOrderCollection();
                        return new ExportJob { All = () => c.PopulatePurchaseOrderList(f), TxnDate = () => c.PopulatePurchaseOrderList(f, r.From, r.To), Build = () => data.CreatePOSPurchaseOrderDataTable(c) };
                    }
                case POSExportType.Voucher:
                    {
                        POSVoucherCollection c = new POSVoucherCollection();
                        return new ExportJob { All = () => c.PopulateVoucherList(f), TxnDate = () => c.PopulateVoucherList(f, r.From, r.To), Build = () => data.CreatePOSVoucherDataTable(c) };
                    }
                case POSExportType.InventoryCostAdjustment:
                    {
                        POSInventoryCostAdjustmentCollection c = new POSInventoryCostAdjustmentCollection();
                        return new ExportJob { All = () => c.PopulateInventoryCostAdjustmentList(f), TxnDate = () => c.PopulateInventoryCostAdjustmentList(f, r.From, r.To), Build = () => data.CreatePOSInventoryCostAdjustmentDataTable(c) };
                    }
                case POSExportType.InventoryQtyAdjustment:
                    {
                        POSInventoryQtyAdjustmentCollection c = new POSInventoryQtyAdjustmentCollection();
                        return new ExportJob { All = () => c.PopulateInventoryQtyAdjustmentList(f), TxnDate = () => c.PopulateInventoryQtyAdjustmentList(f, r.From, r.To), Build = () => data.CreatePOSInventoryQtyAdjustmentDataTable(c) };
                    }
                case POSExportType.SalesReceipt:
                    {
                        POSSalesReceiptCollection c = new POSSalesReceiptCollection();
                        // Sales receipts and customers are the only types with entity-filtered
                        // fillers. These fillers pass n either alone or together with the date
                        // range.
                        return new ExportJob
                        {
                            All = () => c.PopulateSalesReceiptList(f),
                            AllEntities = () => c.PopulateSalesReceiptList(f, n),
                            TxnDate = () => c.PopulateSalesReceiptList(f, r.From, r.To),
                            TxnDateEntities = () => c.PopulateSalesReceiptList(f, r.From, r.To, n),
                            Build = () => data.CreatePOSSalesReceiptDataTable(c)
                        };
                    }
                // Customer, the one POSExportType member without its own case, lands here and
                // exports the customer list.
                default:
                    {
                        POSCustomerListCollection c = new POSCustomerListCollection();
                        return new ExportJob
                        {
                            All = () => c.PopulateCustomerList(f),
                            AllEntities = () => c.PopulateCustomerList(f, n),
                            Modified = () => c.PopulateCustomerList(f, r.From, r.To),
                            ModifiedEntities = () => c.PopulateCustomerList(f, r.From, r.To, n),
                            Build = () => data.CreatePOSCustomerDataTable(c)
                        };
                    }
            }
        }
        #endregion
    }
}
