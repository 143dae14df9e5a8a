/*
 * Queries invoices for a file and date range through a shared helper, parses the XML reply, and
 * appends one InvoicesList record per InvoiceRet element to this collection. Header fields are
 * copied as text or parsed to decimal, and dates are rewritten in a pattern chosen by the current
 * region. Lines, line groups and the lines inside groups spread their values over parallel lists
 * on the record, with blank entries standing in for missing elements so that index N points to the
 * same line in each list. Custom fields from every level share one DataExtName and DataExtValue
 * pair. Cancellation is polled on a background worker taken from an open form before each invoice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Globalization;
using DataProcessingBlocks;

namespace Streams
{
    /// <summary>
    /// All the List Core Component Method For Invoice?
    /// </summary>
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// Get all the list of the Invoice?
        /// </summary>
        /// <param name="QBFileName">??? ???? ? QB? ???? ?????? ???? ???? ???</param>
        /// <param name="FromDate">?????? ???</param>
        /// <param name="ToDate">???? ???</param>
        /// <returns></returns>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            // The request type, file and date range are passed to the shared query helper. The
            // returned text is treated as empty when nothing came back.
            string ResponseString = string.Empty;
            // FromDate and ToDate are passed on exactly as given. This method does not compare
            // them with each other, and it does not check the file name before the call.
            ResponseString = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate);

            // ZD 104186: Get Application open or not.
            TransactionImporter.TransactionImporter application = (TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"];
            // The form is looked up by the name "TransactionImporter" in Application.OpenForms. If
            // no such form is open, application is null and this line throws.
            BackgroundWorker worker = application.backgroundWorkerQBItemLoader;

            // The document is created whether or not a response arrived. It is loaded only inside
            // the non-empty branch below, so after an empty response it stays blank and is simply
            // dropped when the method returns.
            XmlDocument outputXMLDoc = null;
            outputXMLDoc = new XmlDocument();
            // This local has the same name as the InvoicesList type. C# resolves the name in new
            // InvoicesList() to the type and everywhere else to this variable. The variable holds
            // the record currently being filled, and that record is what gets added to the
            // collection.
            InvoicesList InvoicesList = null;
            string country = string.Empty;
            // The region name is read once, before any parsing, so every date in this response is
            // written with the same pattern. RegionInfo.CurrentRegion is taken from the current
            // thread's culture, so the result depends on the thread that runs this call.
            country = RegionInfo.CurrentRegion.DisplayName;

            // An empty response skips parsing, and the collection is returned unchanged.
            if (ResponseString != string.Empty)
            {
                // LoadXml throws an XmlException when the text is not well-formed XML. That
                // exception leaves the method before XmlFileData is written and before any record
                // is added, so the collection is unchanged by a malformed reply.
                outputXMLDoc.LoadXml(ResponseString);
                // The raw response is kept in XmlFileData, replacing whatever a previous call
                // stored.
                XmlFileData = ResponseString;
                // GetElementsByTagName finds InvoiceRet elements at any depth, in document order.
                foreach (XmlNode oInvoiceNodeList in outputXMLDoc.GetElementsByTagName(QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, before parsing starts, so an
                    // invoice already in progress is always completed.
                    if (!worker.CancellationPending)
                    {
                        // These counters are per invoice and restart at zero for each InvoiceRet.
                        int Invoice = 0;
                        int Group = 0;
                        // DataExt is only ever increased in this method and is never read back.
                        // Its count is lost as soon as the next InvoiceRet starts and the counter
                        // is declared afresh at zero.
                        int DataExt = 0;
                        // A new record per invoice. The list properties must already be created by
                        // InvoicesList, since this code only calls Add on them.
                        InvoicesList = new InvoicesList();
                        //Loop For Each Invoice?
                        foreach (XmlNode oInvoiceNodeChilds in oInvoiceNodeList.ChildNodes)
                        {
                            // Each child is tested against every block below with separate ifs
                            // rather than an else-if chain, so a child whose name matches none of
                            // them is ignored. Names are compared with string.Equals, which is
                            // ordinal and case-sensitive, against the ToString of QBInvoicesList
                            // members.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.TxnID.ToString()))
                            {
                                // A repeated TxnID child overwrites the value before it. The same
                                // holds for every scalar field below: the last occurrence inside
                                // the InvoiceRet is the one the record keeps.
                                InvoicesList.TxnID = oInvoiceNodeChilds.InnerText;
                            }

                            // EndsWith matches any child whose name ends in "TxnNumber", not only
                            // the exact element. When several match, the last one wins.
                            if (oInvoiceNodeChilds.Name.EndsWith(QBInvoicesList.TxnNumber.ToString()))
                            {
                                // InnerText joins the text of all descendant nodes, so an element
                                // with nested children gives their concatenated text here instead
                                // of raising an error.
                                InvoicesList.TxnNumber = oInvoiceNodeChilds.InnerText;
                            }

                            // Only ListID and FullName are taken from the customer reference.
                            // Other children are ignored.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.CustomerRef.ToString()))
                            {
                                // Only the direct children of CustomerRef are scanned. If ListID
                                // or FullName is absent, the matching property keeps the value it
                                // had when the record was constructed.
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.ListID.ToString()))
                                    {
                                        // CustomerListID and CustomerFullName are set
                                        // independently of each other, so a reference carrying
                                        // only one of the two leaves the other property at its
                                        // constructed value.
                                        InvoicesList.CustomerListID = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.CustomerFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // This test only sees direct children of the InvoiceRet, so the header
                            // ClassRef fills ClassFullName, while a ClassRef inside a line fills a
                            // separate list further down. The two never mix even though they share
                            // the element name.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.ClassFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // Reference elements like this one are read for FullName only, and any
                            // ListID inside them is skipped. CustomerRef above is the only
                            // reference in the header that keeps both values.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.ARAccountFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }
                            // TemplateFullName receives the FullName text unchanged, with no
                            // trimming and no length cut.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.TemplateFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // Convert.ToDateTime reads the text with the current culture. If it
                            // cannot parse the text, the catch keeps the raw text, so TxnDate may
                            // hold either the reformatted or the original form.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.TxnDate.ToString()))
                            {
                                // The catch names no exception type, so any failure in parsing or
                                // in formatting falls back to the raw element text instead of
                                // stopping the load.
                                try
                                {
                                    // The output pattern drops any time of day. For a parsed value
                                    // with month 3 and day 5, the US branch writes 03/05 and the
                                    // other branch writes 05/03, each followed by a slash and the
                                    // four-digit year.
                                    DateTime TXNDate = Convert.ToDateTime(oInvoiceNodeChilds.InnerText);
                                    // RegionInfo.DisplayName follows the UI language, so this
                                    // matches only when the name comes out as the English "United
                                    // States". The US branch writes month before day; every other
                                    // region writes day before month. Both use a four-digit year.
                                    if (country == "United States")
                                        InvoicesList.TxnDate = TXNDate.ToString("MM/dd/yyyy");
                                    else
                                        InvoicesList.TxnDate = TXNDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    InvoicesList.TxnDate = oInvoiceNodeChilds.InnerText;
                                }
                            }

                            // RefNumber is copied as text with no trimming and no length cut,
                            // unlike the line IDs and item names further down.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.RefNumber.ToString()))
                            {
                                InvoicesList.RefNumber = oInvoiceNodeChilds.InnerText;
                            }

                            // Bill address parts land in scalar properties of the record. Children
                            // of BillAddress not named in the tests below are ignored, and a
                            // repeated part keeps its last occurrence.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.BillAddress.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesList.Addr1 = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesList.Addr2 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesList.Addr3 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesList.Addr4 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesList.Addr5 = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesList.City = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesList.State = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesList.PostalCode = oInvoiceNode.InnerText;
                                    }

                                    // This Country is the address text from the response. It is
                                    // unrelated to the local country variable, which only chooses
                                    // the date pattern.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesList.Country = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // The ship address is read with the same child names as the bill
                            // address but written to the Ship-prefixed properties. An address part
                            // handled in one block is not picked up by the other unless it is
                            // added there as well.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesList.shipAddr1 = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesList.ShipAddr2 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesList.ShipAddr3 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesList.ShipAddr4 = oInvoiceNode.InnerText;
                                    }
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesList.ShipAddr5 = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesList.ShipCity = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesList.ShipState = oInvoiceNode.InnerText;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesList.ShipPostalCode = oInvoiceNode.InnerText;
                                    }

                                    // ShipCountry holds the response's address text, not the
                                    // region name held in the local country variable.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesList.ShipCountry = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // IsPending and the other Is flags are stored as the element's text
                            // and not converted to bool, so consumers see exactly the text the
                            // response carried.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsPending.ToString()))
                            {
                                InvoicesList.ISPending = oInvoiceNodeChilds.InnerText;
                            }

                            // IsFinanceCharge keeps the response's text like the other flags, so
                            // any later test against it compares strings rather than booleans.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                InvoicesList.IsFinanceCharge = oInvoiceNodeChilds.InnerText;
                            }

                            // PONumber is kept as text, and no length limit is applied here.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.PONumber.ToString()))
                            {
                                InvoicesList.PONumber = oInvoiceNodeChilds.InnerText;
                            }

                            // Terms keep only their FullName. If FullName occurs more than once
                            // inside TermsRef, the last one replaces the earlier ones.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.TermsFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }
                            // Same reformatting and raw-text fallback as TxnDate.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime DueDate = Convert.ToDateTime(oInvoiceNodeChilds.InnerText);
                                    // The region test is an exact, case-sensitive string
                                    // comparison, and it is the same test used for every date in
                                    // this method.
                                    if (country == "United States")
                                        InvoicesList.DueDate = DueDate.ToString("MM/dd/yyyy");
                                    else
                                        InvoicesList.DueDate = DueDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    InvoicesList.DueDate = oInvoiceNodeChilds.InnerText;
                                }
                            }

                            // As with the other references read for FullName only, a SalesRepRef
                            // with no FullName child leaves SalesRepFullName at its constructed
                            // value.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.SalesRepFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.FOB.ToString()))
                            {
                                InvoicesList.FOB = oInvoiceNodeChilds.InnerText;
                            }

                            // Same reformatting and raw-text fallback as TxnDate.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime ShipDate = Convert.ToDateTime(oInvoiceNodeChilds.InnerText);
                                    if (country == "United States")
                                        InvoicesList.ShipDate = ShipDate.ToString("MM/dd/yyyy");
                                    else
                                        InvoicesList.ShipDate = ShipDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    InvoicesList.ShipDate = oInvoiceNodeChilds.InnerText;
                                }
                            }

                            // ShipMethodFullName takes the FullName text, and the ship method's
                            // ListID is not kept.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.ShipMethodFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // Memo is stored as its InnerText, with no trimming and no length cut.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.Memo.ToString()))
                            {
                                InvoicesList.Memo = oInvoiceNodeChilds.InnerText;
                            }

                            // ItemSalesTaxRef is a header field. Its FullName goes to
                            // ItemSalesTaxFullName, which is separate from the per-line tax code
                            // list filled from SalesTaxCodeRef.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.ItemSalesTaxFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            // SalesTaxPercentage stays text, unlike the amounts parsed just below,
                            // so it is never parsed and cannot throw.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                InvoicesList.SalesTaxPercentage = oInvoiceNodeChilds.InnerText;
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.AppliedAmount.ToString()))
                            {
                                // Unlike the line amounts, there is no catch here. Non-numeric
                                // text throws FormatException out of the whole method, and
                                // invoices already added stay in the collection.
                                InvoicesList.AppliedAmount = Convert.ToDecimal(oInvoiceNodeChilds.InnerText, CultureInfo.InvariantCulture);
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                // Parsed without a catch, so a non-numeric balance stops the whole
                                // load with an exception.
                                InvoicesList.BalanceRemaining = Convert.ToDecimal(oInvoiceNodeChilds.InnerText, CultureInfo.InvariantCulture);
                            }

                            // Only the currency's FullName is kept. The exchange rate is read from
                            // its own element below, not from this reference.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.CurrencyFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.ExchangeRate.ToString()))
                            {
                                // Parsed without a catch, so a non-numeric exchange rate stops the
                                // whole load with an exception.
                                InvoicesList.ExchangeRate = Convert.ToDecimal(oInvoiceNodeChilds.InnerText, CultureInfo.InvariantCulture);
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                // Parsed without a catch, so a non-numeric balance stops the whole
                                // load with an exception.
                                InvoicesList.BalanceRemainingInHomeCurrency = Convert.ToDecimal(oInvoiceNodeChilds.InnerText, CultureInfo.InvariantCulture);
                            }

                            // IsPaid is copied as text. It is taken from its own element and is
                            // not derived from BalanceRemaining.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsPaid.ToString()))
                            {
                                InvoicesList.IsPaid = oInvoiceNodeChilds.InnerText;
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.CustomerMsgFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                InvoicesList.IsToBePrinted = oInvoiceNodeChilds.InnerText;
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                InvoicesList.IsToBeEmailed = oInvoiceNodeChilds.InnerText;
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                InvoicesList.IsTaxIncluded = oInvoiceNodeChilds.InnerText;
                            }

                            // CustomerSalesTaxCodeRef is the header tax code. The per-line tax
                            // code goes to SalesTaxCodeFullName in the line block.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesList.CustomerSalesTaxCodeFullName = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                // Parsed without a catch, so a non-numeric discount stops the
                                // whole load with an exception.
                                InvoicesList.SuggestedDiscountAmount = Convert.ToDecimal(oInvoiceNodeChilds.InnerText, CultureInfo.InvariantCulture);
                            }

                            // Same reformatting and raw-text fallback as TxnDate.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime SuggestedDate = Convert.ToDateTime(oInvoiceNodeChilds.InnerText);
                                    if (country == "United States")
                                        InvoicesList.SuggestedDiscountDate = SuggestedDate.ToString("MM/dd/yyyy");
                                    else
                                        InvoicesList.SuggestedDiscountDate = SuggestedDate.ToString("dd/MM/yyyy");
                                }
                                catch
                                {
                                    // A discount date that fails to parse is stored as received,
                                    // so this property can hold text in whatever shape the
                                    // response used.
                                    InvoicesList.SuggestedDiscountDate = oInvoiceNodeChilds.InnerText;
                                }
                            }

                            // Other is the header field. The line fields Other1 and Other2 fill
                            // their own lists below.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.Other.ToString()))
                            {
                                InvoicesList.Other = oInvoiceNodeChilds.InnerText;
                            }

                            // Only one linked transaction is kept. When several LinkedTxn elements
                            // exist, the last one's TxnID overwrites the earlier ones.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.TxnID.ToString()))
                                    {
                                        InvoicesList.LinkTxnID = oInvoiceNode.InnerText;
                                    }
                                }
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                // Every per-line list must get exactly one entry per
                                // InvoiceLineRet so that index N in each list refers to the same
                                // line. A missing child element is recorded as a blank ("" for
                                // text, null for numbers) before the children are read. A present
                                // element adds its real value in the loop below.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                    InvoicesList.ItemFullName.Add("");

                                // The "./" path matches direct children only. A Desc nested deeper
                                // inside this line does not count as present, and the blank is
                                // added.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                    InvoicesList.Desc.Add("");

                                // Numeric lists take null rather than "" so that "absent" stays
                                // separate from a real zero.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                    InvoicesList.Quantity.Add(null);

                                // Worked case: a line holding an ItemRef with a FullName, a Desc
                                // and an Amount, and nothing else. The checks here add blanks to
                                // Quantity, UOM, OverrideUOMFullName, Rate, ClassRefFullName and
                                // the remaining lists. The loop then adds the item name, the
                                // description and the amount, so each of these lists grows by
                                // exactly one.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                    InvoicesList.UOM.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                    InvoicesList.OverrideUOMFullName.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                    InvoicesList.Rate.Add(null);

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                    InvoicesList.ClassRefFullName.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                    InvoicesList.Amount.Add(null);

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                    InvoicesList.InventorySiteRefFullName.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.SerialNumber.ToString()) == null)
                                    InvoicesList.SerialNumber.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.LotNumber.ToString()) == null)
                                    InvoicesList.LotNumber.Add("");

                                // A missing ServiceDate adds "" here. A present one adds either
                                // the reformatted date or, if it does not parse, its raw text.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                    InvoicesList.ServiceDate.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                    InvoicesList.SalesTaxCodeFullName.Add("");

                                // Other1 and Other2 are filled with text but get null
                                // placeholders. A missing element therefore shows as null, while a
                                // present but empty element adds "".
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                    InvoicesList.Other1.Add(null);

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                    InvoicesList.Other2.Add(null);
                                
                                // flag is reset for every child node, so after the loop it only
                                // says whether the last child of this line was a DataExtRet.
                                bool flag = false;
                                // Children are read in document order, after all the blanks above
                                // are in place. Each list gets its real entry when its element is
                                // reached.
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Line IDs longer than 36 characters keep only their first
                                        // 36, then Trim drops any trailing spaces left at the cut.
                                        // A 40-character ID keeps characters 0 to 35; an ID of 36
                                        // or fewer is stored as is.
                                        if (oInvoiceNode.InnerText.Length > 36)
                                        {
                                            // Remove(36, Length - 36) leaves the same text as
                                            // Substring(0, 36). An ID of exactly 36 characters
                                            // takes the else branch and keeps any trailing spaces,
                                            // while a longer one is trimmed after the cut.
                                            InvoicesList.TxnLineID.Add(oInvoiceNode.InnerText.Remove(36, oInvoiceNode.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            // TxnLineID gets no blank before the loop, so a line
                                            // without one adds nothing to this list.
                                            InvoicesList.TxnLineID.Add(oInvoiceNode.InnerText);
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item full names keep at most 159 characters, with
                                                // trailing spaces trimmed after the cut. A
                                                // 200-character name keeps its first 159; shorter
                                                // names pass through unchanged and untrimmed.
                                                if (oInvoiceChildNode.InnerText.Length > 159)
                                                {
                                                    InvoicesList.ItemFullName.Add(oInvoiceChildNode.InnerText.Remove(159, oInvoiceChildNode.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesList.ItemFullName.Add(oInvoiceChildNode.InnerText);
                                                }
                                            }
                                        }
                                    }

                                    // Descriptions are kept whole, with no length cut.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesList.Desc.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // A value that does not parse still adds a null, so
                                            // the Quantity list keeps one entry per line.
                                            // Convert.ToDecimal parses with the invariant culture's
                                            // decimal separator.
                                            InvoicesList.Quantity.Add(Convert.ToDecimal(oInvoiceNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesList.Quantity.Add(null);
                                        }
                                    }

                                    // UOM takes the UnitOfMeasure text unchanged.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        InvoicesList.UOM.Add(oInvoiceNode.InnerText);
                                    }

                                    // Only FullName is read from OverrideUOMSetRef, and it goes to
                                    // OverrideUOMFullName.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesList.OverrideUOMFullName.Add(oInvoiceChildNode.InnerText);
                                            }
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            // A value that fails to parse adds null so the Rate
                                            // list stays aligned with the other line lists.
                                            InvoicesList.Rate.Add(Convert.ToDecimal(oInvoiceNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesList.Rate.Add(null);
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                if (oInvoiceChildNode.InnerText.Length > 159)
                                                {
                                                    // Same 159-character limit as the item name, applied
                                                    // to the line's class name.
                                                    InvoicesList.ClassRefFullName.Add(oInvoiceChildNode.InnerText.Remove(159, oInvoiceChildNode.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesList.ClassRefFullName.Add(oInvoiceChildNode.InnerText);
                                                }
                                            }
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // A value that fails to parse adds null so the Amount
                                            // list stays aligned with the other line lists.
                                            InvoicesList.Amount.Add(Convert.ToDecimal(oInvoiceNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesList.Amount.Add(null);
                                        }
                                    }

                                    // Inventory site names are stored whole, without the
                                    // 159-character cut used for item and class names.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesList.InventorySiteRefFullName.Add(oInvoiceChildNode.InnerText);
                                            }
                                        }
                                    }

                                    // SerialNumber and LotNumber are copied as text. A missing one
                                    // was already given "" before the loop.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        InvoicesList.SerialNumber.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.LotNumber.ToString()))
                                    {
                                        InvoicesList.LotNumber.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            // A missing service date gets a blank before this
                                            // loop, so ServiceDate holds one entry per line.
                                            DateTime Service = Convert.ToDateTime(oInvoiceNode.InnerText);
                                            // This uses the country value read once at the start,
                                            // so line dates follow the same pattern as the header
                                            // dates.
                                            if (country == "United States")
                                                InvoicesList.ServiceDate.Add(Service.ToString("MM/dd/yyyy"));
                                            else
                                                InvoicesList.ServiceDate.Add(Service.ToString("dd/MM/yyyy"));
                                        }
                                        catch
                                        {
                                            // An unparsable service date is added as its raw text.
                                            // It still counts as one entry, so ServiceDate keeps
                                            // one entry per line.
                                            InvoicesList.ServiceDate.Add(oInvoiceNode.InnerText);
                                        }
                                    }

                                    // The line tax code keeps FullName only, and that name is
                                    // added to SalesTaxCodeFullName.
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesList.SalesTaxCodeFullName.Add(oInvoiceChildNode.InnerText);
                                            }
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Other1.ToString()))
                                    {
                                        // A present Other1 adds its InnerText even when that text
                                        // is empty. An empty element adds "", where a missing one
                                        // added null before the loop.
                                        InvoicesList.Other1.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Other2.ToString()))
                                    {
                                        InvoicesList.Other2.Add(oInvoiceNode.InnerText);
                                    }

                                    // Because of this reset, a DataExtRet followed by any other
                                    // child leaves flag false, and DataExt is then incremented
                                    // again after the loop.
                                    flag = false;
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // SelectSingleNode returns null when DataExtName is
                                        // absent, and reading InnerText on that throws. Every
                                        // DataExtRet must therefore carry DataExtName.
                                        // DataExtValue is read only when the name is non-empty, so
                                        // it is required only then.
                                        if (!string.IsNullOrEmpty(oInvoiceNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Each line-level custom field name and value gets "|"
                                            // plus the current line's TxnLineID appended, so a
                                            // name "Color" on line "ABC-1" is stored as
                                            // "Color|ABC-1". Invoice counts the InvoiceLineRet
                                            // elements already finished for this invoice, so
                                            // TxnLineID[Invoice] is the current line's ID only if
                                            // every earlier line added exactly one TxnLineID and
                                            // this line's TxnLineID comes before its DataExtRet.
                                            // Otherwise the index points at the wrong line or
                                            // throws ArgumentOutOfRangeException.
                                            InvoicesList.DataExtName.Add(oInvoiceNode.SelectSingleNode("./DataExtName").InnerText + "|" + InvoicesList.TxnLineID[Invoice]);

                                            // A name with an empty value adds a DataExtName entry
                                            // but no DataExtValue entry. At every level,
                                            // therefore, the two lists can end up with different
                                            // lengths.
                                            if (!string.IsNullOrEmpty(oInvoiceNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // The value carries the same TxnLineID suffix as its
                                                // name. A value "Red" stored under the name example
                                                // above becomes "Red|ABC-1", so it can be paired
                                                // back to its line by the suffix.
                                                InvoicesList.DataExtValue.Add(oInvoiceNode.SelectSingleNode("./DataExtValue").InnerText + "|" + InvoicesList.TxnLineID[Invoice]);
                                            }
                                        }
                                        // This is set even when the name was empty. flag therefore
                                        // records what kind of element this child was, not whether
                                        // anything was stored.
                                        flag = true;
                                        DataExt++;
                                    }
                                }
                                // This extra increment runs once per line whose last child is not
                                // a DataExtRet. Together with the increment at the DataExtRet
                                // itself, DataExt counts custom fields plus lines that do not end
                                // in one.
                                if (!flag)
                                    DataExt++;
                                // Advances the line index used by the TxnLineID lookup above,
                                // after all of this line's children are read.
                                Invoice++;
                            }

                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // Group-level lists get the same placeholder treatment as plain
                                // lines so that index N refers to the Nth group.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.ItemGroupRef.ToString()) == null)
                                    InvoicesList.ItemGroupFullName.Add("");

                                // The "./" path looks only at the group's own children. Desc
                                // elements inside its InvoiceLineRet children do not count as the
                                // group's description.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                    InvoicesList.GroupDesc.Add("");

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                    InvoicesList.GroupQuantity.Add(null);

                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                    InvoicesList.GroupUOM.Add("");

                                // IsPrintItemsInGroup is stored as text, with "" when the element
                                // is missing.
                                if (oInvoiceNodeChilds.SelectSingleNode("./" + QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                    InvoicesList.IsPrintItemsInGroup.Add("");

                                // A fresh QBItemDetails is assigned for each group. It is not read
                                // anywhere in this method.
                                itemList = new QBItemDetails();
                                // groupLine counts the InvoiceLineRet children reached so far in
                                // this group. Its only use is to decide whether
                                // checkGroupNullEntries runs, which happens for the second and
                                // later lines.
                                int groupLine = 0;
                                // This is set once a DataExtRet is seen anywhere in the group and
                                // is never reset within the group. From then on, the per-child
                                // increment below stops.
                                bool flagGroupLineExtServValue = false;
                                int groupLineValue = 0;
                                // The group's own fields and its lines are all direct children
                                // here. Each InvoiceLineRet child is read in full by the nested
                                // loop below before the next child of the group is visited.
                                foreach (XmlNode oInvoiceNode in oInvoiceNodeChilds.ChildNodes)
                                {
                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (oInvoiceNode.InnerText.Length > 36)
                                        {
                                            // Uses the same 36-character cut as the plain-line ID,
                                            // into GroupTxnLineID. A group without a TxnLineID
                                            // adds nothing to that list.
                                            InvoicesList.GroupTxnLineID.Add(oInvoiceNode.InnerText.Remove(36, oInvoiceNode.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            InvoicesList.GroupTxnLineID.Add(oInvoiceNode.InnerText);
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode oInvoiceChildNode in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // Group item names are stored whole, without the
                                                // 159-character cut applied to plain-line item
                                                // names.
                                                InvoicesList.ItemGroupFullName.Add(oInvoiceChildNode.InnerText);
                                            }
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesList.GroupDesc.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // A group quantity that fails to parse adds null, so a
                                            // present element still adds exactly one entry to
                                            // GroupQuantity.
                                            InvoicesList.GroupQuantity.Add(Convert.ToDecimal(oInvoiceNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesList.GroupQuantity.Add(null);
                                        }
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        // GroupUOM takes the group's UnitOfMeasure text unchanged.
                                        InvoicesList.GroupUOM.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        InvoicesList.IsPrintItemsInGroup.Add(oInvoiceNode.InnerText);
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(oInvoiceNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Group-level custom fields are stored without the
                                            // "|TxnLineID" suffix that plain-line fields get. This
                                            // makes them indistinguishable by name from
                                            // invoice-level fields.
                                            InvoicesList.DataExtName.Add(oInvoiceNode.SelectSingleNode("./DataExtName").InnerText);

                                            if (!string.IsNullOrEmpty(oInvoiceNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                InvoicesList.DataExtValue.Add(oInvoiceNode.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }

                                        flagGroupLineExtServValue = true;

                                        DataExt++;
                                    }

                                    if (oInvoiceNode.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // The first line of a group gets its blanks from the
                                        // checks below. Later lines go through
                                        // checkGroupNullEntries first, so the placeholder logic is
                                        // applied to them there as well as here.
                                        if (groupLine != 0)
                                        {
                                            // The record is passed by ref, so the helper can
                                            // reassign the InvoicesList variable itself. The lines
                                            // below and the final Add use whatever reference it
                                            // leaves there.
                                            checkGroupNullEntries(oInvoiceNode, ref InvoicesList);
                                        }

                                        // This is incremented before the checks below, so the test
                                        // above is true from the second line of the group onward.
                                        groupLine++;

                                        // These lists span all the groups of the invoice. Index N
                                        // is the Nth group line counted across every group, not
                                        // within a single group.
                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                            InvoicesList.GroupLineItemFullName.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                            InvoicesList.GroupLineDesc.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                            InvoicesList.GroupLineQuantity.Add(null);

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                            InvoicesList.GroupLineUOM.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                            InvoicesList.GroupLineOverrideUOM.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                            InvoicesList.GroupLineRate.Add(null);

                                        // Inventory site placeholders here are null, while the
                                        // matching plain-line list uses "".
                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                            InvoicesList.ItemGroupInventorySite.Add(null);

                                        // The location list also uses null placeholders, matching
                                        // the group-line inventory site list just above.
                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                            InvoicesList.ItemGroupInventorySiteLocation.Add(null);

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                            InvoicesList.GroupLineClassRefFullName.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                            InvoicesList.GroupLineAmount.Add(null);
                                        // GroupLineServiceDate uses "" placeholders, like the
                                        // plain-line service dates.
                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                            InvoicesList.GroupLineServiceDate.Add("");

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                            InvoicesList.GroupLineSalesTaxCodeFullName.Add("");

                                        // Group-line Other1 and Other2 fill LineOther1 and
                                        // LineOther2, which are kept apart from the plain-line
                                        // Other1 and Other2 lists.
                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                            InvoicesList.LineOther1.Add(null);

                                        if (oInvoiceNode.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                            InvoicesList.LineOther2.Add(null);

                                        // Reads this group line's children in document order,
                                        // adding the real values after the blanks above.
                                        foreach (XmlNode oInvoiceNode1 in oInvoiceNode.ChildNodes)
                                        {
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                if (oInvoiceNode1.InnerText.Length > 36)
                                                {
                                                    // Group-line IDs get the same 36-character cut and
                                                    // trim as plain-line IDs.
                                                    InvoicesList.GroupLineTxnLineID.Add(oInvoiceNode1.InnerText.Remove(36, oInvoiceNode1.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesList.GroupLineTxnLineID.Add(oInvoiceNode1.InnerText);
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Group-line item names are stored whole. The
                                                        // 159-character cut used on plain lines is not
                                                        // applied here.
                                                        InvoicesList.GroupLineItemFullName.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Desc.ToString()))
                                            {
                                                InvoicesList.GroupLineDesc.Add(oInvoiceNode1.InnerText);
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    // The text is parsed with the invariant culture,
                                                    // which uses a dot as the decimal separator. "1.5"
                                                    // therefore reads as one and a half whatever the
                                                    // region is.
                                                    InvoicesList.GroupLineQuantity.Add(Convert.ToDecimal(oInvoiceNode1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    // A quantity that fails to parse still adds one
                                                    // entry, null, so a present element never leaves
                                                    // GroupLineQuantity short.
                                                    InvoicesList.GroupLineQuantity.Add(null);
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                InvoicesList.GroupLineUOM.Add(oInvoiceNode1.InnerText);
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesList.GroupLineOverrideUOM.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesList.GroupLineRate.Add(Convert.ToDecimal(oInvoiceNode1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesList.GroupLineRate.Add(null);
                                                }
                                            }
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Group-line inventory sites keep FullName only,
                                                        // which is added to ItemGroupInventorySite.
                                                        InvoicesList.ItemGroupInventorySite.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // The site location's FullName goes to
                                                        // ItemGroupInventorySiteLocation. Plain lines have
                                                        // no location list in this method.
                                                        InvoicesList.ItemGroupInventorySiteLocation.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Group-line class names are stored whole, without
                                                        // the 159-character cut applied to plain-line class
                                                        // names.
                                                        InvoicesList.GroupLineClassRefFullName.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    // Amount is parsed with the invariant culture. Text
                                                    // that fails to parse adds null instead.
                                                    InvoicesList.GroupLineAmount.Add(Convert.ToDecimal(oInvoiceNode1.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesList.GroupLineAmount.Add(null);
                                                }
                                            }

                                            // Same reformatting and raw-text fallback as the
                                            // plain-line ServiceDate.
                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime Service = Convert.ToDateTime(oInvoiceNode1.InnerText);
                                                    if (country == "United States")
                                                        InvoicesList.GroupLineServiceDate.Add(Service.ToString("MM/dd/yyyy"));
                                                    else
                                                        InvoicesList.GroupLineServiceDate.Add(Service.ToString("dd/MM/yyyy"));
                                                }
                                                catch
                                                {
                                                    // An unparsable group-line service date is stored
                                                    // exactly as received.
                                                    InvoicesList.GroupLineServiceDate.Add(oInvoiceNode1.InnerText);
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode oInvoiceChildNode in oInvoiceNode1.ChildNodes)
                                                {
                                                    if (oInvoiceChildNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // The group-line tax code's FullName goes to
                                                        // GroupLineSalesTaxCodeFullName.
                                                        InvoicesList.GroupLineSalesTaxCodeFullName.Add(oInvoiceChildNode.InnerText);
                                                    }
                                                }
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Other1.ToString()))
                                            {
                                                // A present Other1 or Other2 adds its text even when
                                                // empty. In LineOther1 and LineOther2, "" therefore
                                                // means an empty element and null means a missing
                                                // one.
                                                InvoicesList.LineOther1.Add(oInvoiceNode1.InnerText);
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.Other2.ToString()))
                                            {
                                                InvoicesList.LineOther2.Add(oInvoiceNode1.InnerText);
                                            }

                                            if (oInvoiceNode1.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                // Group-line custom fields are stored without a
                                                // line-ID suffix. Only a non-empty name sets
                                                // flagGroupLineExtServValue here, while the
                                                // group-level DataExtRet sets it regardless.
                                                if (!string.IsNullOrEmpty(oInvoiceNode1.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    InvoicesList.DataExtName.Add(oInvoiceNode1.SelectSingleNode("./DataExtName").InnerText);

                                                    if (!string.IsNullOrEmpty(oInvoiceNode1.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        InvoicesList.DataExtValue.Add(oInvoiceNode1.SelectSingleNode("./DataExtValue").InnerText);
                                                    }

                                                    // Set only after a non-empty name. A group-line
                                                    // DataExtRet with an empty name leaves the flag as
                                                    // it was, so the per-child increment after the line
                                                    // keeps running.
                                                    flagGroupLineExtServValue = true;
                                                }

                                                // DataExt is incremented for every group-line
                                                // DataExtRet, even when its name is empty.
                                                DataExt++;
                                            }
                                        }

                                        // Counts the lines processed in this group. It is not read
                                        // anywhere in this method.
                                        groupLineValue++;
                                    }
                                    // This runs once for each child node of the group, not once
                                    // per group, until the first DataExtRet sets the flag. DataExt
                                    // can therefore grow by the number of leading non-custom-field
                                    // children.
                                    if (!flagGroupLineExtServValue)
                                        DataExt++;
                                }
                                // Group counts the InvoiceLineGroupRet elements in this invoice.
                                // It is not read anywhere in this method.
                                Group++;
                            }

                            // Invoice-level custom fields have no line-ID suffix. An empty name
                            // skips both name and value, but DataExt still advances.
                            if (oInvoiceNodeChilds.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                            {
                                // SelectSingleNode is run again for each read instead of being
                                // stored. Each call returns the first direct DataExtName or
                                // DataExtValue child.
                                if (!string.IsNullOrEmpty(oInvoiceNodeChilds.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    InvoicesList.DataExtName.Add(oInvoiceNodeChilds.SelectSingleNode("./DataExtName").InnerText);

                                    if (!string.IsNullOrEmpty(oInvoiceNodeChilds.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        InvoicesList.DataExtValue.Add(oInvoiceNodeChilds.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }

                                // DataExt advances for every invoice-level DataExtRet, whether or
                                // not a name was stored.
                                DataExt++;
                            }
                        }
                        // The record is added only after all of its children are parsed, so a
                        // cancelled load never holds a half-filled invoice.
                        Add(InvoicesList);
                    }
                    else
                    {
                        // On cancellation the caller receives null, although the invoices parsed
                        // before cancelling remain in this collection.
                        return null;
                    }
                }
                // Clears the parsed document once every invoice has been read.
                outputXMLDoc.RemoveAll();
            }
            // Returns the collection itself. Nothing here clears earlier contents, so repeated
            // calls append to what is already there.
            return this;
        }
    }
}
