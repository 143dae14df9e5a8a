/*
 * Queries invoices through QBCommonUtilities.ModifiedGetListFromQuickBook with an InvoiceQueryRq
 * request, the file name and the date range, and turns each InvoiceRet element of the XML reply
 * into one InvoicesList record appended to this collection. Header elements fill scalar
 * properties, while plain lines, line groups and lines nested in groups each fill their own family
 * of parallel lists. Those lists are kept index-aligned by empty or null placeholders for absent
 * elements. Dates are reformatted by region and amounts are read with the invariant culture. The
 * TransactionImporter form's background worker is polled between invoices: a cancel request yields
 * null, otherwise the collection itself is returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;
using System.Globalization;

namespace Streams
{

    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        //This function pulls the list of invoices
        public Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, DateTime FromDate, string ToDate)
        {
            // Only the exact empty string counts as no reply. Any other text, even whitespace
            // alone, goes to LoadXml below, which throws an XmlException when it finds no root
            // element, so the caller gets an exception instead of an empty result. FromDate and
            // ToDate are passed straight through without any check here, FromDate as a DateTime
            // and ToDate as text, so their format and order are whatever the caller supplies.
            string resultStr = string.Empty;
            //Call function to get the list from QB in XML format
            resultStr = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate);
            // Declared once but given a new instance for every InvoiceRet, so each record added to
            // the collection is a separate object and nothing filled for one invoice carries over
            // into the next.
            InvoicesList InvoicesLst;
            // The worker is found through the open form named "TransactionImporter". That form
            // must be open and of that type, or the cast or lookup fails before any XML is read.
            System.ComponentModel.BackgroundWorker worker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            //Create XML document from the result
            XmlDocument xmldoc = new XmlDocument();
            // The comparison against the literal region name further down is an exact,
            // case-sensitive string match, so any other spelling or wording of the name falls into
            // the day-first branch.
            string regionName = string.Empty;
            // Read once before any node is parsed, so every TxnDate, DueDate, ShipDate,
            // SuggestedDiscountDate and ServiceDate produced by this call uses the same pattern,
            // even if the region setting changes while the loop runs.
            regionName = System.Globalization.RegionInfo.CurrentRegion.DisplayName;
            // An empty result skips parsing and returns this collection unchanged. It is never
            // cleared here, so anything added by an earlier call is still in it.
            if (resultStr != string.Empty)
            {
                // Parses the whole reply into memory before anything else happens. If the text is
                // not well-formed XML, LoadXml throws, and because XmlFileData is assigned only
                // after this call, it keeps the raw text stored by an earlier call and no invoice
                // is added.
                xmldoc.LoadXml(resultStr);
                // The raw XML is kept on the instance so other code can reach it after the nodes
                // are parsed.
                XmlFileData = resultStr;
                // GetElementsByTagName matches InvoiceRet at any depth in document order,
                // comparing the qualified name exactly, so an InvoiceRet anywhere in the reply
                // becomes an invoice. The tag comes from the enum member's ToString, so each
                // QBInvoicesList member used here and below must be spelled exactly like its XML
                // element, case included, or that element is never matched and its field stays
                // unset.
                foreach (XmlNode xNode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, before it is parsed. If it is set,
                    // the method returns null instead of the partly filled collection. Callers
                    // must treat null as "cancelled", not as "no invoices".
                    if (worker.CancellationPending != true)
                    {
                        // k counts the plain line items of this invoice, and itemGroup counts its
                        // line groups. Custom counts custom-field slots. All three restart at zero
                        // for every invoice.
                        int k = 0, itemGroup = 0, Custom = 0;
                        // Every list property on the new record, such as ItemFullName, TxnLineID,
                        // Desc or DataExtName, is used through Add, and TxnLineID also through its
                        // indexer, without any null check. InvoicesList must therefore create
                        // those lists when it is constructed, or the first line of the first
                        // invoice throws.
                        InvoicesLst = new InvoicesList();
                        // Each direct child is compared against every tag in turn through separate
                        // if statements rather than else-if, so a child that matches none is
                        // skipped without error. The walk follows document order, so any step that
                        // reads a value set earlier for the same line, such as TxnLineID[k],
                        // depends on the element order in the reply.
                        foreach (XmlNode childNode in xNode.ChildNodes)
                        {
                            // Header values are plain assignments. If the same element appears
                            // twice, the later one wins, and an absent element leaves the property
                            // at whatever value InvoicesList starts with.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                            {
                                // Only direct children of InvoiceRet reach this test. The TxnID
                                // inside LinkedTxn is a grandchild and is read separately into
                                // LinkTxnID, so it never overwrites the invoice's own TxnID.
                                InvoicesLst.TxnID = childNode.InnerText;
                            }
                            // EndsWith matches any element whose name ends in TxnNumber, not just
                            // the exact name used in the other checks.
                            if (childNode.Name.EndsWith(DataProcessingBlocks.QBInvoicesList.TxnNumber.ToString()))
                            {
                                InvoicesLst.TxnNumber = childNode.InnerText;
                            }
                            // CustomerRef is the one header reference whose ListID is kept as well
                            // as its FullName. For ClassRef, ARAccountRef, TemplateRef, TermsRef
                            // and the other header references below, only FullName is read.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ListID.ToString()))
                                    {
                                        // CustomerListID and CustomerFullName are set
                                        // independently, so a CustomerRef carrying only one of the
                                        // two leaves the other property unchanged.
                                        InvoicesLst.CustomerListID = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // This ClassRef test sees only direct children of InvoiceRet, so it
                            // captures the invoice-level class into ClassFullName. A ClassRef
                            // inside a line is a grandchild of InvoiceRet, is handled in the
                            // InvoiceLineRet branch, and goes into the ClassRefFullName list
                            // instead.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ClassFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // ARAccountRef, TemplateRef and the later header reference blocks
                            // share one shape: scan the reference's children and keep FullName. A
                            // reference with no FullName child leaves the property unchanged, and
                            // an empty FullName sets it to the empty string.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ARAccountFullName = childnode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.TemplateFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // TxnDate, DueDate, ShipDate and SuggestedDiscountDate each run the
                            // same three steps: parse, choose a pattern by region, and fall back
                            // to raw text. A change to one of these blocks has to be repeated in
                            // the others to keep their output alike.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnDate.ToString()))
                            {
                                // The catch takes any exception from the parse or the format call.
                                // In the patterns below, '/' is the current culture's date
                                // separator rather than a literal slash, so under a culture whose
                                // separator is a dot, the day-first branch writes 07.03 followed
                                // by the year.
                                try
                                {
                                    // Convert.ToDateTime parses with the current culture.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);

                                    // Only a region display name of exactly "United States" gives
                                    // month-first dates. Every other region gets day-first.
                                    // Example: the seventh day of the third month becomes
                                    // "03/07/…" in one and "07/03/…" in the other. DisplayName
                                    // follows the UI language, so a non-English UI gives the
                                    // day-first branch.
                                    if (regionName == "United States")
                                    {
                                        // The stored value is reformatted text, not the element's
                                        // original text, so any time-of-day part in the reply is
                                        // dropped. Only day, month and four-digit year survive.
                                        InvoicesLst.TxnDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.TxnDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Text that does not parse as a date is stored unchanged
                                    // rather than dropping the field.
                                    InvoicesLst.TxnDate = childNode.InnerText;
                                }
                            }
                            // RefNumber is copied as text with no trimming or length limit, unlike
                            // TxnLineID and the item names inside lines.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.RefNumber.ToString()))
                            {
                                InvoicesLst.RefNumber = childNode.InnerText;
                            }
                            // Only Addr1 to Addr5, City, State, PostalCode and Country are copied
                            // from BillAddress. Any other child of the address element is ignored.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BillAddress.ToString()))
                            {
                                //Pull the required Bill To address nodes
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesLst.Addr1 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesLst.Addr2 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesLst.Addr3 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesLst.Addr4 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesLst.Addr5 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesLst.City = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesLst.State = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesLst.PostalCode = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesLst.Country = childnode.InnerText;
                                    }
                                }
                            }
                            // The same enum names as in BillAddress are matched here. Only the
                            // parent element decides whether the Bill or the Ship properties are
                            // filled, so a child name shared by both blocks never crosses from one
                            // address to the other.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipAddress.ToString()))
                            {
                                //Pull the required Ship To address nodes
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesLst.shipAddr1 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesLst.ShipAddr2 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesLst.ShipAddr3 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesLst.ShipAddr4 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesLst.ShipAddr5 = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesLst.ShipCity = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesLst.ShipState = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesLst.ShipPostalCode = childnode.InnerText;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesLst.ShipCountry = childnode.InnerText;
                                    }
                                }
                            }
                            // IsPending and the other Is flags below are stored as the element's
                            // text with no conversion to bool. Consumers see exactly the value
                            // written in the reply, such as "true", and an empty element gives the
                            // empty string.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPending.ToString()))
                            {
                                InvoicesLst.ISPending = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                InvoicesLst.IsFinanceCharge = childNode.InnerText;
                            }
                            // PONumber is kept verbatim. An empty element sets it to the empty
                            // string rather than leaving it unset.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PONumber.ToString()))
                            {
                                InvoicesLst.PONumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.TermsFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // DueDate follows the TxnDate steps exactly: a culture-dependent
                            // parse, region-dependent output, and raw text on failure.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    // Parsing uses the current culture while the output pattern is
                                    // chosen from the region name. These are two separate
                                    // settings, and together they decide the stored text.
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    if (regionName == "United States")
                                    {
                                        InvoicesLst.DueDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.DueDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unparsable due dates are kept as the raw text.
                                    InvoicesLst.DueDate = childNode.InnerText;
                                }
                            }
                            // SalesRepRef keeps only FullName in SalesRepFullName. Any other child
                            // of the reference is ignored.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))

                                    {
                                        InvoicesLst.SalesRepFullName = childnode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FOB.ToString()))
                            {
                                InvoicesLst.FOB = childNode.InnerText;
                            }
                            // ShipDate uses the same parse, pattern and fallback as TxnDate. An
                            // empty element fails to parse and is stored as the empty string
                            // through the catch.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    if (regionName == "United States")
                                    {
                                        InvoicesLst.ShipDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.ShipDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unparsable ship dates are kept as the raw text.
                                    InvoicesLst.ShipDate = childNode.InnerText;
                                }
                            }
                            // ShipMethodRef's FullName lands in ShipMethodFullName, and an empty
                            // FullName element sets it to the empty string.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ShipMethodFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // Memo keeps its inner whitespace and line breaks, because InnerText
                            // is stored without trimming.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Memo.ToString()))
                            {
                                InvoicesLst.Memo = childNode.InnerText;
                            }
                            // ItemSalesTaxRef is read only at header level into
                            // ItemSalesTaxFullName. Per-line tax codes come from SalesTaxCodeRef
                            // inside lines and go into the SalesTaxCodeFullName list.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ItemSalesTaxFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // SalesTaxPercentage stays text, while the amounts that follow are
                            // converted to decimal, so a percentage that is not a number never
                            // stops the load.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                InvoicesLst.SalesTaxPercentage = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.AppliedAmount.ToString()))
                            {
                                // Header amounts are converted with no catch, under the invariant
                                // culture. Text that does not parse throws and ends the whole
                                // load.
                                InvoicesLst.AppliedAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // Invariant parsing reads '.' as the decimal point and ',' as a group
                            // separator. So 1234.50 yields 1234.50, and 12,50 yields 1250 rather
                            // than twelve and a half.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                InvoicesLst.BalanceRemaining = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CurrencyFullName = childnode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ExchangeRate.ToString()))
                            {
                                // The exchange rate follows the same rule: a non-numeric value
                                // throws out of the method.
                                InvoicesLst.ExchangeRate = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // BalanceRemainingInHomeCurrency is read the same way as
                            // BalanceRemaining. An empty element throws FormatException, since the
                            // empty string is not a decimal, and that exception leaves the method.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                InvoicesLst.BalanceRemainingInHomeCurrency = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPaid.ToString()))
                            {
                                InvoicesLst.IsPaid = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerMsgFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // IsToBePrinted, IsToBeEmailed and IsTaxIncluded are also copied as
                            // text. The order of these checks does not matter, since each compares
                            // against a different element name.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                InvoicesLst.IsToBePrinted = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                InvoicesLst.IsToBeEmailed = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                InvoicesLst.IsTaxIncluded = childNode.InnerText;
                            }
                            // CustomerSalesTaxCodeRef sets a single header property. It has no
                            // connection to the SalesTaxCodeFullName list, which is filled only
                            // from lines.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerSalesTaxCodeFullName = childnode.InnerText;
                                    }
                                }
                            }
                            // SuggestedDiscountAmount is the last uncaught decimal conversion in
                            // the header. Every line-level number further down catches its own
                            // failure instead.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                InvoicesLst.SuggestedDiscountAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // SuggestedDiscountDate repeats the header date steps and shares their
                            // fallback, so an unparsable value is kept as raw text.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime date = Convert.ToDateTime(childNode.InnerText);
                                    if (regionName == "United States")
                                    {
                                        InvoicesLst.SuggestedDiscountDate = date.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.SuggestedDiscountDate = date.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // Unparsable discount dates are kept as the raw text.
                                    InvoicesLst.SuggestedDiscountDate = childNode.InnerText;
                                }
                            }
                            // Other here is a single text property of the invoice, separate from
                            // the per-line Other1 and Other2 lists.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other.ToString()))
                            {
                                InvoicesLst.Other = childNode.InnerText;
                            }
                            // Only TxnID is read from LinkedTxn. The other children of the link
                            // are not copied.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                    {
                                        // With several LinkedTxn elements, each overwrites the
                                        // last, so only the final TxnID is kept.
                                        InvoicesLst.LinkTxnID = childnode.InnerText;
                                    }
                                }
                            }
                            // Each plain line is processed in two passes. First the
                            // SelectSingleNode checks add one placeholder to each list for every
                            // element this line lacks, then the child loop appends the values that
                            // are present. Together they give each per-line list one entry per
                            // line, as long as each element appears at most once, so index i
                            // refers to the same line in ItemFullName, Desc, Amount and the rest.
                            // Example: two lines, the first with Desc "Labor" and the second with
                            // none, leave Desc as "Labor" followed by "".
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                //Placehold to add empty string in members to sync index with
                                //TxnLineID
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                {
                                    // This placeholder works only if each line has at most one
                                    // ItemRef. Two of them would add two entries and shift every
                                    // later index.
                                    InvoicesLst.ItemFullName.Add("");
                                }
                                // For a line with TxnLineID, ItemRef and Amount but no Desc, these
                                // checks add "" to Desc and nothing to ItemFullName or Amount, and
                                // the loop then adds one value to each of those two. Every list
                                // grows by exactly one for the line.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    InvoicesLst.Desc.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    // Numeric lists use null rather than zero as the placeholder,
                                    // so a missing quantity stays different from a quantity of 0.
                                    InvoicesLst.Quantity.Add(null);
                                }
                                // The check looks for the UnitOfMeasure element, while its value
                                // and its placeholder both go into the UOM list.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    InvoicesLst.UOM.Add("");
                                }
                                // Placeholder checks look at the reference element itself, but the
                                // value comes from its FullName child. An OverrideUOMSetRef
                                // present without a FullName therefore adds neither a placeholder
                                // nor a value for this line, and the same holds for ItemRef,
                                // ClassRef, InventorySiteRef and SalesTaxCodeRef.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                {
                                    InvoicesLst.OverrideUOMFullName.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                {
                                    InvoicesLst.Rate.Add(null);
                                }
                                // ClassRefFullName receives either this placeholder or the line's
                                // own class name. It never receives the invoice-level class.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                {
                                    InvoicesLst.ClassRefFullName.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                {
                                    InvoicesLst.Amount.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                {
                                    InvoicesLst.InventorySiteRefFullName.Add("");
                                }
                                // SerialNumber and LotNumber are separate lists, so a line
                                // carrying only one of them still gets a placeholder in the other.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()) == null)
                                {
                                    InvoicesLst.SerialNumber.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()) == null)
                                {
                                    InvoicesLst.LotNumber.Add("");
                                }
                                // An absent ServiceDate becomes "", so this list can mix empty
                                // strings, reformatted dates and unparsed raw text.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                {
                                    InvoicesLst.ServiceDate.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    InvoicesLst.SalesTaxCodeFullName.Add("");
                                }
                                // Other1 and Other2 hold text but use null as the placeholder, so
                                // an absent element (null) stays distinguishable from an empty one
                                // (the empty string).
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                {
                                    InvoicesLst.Other1.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                {
                                    InvoicesLst.Other2.Add(null);
                                }
                                //Flag to add empty entry in CF list.
                                bool _runAddEmpty = false;
                                // Here childNode is the InvoiceLineRet and childnode, differing
                                // only by case, is one of its children. Mixing up the two names in
                                // an edit would read the wrong level of the tree.
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {
                                    // TxnLineID gets no placeholder before the loop. A line
                                    // without one adds nothing to TxnLineID, so from then on that
                                    // list is one entry shorter than the lists that did get an
                                    // entry for the line.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {

                                        // TxnLineID is cut to its first 36 characters and then
                                        // trimmed. Example: a 40-character ID keeps characters 0
                                        // to 35. The shorter branch keeps the text untouched,
                                        // including spaces.
                                        if (childnode.InnerText.Length > 36)
                                        {
                                            InvoicesLst.TxnLineID.Add(childnode.InnerText.Remove(36, childnode.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            InvoicesLst.TxnLineID.Add(childnode.InnerText);
                                        }
                                    }
                                    // The 159-character cut applies to item names on plain lines
                                    // only. The nested group lines below store item names at full
                                    // length.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "ItemRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item full names longer than 159 characters keep
                                                // only the first 159, trimmed. Shorter names pass
                                                // through as they are.
                                                if (childN.InnerText.Length > 159)
                                                {
                                                    // Example: a 200-character name is cut by
                                                    // Remove(159, 41) to its first 159 characters. If
                                                    // the 159th of those is a space, Trim drops it and
                                                    // the stored name is shorter than 159.
                                                    InvoicesLst.ItemFullName.Add(childN.InnerText.Remove(159, childN.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesLst.ItemFullName.Add(childN.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    // Desc has no length limit and is not trimmed, unlike the item
                                    // name above.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesLst.Desc.Add(childnode.InnerText);
                                    }
                                    // Example: "2" yields 2, "1,000" yields 1000 through the
                                    // invariant group separator, and "two" fails and takes the
                                    // null branch.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Line numbers that fail to parse become null, so the
                                            // entry count and index alignment still hold.
                                            InvoicesLst.Quantity.Add(Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Quantity.Add(null);
                                        }
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        InvoicesLst.UOM.Add(childnode.InnerText);
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "OverrideUOMSetRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.OverrideUOMFullName.Add(childN.InnerText);
                                            }
                                        }
                                    }
                                    // Rate parses like Quantity: "12.5" yields 12.5 and unparsable
                                    // text yields null, so a rate never ends the load.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.Rate.Add(Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Rate.Add(null);
                                        }
                                    }
                                    // The line's class name gets the same 159-character cut and
                                    // trim as item names. InventorySiteRef and SalesTaxCodeRef
                                    // names below are stored uncut.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "ClassRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                if (childN.InnerText.Length > 159)
                                                {
                                                    InvoicesLst.ClassRefFullName.Add(childN.InnerText.Remove(159, childN.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesLst.ClassRefFullName.Add(childN.InnerText);
                                                }

                                            }
                                        }
                                    }
                                    // Amount accepts a leading sign under the invariant culture,
                                    // so "-20.00" yields -20.00. Text that fails, including an
                                    // empty element, yields null.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.Amount.Add(Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Amount.Add(null);
                                        }
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "InventorySiteRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.InventorySiteRefFullName.Add(childN.InnerText);
                                            }
                                        }
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        InvoicesLst.SerialNumber.Add(childnode.InnerText);
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()))
                                    {
                                        InvoicesLst.LotNumber.Add(childnode.InnerText);
                                    }
                                    // Line service dates use the same region check as the header
                                    // dates, but each result is added to a list instead of
                                    // assigned to a property.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime date = Convert.ToDateTime(childnode.InnerText);
                                            if (regionName == "United States")
                                            {
                                                InvoicesLst.ServiceDate.Add(date.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                InvoicesLst.ServiceDate.Add(date.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch
                                        {
                                            // An unparsable service date is still added as raw
                                            // text, so ServiceDate gets one entry per ServiceDate
                                            // element either way.
                                            InvoicesLst.ServiceDate.Add(childnode.InnerText);
                                        }
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "SalesTaxCodeRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.SalesTaxCodeFullName.Add(childN.InnerText);
                                            }
                                        }
                                    }
                                    // Present Other1 and Other2 values are stored as text,
                                    // including the empty string for an empty element.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                    {
                                        InvoicesLst.Other1.Add(childnode.InnerText);
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                    {
                                        InvoicesLst.Other2.Add(childnode.InnerText);
                                    }
                                    // The flag is reset for every child, so after the loop it only
                                    // shows whether the last child of the line was a DataExtRet.
                                    _runAddEmpty = false;
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // SelectSingleNode returns null when DataExtName is
                                        // absent. Reading InnerText then throws, so every
                                        // DataExtRet is expected to carry a DataExtName, and one
                                        // with a name also a DataExtValue.
                                        if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Line-level custom field names and values get "|"
                                            // plus the line's TxnLineID, taken at index k.
                                            // Example: field "Color" on line "ABC-123" becomes
                                            // "Color|ABC-123". TxnLineID must come before
                                            // DataExtRet among the line's children, or
                                            // TxnLineID[k] is not filled yet for this line.
                                            InvoicesLst.DataExtName.Add(childnode.SelectSingleNode("./DataExtName").InnerText + "|" + InvoicesLst.TxnLineID[k]);
                                            // A value is stored only when it is non-empty. An
                                            // empty value leaves DataExtName one entry longer than
                                            // DataExtValue.
                                            if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // Example: on the third plain line (k = 2), with id
                                                // ABC-123 and a value of Red, the stored value is
                                                // Red|ABC-123. TxnLineID must already hold at least
                                                // three entries at that point, or the index lookup
                                                // fails and the exception leaves the method.
                                                InvoicesLst.DataExtValue.Add(childnode.SelectSingleNode("./DataExtValue").InnerText + "|" + InvoicesLst.TxnLineID[k]);
                                            }
                                        }
                                        _runAddEmpty = true;
                                        Custom++;
                                    }
                                }
                                // A line whose last child is not a DataExtRet still counts one
                                // custom-field slot. A line ending in DataExtRet has already
                                // counted one per field.
                                if (!_runAddEmpty)
                                {
                                    Custom++;
                                }
                                // k moves only for plain InvoiceLineRet entries. Lines inside a
                                // group do not move it, so TxnLineID[k] always points into the
                                // top-level line list.
                                k++;
                            }
                            // A group's own fields (ItemGroupRef, Desc, Quantity, UnitOfMeasure,
                            // IsPrintItemsInGroup) fill the Group lists. Each nested
                            // InvoiceLineRet fills the GroupLine lists together with
                            // ItemGroupInventorySite, ItemGroupInventorySiteLocation, LineOther1
                            // and LineOther2.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // Group headers use the same placeholder scheme as lines, so the
                                // group lists stay parallel to GroupTxnLineID.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()) == null)
                                {
                                    InvoicesLst.ItemGroupFullName.Add("");
                                }

                                // These './' checks see only direct children of the group. A Desc
                                // on a nested line is one level deeper, so it does not stop the
                                // group's own Desc placeholder from being added.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    InvoicesLst.GroupDesc.Add("");
                                }
                                // GroupQuantity uses null as its placeholder, like the numeric
                                // lists of plain lines.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    InvoicesLst.GroupQuantity.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    InvoicesLst.GroupUOM.Add("");
                                }
                                // IsPrintItemsInGroup is stored as text, so its placeholder is ""
                                // like the other text fields.
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    InvoicesLst.IsPrintItemsInGroup.Add("");
                                }
                                // A fresh QBItemDetails is assigned for each group, replacing the
                                // value left by the previous group.
                                itemList = new QBItemDetails();
                                int cnt = 0;
                                bool _runAddEmpty = false;
                                // This counts the nested lines seen in this group. It is used only
                                // to tell the first nested line from the later ones.
                                int InvoiceEmptyCount = 0;
                                // As with plain lines, childNode is the group and childnode one of
                                // its direct children. A third level, subgroupNode, walks the
                                // children of a nested line.
                                foreach (XmlNode childnode in childNode.ChildNodes)
                                {

                                    // The group's TxnLineID goes into GroupTxnLineID with the same
                                    // 36-character cut and trim as plain lines. Like TxnLineID, it
                                    // gets no placeholder.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (childnode.InnerText.Length > 36)
                                        {
                                            InvoicesLst.GroupTxnLineID.Add(childnode.InnerText.Remove(36, childnode.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            InvoicesLst.GroupTxnLineID.Add(childnode.InnerText);
                                        }
                                    }
                                    // ItemGroupRef's FullName is stored at full length, without
                                    // the 159-character cut used for item names on plain lines.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        //Getting child nodes of XmlNode "ItemGroupRef"
                                        foreach (XmlNode childN in childnode.ChildNodes)
                                        {
                                            if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.ItemGroupFullName.Add(childN.InnerText);
                                            }
                                        }
                                    }
                                    // GroupDesc takes only the group's own Desc. Descriptions of
                                    // nested lines go to GroupLineDesc.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesLst.GroupDesc.Add(childnode.InnerText);
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // A group quantity that fails to parse becomes null
                                            // and keeps its slot.
                                            InvoicesLst.GroupQuantity.Add(Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.GroupQuantity.Add(null);
                                        }
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        InvoicesLst.GroupUOM.Add(childnode.InnerText);
                                    }
                                    // The text of IsPrintItemsInGroup is kept as is, in the same
                                    // list the placeholder above fills when the element is absent.
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        InvoicesLst.IsPrintItemsInGroup.Add(childnode.InnerText);
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {

                                        if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Group-level custom fields get no "|TxnLineID"
                                            // suffix, unlike line-level ones. Consumers can tell
                                            // the two apart only by that suffix.
                                            InvoicesLst.DataExtName.Add(childnode.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                InvoicesLst.DataExtValue.Add(childnode.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        _runAddEmpty = true;
                                        Custom++;
                                    }
                                    if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // checkGroupNullEntries is skipped for the first nested
                                        // line of a group. It runs for the second and every later
                                        // one, before that line's placeholders are added.
                                        if (InvoiceEmptyCount != 0)
                                        {
                                            // This call comes before the current line adds
                                            // anything, so checkGroupNullEntries sees the lists as
                                            // the earlier nested lines left them. Because the
                                            // record is passed by ref, the call may also replace
                                            // InvoicesLst itself, and whatever object it leaves
                                            // there is the one later added to the collection.
                                            checkGroupNullEntries(childnode, ref InvoicesLst);
                                        }
                                        InvoiceEmptyCount++;
                                        // Each nested line keeps its own parallel lists,
                                        // GroupLine*, aligned with GroupLineTxnLineID. The
                                        // placeholders follow the same rule: missing means one
                                        // empty or null entry.
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineItemFullName.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineDesc.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineQuantity.Add(null);
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineUOM.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineOverrideUOM.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineRate.Add(null);
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineClassRefFullName.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineAmount.Add(null);
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineServiceDate.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineSalesTaxCodeFullName.Add("");
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                        {
                                            // Inventory site and site location use null, not "",
                                            // as the placeholder for nested lines.
                                            InvoicesLst.ItemGroupInventorySite.Add(null);
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                        {
                                            InvoicesLst.ItemGroupInventorySiteLocation.Add(null);
                                        }
                                        // LineOther1 and LineOther2 are the nested-line lists for
                                        // Other1 and Other2 and likewise use null placeholders.
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                        {
                                            InvoicesLst.LineOther1.Add(null);
                                        }
                                        if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                        {
                                            InvoicesLst.LineOther2.Add(null);
                                        }
                                        // The nested line's children are matched with the same tag
                                        // names as plain lines but fill only the GroupLine and
                                        // ItemGroup lists. Plain-line lists such as ItemFullName
                                        // or Amount never receive entries from inside a group.
                                        foreach(XmlNode subgroupNode in childnode.ChildNodes)
                                        {
                                            // GroupLineTxnLineID uses the same 36-character cut
                                            // and trim, and like the other line ids it gets no
                                            // placeholder.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                if (subgroupNode.InnerText.Length > 36)
                                                {
                                                    InvoicesLst.GroupLineTxnLineID.Add(subgroupNode.InnerText.Remove(36, subgroupNode.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    InvoicesLst.GroupLineTxnLineID.Add(subgroupNode.InnerText);
                                                }
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "ItemRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineItemFullName.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                            {
                                                InvoicesLst.GroupLineDesc.Add(subgroupNode.InnerText);
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    // Nested-line quantity parse failures become null,
                                                    // keeping the list parallel.
                                                    InvoicesLst.GroupLineQuantity.Add(Convert.ToDecimal(subgroupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineQuantity.Add(null);
                                                }
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                InvoicesLst.GroupLineUOM.Add(subgroupNode.InnerText);
                                            }
                                            // OverrideUOMSetRef on a nested line fills
                                            // GroupLineOverrideUOM, not OverrideUOMFullName.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "OverrideUOMSetRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineOverrideUOM.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            // GroupLineRate follows the same parse-or-null rule as
                                            // Rate.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesLst.GroupLineRate.Add(Convert.ToDecimal(subgroupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineRate.Add(null);
                                                }
                                            }
                                            // ItemGroupInventorySite holds the FullName of the
                                            // nested line's site, or the null placeholder when
                                            // InventorySiteRef is absent.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "InventorySiteRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.ItemGroupInventorySite.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            // InventorySiteLocationRef is read only here, for
                                            // nested lines. On plain lines an element with this
                                            // name matches no test and is skipped.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "InventorySiteLocationRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.ItemGroupInventorySiteLocation.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            // Nested class names go to GroupLineClassRefFullName
                                            // without the 159-character cut used on plain lines.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "ClassRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineClassRefFullName.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            // GroupLineAmount follows the same parse-or-null rule
                                            // as Amount, so "-20.00" yields -20.00 and an empty
                                            // element yields null.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesLst.GroupLineAmount.Add(Convert.ToDecimal(subgroupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineAmount.Add(null);
                                                }
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    // Nested service dates follow the header date rules:
                                                    // a current-culture parse, a region-chosen pattern,
                                                    // and the culture's date separator in the output.
                                                    DateTime date = Convert.ToDateTime(subgroupNode.InnerText);
                                                    if (regionName == "United States")
                                                    {
                                                        InvoicesLst.GroupLineServiceDate.Add(date.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        InvoicesLst.GroupLineServiceDate.Add(date.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    // Same raw-text fallback as for top-level service
                                                    // dates, keeping one entry per element.
                                                    InvoicesLst.GroupLineServiceDate.Add(subgroupNode.InnerText);
                                                }
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                //Getting child nodes of XmlNode "SalesTaxCodeRef"
                                                foreach (XmlNode childN in subgroupNode.ChildNodes)
                                                {
                                                    if (childN.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineSalesTaxCodeFullName.Add(childN.InnerText);
                                                    }
                                                }
                                            }
                                            // Present Other1 and Other2 text on a nested line goes
                                            // to LineOther1 and LineOther2.
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                            {
                                                InvoicesLst.LineOther1.Add(subgroupNode.InnerText);
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                            {
                                                InvoicesLst.LineOther2.Add(subgroupNode.InnerText);
                                            }
                                            if (subgroupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                            {

                                                // A nested-line DataExtRet sets the flag only when
                                                // its name is non-empty. Custom is still counted for
                                                // every DataExtRet.
                                                if (!string.IsNullOrEmpty(subgroupNode.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    // Like group-level fields, custom fields on nested
                                                    // lines get no suffix. Their names in DataExtName
                                                    // look the same as group-level and invoice-level
                                                    // ones.
                                                    InvoicesLst.DataExtName.Add(subgroupNode.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(subgroupNode.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        InvoicesLst.DataExtValue.Add(subgroupNode.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                    _runAddEmpty = true;
                                                }
                                                Custom++;
                                            }
                                        }
                                        cnt++;
                                    }
                                    // This runs once per direct child of the group, so Custom
                                    // grows by one for each child seen before the first named
                                    // custom field sets the flag.
                                    if (!_runAddEmpty)
                                    {
                                        Custom++;
                                    }
                                }

                                // itemGroup counts the groups of this invoice and moves once per
                                // InvoiceLineGroupRet, whatever number of nested lines it holds.
                                itemGroup++;
                            }
                            // A custom field placed directly on the invoice adds its name and
                            // value without a suffix and always counts one slot.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                            {

                                // Only custom fields that sit directly under InvoiceRet reach this
                                // branch. Those inside lines and groups were handled in their own
                                // branches above, since this loop never descends into them.
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    InvoicesLst.DataExtName.Add(childNode.SelectSingleNode("./DataExtName").InnerText);
                                    // An empty value is skipped after its name was already added,
                                    // at every level. DataExtName and DataExtValue can therefore
                                    // differ in length, and position i in one matches position i
                                    // in the other only while every value so far was non-empty.
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        InvoicesLst.DataExtValue.Add(childNode.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                Custom++;
                            }
                        }
                        // The invoice is added only after all its children are read, so the
                        // collection never holds a half-filled record.
                        this.Add(InvoicesLst);
                    }
                    else
                    {
                        // Invoices already added to this collection stay in it, but the caller
                        // gets null and no longer has this reference through the return value.
                        return null;
                    }
                }
                //Delete the XMl return document after import is done
                xmldoc.RemoveAll();
            }
            // The same instance is returned, so the caller and this object share one collection.
            return this;
        }
    }
}
