/*
 * Builds one exchange rate entry per non-blank row of the imported table, with the same progress,
 * cancellation and blank-row handling on the importer's background worker as the estimate import.
 * Each row passes three checks in order: the two currency codes, the rate and the date. A Cancel
 * answer at any check sets skip, which passes over the later checks and keeps the row out of the
 * collection. A No answer ends the whole import with null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using DataProcessingBlocks;

namespace OnlineDataProcessingsImportClass
{
    /// <summary>
    /// Turns spreadsheet rows into exchange rates, one per non-empty row: SourceCurrencyCode,
    /// TargetCurrencyCode, Rate and AsOfDate.
    /// </summary>
    public class ImportOnlineExchangeRateEntry
    {
        #region private declarations
        /// <summary>
        /// Shared instance from GetInstance; isIgnoreAll is reset at the start of every import.
        /// </summary>
        private static ImportOnlineExchangeRateEntry m_ImportOnlineExchangeRateEntry;
        #endregion

        /// <summary>
        /// Set by Abort; while true, long codes, unparsable rates and unparsable dates pass without
        /// a prompt.
        /// </summary>
        public bool isIgnoreAll;
        public bool isQuit;

        #region Constructor
        public ImportOnlineExchangeRateEntry()
        {
        }
        #endregion

        public static ImportOnlineExchangeRateEntry GetInstance()
        {
            if (m_ImportOnlineExchangeRateEntry == null)
            {
                m_ImportOnlineExchangeRateEntry = new ImportOnlineExchangeRateEntry();
            }
            return m_ImportOnlineExchangeRateEntry;
        }

        /// <summary>
        /// Reads the exchange rates of the rows. A currency code longer than three characters, a
        /// rate that is not a number or a date that is not a date is asked about as the other
        /// imports do: Cancel skips the row, No stops the import (null), Ignore and Abort keep
        /// what can be kept (Abort without asking again).
        /// </summary>
        public OnlineExchangeRateQBEntryCollection ImportOnlineExchangeRateData(DataTable dt, ref string logDirectory)
        {
            OnlineExchangeRateQBEntryCollection exchangeRateCollection = new OnlineExchangeRateQBEntryCollection();
            isIgnoreAll = false;
            isQuit = false;
            int rowcnt = 1;
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerProcessLoader;

            foreach (DataRow dr in dt.Rows)
            {
                if (bw.CancellationPending)
                {
                    return null;
                }
                // Integer percent of rows reached: the 2nd of 8 rows reports 25. An empty table
                // never enters the loop, so the division is never by zero.
                bw.ReportProgress((rowcnt * 100) / dt.Rows.Count);
                CommonUtilities.GetInstance().ValidateRowCount = rowcnt + " of " + dt.Rows.Count + " records";
                rowcnt++;

                bool isEmpty = true;
                foreach (DataColumn column in dt.Columns)
                {
                    if (!dr.IsNull(column) && dr[column].ToString() != string.Empty)
                    {
                        isEmpty = false;
                    }
                }
                if (isEmpty)
                {
                    continue;
                }

                OnlineExchangeRateQBEntry exchangeRate = new OnlineExchangeRateQBEntry();
                // Set when the user cancels this row; each later check tests it first, and the row
                // is added only while it stays false.
                bool skip = false;

                #region Currency codes
                foreach (string column in new[] { "SourceCurrencyCode", "TargetCurrencyCode" })
                {
                    // A missing or empty code column leaves that code unset without a prompt.
                    if (skip || !dt.Columns.Contains(column) || dr[column].ToString() == string.Empty)
                    {
                        continue;
                    }
                    // Trimmed before the length test, so surrounding spaces do not count toward
                    // the three-character limit.
                    string code = dr[column].ToString().Trim();
                    if (code.Length > 3 && !isIgnoreAll)
                    {
                        DialogResult result = CommonUtilities.ShowMessage("This " + column + " (" + code + ") is exceeded maximum length of quickbooks online .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                        if (Convert.ToString(result) == "Cancel")
                        {
                            skip = true;
                            continue;
                        }
                        if (Convert.ToString(result) == "No")
                        {
                            return null;
                        }
                        if (Convert.ToString(result) == "Ignore")
                        {
                            // Ignore keeps the first three characters, so "USDX" becomes "USD".
                            code = code.Substring(0, 3);
                        }
                        if (Convert.ToString(result) == "Abort")
                        {
                            // Abort keeps the full code and stops further prompts for this import.
                            isIgnoreAll = true;
                        }
                    }
                    if (column == "SourceCurrencyCode")
                    {
                        exchangeRate.SourceCurrencyCode = code;
                    }
                    else
                    {
                        exchangeRate.TargetCurrencyCode = code;
                    }
                }
                #endregion

                #region Rate
                if (!skip && dt.Columns.Contains("Rate") && dr["Rate"].ToString() != string.Empty)
                {
                    decimal rate;
                    // Parsed with the invariant culture and NumberStyles.Any, so "1,234.5" gives
                    // 1234.5 whatever the machine's regional settings are.
                    if (decimal.TryParse(dr["Rate"].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out rate))
                    {
                        exchangeRate.Rate = rate;
                    }
                    else if (!isIgnoreAll)
                    {
                        // Ignore and Abort keep the row with no rate assigned; with isIgnoreAll
                        // already set, an invalid rate is left unassigned without a prompt.
                        DialogResult result = CommonUtilities.ShowMessage("This Rate (" + dr["Rate"].ToString() + ") is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                        if (Convert.ToString(result) == "Cancel")
                        {
                            skip = true;
                        }
                        else if (Convert.ToString(result) == "No")
                        {
                            return null;
                        }
                        else if (Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                        }
                    }
                }
                #endregion

                #region AsOfDate
                if (!skip && dt.Columns.Contains("AsOfDate") && dr["AsOfDate"].ToString() != string.Empty)
                {
                    DateTime asOfDate;
                    // Also parsed with the invariant culture, so the machine's regional date
                    // format has no effect.
                    if (DateTime.TryParse(dr["AsOfDate"].ToString(), CultureInfo.InvariantCulture, DateTimeStyles.None, out asOfDate))
                    {
                        exchangeRate.AsOfDate = asOfDate;
                    }
                    else if (!isIgnoreAll)
                    {
                        // As with the rate, Ignore or Abort keeps the row with no AsOfDate
                        // assigned.
                        DialogResult result = CommonUtilities.ShowMessage("This AsOfDate (" + dr["AsOfDate"].ToString() + ") is not valid for quickbooks .If you press cancel this record will not be added to QuickBooks.If Ignore it will proceed.", MessageBoxIcon.Warning);
                        if (Convert.ToString(result) == "Cancel")
                        {
                            skip = true;
                        }
                        else if (Convert.ToString(result) == "No")
                        {
                            return null;
                        }
                        else if (Convert.ToString(result) == "Abort")
                        {
                            isIgnoreAll = true;
                        }
                    }
                }
                #endregion

                // A cancelled row is dropped; a row whose values failed but were ignored is still
                // added with only the fields that were set.
                if (!skip)
                {
                    exchangeRateCollection.Add(exchangeRate);
                }
            }
            return exchangeRateCollection;
        }
    }
}
