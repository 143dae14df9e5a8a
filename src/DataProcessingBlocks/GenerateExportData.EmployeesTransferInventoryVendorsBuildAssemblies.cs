/*
 * Turns four kinds of input list collections (employees, inventory transfers, vendors and assembly
 * builds) into ADO.NET DataTables for export, one public method per kind. Each method declares a
 * fixed set of string columns, walks every stream object in the collection, and adds one row for
 * each non-null slot of an ID array on that stream. Per-slot arrays are read at the same index,
 * while the stream's single-valued fields are copied unchanged into every row that stream
 * produces. The employee and vendor methods also add a column for each custom field name they
 * meet. The methods share no state, and many fields are rewritten on the input objects as they are
 * copied: a null becomes an empty string.
 */
using System;
using System.Data;
namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        /// <summary>
        /// Builds the "Employee" table with one row per non-null entry among the first 200 slots of
        /// each stream's ListID array. The standard fields come from the stream's single-valued
        /// properties, and custom fields come from its DataExtName/DataExtValue pairs. Null string
        /// fields on the input stream are replaced with empty strings as a side effect. An empty
        /// collection yields a table with only the fixed columns and no rows.
        /// </summary>
        public DataTable CreateEmployeeDataTable(Streams.QBEmployeeListCollection QbEmployeeListColl)
        {
            // Columns added by name alone get the default DataType of string, so every column in
            // this table is string-typed.
            DataTable dt = new DataTable();
            // The fixed columns are created here in this order, before any rows exist.
            // Custom-field columns can only be appended after them, inside the row loop below.
            dt.Columns.Add("ListID");
            dt.Columns.Add("Name");
            dt.Columns.Add("IsActive");
            dt.Columns.Add("Salutation");
            dt.Columns.Add("FirstName");
            dt.Columns.Add("MiddleName");
            dt.Columns.Add("LastName");
            dt.Columns.Add("Addr1");
            dt.Columns.Add("Addr2");
            dt.Columns.Add("City");
            dt.Columns.Add("State");
            dt.Columns.Add("PostalCode");
            dt.Columns.Add("PrintAs");
            dt.Columns.Add("Phone");
            dt.Columns.Add("Mobile");
            dt.Columns.Add("Pager");
            dt.Columns.Add("PagerPin");
            dt.Columns.Add("AltPhone");
            dt.Columns.Add("Fax");
            dt.Columns.Add("SSN");
            dt.Columns.Add("Email");
            dt.Columns.Add("EmployeeType");
            dt.Columns.Add("Gender");
            dt.Columns.Add("HiredDate");
            dt.Columns.Add("ReleasedDate");
            dt.Columns.Add("BirthDate");
            dt.Columns.Add("AccountNumber");
            dt.Columns.Add("Notes");
            dt.Columns.Add("BillingRateFullName");
            dt.Columns.Add("PayPeriod");
            dt.Columns.Add("Rate");
            dt.Columns.Add("ClassFullName");
            dt.Columns.Add("ClearEarnings");
            dt.Columns.Add("PayrollItemWageFullName");
            dt.Columns.Add("IsUsingTimeDataToCreatePaychecks");
            dt.Columns.Add("UseTimeDataToCreatePaychecks");
            dt.Columns.Add("SickHoursAvailable");
            dt.Columns.Add("SickAccrualPeriod");
            dt.Columns.Add("SickHoursAccrued");
            dt.Columns.Add("SickMaximumHours");
            dt.Columns.Add("SickIsResettingHoursEachNewYear");
            dt.Columns.Add("SickHoursUsed");
            dt.Columns.Add("SickAccrualStartDate");
            dt.Columns.Add("VacationHoursAvailable");
            dt.Columns.Add("VacationAccrualPeriod");
            dt.Columns.Add("VacationHoursAccrued");
            dt.Columns.Add("VacationMaximumHours");
            dt.Columns.Add("VacationIsResettingHoursEachNewYear");
            dt.Columns.Add("VacationHoursUsed");
            dt.Columns.Add("VacationAccrualStartDate");
            dt.Columns.Add("ExternalGUID");
            dt.Columns.Add("OwnerID");
            // Each stream object can contribute several rows, one per populated ListID slot, so
            // the row count is not the same as the collection count.
            foreach (Streams.EmployeeList EmployeeListStream in QbEmployeeListColl)
            {
                // k starts at zero for every stream and is incremented once per pass alongside
                // index, so k always equals index and selects the slot being examined.
                int k = 0;
                // The slot count is fixed at 200 rather than taken from the array length. ListID
                // is therefore read at positions 0 through 199 on every stream.
                for (int index = 0; index < 200; index++)
                {
                    // Only slots holding an ID produce a row. For example, if ListID holds values
                    // at positions 0 and 5 and nulls everywhere else, this stream adds exactly two
                    // rows.
                    if (EmployeeListStream.ListID[k] != null)
                    {
                        // NewRow gives a detached row shaped like the table's current columns. It
                        // becomes part of the table only at the Rows.Add call after the custom
                        // fields are filled.
                        DataRow dr = dt.NewRow();
                        // In each of these chained assignments, the null-coalesced value is first
                        // stored back into the stream and then into the row. A null ListID slot
                        // would end up as "" in both places, but the guard above already skips
                        // null slots here.
                        dr["ListID"] = EmployeeListStream.ListID[k] = EmployeeListStream.ListID[k] == null ? string.Empty : EmployeeListStream.ListID[k];
                        // From this field on, values come from single-valued stream properties
                        // rather than from slot k. Two rows produced by the same stream therefore
                        // carry identical Name, address, payroll and leave data and differ only in
                        // ListID.
                        dr["Name"] = EmployeeListStream.Name = EmployeeListStream.Name == null ? string.Empty : EmployeeListStream.Name;
                        dr["IsActive"] = EmployeeListStream.IsActive = EmployeeListStream.IsActive == null ? string.Empty : EmployeeListStream.IsActive;
                        dr["Salutation"] = EmployeeListStream.Salutation = EmployeeListStream.Salutation == null ? string.Empty : EmployeeListStream.Salutation;
                        dr["FirstName"] = EmployeeListStream.FirstName = EmployeeListStream.FirstName == null ? string.Empty : EmployeeListStream.FirstName;
                        dr["MiddleName"] = EmployeeListStream.MiddleName = EmployeeListStream.MiddleName == null ? string.Empty : EmployeeListStream.MiddleName;
                        dr["LastName"] = EmployeeListStream.LastName = EmployeeListStream.LastName == null ? string.Empty : EmployeeListStream.LastName;
                        dr["Addr1"] = EmployeeListStream.Addr1 = EmployeeListStream.Addr1 == null ? string.Empty : EmployeeListStream.Addr1;
                        dr["Addr2"] = EmployeeListStream.Addr2 = EmployeeListStream.Addr2 == null ? string.Empty : EmployeeListStream.Addr2;
                        dr["City"] = EmployeeListStream.City = EmployeeListStream.City == null ? string.Empty : EmployeeListStream.City;
                        dr["State"] = EmployeeListStream.State = EmployeeListStream.State == null ? string.Empty : EmployeeListStream.State;
                        dr["PostalCode"] = EmployeeListStream.PostalCode = EmployeeListStream.PostalCode == null ? string.Empty : EmployeeListStream.PostalCode;
                        dr["PrintAs"] = EmployeeListStream.PrintAs = EmployeeListStream.PrintAs == null ? string.Empty : EmployeeListStream.PrintAs;
                        dr["Phone"] = EmployeeListStream.Phone = EmployeeListStream.Phone == null ? string.Empty : EmployeeListStream.Phone;
                        dr["Mobile"] = EmployeeListStream.Mobile = EmployeeListStream.Mobile == null ? string.Empty : EmployeeListStream.Mobile;
                        dr["Pager"] = EmployeeListStream.Pager = EmployeeListStream.Pager == null ? string.Empty : EmployeeListStream.Pager;
                        dr["PagerPin"] = EmployeeListStream.PagerPin = EmployeeListStream.PagerPin == null ? string.Empty : EmployeeListStream.PagerPin;
                        dr["AltPhone"] = EmployeeListStream.AltPhone = EmployeeListStream.AltPhone == null ? string.Empty : EmployeeListStream.AltPhone;
                        dr["Fax"] = EmployeeListStream.Fax = EmployeeListStream.Fax == null ? string.Empty : EmployeeListStream.Fax;
                        // Like the surrounding fields, the value is copied as text exactly as the
                        // stream holds it. The only change is that null becomes "".
                        dr["SSN"] = EmployeeListStream.SSN = EmployeeListStream.SSN == null ? string.Empty : EmployeeListStream.SSN;
                        dr["Email"] = EmployeeListStream.Email = EmployeeListStream.Email == null ? string.Empty : EmployeeListStream.Email;
                        dr["EmployeeType"] = EmployeeListStream.EmployeeType = EmployeeListStream.EmployeeType == null ? string.Empty : EmployeeListStream.EmployeeType;
                        dr["Gender"] = EmployeeListStream.Gender = EmployeeListStream.Gender == null ? string.Empty : EmployeeListStream.Gender;
                        dr["HiredDate"] = EmployeeListStream.HiredDate = EmployeeListStream.HiredDate == null ? string.Empty : EmployeeListStream.HiredDate;
                        dr["ReleasedDate"] = EmployeeListStream.ReleasedDate = EmployeeListStream.ReleasedDate == null ? string.Empty : EmployeeListStream.ReleasedDate;
                        dr["BirthDate"] = EmployeeListStream.BirthDate = EmployeeListStream.BirthDate == null ? string.Empty : EmployeeListStream.BirthDate;
                        dr["AccountNumber"] = EmployeeListStream.AccountNumber = EmployeeListStream.AccountNumber == null ? string.Empty : EmployeeListStream.AccountNumber;
                        dr["Notes"] = EmployeeListStream.Notes = EmployeeListStream.Notes == null ? string.Empty : EmployeeListStream.Notes;
                        dr["BillingRateFullName"] = EmployeeListStream.BillingRateFullName = EmployeeListStream.BillingRateFullName == null ? string.Empty : EmployeeListStream.BillingRateFullName;
                        dr["PayPeriod"] = EmployeeListStream.PayPeriod = EmployeeListStream.PayPeriod == null ? string.Empty : EmployeeListStream.PayPeriod;
                        // Rate is the one standard field here that is copied without the
                        // null-to-empty step, and the stream's Rate is left unchanged.
                        dr["Rate"] = EmployeeListStream.Rate;
                        dr["ClassFullName"] = EmployeeListStream.ClassFullName = EmployeeListStream.ClassFullName == null ? string.Empty : EmployeeListStream.ClassFullName;
                        dr["ClearEarnings"] = EmployeeListStream.ClearEarnings = EmployeeListStream.ClearEarnings == null ? string.Empty : EmployeeListStream.ClearEarnings;
                        dr["PayrollItemWageFullName"] = EmployeeListStream.PayrollItemWageFullName = EmployeeListStream.PayrollItemWageFullName == null ? string.Empty : EmployeeListStream.PayrollItemWageFullName;
                        // Two separate columns are filled from two separate stream properties.
                        // This one and the next do not share a value.
                        dr["IsUsingTimeDataToCreatePaychecks"] = EmployeeListStream.IsUsingTimeDataToCreatePaychecks = EmployeeListStream.IsUsingTimeDataToCreatePaychecks == null ? string.Empty : EmployeeListStream.IsUsingTimeDataToCreatePaychecks;
                        dr["UseTimeDataToCreatePaychecks"] = EmployeeListStream.UseTimeDataToCreatePaychecks = EmployeeListStream.UseTimeDataToCreatePaychecks == null ? string.Empty : EmployeeListStream.UseTimeDataToCreatePaychecks;
                        // The sick-leave and vacation fields below are copied as text with no
                        // parsing, so hours and dates keep whatever format the stream holds.
                        dr["SickHoursAvailable"] = EmployeeListStream.SickHoursAvailable = EmployeeListStream.SickHoursAvailable == null ? string.Empty : EmployeeListStream.SickHoursAvailable;
                        dr["SickAccrualPeriod"] = EmployeeListStream.SickAccrualPeriod = EmployeeListStream.SickAccrualPeriod == null ? string.Empty : EmployeeListStream.SickAccrualPeriod;
                        dr["SickHoursAccrued"] = EmployeeListStream.SickHoursAccrued = EmployeeListStream.SickHoursAccrued == null ? string.Empty : EmployeeListStream.SickHoursAccrued;
                        dr["SickMaximumHours"] = EmployeeListStream.SickMaximumHours = EmployeeListStream.SickMaximumHours == null ? string.Empty : EmployeeListStream.SickMaximumHours;
                        dr["SickIsResettingHoursEachNewYear"] = EmployeeListStream.SickIsResettingHoursEachNewYear = EmployeeListStream.SickIsResettingHoursEachNewYear == null ? string.Empty : EmployeeListStream.SickIsResettingHoursEachNewYear;
                        dr["SickHoursUsed"] = EmployeeListStream.SickHoursUsed = EmployeeListStream.SickHoursUsed == null ? string.Empty : EmployeeListStream.SickHoursUsed;
                        dr["SickAccrualStartDate"] = EmployeeListStream.SickAccrualStartDate = EmployeeListStream.SickAccrualStartDate == null ? string.Empty : EmployeeListStream.SickAccrualStartDate;
                        dr["VacationHoursAvailable"] = EmployeeListStream.VacationHoursAvailable = EmployeeListStream.VacationHoursAvailable == null ? string.Empty : EmployeeListStream.VacationHoursAvailable;
                        dr["VacationAccrualPeriod"] = EmployeeListStream.VacationAccrualPeriod = EmployeeListStream.VacationAccrualPeriod == null ? string.Empty : EmployeeListStream.VacationAccrualPeriod;
                        dr["VacationHoursAccrued"] = EmployeeListStream.VacationHoursAccrued = EmployeeListStream.VacationHoursAccrued == null ? string.Empty : EmployeeListStream.VacationHoursAccrued;
                        dr["VacationMaximumHours"] = EmployeeListStream.VacationMaximumHours = EmployeeListStream.VacationMaximumHours == null ? string.Empty : EmployeeListStream.VacationMaximumHours;
                        dr["VacationIsResettingHoursEachNewYear"] = EmployeeListStream.VacationIsResettingHoursEachNewYear = EmployeeListStream.VacationIsResettingHoursEachNewYear == null ? string.Empty : EmployeeListStream.VacationIsResettingHoursEachNewYear;
                        dr["VacationHoursUsed"] = EmployeeListStream.VacationHoursUsed = EmployeeListStream.VacationHoursUsed == null ? string.Empty : EmployeeListStream.VacationHoursUsed;
                        dr["VacationAccrualStartDate"] = EmployeeListStream.VacationAccrualStartDate = EmployeeListStream.VacationAccrualStartDate == null ? string.Empty : EmployeeListStream.VacationAccrualStartDate;
                        dr["ExternalGUID"] = EmployeeListStream.ExternalGUID = EmployeeListStream.ExternalGUID == null ? string.Empty : EmployeeListStream.ExternalGUID;
                        // OwnerID is the last fixed column. Anything written after this point goes
                        // into custom-field columns.
                        dr["OwnerID"] = EmployeeListStream.OwnerID = EmployeeListStream.OwnerID == null ? string.Empty : EmployeeListStream.OwnerID;

                        // DataExtName and DataExtValue are read as parallel arrays, so the value
                        // for the name at position i is taken from DataExtValue at the same i.
                        for (int i = 0; i < EmployeeListStream.DataExtName.Length; i++)
                        {
                            // Null or empty names are skipped entirely, so a value paired with a
                            // blank name is never exported.
                            if (!string.IsNullOrEmpty(EmployeeListStream.DataExtName[i]))
                            {
                                // A column is created the first time a name is seen anywhere in
                                // the collection. Rows already added before that point get DBNull
                                // in the new column, and later rows lacking that name also stay
                                // DBNull there.
                                if (!(dt.Columns.Contains(EmployeeListStream.DataExtName[i])))
                                {
                                    dt.Columns.Add(EmployeeListStream.DataExtName[i]);
                                }
                                // If a custom name matches a column that already exists, including
                                // one of the fixed columns such as Name, this write replaces the
                                // value already set in that column for this row.
                                dr[EmployeeListStream.DataExtName[i]] = EmployeeListStream.DataExtValue[i];
                            }
                        }
                        // The row is added only after its custom fields are set, so every column
                        // it needs already exists by the time it joins the table.
                        dt.Rows.Add(dr);
                    }
                    // Advancing k here, outside the null check, keeps it aligned with index even
                    // when a slot is skipped.
                    k++;
                }
            }
            // The name is set after the rows are filled and is applied even when the collection is
            // empty.
            dt.TableName = "Employee";
            return dt;
        }
        /// <summary>
        /// Builds the "TransferInventory" table with one row per non-null TxnLineID of each
        /// transfer. The transaction-level fields repeat on every line row, and the per-line fields
        /// are read from arrays at the line's index. There is no custom-field handling in this
        /// table.
        /// </summary>
        public DataTable CreateTransferInventoryDataTable(Streams.QBTransferInventoryListCollection QbTransferInventoryListColl)
        {
            DataTable dt = new DataTable();
            // TxnID through ToInventorySiteRef hold transaction-level data. TxnLineID and the
            // columns after it hold per-line data, except Memo, which is transaction-level.
            dt.Columns.Add("TxnID");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("FromInventorySiteRef");
            dt.Columns.Add("ToInventorySiteRef");
            dt.Columns.Add("TxnLineID");
            dt.Columns.Add("ItemRef");
            dt.Columns.Add("FromInventorySiteLocationRef");
            dt.Columns.Add("ToInventorySiteLocationRef");
            dt.Columns.Add("SerialNumber");
            dt.Columns.Add("LotNumber");
            // This column name contains spaces, unlike the others, and anything reading the table
            // must use it exactly as written.
            dt.Columns.Add("Quantity To Transfer");
            dt.Columns.Add("Memo");
            // A transfer with several lines produces several rows, each repeating the transfer's
            // header fields.
            foreach (Streams.QBTransferInventoryList QbTransferInventoryListStream in QbTransferInventoryListColl)
            {
                // j starts at zero per transfer and moves in step with i, so j is the index of the
                // line currently being read.
                int j = 0;
                // The number of line slots comes from this transfer's TxnLineID array. A
                // zero-length array therefore produces no rows for that transfer.
                for (int i = 0; i < QbTransferInventoryListStream.TxnLineID.Length; i++)
                {
                    // Line slots whose TxnLineID is null are skipped. For TxnLineID {"L1", null,
                    // "L3"}, rows are produced only for positions 0 and 2.
                    if (QbTransferInventoryListStream.TxnLineID[j] != null)
                    {
                        DataRow dr = dt.NewRow();
                        // These four header fields go through the chained null-to-empty step,
                        // which also writes "" back onto the transfer object when a field was
                        // null.
                        dr["TxnID"] = QbTransferInventoryListStream.TxnID = QbTransferInventoryListStream.TxnID == null ? string.Empty : QbTransferInventoryListStream.TxnID;
                        dr["TxnNumber"] = QbTransferInventoryListStream.TxnNumber = QbTransferInventoryListStream.TxnNumber == null ? string.Empty : QbTransferInventoryListStream.TxnNumber;
                        dr["TxnDate"] = QbTransferInventoryListStream.TxnDate = QbTransferInventoryListStream.TxnDate == null ? string.Empty : QbTransferInventoryListStream.TxnDate;
                        dr["RefNumber"] = QbTransferInventoryListStream.RefNumber = QbTransferInventoryListStream.RefNumber == null ? string.Empty : QbTransferInventoryListStream.RefNumber;
                        dr["FromInventorySiteRef"] = QbTransferInventoryListStream.FromInventorySiteRefFullName;
                        dr["ToInventorySiteRef"] = QbTransferInventoryListStream.ToInventorySiteRefFullName;
                        dr["FromInventorySiteLocationRef"] = QbTransferInventoryListStream.FromInventorySiteLineRefFullName;
                        dr["ToInventorySiteLocationRef"] = QbTransferInventoryListStream.ToInventorySiteLineRefFullName;
                        if (QbTransferInventoryListStream.TxnLineID[j] == null)
                        {
                            dr["TxnLineID"] = string.Empty;
                        }
                        else
                        {
                            dr["TxnLineID"] = QbTransferInventoryListStream.TxnLineID[j];
                        }
                        // ItemRefFullName and the other per-line arrays below are indexed with the
                        // same j as TxnLineID, so position j of each array must describe the same
                        // line.
                        if (QbTransferInventoryListStream.ItemRefFullName[j] == null)
                        {
                            dr["ItemRef"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRef"] = QbTransferInventoryListStream.ItemRefFullName[j];
                        }
                        // The From and To site references are single values on the transfer, so
                        // every line row from one transfer gets the same pair. A null is stored in
                        // the row as "" and the transfer object is left unchanged.
                        if (QbTransferInventoryListStream.FromInventorySiteRefFullName == null)
                        {
                            dr["FromInventorySiteRef"] = string.Empty;
                        }
                        else
                        {
                            dr["FromInventorySiteRef"] = QbTransferInventoryListStream.FromInventorySiteRefFullName;
                        }
                        if (QbTransferInventoryListStream.ToInventorySiteRefFullName == null)
                        {
                            dr["ToInventorySiteRef"] = string.Empty;
                        }
                        else
                        {
                            dr["ToInventorySiteRef"] = QbTransferInventoryListStream.ToInventorySiteRefFullName;
                        }
                        // The site location references are per-line arrays read at j, unlike the
                        // site references above, so each line can carry its own From and To
                        // location.
                        if (QbTransferInventoryListStream.FromInventorySiteLineRefFullName[j] == null)
                        {
                            dr["FromInventorySiteLocationRef"] = string.Empty;
                        }
                        else
                        {
                            dr["FromInventorySiteLocationRef"] = QbTransferInventoryListStream.FromInventorySiteLineRefFullName[j];
                        }
                        if (QbTransferInventoryListStream.ToInventorySiteLineRefFullName[j] == null)
                        {
                            dr["ToInventorySiteLocationRef"] = string.Empty;
                        }
                        else
                        {
                            dr["ToInventorySiteLocationRef"] = QbTransferInventoryListStream.ToInventorySiteLineRefFullName[j];
                        }
                        // Serial and lot numbers are taken per line. A null entry becomes "" in
                        // the row only.
                        if (QbTransferInventoryListStream.SerialNumber[j] == null)
                        {
                            dr["SerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["SerialNumber"] = QbTransferInventoryListStream.SerialNumber[j];
                        }
                        if (QbTransferInventoryListStream.LotNumber[j] == null)
                        {
                            dr["LotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["LotNumber"] = QbTransferInventoryListStream.LotNumber[j];
                        }
                        // The quantity is copied as the array holds it, with no numeric
                        // conversion, because the column is string-typed.
                        if (QbTransferInventoryListStream.QuantityToTransfer[j] == null)
                        {
                            dr["Quantity To Transfer"] = string.Empty;
                        }
                        else
                        {
                            dr["Quantity To Transfer"] = QbTransferInventoryListStream.QuantityToTransfer[j];
                        }
                        // Memo is a single transfer-level value repeated on each line row. Unlike
                        // TxnID, a null Memo is not written back to the transfer.
                        if (QbTransferInventoryListStream.Memo == null)
                        {
                            dr["Memo"] = string.Empty;
                        }
                        else
                        {
                            dr["Memo"] = QbTransferInventoryListStream.Memo;
                        }
                        // Every column for this row is assigned before it is added, so no column
                        // is left DBNull except through a null value in the input.
                        dt.Rows.Add(dr);
                    }
                    // j advances on every pass, including skipped ones, so it stays equal to i.
                    j++;
                }
            }
            // The table is returned with this name even if no transfer produced a row.
            dt.TableName = "TransferInventory";
            return dt;
        }
        /// <summary>
        /// Builds the "Vendor" table with the same scheme as the employee table: up to 200 ListID
        /// slots per stream, one row per non-null slot, single-valued vendor fields repeated on
        /// each row, and custom-field columns added as names appear. Null string fields on the
        /// input vendors are replaced with "" as they are copied.
        /// </summary>
        public DataTable CreateVendorDataTable(Streams.QBVendorListCollection QbVendorListColl)
        {
            DataTable dt = new DataTable();
            // The vendor's fixed columns differ from the employee's, for example CompanyName,
            // Addr3 to Addr5, Country and Balance. Custom-field columns are appended after
            // OwnerID.
            dt.Columns.Add("ListID");
            dt.Columns.Add("Name");
            dt.Columns.Add("IsActive");
            dt.Columns.Add("CompanyName");
            dt.Columns.Add("Salutation");
            dt.Columns.Add("FirstName");
            dt.Columns.Add("MiddleName");
            dt.Columns.Add("LastName");
            dt.Columns.Add("Addr1");
            dt.Columns.Add("Addr2");
            dt.Columns.Add("Addr3");
            dt.Columns.Add("Addr4");
            dt.Columns.Add("Addr5");
            dt.Columns.Add("City");
            dt.Columns.Add("State");
            dt.Columns.Add("PostalCode");
            dt.Columns.Add("Country");
            dt.Columns.Add("Note");
            dt.Columns.Add("Phone");
            dt.Columns.Add("AltPhone");
            dt.Columns.Add("Fax");
            dt.Columns.Add("Email");
            dt.Columns.Add("Contact");
            dt.Columns.Add("AltContact");
            dt.Columns.Add("NameOnCheck");
            dt.Columns.Add("AccountNumber");
            dt.Columns.Add("Notes");
            dt.Columns.Add("VendorTypeFullName");
            dt.Columns.Add("TermFullName");
            dt.Columns.Add("CreditLimit");
            dt.Columns.Add("VendorTaxIdent");
            dt.Columns.Add("IsVendorEligibleFor1099");
            dt.Columns.Add("Balance");
            dt.Columns.Add("BillingRateFullName");
            dt.Columns.Add("ExternalGUID");
            dt.Columns.Add("PrefillAccountFullName");
            dt.Columns.Add("CurrencyFullName");
            dt.Columns.Add("OwnerID");
            // Each vendor stream may contribute several rows, one for each populated ListID slot.
            foreach (Streams.VendorList VendorListStream in QbVendorListColl)
            {
                // k moves in step with index, so ListID is read at positions 0 through 199 of each
                // stream.
                int k = 0;
                for (int index = 0; index < 200; index++)
                {
                    // A null slot produces no row, and k still advances below so the next pass
                    // examines the next slot.
                    if (VendorListStream.ListID[k] != null)
                    {
                        DataRow dr = dt.NewRow();
                        // The ListID slot is normalized and written back like the employee's.
                        // Inside this guard the slot is never null, so the row receives the slot
                        // value unchanged.
                        dr["ListID"] = VendorListStream.ListID[k] = VendorListStream.ListID[k] == null ? string.Empty : VendorListStream.ListID[k];
                        // These fields are single-valued on the vendor stream, so all rows from
                        // one stream share them and differ only in ListID.
                        dr["Name"] = VendorListStream.Name = VendorListStream.Name == null ? string.Empty : VendorListStream.Name;
                        dr["IsActive"] = VendorListStream.IsActive = VendorListStream.IsActive == null ? string.Empty : VendorListStream.IsActive;
                        dr["CompanyName"] = VendorListStream.CompanyName = VendorListStream.CompanyName == null ? string.Empty : VendorListStream.CompanyName;
                        dr["Salutation"] = VendorListStream.Salutation = VendorListStream.Salutation == null ? string.Empty : VendorListStream.Salutation;
                        dr["FirstName"] = VendorListStream.FirstName = VendorListStream.FirstName == null ? string.Empty : VendorListStream.FirstName;
                        dr["MiddleName"] = VendorListStream.MiddleName = VendorListStream.MiddleName == null ? string.Empty : VendorListStream.MiddleName;
                        dr["LastName"] = VendorListStream.LastName = VendorListStream.LastName == null ? string.Empty : VendorListStream.LastName;
                        dr["Addr1"] = VendorListStream.Addr1 = VendorListStream.Addr1 == null ? string.Empty : VendorListStream.Addr1;
                        dr["Addr2"] = VendorListStream.Addr2 = VendorListStream.Addr2 == null ? string.Empty : VendorListStream.Addr2;
                        dr["Addr3"] = VendorListStream.Addr3 = VendorListStream.Addr3 == null ? string.Empty : VendorListStream.Addr3;
                        dr["Addr4"] = VendorListStream.Addr4 = VendorListStream.Addr4 == null ? string.Empty : VendorListStream.Addr4;
                        dr["Addr5"] = VendorListStream.Addr5 = VendorListStream.Addr5 == null ? string.Empty : VendorListStream.Addr5;
                        dr["City"] = VendorListStream.City = VendorListStream.City == null ? string.Empty : VendorListStream.City;
                        dr["State"] = VendorListStream.State = VendorListStream.State == null ? string.Empty : VendorListStream.State;
                        dr["PostalCode"] = VendorListStream.PostalCode = VendorListStream.PostalCode == null ? string.Empty : VendorListStream.PostalCode;
                        dr["Country"] = VendorListStream.Country = VendorListStream.Country == null ? string.Empty : VendorListStream.Country;
                        dr["Note"] = VendorListStream.Note = VendorListStream.Note == null ? string.Empty : VendorListStream.Note;
                        dr["Phone"] = VendorListStream.Phone = VendorListStream.Phone == null ? string.Empty : VendorListStream.Phone;
                        dr["AltPhone"] = VendorListStream.AltPhone = VendorListStream.AltPhone == null ? string.Empty : VendorListStream.AltPhone;
                        dr["Fax"] = VendorListStream.Fax = VendorListStream.Fax == null ? string.Empty : VendorListStream.Fax;
                        dr["Email"] = VendorListStream.Email = VendorListStream.Email == null ? string.Empty : VendorListStream.Email;
                        dr["Contact"] = VendorListStream.Contact = VendorListStream.Contact == null ? string.Empty : VendorListStream.Contact;
                        dr["AltContact"] = VendorListStream.AltContact = VendorListStream.AltContact == null ? string.Empty : VendorListStream.AltContact;
                        dr["NameOnCheck"] = VendorListStream.NameOnCheck = VendorListStream.NameOnCheck == null ? string.Empty : VendorListStream.NameOnCheck;
                        dr["AccountNumber"] = VendorListStream.AccountNumber = VendorListStream.AccountNumber == null ? string.Empty : VendorListStream.AccountNumber;
                        dr["Notes"] = VendorListStream.Notes = VendorListStream.Notes == null ? string.Empty : VendorListStream.Notes;
                        dr["VendorTypeFullName"] = VendorListStream.VendorTypeFullName = VendorListStream.VendorTypeFullName == null ? string.Empty : VendorListStream.VendorTypeFullName;
                        dr["TermFullName"] = VendorListStream.TermFullName = VendorListStream.TermFullName == null ? string.Empty : VendorListStream.TermFullName;
                        // CreditLimit and Balance are copied as text with no numeric parsing. A
                        // null becomes "" in both the row and the stream.
                        dr["CreditLimit"] = VendorListStream.CreditLimit = VendorListStream.CreditLimit == null ? string.Empty : VendorListStream.CreditLimit;
                        // The column is named VendorTaxIdent, but its value comes from the stream
                        // property VendorTaxIndent. Renaming either side needs this line updated.
                        dr["VendorTaxIdent"] = VendorListStream.VendorTaxIndent = VendorListStream.VendorTaxIndent == null ? string.Empty : VendorListStream.VendorTaxIndent;
                        dr["IsVendorEligibleFor1099"] = VendorListStream.IsVendorEligibleFor1099 = VendorListStream.IsVendorEligibleFor1099 == null ? string.Empty : VendorListStream.IsVendorEligibleFor1099;
                        dr["Balance"] = VendorListStream.Balance = VendorListStream.Balance == null ? string.Empty : VendorListStream.Balance;
                        dr["BillingRateFullName"] = VendorListStream.BillingRateFullName = VendorListStream.BillingRateFullName == null ? string.Empty : VendorListStream.BillingRateFullName;
                        dr["ExternalGUID"] = VendorListStream.ExternalGUID = VendorListStream.ExternalGUID == null ? string.Empty : VendorListStream.ExternalGUID;
                        // The column names drop "Ref" compared with their source properties:
                        // PrefillAccountFullName is filled from PrefillAccountRefFullName, and
                        // CurrencyFullName from CurrencyRefFullName.
                        dr["PrefillAccountFullName"] = VendorListStream.PrefillAccountRefFullName = VendorListStream.PrefillAccountRefFullName == null ? string.Empty : VendorListStream.PrefillAccountRefFullName;
                        dr["CurrencyFullName"] = VendorListStream.CurrencyRefFullName = VendorListStream.CurrencyRefFullName == null ? string.Empty : VendorListStream.CurrencyRefFullName;
                        dr["OwnerID"] = VendorListStream.OwnerID = VendorListStream.OwnerID == null ? string.Empty : VendorListStream.OwnerID;

                        // Custom fields are read as parallel name/value arrays at the same index
                        // i, as in the employee table.
                        for (int i = 0; i < VendorListStream.DataExtName.Length; i++)
                        {
                            if (!string.IsNullOrEmpty(VendorListStream.DataExtName[i]))
                            {
                                // A column is added when a custom name is first seen. Rows already
                                // in the table get DBNull for it.
                                if (!(dt.Columns.Contains(VendorListStream.DataExtName[i])))
                                {
                                    dt.Columns.Add(VendorListStream.DataExtName[i]);
                                }
                                // A custom name equal to an existing column, such as Email,
                                // overwrites that column's value for this row.
                                dr[VendorListStream.DataExtName[i]] = VendorListStream.DataExtValue[i];
                            }
                        }

                        // The row joins the table only after its custom-field columns have been
                        // created.
                        dt.Rows.Add(dr);
                    }
                    k++;
                }
            }
            // The name is set after filling and applies even when the collection is empty.
            dt.TableName = "Vendor";
            return dt;
        }
        /// <summary>
        /// Builds the "BuildAssembly" table with one row per non-null TxnLineID of each build. The
        /// build-level fields repeat on every row, and the component fields are read from parallel
        /// arrays at the line's index. There are no custom-field columns.
        /// </summary>
        public DataTable CreateBuildAssemblyDataTable(Streams.QBBuildAssemblylListCollection QbBuildAssemblyListColl)
        {
            DataTable dt = new DataTable();
            // The first columns through QuantityToBuild describe the build itself. ItemRefFullName
            // and the columns after it describe one component line. Column order follows this
            // list, not the order in which values are assigned below.
            dt.Columns.Add("TxnID");
            dt.Columns.Add("ItemInventoryAssemblyRefFullName");
            dt.Columns.Add("TxnNumber");
            dt.Columns.Add("InventorySiteRefFullName");
            dt.Columns.Add("InventorySiteLocationRefFullName");
            dt.Columns.Add("SerialNumber");
            dt.Columns.Add("LotNumber");
            dt.Columns.Add("IsPending");
            dt.Columns.Add("QuantityCanBuild");
            dt.Columns.Add("QuantityOnHand");
            dt.Columns.Add("TxnDate");
            dt.Columns.Add("RefNumber");
            dt.Columns.Add("Memo");
            dt.Columns.Add("QuantityOnSalesOrder");
            dt.Columns.Add("QuantityToBuild");
            dt.Columns.Add("ItemRefFullName");
            dt.Columns.Add("ItemRefDesc");
            dt.Columns.Add("TxnLineID");
            // These two column names add "FullName" to the stream's ItemRefInventorySiteRef and
            // ItemRefInventorySiteLocationRef arrays, which are the arrays that fill them.
            dt.Columns.Add("ItemRefInventorySiteRefFullName");
            dt.Columns.Add("ItemRefInventorySiteLocationRefFullName");
            dt.Columns.Add("ItemRefSerialNumber");
            dt.Columns.Add("ItemRefLotNumber");
            dt.Columns.Add("ItemRefQuantityOnHand");
            dt.Columns.Add("ItemRefQuantityNeeded");

            // A build with several component lines produces several rows, each repeating the
            // build's header values.
            foreach (Streams.BuildAssemblyList BuildAssemblyListStream in QbBuildAssemblyListColl)
            {
                // k starts at zero per build and advances with j, so it is the index of the
                // component line being read.
                int k = 0;
                // The number of line slots is this build's TxnLineID length. An empty array yields
                // no rows for the build.
                for (int j = 0; j < BuildAssemblyListStream.TxnLineID.Length; j++)
                {
                    // Only lines with a TxnLineID produce a row. For TxnLineID {null, "X"}, one
                    // row is made from position 1.
                    if (BuildAssemblyListStream.TxnLineID[k] != null)
                    {
                        DataRow dr = dt.NewRow();
                        // TxnID, ItemInventoryAssemblyRefFullName, TxnNumber, QuantityCanBuild,
                        // QuantityOnHand, TxnDate, RefNumber and QuantityOnSalesOrder are
                        // normalized and also written back to the build object when null.
                        dr["TxnID"] = BuildAssemblyListStream.TxnID = BuildAssemblyListStream.TxnID == null ? string.Empty : BuildAssemblyListStream.TxnID;
                        dr["ItemInventoryAssemblyRefFullName"] = BuildAssemblyListStream.ItemInventoryAssemblyRefFullName = BuildAssemblyListStream.ItemInventoryAssemblyRefFullName == null ? string.Empty : BuildAssemblyListStream.ItemInventoryAssemblyRefFullName;
                        dr["TxnNumber"] = BuildAssemblyListStream.TxnNumber = BuildAssemblyListStream.TxnNumber == null ? string.Empty : BuildAssemblyListStream.TxnNumber;
                        // IsPending is copied as is, with no null-to-empty step, and the build
                        // object is not modified for it.
                        dr["IsPending"] = BuildAssemblyListStream.IsPending;
                        dr["QuantityCanBuild"] = BuildAssemblyListStream.QuantityCanBuild = BuildAssemblyListStream.QuantityCanBuild == null ? string.Empty : BuildAssemblyListStream.QuantityCanBuild;
                        dr["QuantityOnHand"] = BuildAssemblyListStream.QuantityOnHand = BuildAssemblyListStream.QuantityOnHand == null ? string.Empty : BuildAssemblyListStream.QuantityOnHand;
                        dr["TxnDate"] = BuildAssemblyListStream.TxnDate = BuildAssemblyListStream.TxnDate == null ? string.Empty : BuildAssemblyListStream.TxnDate;
                        dr["RefNumber"] = BuildAssemblyListStream.RefNumber = BuildAssemblyListStream.RefNumber == null ? string.Empty : BuildAssemblyListStream.RefNumber;
                        dr["QuantityOnSalesOrder"] = BuildAssemblyListStream.QuantityOnSalesOrder = BuildAssemblyListStream.QuantityOnSalesOrder == null ? string.Empty : BuildAssemblyListStream.QuantityOnSalesOrder;
                        // QuantityToBuild is also copied without the null-to-empty step.
                        dr["QuantityToBuild"] = BuildAssemblyListStream.QuantityToBuild;
                        // Memo, LotNumber, SerialNumber and the two inventory-site fields are
                        // build-level values. A null becomes "" in the row only and is not written
                        // back.
                        dr["Memo"] = BuildAssemblyListStream.Memo == null ? string.Empty : BuildAssemblyListStream.Memo;
                        dr["LotNumber"] = BuildAssemblyListStream.LotNumber == null ? string.Empty : BuildAssemblyListStream.LotNumber;
                        dr["SerialNumber"] = BuildAssemblyListStream.SerialNumber == null ? string.Empty : BuildAssemblyListStream.SerialNumber;
                        dr["InventorySiteRefFullName"] = BuildAssemblyListStream.InventorySiteRefFullName == null ? string.Empty : BuildAssemblyListStream.InventorySiteRefFullName;
                        dr["InventorySiteLocationRefFullName"] = BuildAssemblyListStream.InventorySiteLocationRefFullName == null ? string.Empty : BuildAssemblyListStream.InventorySiteLocationRefFullName;
                        // The component arrays from here on are all indexed with k, so position k
                        // of each array must describe the same component line as TxnLineID[k].
                        if (BuildAssemblyListStream.TxnLineID[k] == null)
                        {
                            dr["TxnLineID"] = string.Empty;
                        }
                        else
                        {
                            dr["TxnLineID"] = BuildAssemblyListStream.TxnLineID[k];
                        }
                        // The component's item name and description are stored per line. A null
                        // entry becomes "" in the row.
                        if (BuildAssemblyListStream.ItemRefFullName[k] == null)
                        {
                            dr["ItemRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefFullName"] = BuildAssemblyListStream.ItemRefFullName[k];
                        }
                        if (BuildAssemblyListStream.ItemRefDesc[k] == null)
                        {
                            dr["ItemRefDesc"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefDesc"] = BuildAssemblyListStream.ItemRefDesc[k];
                        }
                        // The on-hand and needed quantities are copied as text per line, with no
                        // numeric conversion.
                        if (BuildAssemblyListStream.ItemRefQuantityOnHand[k] == null)
                        {
                            dr["ItemRefQuantityOnHand"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefQuantityOnHand"] = BuildAssemblyListStream.ItemRefQuantityOnHand[k];
                        }
                        if (BuildAssemblyListStream.ItemRefQuantityNeeded[k] == null)
                        {
                            dr["ItemRefQuantityNeeded"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefQuantityNeeded"] = BuildAssemblyListStream.ItemRefQuantityNeeded[k];
                        }
                        // Each component line carries its own site and location, separate from the
                        // build-level InventorySiteRefFullName and
                        // InventorySiteLocationRefFullName.
                        if (BuildAssemblyListStream.ItemRefInventorySiteRef[k] == null)
                        {
                            dr["ItemRefInventorySiteRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefInventorySiteRefFullName"] = BuildAssemblyListStream.ItemRefInventorySiteRef[k];
                        }
                        if (BuildAssemblyListStream.ItemRefInventorySiteLocationRef[k] == null)
                        {
                            dr["ItemRefInventorySiteLocationRefFullName"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefInventorySiteLocationRefFullName"] = BuildAssemblyListStream.ItemRefInventorySiteLocationRef[k];
                        }
                        // Serial and lot numbers exist at two levels. These per-line values go to
                        // the ItemRef-prefixed columns, while the build-level ones were set
                        // earlier.
                        if (BuildAssemblyListStream.ItemRefSerialNumber[k] == null)
                        {
                            dr["ItemRefSerialNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefSerialNumber"] = BuildAssemblyListStream.ItemRefSerialNumber[k];
                        }
                        if (BuildAssemblyListStream.ItemRefLotNumber[k] == null)
                        {
                            dr["ItemRefLotNumber"] = string.Empty;
                        }
                        else
                        {
                            dr["ItemRefLotNumber"] = BuildAssemblyListStream.ItemRefLotNumber[k];
                        }
                        // The row is added only after all of its component columns are set.
                        dt.Rows.Add(dr);
                    }
                    // k advances on every pass, including skipped slots, so it stays equal to j.
                    k++;
                }
            }
            // The table is returned with this name even when no build produced a row.
            dt.TableName = "BuildAssembly";
            return dt;
        }


    }
}
