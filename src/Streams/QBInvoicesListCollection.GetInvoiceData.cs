/*
 * Parses an XML response string into one InvoicesList record per InvoiceRet element and appends
 * those records to this collection in document order. getInvoiceData walks each invoice's direct
 * children. It copies scalar header fields into properties and takes the FullName (and, for the
 * customer, also the ListID) out of reference elements. Line-level values are appended to list
 * properties that grow by one entry per element met, and standalone lines, grouped lines and
 * extension fields each feed their own lists. The helpers checkNullEntries, checkGroupNullEntries
 * and checkGroupLineNullEntries are called on the record before a line's values are read. Dates
 * are reformatted by the machine's region, amounts are parsed with the invariant culture, and the
 * background item loader's cancellation flag is checked before each invoice.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;

namespace Streams
{
    public partial class QBInvoicesListCollection : System.Collections.ObjectModel.Collection<InvoicesList>
    {
        /// <summary>
        /// The collection is never cleared here, so each call adds to the records left by earlier
        /// calls, and nothing checks whether a TxnID is already present. Records are only ever
        /// appended, one per InvoiceRet that is processed.
        /// </summary>
        public void getInvoiceData(string InvoicesXmlList)
        {
            InvoicesList invoices;
            // Needs an open form registered under the key "TransactionImporter" in
            // Application.OpenForms. A form of another type there makes the cast throw
            // InvalidCastException. If no such form is open the lookup yields null, and the member
            // access on the next line throws NullReferenceException.
            TransactionImporter.TransactionImporter transactionImporter = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // Only this worker's CancellationPending flag is read. The method never reports
            // progress to it or stops it; it just stops building records once cancellation has
            // been requested.
            var bgItemWorker = transactionImporter.backgroundWorkerQBItemLoader;
            // One XmlDocument per call; it is emptied by RemoveAll after all records are built.
            var doc = new XmlDocument();
            string DateFormat = string.Empty;
            // DateFormat holds the display name of the current region, not a format string. Every
            // date branch below compares it with "United States" to choose month-first output. Any
            // other name, including that region's name shown in another display language, selects
            // day-first output. It is read once per call, so a region change during parsing has no
            // effect.
            DateFormat = RegionInfo.CurrentRegion.DisplayName;
            // Only an exactly empty string is turned away here. Such input leaves XmlFileData as
            // it was and adds no records.
            if (InvoicesXmlList != string.Empty)
            {
                // LoadXml parses the whole response into memory before anything else happens. Text
                // that is not well-formed throws XmlException here, so no record from this call is
                // added.
                doc.LoadXml(InvoicesXmlList);
                // The raw text is stored only after parsing has succeeded, so XmlFileData keeps
                // its previous value when the input fails to load.
                XmlFileData = InvoicesXmlList;
                // GetElementsByTagName returns InvoiceRet elements at any depth, in document
                // order, and each becomes one record. All element names in this method are the
                // ToString() text of DataProcessingBlocks.QBInvoicesList members, so renaming a
                // member changes which XML element it matches.
                foreach (XmlNode nodes in doc.GetElementsByTagName(DataProcessingBlocks.QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Checked once per invoice, not per line. After cancellation is requested,
                    // every remaining InvoiceRet is passed over without a record, while the loop
                    // still walks to the end of the list. A record already being built when the
                    // flag changes is finished and added.
                    if (!bgItemWorker.CancellationPending)
                    {
                        // cnt counts the standalone InvoiceLineRet elements already handled in
                        // this invoice. It serves as the index of the current line's entry in
                        // TxnLineID when that line's extension fields are tagged. It restarts at
                        // zero for each invoice because TxnLineID belongs to the fresh record.
                        int cnt = 0;
                        int i = 0;
                        int cnt1 = 0;
                        // A new record for every invoice, so header values and line lists never
                        // carry over from one invoice to the next.
                        invoices = new InvoicesList();
                        // Only direct children of the InvoiceRet are examined. The tests below are
                        // independent ifs rather than else-ifs, so every child is compared against
                        // every name. A repeated scalar element overwrites the value set by an
                        // earlier one.
                        foreach (XmlNode childNodes in nodes.ChildNodes)
                        {

                            // This is the invoice's own identifier. A TxnID nested inside
                            // LinkedTxn is handled further down and goes to LinkTxnID instead.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                            {

                                invoices.TxnID = childNodes.InnerText;
                            }

                            // Unlike the other header tests this uses EndsWith, so any child whose
                            // name ends in the TxnNumber text is also taken. When several children
                            // match, the last one wins.
                            if (childNodes.Name.EndsWith(DataProcessingBlocks.QBInvoicesList.TxnNumber.ToString()))
                            {
                                invoices.TxnNumber = childNodes.InnerText;
                            }

                            // The customer reference is the only one read for both ListID and
                            // FullName. The other references below keep just FullName and ignore
                            // any ListID inside them.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.ListID.ToString()))
                                    {
                                        invoices.CustomerListID = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.CustomerFullName = children.InnerText;
                                    }
                                }
                            }

                            // This ClassRef is the one directly under the invoice. A ClassRef
                            // inside a line is read by the line branch into ClassRefFullName
                            // instead.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.ClassFullName = children.InnerText;
                                    }
                                }
                            }
                            // The receivable account, like the template, terms, sales rep and
                            // similar references, is reduced to its FullName text; a reference
                            // without a FullName child leaves the property unchanged.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.ARAccountFullName = children.InnerText;
                                    }
                                }
                            }
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.TemplateFullName = children.InnerText;
                                    }
                                }
                            }

                            // Convert.ToDateTime parses with the current culture, and the result
                            // is rewritten month-first for the "United States" region name and
                            // day-first otherwise. For example, a value parsed as the third day of
                            // the eleventh month becomes 11/03/yyyy in the first case and
                            // 03/11/yyyy in the second. The "/" in these custom formats is
                            // replaced by the current culture's date separator. Text that can't be
                            // parsed is stored unchanged by the catch, so TxnDate may hold either
                            // form.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime checktxndate = Convert.ToDateTime(childNodes.InnerText);
                                    if (DateFormat == "United States")
                                    {
                                        invoices.TxnDate = checktxndate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        invoices.TxnDate = checktxndate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    invoices.TxnDate = childNodes.InnerText;
                                }
                            }
                            // RefNumber is copied as text with no length limit, unlike the line
                            // ids and item names further down.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.RefNumber.ToString()))
                            {
                                invoices.RefNumber = childNodes.InnerText;
                            }
                            // Bill and ship addresses read the same child names (Addr1 to Addr5,
                            // City, State, PostalCode, Country) and differ only in which
                            // properties receive them. A child missing from the XML leaves its
                            // property untouched.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.BillAddress.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        invoices.Addr1 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        invoices.Addr2 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        invoices.Addr3 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        invoices.Addr4 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        invoices.Addr5 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        invoices.City = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        invoices.State = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        invoices.PostalCode = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        invoices.Country = children.InnerText;
                                    }
                                }
                            }

                            // Same child names as the bill address, written to the Ship-prefixed
                            // properties; Addr1 lands in shipAddr1.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        invoices.shipAddr1 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        invoices.ShipAddr2 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        invoices.ShipAddr3 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        invoices.ShipAddr4 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        invoices.ShipAddr5 = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        invoices.ShipCity = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        invoices.ShipState = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        invoices.ShipPostalCode = children.InnerText;
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        invoices.ShipCountry = children.InnerText;
                                    }
                                }
                            }
                            // Flag elements such as IsPending, IsFinanceCharge, IsPaid,
                            // IsToBePrinted, IsToBeEmailed and IsTaxIncluded are stored as their
                            // raw text, not converted to bool.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPending.ToString()))
                            {
                                invoices.ISPending = childNodes.InnerText;
                            }
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                invoices.IsFinanceCharge = childNodes.InnerText;
                            }
                            // PONumber is copied as text with no length check.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.PONumber.ToString()))
                            {
                                invoices.PONumber = childNodes.InnerText;
                            }
                            // Only the FullName of the terms reference is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.TermsFullName = children.InnerText;
                                    }
                                }
                            }

                            // DueDate follows the same parse-then-reformat rule as TxnDate. When
                            // Convert.ToDateTime fails, the raw text is stored instead.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime checkduedate = Convert.ToDateTime(childNodes.InnerText);
                                    if (DateFormat == "United States")
                                    {
                                        invoices.DueDate = checkduedate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        invoices.DueDate = checkduedate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    invoices.DueDate = childNodes.InnerText;
                                }
                            }

                            // Only the sales rep's FullName is kept; any other child of the
                            // reference is ignored.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.SalesRepFullName = children.InnerText;
                                    }
                                }
                            }
                            // FOB is plain text, copied as read.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.FOB.ToString()))
                            {
                                invoices.FOB = childNodes.InnerText;
                            }
                            // ShipDate uses the same region-based month-first or day-first
                            // rewrite, with the raw text as fallback.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime checkshipdate = Convert.ToDateTime(childNodes.InnerText);
                                    if (DateFormat == "United States")
                                    {
                                        invoices.ShipDate = checkshipdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        invoices.ShipDate = checkshipdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    invoices.ShipDate = childNodes.InnerText;
                                }
                            }
                            // Only the ship method's FullName is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.ShipMethodFullName = children.InnerText;
                                    }
                                }
                            }
                            // Memo is copied verbatim, including any whitespace InnerText returns.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.Memo.ToString()))
                            {
                                invoices.Memo = childNodes.InnerText;
                            }
                            // Only the FullName of the sales tax item reference is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.ItemSalesTaxFullName = children.InnerText;
                                    }
                                }
                            }
                            // SalesTaxPercentage stays text, whereas the amount fields that follow
                            // are parsed into decimals.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                invoices.SalesTaxPercentage = childNodes.InnerText;
                            }
                            // Parsed with the invariant culture, so "1234.50" gives 1234.50 on any
                            // machine. There is no catch here: text that isn't a number, including
                            // an empty element, throws FormatException out of getInvoiceData. The
                            // invoice being built is then never added, though records added
                            // earlier in the call remain. Line-level amounts instead record null.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.AppliedAmount.ToString()))
                            {
                                invoices.AppliedAmount = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Same invariant-culture parse with no catch as AppliedAmount.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                invoices.BalanceRemaining = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Only the currency's FullName is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.CurrencyFullName = children.InnerText;
                                    }
                                }
                            }

                            // ExchangeRate follows the same invariant-culture parse, so "1.25"
                            // becomes 1.25; bad text throws out of the method.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.ExchangeRate.ToString()))
                            {
                                invoices.ExchangeRate = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture);
                            }

                            // Same invariant-culture parse with no catch.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                invoices.BalanceRemainingInHomeCurrency = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture);
                            }

                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPaid.ToString()))
                            {
                                invoices.IsPaid = childNodes.InnerText;
                            }
                            // Only the customer message's FullName is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.CustomerMsgFullName = children.InnerText;
                                    }
                                }
                            }
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                invoices.IsToBePrinted = childNodes.InnerText;
                            }
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                invoices.IsToBeEmailed = childNodes.InnerText;
                            }
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                invoices.IsTaxIncluded = childNodes.InnerText;
                            }
                            // Only the FullName of the customer's sales tax code is kept.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        invoices.CustomerSalesTaxCodeFullName = children.InnerText;
                                    }
                                }
                            }
                            // Same invariant-culture parse with no catch as the other header
                            // amounts.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                invoices.SuggestedDiscountAmount = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture);
                            }
                            // SuggestedDiscountDate follows the same date rule as TxnDate, falling
                            // back to the raw text.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime checksuggestdiscountdate = Convert.ToDateTime(childNodes.InnerText);
                                    if (DateFormat == "United States")
                                    {
                                        invoices.SuggestedDiscountDate = checksuggestdiscountdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        invoices.SuggestedDiscountDate = checksuggestdiscountdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    invoices.SuggestedDiscountDate = childNodes.InnerText;
                                }
                            }
                            // Other is stored as plain text at the invoice level. Other1 and
                            // Other2 inside lines go to separate lists.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other.ToString()))
                            {
                                invoices.Other = childNodes.InnerText;
                            }
                            // Only the TxnID inside LinkedTxn is kept, and LinkTxnID holds a
                            // single value. When an invoice has several LinkedTxn elements, only
                            // the last one's TxnID remains.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                    {
                                        invoices.LinkTxnID = children.InnerText;
                                    }
                                }
                            }

                            // Values are appended in the order met, so a value's position in each
                            // list is what ties it to its line; the null fallbacks for Quantity,
                            // Rate and Amount keep that position when the text is bad.
                            // checkNullEntries receives the line node and the record by reference
                            // before any value of the line is read. cnt advances only after the
                            // whole line is done.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                checkNullEntries(childNodes, ref invoices);

                                bool contins = false;
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {

                                    // A TxnLineID longer than 36 characters is cut to its first 36
                                    // and then trimmed: for a 40-character value, Remove(36, 4)
                                    // drops the last four characters. Values of 36 characters or
                                    // fewer are added exactly as read, without trimming.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (children.InnerText.Length > 36)
                                        {
                                            invoices.TxnLineID.Add(children.InnerText.Remove(36, children.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            invoices.TxnLineID.Add(children.InnerText);
                                        }
                                    }
                                    // Item names longer than 159 characters keep only the first
                                    // 159, then are trimmed: a 200-character name loses its last
                                    // 41 characters through Remove(159, 41). Only the FullName
                                    // inside ItemRef is read.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                if (item.InnerText.Length > 159)
                                                {
                                                    invoices.ItemFullName.Add(item.InnerText.Remove(159, item.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    invoices.ItemFullName.Add(item.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    // Desc is added as read; a line without Desc adds nothing to
                                    // this list.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        invoices.Desc.Add(children.InnerText);
                                    }
                                    // Quantity is parsed with the invariant culture. Any failure,
                                    // such as empty or non-numeric text, adds null instead, so the
                                    // list still gets one entry for this element. Rate and Amount
                                    // below follow the same pattern.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            invoices.Quantity.Add(Convert.ToDecimal(children.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            invoices.Quantity.Add(null);
                                        }
                                    }
                                    // The unit text goes to UOM. An OverrideUOMSetRef contributes
                                    // only its FullName, to a separate list.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        invoices.UOM.Add(children.InnerText);
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                invoices.OverrideUOMFullName.Add(item.InnerText);
                                            }
                                        }
                                    }
                                    // Same invariant-culture parse with a null fallback; "19.99"
                                    // becomes 19.99 whatever the machine's culture.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            invoices.Rate.Add(Convert.ToDecimal(children.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            invoices.Rate.Add(null);
                                        }
                                    }
                                    // The line's class name is capped at 159 characters with the
                                    // same cut and trim as item names.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                if (item.InnerText.Length > 159)
                                                {
                                                    invoices.ClassRefFullName.Add(item.InnerText.Remove(159, item.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    invoices.ClassRefFullName.Add(item.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    // Amount follows the same parse with a null fallback, so one
                                    // Amount element always adds exactly one entry.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            invoices.Amount.Add(Convert.ToDecimal(children.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            invoices.Amount.Add(null);
                                        }
                                    }
                                    // Only the FullName of the site and site-location references
                                    // is kept, each in its own list.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                invoices.InventorySiteRefFullName.Add(item.InnerText);
                                            }
                                        }
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                invoices.InventorySiteLocationRef.Add(item.InnerText);
                                            }
                                        }
                                    }
                                    // Serial and lot numbers are appended as raw text with no
                                    // length check.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        invoices.SerialNumber.Add(children.InnerText);
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()))
                                    {
                                        invoices.LotNumber.Add(children.InnerText);
                                    }
                                    // Line service dates use the same region-based rewrite as
                                    // header dates and fall back to the raw text when
                                    // Convert.ToDateTime fails. One list can therefore hold both
                                    // formatted and unformatted values.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime checkservicedate = Convert.ToDateTime(children.InnerText);
                                            if (DateFormat == "United States")
                                            {
                                                invoices.ServiceDate.Add(checkservicedate.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                invoices.ServiceDate.Add(checkservicedate.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch
                                        {
                                            invoices.ServiceDate.Add(children.InnerText);
                                        }
                                    }
                                    // Only the FullName of the line's sales tax code is kept.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                invoices.SalesTaxCodeFullName.Add(item.InnerText);
                                            }
                                        }
                                    }
                                    // Other1 and Other2 of standalone lines are kept as text in
                                    // their own lists.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                    {
                                        invoices.Other1.Add(children.InnerText);
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                    {
                                        invoices.Other2.Add(children.InnerText);
                                    }

                                    contins = false;

                                    // A line's extension field is tagged with its line id: "|"
                                    // plus TxnLineID[cnt] is appended to both name and value. For
                                    // example, a field named Color on the third line (cnt 2) whose
                                    // id is X is stored as "Color|X". This needs the line's
                                    // TxnLineID to have been read earlier, since TxnLineID[cnt]
                                    // must already exist or indexing throws
                                    // ArgumentOutOfRangeException. Each DataExtRet must also
                                    // contain DataExtName and, once a name is present,
                                    // DataExtValue, because SelectSingleNode yields null for a
                                    // missing child and InnerText is read from it directly.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(children.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            invoices.DataExtName.Add(children.SelectSingleNode("./DataExtName").InnerText + "|" + invoices.TxnLineID[cnt]);
                                            // A value is recorded only when the name is non-empty,
                                            // and an empty value is skipped. DataExtName can
                                            // therefore end up with more entries than
                                            // DataExtValue.
                                            if (!string.IsNullOrEmpty(children.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                invoices.DataExtValue.Add(children.SelectSingleNode("./DataExtValue").InnerText + "|" + invoices.TxnLineID[cnt]);
                                            }
                                        }
                                        contins = true;
                                        cnt1++;
                                    }


                                }
                                if (!contins)
                                {
                                    cnt1++;
                                }
                                // cnt advances once per standalone line, after all its children,
                                // so the next line's extension fields index the next TxnLineID
                                // entry.
                                cnt++;

                            }
                            // The group element fills its own Group lists, and the lines inside it
                            // go to the GroupLine lists. Those lists are shared by every group of
                            // the invoice, so they hold the lines of all groups one after another.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // The itemList field is replaced with a fresh QBItemDetails each
                                // time a group is met.
                                itemList = new QBItemDetails();

                                int grpcnt1 = 0;
                                bool ba = false;
                                // grpcnt counts the lines inside this group and restarts for each
                                // group; it decides whether checkGroupNullEntries runs.
                                int grpcnt = 0;
                                foreach (XmlNode children in childNodes.ChildNodes)
                                {

                                    // The group's own TxnLineID gets the same 36-character cut and
                                    // trim as standalone line ids.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (children.InnerText.Length > 36)
                                        {
                                            invoices.GroupTxnLineID.Add(children.InnerText.Remove(36, children.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            invoices.GroupTxnLineID.Add(children.InnerText);
                                        }
                                    }

                                    // The group item's FullName is stored without the
                                    // 159-character cap used for standalone items.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                invoices.ItemGroupFullName.Add(item.InnerText);
                                            }
                                        }
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        invoices.GroupDesc.Add(children.InnerText);
                                    }
                                    // Same invariant-culture parse with a null fallback, applied
                                    // to the group's quantity.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            invoices.GroupQuantity.Add(Convert.ToDecimal(children.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            invoices.GroupQuantity.Add(null);
                                        }
                                    }
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        invoices.GroupUOM.Add(children.InnerText);
                                    }
                                    // IsPrintItemsInGroup is kept as its raw text, one entry per
                                    // element met.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        invoices.IsPrintItemsInGroup.Add(children.InnerText);
                                    }

                                    // Extension fields placed directly on a group are stored
                                    // without any "|" id suffix, unlike those of standalone lines.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(children.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            invoices.DataExtName.Add(children.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(children.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                invoices.DataExtValue.Add(children.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        ba = true;
                                        cnt1++;
                                    }
                                    // For a group with three lines, checkGroupLineNullEntries runs
                                    // for all three, while checkGroupNullEntries runs only for the
                                    // second and third, because grpcnt is still zero when the
                                    // first line is reached. Both receive the line node and the
                                    // record before the line's values are read.
                                    if (children.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        if (grpcnt != 0)
                                        {
                                            checkGroupNullEntries(children, ref invoices);
                                        }
                                        grpcnt++;
                                        checkGroupLineNullEntries(children, ref invoices);

                                        foreach (XmlNode item in children.ChildNodes)
                                        {
                                            // Group line ids are cut to 36 characters like other
                                            // ids. The group line item names below are not capped
                                            // at 159 characters the way standalone item names are.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                if (item.InnerText.Length > 36)
                                                {
                                                    invoices.GroupLineTxnLineID.Add(item.InnerText.Remove(36, item.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    invoices.GroupLineTxnLineID.Add(item.InnerText);
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.GroupLineItemFullName.Add(item1.InnerText);
                                                    }
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                            {
                                                invoices.GroupLineDesc.Add(item.InnerText);
                                            }
                                            // Quantity, Rate and Amount of grouped lines follow
                                            // the same invariant-culture parse with a null
                                            // fallback.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    invoices.GroupLineQuantity.Add(Convert.ToDecimal(item.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    invoices.GroupLineQuantity.Add(null);
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                invoices.GroupLineUOM.Add(item.InnerText);
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.GroupLineOverrideUOM.Add(item1.InnerText);
                                                    }
                                                }
                                            }

                                            // Inventory site and location of grouped lines go to
                                            // the ItemGroup-prefixed lists, kept apart from the
                                            // standalone line lists.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.ItemGroupInventorySite.Add(item1.InnerText);
                                                    }
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.ItemGroupInventorySiteLocation.Add(item1.InnerText);
                                                    }
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    invoices.GroupLineRate.Add(Convert.ToDecimal(item.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    invoices.GroupLineRate.Add(null);
                                                }
                                            }
                                            // The class name of a grouped line is stored without a
                                            // length cap.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.GroupLineClassRefFullName.Add(item1.InnerText);
                                                    }
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    invoices.GroupLineAmount.Add(Convert.ToDecimal(item.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    invoices.GroupLineAmount.Add(null);
                                                }
                                            }
                                            // Same region-based rewrite with a raw-text fallback,
                                            // so GroupLineServiceDate can mix both forms.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime checkservicedate = Convert.ToDateTime(item.InnerText);
                                                    if (DateFormat == "United States")
                                                    {
                                                        invoices.GroupLineServiceDate.Add(checkservicedate.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        invoices.GroupLineServiceDate.Add(checkservicedate.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    invoices.GroupLineServiceDate.Add(item.InnerText);
                                                }
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode item1 in item.ChildNodes)
                                                {
                                                    if (item1.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        invoices.GroupLineSalesTaxCodeFullName.Add(item1.InnerText);
                                                    }
                                                }
                                            }
                                            // Other1 and Other2 of grouped lines land in
                                            // LineOther1 and LineOther2, not in the lists that
                                            // standalone lines use.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                            {
                                                invoices.LineOther1.Add(item.InnerText);
                                            }
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                            {
                                                invoices.LineOther2.Add(item.InnerText);
                                            }
                                            // Extension fields on grouped lines also carry no id
                                            // suffix. DataExtName therefore holds entries from
                                            // standalone lines, groups, group lines and the
                                            // invoice itself in one list, told apart only by order
                                            // and by the suffix on standalone ones.
                                            if (item.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(item.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    invoices.DataExtName.Add(item.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(item.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        invoices.DataExtValue.Add(item.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                    ba = true;
                                                }
                                                cnt1++;
                                            }

                                        }
                                        grpcnt1++;
                                    }
                                    if (!ba)
                                    {
                                        cnt1++;
                                    }

                                }
                                i++;
                            }

                            // Invoice-level extension fields, stored without a suffix; DataExtName
                            // and DataExtValue children are expected as in the line branches.
                            if (childNodes.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    invoices.DataExtName.Add(childNodes.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        invoices.DataExtValue.Add(childNodes.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                cnt1++;
                            }
                        }
                        // The record is added after all children have been processed, whether or
                        // not any were recognized. An InvoiceRet with no known children still
                        // yields a record holding only its initial values.
                        this.Add(invoices);
                    }
                }
                // RemoveAll drops the parsed nodes once every record is built. The records hold
                // only strings and numbers taken from InnerText, so they don't depend on the
                // document afterwards. When a FormatException escapes from a header amount, this
                // line is not reached.
                doc.RemoveAll();
            }
        }
    }
}
