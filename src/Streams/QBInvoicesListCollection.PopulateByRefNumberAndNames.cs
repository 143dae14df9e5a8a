/*
 * Sends one invoice query for a reference-number range and entity filter, then parses the XML
 * reply into InvoicesList records that are appended to this collection. Each InvoiceRet element
 * becomes one record. Header values fill single properties. Plain lines, group lines and group
 * sub-lines fill separate sets of parallel lists, which stay aligned because a placeholder is
 * added for each child a line lacks. Dates are reformatted for the current region, money values
 * are read with the invariant culture, and some IDs and names are capped in length. The worker is
 * polled before each invoice: a cancel returns null, and otherwise the same collection instance is
 * returned.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using TransactionImporter;
using System.Globalization;
using System.Collections.Generic;
using DataProcessingBlocks;

namespace Streams
{
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// To QBInvoicesList collection object. This object is used to hold all the information of Invoice.
        /// </summary>
        /// <param name="QBFileName">Name of the company we want to add the listobject from.</param>
        /// <param name="FromRefnum">From Invoice Number.</param>
        /// <param name="ToRefnum">To Invoice Number.</param>
        /// <param name="entityFilter">Name of the Entity filter to which invoice will get imported.</param>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, string FromRefnum, string ToRefnum,List<string> entityFilter,bool flag)
        {
            string txtResponse = string.Empty;
            // The request name, the file name, both reference-number bounds and the entity filter
            // are passed on as they are. The reply comes back as one XML string, and it is the
            // only input the parsing below reads. This call runs before the worker is fetched, so
            // a cancel requested during the query takes effect only when the first invoice is
            // reached.
            txtResponse = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromRefnum, ToRefnum,entityFilter);
            // A new record is created inside the loop for each InvoiceRet. This variable holds the
            // record being filled, and each finished record is handed to Add before the next one
            // replaces it.
            InvoicesList oInvoicesList;
            // The worker is taken from the open form registered as "TransactionImporter", so this
            // method needs that form to be open. Between invoices it checks the worker's
            // cancellation flag.
            BackgroundWorker objBGW = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // One document is used for the whole reply, and it is loaded only when the reply text
            // is not empty.
            XmlDocument responseXmlDoc = new XmlDocument();
            // The region name is read once per call. Every date in every invoice of this call
            // therefore uses the same layout, even if the region changes while parsing runs.
            string regionalSetting = string.Empty; ;
            // The region's display name decides the date layout used for every date field below.
            // Only the exact text "United States" gets month-first output, and every other region
            // gets day-first.
            regionalSetting = RegionInfo.CurrentRegion.DisplayName;
            // An empty response skips all parsing, and the collection is returned with no new
            // records.
            if (txtResponse != string.Empty)
            {
                // LoadXml throws an XmlException on text that is not well-formed XML. Nothing here
                // catches it, so it leaves the method before XmlFileData is set, and no records
                // from this reply are added.
                responseXmlDoc.LoadXml(txtResponse);
                // The raw response text is kept next to the parsed records, so callers can still
                // reach the source XML.
                XmlFileData = txtResponse;
                // Each invoice element becomes one record. This collection is not cleared first,
                // so records from earlier calls on the same instance stay in front of these.
                foreach (XmlNode oNodeItem in responseXmlDoc.GetElementsByTagName(QBInvoicesList.InvoiceRet.ToString()))
                {
                    // When the user cancels, the method returns null at once. Records already
                    // added stay in this collection, but the caller does not get it back from this
                    // call.
                    if (!objBGW.CancellationPending)
                    {
                        // LRowNo counts the plain lines read so far in this invoice. It is the
                        // index into TxnLineID used to tag each line's custom fields, so it must
                        // rise exactly once per line.
                        int LRowNo = 0;
                        // LNRow rises by one for each group line in this invoice, once all of that
                        // group's children have been read. Like LRowNo, it starts again at zero
                        // for every invoice.
                        int LNRow = 0;
                        // row starts at zero for each invoice. It rises once for each DataExtRet
                        // child on a plain line, a group, a sub-line or the header, and it also
                        // has extra steps where a line or group child ends without a custom field.
                        // The rules are spelled out at each increment.
                        int row = 0;
                        // Each header field below is written by plain assignment. If an element
                        // repeats, the last one read wins, and a missing element leaves the
                        // property at its default.
                        oInvoicesList = new InvoicesList();
                        // Every child is tested against every name below with separate if
                        // statements, not else-if, so the order of the checks does not matter.
                        // Children whose names match nothing are ignored. Document order still
                        // matters for the line lists, because their values are appended in the
                        // order the line elements appear.
                        foreach (XmlNode myNode in oNodeItem.ChildNodes)
                        {
                            #region Header Information
                            // Only a TxnID that is a direct child of the invoice is read here. The
                            // TxnID inside a LinkedTxn element sits one level deeper and is read
                            // separately further down.
                            if (myNode.Name.Equals(QBInvoicesList.TxnID.ToString()))
                            {
                                oInvoicesList.TxnID = myNode.InnerText;
                            }

                            // This uses EndsWith rather than Equals, so any child element whose
                            // name ends in the TxnNumber text also fills this field.
                            if (myNode.Name.EndsWith(QBInvoicesList.TxnNumber.ToString()))
                            {
                                oInvoicesList.TxnNumber = myNode.InnerText;
                            }

                            // Both the list ID and the full name of the customer are kept. Every
                            // other reference read in the header keeps only its full name.
                            if (myNode.Name.Equals(QBInvoicesList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.ListID.ToString()))
                                    {
                                        oInvoicesList.CustomerListID = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.CustomerFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // This is the invoice-level class. A ClassRef inside a line element is
                            // read by the line code instead, because this loop only sees the
                            // invoice's own children.
                            if (myNode.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.ClassFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // As with the other single-name references, a ListID child is ignored.
                            // A reference with no FullName child leaves its property at its
                            // default.
                            if (myNode.Name.Equals(QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.ARAccountFullName = cNode.InnerText;
                                    }
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.TemplateFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // Convert.ToDateTime reads the text with the current culture. If it
                            // cannot be read, the raw text is stored unchanged, so the field
                            // always holds a string and the invoice is never dropped over a bad
                            // date.
                            if (myNode.Name.Equals(QBInvoicesList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime strTrandate = Convert.ToDateTime(myNode.InnerText);
                                    // Example: a stored date of 2010-03-05 becomes "03/05/2010"
                                    // when the region is "United States", and "05/03/2010"
                                    // everywhere else.
                                    if (regionalSetting == "United States")
                                    {
                                        oInvoicesList.TxnDate = strTrandate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        oInvoicesList.TxnDate = strTrandate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception)
                                {
                                    oInvoicesList.TxnDate = myNode.InnerText;
                                }
                            }

                            // The reference number is kept as text exactly as received. No
                            // trimming or length cap is applied to it, unlike the line IDs and
                            // item names further down.
                            if (myNode.Name.Equals(QBInvoicesList.RefNumber.ToString()))
                            {
                                oInvoicesList.RefNumber = myNode.InnerText;
                            }
                            #region BillAddress
                            // The bill-to address parts map one to one onto the record's top-level
                            // address properties. Parts missing from the reply keep their
                            // defaults, so a two-line address leaves Addr3 to Addr5 unset.
                            if (myNode.Name.Equals(QBInvoicesList.BillAddress.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.Addr1.ToString()))
                                    {
                                        oInvoicesList.Addr1 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr2.ToString()))
                                    {
                                        oInvoicesList.Addr2 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr3.ToString()))
                                    {
                                        oInvoicesList.Addr3 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr4.ToString()))
                                    {
                                        oInvoicesList.Addr4 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr5.ToString()))
                                    {
                                        oInvoicesList.Addr5 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.City.ToString()))
                                    {
                                        oInvoicesList.City = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.State.ToString()))
                                    {
                                        oInvoicesList.State = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.PostalCode.ToString()))
                                    {
                                        oInvoicesList.PostalCode = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Country.ToString()))
                                    {
                                        oInvoicesList.Country = cNode.InnerText;
                                    }
                                }
                            }
                            #endregion
                            #region ShipAddress
                            // The ship-to address uses the same child names as the bill-to address
                            // but writes to the Ship-prefixed properties. The same Addr1 text
                            // therefore lands in Addr1 or shipAddr1 depending only on which parent
                            // element holds it.
                            if (myNode.Name.Equals(QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {

                                    if (cNode.Name.Equals(QBInvoicesList.Addr1.ToString()))
                                    {
                                        oInvoicesList.shipAddr1 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr2.ToString()))
                                    {
                                        oInvoicesList.ShipAddr2 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr3.ToString()))
                                    {
                                        oInvoicesList.ShipAddr3 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr4.ToString()))
                                    {
                                        oInvoicesList.ShipAddr4 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Addr5.ToString()))
                                    {
                                        oInvoicesList.ShipAddr5 = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.City.ToString()))
                                    {
                                        oInvoicesList.ShipCity = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.State.ToString()))
                                    {
                                        oInvoicesList.ShipState = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.PostalCode.ToString()))
                                    {
                                        oInvoicesList.ShipPostalCode = cNode.InnerText;
                                    }

                                    if (cNode.Name.Equals(QBInvoicesList.Country.ToString()))
                                    {
                                        oInvoicesList.ShipCountry = cNode.InnerText;
                                    }
                                }
                            }
                            #endregion

                            // Flags such as this one are stored as the element's text and are not
                            // converted to a bool, so callers see whatever text the reply holds.
                            if (myNode.Name.Equals(QBInvoicesList.IsPending.ToString()))
                            {
                                oInvoicesList.ISPending = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                oInvoicesList.IsFinanceCharge = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.PONumber.ToString()))
                            {
                                oInvoicesList.PONumber = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.TermsFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // Same date handling as the transaction date: the layout depends on
                            // the region, and the raw text is kept on failure.
                            if (myNode.Name.Equals(QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime strDuedate = Convert.ToDateTime(myNode.InnerText);
                                    if (regionalSetting == "United States")
                                    {
                                        oInvoicesList.DueDate = strDuedate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        oInvoicesList.DueDate = strDuedate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception)
                                {
                                    oInvoicesList.DueDate = myNode.InnerText;
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.SalesRepFullName = cNode.InnerText;
                                    }
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.FOB.ToString()))
                            {
                                oInvoicesList.FOB = myNode.InnerText;
                            }

                            // Same date handling as the transaction date: the layout depends on
                            // the region, and the raw text is kept on failure.
                            if (myNode.Name.Equals(QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime strShipdate = Convert.ToDateTime(myNode.InnerText);
                                    if (regionalSetting == "United States")
                                    {
                                        oInvoicesList.ShipDate = strShipdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        oInvoicesList.ShipDate = strShipdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception)
                                {
                                    oInvoicesList.ShipDate = myNode.InnerText;
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.ShipMethodFullName = cNode.InnerText;
                                    }
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.Memo.ToString()))
                            {
                                oInvoicesList.Memo = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.ItemSalesTaxFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // The sales tax percentage stays as text, while the money values read
                            // below are converted to decimal.
                            if (myNode.Name.Equals(QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                oInvoicesList.SalesTaxPercentage = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.AppliedAmount.ToString()))
                            {
                                // Convert.ToDecimal reads the amount with the invariant culture, and
                                // there is no fallback here, unlike the line amounts below.
                                oInvoicesList.AppliedAmount = Convert.ToDecimal(myNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            // A balance that is not a valid number makes Convert.ToDecimal throw a
                            // FormatException. Nothing in this method catches it, so the whole
                            // call ends there. Invoices already added stay in the collection, and
                            // the current invoice is not added.
                            if (myNode.Name.Equals(QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                oInvoicesList.BalanceRemaining = Convert.ToDecimal(myNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            if (myNode.Name.Equals(QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        // Only the currency's full name is kept. The exchange rate
                                        // and the home-currency balance are separate children of
                                        // the invoice, read as numbers below.
                                        oInvoicesList.CurrencyFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // With the invariant culture, a rate such as "1.25" always reads as
                            // one and a quarter, whatever decimal separator the machine itself
                            // uses. As with the balance, a value that cannot be read ends the
                            // call.
                            if (myNode.Name.Equals(QBInvoicesList.ExchangeRate.ToString()))
                            {
                                oInvoicesList.ExchangeRate = Convert.ToDecimal(myNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            // This is read the same way as BalanceRemaining, with no fallback, so
                            // a bad value stops parsing for the whole reply.
                            if (myNode.Name.Equals(QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                oInvoicesList.BalanceRemainingInHomeCurrency = Convert.ToDecimal(myNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            // IsPaid is kept as text, like the other flags in the header.
                            if (myNode.Name.Equals(QBInvoicesList.IsPaid.ToString()))
                            {
                                oInvoicesList.IsPaid = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.CustomerMsgFullName = cNode.InnerText;
                                    }
                                }
                            }

                            if (myNode.Name.Equals(QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                oInvoicesList.IsToBePrinted = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                oInvoicesList.IsToBeEmailed = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                oInvoicesList.IsTaxIncluded = myNode.InnerText;
                            }

                            if (myNode.Name.Equals(QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                    {
                                        oInvoicesList.CustomerSalesTaxCodeFullName = cNode.InnerText;
                                    }
                                }
                            }

                            // SuggestedDiscountAmount is converted like the other header amounts,
                            // so a bad value ends the call instead of being stored as text.
                            if (myNode.Name.Equals(QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                oInvoicesList.SuggestedDiscountAmount = Convert.ToDecimal(myNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            // Same date handling as the transaction date: the layout depends on
                            // the region, and the raw text is kept on failure.
                            if (myNode.Name.Equals(QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                try
                                {
                                    DateTime strSuggestedDiscountDate = Convert.ToDateTime(myNode.InnerText);
                                    if (regionalSetting == "United States")
                                    {
                                        oInvoicesList.SuggestedDiscountDate = strSuggestedDiscountDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        oInvoicesList.SuggestedDiscountDate = strSuggestedDiscountDate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception)
                                {
                                    oInvoicesList.SuggestedDiscountDate = myNode.InnerText;
                                }
                            }

                            // Other is a single free-text header field. The per-line Other1 and
                            // Other2 values go into lists further down.
                            if (myNode.Name.Equals(QBInvoicesList.Other.ToString()))
                            {
                                oInvoicesList.Other = myNode.InnerText;
                            }

                            // Only the TxnID of a linked transaction is kept, in one field. When
                            // there are several LinkedTxn elements, the last one read is the one
                            // left.
                            if (myNode.Name.Equals(QBInvoicesList.LinkedTxn.ToString()))
                            {
                                // Each LinkedTxn is read in full, but only its TxnID child is
                                // copied. Every other child of the link is skipped.
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.TxnID.ToString()))
                                    {
                                        oInvoicesList.LinkTxnID = cNode.InnerText;
                                    }
                                }
                            }
                            #region InvoiceLineRet
                            // Every plain invoice line adds exactly one entry to each per-line
                            // list. These lists are read by index, so entry N in each list
                            // describes line N. The checks below add an empty or null entry for
                            // any child element the line lacks, so the lists stay the same length.
                            if (myNode.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                // Placeholders are added before the children are read, so a line
                                // missing an element still takes its slot in order. For example,
                                // if line 2 has no ItemRef, ItemFullName[1] becomes "".
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                {
                                    oInvoicesList.ItemFullName.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                {
                                    oInvoicesList.Desc.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    // Numeric lists get null rather than zero as their
                                    // placeholder. A missing quantity therefore stays different
                                    // from a quantity of 0.
                                    oInvoicesList.Quantity.Add(default(decimal?));
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    oInvoicesList.UOM.Add("");
                                }

                                // OverrideUOMSetRef is a reference, so the value read later is the
                                // FullName inside it. Here only the absence of the whole reference
                                // is checked.
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                {
                                    oInvoicesList.OverrideUOMFullName.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                {
                                    oInvoicesList.Rate.Add(default(decimal?));
                                }

                                // This ClassRef is the line's own class. It fills the
                                // ClassRefFullName list, which is separate from the header's
                                // single ClassFullName property.
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                {
                                    oInvoicesList.ClassRefFullName.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                {
                                    oInvoicesList.Amount.Add(default(decimal?));
                                }

                                // On a plain line the inventory site goes to
                                // InventorySiteRefFullName. Group sub-lines store their sites in
                                // ItemGroupInventorySite instead.
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                {
                                    oInvoicesList.InventorySiteRefFullName.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.SerialNumber.ToString()) == null)
                                {
                                    oInvoicesList.SerialNumber.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.LotNumber.ToString()) == null)
                                {
                                    oInvoicesList.LotNumber.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                {
                                    oInvoicesList.SalesTaxCodeFullName.Add("");
                                }
                              
                                if(myNode.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                {
                                    // Other1 and Other2 use null as their placeholder, while most
                                    // text lists use "". Code reading these lists has to handle
                                    // both.
                                    oInvoicesList.Other1.Add(null);
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                {
                                    oInvoicesList.Other2.Add(null);
                                }

                                // ServiceDate gets a text placeholder rather than null, because
                                // dates are stored as formatted strings and quantities are stored
                                // as numbers.
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                {
                                    oInvoicesList.ServiceDate.Add("");
                                }
                                // This flag is reset for every child and is only set by a
                                // DataExtRet element. After the loop it is true only when the last
                                // child of the line was a DataExtRet.
                                Boolean isDataExtRetExists = false; 
                                // The children are read in document order, and each value is
                                // appended to the end of its list. A line's values line up with
                                // its placeholders because every line adds its placeholders and
                                // its values before the next line starts.
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // A line ID is capped at 36 characters and then trimmed.
                                        // For example, a 40-character ID keeps its first 36
                                        // characters. The same cap is used for group IDs and
                                        // group-line IDs.
                                        if (cNode.InnerText.Length > 36)
                                        {
                                            oInvoicesList.TxnLineID.Add((cNode.InnerText.Remove(36, cNode.InnerText.Length - 36)).Trim());
                                        }
                                        else
                                        {
                                            // An ID of 36 characters or fewer is stored unchanged.
                                            // The trimming applies only to longer IDs, so spaces
                                            // at the ends survive only in this case.
                                            oInvoicesList.TxnLineID.Add(cNode.InnerText);
                                        }
                                    }
                                    // The item is identified by the FullName inside ItemRef. A
                                    // ListID in the same reference is not kept for lines.
                                    if (cNode.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // An item full name is capped at 159 characters and
                                                // trimmed. For example, a 200-character name keeps
                                                // its first 159 characters.
                                                if (rNode.InnerText.Length > 159)
                                                {
                                                    oInvoicesList.ItemFullName.Add((rNode.InnerText.Remove(159, rNode.InnerText.Length - 159)).Trim());
                                                }
                                                else
                                                {
                                                    oInvoicesList.ItemFullName.Add(rNode.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    // Descriptions are copied whole with no length cap, unlike
                                    // item and class names.
                                    if (cNode.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {
                                        oInvoicesList.Desc.Add(cNode.InnerText);
                                    }
                                    // A quantity that cannot be converted is stored as null. This
                                    // keeps one entry per line, so the list stays aligned even
                                    // when the text is bad.
                                    if (cNode.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // The invariant culture means "2.5" is read as two and
                                            // a half on every machine. Text such as "abc" throws
                                            // and falls into the catch below.
                                            oInvoicesList.Quantity.Add(Convert.ToDecimal(cNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception)
                                        {
                                            oInvoicesList.Quantity.Add(default(decimal?));
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        oInvoicesList.UOM.Add(cNode.InnerText);
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // The override unit set keeps only its full name,
                                                // with no length cap.
                                                oInvoicesList.OverrideUOMFullName.Add(rNode.InnerText);
                                            }
                                        }
                                    }
                                    // A rate that cannot be converted is stored as null, which
                                    // keeps the list aligned.
                                    if (cNode.Name.Equals(QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            oInvoicesList.Rate.Add(Convert.ToDecimal(cNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception)
                                        {
                                            oInvoicesList.Rate.Add(default(decimal?));
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // A class name on a line gets the same 159-character
                                                // cap as item names.
                                                if (rNode.InnerText.Length > 159)
                                                {
                                                    oInvoicesList.ClassRefFullName.Add((rNode.InnerText.Remove(159, rNode.InnerText.Length - 159)).Trim());
                                                }
                                                else
                                                {
                                                    oInvoicesList.ClassRefFullName.Add(rNode.InnerText);
                                                }
                                            }
                                        }
                                    }
                                    // An amount that cannot be converted is stored as null, which
                                    // keeps the list aligned.
                                    if (cNode.Name.Equals(QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            // Example: "100.00" becomes 100.00, and "1,000.00"
                                            // becomes 1000.00, because the invariant culture
                                            // accepts a comma as a thousands separator.
                                            oInvoicesList.Amount.Add(Convert.ToDecimal(cNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception)
                                        {
                                            oInvoicesList.Amount.Add(default(decimal?));
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                oInvoicesList.InventorySiteRefFullName.Add(rNode.InnerText);
                                            }
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        oInvoicesList.SerialNumber.Add(cNode.InnerText);
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.LotNumber.ToString()))
                                    {
                                        oInvoicesList.LotNumber.Add(cNode.InnerText);
                                    }
                                    // A service date is added here when present. A missing one
                                    // gets an empty placeholder above, so ServiceDate holds one
                                    // entry per line.
                                    if (cNode.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            // Service dates are parsed with the current culture,
                                            // like the header dates. The same ambiguous text, such
                                            // as "03/05/2010", can therefore produce a different
                                            // date on a machine with another culture.
                                            DateTime servDate = Convert.ToDateTime(cNode.InnerText);
                                            if (regionalSetting == "United States")
                                            {
                                                oInvoicesList.ServiceDate.Add(servDate.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                oInvoicesList.ServiceDate.Add(servDate.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // The raw text is appended instead of a formatted
                                            // date, so this line's entry is never skipped.
                                            oInvoicesList.ServiceDate.Add(cNode.InnerText);
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // Tax code names are appended as found, with no cap.
                                                oInvoicesList.SalesTaxCodeFullName.Add(rNode.InnerText);
                                            }
                                        }
                                    }
                                    
                                    // Other1 and Other2 values are appended as text. An element
                                    // that is present but empty adds an empty string, which
                                    // differs from the null placeholder used when the element is
                                    // missing.
                                    if (cNode.Name.Equals(QBInvoicesList.Other1.ToString()))
                                    {
                                        oInvoicesList.Other1.Add(cNode.InnerText);
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.Other2.ToString()))
                                    {
                                        oInvoicesList.Other2.Add(cNode.InnerText);
                                    }
                                    isDataExtRetExists = false;
                                    if (cNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // DataExtName and DataExtValue are read through
                                        // SelectSingleNode, which returns null when a child is
                                        // absent, so each DataExtRet has to carry both children
                                        // for InnerText to be read. A field with an empty name is
                                        // skipped entirely, value included.
                                        if (!string.IsNullOrEmpty(cNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // A line's custom field name and value get "|" plus
                                            // the current line's ID added at the end, which ties
                                            // them to that line. The line's TxnLineID must already
                                            // have been read, because the lookup uses LRowNo as
                                            // the index. Example: field "Color" on a line with ID
                                            // "12-34" is stored as "Color|12-34".
                                            oInvoicesList.DataExtName.Add(cNode.SelectSingleNode("./DataExtName").InnerText + "|" + oInvoicesList.TxnLineID[LRowNo]);
                                            // A value is only added when its name was added and
                                            // the value is not empty. Because of this, DataExtName
                                            // can hold more entries than DataExtValue.
                                            if (!string.IsNullOrEmpty(cNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                oInvoicesList.DataExtValue.Add(cNode.SelectSingleNode("./DataExtValue").InnerText + "|" + oInvoicesList.TxnLineID[LRowNo]);
                                            }
                                        }
                                        // The flag is set whether or not the name was empty, so a
                                        // field with an empty name still counts as a custom field
                                        // for the row tally below.
                                        isDataExtRetExists = true;
                                        // row advances once per DataExtRet on this line, including
                                        // fields that were skipped because their name was empty.
                                        row += 1;
                                    }
                                }
                                // This adds one to row when the line's last child was not a
                                // DataExtRet. Example: a line whose children end with Amount and
                                // hold no custom fields raises row by one in total. A line ending
                                // in two DataExtRet children raises it by two and skips this step.
                                if (isDataExtRetExists == false)
                                {

                                    row += 1;
                                }
                                // This moves to the next line's slot in TxnLineID, which the next
                                // line's custom fields use as their tag.
                                LRowNo += 1;
                            }
                            #endregion

                            // A group line adds one entry to each group-level list. Its sub-lines
                            // fill the separate GroupLine lists, one entry per sub-line.
                            if (myNode.Name.Equals(QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                if (myNode.SelectSingleNode("./" + QBInvoicesList.ItemGroupRef.ToString()) == null)
                                {
                                    // Missing group-level values get the same kinds of
                                    // placeholders as plain lines: empty text for names and
                                    // descriptions, and null for the quantity.
                                    oInvoicesList.ItemGroupFullName.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                {
                                    oInvoicesList.GroupDesc.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                {
                                    oInvoicesList.GroupQuantity.Add(default(decimal?));
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                {
                                    oInvoicesList.GroupUOM.Add("");
                                }

                                if (myNode.SelectSingleNode("./" + QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    // IsPrintItemsInGroup is kept as text, like the header flags,
                                    // and a missing one adds an empty string.
                                    oInvoicesList.IsPrintItemsInGroup.Add("");
                                }

                                // The itemList member is replaced with a new QBItemDetails at the
                                // start of each group, so each group begins with a fresh object.
                                itemList = new QBItemDetails();
                                // LineRetCount counts the sub-lines seen so far in this group. It
                                // starts at zero for every group and decides which sub-lines get
                                // the extra null-entry call.
                                int LineRetCount = 0;
                                // Unlike the plain-line flag, this one is not reset for each
                                // child. Once any custom field in the group sets it, the step at
                                // the end of each child stops adding to row for the rest of the
                                // group.
                                Boolean ISDataExtRetExists = false;
                                // lineCount counts the sub-lines in this group. It is raised after
                                // each sub-line's children have been read.
                                int lineCount = 0;
                                // Custom fields on a group, unlike those on plain lines, are
                                // stored without a line-ID tag.
                                foreach (XmlNode cNode in myNode.ChildNodes)
                                {
                                    if (cNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        if (cNode.InnerText.Length > 36)
                                        {
                                            // A group ID is capped at 36 characters and trimmed,
                                            // the same as a plain line ID.
                                            oInvoicesList.GroupTxnLineID.Add((cNode.InnerText.Remove(36, cNode.InnerText.Length - 36)).Trim());
                                        }
                                        else
                                        {
                                            oInvoicesList.GroupTxnLineID.Add(cNode.InnerText);
                                        }
                                    }
                                    // Only the FullName inside ItemGroupRef is copied, and there
                                    // is no 159-character cap here, unlike plain-line item names.
                                    if (cNode.Name.Equals(QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                oInvoicesList.ItemGroupFullName.Add(rNode.InnerText);
                                            }
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {
                                        // Group descriptions go to GroupDesc, which is kept apart
                                        // from the plain-line Desc list and the sub-line
                                        // GroupLineDesc list.
                                        oInvoicesList.GroupDesc.Add(cNode.InnerText);
                                    }
                                    // A group quantity that cannot be read is stored as null, the
                                    // same as a plain-line quantity, so GroupQuantity keeps one
                                    // entry per group.
                                    if (cNode.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            oInvoicesList.GroupQuantity.Add(Convert.ToDecimal(cNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception)
                                        {
                                            oInvoicesList.GroupQuantity.Add(default(decimal?));
                                        }
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        oInvoicesList.GroupUOM.Add(cNode.InnerText);
                                    }
                                    if (cNode.Name.Equals(QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {                                       
                                        oInvoicesList.IsPrintItemsInGroup.Add(cNode.InnerText);
                                    }
                                    // A DataExtRet directly under the group is stored without a
                                    // tag. row is raised for it whether or not its name was empty,
                                    // and its lookups need both the DataExtName and the
                                    // DataExtValue child, as on plain lines.
                                    if (cNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(cNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            oInvoicesList.DataExtName.Add(cNode.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(cNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                oInvoicesList.DataExtValue.Add(cNode.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        ISDataExtRetExists = true;
                                        row += 1;
                                    }
                                    // Each sub-line within the group follows the same
                                    // placeholder-then-fill pattern as plain lines, writing into
                                    // the GroupLine lists.
                                    if (cNode.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // The extra null-entry handling is called only for the
                                        // second and later sub-lines in each group. The first
                                        // sub-line skips it.
                                        if (LineRetCount != 0)
                                        {
                                            // The sub-line node and the record are handed over.
                                            // The record is passed by ref, so the called method
                                            // can replace oInvoicesList itself as well as change
                                            // its lists.
                                            checkGroupNullEntries(cNode, ref oInvoicesList);
                                        }
                                        // The count rises before the placeholders are added. The
                                        // first sub-line therefore sees zero at the check above,
                                        // and every later sub-line sees at least one.
                                        LineRetCount += 1;
                                        // Sub-line placeholders follow the same rule as plain
                                        // lines but write only to the GroupLine lists. Plain-line
                                        // and sub-line lists therefore grow independently of each
                                        // other.
                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineItemFullName.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineDesc.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineQuantity.Add(default(decimal?));
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineUOM.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineOverrideUOM.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineRate.Add(default(decimal?));
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineClassRefFullName.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineAmount.Add(default(decimal?));
                                        }
                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineServiceDate.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            oInvoicesList.GroupLineSalesTaxCodeFullName.Add("");
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                        {
                                            // Inventory site and site location use null as their
                                            // placeholder, and both lists are filled only by group
                                            // sub-lines.
                                            oInvoicesList.ItemGroupInventorySite.Add(null);
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                        {
                                            oInvoicesList.ItemGroupInventorySiteLocation.Add(null);
                                        }

                                        // LineOther1 and LineOther2 are the sub-line counterparts
                                        // of Other1 and Other2, and they likewise use null as
                                        // their placeholder.
                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                        {
                                            oInvoicesList.LineOther1.Add(null);
                                        }

                                        if (cNode.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                        {
                                            oInvoicesList.LineOther2.Add(null);
                                        }
                                        // Sub-line children are read in document order and
                                        // appended. Each sub-line's values therefore follow the
                                        // previous sub-line's values in every GroupLine list.
                                        foreach (XmlNode rNode in cNode.ChildNodes)
                                        {
                                            if (rNode.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                if (rNode.InnerText.Length > 36)
                                                {
                                                    // A group sub-line ID is capped at 36 characters and
                                                    // trimmed.
                                                    oInvoicesList.GroupLineTxnLineID.Add((rNode.InnerText.Remove(36, rNode.InnerText.Length - 36)).Trim());
                                                }
                                                else
                                                {
                                                    oInvoicesList.GroupLineTxnLineID.Add(rNode.InnerText);
                                                }
                                            }
                                            // Sub-line item names are copied without the
                                            // 159-character cap used on plain lines.
                                            if (rNode.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode tNode in rNode.ChildNodes)
                                                {
                                                    if (tNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.GroupLineItemFullName.Add(tNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.Desc.ToString()))
                                            {
                                                oInvoicesList.GroupLineDesc.Add(rNode.InnerText);
                                            }
                                            // A sub-line quantity, rate or amount that cannot be
                                            // converted is stored as null, which keeps the
                                            // GroupLine lists aligned.
                                            if (rNode.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    oInvoicesList.GroupLineQuantity.Add(Convert.ToDecimal(rNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch (Exception)
                                                {
                                                    oInvoicesList.GroupLineQuantity.Add(default(decimal?));
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                oInvoicesList.GroupLineUOM.Add(rNode.InnerText);
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode nNode in rNode.ChildNodes)
                                                {
                                                    if (nNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.GroupLineOverrideUOM.Add(nNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    oInvoicesList.GroupLineRate.Add(Convert.ToDecimal(rNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch (Exception)
                                                {
                                                    oInvoicesList.GroupLineRate.Add(default(decimal?));
                                                }
                                            }
                                            // The sub-line site and site location keep only their
                                            // full names, with no length cap.
                                            if (rNode.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode ltNode in rNode.ChildNodes)
                                                {
                                                    if (ltNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.ItemGroupInventorySite.Add(ltNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                foreach (XmlNode jNode in rNode.ChildNodes)
                                                {
                                                    if (jNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.ItemGroupInventorySiteLocation.Add(jNode.InnerText);
                                                    }
                                                }
                                            }
                                            // Sub-line class names go to
                                            // GroupLineClassRefFullName, without the cap applied
                                            // to plain-line class names.
                                            if (rNode.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode nNode in rNode.ChildNodes)
                                                {
                                                    if (nNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.GroupLineClassRefFullName.Add(nNode.InnerText);
                                                    }
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    oInvoicesList.GroupLineAmount.Add(Convert.ToDecimal(rNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch (Exception)
                                                {
                                                    oInvoicesList.GroupLineAmount.Add(default(decimal?));
                                                }
                                            }
                                            // A sub-line service date uses the same region-based
                                            // layout and keeps the raw text on failure; a missing
                                            // one gets an empty placeholder above.
                                            if (rNode.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime servDate = Convert.ToDateTime(rNode.InnerText);
                                                    if (regionalSetting == "United States")
                                                    {
                                                        oInvoicesList.GroupLineServiceDate.Add(servDate.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        oInvoicesList.GroupLineServiceDate.Add(servDate.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch (Exception)
                                                {
                                                    oInvoicesList.GroupLineServiceDate.Add(rNode.InnerText);
                                                }
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode tNode in rNode.ChildNodes)
                                                {
                                                    if (tNode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        oInvoicesList.GroupLineSalesTaxCodeFullName.Add(tNode.InnerText);
                                                    }
                                                }
                                            }
                                        
                                            // A present but empty Other1 or Other2 element adds an
                                            // empty string, while a missing one adds the null
                                            // placeholder.
                                            if (rNode.Name.Equals(QBInvoicesList.Other1.ToString()))
                                            {
                                                oInvoicesList.LineOther1.Add(rNode.InnerText);
                                            }
                                            if (rNode.Name.Equals(QBInvoicesList.Other2.ToString()))
                                            {
                                                oInvoicesList.LineOther2.Add(rNode.InnerText);
                                            }
                                            // Custom fields on sub-lines are stored without a
                                            // line-ID tag, so they cannot be told apart from
                                            // header custom fields by their text alone.
                                            if (rNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                            {                                               
                                                // As on plain lines, this reads both DataExtName and
                                                // DataExtValue through SelectSingleNode, so both
                                                // children have to be present. An empty name skips
                                                // the field and its value.
                                                if (!string.IsNullOrEmpty(rNode.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    oInvoicesList.DataExtName.Add(rNode.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(rNode.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        oInvoicesList.DataExtValue.Add(rNode.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                    // This flag is set only when the field name is not
                                                    // empty, whereas on the group itself it is set for
                                                    // every DataExtRet.
                                                    ISDataExtRetExists = true;                                                   
                                                }
                                                // row advances for every sub-line DataExtRet,
                                                // whether or not the field was stored.
                                                row += 1;
                                            }

                                        }
                                        lineCount += 1;
                                    }
                                    // This runs after every child of the group, not once per
                                    // group. Example: a group whose children are a TxnLineID, an
                                    // ItemGroupRef and two sub-lines, with no custom fields
                                    // anywhere, raises row by four here.
                                    if (ISDataExtRetExists == false)
                                    {
                                        row += 1;
                                    }
                                }
                                // LNRow is raised once per group, only after all of the group's
                                // children have been read.
                                LNRow += 1;
                            }
                            // Custom fields directly on the invoice header are stored in the same
                            // DataExtName and DataExtValue lists as line fields, without a tag.
                            if(myNode.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                            {
                                // Header custom fields follow the same rules as line fields. An
                                // empty name skips the field, an empty value is not added, and
                                // both children are read through SelectSingleNode.
                                if (!string.IsNullOrEmpty(myNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    oInvoicesList.DataExtName.Add(myNode.SelectSingleNode("./DataExtName").InnerText);                                   
                                    if (!string.IsNullOrEmpty(myNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        oInvoicesList.DataExtValue.Add(myNode.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                // row advances once per header custom field, even when its name
                                // was empty.
                                row += 1;
                            }
                            #endregion Header Information 
                        }
                        // The record is added only after all of its children have been read, so a
                        // cancel between invoices never leaves a half-filled record in the
                        // collection.
                        this.Add(oInvoicesList);
                    }
                    else
                        return null;
                }
                // The parsed nodes are cleared once every invoice has been read. The raw text is
                // still kept in XmlFileData.
                responseXmlDoc.RemoveAll();
            }
            // This returns the same collection instance, with the new records added after any that
            // were already there.
            return this;
        }
    }
}
