/*
 * Builds a ledger export table from the QuickBooks Online "GeneralLedger" report, on an accrual
 * basis, for a given date range. GetHandiLedger fetches the report and creates seven text columns.
 * It then passes each top-level section's nested rows to PrintRows1. PrintRows1 walks those rows
 * recursively, maps fixed column positions into table rows and adds them in report order.
 * GetRowProperty and GetChoiceElementIndex find a typed child of a report row by its element-name
 * tag.
 */
using System;
using System.Data;
using Intuit.Ipp.Data;
using Intuit.Ipp.ReportService;
using System.Threading.Tasks;
using System.Globalization;

namespace DataProcessingBlocks
{
    public partial class GenerateExportData
    {
        public async Task<DataTable> GetHandiLedger(DataTable ReportData, string from, string to)
        {
            // The response format is set to JSON before the report service is built on this
            // context.
            var serviceContext = await CommonUtilities.GetQBOServiceContext(null);
            ((Intuit.Ipp.Core.Configuration.IRequestResponse)(serviceContext.IppConfiguration.Message.Response)).SerializationFormat = Intuit.Ipp.Core.Configuration.SerializationFormat.Json;
            Intuit.Ipp.ReportService.ReportService service = new Intuit.Ipp.ReportService.ReportService(serviceContext);
            service.accounting_method = "Accrual";
            service.start_date = from;
            service.end_date = to;
            DataTable dt1 = new DataTable();
            try
            {
                Report report = service.ExecuteReport("GeneralLedger");
                // These column names must match the ones PrintRows1 writes to, or the indexer
                // assignments there will fail.
                dt1.Columns.Add("AccountName");
                dt1.Columns.Add("AccountNumber");
                dt1.Columns.Add("TransactionType");
                dt1.Columns.Add("Reference");
                dt1.Columns.Add("Date");
                dt1.Columns.Add("Description");
                dt1.Columns.Add("Amount");
                for (int i = 0; i < report.Rows.Length; i++)
                {
                    // Only top-level rows holding a nested Rows element are walked; other
                    // top-level rows add nothing.
                    var subRow = GetRowProperty<Rows>(report.Rows[i], ItemsChoiceType1.Rows);
                    if (subRow != null)
                        PrintRows1(subRow.Row, dt1);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return dt1;
        }
        /// <summary>
        /// Each row with column data becomes one table row, and any nested Rows are then recursed
        /// into, so sections are flattened depth-first.
        /// </summary>
        private static DataRow PrintRows1(Row[] rows, DataTable dt)
        {
            DataRow dr = dt.NewRow();
            if (rows != null)
            {
                for (int i = 0; i < rows.Length; i++)
                {
                    dr = dt.NewRow();
                    Row row = rows[i];
                    ColData[] colArray = GetRowProperty<ColData[]>(row, ItemsChoiceType1.ColData);
                    if (colArray != null)
                    {
                        dr = dt.NewRow();
                        // The account name and id come from column 5 unless its text is "-Split-",
                        // in which case both stay empty.
                        if (colArray[5].value.ToString() != "-Split-")
                        {
                            dr["AccountName"] = colArray[5].value;
                            dr["AccountNumber"] = colArray[5].id;
                        }

                        if (colArray[0].value != null)
                        {
                            DateTime newdate;
                            // Dates are parsed with invariant culture and written day-month-year
                            // with dashes; unparseable values leave Date empty.
                            if (DateTime.TryParse(colArray[0].value, CultureInfo.InvariantCulture, DateTimeStyles.None, out newdate))
                                dr["Date"] = newdate.ToString("dd-MM-yyyy");
                        }

                        dr["TransactionType"] = "J";
                        if (colArray[2].value.ToString() != "")
                            dr["Reference"] = "\"" + colArray[2].value + "\"";
                        if (colArray[4].value != null)
                        {
                            var str = colArray[4].value;
                            // Longer text is cut to its first 40 characters, so a 55-character
                            // memo keeps characters 0 to 39.
                            if (str.Length <= 40)
                                dr["Description"] = colArray[4].value;
                            else
                                dr["Description"] = str.ToString().Substring(0, 40);
                        }

                        if (colArray[6].value != null)
                        {
                            decimal val;
                            // The custom ".00" format always gives two decimals and drops a
                            // leading zero: "1234.5" becomes "1234.50" and "0.5" becomes ".50".
                            if (decimal.TryParse(colArray[6].value, NumberStyles.Number, CultureInfo.InvariantCulture, out val))
                                dr["Amount"] = val.ToString(".00", CultureInfo.InvariantCulture);
                        }

                        dt.Rows.Add(dr);
                    }
                    Rows rowsSub = GetRowProperty<Rows>(row, ItemsChoiceType1.Rows);
                    if (rowsSub != null)
                        PrintRows1(rowsSub.Row, dt);
                }
            }
            return dr;
        }

        private static DataRow PrintColData(ColData[] colData, DataTable dt)
        {
            // Copies values by position into a new row and returns it without adding it to the
            // table.
            DataRow dr = dt.NewRow();
            for (int i = 0; i < colData.Length; i++)
            {
                dr[i] = colData[i].value;
            }
            return dr;
        }

        /// <summary>
        /// Returns default(T) (null for reference types) when the row has no element of that kind.
        /// </summary>
        private static T GetRowProperty<T>(Row row, ItemsChoiceType1 itemsChoiceType)
        {
            int index = GetChoiceElementIndex(row, itemsChoiceType);
            if (index == -1)
                return default(T);
            return (T)row.AnyIntuitObjects[index];
        }

        /// <summary>
        /// ItemsElementName is read as a tag array parallel to AnyIntuitObjects, and the first
        /// matching index is returned, or -1 if the tags are null or have no match.
        /// </summary>
        private static int GetChoiceElementIndex(Row row, ItemsChoiceType1 itemsChoiceType)
        {
            if (row.ItemsElementName != null)
            {
                for (int i = 0; i < row.ItemsElementName.Length; i++)
                {
                    if (row.ItemsElementName[i] == itemsChoiceType)
                        return i;
                }
            }

            return -1;
        }
    }
}
