/*
 * Fetches invoices for a date range through ModifiedGetListFromQuickBook and rebuilds each
 * InvoiceRet element of the XML response as one InvoicesList record, which is appended to this
 * collection. Header values go into single properties. Standalone lines, line groups and the lines
 * nested inside groups each fill their own set of parallel lists, padded with placeholders so that
 * one index means one line. For each nested line after the first in a group it calls
 * checkGroupNullEntries, which pads the group-level lists. Custom fields from every level share
 * the DataExtName and DataExtValue lists. Before each invoice it polls a background worker on the
 * open TransactionImporter form, and a pending cancellation ends the method with null.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using DataProcessingBlocks;
using System.Globalization;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.ObjectModel;


namespace Streams
{
    public partial class QBInvoicesListCollection : System.Collections.ObjectModel.Collection<InvoicesList>
    {
        /// <summary>
        /// Loads invoices for the date range and turns each InvoiceRet element into one
        /// InvoicesList record, which is appended to this collection. It returns this collection,
        /// or null if the load is cancelled partway. Records added before the cancellation stay in
        /// the collection. The collection is not cleared first, so repeated calls add to the
        /// earlier results.
        /// </summary>
        public System.Collections.ObjectModel.Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // strQBFileName holds the XML text returned by the helper, not a path. The file name
            // passed in is used only as an argument to the helper, and this text is what gets
            // parsed and stored in XmlFileData.
            String strQBFileName = string.Empty;
            // The response arrives as one XML string. When it is empty nothing is parsed, and the
            // collection comes back unchanged.
            strQBFileName = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName,FromDate,ToDate);            
            // objInvList is given a new record at the start of each invoice, so no value from one
            // invoice can carry into the next. The object added to the collection is that
            // per-invoice instance.
            InvoicesList objInvList;
            // This requires the form registered as "TransactionImporter" to be open. Only the
            // CancellationPending flag of its background worker is read here.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // One XmlDocument holds the whole response. It is emptied with RemoveAll only after
            // the last invoice, so after a cancellation its nodes stay loaded until the document
            // is no longer referenced.
            XmlDocument xmlDocQBInvList = new XmlDocument();
            // cultureInfo is a plain string holding a region display name, not a CultureInfo
            // object. The date tests below compare it by exact, case-sensitive text, and number
            // parsing does not use it.
            string cultureInfo = string.Empty;
            // The region's display name picks the date layout for every date field below. "United
            // States" gives month-first output; any other region gives day-first. For example, the
            // fourth of March is written as 03/04/yyyy in the first case and 04/03/yyyy in the
            // second.
            cultureInfo = RegionInfo.CurrentRegion.DisplayName;
            // The test is against string.Empty only. Text made only of whitespace passes it and
            // reaches LoadXml, which throws for anything that is not well-formed XML.
            if (strQBFileName != string.Empty)
            {
                // LoadXml parses the entire response before any invoice is read. Malformed XML
                // raises an XmlException out of this method, with no record added and XmlFileData
                // left unchanged.
                xmlDocQBInvList.LoadXml(strQBFileName);
                // The raw response is kept on the collection as well as the parsed records.
                this.XmlFileData = strQBFileName;
                // GetElementsByTagName matches InvoiceRet elements at any depth and in document
                // order, so records are appended in the order of the response. For example, with
                // no cancellation, a response holding three InvoiceRet elements adds three records
                // after whatever the collection already held.
                foreach (XmlNode nodeQBInvListRet in xmlDocQBInvList.GetElementsByTagName(DataProcessingBlocks.QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, before that invoice is parsed.
                    // Once it is seen, the method returns null at once and no further invoices are
                    // read.
                    if (!backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // j counts the standalone InvoiceLineRet elements read so far in this
                        // invoice. It is used below as the index of the current line's entry in
                        // TxnLineID.
                        int j = 0, k = 0, l = 0;
                        // Every list filled below belongs to this record. The index rules for
                        // lines therefore apply within one invoice and start again from the next
                        // record.
                        objInvList = new InvoicesList();
                        // Each child is tested against every field name with separate if
                        // statements rather than else-if. A header child's position among its
                        // siblings therefore does not matter, and a child whose name matches
                        // nothing is skipped silently. Line, group and custom-field children are
                        // handled by the regions further down in the same pass.
                        foreach (XmlNode nodeInvList in nodeQBInvListRet.ChildNodes)
                        {

                            // Only a direct TxnID child sets the invoice id. The TxnID inside
                            // LinkedTxn is a grandchild and goes to LinkTxnID, so it cannot
                            // overwrite this value.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                objInvList.TxnID = nodeInvList.InnerText;
                            // This is the only header field matched with EndsWith instead of exact
                            // equality. Any child whose name ends in that text is read into
                            // TxnNumber.
                            if (nodeInvList.Name.EndsWith(DataProcessingBlocks.QBInvoicesList.TxnNumber.ToString()))
                                objInvList.TxnNumber = nodeInvList.InnerText;
                            // Reference elements are not read as a whole; only their named
                            // children are copied. When the same child appears more than once, the
                            // last one wins.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerRef.ToString()))
                            {
                                // CustomerRef is the only reference whose ListID is kept along
                                // with its FullName. The other references below copy FullName
                                // alone.
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    // The ListID test and the FullName test are independent, so a
                                    // CustomerRef holding both fills both properties in one pass.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.ListID.ToString()))
                                        objInvList.CustomerListID = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.CustomerFullName = child.InnerText;
                                }
                            }
                            // This is the header-level class. A ClassRef inside a line is a
                            // grandchild of the invoice, and the line region reads it into
                            // ClassRefFullName instead.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                            {
                                // A ClassRef without a FullName child leaves ClassFullName as the
                                // new record started it.
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.ClassFullName = child.InnerText;
                                }
                            }
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.ARAccountFullName = child.InnerText;
                                }
                            }
                            // TemplateRef contributes only its FullName, which goes to
                            // TemplateFullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.TemplateFullName = child.InnerText;
                                }
                            }
                            // TxnDate is only reformatted here, never checked against the
                            // requested range. The stored value is a string in one of the two
                            // layouts, or the original text.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnDate.ToString()))
                            {
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture. If the
                                    // text cannot be parsed, the catch keeps the text exactly as
                                    // received instead of failing the invoice. The same pattern is
                                    // used for every date field below.
                                    DateTime txndate = Convert.ToDateTime(nodeInvList.InnerText);
                                    // Every date field repeats this test against the same
                                    // cultureInfo string, so all dates read in one run share one
                                    // layout.
                                    if (cultureInfo == "United States")
                                    {
                                        // In a .NET custom format string each / is replaced by the
                                        // current culture's date separator. On a machine whose
                                        // separator is a dot or a dash, the stored text uses that
                                        // character instead of a slash.
                                        objInvList.TxnDate = txndate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        // The day-first layout is used for every display name
                                        // other than the exact text tested above, including
                                        // regions that themselves write dates month-first.
                                        objInvList.TxnDate = txndate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Because the fallback stores the raw text, TxnDate can hold a
                                    // layout other than the two above. A consumer cannot count on
                                    // it parsing with either one.
                                    objInvList.TxnDate = nodeInvList.InnerText;
                                }
                            }
                            // RefNumber is copied as text, with no trimming or length limit.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.RefNumber.ToString()))
                                objInvList.RefNumber = nodeInvList.InnerText;
                            // The billing and shipping address blocks share the same child names
                            // and differ only in the target fields.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.BillAddress.ToString()))
                            {
                                // Only the listed address children are copied, and any other child
                                // of BillAddress is ignored. A missing child leaves the matching
                                // property as the new record started it.
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                        objInvList.Addr1 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                        objInvList.Addr2 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                        objInvList.Addr3 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                        objInvList.Addr4 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                        objInvList.Addr5 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                        objInvList.City = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                        objInvList.State = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                        objInvList.PostalCode = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                        objInvList.Country = child.InnerText;
                                }
                            }
                            // The shipping block writes its first line to shipAddr1, spelled with
                            // a lowercase s, while the rest use the ShipAddr prefix.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                        objInvList.shipAddr1 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                        objInvList.ShipAddr2 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                        objInvList.ShipAddr3 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                        objInvList.ShipAddr4 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                        objInvList.ShipAddr5 = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                        objInvList.ShipCity = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                        objInvList.ShipState = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                        objInvList.ShipPostalCode = child.InnerText;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                        objInvList.ShipCountry = child.InnerText;
                                }
                            }
                            // Flag fields are kept as the element's text, so consumers get strings
                            // rather than bool values. The same holds for IsFinanceCharge, IsPaid,
                            // IsToBePrinted, IsToBeEmailed and IsTaxIncluded.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPending.ToString()))
                                objInvList.ISPending = nodeInvList.InnerText;
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsFinanceCharge.ToString()))
                                objInvList.IsFinanceCharge = nodeInvList.InnerText;
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.PONumber.ToString()))
                                objInvList.PONumber = nodeInvList.InnerText;
                            // TermsRef contributes only its FullName, which goes to TermsFullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.TermsFullName = child.InnerText;
                                }
                            }
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime duedate = Convert.ToDateTime(nodeInvList.InnerText);
                                    if (cultureInfo == "United States")
                                    {
                                        objInvList.DueDate = duedate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvList.DueDate = duedate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvList.DueDate = nodeInvList.InnerText;
                                }
                            }
                            // SalesRepRef likewise copies only its FullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.SalesRepFullName = child.InnerText;
                                }
                            }
                            // FOB is copied as text without conversion.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.FOB.ToString()))
                                objInvList.FOB = nodeInvList.InnerText;
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime shipdate = Convert.ToDateTime(nodeInvList.InnerText);
                                    if (cultureInfo == "United States")
                                    {
                                        objInvList.ShipDate = shipdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvList.ShipDate = shipdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvList.ShipDate = nodeInvList.InnerText;
                                }
                            }
                            // ShipMethodRef copies only its FullName, into ShipMethodFullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.ShipMethodFullName = child.InnerText;
                                }
                            }
                            // Memo is stored as text, with no trimming or length limit.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.Memo.ToString()))
                                objInvList.Memo = nodeInvList.InnerText;
                            // This is the header-level sales tax item. Tax codes on lines are read
                            // separately into SalesTaxCodeFullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {

                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))


                                        objInvList.ItemSalesTaxFullName = child.InnerText;
                                }
                            }
                            // SalesTaxPercentage stays text, while the applied amount and the
                            // balances are converted to decimal. A percentage that is not a number
                            // is therefore kept rather than rejected.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxPercentage.ToString()))
                                objInvList.SalesTaxPercentage = nodeInvList.InnerText;
                            // Header amounts are converted without a try block. Text that cannot
                            // be read as a decimal throws, and the exception leaves this method.
                            // The line-level amounts below store null instead.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.AppliedAmount.ToString()))
                                objInvList.AppliedAmount = Convert.ToDecimal(nodeInvList.InnerText, CultureInfo.InvariantCulture);

                            // InvariantCulture fixes the decimal point as '.'. For example,
                            // "1234.50" becomes 1234.50 whatever the machine's regional settings,
                            // whereas the date fields follow the region.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemaining.ToString()))
                                objInvList.BalanceRemaining = Convert.ToDecimal(nodeInvList.InnerText, CultureInfo.InvariantCulture);

                            // Only the currency's FullName is kept. The rate comes from the
                            // separate ExchangeRate element.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.CurrencyFullName = child.InnerText;
                                }
                            }
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.ExchangeRate.ToString()))
                                objInvList.ExchangeRate = Convert.ToDecimal(nodeInvList.InnerText, CultureInfo.InvariantCulture);

                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                                objInvList.BalanceRemainingInHomeCurrency = Convert.ToDecimal(nodeInvList.InnerText, CultureInfo.InvariantCulture);
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPaid.ToString()))
                                objInvList.IsPaid = nodeInvList.InnerText;
                            // CustomerMsgRef copies only its FullName, into CustomerMsgFullName.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.CustomerMsgFullName = child.InnerText;
                                }
                            }
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBePrinted.ToString()))
                                objInvList.IsToBePrinted = nodeInvList.InnerText;
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBeEmailed.ToString()))
                                objInvList.IsToBeEmailed = nodeInvList.InnerText;
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsTaxIncluded.ToString()))
                                objInvList.IsTaxIncluded = nodeInvList.InnerText;
                            // This is the customer's tax code at header level. Tax codes on lines
                            // fill the SalesTaxCodeFullName list instead.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                        objInvList.CustomerSalesTaxCodeFullName = child.InnerText;
                                }
                            }
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountAmount.ToString()))
                                objInvList.SuggestedDiscountAmount = Convert.ToDecimal(nodeInvList.InnerText, CultureInfo.InvariantCulture);

                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime suggesteddiscountdate = Convert.ToDateTime(nodeInvList.InnerText);
                                    if (cultureInfo == "United States")
                                    {
                                        objInvList.SuggestedDiscountDate = suggesteddiscountdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvList.SuggestedDiscountDate = suggesteddiscountdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvList.SuggestedDiscountDate = nodeInvList.InnerText;
                                }
                            }
                            // Other at header level is a single text property, separate from the
                            // per-line Other1 and Other2 lists.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other.ToString()))
                                objInvList.Other = nodeInvList.InnerText;
                            // Only the TxnID of a linked transaction is kept. If there are several
                            // LinkedTxn elements, the last one overwrites the others.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    // Only the linked transaction's TxnID is read. Any other
                                    // children of LinkedTxn are ignored.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                        objInvList.LinkTxnID = child.InnerText;
                                }
                            }

                            #region Line Details
                            // Each line field is stored in its own list on the record, and entries
                            // at the same index belong to the same line. For each field, a line
                            // adds either one placeholder (when the element is absent) or its
                            // value (when present). This keeps the lists the same length.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                // Absent text fields get an empty string. Absent numeric fields
                                // (quantity, rate, amount, Other1, Other2) get null, so a missing
                                // number stays distinct from zero.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                {
                                    // SelectSingleNode with "./" looks only at direct children of
                                    // the line. An element of that name nested deeper does not
                                    // count as present, so the placeholder is still added.
                                    objInvList.ItemFullName.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    objInvList.Desc.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    // Example: a line with ItemRef and Amount but no Quantity gets
                                    // a null here, then its item name and amount from the child
                                    // loop below. ItemFullName, Quantity and Amount therefore each
                                    // grow by exactly one.
                                    objInvList.Quantity.Add(null);
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    objInvList.UOM.Add("");
                                }
                                // The override unit placeholder goes into OverrideUOMFullName, the
                                // same list that the FullName of a present OverrideUOMSetRef is
                                // added to.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                {
                                    objInvList.OverrideUOMFullName.Add("");
                                }
                                // The rate placeholder is null because present rates are stored as
                                // decimals.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                {
                                    objInvList.Rate.Add(null);
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                {
                                    // The line-level class list is ClassRefFullName, separate from
                                    // the header's ClassFullName property.
                                    objInvList.ClassRefFullName.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                {
                                    objInvList.Amount.Add(null);
                                }
                                // The site, serial and lot placeholders are empty strings because
                                // present values are stored as text.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                {
                                    objInvList.InventorySiteRefFullName.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()) == null)
                                {
                                    objInvList.SerialNumber.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()) == null)
                                {
                                    objInvList.LotNumber.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                {
                                    // ServiceDate is a text list, so its placeholder is an empty
                                    // string rather than null. That matches the formatted or raw
                                    // text that present dates add.
                                    objInvList.ServiceDate.Add("");
                                }
                                // The tax code placeholder pairs with the FullName that a present
                                // SalesTaxCodeRef adds in the child loop.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    objInvList.SalesTaxCodeFullName.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                {
                                    // For Other1 and Other2, an absent element gives null but a
                                    // present one adds its raw text. These lists mix null with
                                    // strings, and an empty element adds an empty string, not
                                    // null.
                                    objInvList.Other1.Add(null);
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                {
                                    objInvList.Other2.Add(null);
                                }
                                // The flag is reset for every child, so after the loop it reflects
                                // only whether the last child was a DataExtRet.
                                bool IsTransLineTrue = false;
                                // This second pass over the same line adds values for the elements
                                // found present. Together with the placeholders above, it gives
                                // each per-line list one entry for this line.
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Line ids are cut to their first 36 characters and then
                                        // trimmed. A 40-character id keeps characters 0 to 35; ids
                                        // of 36 characters or fewer are kept as they are.
                                        if (child.InnerText.Length > 36)
                                        {
                                            // Remove(36, Length - 36) keeps characters 0 through
                                            // 35, as Substring(0, 36) would. Trim then drops
                                            // whitespace at either end, so the stored id can be
                                            // shorter than 36 characters.
                                            objInvList.TxnLineID.Add(child.InnerText.Remove(36, child.InnerText.Length - 36).Trim());
                                        }
                                        else
                                            objInvList.TxnLineID.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            // Only the FullName child of ItemRef is used. A ListID
                                            // child is ignored.
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item names longer than 159 characters are cut to
                                                // the first 159 and trimmed. Shorter names are
                                                // stored unchanged.
                                                if (child1.InnerText.Length > 159)
                                                {
                                                    // Example: a 170-character name keeps its first 159
                                                    // characters, minus any whitespace at their ends. A
                                                    // name of exactly 159 characters takes the else
                                                    // branch and is stored untouched.
                                                    objInvList.ItemFullName.Add(child1.InnerText.Remove(159, child1.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                    objInvList.ItemFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        // Desc is stored with no length limit or trimming, unlike
                                        // item and class names.
                                        objInvList.Desc.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        // A quantity that fails to convert still adds a null
                                        // entry, so the line keeps its slot in the Quantity list.
                                        try
                                        {
                                            // With InvariantCulture the decimal point is '.', so
                                            // "2.5" becomes 2.5 on any machine.
                                            objInvList.Quantity.Add(Convert.ToDecimal(child.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            // The catch covers any conversion failure, such as
                                            // "abc" or an empty element. The null it adds cannot
                                            // be told apart from the placeholder for an absent
                                            // Quantity.
                                            objInvList.Quantity.Add(null);
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        objInvList.UOM.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvList.OverrideUOMFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            // Rate uses the same invariant conversion and null
                                            // fallback as Quantity.
                                            objInvList.Rate.Add(Convert.ToDecimal(child.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvList.Rate.Add(null);
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Class names on standalone lines use the same
                                                // 159-character limit as item names.
                                                if (child1.InnerText.Length > 159)
                                                {
                                                    objInvList.ClassRefFullName.Add(child1.InnerText.Remove(159, child1.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                    objInvList.ClassRefFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Amount is converted the same way, so an unreadable
                                            // amount becomes null instead of stopping the load.
                                            objInvList.Amount.Add(Convert.ToDecimal(child.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvList.Amount.Add(null);
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Site names, serial numbers and lot numbers are
                                                // copied as text, without the 159-character cut used
                                                // for item and class names.
                                                objInvList.InventorySiteRefFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        objInvList.SerialNumber.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()))
                                    {
                                        objInvList.LotNumber.Add(child.InnerText);
                                    }
                                    // Service dates use the same region-based layout as header
                                    // dates, with the raw text kept when parsing fails.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime servicedate = Convert.ToDateTime(child.InnerText);
                                            if (cultureInfo == "United States")
                                            {
                                                objInvList.ServiceDate.Add(servicedate.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                objInvList.ServiceDate.Add(servicedate.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch
                                        {
                                            // The raw text replaces the formatted value for this
                                            // line only. Other lines keep their own formatted
                                            // dates.
                                            objInvList.ServiceDate.Add(child.InnerText);
                                        }
                                    }
                                    // Only the FullName of the line's tax code reference is
                                    // stored.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvList.SalesTaxCodeFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                    {
                                        objInvList.Other1.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                    {
                                        objInvList.Other2.Add(child.InnerText);
                                    }
                                    // Example: a line whose children end with TxnLineID,
                                    // DataExtRet, Amount leaves the flag false after the loop,
                                    // while TxnLineID, Amount, DataExtRet leaves it true.
                                    IsTransLineTrue = false;
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // A custom field on a standalone line is stored as
                                        // "name|lineId" (for example "Color|abc"), tying it to its
                                        // line. TxnLineID[j] is the current line's id only if the
                                        // TxnLineID element came before DataExtRet in this line. A
                                        // value is added only when both the name and the value are
                                        // non-empty, so DataExtName and DataExtValue can differ in
                                        // length.
                                        if (!string.IsNullOrEmpty(child.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // For the second standalone line of an invoice, j is
                                            // 1, so the suffix is TxnLineID[1], the id added when
                                            // that line's TxnLineID child was read earlier in this
                                            // loop. Each DataExtRet on the same line adds its own
                                            // name entry with the same suffix.
                                            objInvList.DataExtName.Add(child.SelectSingleNode("./DataExtName").InnerText + '|' + objInvList.TxnLineID[j]);

                                            if (!string.IsNullOrEmpty(child.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // A value carries the same suffix as its name. A
                                                // consumer can pair a line's name and value entries
                                                // through the line id even when some values were
                                                // skipped for being empty.
                                                objInvList.DataExtValue.Add(child.SelectSingleNode("./DataExtValue").InnerText + '|' + objInvList.TxnLineID[j]);
                                            }
                                        }
                                        IsTransLineTrue = true;
                                        l++;

                                    }
                                }
                                if (!IsTransLineTrue)
                                {
                                    l++;
                                }
                                // j moves to the next line only after all of this line's children
                                // have been read.
                                j++;

                            }

                            #endregion Line Details

                            #region Line Group Details
                            // Group elements use their own parallel lists, which are kept aligned
                            // with placeholders in the same way as lines.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // Of the group's lists, GroupTxnLineID gets no placeholder here.
                                // It grows from a present TxnLineID child and from
                                // checkGroupNullEntries.
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()) == null)
                                {
                                    objInvList.ItemGroupFullName.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    objInvList.GroupDesc.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    objInvList.GroupQuantity.Add(null);
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    // The group's unit goes to GroupUOM rather than the line-level
                                    // UOM list, so group elements never shift the standalone line
                                    // indexes.
                                    objInvList.GroupUOM.Add("");
                                }
                                if (nodeInvList.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    objInvList.IsPrintItemsInGroup.Add("");
                                }
                                // k1 counts the lines nested inside this group.
                                itemList = new QBItemDetails(); int k1 = 0;
                                // IsInvoiceLineTrue is set by a DataExtRet on the group, or by a
                                // named DataExtRet on a nested line. It is never reset inside this
                                // group, so once true it stays true for every later child of the
                                // same group.
                                bool IsInvoiceLineTrue = false;
                                // This counts nested lines seen in this group so the first one can
                                // be treated differently below.
                                int grouplineitem = 0;
                                // The group's own fields and its nested InvoiceLineRet elements
                                // are siblings, so this one loop reads both in document order.
                                foreach (XmlNode child in nodeInvList.ChildNodes)
                                {
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (child.InnerText.Length > 36)
                                        {
                                            // Group ids go to GroupTxnLineID with the same
                                            // 36-character cut and trim as standalone line ids.
                                            objInvList.GroupTxnLineID.Add(child.InnerText.Remove(36, child.InnerText.Length - 36).Trim());
                                        }
                                        else
                                            objInvList.GroupTxnLineID.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Group item names are stored in full, without the
                                                // 159-character cut applied to standalone item
                                                // names.
                                                objInvList.ItemGroupFullName.Add(child1.InnerText);
                                            }
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        objInvList.GroupDesc.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Group quantity uses the invariant conversion with a
                                            // null fallback, as standalone quantities do.
                                            objInvList.GroupQuantity.Add(Convert.ToDecimal(child.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvList.GroupQuantity.Add(null);
                                        }
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        // The group's own unit is stored as text in GroupUOM,
                                        // apart from the units of its nested lines.
                                        objInvList.GroupUOM.Add(child.InnerText);
                                    }
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        // IsPrintItemsInGroup is kept as text.
                                        // checkGroupNullEntries pads this list with empty strings
                                        // rather than null, unlike the other group lists.
                                        objInvList.IsPrintItemsInGroup.Add(child.InnerText);
                                    }
                                    // Custom fields on the group itself are stored without a
                                    // line-id suffix. Unlike standalone lines, they cannot be told
                                    // apart by line from their text alone.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(child.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Group-level names go into the same DataExtName list
                                            // as header and line names. The list's order is the
                                            // document order of all custom fields in the invoice.
                                            objInvList.DataExtName.Add(child.SelectSingleNode("./DataExtName").InnerText);

                                            if (!string.IsNullOrEmpty(child.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // A group value is added only when its name is also
                                                // non-empty.
                                                objInvList.DataExtValue.Add(child.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        // The flag is set for every group DataExtRet, even one
                                        // whose name is empty, whereas nested lines set it only
                                        // for a named field.
                                        IsInvoiceLineTrue = true;
                                        l++;
                                    }

                                    #region  LineItem Details

                                    // Only InvoiceLineRet elements that are direct children of the
                                    // group reach this branch. The line region sees only
                                    // InvoiceLineRet children of the invoice itself, so nested
                                    // lines never touch the standalone lists.
                                    if (child.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // checkGroupNullEntries runs for every nested line except
                                        // the first in the group.
                                        if (grouplineitem != 0)
                                        {
                                            // Example: a group with three nested lines and all of
                                            // its own elements present gets one real entry in each
                                            // group list, then two padding entries from
                                            // checkGroupNullEntries. GroupDesc, GroupQuantity and
                                            // the rest reach length three, matching the three
                                            // entries in each GroupLine list. When the group's own
                                            // elements come before its lines, the real values sit
                                            // at the first index and the blanks follow.
                                            checkGroupNullEntries(child, ref objInvList);
                                        }
                                        // The counter is raised after the check, so the first
                                        // nested line sees zero and adds no padding. Every later
                                        // nested line does.
                                        grouplineitem++;
                                        // Nested lines keep their own parallel GroupLine lists,
                                        // aligned with placeholders in the same way. Their sales
                                        // tax code and Other fields use
                                        // GroupLineSalesTaxCodeFullName, LineOther1 and LineOther2.
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                        {
                                            // Nested placeholders follow the same rule as
                                            // standalone lines but use the GroupLine lists, so
                                            // standalone and nested lines are indexed separately.
                                            objInvList.GroupLineItemFullName.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                        {
                                            objInvList.GroupLineDesc.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                        {
                                            objInvList.GroupLineQuantity.Add(null);
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                        {
                                            objInvList.GroupLineUOM.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                        {
                                            // The nested override unit placeholder goes into
                                            // GroupLineOverrideUOM, the list that a present
                                            // OverrideUOMSetRef's FullName also fills.
                                            objInvList.GroupLineOverrideUOM.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                        {
                                            objInvList.GroupLineRate.Add(null);
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                        {
                                            objInvList.GroupLineClassRefFullName.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                        {
                                            objInvList.GroupLineAmount.Add(null);
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                        {
                                            objInvList.GroupLineServiceDate.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            objInvList.GroupLineSalesTaxCodeFullName.Add("");
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                        {
                                            // LineOther1 and LineOther2 take null when absent and
                                            // raw text when present, the same mix as Other1 and
                                            // Other2.
                                            objInvList.LineOther1.Add(null);
                                        }
                                        if (child.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                        {
                                            objInvList.LineOther2.Add(null);
                                        }
                                        // Values for present elements are appended in this inner
                                        // loop, one entry per list for this nested line.
                                        foreach (XmlNode child1 in child.ChildNodes)
                                        {
                                            
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                // Nested line ids are cut to 36 characters and
                                                // trimmed in the same way as standalone line ids.
                                                if (child1.InnerText.Length > 36)
                                                {
                                                    objInvList.GroupLineTxnLineID.Add(child1.InnerText.Remove(36, child1.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                    objInvList.GroupLineTxnLineID.Add(child1.InnerText);
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode child2 in child1.ChildNodes)
                                                {
                                                    if (child2.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        
                                                        // Nested item names are stored in full, with no
                                                        // 159-character cut.
                                                        objInvList.GroupLineItemFullName.Add(child2.InnerText);
                                                    }
                                                }
                                            }
                                            // Nested descriptions are stored in full, with no
                                            // trimming.
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                            {
                                                objInvList.GroupLineDesc.Add(child1.InnerText);
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    // Nested quantities use the invariant conversion,
                                                    // and any failure adds null so the line keeps its
                                                    // slot.
                                                    objInvList.GroupLineQuantity.Add(Convert.ToDecimal(child1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvList.GroupLineQuantity.Add(null);
                                                }
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                objInvList.GroupLineUOM.Add(child1.InnerText);
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode child2 in child1.ChildNodes)
                                                {
                                                    if (child2.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        objInvList.GroupLineOverrideUOM.Add(child2.InnerText);
                                                    }
                                                }
                                            }
                                            // Nested rates follow the same conversion and null
                                            // fallback as nested quantities.
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    objInvList.GroupLineRate.Add(Convert.ToDecimal(child1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvList.GroupLineRate.Add(null);
                                                }
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode child2 in child1.ChildNodes)
                                                {
                                                    if (child2.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Nested class names are stored in full, unlike the
                                                        // class names of standalone lines.
                                                        objInvList.GroupLineClassRefFullName.Add(child2.InnerText);
                                                    }
                                                }
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    objInvList.GroupLineAmount.Add(Convert.ToDecimal(child1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvList.GroupLineAmount.Add(null);
                                                }
                                            }
                                            // Nested service dates follow the same region-based
                                            // layout, with the raw text kept when parsing fails.
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime servicedate = Convert.ToDateTime(child1.InnerText);
                                                    if (cultureInfo == "United States")
                                                    {
                                                        objInvList.GroupLineServiceDate.Add(servicedate.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        objInvList.GroupLineServiceDate.Add(servicedate.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    objInvList.GroupLineServiceDate.Add(child1.InnerText);
                                                }
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode child2 in child1.ChildNodes)
                                                {
                                                    if (child2.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // A nested line's tax code goes to
                                                        // GroupLineSalesTaxCodeFullName, not to the
                                                        // standalone SalesTaxCodeFullName list.
                                                        objInvList.GroupLineSalesTaxCodeFullName.Add(child2.InnerText);
                                                    }
                                                }
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                            {
                                                objInvList.LineOther1.Add(child1.InnerText);
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                            {
                                                objInvList.LineOther2.Add(child1.InnerText);
                                            }
                                            if (child1.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                // Nested line custom fields are stored without a
                                                // line-id suffix. Here the flag is set only when the
                                                // name is non-empty.
                                                if (!string.IsNullOrEmpty(child1.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    // Nested names carry no suffix, so two nested lines
                                                    // with the same custom field name add identical
                                                    // entries to DataExtName.
                                                    objInvList.DataExtName.Add(child1.SelectSingleNode("./DataExtName").InnerText);

                                                    if (!string.IsNullOrEmpty(child1.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        objInvList.DataExtValue.Add(child1.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                    IsInvoiceLineTrue = true;
                                                }
                                                l++;

                                            }
                                        }
                                        k1++;
                                    }
                                    // This is evaluated after each child of the group, not once
                                    // per group.
                                    if (!IsInvoiceLineTrue)
                                    {
                                        l++;
                                    }
                                    #endregion LineItem Details
                                    
                                }
                                k++;
                            }
                            #endregion Line Group Details

                            // Custom fields on the invoice header are stored without any suffix. A
                            // value is stored only when its name and the value itself are both
                            // non-empty.
                            if (nodeInvList.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                            {

                                // This check sees only direct children of the invoice. Custom
                                // fields inside lines and groups have already been read by the
                                // regions above.
                                if (!string.IsNullOrEmpty(nodeInvList.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // After one invoice, DataExtName may hold header names,
                                    // "name|lineId" entries from standalone lines and plain names
                                    // from groups and nested lines, all in document order.
                                    objInvList.DataExtName.Add(nodeInvList.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(nodeInvList.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        objInvList.DataExtValue.Add(nodeInvList.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                l++;
                            }
                        }
                        // The record is added only after every child of the invoice has been read,
                        // so a cancelled load never contains a half-filled record.
                        Add(objInvList);
                    }
                    else
                    {
                        // Returning null leaves the caller without the collection reference. The
                        // records added before cancellation remain in this collection, and
                        // XmlFileData already holds the full response.
                        return null;
                    }
                }

                // This releases the parsed nodes once all invoices have been read. The raw text is
                // still held in XmlFileData.
                xmlDocQBInvList.RemoveAll();
            }
            // The collection is returned whether or not any invoices were found.
            return this;
        }
    }
}
