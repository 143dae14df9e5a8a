/*
 * Fetches a general detail report from QuickBooks as XML text, either over all dates or over a
 * date range, and parses each ReportRet into a GeneralDetailReport that is added to this
 * collection. Both public methods hand the reply to one parser. The parser returns the collection
 * itself, or null when the importer's background worker asks to cancel. The collection is never
 * cleared, so repeated calls append more reports. The reply text is kept for GetXmlFileData, and
 * the TransactionImporter form must be open while parsing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    /// <summary>
    /// The general detail report read from QuickBooks (GeneralDetailReportQueryRq) of the type
    /// in QBCommonUtilities.GeneralDetailReportValue, one GeneralDetailReport per ReportRet.
    /// </summary>
    public class GeneralDetailReportCollection : Collection<GeneralDetailReport>
    {
        #region Private Members
        /// <summary>
        /// Stays empty until a reply parses, and keeps the previous reply when a later call
        /// receives empty text.
        /// </summary>
        private string XmlFileData = string.Empty;
        #endregion

        #region Public Methods
        /// <summary>
        /// The report over all dates. Null when the export was cancelled.
        /// </summary>
        public Collection<GeneralDetailReport> PopulateGeneralDetailReportList(string QBFileName)
        {
            return GetGeneralDetailReportValuesFromXML(QBCommonUtilities.GetListFromQuickBook("GeneralDetailReportQueryRq", QBFileName));
        }

        /// <summary>
        /// The report over the period FromDate to ToDate. Null when the export was cancelled.
        /// </summary>
        public Collection<GeneralDetailReport> PopulateGeneralDetailReportList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            return GetGeneralDetailReportValuesFromXML(QBCommonUtilities.GetListFromQuickBookByDateGeneralReport("GeneralDetailReportQueryRq", QBFileName, FromDate, ToDate));
        }

        /// <summary>
        /// Returns the raw text of the last non-empty reply read.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Reads each ReportRet: the row and column counts, the column titles by column, and the
        /// cells of the data, subtotal and total rows at one running position (the cell's colID
        /// beside its value), the text rows by row number.
        /// </summary>
        private Collection<GeneralDetailReport> GetGeneralDetailReportValuesFromXML(string xmlList)
        {
            // The worker is taken from the open TransactionImporter form before any other step. If
            // that form is not open, the cast yields null and reading the worker throws.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // An empty or null reply returns the collection unchanged rather than null, so callers
            // can tell it apart from a cancel.
            if (string.IsNullOrEmpty(xmlList))
            {
                return this;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlList);
            // This is set after LoadXml, so malformed text throws before it can replace the stored
            // reply.
            XmlFileData = xmlList;
            foreach (XmlNode reportNode in doc.GetElementsByTagName("ReportRet"))
            {
                // Cancellation is checked once per report. Reports added before the cancel stay in
                // the collection even though null is returned.
                if (bw.CancellationPending)
                {
                    return null;
                }
                GeneralDetailReport report = new GeneralDetailReport();
                int column = 0;
                // cell is not reset per row. A DataRow of 3 cells fills places 0-2, and a
                // following TotalRow fills places 3-5 of the total arrays, leaving places 3-5 of
                // the data arrays null.
                int cell = 0;
                foreach (XmlNode child in reportNode.ChildNodes)
                {
                    switch (child.Name)
                    {
                        case "NumRows":
                            report.NumRows = child.InnerText;
                            break;
                        case "NumColumns":
                            report.NumColumns = child.InnerText;
                            break;
                        case "ColDesc":
                            foreach (XmlNode title in child.SelectNodes("ColTitle[@value]"))
                            {
                                // Several ColTitle values in one column are joined by spaces: null
                                // + " " + "Total" trims to "Total", then "Total" + " " + "Amount"
                                // gives "Total Amount".
                                report.ColDescColTitle[column] = (report.ColDescColTitle[column] + " " + title.Attributes["value"].Value).Trim();
                            }
                            // The counter advances once per ColDesc, even one with no titles, so
                            // titles stay aligned with column positions.
                            column++;
                            break;
                        case "ReportData":
                            foreach (XmlNode row in child.ChildNodes)
                            {
                                if (row.Name == "TextRow")
                                {
                                    // rowNumber is 1-based, so row 1 lands at index 0. Text rows
                                    // do not advance cell.
                                    report.TextRow[Convert.ToInt32(row.Attributes["rowNumber"].Value) - 1] = row.Attributes["value"] == null ? string.Empty : row.Attributes["value"].Value;
                                    continue;
                                }
                                foreach (XmlNode data in row.ChildNodes)
                                {
                                    if (data.Name == "ColData")
                                    {
                                        string value = data.Attributes["value"] == null ? string.Empty : data.Attributes["value"].Value;
                                        // Each ColData must carry colID; a missing one throws
                                        // NullReferenceException.
                                        string colID = data.Attributes["colID"].Value;
                                        switch (row.Name)
                                        {
                                            case "DataRow":
                                                report.DataRowColData[cell] = value;
                                                report.DataRowColID[cell] = colID;
                                                break;
                                            case "SubtotalRow":
                                                report.SubtotalRowColData[cell] = value;
                                                report.SubtotalRowColID[cell] = colID;
                                                break;
                                            case "TotalRow":
                                                report.TotalRowColData[cell] = value;
                                                report.TotalRowColID[cell] = colID;
                                                break;
                                        }
                                    }
                                    // This runs for every child of the row, not only ColData, so
                                    // any other element inside a row still uses up a place.
                                    cell++;
                                }
                            }
                            break;
                    }
                }
                Add(report);
            }
            return this;
        }
        #endregion
    }
}
