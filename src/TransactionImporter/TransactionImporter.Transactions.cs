/*
 * Imports QuickBooks Desktop transactions from table rows, qbXML request files and Excel
 * workbooks, and each path returns the same "added, updated, failed" summary.
 * ImportTransactionRows hands the table to the import class of the type. It then gives
 * SendTxnEntries the entries with a label, a find delegate and add and update delegates. With
 * overwrite set, a transaction that is found is updated by its TxnID and EditSequence; otherwise
 * the entry is added. Lookups end in a FoundTxn, which FoundIn builds either from a query response
 * string or from a TxnID-to-EditSequence table. ReadExcelFile turns a workbook's first sheet into
 * the table, and CellText writes each cell as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DataProcessingBlocks;
using EDI.Constant;
using ExcelDataReader;

namespace TransactionImporter
{
    /// <summary>
    /// The import step of the transaction types, Excel files and qbXML files.
    /// </summary>
    public partial class TransactionImporter
    {
        #region Delegates and types
        /// <summary>
        /// appName receives the company file path, which SendTxnEntries passes to both add and
        /// update. existing carries what the lookup found.
        /// </summary>
        private delegate bool UpdateTxnEntry<T>(T entry, ref string statusMessage, ref string requestText, int rowcount, string appName, FoundTxn existing);

        /// <summary>
        /// A transaction found in QuickBooks: its TxnID, EditSequence and the TxnLineIDs of its
        /// lines.
        /// </summary>
        private sealed class FoundTxn
        {
            /// <summary>
            /// EditSequence stays null where only the TxnID is known, as for cleared status.
            /// </summary>
            public string TxnID;
            public string EditSequence;
            /// <summary>
            /// Filled only by FoundIn from a query response, using the TxnLineIDs of the
            /// transaction's line elements. It stays empty for a table lookup or for cleared
            /// status. Deposit and TransferInventory pass it to their append calls.
            /// </summary>
            public readonly List<string> LineIDs = new List<string>();
        }
        #endregion

        #region Transaction rows
        /// <summary>
        /// Turns the rows into transactions with the import class of the type, then sends them.
        /// Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportTransactionRows(ImportType importType, DataTable table, string companyFile, string logDirectory, DefaultAccountSettings defaults)
        {
            // Each case supplies the entries, a label for failure lines, a find delegate and add
            // and update delegates. Transfer, Deposit and TimeTracking look up by TxnID through
            // FindTxnRecord, and BuildAssembly looks up by RefNumber through it. Most other types
            // ask the entry itself whether its RefNumber exists. An empty key skips the lookup, so
            // that row is added.
            switch (importType)
            {
                case ImportType.Transfer:
                    return SendTxnEntries(ImportBankTransfersClass.GetInstance().ImportBankTransferData(table, ref logDirectory),
                        entry => entry.TxnID,
                        entry => string.IsNullOrEmpty(entry.TxnID) ? null : FindTxnRecord("Transfer", "TxnID", entry.TxnID),
                        (BankTransfersQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (BankTransfersQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateTransferInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.BillPaymentCheck:
                    return SendTxnEntries(ImportBillPaymentChequeClass.GetInstance().ImportBillPaymentChequeData(table, ref logDirectory),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile), "BillPaymentCheck"),
                        (BillPaymentCheckQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (BillPaymentCheckQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateBillPaymentCheckInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.BillPaymentCreditCard:
                    return SendTxnEntries(ImportBillPaymentCreditCardClass.GetInstance().ImportBillPaymentCreditCardData(table, ref logDirectory),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile), "BillPaymentCreditCard"),
                        (BillPaymentCreditCardQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (BillPaymentCreditCardQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateBillPaymentCreditCardInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.BuildAssembly:
                    return SendTxnEntries(ImportBuildAssemblyClass.GetInstance().ImportBuildAssemblyData(companyFile, table, ref logDirectory, defaults),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FindTxnRecord("BuildAssembly", "RefNumber", entry.RefNumber),
                        (BuildAssemblyQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (BuildAssemblyQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateBuildAssemblyInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.ClearedStatus:
                    // A cleared status always changes a transaction that is there already.
                    return SendTxnEntries(ImportClearedStatus.GetInstance().ImportClearedStatusData(companyFile, table, ref logDirectory, defaults),
                        entry => entry.TxnID,
                        entry => new FoundTxn { TxnID = entry.TxnID },
                        null,
                        (ClearedStatusQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateClearedStatusInQuickBooks(ref status, ref request, row, app, found.TxnID),
                        true);
                // Deposit updates go through an append call that also receives the existing
                // TxnLineIDs, which FindTxnRecord asks for with IncludeLineItems.
                case ImportType.Deposit:
                    return SendTxnEntries(ImportDepositClass.GetInstance().ImportDepositData(companyFile, table, ref logDirectory),
                        entry => entry.TxnID,
                        entry => string.IsNullOrEmpty(entry.TxnID) ? null : FindTxnRecord("Deposit", "TxnID", entry.TxnID),
                        (DepositQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (DepositQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.AppendDepositeInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence, found.LineIDs));
                case ImportType.JournalEntry:
                    return SendTxnEntries(ImportJournalClass.GetInstance().ImportJournalData(table, ref logDirectory),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile), "JournalEntry"),
                        (JournalQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (JournalQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateJournalInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                // Payments whose ApplyToInvoiceRef is "Skip" are listed as skipped, and they are
                // neither sent nor counted.
                case ImportType.ReceivePayment:
                    return SendTxnEntries(ImportReceivePaymentClass.GetInstance().ImportReceivePaymentData(table, ref logDirectory, companyFile),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile), "ReceivePayment"),
                        (ReceivePaymentQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (ReceivePaymentQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateReceivePaymentInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence),
                        skip: entry => entry.ApplyToInvoiceRef == "Skip");
                // Charge and StatementCharges share one import. Their check yields a
                // TxnID-to-EditSequence table, which the one-argument FoundIn reads.
                case ImportType.Charge:
                case ImportType.StatementCharges:
                    return SendTxnEntries(ImportStatementChargeClass.GetInstance().ImportStatementChargeData(companyFile, table, ref logDirectory, defaults),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile)),
                        (StatementChargesQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (StatementChargesQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateChargeInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.TimeTracking:
                    return SendTxnEntries(ImportTimeTrackingClass.GetInstance().ImportTimeTrackingData(companyFile, table, ref logDirectory, defaults),
                        entry => entry.TxnID,
                        entry => string.IsNullOrEmpty(entry.TxnID) ? null : FindTxnRecord("TimeTracking", "TxnID", entry.TxnID),
                        (TimeTrackingAddEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (TimeTrackingAddEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.UpdateTimeTrackingInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence));
                case ImportType.TransferInventory:
                    return SendTxnEntries(ImportTransferInventory.GetInstance().ImportTransferInventoryData(companyFile, table, ref logDirectory, defaults),
                        entry => entry.RefNumber,
                        entry => string.IsNullOrEmpty(entry.RefNumber) ? null : FoundIn(entry.CheckAndGetRefNoExistsInQuickBooks(entry.RefNumber, companyFile), "TransferInventory"),
                        (TransferInventoryQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        (TransferInventoryQBEntry entry, ref string status, ref string request, int row, string app, FoundTxn found) => entry.AppendTransferInventoryInQuickBooks(ref status, ref request, row, app, found.TxnID, found.EditSequence, found.LineIDs));
                case ImportType.VehicleMileage:
                    // QuickBooks keeps trips as they are added; there is nothing to update.
                    return SendTxnEntries(ImportVehicleMileageClass.GetInstance().ImportVehicleMileageData(table, ref logDirectory, defaults),
                        entry => entry.VehicleRef == null ? null : entry.VehicleRef.FullName,
                        null,
                        (VehicleMileageQBEntry entry, ref string status, ref string request, int row, string app) => entry.ExportToQuickBooks(ref status, ref request, row, app),
                        null);
                default:
                    // ImportType members without a case above get this message, and no rows are
                    // sent.
                    return "Importing " + importType + " into QuickBooks Desktop is not available.";
            }
        }

        /// <summary>
        /// Sends transactions: with overwrite set (or always, for updateOnly), a transaction found
        /// by find is updated with its TxnID and EditSequence (and line IDs); every other one is
        /// added, except those the user chose to skip while the rows were read. Returns the counts
        /// and the failures, as SendListEntries does.
        /// </summary>
        private string SendTxnEntries<T>(IList<T> entries, Func<T, string> label, Func<T, FoundTxn> find, AddEntry<T> add, UpdateTxnEntry<T> update, bool updateOnly = false, Func<T, bool> skip = null)
        {
            // A null list returns this message, and nothing is sent.
            if (entries == null)
            {
                return "The import was stopped.";
            }
            // Read once, then passed to every add and update call as their appName argument.
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            int added = 0, updated = 0, failed = 0, row = 0;
            StringBuilder failures = new StringBuilder();
            foreach (T entry in entries)
            {
                if (backgroundWorkerProcessLoader.CancellationPending)
                {
                    break;
                }
                row++;
                // For example, record 2 of 3 reports 200 / 3 = 66. Skipped records still advance
                // row and the progress.
                backgroundWorkerProcessLoader.ReportProgress(row * 100 / entries.Count);
                // A skipped record appears among the failure lines but in none of the counts. Five
                // records with 1 skipped, 3 added and 1 failed return "3 added, 0 updated, 1
                // failed".
                if (skip != null && skip(entry))
                {
                    failures.AppendLine("Record " + row + (string.IsNullOrEmpty(label(entry)) ? string.Empty : " (" + label(entry) + ")") + ": skipped.");
                    continue;
                }
                string status = string.Empty;
                string request = string.Empty;
                // Without overwrite or updateOnly, or without a find delegate, no lookup is made
                // and the entry is added.
                FoundTxn existing = (rdbuttonoverwrite || updateOnly) && find != null ? find(entry) : null;
                // A failed update is not retried as an add. It counts as failed, with the status
                // the update wrote.
                bool sent = existing != null
                    ? update(entry, ref status, ref request, row, companyFile, existing)
                    : add(entry, ref status, ref request, row, companyFile);
                if (!sent)
                {
                    failed++;
                    // The label is dropped when it is empty, giving "Record 2: status" rather than
                    // "Record 2 (): status".
                    failures.AppendLine("Record " + row + (string.IsNullOrEmpty(label(entry)) ? string.Empty : " (" + label(entry) + ")") + ": " + status.Trim());
                }
                else if (existing != null)
                {
                    updated++;
                }
                else
                {
                    added++;
                }
            }
            return added + " added, " + updated + " updated, " + failed + " failed" + Environment.NewLine + failures;
        }

        /// <summary>
        /// Looks up a transaction of the type by one field (TxnID or RefNumber); null where none
        /// is found.
        /// </summary>
        private FoundTxn FindTxnRecord(string txnType, string field, string value)
        {
            // Built with XmlDocument, so the value is escaped as element text. For ("Deposit",
            // "TxnID", id) the request is a DepositQueryRq holding TxnID and IncludeLineItems set
            // to true, under the qbxml version from the shared instance.
            XmlDocument request = new XmlDocument();
            request.AppendChild(request.CreateXmlDeclaration("1.0", null, null));
            request.AppendChild(request.CreateProcessingInstruction("qbxml", "version=\"" + CommonUtilities.GetInstance().SuportedVersion + "\""));
            XmlElement messages = (XmlElement)request.AppendChild(request.CreateElement("QBXML")).AppendChild(request.CreateElement("QBXMLMsgsRq"));
            messages.SetAttribute("onError", "stopOnError");
            XmlNode query = messages.AppendChild(request.CreateElement(txnType + "QueryRq"));
            query.AppendChild(request.CreateElement(field)).InnerText = value;
            // Line items are requested so that FoundIn can collect their TxnLineIDs.
            query.AppendChild(request.CreateElement("IncludeLineItems")).InnerText = "true";
            // The reply from SendRequest is parsed by FoundIn for the same type.
            return FoundIn(SendRequest(request.OuterXml), txnType);
        }

        /// <summary>
        /// The first transaction of the type in a query response; null for an empty response or
        /// one without it.
        /// </summary>
        private static FoundTxn FoundIn(string response, string txnType)
        {
            // A null or empty response means nothing was found, and no parse is attempted.
            if (string.IsNullOrEmpty(response))
            {
                return null;
            }
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            // The path is absolute, so only the first Ret of the type is taken, for example
            // /QBXML/QBXMLMsgsRs/DepositQueryRs/DepositRet.
            XmlNode ret = document.SelectSingleNode("/QBXML/QBXMLMsgsRs/" + txnType + "QueryRs/" + txnType + "Ret");
            // An update needs both TxnID and EditSequence, so a Ret missing either one counts as
            // not found.
            if (ret == null || ret["TxnID"] == null || ret["EditSequence"] == null)
            {
                return null;
            }
            FoundTxn found = new FoundTxn { TxnID = ret["TxnID"].InnerText, EditSequence = ret["EditSequence"].InnerText };
            foreach (XmlNode line in ret.ChildNodes)
            {
                // Collects, in document order, each direct child whose name ends in LineRet
                // (ordinal, case-sensitive), such as DepositLineRet, provided it has a TxnLineID.
                if (line.Name.EndsWith("LineRet", StringComparison.Ordinal) && line["TxnLineID"] != null)
                {
                    found.LineIDs.Add(line["TxnLineID"].InnerText);
                }
            }
            return found;
        }

        /// <summary>
        /// The transaction of a TxnID-to-EditSequence table; null where the table is empty.
        /// </summary>
        private static FoundTxn FoundIn(Hashtable txnIDAndEditSequence)
        {
            // Returns on the first pair the enumeration yields. Both the key and the value are
            // turned into strings with Convert.ToString.
            foreach (DictionaryEntry pair in txnIDAndEditSequence)
            {
                return new FoundTxn { TxnID = Convert.ToString(pair.Key), EditSequence = Convert.ToString(pair.Value) };
            }
            return null;
        }
        #endregion

        #region qbXML files
        /// <summary>
        /// Whether the chosen file is a qbXML request file, which is sent as it is.
        /// </summary>
        private static bool IsQbXmlFile(string fileName)
        {
            // The extension is lowercased first, so ".XML" counts too; no other extension does.
            return Path.GetExtension(fileName).ToLowerInvariant() == ".xml";
        }

        /// <summary>
        /// Sends a qbXML file of the import type's add requests. With overwrite set, a
        /// transaction with the file's RefNumber is changed instead, in a new session on the
        /// company file as the entries send in theirs. Runs inside backgroundWorkerProcessLoader.
        /// </summary>
        private string ImportQbXmlFile(ImportType importType, string fileName)
        {
            string companyFile = CommonUtilities.GetInstance().CompanyFile;
            // The current session is ended and a new one begun with qbFileOpenDoNotCare. The new
            // ticket replaces QBSessionTicket in the shared instance, so later requests use it.
            CommonUtilities.GetInstance().QBRequestProcessor.EndSession(CommonUtilities.GetInstance().QBSessionTicket);
            CommonUtilities.GetInstance().QBSessionTicket = CommonUtilities.GetInstance().QBRequestProcessor.BeginSession(companyFile, Interop.QBXMLRP2Lib.QBFileMode.qbFileOpenDoNotCare);
            string type = importType.ToString();
            XmlDocument requestXmlDoc = new XmlDocument();
            requestXmlDoc.Load(fileName);
            XMLQBEntry xmlEntry = new XMLQBEntry();
            StringBuilder status = new StringBuilder();
            string requestText = string.Empty;

            // The type name builds the path: ImportType.JournalEntry looks for
            // /QBXML/QBXMLMsgsRq/JournalEntryAddRq/JournalEntryAdd/RefNumber, and only the first
            // match is used.
            XmlNode refNumber = requestXmlDoc.SelectSingleNode("/QBXML/QBXMLMsgsRq/" + type + "AddRq/" + type + "Add/RefNumber");
            // When the file has no RefNumber, or overwrite is off, the file is sent as an add.
            FoundTxn existing = rdbuttonoverwrite && refNumber != null ? FoundIn(xmlEntry.checkAndGetXMLRefNoExistInQuickBook(refNumber.InnerText, companyFile, type)) : null;
            backgroundWorkerProcessLoader.ReportProgress(50);
            // An update passes the file name and row 1, while an add passes the loaded document.
            // Both write their status into status.
            bool sent = existing != null
                ? xmlEntry.UpdateXMLInQuickBooks(ref status, ref requestText, 1, companyFile, existing.TxnID, existing.EditSequence, type, fileName)
                : xmlEntry.ExportXMLToQuickBooks(ref status, companyFile, type, requestXmlDoc);
            backgroundWorkerProcessLoader.ReportProgress(100);
            if (!sent)
            {
                // The whole file counts as a single record, labelled with its file name.
                return "0 added, 0 updated, 1 failed" + Environment.NewLine + "Record 1 (" + Path.GetFileName(fileName) + "): " + status.ToString().Trim() + Environment.NewLine;
            }
            return existing != null ? "0 added, 1 updated, 0 failed" + Environment.NewLine : "1 added, 0 updated, 0 failed" + Environment.NewLine;
        }
        #endregion

        #region Excel files
        /// <summary>
        /// Whether the chosen file is an Excel workbook.
        /// </summary>
        private static bool IsExcelFile(string fileName)
        {
            string extension = Path.GetExtension(fileName).ToLowerInvariant();
            // Only these two extensions are accepted, and the comparison ignores case.
            return extension == ".xls" || extension == ".xlsx";
        }

        /// <summary>
        /// Reads the first sheet of an Excel workbook into a table whose columns are named by its
        /// first row. Empty cells stay DBNull, dates are written yyyy-MM-dd (with the time where
        /// there is one) and numbers as the current culture writes them.
        /// </summary>
        private static DataTable ReadExcelFile(string fileName)
        {
            DataTable table = new DataTable();
            // FileShare.ReadWrite lets the workbook open while another process still holds it open
            // for writing.
            using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // A workbook with no rows gives an empty table without any columns.
                if (!reader.Read())
                {
                    return table;
                }
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // The first row names the columns. An empty header gets a generated name such
                    // as Column1, and two identical headers make Columns.Add throw
                    // DuplicateNameException.
                    table.Columns.Add(CellText(reader.GetValue(i)).Trim());
                }
                // Only the first sheet is read, because the reader is never moved to a later
                // result set.
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    // Cells beyond the header count are dropped, and short rows leave their
                    // remaining columns DBNull.
                    for (int i = 0; i < reader.FieldCount && i < table.Columns.Count; i++)
                    {
                        object value = reader.GetValue(i);
                        // Null cells are left unset, so they stay DBNull.
                        if (value != null)
                        {
                            row[i] = CellText(value);
                        }
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        /// <summary>
        /// A date at midnight gives yyyy-MM-dd. One with a time such as 14:30 adds " 14:30:00" in
        /// 24-hour form. Both are written in the invariant culture.
        /// </summary>
        private static string CellText(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            // Every other value goes through Convert.ToString with the current culture, so 1.5
            // reads "1,5" where the decimal separator is a comma.
            return Convert.ToString(value);
        }
        #endregion
    }
}
