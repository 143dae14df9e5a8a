/*
 * Queries QuickBooks for a general summary report, turns each ReportRet element of the returned
 * XML into a GeneralSummaryReport, and adds it to this collection, which is also the return value.
 * The two populate methods share one parsing body. The first sends the plain query; the second
 * adds a from date and a to date. The raw XML of the last non-empty response is kept in
 * XmlFileData so GetXmlFileData can return it. Before each report, parsing checks a background
 * worker on the TransactionImporter form and returns null as soon as cancellation is requested.
 */
using Streams;
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    /// <summary>
    /// These methods never remove items, so calling a populate method twice on the same instance
    /// appends the second result after the first.
    /// </summary>
    public class GeneralSummaryReportCollection : Collection<GeneralSummaryReport>
    {
        /// <summary>
        /// Holds the raw XML of the most recent non-empty response. It starts as an empty string,
        /// and an empty response leaves the previous text in place.
        /// </summary>
        private string XmlFileData = string.Empty;

		#region Public Methods

        /// <summary>
        /// Fetches the report with no date filter, parses it and returns this collection. On an
        /// empty response it returns the collection unchanged. On cancellation it returns null, but
        /// reports already added stay in the collection.
        /// </summary>
        public Collection<GeneralSummaryReport> PopulateGeneralSummaryReportList(string QBFileName)
        {
            string XmlList = string.Empty;
            XmlList = QBCommonUtilities.GetListFromQuickBook("GeneralSummaryReportQueryRq", QBFileName);
            GeneralSummaryReport gsr;
            // The form registered as TransactionImporter must be open: OpenForms returns null for
            // an unknown name, and reading the worker field would then throw.
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string sCountry = string.Empty;
            sCountry = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            if (XmlList != string.Empty)
            {
                xmldoc.LoadXml(XmlList);
                XmlFileData = XmlList;
                // One GeneralSummaryReport is built for each ReportRet element anywhere in the
                // document, in document order.
                foreach (XmlNode xnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBGeneralSummaryReport.ReportRet.ToString()))
                {
                    // Cancellation is checked once per report, not once per row, so a large report
                    // is parsed completely before the request takes effect.
                    if (!worker.CancellationPending)
                    {
                        // iCols counts ColDesc elements to choose the title slot. iRowDataNode is
                        // a single running index shared by the data, subtotal and total rows of
                        // this report.
                        int iCols = 0;
                        int iRowDataNode = 0;
                        gsr = new GeneralSummaryReport();
                        foreach (XmlNode xchildnode in xnode.ChildNodes)
                        {
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.NumRows.ToString()))
                            {
                                gsr.NumRows = xchildnode.InnerText;
                            }
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.NumColumns.ToString()))
                            {
                                gsr.NumColumns = xchildnode.InnerText;
                            }
                            // Each ColDesc fills the title slot matching its position: the first
                            // ColDesc writes slot 0, the second writes slot 1.
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColDesc.ToString()))
                            {
                                foreach (XmlNode xexnode in xchildnode.ChildNodes)
                                {
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColTitle.ToString()))
                                    {
                                        // A title element with no value attribute, or an empty
                                        // one, is skipped, so its slot keeps whatever it already
                                        // held.
                                        if ((xexnode.Attributes["value"] != null) && (!string.IsNullOrEmpty(xexnode.Attributes["value"].Value.ToString())))
                                        {
                                            // Titles accumulate with a leading space: a ColDesc
                                            // with titles Net and Income turns the slot's prior
                                            // text into that text followed by " Net Income".
                                            gsr.ColDescColTitle[iCols] = gsr.ColDescColTitle[iCols] + " " + xexnode.Attributes["value"].Value.ToString();
                                        }
                                    }
                                }
                                iCols++;
                            }
                            // ReportData children are read in document order. DataRow, SubtotalRow
                            // and TotalRow all write at iRowDataNode, so one index space covers
                            // every row kind in the report, and the target arrays must accept
                            // every index reached.
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ReportData.ToString()))
                            {
                                foreach (XmlNode xexnode in xchildnode.ChildNodes)
                                {
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.DataRow.ToString()))
                                    {

                                        // iRowDataNode advances once for every child node of the
                                        // row, whatever its name. A row with three ColData
                                        // children moves the index by three, and the next row
                                        // starts after them.
                                        foreach (XmlNode xexnode2 in xexnode.ChildNodes)
                                        {

                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.RowData.ToString()))
                                            {
                                                // The RowData element must carry a value attribute;
                                                // otherwise Value is read on null and throws.
                                                gsr.DataRowRowData[iRowDataNode] = xexnode2.Attributes["value"].Value.ToString();
                                            }
                                            // A ColData child writes its value and its colID at
                                            // the same index, which keeps the two arrays paired. A
                                            // missing colID attribute throws.
                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.DataRowColData[iRowDataNode] = xexnode2.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.DataRowColID[iRowDataNode] = xexnode2.Attributes["colID"].Value.ToString();
                                            }
                                            iRowDataNode++;
                                        }

                                    }
                                    // A text row stores its value at rowNumber minus one, so
                                    // rowNumber 3 with value Sales lands in slot 2.
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.TextRow.ToString()))
                                    {
                                        // Item(1) checks for a second attribute and returns null
                                        // when there is none; the value itself is then read by
                                        // name. With only one attribute, row number 1 gets an
                                        // empty string and other row numbers leave their slot
                                        // untouched.
                                        if (xexnode.Attributes.Item(1) != null)
                                        {
                                            gsr.TextRow[Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) - 1] = xexnode.Attributes["value"].Value.ToString();
                                        }
                                        else if (Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) == 1)
                                        {
                                            gsr.TextRow[Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) -1] = "";
                                        }
                                    }
                                    // Subtotal cells continue the running index from the data
                                    // rows, so after a data row with two children the first
                                    // subtotal cell lands in slot 2.
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.SubtotalRow.ToString()))
                                    {

                                        foreach (XmlNode xexnode3 in xexnode.ChildNodes)
                                        {

                                            if (xexnode3.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.SubtotalRowColData[iRowDataNode] = xexnode3.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode3.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.SubtotalRowColID[iRowDataNode] = xexnode3.Attributes["colID"].Value.ToString();
                                            }

                                            iRowDataNode++;
                                        }

                                    }
                                    // Total cells continue the same index. Children other than
                                    // ColData still advance it without storing anything.
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.TotalRow.ToString()))
                                    {

                                        foreach (XmlNode xexnode4 in xexnode.ChildNodes)
                                        {

                                            if (xexnode4.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.TotalRowColData[iRowDataNode] = xexnode4.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode4.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.TotalRowColID[iRowDataNode] = xexnode4.Attributes["colID"].Value.ToString();
                                            }

                                            iRowDataNode++;
                                        }

                                    }
                                }
                            }
                        }
                        // The report is added even when none of its children were recognised.
                        this.Add(gsr);
                    }
                    else { return null; }
                }
                // Releases the parsed nodes; the XML text itself remains in XmlFileData.
                xmldoc.RemoveAll();
            }
            // Returns this instance rather than a copy, so the caller and the collection share the
            // same list.
            return this;
        }


        //GeneralSummaryReportQueryRq - Date filter
        public Collection<GeneralSummaryReport> PopulateGeneralSummaryReportList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // Parsing is the same as in the unfiltered overload; only the request differs, passing
            // FromDate and ToDate through the report-specific date helper.
            string XmlList = string.Empty;
            XmlList = QBCommonUtilities.GetListFromQuickBookByDateGeneralReport("GeneralSummaryReportQueryRq", QBFileName, FromDate, ToDate);
            GeneralSummaryReport gsr;
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            string sCountry = string.Empty;
            sCountry = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            if (XmlList != string.Empty)
            {
                xmldoc.LoadXml(XmlList);
                XmlFileData = XmlList;
                foreach (XmlNode xnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBGeneralSummaryReport.ReportRet.ToString()))
                {
                    // As in the other overload, a cancellation request returns null and leaves
                    // earlier reports in the collection.
                    if (!worker.CancellationPending)
                    {
                        int iCols = 0;
                        int iRowDataNode = 0;
                        gsr = new GeneralSummaryReport();
                        foreach (XmlNode xchildnode in xnode.ChildNodes)
                        {
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.NumRows.ToString()))
                            {
                                gsr.NumRows = xchildnode.InnerText;
                            }
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.NumColumns.ToString()))
                            {
                                gsr.NumColumns = xchildnode.InnerText;
                            }
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColDesc.ToString()))
                            {
                                foreach (XmlNode xexnode in xchildnode.ChildNodes)
                                {
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColTitle.ToString()))
                                    {
                                        if ((xexnode.Attributes["value"] != null) && (!string.IsNullOrEmpty(xexnode.Attributes["value"].Value.ToString())))
                                        {
                                            // Titles accumulate the same way: each non-empty
                                            // ColTitle is appended after a space.
                                            gsr.ColDescColTitle[iCols] =gsr.ColDescColTitle[iCols]+" "+ xexnode.Attributes["value"].Value.ToString();
                                        }
                                    }
                                }
                                iCols++;
                            }
                            if (xchildnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ReportData.ToString()))
                            {
                                foreach (XmlNode xexnode in xchildnode.ChildNodes)
                                {
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.DataRow.ToString()))
                                    {

                                        // The shared running index works exactly as in the
                                        // unfiltered overload, advancing once per child of every
                                        // row.
                                        foreach (XmlNode xexnode2 in xexnode.ChildNodes)
                                        {

                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.RowData.ToString()))
                                            {
                                                gsr.DataRowRowData[iRowDataNode] = xexnode2.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.DataRowColData[iRowDataNode] = xexnode2.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode2.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.DataRowColID[iRowDataNode] = xexnode2.Attributes["colID"].Value.ToString();
                                            }
                                            iRowDataNode++;
                                        }

                                    }
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.TextRow.ToString()))
                                    {
                                        // The second-attribute check works as above: with only one
                                        // attribute, only rowNumber 1 is blanked.
                                        if (xexnode.Attributes.Item(1) != null)
                                        {
                                            gsr.TextRow[Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) - 1] = xexnode.Attributes["value"].Value.ToString();
                                        }
                                        else if (Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) == 1)
                                        {
                                            gsr.TextRow[Convert.ToInt32(xexnode.Attributes["rowNumber"].Value.ToString()) -1] = "";
                                        }
                                    }
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.SubtotalRow.ToString()))
                                    {

                                        foreach (XmlNode xexnode3 in xexnode.ChildNodes)
                                        {

                                            if (xexnode3.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.SubtotalRowColData[iRowDataNode] = xexnode3.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode3.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.SubtotalRowColID[iRowDataNode] = xexnode3.Attributes["colID"].Value.ToString();
                                            }

                                            iRowDataNode++;
                                        }

                                    }
                                    if (xexnode.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.TotalRow.ToString()))
                                    {

                                        foreach (XmlNode xexnode4 in xexnode.ChildNodes)
                                        {

                                            if (xexnode4.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.TotalRowColData[iRowDataNode] = xexnode4.Attributes["value"].Value.ToString();
                                            }
                                            if (xexnode4.Name.Equals(DataProcessingBlocks.QBGeneralSummaryReport.ColData.ToString()))
                                            {
                                                gsr.TotalRowColID[iRowDataNode] = xexnode4.Attributes["colID"].Value.ToString();
                                            }

                                            iRowDataNode++;
                                        }

                                    }
                                }
                            }
                        }
                        this.Add(gsr);
                    }
                    else { return null; }
                }
                xmldoc.RemoveAll();
            }
            return this;
        }

        /// <summary>
        /// Returns the raw response behind the last populate call that had data, or an empty string
        /// if none has.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        #endregion
    }
}
