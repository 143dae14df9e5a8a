/*
 * Builds one InvoicesList record per InvoiceRet element in an invoice query response and appends
 * each record to this collection. The response arrives as XML text and is loaded into a single
 * XmlDocument. Each invoice's child elements are matched by name to fill header fields, bill and
 * ship addresses, plain lines, group lines with their nested lines, and custom fields. Line values
 * go into per-column lists on the record, which stay index-aligned because an absent element gets
 * a placeholder. A background worker on the open importer form is polled between invoices to stop
 * early, and the current region picks the date layout for every date field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Streams;
using System.Xml;
using System.ComponentModel;
using System.Globalization;
namespace Streams
{
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// Reads every invoice returned for the reference-number range and appends one InvoicesList
        /// per invoice to this collection, then returns this same collection. If the query returns
        /// an empty string the collection is returned unchanged. If cancellation is requested on
        /// the loader's background worker, the method returns null at once, and invoices already
        /// added stay in the collection.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(String QBFileName, String FromRefnum, String ToRefnum)
        {
            // Holds the raw response for the whole method. It is read once to decide whether to
            // parse anything, and once more to store the text on XmlFileData.
            String msgs = String.Empty;

            // The query result is raw XML text, and an empty string means there is nothing to
            // parse. Every branch below is skipped in that case.
            msgs = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromRefnum, ToRefnum);

           
            // Declared outside the loop but assigned a fresh InvoicesList for each invoice, so no
            // field value carries over from one invoice to the next, and each Add below stores a
            // distinct object.
            InvoicesList InvoicesLst;
           
           // The cancellation flag is read from a worker owned by the open form named
           // "TransactionImporter". If that form is not open, the indexer yields null and the cast
           // and member access throw before any parsing. The cast also requires that form to be of
           // the TransactionImporter type.
           BackgroundWorker bworker = ((TransactionImporter.TransactionImporter)System.Windows.Forms.Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // One XmlDocument holds the whole response. Every invoice is found in it by tag name,
            // and its nodes are cleared only after a load that ran to the end.
            XmlDocument outputXMLDoc = new XmlDocument();
           
            // The region text is captured once before the loop. Every date branch below compares
            // against this same string, so all dates in one call share one layout, even if
            // settings change while the load runs.
            String Datevalue = String.Empty;
            // The region display name decides the date format for every date field in this method.
            // Only the exact text "United States" gives month-first output, and every other region
            // gives day-first. For example, 2014-03-05 becomes "03/05/2014" in the United States
            // and "05/03/2014" elsewhere. Because DisplayName is localized, the comparison depends
            // on the UI language as well as the region.
            Datevalue = RegionInfo.CurrentRegion.DisplayName;
            // With an empty response, nothing is parsed, XmlFileData is not written, no record is
            // added, and the method falls through to return this collection as it stood before the
            // call.
            if (msgs != String.Empty)
            {
                // LoadXml throws on text that is not well-formed XML. That exception is not caught
                // here and leaves the method before XmlFileData is assigned and before any record
                // is added.
                outputXMLDoc.LoadXml(msgs);
                // The raw response is kept on the collection before parsing, so it is available
                // even if parsing later throws or the load is cancelled.
                XmlFileData = msgs;
                // GetElementsByTagName matches InvoiceRet elements at any depth, in document
                // order, so records are appended in the order the response lists them. The tag
                // text comes from the enum member's name through ToString, so renaming that member
                // changes which elements match, and the same holds for every name test below.
                foreach (XmlNode outputnode in outputXMLDoc.GetElementsByTagName(DataProcessingBlocks.QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, before its child nodes are read.
                    // An invoice already being parsed is always finished and added.
                    if (!bworker.CancellationPending)
                    {
                        // itemLines indexes the TxnLineID list when a line-level custom field is
                        // tagged. It must only be incremented after a line's children have been
                        // read, so that it points at that line's ID.
                        int itemLines = 0, itemGroupLines = 0, totalSalesTaxLines= 0;
                        // The line and custom-field lists on this record are used with Add
                        // directly, with no creation here, so a new InvoicesList must already hold
                        // non-null lists for them.
                        InvoicesLst = new InvoicesList();
                        // Each child is tested against every field name in turn. The tests are
                        // separate ifs rather than else-ifs, so a child that matches no name is
                        // ignored. If a header element appears twice, the later value overwrites
                        // the earlier one.
                        foreach (XmlNode childnode in outputnode.ChildNodes)
                        {
                            #region XmlNodes Values
                            // Plain header values such as TxnID, RefNumber, PONumber and Memo are
                            // copied from InnerText as they are, with no trimming and no length
                            // limit, unlike the line IDs and names further down.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                            {
                                InvoicesLst.TxnID = childnode.InnerText;
                            }
                            // EndsWith is used here while every other field uses Equals, so any
                            // child element whose name ends with this text also sets TxnNumber.
                            if (childnode.Name.EndsWith(DataProcessingBlocks.QBInvoicesList.TxnNumber.ToString()))
                            {
                                InvoicesLst.TxnNumber = childnode.InnerText;
                            }
                            // Reference elements are read through their own children. Under
                            // CustomerRef, ListID and FullName each fill one field and any other
                            // child is skipped. If only one of the two is present, the other field
                            // keeps the value a new record starts with.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerRef.ToString()))
                            {
                                // Only the direct children of CustomerRef are visited, so the
                                // ListID and FullName tests look one level down and no deeper.
                                foreach (XmlNode custreflistID in childnode.ChildNodes)
                                {
                                    if (custreflistID.Name.Equals(DataProcessingBlocks.QBInvoicesList.ListID.ToString()))
                                    {
                                        InvoicesLst.CustomerListID = custreflistID.InnerText;
                                    }
                                    if (custreflistID.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerFullName = custreflistID.InnerText;
                                    }
                                }
                            }
                            // For the header class, receivables account and template references,
                            // only the FullName child is kept. Any ListID under them is not stored
                            // on the record.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode classfullname in childnode.ChildNodes)
                                {
                                    if (classfullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ClassFullName = classfullname.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode accreffullname in childnode.ChildNodes)
                                {
                                    if (accreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ARAccountFullName = accreffullname.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode templateRef in childnode.ChildNodes)
                                {
                                    if (templateRef.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.TemplateFullName = templateRef.InnerText;
                                    }
                                }
                            }
                             // Each date field is parsed with the current culture. If parsing
                             // fails, the raw text is stored unchanged instead of dropping the
                             // value, so one field can hold either format.
                             if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnDate.ToString()))
                            {
                                // Parsing uses the thread's current culture, so the same text can
                                // be read differently on machines with different settings. The
                                // output layout is then chosen only by the captured region text,
                                // not by that culture.
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childnode.InnerText);
                                    // In a custom format, "/" is replaced by the current culture's
                                    // date separator. For example, a culture whose separator is
                                    // "." gives "05.03.2014" for 5 March 2014 outside the United
                                    // States, not slashes.
                                    if (Datevalue == "United States")
                                    {
                                        InvoicesLst.TxnDate = dt.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.TxnDate = dt.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // The bare catch takes any exception. Empty text, which the
                                    // conversion cannot parse, is therefore stored as an empty
                                    // string rather than stopping the load.
                                    InvoicesLst.TxnDate = childnode.InnerText;
                                }
                             }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.RefNumber.ToString()))
                            {
                                InvoicesLst.RefNumber = childnode.InnerText;
                             }
                             // The bill address is read child by child. Each of Addr1 to Addr5,
                             // City, State, PostalCode and Country fills its own field, and a
                             // child with any other name is skipped. An address child that is
                             // absent leaves its field at the value a new record starts with.
                             if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BillAddress.ToString()))
                            {
                                foreach (XmlNode baddr in childnode.ChildNodes)
                                {
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesLst.Addr1 = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesLst.Addr2 = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesLst.Addr3 = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesLst.Addr4 = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesLst.Addr5 = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesLst.City = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesLst.State = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesLst.PostalCode = baddr.InnerText;
                                    }
                                    if (baddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesLst.Country = baddr.InnerText;
                                    }
                                }
                            }
                            // Ship address children fill the ship fields in the same way. The
                            // first line goes to shipAddr1, spelled with a lowercase s, while the
                            // others use the ShipAddr names, so code that reads the record must
                            // use these exact names.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode shipaddr in childnode.ChildNodes)
                                {
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        InvoicesLst.shipAddr1 = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        InvoicesLst.ShipAddr2 = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        InvoicesLst.ShipAddr3 = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        InvoicesLst.ShipAddr4 = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        InvoicesLst.ShipAddr5 = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        InvoicesLst.ShipCity = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        InvoicesLst.ShipState = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        InvoicesLst.ShipPostalCode = shipaddr.InnerText;
                                    }
                                    if (shipaddr.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        InvoicesLst.ShipCountry = shipaddr.InnerText;
                                    }
                                }
                            }
                            // Flag elements such as IsPending, IsFinanceCharge, IsPaid and the
                            // print, e-mail and tax-included flags are kept as their element text
                            // with no conversion to bool, so the record holds whatever text the
                            // response sent.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPending.ToString()))
                            {
                                InvoicesLst.ISPending = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                InvoicesLst.IsFinanceCharge = childnode.InnerText;
                            }
                            // The PO number stays text, so leading zeros or letters in it are kept
                            // exactly as sent.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PONumber.ToString()))
                            {
                                InvoicesLst.PONumber = childnode.InnerText;
                             }
                             // As with the other header references, only the FullName child of
                             // TermsRef is stored.
                             if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode termsreffullname in childnode.ChildNodes)
                                {
                                    if (termsreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.TermsFullName = termsreffullname.InnerText;
                                    }
                                }
                            }
                            // DueDate goes through the same steps as TxnDate: a culture parse, a
                            // layout chosen by region, and the raw text kept when parsing fails.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childnode.InnerText);
                                    if (Datevalue == "United States")
                                    {
                                        InvoicesLst.DueDate = dt.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.DueDate = dt.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    InvoicesLst.DueDate = childnode.InnerText;
                                }
                            }
                            // Only the sales rep's FullName is kept, under the same rule as the
                            // other header references.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode salesreffullname in childnode.ChildNodes)
                                {
                                    if (salesreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.SalesRepFullName = salesreffullname.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FOB.ToString()))
                            {
                                InvoicesLst.FOB = childnode.InnerText;
                            }
                            // ShipDate uses the same date handling. An invoice without a ShipDate
                            // element leaves the field at the value a new record starts with, not
                            // an empty string.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childnode.InnerText);
                                    if (Datevalue == "United States")
                                    {
                                        InvoicesLst.ShipDate = dt.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.ShipDate = dt.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    InvoicesLst.ShipDate = childnode.InnerText;
                                }

                            }
                            // The shipping method is stored by FullName only.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode shipmethodreffullname in childnode.ChildNodes)
                                {
                                    if (shipmethodreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ShipMethodFullName = shipmethodreffullname.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Memo.ToString()))
                            {
                                 InvoicesLst.Memo = childnode.InnerText;
                            }
                            // The invoice-level sales tax item reference keeps only its FullName.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode itemsalestaxreffullname in childnode.ChildNodes)
                                {
                                    if (itemsalestaxreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.ItemSalesTaxFullName = itemsalestaxreffullname.InnerText;
                                    }
                                }
                            }
                            // SalesTaxPercentage stays text, unlike the amounts just below, so a
                            // value such as 7.5 is stored as "7.5" and can never fail a conversion
                            // here.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                InvoicesLst.SalesTaxPercentage = childnode.InnerText;
                            }
                            // Unlike the date fields, these decimal conversions are not wrapped in
                            // try/catch. Text that cannot be converted throws, and that aborts the
                            // whole load.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.AppliedAmount.ToString()))
                            {
                                // InvariantCulture makes "." the decimal point and "," the group
                                // separator on every machine, so "1234.50" and "1,234.50" both
                                // become 1234.50m whatever the local settings.
                                InvoicesLst.AppliedAmount = Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                // BalanceRemaining is converted the same way. An empty element
                                // also throws here, because an empty string cannot be converted to
                                // a decimal.
                                InvoicesLst.BalanceRemaining = Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The currency reference is stored by FullName only.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode currfullname in childnode.ChildNodes)
                                {
                                    if (currfullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CurrencyFullName= currfullname.InnerText;
                                    }
                                }
                            }
                            // ExchangeRate is read with the invariant culture as well, so "1.25"
                            // becomes 1.25m.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ExchangeRate.ToString()))
                            {
                                InvoicesLst.ExchangeRate = Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // The home-currency balance follows the same invariant conversion and
                            // throws under the same conditions as the other header amounts.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                InvoicesLst.BalanceRemainingInHomeCurrency = Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture);
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPaid.ToString()))
                            {
                                InvoicesLst.IsPaid = childnode.InnerText;
                            }
                            // The customer message reference keeps only its FullName, like the
                            // other header references.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode custmsgfullname in childnode.ChildNodes)
                                {
                                    if (custmsgfullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerMsgFullName = custmsgfullname.InnerText;
                                    }
                                }
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                InvoicesLst.IsToBePrinted = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                InvoicesLst.IsToBeEmailed = childnode.InnerText;
                            }
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                InvoicesLst.IsTaxIncluded = childnode.InnerText;
                            }
                            // The customer sales tax code reference keeps only its FullName. The
                            // per-line sales tax codes are gathered separately into lists further
                            // down.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode custsalestaxcodereffullname in childnode.ChildNodes)
                                {
                                    if (custsalestaxcodereffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        InvoicesLst.CustomerSalesTaxCodeFullName = custsalestaxcodereffullname.InnerText;
                                    }
                                }
                            }
                            // SuggestedDiscountAmount is converted with the same invariant rule as
                            // the other header amounts.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                InvoicesLst.SuggestedDiscountAmount = Convert.ToDecimal(childnode.InnerText, CultureInfo.InvariantCulture);
                            }
                            // SuggestedDiscountDate uses the shared date handling: it is
                            // reformatted when it parses and stored raw when it does not.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime dt = Convert.ToDateTime(childnode.InnerText);
                                    if (Datevalue == "United States")
                                    {
                                        InvoicesLst.SuggestedDiscountDate = dt.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        InvoicesLst.SuggestedDiscountDate = dt.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    InvoicesLst.SuggestedDiscountDate = childnode.InnerText;
                                }
                                
                            }
                            // Other is an invoice-level text value. The line-level Other1 and
                            // Other2 columns are filled separately from the line blocks.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other.ToString()))
                            {
                                InvoicesLst.Other = childnode.InnerText;
                            }
                            // Only one TxnID is stored. When several linked transactions exist,
                            // the last one in document order wins.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode linkedtxn in childnode.ChildNodes)
                                {
                                    if (linkedtxn.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                    {
                                        InvoicesLst.LinkTxnID = linkedtxn.InnerText;
                                    }
                                }
                            }
                            // The per-line lists are parallel: index i in each list must describe
                            // the same line. When an optional child element is absent, a
                            // placeholder ("" or null) is added first, so every list grows by
                            // exactly one entry per line no matter which fields are present. For
                            // example, a line with no Rate adds null to Rate, and its values keep
                            // the same index as the other columns. The placeholder and the real
                            // value both assume the element appears at most once per line.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                // Each test uses "./Name", a relative XPath that looks only at
                                // this line's direct children, so an element of that name nested
                                // deeper does not count as present. The test only checks presence.
                                // When ItemRef exists, the child loop below adds its name instead
                                // of this placeholder.
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                {
                                    // A placeholder is written only when the element is absent. A
                                    // present ItemRef with no FullName child adds nothing at all,
                                    // so the list stays aligned only while every present ItemRef
                                    // carries a FullName.
                                    InvoicesLst.ItemFullName.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    InvoicesLst.Desc.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    // Numeric columns are padded with null rather than 0, so a
                                    // line without a Quantity can be told apart from a line whose
                                    // quantity really is zero.
                                    InvoicesLst.Quantity.Add(null);
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    InvoicesLst.UOM.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                {
                                    InvoicesLst.OverrideUOMFullName.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                {
                                    InvoicesLst.Rate.Add(null);
                                }
                                // This ClassRef test looks at the line's own children. The
                                // invoice-level ClassRef read earlier is a separate element and
                                // neither fills nor pads this list.
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                {
                                    InvoicesLst.ClassRefFullName.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                {
                                    InvoicesLst.Amount.Add(null);
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                {
                                    InvoicesLst.InventorySiteRefFullName.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()) == null)
                                {
                                    InvoicesLst.SerialNumber.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()) == null)
                                {
                                    InvoicesLst.LotNumber.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    InvoicesLst.SalesTaxCodeFullName.Add("");
                                }
                                // Other1 and Other2 are padded with null while most text columns
                                // are padded with "". Code that reads these lists must handle both
                                // null and text entries.
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                {
                                    InvoicesLst.Other1.Add(null);
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                {
                                    InvoicesLst.Other2.Add(null);
                                }
                                // ServiceDate is padded with "" when absent. When present, the
                                // loop adds either a reformatted date or the raw text, so the list
                                // always grows by exactly one for each line.
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                {
                                    InvoicesLst.ServiceDate.Add("");
                                }
                                // This flag belongs to the plain-line block only. The group block
                                // below declares its own flag with the same name and different
                                // reset rules.
                                bool isDataextTrue = false;
                                // TxnLineID gets no placeholder above, so TxnLineID lines up with
                                // the other columns, and the custom-field lookup by itemLines
                                // finds the right ID, only while every line carries a TxnLineID
                                // element.
                                foreach (XmlNode invoiceLines in childnode.ChildNodes)
                                {
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Line IDs are cut to their first 36 characters and then
                                        // trimmed. For example, a 40-character ID keeps characters
                                        // 0 to 35. IDs of 36 characters or fewer are stored as
                                        // they are.
                                        if (invoiceLines.InnerText.Length > 36)
                                            InvoicesLst.TxnLineID.Add(invoiceLines.InnerText.Remove(36,
                                                (invoiceLines.InnerText.Length - 36)).Trim());
                                        else
                                            InvoicesLst.TxnLineID.Add(invoiceLines.InnerText);
                                    }
                                    // Only the FullName under ItemRef is kept for plain lines. The
                                    // item's ListID is not stored.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode invoicelineref in invoiceLines.ChildNodes)
                                        {
                                            if (invoicelineref.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item and class full names are capped at 159
                                                // characters in the same way. Other text fields on
                                                // the line are stored without a length limit.
                                                if (invoicelineref.InnerText.Length > 159)
                                                    InvoicesLst.ItemFullName.Add(invoicelineref.InnerText.Remove(159,(invoicelineref.InnerText.Length - 159)).Trim());
                                                else
                                                    InvoicesLst.ItemFullName.Add(invoicelineref.InnerText);
                                            }
                                        }
                                    }
                                    // Desc is stored whole, with no length cap, unlike the item
                                    // and class names on the same line.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesLst.Desc.Add(invoiceLines.InnerText);
                                    }
                                    // Unlike the header amounts, line numbers that fail to convert
                                    // add null instead of throwing, so one bad value does not stop
                                    // the load and the list still grows by one. For example, "2.5"
                                    // adds 2.5m and "abc" adds null.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.Quantity.Add(Convert.ToDecimal(invoiceLines.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Quantity.Add(null);
                                        }
                                    }
                                    // The unit of measure is taken as plain text from the element
                                    // itself, not from a reference's FullName.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        InvoicesLst.UOM.Add(invoiceLines.InnerText);
                                    }
                                    // The override unit set is a reference, so its FullName child
                                    // supplies the value. If that child is absent, nothing is
                                    // added, even though the element was present and no
                                    // placeholder was written.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode invoicelineref in invoiceLines.ChildNodes)
                                        {
                                            if (invoicelineref.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.OverrideUOMFullName.Add(invoicelineref.InnerText);
                                            }
                                        }
                                    }
                                    // Rate uses the same invariant conversion with a null
                                    // fallback, so "19.99" adds 19.99m and unconvertible text adds
                                    // null.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.Rate.Add(Convert.ToDecimal(invoiceLines.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Rate.Add(null);
                                        }
                                    }
                                    // The line class name is capped at 159 characters, the same as
                                    // the item name, and then trimmed, so a name of 165 characters
                                    // keeps characters 0 to 158.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode invoicelineref in invoiceLines.ChildNodes)
                                        {
                                            if (invoicelineref.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                if (invoicelineref.InnerText.Length > 159)
                                                    InvoicesLst.ClassRefFullName.Add(invoicelineref.InnerText.Remove(159, (invoicelineref.InnerText.Length - 159)).Trim());
                                                else
                                                    InvoicesLst.ClassRefFullName.Add(invoicelineref.InnerText);
                                            }
                                        }
                                    }
                                    // Amount follows the same conversion and null fallback as
                                    // Quantity and Rate.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.Amount.Add(Convert.ToDecimal(invoiceLines.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.Amount.Add(null);
                                        }
                                    }
                                    // The inventory site is stored by its FullName, with no length
                                    // cap.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode invsitefullname in invoiceLines.ChildNodes)
                                        {
                                            if (invsitefullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.InventorySiteRefFullName.Add(invsitefullname.InnerText);
                                            }
                                        }
                                    }
                                    // Serial and lot numbers are copied as text, so a value that
                                    // looks numeric keeps its exact form, including any leading
                                    // zeros.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        InvoicesLst.SerialNumber.Add(invoiceLines.InnerText);
                                    }
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()))
                                    {
                                        InvoicesLst.LotNumber.Add(invoiceLines.InnerText);
                                    }
                                    // A line's ServiceDate uses the shared date rule and adds one
                                    // entry in either outcome: the reformatted date when parsing
                                    // succeeds, or the raw text when it fails.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime dt = Convert.ToDateTime(invoiceLines.InnerText);
                                            if (Datevalue == "United States")
                                            {
                                                InvoicesLst.ServiceDate.Add(dt.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                InvoicesLst.ServiceDate.Add(dt.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch
                                        {
                                            InvoicesLst.ServiceDate.Add(invoiceLines.InnerText);
                                        }
                                    }
                                    // The line's sales tax code is stored by FullName. The
                                    // placeholder above covers a line without a SalesTaxCodeRef.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode salestaxcodereffullname in invoiceLines.ChildNodes)
                                        {
                                            if (salestaxcodereffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.SalesTaxCodeFullName.Add(salestaxcodereffullname.InnerText);
                                            }
                                        }
                                    }
                                    // Other1 and Other2 hold the element text as it is. Null
                                    // appears in these lists only as padding for an absent
                                    // element.
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                    {
                                        InvoicesLst.Other1.Add(invoiceLines.InnerText);
                                    }
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                    {
                                        InvoicesLst.Other2.Add(invoiceLines.InnerText);
                                    }
                                    // The flag is reset for every child node, not once per line.
                                    // As a result, it only stays true when DataExtRet is the last
                                    // child of the line. That decides whether the extra count
                                    // after the loop runs.
                                    isDataextTrue = false;
                                    if (invoiceLines.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // Line-level custom field names and values get "|" plus
                                        // the current line's TxnLineID appended, so they can be
                                        // matched back to their line. For example, "Color" on line
                                        // ID "ABC" becomes "Color|ABC". This requires the
                                        // TxnLineID child to come before DataExtRet, so that index
                                        // itemLines already exists. The DataExtName and
                                        // DataExtValue children must exist, because InnerText is
                                        // read from the node without a null check.
                                        if (!string.IsNullOrEmpty(invoiceLines.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            InvoicesLst.DataExtName.Add(invoiceLines.SelectSingleNode("./DataExtName").InnerText + 
                                                "|" + InvoicesLst.TxnLineID[itemLines]);
                                            // A value is only added when its name was non-empty,
                                            // and an empty value is skipped. DataExtValue can
                                            // therefore be shorter than DataExtName, and the two
                                            // lists do not always pair by index.
                                            if(!string.IsNullOrEmpty(invoiceLines.SelectSingleNode("./DataExtValue").InnerText))
                                                InvoicesLst.DataExtValue.Add(invoiceLines.SelectSingleNode("./DataExtValue").InnerText + 
                                                    "|" + InvoicesLst.TxnLineID[itemLines]);
                                        }
                                        // The flag and the counter below are set even when the
                                        // name was empty and nothing was added, so an empty-named
                                        // custom field still counts as a DataExtRet for this line.
                                        isDataextTrue = true;
                                        // Each plain-line DataExtRet adds one to
                                        // totalSalesTaxLines, whatever its content.
                                        totalSalesTaxLines++;

                                    }

                                }
                                // Every line adds exactly one to totalSalesTaxLines. It adds one
                                // more for each custom field whose DataExtRet is not followed by
                                // another child.
                                if (isDataextTrue == false)
                                {
                                    // For example, a line whose children are TxnLineID, ItemRef
                                    // and a final DataExtRet adds 1 in total. The same line with
                                    // Amount after the DataExtRet adds 2, because Amount resets
                                    // the flag before the loop ends.
                                    totalSalesTaxLines++;
                                }
                                // itemLines advances once for each plain line, after its children
                                // are read. For example, with two lines, the second line's custom
                                // fields are tagged with TxnLineID[1].
                                itemLines++;

                            }
                            // A group line fills its own Group* lists and pads missing fields with
                            // placeholders, as plain lines do.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // Group padding uses the same "./Name" direct-child test. The five
                                // group-level columns each grow by one for every
                                // InvoiceLineGroupRet, whether the element is present or padded.
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()) == null)
                                {
                                    InvoicesLst.ItemGroupFullName.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                {
                                    InvoicesLst.GroupDesc.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    InvoicesLst.GroupQuantity.Add(null);
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    InvoicesLst.GroupUOM.Add("");
                                }
                                if (childnode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    InvoicesLst.IsPrintItemsInGroup.Add("");
                                }
                                
                                // A new item-details object is assigned to the itemList member for
                                // each group. It is not filled in the loop below.
                                itemList = new QBItemDetails();
                                int InvoiceLineGroupRow = 0;
                                // This flag starts false for each group and is never reset inside
                                // the loop. Once a group-level or nested custom field sets it, it
                                // stays true for the rest of this group's children.
                                bool isDataextTrue = false;
                                // ItemPosition stays 0 until the first nested line has been seen.
                                // That is how the first nested line in a group is told apart from
                                // later ones when deciding whether to call checkGroupNullEntries.
                                int ItemPosition = 0;
                                // The group's children are read in document order. Group fields,
                                // group custom fields and nested lines are told apart by element
                                // name, and the flag check at the end of each pass runs for every
                                // child.
                                foreach (XmlNode InvoiceLineGroup in childnode.ChildNodes)
                                {
                                    // The group's own TxnLineID goes to GroupTxnLineID and is cut
                                    // to 36 characters and trimmed, the same as plain-line IDs.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (InvoiceLineGroup.InnerText.Length > 36)
                                            InvoicesLst.GroupTxnLineID.Add(InvoiceLineGroup.InnerText.Remove(36,
                                                (InvoiceLineGroup.InnerText.Length - 36)).Trim());
                                        else
                                            InvoicesLst.GroupTxnLineID.Add(InvoiceLineGroup.InnerText);
                                    }
                                    // The group item is stored by its FullName with no length cap,
                                    // unlike plain-line item names.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode igrfullname in InvoiceLineGroup.ChildNodes)
                                        {
                                            if (igrfullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                InvoicesLst.ItemGroupFullName.Add(igrfullname.InnerText);
                                            }
                                        }
                                    }
                                    if(InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        InvoicesLst.GroupDesc.Add(InvoiceLineGroup.InnerText);
                                    }
                                    // Group quantity uses the invariant conversion with a null
                                    // fallback, so bad text adds null and the column stays
                                    // aligned.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            InvoicesLst.GroupQuantity.Add(Convert.ToDecimal(InvoiceLineGroup.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            InvoicesLst.GroupQuantity.Add(null);
                                        }
                                    }
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        InvoicesLst.GroupUOM.Add(InvoiceLineGroup.InnerText);
                                    }
                                    // IsPrintItemsInGroup stays text, and an absent element is
                                    // padded with "", so it is not a bool.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        InvoicesLst.IsPrintItemsInGroup.Add(InvoiceLineGroup.InnerText);
                                    }
                                    
                                    // Group-level custom fields are stored without the
                                    // "|TxnLineID" tag used for plain lines, so they cannot be
                                    // matched to a specific line by name.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // As with every custom field here, DataExtName and
                                        // DataExtValue must be direct children, because InnerText
                                        // is read from the result of SelectSingleNode with no null
                                        // check.
                                        if (!string.IsNullOrEmpty(InvoiceLineGroup.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            InvoicesLst.DataExtName.Add(InvoiceLineGroup.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(InvoiceLineGroup.SelectSingleNode("./DataExtValue").InnerText))
                                                InvoicesLst.DataExtValue.Add(InvoiceLineGroup.SelectSingleNode("./DataExtValue").InnerText);
                                        }
                                        // Set whether or not the name was empty, so any
                                        // group-level DataExtRet stops the one-per-child count for
                                        // the children that follow it.
                                        isDataextTrue = true;
                                        // Each group-level DataExtRet adds one to
                                        // totalSalesTaxLines in addition to the per-child count.
                                        totalSalesTaxLines++;
                                    }

                                    // Each nested line inside a group appends to the GroupLine*
                                    // lists, with the same pad-then-fill rule that keeps indexes
                                    // aligned across those lists.
                                    if (InvoiceLineGroup.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // checkGroupNullEntries runs for every nested line except
                                        // the first in the group. It receives the invoice record
                                        // by reference.
                                        if (ItemPosition != 0)
                                        {
                                            // Receives the nested line node and the record by
                                            // reference. It runs before this line's own padding
                                            // and values are added.
                                            checkGroupNullEntries(InvoiceLineGroup, ref InvoicesLst);
                                        }
                                        ItemPosition++;
                                        // Presence is tested on the nested line itself, not on the
                                        // group. A group that has ItemGroupRef but contains a
                                        // nested line without ItemRef still adds "" to
                                        // GroupLineItemFullName for that line.
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineItemFullName.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineDesc.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineQuantity.Add(null);
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineUOM.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineOverrideUOM.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineRate.Add(null);
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineClassRefFullName.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineAmount.Add(null);
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineServiceDate.Add("");
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            InvoicesLst.GroupLineSalesTaxCodeFullName.Add("");
                                        }
                                        // The site and site-location columns for nested lines use
                                        // the ItemGroupInventorySite names, not GroupLine names,
                                        // but they grow once per nested line like the other
                                        // GroupLine lists.
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                        {
                                            // Missing site and site location are padded with null
                                            // here, while most other text fields are padded with
                                            // "".
                                            InvoicesLst.ItemGroupInventorySite.Add(null);
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                        {
                                            InvoicesLst.ItemGroupInventorySiteLocation.Add(null);
                                        }
                                        // Nested lines pad LineOther1 and LineOther2, which are
                                        // separate from the Other1 and Other2 columns of plain
                                        // lines.
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                        {
                                            InvoicesLst.LineOther1.Add(null);
                                        }
                                        if (InvoiceLineGroup.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                        {
                                            InvoicesLst.LineOther2.Add(null);
                                        }
                                        // The nested line's children fill the GroupLine lists. Its
                                        // TxnLineID is cut to 36 characters like the others, but
                                        // its item and class names are stored without the
                                        // 159-character cap used for plain lines.
                                        foreach (XmlNode InvoiceLine in InvoiceLineGroup.ChildNodes)
                                        {
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                // For example, a 40-character nested line ID keeps
                                                // characters 0 to 35 after trimming, and an ID of 36
                                                // characters or fewer is stored as it is.
                                                if (InvoiceLine.InnerText.Length > 36)
                                                    InvoicesLst.GroupLineTxnLineID.Add(InvoiceLine.InnerText.Remove(36,
                                                        (InvoiceLine.InnerText.Length - 36)).Trim());
                                                else
                                                    InvoicesLst.GroupLineTxnLineID.Add(InvoiceLine.InnerText);

                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode ilrfullname in InvoiceLine.ChildNodes)
                                                {
                                                    if (ilrfullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineItemFullName.Add(ilrfullname.InnerText);
                                                    }
                                                }
                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                            {
                                                InvoicesLst.GroupLineDesc.Add(InvoiceLine.InnerText);
                                            }
                                            // The nested line's quantity uses the invariant
                                            // conversion, and unconvertible text adds null, so
                                            // GroupLineQuantity still grows by one.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesLst.GroupLineQuantity.Add(Convert.ToDecimal(InvoiceLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineQuantity.Add(null);
                                                }
                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                InvoicesLst.GroupLineUOM.Add(InvoiceLine.InnerText);
                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode iloverride in InvoiceLine.ChildNodes)
                                                {
                                                    if (iloverride.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineOverrideUOM.Add(iloverride.InnerText);
                                                    }
                                                }
                                            }
                                            // GroupLineRate follows the same conversion and null
                                            // fallback as the plain-line Rate.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesLst.GroupLineRate.Add(Convert.ToDecimal(InvoiceLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineRate.Add(null);
                                                }
                                            }
                                            // The site FullName fills ItemGroupInventorySite. The
                                            // null padding above covers a nested line without
                                            // InventorySiteRef.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode ilinvsitefullname in InvoiceLine.ChildNodes)
                                                {
                                                    if (ilinvsitefullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.ItemGroupInventorySite.Add(ilinvsitefullname.InnerText);
                                                    }
                                                }
                                            }
                                            // The site location is read through its FullName child
                                            // the same way and padded with null when absent.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                foreach (XmlNode ilinvsiteref in InvoiceLine.ChildNodes)
                                                {
                                                    if (ilinvsiteref.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.ItemGroupInventorySiteLocation.Add(ilinvsiteref.InnerText);
                                                    }
                                                }
                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode ilclssreffullname in InvoiceLine.ChildNodes)
                                                {
                                                    if (ilclssreffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineClassRefFullName.Add(ilclssreffullname.InnerText);
                                                    }
                                                }
                                            }
                                            // GroupLineAmount uses the same invariant conversion,
                                            // so "10.00" adds 10.00m and bad text adds null.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesLst.GroupLineAmount.Add(Convert.ToDecimal(InvoiceLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineAmount.Add(null);
                                                }
                                            }
                                            // A nested ServiceDate uses the shared date rule and
                                            // adds one entry in either outcome, keeping
                                            // GroupLineServiceDate aligned.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime dt = Convert.ToDateTime(InvoiceLine.InnerText);
                                                    if (Datevalue == "United States")
                                                    {
                                                        InvoicesLst.GroupLineServiceDate.Add(dt.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        InvoicesLst.GroupLineServiceDate.Add(dt.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    InvoicesLst.GroupLineServiceDate.Add(InvoiceLine.InnerText);
                                                }
                                            }
                                            
                                            // The nested line's sales tax code goes to
                                            // GroupLineSalesTaxCodeFullName by its FullName.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode salestaxcodereffullname in InvoiceLine.ChildNodes)
                                                {
                                                    if (salestaxcodereffullname.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesLst.GroupLineSalesTaxCodeFullName.Add(salestaxcodereffullname.InnerText);
                                                    }
                                                }
                                            }
                                            // Nested-line Other1 and Other2 text goes to
                                            // LineOther1 and LineOther2, where null appears only
                                            // as padding.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                            {
                                                InvoicesLst.LineOther1.Add(InvoiceLine.InnerText);
                                            }
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                            {
                                                InvoicesLst.LineOther2.Add(InvoiceLine.InnerText);
                                            }
                                            // For nested lines the flag is only set when the
                                            // custom field name is non-empty, but the counter
                                            // always increments.
                                            if (InvoiceLine.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                // Nested-line custom fields are stored untagged,
                                                // like group-level ones, so their names cannot be
                                                // traced back to a nested line by the "|" suffix
                                                // used for plain lines.
                                                if (!string.IsNullOrEmpty(InvoiceLine.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    InvoicesLst.DataExtName.Add(InvoiceLine.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(InvoiceLine.SelectSingleNode("./DataExtValue").InnerText))
                                                        InvoicesLst.DataExtValue.Add(InvoiceLine.SelectSingleNode("./DataExtValue").InnerText);
                                                    // This sets the group's own flag, so after a nested
                                                    // line with a named custom field, the group stops
                                                    // adding one per child for every later child of the
                                                    // group.
                                                    isDataextTrue = true;
                                                }
                                                // Each nested-line DataExtRet adds one to
                                                // totalSalesTaxLines, even when its name is empty
                                                // and the flag stays as it was.
                                                totalSalesTaxLines++;
                                            }

                                        }
                                        // Counts the nested lines in this group. It is raised
                                        // after each nested line's children have been read.
                                        InvoiceLineGroupRow++;
                                    }
                                    // This check runs for every child of the group, not once per
                                    // group. A group adds one to totalSalesTaxLines for each child
                                    // reached before a qualifying custom field sets the flag.
                                    if (isDataextTrue == false)
                                    {
                                        // For example, a group whose children are TxnLineID,
                                        // ItemGroupRef, one nested line without custom fields, and
                                        // then a DataExtRet adds 3 before the custom field, plus 1
                                        // for the field itself, and nothing for any child after
                                        // it.
                                        totalSalesTaxLines++;
                                    }
                                }
                                // itemGroupLines counts the groups in this invoice and is raised
                                // once for each group after its children are read.
                                itemGroupLines++;
                            }
                            // Invoice-level custom fields are added to the same DataExtName and
                            // DataExtValue lists as line-level ones, with no line tag. They can be
                            // told apart only by the missing "|" suffix.
                            if (childnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                            {
                                // An invoice-level custom field also needs DataExtName and
                                // DataExtValue as direct children. An empty name adds neither
                                // entry, and an empty value adds only the name.
                                if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    InvoicesLst.DataExtName.Add(childnode.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childnode.SelectSingleNode("./DataExtValue").InnerText))
                                        InvoicesLst.DataExtValue.Add(childnode.SelectSingleNode("./DataExtValue").InnerText);
                                }
                                // Each invoice-level DataExtRet adds one to totalSalesTaxLines,
                                // even when its name is empty.
                                totalSalesTaxLines++;
                            }
                            #endregion
                        }
                        // The record is added after all of its child nodes are read. A record is
                        // never added for an invoice skipped by cancellation.
                        Add(InvoicesLst);
                    }
                    else
                    {
                        // Returning from inside the loop skips RemoveAll. XmlFileData still holds
                        // the full response, and the collection keeps every invoice added before
                        // the cancellation was seen.
                        return  null;
                    }
                }
                // The parsed document's nodes are cleared once every invoice has been read. This
                // is not reached on the cancellation path.
                outputXMLDoc.RemoveAll();
            }
            // The result is this collection itself. Nothing here clears it, so records from an
            // earlier call on the same instance remain in front of the new ones.
            return this;
        }
        
    }
}
