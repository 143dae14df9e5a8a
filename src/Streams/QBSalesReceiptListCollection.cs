/*
 * Turns the XML that QBCommonUtilities returns for a SalesReceiptQueryRq into SalesReceiptList
 * objects held in this collection. Each PopulateSalesReceiptList,
 * PopulateSalesReceiptListEntityFilter and ModifiedPopulateSalesReceiptList overload fetches that
 * XML with its own filter arguments, hands it to GetSalesReceiptValuesFromXML and returns this
 * same instance, so repeated calls on one instance accumulate receipts. The parser stores header
 * values as single fields and stores lines, groups and group lines in parallel lists.
 * checkNullEntries, checkGroupLineNullEntries and checkGroupNullEntries pad those lists with nulls
 * so that one index can describe one row. Parsing checks the importer form's background worker for
 * cancellation before each receipt, and the raw XML of the last non-empty fetch is kept for
 * GetXmlFileData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using TransactionImporter;

namespace Streams
{
    /// <summary>
    /// A collection of parsed sales receipts. Each element is one SalesReceiptRet: its header
    /// values sit in scalar properties, and its lines, groups and group lines sit in index-aligned
    /// lists on the same object. Nothing in this class clears the collection, so every populate
    /// call appends to whatever an earlier call already loaded.
    /// </summary>
    public class QBSalesReceiptListCollection : Collection<SalesReceiptList>
    {
        #region DataMembers
        /// <summary>
        /// Holds the raw XML string most recently loaded by GetSalesReceiptValuesFromXML or
        /// PopulateSalesReceiptTxnIdAndGroupTxnIdInSequence. GetXmlFileData returns it. It stays
        /// empty until one of those methods receives a non-empty response, and an empty response
        /// leaves the previous value in place.
        /// </summary>
        private string XmlFileData = string.Empty;
        private QBItemDetails itemList;
        private int i = 0;
        #endregion
        /// <summary> 
        /// Fetch the Sales Receipt Detail and 
        /// add them to the A/R Sales Receipt List Object 
        /// </summary>
        /// <param name="SalesReceiptXmlList"></param>
        public void GetSalesReceiptValuesFromXML(string SalesReceiptXmlList)
        {
            // Reaches the worker through the open form named TransactionImporter, so this method
            // must run while that form is open. Application.OpenForms returns null for a name it
            // cannot find, and the cast and member access would then fail before any XML is read.
            // The worker is only polled for CancellationPending; this code never reports progress
            // through it.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            SalesReceiptList salesReceiptList;
            XmlDocument xmldoc = new XmlDocument();
            string currentRegionName = string.Empty;

            // Read once per call and reused for every date field below. The comparison is against
            // the display name of the current region, so the month-first branch is taken only when
            // that name is exactly "United States".
            currentRegionName = RegionInfo.CurrentRegion.DisplayName;
            // Only the empty string skips parsing, which leaves the collection and XmlFileData
            // unchanged. A null string passes this test and goes on to LoadXml.
            if (SalesReceiptXmlList != string.Empty)
            {
                xmldoc.LoadXml(SalesReceiptXmlList);
                // Saved only after LoadXml succeeds, so malformed XML throws before XmlFileData is
                // overwritten.
                this.XmlFileData = SalesReceiptXmlList;
                // GetElementsByTagName matches SalesReceiptRet elements at any depth and yields
                // them in document order, which gives the order in which receipts are added to the
                // collection.
                foreach (XmlNode xmlnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptRet.ToString()))
                {
                    // Cancellation is checked once per receipt, never partway through one. After
                    // cancellation the loop still visits the remaining receipts but adds none of
                    // them, and the receipts already added stay in the collection.
                    if (backgroundWorkerQBItemLoader.CancellationPending != true)
                    {
                        // txnLineIndex counts the plain SalesReceiptLineRet children seen so far
                        // in this receipt. It starts at zero for each receipt and is used below as
                        // an index into TxnLineID. groupLineCount is reset here as well.
                        int txnLineIndex = 0;
                        int groupLineCount = 0;
                        // A fresh object per SalesReceiptRet, so no list or field carries over
                        // from one receipt to the next.
                        salesReceiptList = new SalesReceiptList();
                        // Only the receipt's direct children are visited. Each if below tests the
                        // element name on its own, so an element with an unlisted name is skipped.
                        // If a single-valued header element appears twice, the later value
                        // overwrites the earlier one.
                        foreach (XmlNode childNode in xmlnode.ChildNodes)
                        {
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnID.ToString()))
                            {
                                salesReceiptList.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnNumber.ToString()))
                            {
                                salesReceiptList.TxnNumber = childNode.InnerText;
                            }
                            // CustomerRef is the only reference here whose ListID is captured as
                            // well as its FullName. The other references keep only FullName.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.CustomerRef.ToString()))
                            {
                                foreach (XmlNode customerChildNode in childNode.ChildNodes)
                                {
                                    if (customerChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ListID.ToString()))
                                    {
                                        salesReceiptList.CustomerListID = customerChildNode.InnerText;
                                    }
                                    if (customerChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.CustomerRefFullName = customerChildNode.InnerText;
                                    }
                                }
                            }
                            // This match sees only direct children of the receipt, so it sets the
                            // header class. A ClassRef inside a line is read by the line loop
                            // further down into LineClassRefFullName.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ClassRef.ToString()))
                            {
                                foreach (XmlNode classChildNode in childNode.ChildNodes)
                                {
                                    if (classChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.ClassRefFullName = classChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TemplateRef.ToString()))
                            {
                                foreach (XmlNode templateChildNode in childNode.ChildNodes)
                                {
                                    if (templateChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.TemplateRefFullName = templateChildNode.InnerText;
                                    }
                                }
                            }
                            // Convert.ToDateTime parses with the current culture. The result is
                            // then rewritten in a fixed pattern that depends on the region test
                            // above. If parsing throws, the catch keeps the text exactly as
                            // received, so TxnDate may hold either a reformatted or an untouched
                            // string.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnDate.ToString()))
                            {
                                try
                                {
                                    DateTime txnDate = Convert.ToDateTime(childNode.InnerText);
                                    // Example: a date in the fourth day of the third month comes
                                    // out as 03/04 followed by the year in this branch, and as
                                    // 04/03 followed by the year in the else branch.
                                    if (currentRegionName == "United States")
                                    {
                                        salesReceiptList.TxnDate = txnDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        salesReceiptList.TxnDate = txnDate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    salesReceiptList.TxnDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.RefNumber.ToString()))
                            {
                                salesReceiptList.RefNumber = childNode.InnerText;
                            }
                            // BillAddress and ShipAddress use the same child names, Addr1 to
                            // Addr5, City, State, PostalCode and Country. Which set of properties
                            // is filled depends only on the parent element: this block writes the
                            // unprefixed fields, and the next block writes the Ship-prefixed ones.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.BillAddress.ToString()))
                            {
                                foreach (XmlNode addressChildNode in childNode.ChildNodes)
                                {
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr1.ToString()))
                                    {
                                        salesReceiptList.Addr1 = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr2.ToString()))
                                    {
                                        salesReceiptList.Addr2 = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr3.ToString()))
                                    {
                                        salesReceiptList.Addr3 = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr4.ToString()))
                                    {
                                        salesReceiptList.Addr4 = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr5.ToString()))
                                    {
                                        salesReceiptList.Addr5 = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.City.ToString()))
                                    {
                                        salesReceiptList.City = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.State.ToString()))
                                    {
                                        salesReceiptList.State = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.PostalCode.ToString()))
                                    {
                                        salesReceiptList.PostalCode = addressChildNode.InnerText;
                                    }
                                    if (addressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Country.ToString()))
                                    {
                                        salesReceiptList.Country = addressChildNode.InnerText;
                                    }
                                }
                            }
                            // A mirror of the bill address block that targets the Ship-prefixed
                            // properties. A child that is missing leaves its property at whatever
                            // SalesReceiptList gives it by default.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ShipAddress.ToString()))
                            {
                                foreach (XmlNode shipAddressChildNode in childNode.ChildNodes)
                                {
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr1.ToString()))
                                    {
                                        salesReceiptList.ShipAddr1 = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr2.ToString()))
                                    {
                                        salesReceiptList.ShipAddr2 = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr3.ToString()))
                                    {
                                        salesReceiptList.ShipAddr3 = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr4.ToString()))
                                    {
                                        salesReceiptList.ShipAddr4 = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Addr5.ToString()))
                                    {
                                        salesReceiptList.ShipAddr5 = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.City.ToString()))
                                    {
                                        salesReceiptList.ShipCity = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.State.ToString()))
                                    {
                                        salesReceiptList.ShipState = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.PostalCode.ToString()))
                                    {
                                        salesReceiptList.ShipPostalCode = shipAddressChildNode.InnerText;
                                    }
                                    if (shipAddressChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Country.ToString()))
                                    {
                                        salesReceiptList.ShipCountry = shipAddressChildNode.InnerText;
                                    }
                                }
                            }
                            // IsPending is stored as the raw text, for example "true" or "false",
                            // not as a bool. IsToBePrinted, IsToBeEmailed and IsTaxIncluded below
                            // are stored the same way.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.IsPending.ToString()))
                            {
                                salesReceiptList.IsPending = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.CheckNumber.ToString()))
                            {
                                salesReceiptList.CheckNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.PaymentMethodRef.ToString()))
                            {
                                foreach (XmlNode paymentMethodChildNode in childNode.ChildNodes)
                                {
                                    if (paymentMethodChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.PaymentMethodRefFullName = paymentMethodChildNode.InnerText;
                                    }
                                }
                            }
                            // Handled the same way as TxnDate: reformatted by region when it
                            // parses, and kept verbatim when it does not.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DueDate.ToString()))
                            {
                                try
                                {
                                    DateTime dueDate = Convert.ToDateTime(childNode.InnerText);
                                    if (currentRegionName == "United States")
                                    {
                                        salesReceiptList.DueDate = dueDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        salesReceiptList.DueDate = dueDate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    salesReceiptList.DueDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesRepRef.ToString()))
                            {
                                foreach (XmlNode salesRepRefreChildNode in childNode.ChildNodes)
                                {
                                    if (salesRepRefreChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.SalesRepRefFullName = salesRepRefreChildNode.InnerText;
                                    }
                                }
                            }
                            // ShipDate follows the same parse, reformat or fall back pattern as
                            // TxnDate and DueDate.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ShipDate.ToString()))
                            {
                                try
                                {
                                    DateTime shipDate = Convert.ToDateTime(childNode.InnerText);
                                    if (currentRegionName == "United States")
                                    {
                                        salesReceiptList.ShipDate = shipDate.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {
                                        salesReceiptList.ShipDate = shipDate.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    salesReceiptList.ShipDate = childNode.InnerText;
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ShipMethodRef.ToString()))
                            {
                                foreach (XmlNode shipMethodChildNode in childNode.ChildNodes)
                                {
                                    if (shipMethodChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.ShipMethodRefFullName = shipMethodChildNode.InnerText;
                                    }
                                }
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FOB.ToString()))
                            {
                                salesReceiptList.FOB = childNode.InnerText;
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode itemSalesRefChildNode in childNode.ChildNodes)
                                {
                                    if (itemSalesRefChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.ItemSalesTaxFullName = itemSalesRefChildNode.InnerText;
                                    }
                                }
                            }

                            // The percentage stays text. TotalAmount below is converted to
                            // decimal.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesTaxPercentage.ToString()))
                            {
                                salesReceiptList.SalesTaxPercentage = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TotalAmount.ToString()))
                            {
                                // Parsed with the invariant culture, so the decimal separator must
                                // be a period: "150.25" becomes 150.25. This conversion has no try
                                // block, unlike the line amounts, so text that fails to parse
                                // raises out of the method and the receipt is not added.
                                salesReceiptList.TotalAmount = Convert.ToDecimal(childNode.InnerText, CultureInfo.InvariantCulture);
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.CurrencyRef.ToString()))
                            {
                                foreach (XmlNode curChildNode in childNode.ChildNodes)
                                {
                                    if (curChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.CurrencyFullName = curChildNode.InnerText;
                                    }
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Memo.ToString()))
                            {
                                salesReceiptList.Memo = childNode.InnerText;
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.CustomerMsgRef.ToString()))
                            {
                                foreach (XmlNode customerMsgChildNode in childNode.ChildNodes)
                                {
                                    if (customerMsgChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.CustomerMsgFullName = customerMsgChildNode.InnerText;
                                    }
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.IsToBePrinted.ToString()))
                            {
                                salesReceiptList.IsToBePrinted = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.IsToBeEmailed.ToString()))
                            {
                                salesReceiptList.IsToBeEmailed = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.IsTaxIncluded.ToString()))
                            {
                                salesReceiptList.IsTaxIncluded = childNode.InnerText;
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                foreach (XmlNode customerSalesChildNode in childNode.ChildNodes)
                                {
                                    if (customerSalesChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.CustomerSalesTaxFullName = customerSalesChildNode.InnerText;
                                    }
                                }
                            }

                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DepositToAccountRef.ToString()))
                            {
                                foreach (XmlNode depositToAccRefChildNode in childNode.ChildNodes)
                                {
                                    if (depositToAccRefChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                    {
                                        salesReceiptList.DepositToAccountFullName = depositToAccRefChildNode.InnerText;
                                    }
                                }
                            }

                            // The header-level Other value is a single string. Other1 and Other2
                            // inside lines go into per-line lists instead.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Other.ToString()))
                            {
                                salesReceiptList.Other = childNode.InnerText;
                            }

                            #region SalesReceiptLineRet
                            // Each plain line adds one row across the per-line lists: TxnLineID,
                            // ItemFullName, Desc, Quantity, UOM, Rate, Amount and the rest. Rows
                            // line up across lists by index, provided each field appears at most
                            // once in a line and each reference element carries a FullName child.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptLineRet.ToString()))
                            {
                                // Runs before the children are read, so a field missing from this
                                // line gets its null at the same index where a present field would
                                // have been appended. Example: a line with ItemRef but no Desc
                                // adds the item name to ItemFullName and a null to Desc, and both
                                // lists grow by one.
                                checkNullEntries(childNode, ref salesReceiptList);
                                foreach (XmlNode receiptChildNode in childNode.ChildNodes)
                                {
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()))
                                    {
                                        // TxnLineID values longer than 36 characters keep only
                                        // their first 36 characters, and only that shortened form
                                        // is trimmed. A 40-character id loses its last 4
                                        // characters, while an id of 36 characters or fewer is
                                        // stored exactly as read.
                                        if (receiptChildNode.InnerText.Length > 36)
                                        {
                                            salesReceiptList.TxnLineID.Add(receiptChildNode.InnerText.Remove(36, (receiptChildNode.InnerText.Length - 36)).Trim());
                                        }
                                        else
                                        {
                                            salesReceiptList.TxnLineID.Add(receiptChildNode.InnerText);
                                        }
                                    }

                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ItemRef.ToString()))
                                    {
                                        foreach (XmlNode itemChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (itemChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                // Item full names are capped at 209 characters in
                                                // the same way: the part after the cap is dropped,
                                                // then the remainder is trimmed. Shorter names are
                                                // stored untrimmed.
                                                if (itemChildNode.InnerText.Length > 209)
                                                {
                                                    salesReceiptList.ItemFullName.Add(itemChildNode.InnerText.Remove(209, (itemChildNode.InnerText.Length - 209)).Trim());
                                                }
                                                else
                                                {
                                                    salesReceiptList.ItemFullName.Add(itemChildNode.InnerText);
                                                }
                                            }
                                        }
                                    }

                                    // Desc, UnitOfMeasure, SerialNumber, LotNumber, Other1 and
                                    // Other2 are copied as raw inner text, with no length cap and
                                    // no trimming.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()))
                                    {
                                        salesReceiptList.Desc.Add(receiptChildNode.InnerText);
                                    }
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()))
                                    {
                                        // If the quantity cannot be parsed, null is added, so
                                        // this list keeps one entry per line like the other
                                        // per-line lists.
                                        try
                                        {
                                            salesReceiptList.Quantity.Add(Convert.ToDecimal(receiptChildNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception ex)
                                        {
                                            salesReceiptList.Quantity.Add(null);
                                        }
                                    }
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.UnitOfMeasure.ToString()))
                                    {
                                        salesReceiptList.UOM.Add(receiptChildNode.InnerText);
                                    }
                                    // Only the FullName of the override unit-of-measure set is
                                    // kept. Other children of the reference are ignored.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode overrideChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (overrideChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                salesReceiptList.OverrideUOMFullName.Add(overrideChildNode.InnerText);
                                            }
                                        }
                                    }
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Rate.ToString()))
                                    {
                                        // An unparseable rate adds null, the same as for
                                        // quantity.
                                        try
                                        {
                                            salesReceiptList.Rate.Add(Convert.ToDecimal(receiptChildNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception ex)
                                        {
                                            salesReceiptList.Rate.Add(null);
                                        }
                                    }
                                    // A ClassRef matched here belongs to the current line and goes
                                    // to LineClassRefFullName, separate from the header
                                    // ClassRefFullName set in the receipt-level loop.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ClassRef.ToString()))
                                    {
                                        foreach (XmlNode classChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (classChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                salesReceiptList.LineClassRefFullName.Add(classChildNode.InnerText);
                                            }
                                        }
                                    }
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Amount.ToString()))
                                    {
                                        // An unparseable amount adds null, the same as for
                                        // quantity.
                                        try
                                        {
                                            salesReceiptList.Amount.Add(Convert.ToDecimal(receiptChildNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception ex)
                                        {
                                            salesReceiptList.Amount.Add(null);
                                        }
                                    }

                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.InventorySiteRef.ToString()))
                                    {
                                        foreach (XmlNode inventoryChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (inventoryChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                salesReceiptList.InventorySiteRefFullName.Add(inventoryChildNode.InnerText);
                                            }
                                        }
                                    }

                                    // The FullName match in this block uses the name from the
                                    // invoices-list enum. Each match is appended to
                                    // InventorySiteLocationRef.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.InventorySiteLocationRef.ToString()))
                                    {
                                        foreach (XmlNode xeChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (xeChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                salesReceiptList.InventorySiteLocationRef.Add(xeChildNode.InnerText);
                                            }
                                        }
                                    }

                                    // SerialNumber and LotNumber are shared with group lines,
                                    // which append to these same lists further down. Both kinds of
                                    // line therefore interleave here in document order.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SerialNumber.ToString()))
                                    {
                                        salesReceiptList.SerialNumber.Add(receiptChildNode.InnerText);
                                    }

                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.LotNumber.ToString()))
                                    {
                                        salesReceiptList.LotNumber.Add(receiptChildNode.InnerText);
                                    }
                                    // Per-line service dates use the same region-based
                                    // reformatting as the header dates. Text that fails to parse
                                    // is stored as received, so this list may mix reformatted and
                                    // raw strings.
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ServiceDate.ToString()))
                                    {
                                        try
                                        {
                                            DateTime serviceDate = Convert.ToDateTime(receiptChildNode.InnerText);
                                            if (currentRegionName == "United States")
                                            {
                                                salesReceiptList.ServiceDate.Add(serviceDate.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {
                                                salesReceiptList.ServiceDate.Add(serviceDate.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            salesReceiptList.ServiceDate.Add(receiptChildNode.InnerText);
                                        }
                                    }
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesTaxCodeRef.ToString()))
                                    {
                                        foreach (XmlNode salesTaxChildNode in receiptChildNode.ChildNodes)
                                        {
                                            if (salesTaxChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                salesReceiptList.SalesTaxCodeFullName.Add(salesTaxChildNode.InnerText);
                                            }
                                        }
                                    }

                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Other1.ToString()))
                                    {
                                        salesReceiptList.Other1.Add(receiptChildNode.InnerText);
                                    }

                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Other2.ToString()))
                                    {
                                        salesReceiptList.Other2.Add(receiptChildNode.InnerText);
                                    }

                                    // Custom field on a plain line. The stored name and value have
                                    // "|" and the line's TxnLineID appended so that later code can
                                    // tell which line they came from. Example: name "Color" on a
                                    // line whose id is L1 is stored as "Color|L1".
                                    if(receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()))
                                    {
                                        // Needs both a DataExtName and a DataExtValue child,
                                        // because SelectSingleNode returns null when no child
                                        // matches and InnerText is then read from that null. An
                                        // empty name adds nothing to either list. A value is added
                                        // only when both the name and the value are non-empty.
                                        if(!string.IsNullOrEmpty(receiptChildNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // txnLineIndex still points at the current line here,
                                            // because it is incremented only after this line's
                                            // children are done. With TxnLineID = ["L1", "L2"],
                                            // the second line uses index 1 and gets the suffix
                                            // "L2". A line with no TxnLineID contributes a null
                                            // via checkNullEntries, which keeps the indices in
                                            // step, and its suffix becomes an empty string.
                                            salesReceiptList.DataExtName.Add(receiptChildNode.SelectSingleNode("./DataExtName").InnerText + "|" +salesReceiptList.TxnLineID[txnLineIndex]);
                                            if(!string.IsNullOrEmpty(receiptChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                salesReceiptList.DataExtValue.Add(receiptChildNode.SelectSingleNode("./DataExtValue").InnerText + "|" + salesReceiptList.TxnLineID[txnLineIndex]);
                                            }
                                        }
                                        i++;
                                    }
                                }
                                // Incremented once per plain line after all its children are read,
                                // so the next line's DataExtRet looks up the next TxnLineID entry.
                                txnLineIndex++;
                            }
                            #endregion
                            #region SalesReceiptLineGroupRet
                            // A group line carries its own values (GroupTxnLineID,
                            // ItemGroupFullName, GroupDesc, GroupQuantity, IsPrintItemsInGroup)
                            // and nested SalesReceiptLineRet children, whose values go to the
                            // GroupLine* lists.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptLineGroupRet.ToString()))
                            {
                                int grLineCount = 0;
                                // groupCount counts the nested lines seen so far in this group and
                                // decides whether checkGroupNullEntries pads the group-level
                                // lists. groupTxnLineIdValue holds this group's id for its custom
                                // fields and stays empty until a TxnLineID child has been read.
                                int groupCount = 0;
                                string groupTxnLineIdValue = string.Empty;
                                foreach (XmlNode lineGroupChildNode in childNode.ChildNodes)
                                {
                                    if (lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()))
                                    {
                                        if (lineGroupChildNode.InnerText.Length > 36)
                                        {
                                            salesReceiptList.GroupTxnLineID.Add(lineGroupChildNode.InnerText.Remove(36, (lineGroupChildNode.InnerText.Length - 36)).Trim());
                                        }
                                        else
                                        {
                                            salesReceiptList.GroupTxnLineID.Add(lineGroupChildNode.InnerText);
                                        }
                                        // Takes the entry just added, which is the possibly
                                        // truncated id, so the DataExtRet suffix matches what is
                                        // stored in GroupTxnLineID.
                                        groupTxnLineIdValue = salesReceiptList.GroupTxnLineID[salesReceiptList.GroupTxnLineID.Count - 1];
                                    }

                                    if (lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ItemGroupRef.ToString()))
                                    {
                                        foreach (XmlNode itemGroupChildNode in lineGroupChildNode.ChildNodes)
                                        {
                                            if (itemGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                            {
                                                salesReceiptList.ItemGroupFullName.Add(itemGroupChildNode.InnerText);
                                            }
                                        }
                                    }
                                    // Group-level Desc and Quantity go to GroupDesc and
                                    // GroupQuantity, separate from the Desc and Quantity lists of
                                    // plain lines.
                                    if (lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()))
                                    {
                                        salesReceiptList.GroupDesc.Add(lineGroupChildNode.InnerText);
                                    }

                                    // A quantity that fails to parse adds null, as it does for
                                    // plain lines. A group without a Quantity child adds nothing
                                    // here, because checkGroupNullEntries runs only for the second
                                    // and later nested lines and never for the group's own missing
                                    // fields.
                                    if (lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            salesReceiptList.GroupQuantity.Add(Convert.ToDecimal(lineGroupChildNode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch (Exception ex)
                                        {
                                            salesReceiptList.GroupQuantity.Add(null);
                                        }
                                    }
                                    if (lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.IsPrintItemsInGroup.ToString()))
                                    {
                                        salesReceiptList.IsPrintItemsInGroup.Add(lineGroupChildNode.InnerText);
                                    }
                                    // Custom field on the group itself. It is suffixed with "|"
                                    // and the group's id. If this DataExtRet comes before the
                                    // group's TxnLineID in the XML, the suffix is empty and the
                                    // stored name ends in "|".
                                    if(lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()))
                                    {
                                        if (!string.IsNullOrEmpty(lineGroupChildNode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // The suffix comes from the group's own id as read
                                            // from its TxnLineID child.
                                            salesReceiptList.DataExtName.Add(lineGroupChildNode.SelectSingleNode("./DataExtName").InnerText + "|" + groupTxnLineIdValue);
                                            if (!string.IsNullOrEmpty(lineGroupChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                salesReceiptList.DataExtValue.Add(lineGroupChildNode.SelectSingleNode("./DataExtValue").InnerText + "|" + groupTxnLineIdValue);
                                            }
                                        }
                                        i++;
                                    }

                                    #region SalesReceiptGroupLineRet
                                    // Each nested line adds one row to the GroupLine* lists. It
                                    // may also add a padding row to the group-level lists so that
                                    // those lists stay as long as the group-line lists.
                                    if(lineGroupChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptLineRet.ToString()))
                                    {
                                        // The first nested line shares a row with the group's own
                                        // values. Each later line pads the group-level lists with
                                        // nulls. Example: group G with lines A, B, C, with G's
                                        // fields first, gives GroupTxnLineID = [G, null, null] and
                                        // GroupLineTxnLineID = [A, B, C].
                                        if(groupCount !=0)
                                        {
                                            checkGroupNullEntries(lineGroupChildNode,ref salesReceiptList);
                                        }
                                        groupCount++;
                                        // Runs before this line's children are read, for the same
                                        // reason as checkNullEntries: a missing field gets its
                                        // null at the index a present field would take.
                                        checkGroupLineNullEntries(lineGroupChildNode, ref salesReceiptList);
                                        foreach(XmlNode groupLineChildNode in lineGroupChildNode.ChildNodes)
                                        {
                                            // Group-line ids are cut to 36 characters and item
                                            // names to 209 characters with the same rules as plain
                                            // lines.
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()))
                                            {
                                                if(groupLineChildNode.InnerText.Length>36)
                                                {
                                                    salesReceiptList.GroupLineTxnLineID.Add(groupLineChildNode.InnerText.Remove(36, (groupLineChildNode.InnerText.Length - 36)).Trim());
                                                }
                                                else
                                                {
                                                    salesReceiptList.GroupLineTxnLineID.Add(groupLineChildNode.InnerText);
                                                }
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ItemRef.ToString()))
                                            {
                                                foreach(XmlNode itemChildNode in groupLineChildNode.ChildNodes)
                                                {
                                                    if(itemChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                                    {
                                                        if(itemChildNode.InnerText.Length>209)
                                                        {
                                                            salesReceiptList.GroupLineItemFullName.Add(itemChildNode.InnerText.Remove(209, (itemChildNode.InnerText.Length - 209)).Trim());
                                                        }
                                                        else
                                                        {
                                                            salesReceiptList.GroupLineItemFullName.Add(itemChildNode.InnerText);
                                                        }
                                                    }
                                                }
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()))
                                            {
                                                salesReceiptList.GroupLineDesc.Add(groupLineChildNode.InnerText);
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    // An unparseable group line quantity adds null,
                                                    // the same as for plain lines.
                                                    salesReceiptList.GroupLineQuantity.Add(Convert.ToDecimal(groupLineChildNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch(Exception ex)
                                                {
                                                    salesReceiptList.GroupLineQuantity.Add(null);
                                                }
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.UnitOfMeasure.ToString()))
                                            {
                                                salesReceiptList.GroupLineUOM.Add(groupLineChildNode.InnerText);
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach(XmlNode overrideChildNode in groupLineChildNode.ChildNodes)
                                                {
                                                    if(overrideChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                                    {
                                                        salesReceiptList.GroupLineOverrideUOM.Add(overrideChildNode.InnerText);
                                                    }
                                                }
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    salesReceiptList.GroupLineRate.Add(Convert.ToDecimal(groupLineChildNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch (Exception ex)
                                                {
                                                    salesReceiptList.GroupLineRate.Add(null);
                                                }
                                            }
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    salesReceiptList.GroupLineAmount.Add(Convert.ToDecimal(groupLineChildNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch(Exception ex)
                                                {
                                                    salesReceiptList.GroupLineAmount.Add(null);
                                                }
                                            }
                                            // Same region-based reformatting of the service date
                                            // as for plain lines, with the raw text kept when
                                            // parsing fails.
                                            if(groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime serviceDate = Convert.ToDateTime(groupLineChildNode.InnerText);
                                                    if (currentRegionName == "United States")
                                                    {
                                                        salesReceiptList.GroupLineServiceDate.Add(serviceDate.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        salesReceiptList.GroupLineServiceDate.Add(serviceDate.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    salesReceiptList.GroupLineServiceDate.Add(groupLineChildNode.InnerText);
                                                }
                                                
                                            }
                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode salesTaxChildNode in groupLineChildNode.ChildNodes)
                                                {
                                                    if (salesTaxChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.FullName.ToString()))
                                                    {
                                                        salesReceiptList.GroupLineSalesTaxCodeFullName.Add(salesTaxChildNode.InnerText);
                                                    }
                                                }
                                            }

                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Other1.ToString()))
                                            {
                                                salesReceiptList.GroupLineOther1.Add(groupLineChildNode.InnerText);
                                            }

                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.Other2.ToString()))
                                            {
                                                salesReceiptList.GroupLineOther2.Add(groupLineChildNode.InnerText);
                                            }

                                            // These writes go into the same SerialNumber and
                                            // LotNumber lists as plain lines, not into
                                            // GroupLine-prefixed lists.
                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SerialNumber.ToString()))
                                            {
                                                salesReceiptList.SerialNumber.Add(groupLineChildNode.InnerText);
                                            }
                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.LotNumber.ToString()))
                                            {
                                                salesReceiptList.LotNumber.Add(groupLineChildNode.InnerText);
                                            }
                                            // Custom fields on a group line go into the same
                                            // DataExtName and DataExtValue lists, but with no "|"
                                            // id suffix, unlike those of plain lines and of the
                                            // group itself. The same DataExtName and DataExtValue
                                            // children are required here.
                                            if (groupLineChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(groupLineChildNode.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    salesReceiptList.DataExtName.Add(groupLineChildNode.SelectSingleNode("./DataExtName").InnerText);
                                                    if (!string.IsNullOrEmpty(groupLineChildNode.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        salesReceiptList.DataExtValue.Add(groupLineChildNode.SelectSingleNode("./DataExtValue").InnerText);
                                                    }
                                                }
                                                i++;
                                            }
                                        }
                                        // grLineCount and groupLineCount are incremented but
                                        // nothing in this method reads them.
                                        grLineCount++;
                                    }
                                    #endregion
                                }
                                groupLineCount++;
                            }
                            #endregion
                            // Custom fields on the receipt header are also stored without an id
                            // suffix. Like the other DataExtRet blocks, this one requires
                            // DataExtName and DataExtValue children.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()))
                            {
                                if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    salesReceiptList.DataExtName.Add(childNode.SelectSingleNode("./DataExtName").InnerText);
                                    if (!string.IsNullOrEmpty(childNode.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        salesReceiptList.DataExtValue.Add(childNode.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                }
                                i++;
                            }
                        }
                        // Added only after every child of the receipt has been read, so the
                        // collection never holds a half-filled receipt.
                        this.Add(salesReceiptList);
                    }
                }
                // Releases the parsed document's nodes once all receipts are processed. The raw
                // text remains available through XmlFileData.
                xmldoc.RemoveAll();
            }
        }
        /// <summary>
        /// Appends one null to each group-level list and to DataExtName and DataExtValue, without
        /// looking at the node. It is called for every nested line after the first, so that
        /// group-level rows stay level with group-line rows.
        /// </summary>
        private void checkGroupNullEntries(XmlNode childNode, ref SalesReceiptList salesReceiptList)
        {
            salesReceiptList.GroupTxnLineID.Add(null);
            salesReceiptList.ItemGroupFullName.Add(null);
            salesReceiptList.GroupDesc.Add(null);
            salesReceiptList.GroupQuantity.Add(null);
            salesReceiptList.IsPrintItemsInGroup.Add(null);
            salesReceiptList.DataExtName.Add(null);
            salesReceiptList.DataExtValue.Add(null);
        }
        /// <summary>
        /// Adds a null to a GroupLine* list, and to the shared SerialNumber, LotNumber and DataExt
        /// lists, for each field this group line lacks. The read loop adds the fields that are
        /// present, so together the two give one entry per field for each line. Nothing is added
        /// for ClassRef or the inventory-site references here, because group lines do not collect
        /// those.
        /// </summary>
        private void checkGroupLineNullEntries(XmlNode childNode,ref SalesReceiptList salesReceiptList)
        {
            // The "./" path checks only direct children, so an element of the same name nested
            // deeper does not count as present.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()) == null)
            {
                salesReceiptList.GroupLineTxnLineID.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ItemRef.ToString()) == null)
            {
                salesReceiptList.GroupLineItemFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()) == null)
            {
                salesReceiptList.GroupLineDesc.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()) == null)
            {
                salesReceiptList.GroupLineQuantity.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.UnitOfMeasure.ToString()) == null)
            {
                salesReceiptList.GroupLineUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.OverrideUOMSetRef.ToString()) == null)
            {
                salesReceiptList.GroupLineOverrideUOM.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Rate.ToString()) == null)
            {
                salesReceiptList.GroupLineRate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Amount.ToString()) == null)
            {
                salesReceiptList.GroupLineAmount.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ServiceDate.ToString()) == null)
            {
                salesReceiptList.GroupLineServiceDate.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.SalesTaxCodeRef.ToString()) == null)
            {
                salesReceiptList.GroupLineSalesTaxCodeFullName.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Other1.ToString()) == null)
            {
                salesReceiptList.GroupLineOther1.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Other2.ToString()) == null)
            {
                salesReceiptList.GroupLineOther2.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.SerialNumber.ToString()) == null)
            {
                salesReceiptList.SerialNumber.Add(null);
            }
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.LotNumber.ToString()) == null)
            {
                salesReceiptList.LotNumber.Add(null);
            }
            // A line without DataExtRet gets one null in both DataExtName and DataExtValue. A line
            // with DataExtRet gets entries from the read loop only when its name, or its name and
            // value, are non-empty.
            if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()) == null)
            {
                salesReceiptList.DataExtName.Add(null);
                salesReceiptList.DataExtValue.Add(null);
            }
        }
        /// <summary>
        /// Padding for plain lines. For each field absent from this SalesReceiptLineRet, it appends
        /// a null to that field's list. Present fields are left to the read loop, so each list
        /// grows by one per line whenever each field occurs at most once.
        /// </summary>
        private void checkNullEntries(XmlNode node, ref SalesReceiptList salesReceiptList)
        {
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()) == null)
            {
                salesReceiptList.TxnLineID.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ItemRef.ToString()) == null)
            {
                salesReceiptList.ItemFullName.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()) == null)
            {
                salesReceiptList.Desc.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()) == null)
            {
                salesReceiptList.Quantity.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.UnitOfMeasure.ToString()) == null)
            {
                salesReceiptList.UOM.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.OverrideUOMSetRef.ToString()) == null)
            {
                salesReceiptList.OverrideUOMFullName.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Rate.ToString()) == null)
            {
                salesReceiptList.Rate.Add(null);
            }

            // Checks the ClassRef child of the line, not the header, so LineClassRefFullName gets
            // a null for each line that has no class of its own.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ClassRef.ToString()) == null)
            {
                salesReceiptList.LineClassRefFullName.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Amount.ToString()) == null)
            {
                salesReceiptList.Amount.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.InventorySiteRef.ToString()) == null)
            {
                salesReceiptList.InventorySiteRefFullName.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.InventorySiteLocationRef.ToString()) == null)
            {
                salesReceiptList.InventorySiteLocationRef.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.SerialNumber.ToString()) == null)
            {
                salesReceiptList.SerialNumber.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.LotNumber.ToString()) == null)
            {
                salesReceiptList.LotNumber.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ServiceDate.ToString()) == null)
            {
                salesReceiptList.ServiceDate.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.SalesTaxCodeRef.ToString()) == null)
            {
                salesReceiptList.SalesTaxCodeFullName.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Other1.ToString()) == null)
            {
                salesReceiptList.Other1.Add(null);
            }

            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Other2.ToString()) == null)
            {
                salesReceiptList.Other2.Add(null);
            }

            // The same check covers both custom-field lists, so a missing DataExtRet adds exactly
            // one null to each.
            if (node.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.DataExtRet.ToString()) == null)
            {
                salesReceiptList.DataExtName.Add(null);
                salesReceiptList.DataExtValue.Add(null);
            }
        }

        /// <summary> 
        /// Query sales receipts from QuickBooks and load them into this collection
        /// </summary>
        /// <returns>This collection filled with the fetched sales receipts.</returns>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string SalesReceiptXmlList = string.Empty;
            // Fetches sales receipts for a date range and appends them to this collection. An
            // empty response adds nothing, and the same instance is returned whatever the outcome.
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Like the date-range overload, but the entity filter list is also passed to the query.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Calls ModifiedGetListFromQuickBook instead of GetListFromQuickBook, with the upper date
        /// bound passed as a string, and parses the result into this collection.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// The ModifiedGetListFromQuickBook variant taking two DateTime bounds and an entity
        /// filter. Parsing and return are the same as in every other overload.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary> 
        /// Query modified sales receipts from QuickBooks and load them into this collection
        /// </summary>
        /// <returns>This collection filled with the fetched sales receipts.</returns>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string SalesReceiptXmlList = string.Empty;
            // The string upper bound and the FromDate go to ModifiedGetListFromQuickBook
            // unchanged. This method does no parsing or validation of its own.
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Same as the string-bounded modified query, but with a DateTime upper bound.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Queries with only an entity filter, with no date or reference-number bounds passed.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptListEntityFilter(string QBFileName, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBookEntityFilter("SalesReceiptQueryRq", QBFileName, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Fetches receipts whose reference numbers fall in the given range, also applying the
        /// entity filter, and appends them to this collection.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromRefnum, ToRefnum, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary> 
        /// Query sales receipts in a reference number range from QuickBooks and load them into this collection
        /// </summary>
        /// <returns>This collection filled with the fetched sales receipts.</returns>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, string FromRefnum, string ToRefnum)
        {
            string SalesReceiptXmlList = string.Empty;
            // The reference-number bounds are passed as strings to GetListFromQuickBook without
            // checks here.
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromRefnum, ToRefnum);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }
        /// <summary>
        /// Combines the date range, reference-number range and entity filter in one query.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName)
        {
            string SalesReceiptXmlList = string.Empty;
            // Passes only the company file name, so no date, reference or entity arguments reach
            // the query.
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Date and reference-number bounds without an entity filter.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Modified-query counterpart of the combined date, reference-number and entity-filter
        /// overload.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum, List<string> entityFilter)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum, entityFilter);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Modified-query counterpart of the combined date and reference-number overload without an
        /// entity filter.
        /// </summary>
        public System.Collections.ObjectModel.Collection<SalesReceiptList> ModifiedPopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, string FromRefnum, string ToRefnum)
        {
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.ModifiedGetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, FromRefnum, ToRefnum);
            GetSalesReceiptValuesFromXML(SalesReceiptXmlList);
            //Return A/R sales receipt List Collection object
            return this;
        }

        /// <summary>
        /// Returns the raw XML of the last non-empty fetch made through this instance, or an empty
        /// string if there has been none.
        /// </summary>
        public string GetXmlFileData()
        {
            return XmlFileData;
        }
        /// <summary> 
        /// Fetch the sales receipts in a reference number range and
        /// return their line and group line ids in document order
        /// </summary>
        public List<string> PopulateSalesReceiptTxnIdAndGroupTxnIdInSequence(string QBFileName, string FromRefnum, string ToRefnum)
        {
            // Collects, in document order, the TxnLineID of each plain line and the TxnLineID of
            // each group, with group ids prefixed. Ids of lines nested inside groups are not
            // collected. Nothing is added to this collection, but XmlFileData is overwritten by a
            // non-empty response.
            List<string> list = new List<string>();
            string SalesReceiptXmlList = string.Empty;
            SalesReceiptXmlList = QBCommonUtilities.GetListFromQuickBook("SalesReceiptQueryRq", QBFileName, FromRefnum, ToRefnum);
            SalesReceiptList salesReceiptList;
            // Requires the TransactionImporter form to be open, as in
            // GetSalesReceiptValuesFromXML. Cancellation is again checked once per receipt.
            BackgroundWorker backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            XmlDocument xmldoc = new XmlDocument();
            if (SalesReceiptXmlList != string.Empty)
            {
                xmldoc.LoadXml(SalesReceiptXmlList);
                this.XmlFileData = SalesReceiptXmlList;
                foreach (XmlNode xmlnode in xmldoc.GetElementsByTagName(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptRet.ToString()))
                {
                    if (backgroundWorkerQBItemLoader.CancellationPending != true)
                    {
                        salesReceiptList = new SalesReceiptList();
                        foreach (XmlNode childNode in xmlnode.ChildNodes)
                        {
                            // Plain line ids are added exactly as read, with no 36-character cut,
                            // unlike group ids below.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptLineRet.ToString()))
                            {
                                foreach (XmlNode receiptChildNode in childNode.ChildNodes)
                                {
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()))
                                    {
                                        salesReceiptList.TxnID = receiptChildNode.InnerText;
                                        list.Add(salesReceiptList.TxnID);
                                    }
                                }
                            }
                            // Only the group's direct TxnLineID child is read. Its nested
                            // SalesReceiptLineRet elements are not searched, so their ids are left
                            // out.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.SalesReceiptLineGroupRet.ToString()))
                            {
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.ItemGroupRef.ToString()) == null)
                                {
                                    salesReceiptList.ItemGroupFullName.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Desc.ToString()) == null)
                                {
                                    salesReceiptList.GroupDesc.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.Quantity.ToString()) == null)
                                {
                                    salesReceiptList.GroupQuantity.Add(null);
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.UnitOfMeasure.ToString()) == null)
                                {
                                    salesReceiptList.UOM.Add("");
                                }
                                if (childNode.SelectSingleNode("./" + DataProcessingBlocks.QBSalesReceiptList.IsPrintItemsInGroup.ToString()) == null)
                                {
                                    salesReceiptList.IsPrintItemsInGroup.Add("");
                                }
                                itemList = new QBItemDetails();
                                foreach (XmlNode receiptChildNode in childNode.ChildNodes)
                                {
                                    if (receiptChildNode.Name.Equals(DataProcessingBlocks.QBSalesReceiptList.TxnLineID.ToString()))
                                    {
                                        string txnLineIdValue = "";
                                        if (receiptChildNode.InnerText.Length > 36)
                                        {
                                            txnLineIdValue = receiptChildNode.InnerText.Remove(36, (receiptChildNode.InnerText.Length - 36)).Trim();
                                        }
                                        else
                                        {
                                            txnLineIdValue = receiptChildNode.InnerText;
                                        }
                                        // Group ids are cut to 36 characters, trimmed after a cut,
                                        // and prefixed so callers can tell them from plain line
                                        // ids. Example: a receipt with line L1, group G1 (lines A
                                        // and B) and line L2 yields ["L1", "GroupTxnLineID_G1",
                                        // "L2"].
                                        list.Add("GroupTxnLineID_" + txnLineIdValue);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Empty when the response was empty or when cancellation was already pending before
            // the first receipt.
            return list;
        }

    }
}
