/*
 * Fills this invoice collection from an "InvoiceQueryRq" request sent to QuickBooks through
 * QBCommonUtilities, using one of several filter mixes: date range, reference-number range, paid
 * status and entity list. Each Populate overload differs only in which QBCommonUtilities helper
 * builds the request. The Modified overloads call the matching Modified helpers. Every overload
 * passes the returned XML string to getInvoiceData and returns this same instance rather than a
 * new collection. The last method parses the XML itself and returns line IDs in document order,
 * marking group line IDs with a prefix, while watching the item-loader background worker for
 * cancellation.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using TransactionImporter;
using EDI.Constant;


namespace Streams
{
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// Filters by transaction date range, reference-number range and entity list. The XML is
        /// passed to getInvoiceData, and the method returns this collection so the call can be
        /// chained or assigned.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            string outputXMLFromQuickBooks = string.Empty;

            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);

            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Same date and reference-number filtering as the overload above, but without an entity
        /// list, so GetListFromQuickBook receives only the two ranges.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);


            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Same filters as the first overload, but the request is built by
        /// ModifiedGetListFromQuickBook instead of GetListFromQuickBook.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter, bool flag)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Modified-helper variant of the date and reference-number range query, without an entity
        /// list.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Filters only by the entity list, with no date, reference or paid-status limits.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookEntityFilter("InvoiceQueryRq", QBFileName, entityFilter);

            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Filters by paid status and entity list. PaidStatus is passed through unchanged as a
        /// string, so its accepted values are whatever GetListFromQuickBookPaidStatus understands.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, string PaidStatus, List<string> entityFilter, bool flag)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, PaidStatus, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Paid-status-only query, without an entity list.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Combines a date range with paid status and the entity list through
        /// GetListFromQuickBookDatePaid.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string PaidStatus, List<string> entityFilter, bool flag)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookDatePaid("InvoiceQueryRq", QBFileName, FromDate, ToDate, PaidStatus, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Date range plus paid status, without an entity list.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookDatePaid("InvoiceQueryRq", QBFileName, FromDate, ToDate, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Modified-helper counterpart of the date range, paid status and entity list query.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string PaidStatus, List<string> entityFilter, bool flag)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBookDatePaid("InvoiceQueryRq", QBFileName, FromDate, ToDate, PaidStatus, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }


        /// <summary>
        /// Modified-helper counterpart of the date range and paid status query, without an entity
        /// list.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBookDatePaid("InvoiceQueryRq", QBFileName, FromDate, ToDate, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        /// <summary>
        /// Combines the reference-number range with paid status and the entity list. No dates are
        /// passed.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            string outputXMLFromQuickBooks = string.Empty;

            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookRefPaid("InvoiceQueryRq", QBFileName, FromRefnum, ToRefnum, PaidStatus, entityFilter);

            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Reference-number range plus paid status, without an entity list.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookRefPaid("InvoiceQueryRq", QBFileName, FromRefnum, ToRefnum, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Applies every filter at once (dates, reference numbers, paid status, entities) through
        /// the eight-argument GetListFromQuickBookPaidStatus overload.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Requests invoices with no filter beyond the company file name.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// All filters except the entity list.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Modified-helper variant of the all-filters query with an entity list.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus, List<string> entityFilter)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus, entityFilter);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }
        /// <summary>
        /// Modified-helper variant of the all-filters query without an entity list.
        /// </summary>
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, string FromRefnum, string ToRefnum, string PaidStatus)
        {
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.ModifiedGetListFromQuickBookPaidStatus("InvoiceQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, PaidStatus);
            getInvoiceData(outputXMLFromQuickBooks);
            return this;
        }

        // Populates the invoice line ids in sequence, including the lines of group lines
        public List<string> PopulateInvoicesTxnIdAndGroupTxnIdInSequence(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Entries are appended in the order the XML presents them. Within each invoice, plain
            // line IDs and group line IDs are therefore interleaved exactly as the lines appear.
            List<string> sequentialLineIDList = new List<string>(); 
            string outputXMLFromQuickBooks = string.Empty;
            outputXMLFromQuickBooks = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromRefnum, ToRefnum);
            InvoicesList invoiceData;
            // The open form named "TransactionImporter" is cast to read its
            // backgroundWorkerQBItemLoader. If that form is not open, the cast yields null and
            // reading the field throws NullReferenceException.
            BackgroundWorker bw = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument inDoc = new XmlDocument();
            // An empty response skips all parsing, and the method returns an empty list.
            if (outputXMLFromQuickBooks != string.Empty)
            {
                inDoc.LoadXml(outputXMLFromQuickBooks);
                // Stores the raw response on the XmlFileData member, so other members of this
                // class can see the last XML fetched here.
                XmlFileData = outputXMLFromQuickBooks;
                foreach (XmlNode oNodes in inDoc.GetElementsByTagName(QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Once cancellation is requested, each remaining invoice node is skipped
                    // without work. The loop still runs to the end, and the IDs gathered so far
                    // are returned.
                    if (!bw.CancellationPending)
                    {
                        // invoiceData is only a scratch object for this invoice. It is never added
                        // to the collection, so nothing written to it reaches the caller.
                        invoiceData = new InvoicesList();
                        foreach (XmlNode childNode in oNodes.ChildNodes)
                        {
                            // For an ordinary line, each direct TxnLineID child is appended to the
                            // list unchanged.
                            if (childNode.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                foreach (XmlNode childNode1 in childNode.ChildNodes)
                                {
                                    if (childNode1.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        invoiceData.TxnID = childNode1.InnerText;
                                        sequentialLineIDList.Add(invoiceData.TxnID);
                                    }
                                }
                            }


                            if (childNode.Name.Equals(QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {

                                // The enum value is turned into a relative XPath such as
                                // "./ItemGroupRef", which matches only a direct child of the group
                                // node. When that child is missing, an empty placeholder is added
                                // to the scratch invoice.
                                if (childNode.SelectSingleNode("./" + QBInvoicesList.ItemGroupRef) == null)
                                {
                                    invoiceData.ItemGroupFullName.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + QBInvoicesList.Desc) == null)
                                {
                                    invoiceData.GroupDesc.Add("");
                                }

                                // A missing Quantity adds null rather than an empty string to
                                // GroupQuantity. Like the other placeholders, it stays on the
                                // scratch object.
                                if (childNode.SelectSingleNode("./" + QBInvoicesList.Quantity) == null)
                                {
                                    invoiceData.GroupQuantity.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure) == null)
                                {
                                    invoiceData.UOM.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + QBInvoicesList.IsPrintItemsInGroup) == null)
                                {
                                    invoiceData.IsPrintItemsInGroup.Add("");
                                }
                                // Replaces the itemList member with a fresh QBItemDetails each
                                // time a group line is met, discarding whatever that field held
                                // before.
                                itemList = new QBItemDetails();

                                // Only the group's own direct children are scanned. Its TxnLineID
                                // is recorded, and the InvoiceLineRet entries nested inside the
                                // group are not read by this loop.
                                foreach (XmlNode InvoiceLineGroupLineGroupNode in childNode.ChildNodes)
                                {
                                    if (InvoiceLineGroupLineGroupNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        string TxnID = "";
                                        // IDs longer than 36 characters are cut to their first 36
                                        // and then trimmed. For example, a 40-character text gives
                                        // Remove(36, 4), which leaves characters 0 to 35. Text of
                                        // 36 characters or fewer is kept as is, without trimming.
                                        if (InvoiceLineGroupLineGroupNode.InnerText.Length > 36)
                                        {
                                            TxnID = InvoiceLineGroupLineGroupNode.InnerText.Remove(36, InvoiceLineGroupLineGroupNode.InnerText.Length - 36).Trim();
                                        }
                                        else
                                        {
                                            TxnID = InvoiceLineGroupLineGroupNode.InnerText;
                                        }
                                        // The prefix marks the entry as a group line, so for
                                        // example "ABC-1" becomes "GroupTxnLineID_ABC-1". Callers
                                        // can tell group IDs from plain line IDs in the same
                                        // sequence.
                                        sequentialLineIDList.Add("GroupTxnLineID_" + TxnID);
                                    }

                                }

                                
                            }


                        }
                    }
                }
            }
            // The list may be empty when the response was empty, when no lines were found or when
            // cancellation came before the first invoice.
            return sequentialLineIDList;
        }
    }
}
