/*
 * Turns an invoice query response for one company file, a modified-date range and an entity filter
 * into InvoicesList records appended to this collection. The response text comes from
 * QBCommonUtilities, is loaded into an XmlDocument, and each InvoiceRet element is walked child by
 * child: header values go into scalar properties, and line, group and group-line values go into
 * parallel lists on the record. Dates are re-formatted by the current region, decimals are parsed
 * in the invariant culture, and long line IDs and item or class names are cut to fixed lengths.
 * Before each invoice the importer form's item-loading background worker is checked, and a pending
 * cancellation ends the load with null.
 */
using DataProcessingBlocks;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Streams
{
    public partial class QBInvoicesListCollection : System.Collections.ObjectModel.Collection<InvoicesList>
    {


        /// <summary>
        /// Builds one InvoicesList per InvoiceRet in the response and adds it to this collection,
        /// then returns this same collection. Nothing is cleared first, so records from earlier
        /// calls stay in front of the new ones. On cancellation it returns null, but the invoices
        /// parsed before the cancel was seen have already been added to this collection and remain
        /// there. Parse errors outside the guarded date and line-decimal conversions propagate to
        /// the caller, leaving any invoices added so far in place.
        /// </summary>
        public System.Collections.ObjectModel.Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, System.DateTime FromDate, System.DateTime ToDate, System.Collections.Generic.List<string> entityFilter, Boolean flag)
        {
            // Holds the raw response text; it stays empty when the query call returns nothing, and
            // the empty check below then skips all parsing.
            string strrequest = string.Empty;

            // The request type name "InvoiceQueryRq" together with the file name, both ends of the
            // date range and the entity filter are handed to the shared helper, and whatever text
            // it returns is treated as a complete XML response document.
            strrequest = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, entityFilter);

            InvoicesList objInvoicesLists;
            // The worker is found through the open form named "TransactionImporter". If no form
            // with that name is open, the OpenForms indexer yields null, the cast keeps it null,
            // and reading backgroundWorkerQBItemLoader throws a NullReferenceException, so this
            // method may only run while that form is open.
            BackgroundWorker bgWorkerQBItem = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument outputXMLDoc = new XmlDocument();
            string dataFormat = string.Empty;
            // The region name is read once per call and reused for every date below. Only the
            // exact display name "United States" selects month-first output; any other region,
            // including English-speaking ones, gets day-first output.
            dataFormat = RegionInfo.CurrentRegion.DisplayName;
            // An empty response leaves the collection untouched and falls through to return this,
            // so callers cannot tell "no invoices" from "no response" by the return value alone.
            if (strrequest != string.Empty)
            {
                // LoadXml runs before XmlFileData is set, so malformed text throws here and
                // XmlFileData keeps whatever value it had before this call.
                outputXMLDoc.LoadXml(strrequest);
                XmlFileData = strrequest;
                // GetElementsByTagName matches elements with this name at any depth in the
                // document, in document order, so each match becomes one record in the order the
                // response lists them.
                foreach (XmlNode oNodeList in outputXMLDoc.GetElementsByTagName(QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, not per child node, so an invoice
                    // that has started parsing is always finished and added before the next check.
                    if (!bgWorkerQBItem.CancellationPending)
                    {
                        // k is the position of the current InvoiceLineRet within this invoice and
                        // is used below to pick that line's entry in TxnLineID. l counts
                        // InvoiceLineGroupRet elements and m counts line-level and data-extension
                        // steps; all three restart at zero for every invoice because each invoice
                        // gets a fresh record.
                        int k = 0;
                        int l = 0;
                        int m = 0;
                        // A new record per invoice means every list on it starts empty, which is
                        // what lets k index TxnLineID from zero.
                        objInvoicesLists = new InvoicesList();
                        // Each direct child is tested against every name with independent if
                        // statements rather than else-if, so the order of tests does not matter.
                        // For scalar header fields a repeated element simply overwrites the
                        // earlier value, leaving the last occurrence.
                        foreach (XmlNode childNodes in oNodeList.ChildNodes)
                        {
                            ///the following code block checks for the node if present gets the value
                            if (childNodes.Name.Equals(QBInvoicesList.TxnID.ToString())) { objInvoicesLists.TxnID = childNodes.InnerText; }
                            // Unlike the other header tests this uses EndsWith, so any child whose
                            // name ends in the TxnNumber name also fills TxnNumber.
                            if (childNodes.Name.EndsWith(QBInvoicesList.TxnNumber.ToString())) { objInvoicesLists.TxnNumber = childNodes.InnerText; }
                            // From the customer reference both the list ID and the full name are
                            // kept; the other header references below keep only their full name.
                            if (childNodes.Name.Equals(QBInvoicesList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.ListID.ToString())) { objInvoicesLists.CustomerListID = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.CustomerFullName = grandChildNodes.InnerText; }

                                }
                            }
                            // This header-level ClassRef fills the single ClassFullName value; a
                            // ClassRef inside an InvoiceLineRet is handled separately and appended
                            // to the ClassRefFullName list instead.
                            if (childNodes.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.ClassFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.ARAccountRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.ARAccountFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.TemplateFullName = grandChildNodes.InnerText; }

                                }
                            }
                            // The date text is parsed with Convert.ToDateTime, which reads it in
                            // the current culture, then written back as MM/dd/yyyy for the "United
                            // States" region or dd/MM/yyyy otherwise. Text that cannot be parsed
                            // is kept unchanged through the catch, so TxnDate is always set
                            // whenever the element exists.
                            if (childNodes.Name.Equals(QBInvoicesList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime dtTxnDate = Convert.ToDateTime(childNodes.InnerText);
                                    if (dataFormat == "United States")
                                    {
                                        objInvoicesLists.TxnDate = dtTxnDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvoicesLists.TxnDate = dtTxnDate.ToString("dd/MM/yyyy");
                                    }

                                    
                                }
                                catch
                                {
                                    objInvoicesLists.TxnDate = childNodes.InnerText;
                                }

                            }
                            if (childNodes.Name.Equals(QBInvoicesList.RefNumber.ToString())) { objInvoicesLists.RefNumber = childNodes.InnerText; }
                            // The bill and ship address blocks use the same child names; the
                            // enclosing element decides which set of properties is filled,
                            // BillAddress going to Addr1 through Country and ShipAddress going to
                            // the ship-prefixed properties.
                            if (childNodes.Name.Equals(QBInvoicesList.BillAddress.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr1.ToString())) { objInvoicesLists.Addr1 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr2.ToString())) { objInvoicesLists.Addr2 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr3.ToString())) { objInvoicesLists.Addr3 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr4.ToString())) { objInvoicesLists.Addr4 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr5.ToString())) { objInvoicesLists.Addr5 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.City.ToString())) { objInvoicesLists.City = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.State.ToString())) { objInvoicesLists.State = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.PostalCode.ToString())) { objInvoicesLists.PostalCode = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Country.ToString())) { objInvoicesLists.Country = grandChildNodes.InnerText; }
                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr1.ToString())) { objInvoicesLists.shipAddr1 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr2.ToString())) { objInvoicesLists.ShipAddr2 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr3.ToString())) { objInvoicesLists.ShipAddr3 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr4.ToString())) { objInvoicesLists.ShipAddr4 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Addr5.ToString())) { objInvoicesLists.ShipAddr5 = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.City.ToString())) { objInvoicesLists.ShipCity = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.State.ToString())) { objInvoicesLists.ShipState = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.PostalCode.ToString())) { objInvoicesLists.ShipPostalCode = grandChildNodes.InnerText; }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Country.ToString())) { objInvoicesLists.ShipCountry = grandChildNodes.InnerText; }
                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.IsPending.ToString())) { objInvoicesLists.ISPending = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.IsFinanceCharge.ToString())) { objInvoicesLists.IsFinanceCharge = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.PONumber.ToString())) { objInvoicesLists.PONumber = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.TermsRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.TermsFullName = grandChildNodes.InnerText; }

                                }
                            }
                            // DueDate follows the same parse-and-reformat pattern as TxnDate, with
                            // the raw text kept when parsing fails.
                            if (childNodes.Name.Equals(QBInvoicesList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime dtDueDate = Convert.ToDateTime(childNodes.InnerText);
                                    if (dataFormat == "United States")
                                    {
                                        objInvoicesLists.DueDate = dtDueDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvoicesLists.DueDate = dtDueDate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvoicesLists.DueDate = childNodes.InnerText;
                                }

                            }
                            if (childNodes.Name.Equals(QBInvoicesList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.SalesRepFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.FOB.ToString())) { objInvoicesLists.FOB = childNodes.InnerText; }
                            // ShipDate uses the same region-based format choice and falls back to
                            // the raw text on a parse failure.
                            if (childNodes.Name.Equals(QBInvoicesList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime dtShipdate = Convert.ToDateTime(childNodes.InnerText);
                                    if (dataFormat == "United States")
                                    {
                                        objInvoicesLists.ShipDate = dtShipdate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvoicesLists.ShipDate = dtShipdate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvoicesLists.ShipDate = childNodes.InnerText;
                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.ShipMethodFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.Memo.ToString())) { objInvoicesLists.Memo = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.ItemSalesTaxFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.SalesTaxPercentage.ToString())) { objInvoicesLists.SalesTaxPercentage = childNodes.InnerText; }
                            // Unlike the date and line-amount fields, this conversion has no
                            // try/catch. Text that Convert.ToDecimal cannot parse in the invariant
                            // culture throws and ends the whole load. The same holds for
                            // BalanceRemaining, ExchangeRate, BalanceRemainingInHomeCurrency and
                            // SuggestedDiscountAmount.
                            if (childNodes.Name.Equals(QBInvoicesList.AppliedAmount.ToString())) { objInvoicesLists.AppliedAmount = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            if (childNodes.Name.Equals(QBInvoicesList.BalanceRemaining.ToString())) { objInvoicesLists.BalanceRemaining = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            if (childNodes.Name.Equals(QBInvoicesList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.CurrencyFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.ExchangeRate.ToString())) { objInvoicesLists.ExchangeRate = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            if (childNodes.Name.Equals(QBInvoicesList.BalanceRemainingInHomeCurrency.ToString())) { objInvoicesLists.BalanceRemainingInHomeCurrency = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            if (childNodes.Name.Equals(QBInvoicesList.IsPaid.ToString())) { objInvoicesLists.IsPaid = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.CustomerMsgFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.IsToBePrinted.ToString())) { objInvoicesLists.IsToBePrinted = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.IsToBeEmailed.ToString())) { objInvoicesLists.IsToBeEmailed = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.IsTaxIncluded.ToString())) { objInvoicesLists.IsTaxIncluded = childNodes.InnerText; }
                            if (childNodes.Name.Equals(QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString())) { objInvoicesLists.CustomerSalesTaxCodeFullName = grandChildNodes.InnerText; }

                                }
                            }
                            if (childNodes.Name.Equals(QBInvoicesList.SuggestedDiscountAmount.ToString())) { objInvoicesLists.SuggestedDiscountAmount = Convert.ToDecimal(childNodes.InnerText, CultureInfo.InvariantCulture); }
                            // SuggestedDiscountDate is re-formatted like the other header dates;
                            // unlike SuggestedDiscountAmount just above, a bad value here does not
                            // stop the load.
                            if (childNodes.Name.Equals(QBInvoicesList.SuggestedDiscountDate.ToString())) {
                                try
                                {
                                    DateTime dtSuggestedDiscount = Convert.ToDateTime(childNodes.InnerText);
                                    if (dataFormat == "United States")
                                    {
                                        objInvoicesLists.SuggestedDiscountDate = dtSuggestedDiscount.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        objInvoicesLists.SuggestedDiscountDate = dtSuggestedDiscount.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    objInvoicesLists.SuggestedDiscountDate = childNodes.InnerText;
                                }

                            }
                            if (childNodes.Name.Equals(QBInvoicesList.Other.ToString())) { objInvoicesLists.Other = childNodes.InnerText; }
                            // Only the TxnID of a linked transaction is kept, in one scalar
                            // property, so when an invoice has several LinkedTxn elements the last
                            // one read wins.
                            if (childNodes.Name.Equals(QBInvoicesList.LinkedTxn.ToString()))
                            {
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.TxnID.ToString())) { objInvoicesLists.LinkTxnID = grandChildNodes.InnerText; }

                                }
                            }

                            // Each InvoiceLineRet contributes exactly one entry to every per-line
                            // list (ItemFullName, Desc, Quantity, UOM, Rate, Amount and the rest),
                            // so index i in any of these lists refers to the same line. The entry
                            // is either the parsed value from the child loop below or a
                            // placeholder added here when the child element is absent.
                            if (childNodes.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                            {

                                // Placeholders are added before the child loop, so for a line
                                // missing some elements the empty string or null is appended in
                                // the same step as the present values, keeping every list one
                                // entry longer per line. Text lists get "" and decimal lists get
                                // null, which matches the null used when a present Quantity, Rate
                                // or Amount fails to parse.
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                    objInvoicesLists.ItemFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                    objInvoicesLists.Desc.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                    objInvoicesLists.Quantity.Add(null);
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                { objInvoicesLists.UOM.Add(""); }
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                    objInvoicesLists.OverrideUOMFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                    objInvoicesLists.Rate.Add(null);
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                    objInvoicesLists.ClassRefFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                    objInvoicesLists.Amount.Add(null);
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                    objInvoicesLists.InventorySiteRefFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.SerialNumber.ToString()) == null)
                                    objInvoicesLists.SerialNumber.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.LotNumber.ToString()) == null)
                                    objInvoicesLists.LotNumber.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                    objInvoicesLists.ServiceDate.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                    objInvoicesLists.SalesTaxCodeFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                    objInvoicesLists.Other1.Add(null);
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                    objInvoicesLists.Other2.Add(null);

                                // flg records whether a data extension was seen on this line; it
                                // decides below whether m is advanced once more after the child
                                // loop.
                                Boolean flg = false;
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Line IDs longer than 36 characters keep only their first
                                        // 36, then are trimmed. For example a 40-character value
                                        // becomes Remove(36, 4), leaving characters 0 to 35, and
                                        // any trailing spaces among those are dropped; values of
                                        // 36 characters or fewer are kept as they are, untrimmed.
                                        if ((grandChildNodes.InnerText).Length > 36)
                                        {
                                            objInvoicesLists.TxnLineID.Add(grandChildNodes.InnerText.Remove(36, grandChildNodes.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            objInvoicesLists.TxnLineID.Add(grandChildNodes.InnerText);
                                        }
                                    }
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item full names are capped at 159 characters the
                                                // same way: a 200-character name becomes Remove(159,
                                                // 41), keeping the first 159 characters and trimming
                                                // them, while shorter names pass through unchanged.
                                                if ((grandgrandChildNodes.InnerText).Length > 159)
                                                {
                                                    objInvoicesLists.ItemFullName.Add(grandgrandChildNodes.InnerText.Remove(159, grandgrandChildNodes.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    objInvoicesLists.ItemFullName.Add(grandgrandChildNodes.InnerText);
                                                }
                                            }

                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {
                                        objInvoicesLists.Desc.Add(grandChildNodes.InnerText);
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Convert.ToDecimal uses the invariant culture; text it
                                            // cannot read makes the entry null.
                                            objInvoicesLists.Quantity.Add(Convert.ToDecimal(grandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvoicesLists.Quantity.Add(null);
                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {

                                        objInvoicesLists.UOM.Add(grandChildNodes.InnerText);

                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvoicesLists.OverrideUOMFullName.Add(grandgrandChildNodes.InnerText);
                                            }

                                        }
                                    }

                                    // Rate follows the same rule as Quantity: invariant-culture
                                    // parsing, with null appended when the text cannot be read, so
                                    // the Rate list still gains one entry per line.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Rate.ToString()))
                                    {
                                        try
                                        {
                                            objInvoicesLists.Rate.Add(Convert.ToDecimal(grandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvoicesLists.Rate.Add(null);
                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                if ((grandgrandChildNodes.InnerText).Length > 159)
                                                {
                                                    objInvoicesLists.ClassRefFullName.Add(grandgrandChildNodes.InnerText.Remove(159, grandgrandChildNodes.InnerText.Length - 159).Trim());
                                                }
                                                else
                                                {
                                                    objInvoicesLists.ClassRefFullName.Add(grandgrandChildNodes.InnerText);
                                                }
                                            }

                                        }
                                    }

                                    // Amount is parsed the same way as Rate; a failed parse
                                    // appends null instead of throwing, unlike the header
                                    // decimals.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Amount.ToString()))
                                    {
                                        try
                                        {
                                            objInvoicesLists.Amount.Add(Convert.ToDecimal(grandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvoicesLists.Amount.Add(null);
                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvoicesLists.InventorySiteRefFullName.Add(grandgrandChildNodes.InnerText);
                                            }

                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        objInvoicesLists.SerialNumber.Add(grandChildNodes.InnerText);
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.LotNumber.ToString()))
                                    {
                                        objInvoicesLists.LotNumber.Add(grandChildNodes.InnerText);
                                    }
                                    // Line service dates use the region-based format like the
                                    // header dates, but are appended to the ServiceDate list, with
                                    // the raw text appended when parsing fails.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime dt = Convert.ToDateTime(grandChildNodes.InnerText);
                                            if (dataFormat == "United States")
                                            {
                                                var strodate = dt.ToString("MM/dd/yyyy");
                                                objInvoicesLists.ServiceDate.Add(strodate);
                                            }
                                            else {
                                                var strodate = dt.ToString("dd/MM/yyyy");
                                                objInvoicesLists.ServiceDate.Add(strodate);
                                            }
                                        }
                                        catch
                                        {
                                            objInvoicesLists.ServiceDate.Add(grandChildNodes.InnerText);
                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvoicesLists.SalesTaxCodeFullName.Add(grandgrandChildNodes.InnerText);
                                            }

                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Other1.ToString()))
                                    {
                                        objInvoicesLists.Other1.Add(grandChildNodes.InnerText);
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Other2.ToString()))
                                    {
                                        objInvoicesLists.Other2.Add(grandChildNodes.InnerText);
                                    }

                                    // flg is cleared before every child, so after the loop it is
                                    // true only when the line's last child was a DataExtRet; a
                                    // data extension earlier in the line is forgotten once another
                                    // child follows it.
                                    flg = false;
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // Line-level extension names and values get "|" plus this
                                        // line's TxnLineID appended, for example a name N on a
                                        // line with ID X becomes "N|X", so the entry can be
                                        // matched back to its line later. TxnLineID[k] is the ID
                                        // added for the k-th line of this invoice, which requires
                                        // each earlier line to have contributed its TxnLineID
                                        // entry.
                                        if (!string.IsNullOrEmpty(grandChildNodes.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            objInvoicesLists.DataExtName.Add(grandChildNodes.SelectSingleNode("./DataExtName").InnerText + "|" + objInvoicesLists.TxnLineID[k]);
                                            // A value is stored only when both name and value are
                                            // non-empty, so DataExtName can end up longer than
                                            // DataExtValue and the two lists are not
                                            // index-aligned.
                                            if (!string.IsNullOrEmpty(grandChildNodes.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                objInvoicesLists.DataExtValue.Add(grandChildNodes.SelectSingleNode("./DataExtValue").InnerText + "|" + objInvoicesLists.TxnLineID[k]);
                                            }
                                        }
                                        flg = true;
                                        m = m + 1;
                                    }

                                }

                                // m is advanced once per line: either here when the last child was
                                // not a data extension, or inside the loop for each DataExtRet
                                // seen.
                                if (!flg)
                                    m = m + 1;

                                // k moves to the next line only after all of this line's children
                                // are read, so every DataExtRet inside the line used the same
                                // index.
                                k = k + 1;

                            }


                            // A group line records its own values in the Group-prefixed lists and
                            // its nested InvoiceLineRet children in the GroupLine-prefixed lists,
                            // so the group lists gain one entry per group and the group-line lists
                            // gain one entry per nested line.
                            if (childNodes.Name.Equals(QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {

                                // As with ordinary lines, placeholders keep ItemGroupFullName,
                                // GroupDesc, GroupQuantity, GroupUOM and IsPrintItemsInGroup at
                                // one entry per group when the element is absent.
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.ItemGroupRef.ToString()) == null)
                                    objInvoicesLists.ItemGroupFullName.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                    objInvoicesLists.GroupDesc.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                    objInvoicesLists.GroupQuantity.Add(null);
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                    objInvoicesLists.GroupUOM.Add("");
                                if (childNodes.SelectSingleNode("./" + QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                    objInvoicesLists.IsPrintItemsInGroup.Add("");

                                // A fresh QBItemDetails instance is stored in the itemList field
                                // for every group processed.
                                itemList = new QBItemDetails();
                                // iGroupLineInvoiceRowLength counts the nested lines seen so far
                                // in this group and controls when checkGroupNullEntries runs;
                                // flagGroup marks that a data extension was met in this group;
                                // InvoiceLineCount counts the nested lines as well.
                                Int32 iGroupLineInvoiceRowLength = default(Int32);
                                Boolean flagGroup = false;
                                int InvoiceLineCount = 0;
                                foreach (XmlNode grandChildNodes in childNodes.ChildNodes)
                                {

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Group line IDs are cut to 36 characters and trimmed
                                        // exactly like ordinary line IDs.
                                        if ((grandChildNodes.InnerText).Length > 36)
                                        {
                                            objInvoicesLists.GroupTxnLineID.Add(grandChildNodes.InnerText.Remove(36, grandChildNodes.InnerText.Length - 36).Trim());
                                        }
                                        else
                                        {
                                            objInvoicesLists.GroupTxnLineID.Add(grandChildNodes.InnerText);
                                        }
                                    }

                                    // Unlike ordinary line item names, the group item name is
                                    // stored at full length with no 159-character cap.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                            {
                                                objInvoicesLists.ItemGroupFullName.Add(grandgrandChildNodes.InnerText);
                                            }

                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Desc.ToString()))
                                    {

                                        objInvoicesLists.GroupDesc.Add(grandChildNodes.InnerText);

                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            objInvoicesLists.GroupQuantity.Add(Convert.ToDecimal(grandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            objInvoicesLists.GroupQuantity.Add(null);
                                        }
                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                    {

                                        objInvoicesLists.GroupUOM.Add(grandChildNodes.InnerText);

                                    }

                                    if (grandChildNodes.Name.Equals(QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {

                                        objInvoicesLists.IsPrintItemsInGroup.Add(grandChildNodes.InnerText);

                                    }

                                    // Data extensions on the group itself are stored without the
                                    // "|" line-ID suffix used for ordinary lines, so they cannot
                                    // be told apart by line from their text alone.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(grandChildNodes.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            objInvoicesLists.DataExtName.Add(grandChildNodes.SelectSingleNode("./DataExtName").InnerText);
                                            if (!string.IsNullOrEmpty(grandChildNodes.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                objInvoicesLists.DataExtValue.Add(grandChildNodes.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                        }
                                        flagGroup = true;
                                        m = m + 1;
                                    }

                                    // Each nested InvoiceLineRet inside a group is one group line;
                                    // its values go to the GroupLine lists, with placeholders
                                    // added for absent elements so those lists stay aligned per
                                    // nested line.
                                    if (grandChildNodes.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                                    {
                                        // checkGroupNullEntries is called, with the record passed
                                        // by ref, for every nested line except the first in the
                                        // group, because the counter is still zero on the first
                                        // one and is incremented only after this test.
                                        if (iGroupLineInvoiceRowLength != 0)
                                        {
                                            checkGroupNullEntries(grandChildNodes, ref objInvoicesLists);
                                        }
                                        iGroupLineInvoiceRowLength++;

                                        // Group-line placeholders mirror those for ordinary lines,
                                        // including null for the decimal lists GroupLineQuantity,
                                        // GroupLineRate and GroupLineAmount and for LineOther1 and
                                        // LineOther2.
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                            objInvoicesLists.GroupLineItemFullName.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                            objInvoicesLists.GroupLineDesc.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                            objInvoicesLists.GroupLineQuantity.Add(null);
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                            objInvoicesLists.GroupLineUOM.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                            objInvoicesLists.GroupLineOverrideUOM.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                            objInvoicesLists.GroupLineRate.Add(null);
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                            objInvoicesLists.GroupLineClassRefFullName.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                            objInvoicesLists.GroupLineAmount.Add(null);
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                            objInvoicesLists.GroupLineServiceDate.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                            objInvoicesLists.GroupLineSalesTaxCodeFullName.Add("");
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                            objInvoicesLists.LineOther1.Add(null);
                                        if (grandChildNodes.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                            objInvoicesLists.LineOther2.Add(null);

                                        foreach (XmlNode grandgrandChildNodes in grandChildNodes.ChildNodes)
                                        {
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                // Nested line IDs keep the same 36-character cut and
                                                // trim as top-level line IDs.
                                                if ((grandgrandChildNodes.InnerText).Length > 36)
                                                {
                                                    objInvoicesLists.GroupLineTxnLineID.Add(grandgrandChildNodes.InnerText.Remove(36, grandgrandChildNodes.InnerText.Length - 36).Trim());
                                                }
                                                else
                                                {
                                                    objInvoicesLists.GroupLineTxnLineID.Add(grandgrandChildNodes.InnerText);
                                                }
                                            }

                                            // Group-line item names, like group item names, are
                                            // stored at full length, without the 159-character cap
                                            // applied to ordinary line item names.
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode grandgrandgrandChildNodes in grandgrandChildNodes.ChildNodes)
                                                {
                                                    if (grandgrandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        objInvoicesLists.GroupLineItemFullName.Add(grandgrandgrandChildNodes.InnerText);
                                                    }

                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Desc.ToString()))
                                            {
                                                objInvoicesLists.GroupLineDesc.Add(grandgrandChildNodes.InnerText);
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    objInvoicesLists.GroupLineQuantity.Add(Convert.ToDecimal(grandgrandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvoicesLists.GroupLineQuantity.Add(null);
                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                objInvoicesLists.GroupLineUOM.Add(grandgrandChildNodes.InnerText);
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode grandgrandgrandChildNodes in grandgrandChildNodes.ChildNodes)
                                                {
                                                    if (grandgrandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        objInvoicesLists.GroupLineOverrideUOM.Add(grandgrandgrandChildNodes.InnerText);
                                                    }

                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    objInvoicesLists.GroupLineRate.Add(Convert.ToDecimal(grandgrandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvoicesLists.GroupLineRate.Add(null);
                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode grandgrandgrandChildNodes in grandgrandChildNodes.ChildNodes)
                                                {
                                                    if (grandgrandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        objInvoicesLists.GroupLineClassRefFullName.Add(grandgrandgrandChildNodes.InnerText);
                                                    }

                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    objInvoicesLists.GroupLineAmount.Add(Convert.ToDecimal(grandgrandChildNodes.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    objInvoicesLists.GroupLineAmount.Add(null);
                                                }
                                            }

                                            // Group-line service dates are re-formatted by region
                                            // like every other date here, keeping the raw text
                                            // when parsing fails.
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime dt = Convert.ToDateTime(grandgrandChildNodes.InnerText);
                                                    if (dataFormat == "United States")
                                                    {
                                                        var strodate = dt.ToString("MM/dd/yyyy");
                                                        objInvoicesLists.GroupLineServiceDate.Add(strodate);
                                                    }
                                                    else
                                                    {
                                                        var strodate = dt.ToString("dd/MM/yyyy");
                                                        objInvoicesLists.GroupLineServiceDate.Add(strodate);
                                                    }
                                                }
                                                catch
                                                {
                                                    objInvoicesLists.GroupLineServiceDate.Add(grandgrandChildNodes.InnerText);
                                                }
                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode grandgrandgrandChildNodes in grandgrandChildNodes.ChildNodes)
                                                {
                                                    if (grandgrandgrandChildNodes.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        objInvoicesLists.GroupLineSalesTaxCodeFullName.Add(grandgrandgrandChildNodes.InnerText);
                                                    }

                                                }
                                            }


                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Other1.ToString()))
                                            {

                                                objInvoicesLists.LineOther1.Add(grandgrandChildNodes.InnerText);

                                            }

                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.Other2.ToString()))
                                            {

                                                objInvoicesLists.LineOther2.Add(grandgrandChildNodes.InnerText);

                                            }

                                            // Extensions on a nested line are stored without a
                                            // line-ID suffix. flagGroup is set only when the name
                                            // is non-empty, whereas m advances for every
                                            // DataExtRet met, empty name or not.
                                            if (grandgrandChildNodes.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(grandgrandChildNodes.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    objInvoicesLists.DataExtName.Add(grandgrandChildNodes.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(grandgrandChildNodes.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        objInvoicesLists.DataExtValue.Add(grandgrandChildNodes.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                    flagGroup = true;
                                                }
                                                m = m + 1;
                                            }


                                        }
                                        // InvoiceLineCount rises once per nested line after all of
                                        // that line's children are read.
                                        InvoiceLineCount++;
                                    }
                                    // flagGroup is never reset within a group, so m advances for
                                    // each group child until the first data extension is met and
                                    // not after it.
                                    if (!flagGroup)
                                        m = m + 1;

                                }
                                // l rises once per group element of this invoice, after all of its
                                // children are read.
                                l = l + 1;
                            }


                            // Header-level data extensions on the invoice itself are stored
                            // without any suffix, sharing the DataExtName and DataExtValue lists
                            // with the line and group extensions in the order they are met.
                            if (childNodes.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    objInvoicesLists.DataExtName.Add(childNodes.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childNodes.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        objInvoicesLists.DataExtValue.Add(childNodes.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                m = m + 1;
                            }
                        }
                        // The record is added only after all of the invoice's children are read,
                        // so a cancellation seen before the next invoice never leaves a
                        // half-filled record in the collection.
                        this.Add(objInvoicesLists);
                    }
                    else
                    {
                        // Returning null here stops at once without clearing the document;
                        // invoices already added remain in this collection even though the caller
                        // receives null.
                        return null;
                    }
                }
                // RemoveAll empties the parsed document once every invoice has been read.
                outputXMLDoc.RemoveAll();
            }
            // The return value is this collection itself, not a copy, so it also holds any records
            // added by earlier calls.
            return this;
        }
    }
}
