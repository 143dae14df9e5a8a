/*
 * Turns a point-of-sale sales receipt query response, given as XML text, into POSSalesReceiptList
 * objects held in this collection. Each PopulateSalesReceiptList overload fetches the response
 * through a QBCommonUtilities helper, passing the request name SalesReceiptQueryRq and its own
 * filters, then hands the text to GetSalesReceiptList. That method walks each SalesReceiptRet
 * element in document order. It copies header values into scalar properties and line item values
 * into parallel arrays indexed per item, then adds the result to this collection. The raw XML of
 * the last non-empty response is kept for GetXmlFileData, and parsing gives up with null when the
 * TransactionImporter form's loader worker is asked to cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;
using System.Globalization;
using System.ComponentModel;
using System.Windows.Forms;



namespace QBPOSStreams
{
    /// <summary>
    /// Derives from Collection so parsed receipts are appended to the instance itself; nothing here
    /// clears it, so calling a populate method twice on one instance leaves the receipts of both
    /// calls in it, and each call returns that same instance.
    /// </summary>
    public class POSSalesReceiptCollection:Collection<POSSalesReceiptList>
    {
        /// <summary>
        /// Raw XML text of the last non-empty response parsed; stays empty until then and is
        /// overwritten, not appended to, by each later parse.
        /// </summary>
        string XmlFileData = string.Empty;
        /// <summary>
        /// Parses the response and appends one POSSalesReceiptList per SalesReceiptRet element,
        /// then returns this collection. An empty string skips parsing and returns the collection
        /// unchanged. Text that is not well-formed XML makes LoadXml throw. A cancellation request
        /// returns null, but receipts added before it stay in the collection.
        /// </summary>
        Collection<POSSalesReceiptList> GetSalesReceiptList(string salesReceiptXmlList)
        {

            XmlDocument xmldoc = new XmlDocument();
            // Requires the TransactionImporter form to be open: the lookup is by form name, and
            // its background worker is read straight away.
            TransactionImporter.TransactionImporter form = (TransactionImporter.TransactionImporter )Application.OpenForms["TransactionImporter"];
            // This worker's CancellationPending flag is polled once per receipt, so cancelling
            // stops before the next receipt begins, never in the middle of one.
            BackgroundWorker bW = form.backgroundWorkerQBItemLoader;

            
            // Only the exact empty string is screened here; whitespace or other non-XML text still
            // reaches LoadXml.
            if (salesReceiptXmlList != string.Empty)
            {
                // LoadXml parses the whole response into memory in one step before any receipt is
                // read.
                xmldoc.LoadXml(salesReceiptXmlList);
                // Stored once LoadXml has accepted the text, so GetXmlFileData returns it even if
                // the run is cancelled part-way or a later field fails to convert.
                this.XmlFileData = salesReceiptXmlList;
                // GetElementsByTagName searches the whole document, so SalesReceiptRet elements
                // are found at any depth and returned in document order.
                XmlNodeList ItemList = xmldoc.GetElementsByTagName(DataProcessingBlocks.QBPOSSalesReceiptList.SalesReceiptRet.ToString());
                // Receipts are processed and added in the order they appear in the response.
                foreach (XmlNode node in ItemList)
                {

                    // BGW Cancellation Pending
                    if (!bW.CancellationPending)
                    {
                        // Index of the next slot to fill in the per-item arrays below; it starts
                        // at 0 for every receipt, so each receipt's items are numbered
                        // independently.
                        int i = 0;
                        // A fresh object per receipt, so no header or tender value carries over
                        // from the previous receipt.
                        POSSalesReceiptList salesreceiptlist = new POSSalesReceiptList();
                        #region SalesReceiptItemRet Fields (Array Addition)

                        i = 0;

                        // Each item array is sized by the number of direct children of the receipt
                        // element. i advances at most once per child, so it can never run past the
                        // end. Slots that no item writes stay null: a receipt element with 25
                        // children, 2 of them items, yields arrays of length 25 with 23 null
                        // slots.
                        salesreceiptlist.ALU = new string[node.ChildNodes.Count];
                        salesreceiptlist.Associate = new string[node.ChildNodes.Count];
                        salesreceiptlist.Attribute = new string[node.ChildNodes.Count];
                        // Numeric item fields use nullable decimals, so a slot whose item lacks
                        // that element stays null rather than becoming 0.
                        salesreceiptlist.Commission = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.Desc1 = new string[node.ChildNodes.Count];
                        salesreceiptlist.Desc2 = new string[node.ChildNodes.Count];
                        salesreceiptlist.Discount = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.DiscountPercent = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.DiscountType = new string[node.ChildNodes.Count];
                        salesreceiptlist.DiscountSource = new string[node.ChildNodes.Count];
                        salesreceiptlist.ExtendedPrice = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.ExtendedTax = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.ItemNumber = new string[node.ChildNodes.Count];
                        salesreceiptlist.NumberOfBaseUnits = new string[node.ChildNodes.Count];
                        salesreceiptlist.Price = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.PriceLevelNumber = new string[node.ChildNodes.Count];
                        salesreceiptlist.Qty = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.SerialNumber = new string[node.ChildNodes.Count];
                        salesreceiptlist.Size = new string[node.ChildNodes.Count];
                        salesreceiptlist.TaxAmount = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.TaxCode = new string[node.ChildNodes.Count];
                        salesreceiptlist.TaxPercentage = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.UnitOfMeasure = new string[node.ChildNodes.Count];
                        salesreceiptlist.UPC = new string[node.ChildNodes.Count];
                        salesreceiptlist.Manufacturer = new string[node.ChildNodes.Count];
                        salesreceiptlist.Weight = new string[node.ChildNodes.Count];
                        salesreceiptlist.ListID = new string[node.ChildNodes.Count];
                        salesreceiptlist.Cost = new decimal?[node.ChildNodes.Count];
                        salesreceiptlist.WebDesc = new string[node.ChildNodes.Count];
                        
                        #endregion
                        // Each direct child is tested against every known name in turn rather than
                        // with else-if; since a node has one name, at most one test matches. A
                        // name that matches none is ignored, and a repeated header element
                        // overwrites the earlier value.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            #region Adding Items to SalesReceiptList
                            // Element names are compared with string.Equals, which is ordinal and
                            // case-sensitive, against the enum member's name; an element spelled
                            // with different case is ignored.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TxnID.ToString()))
                            {
                                // Header fields copy InnerText, which joins the text of all
                                // descendants of the element.
                                salesreceiptlist.TxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TimeCreated.ToString()))
                            {
                                // TimeCreated and TimeModified stay as text; no date parsing
                                // happens here, so their format is whatever the response holds.
                                salesreceiptlist.TimeCreated = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TimeModified.ToString()))
                            {
                                salesreceiptlist.TimeModified = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Cashier.ToString()))
                            {
                                salesreceiptlist.Cashier = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Comments.ToString()))
                            {
                                salesreceiptlist.Comments = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.CustomerListID.ToString()))
                            {
                                salesreceiptlist.CustomerListID = childNode.InnerText;
                            }
                            // ItemsCount is kept as the text given and is not checked against the
                            // number of item elements actually read.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ItemsCount.ToString()))
                            {
                                salesreceiptlist.ItemsCount = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.PromoCode.ToString()))   
                            {
                                salesreceiptlist.PromoCode = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.SalesOrderTxnID.ToString()))
                            {
                                salesreceiptlist.SalesOrderTxnID = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.SalesReceiptNumber.ToString()))
                            {
                                salesreceiptlist.SalesReceiptNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.SalesReceiptType.ToString()))
                            {
                                salesreceiptlist.SalesReceiptType = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ShipDate.ToString()))
                            {
                                salesreceiptlist.ShipDate = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.StoreNumber.ToString()))
                            {
                                salesreceiptlist.StoreNumber = childNode.InnerText;
                            }
                            // Subtotal and Total are kept as strings without conversion, unlike
                            // item amounts, so invalid text here does not stop the import.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Subtotal.ToString()))
                            {
                                salesreceiptlist.Subtotal = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TaxCategory.ToString()))
                            {
                                salesreceiptlist.TaxCategory = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderType.ToString()))
                            {
                                salesreceiptlist.TenderType = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Total.ToString()))
                            {
                                salesreceiptlist.Total = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TrackingNumber.ToString()))
                            {
                                salesreceiptlist.TrackingNumber = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TxnDate.ToString()))
                            {
                                // TxnDate is stored as raw text, like the other header dates.
                                salesreceiptlist.TxnDate = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TxnState.ToString()))
                            {
                                salesreceiptlist.TxnState = childNode.InnerText;
                            }
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Workstation.ToString()))
                            {
                                salesreceiptlist.Workstation = childNode.InnerText;
                            }
                            
                            #endregion

                            #region Fill Array of Sales Receipt Items

                            // Each SalesReceiptItemRet fills slot i of every item array with its
                            // own child values, then i moves on by one; item fields absent from
                            // this element leave that slot null.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.SalesReceiptItemRet.ToString()))
                            {
                                foreach (XmlNode childitem in childNode.ChildNodes)
                                {
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ListID.ToString()))
                                    {
                                        // IDs longer than 36 characters are cut to their first 36
                                        // and then trimmed. For a 40-character value, characters 0
                                        // to 35 are kept and any trailing spaces among them are
                                        // dropped, so the result can be shorter than 36. Values of
                                        // 36 or fewer characters are kept whole and are not
                                        // trimmed.
                                        if (childitem.InnerText.Length > 36)
                                        {
                                            salesreceiptlist.ListID[i] = childitem.InnerText.Remove(36, (childitem.InnerText.Length - 36)).Trim();
                                        }
                                        else
                                        {
                                            salesreceiptlist.ListID[i] = childitem.InnerText;
                                        }
                                        
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ALU.ToString()))
                                    {
                                        // Text item fields copy InnerText as is, without the
                                        // trimming applied to a long ListID.
                                        salesreceiptlist.ALU[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Associate.ToString()))
                                    {
                                        salesreceiptlist.Associate[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Attribute.ToString()))
                                    {
                                        salesreceiptlist.Attribute[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Commission.ToString()))
                                    {
                                        // Numeric item fields go through Convert.ToDecimal with
                                        // the invariant culture. Text that does not parse
                                        // throws and ends the whole import. An element that is
                                        // present but empty also throws rather than leaving null.
                                        salesreceiptlist.Commission[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Cost.ToString()))
                                    {
                                        salesreceiptlist.Cost[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Desc1.ToString()))
                                    {
                                        salesreceiptlist.Desc1[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Desc2.ToString()))
                                    {
                                        salesreceiptlist.Desc2[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Discount.ToString()))
                                    {
                                        // The Discount slot is written only when the element is
                                        // present; otherwise it stays null.
                                        salesreceiptlist.Discount[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.DiscountPercent.ToString()))
                                    {
                                        salesreceiptlist.DiscountPercent[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.DiscountType.ToString()))
                                    {
                                        salesreceiptlist.DiscountType[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.DiscountSource.ToString()))
                                    {
                                        salesreceiptlist.DiscountSource[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ExtendedPrice.ToString()))
                                    {
                                        // ExtendedPrice and ExtendedTax are read as given; nothing
                                        // here checks them against Price or Qty.
                                        salesreceiptlist.ExtendedPrice[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ExtendedTax.ToString()))
                                    {
                                        salesreceiptlist.ExtendedTax[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ItemNumber.ToString()))
                                    {
                                        salesreceiptlist.ItemNumber[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.NumberOfBaseUnits.ToString()))
                                    {
                                        // NumberOfBaseUnits is kept as a string, not converted, so
                                        // any text is accepted.
                                        salesreceiptlist.NumberOfBaseUnits[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Price.ToString()))
                                    {
                                        salesreceiptlist.Price[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.PriceLevelNumber.ToString()))
                                    {
                                        salesreceiptlist.PriceLevelNumber[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Qty.ToString()))
                                    {
                                        // Qty is parsed with '.' as the decimal separator whatever
                                        // the machine's culture, so "2.5" gives 2.5.
                                        // Convert.ToDecimal uses the Number style, which also
                                        // accepts the invariant thousands comma, so "1,000" gives
                                        // 1000.
                                        salesreceiptlist.Qty[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.SerialNumber.ToString()))
                                    {
                                        salesreceiptlist.SerialNumber[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Size.ToString()))
                                    {
                                        salesreceiptlist.Size[i] = childitem.InnerText;
                                    }
                                    
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TaxAmount.ToString()))
                                    {
                                        salesreceiptlist.TaxAmount[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TaxCode.ToString()))
                                    {
                                        salesreceiptlist.TaxCode[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TaxPercentage.ToString()))
                                    {
                                        salesreceiptlist.TaxPercentage[i] = Convert.ToDecimal(childitem.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.UnitOfMeasure.ToString()))
                                    {
                                        salesreceiptlist.UnitOfMeasure[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.UPC.ToString()))
                                    {
                                        salesreceiptlist.UPC[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.WebDesc.ToString()))
                                    {
                                        salesreceiptlist.WebDesc[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Manufacturer.ToString()))
                                    {
                                        salesreceiptlist.Manufacturer[i] = childitem.InnerText;
                                    }
                                    if (childitem.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Weight.ToString()))
                                    {
                                        // Weight is kept as text, not converted to a number.
                                        salesreceiptlist.Weight[i] = childitem.InnerText;
                                    }
                                }
                                // Advanced once per item element, after all its fields are read,
                                // so the n-th item lands in slot n only when no billing or
                                // shipping block comes before it.
                                i++;
                            }
                            #endregion

                            #region BillingInformationRet
                            // Billing name fields go into scalar properties, so a second
                            // BillingInformation element overwrites the first.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.BillingInformation.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                { 
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.CompanyName.ToString()))
                                    {
                                        // Only CompanyName, FirstName and LastName are taken from
                                        // billing; its other children are ignored.
                                        salesreceiptlist.CompanyName = childRets.InnerText;
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.FirstName.ToString()))
                                    {
                                        salesreceiptlist.FirstName = childRets.InnerText;
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.LastName.ToString()))
                                    {
                                        salesreceiptlist.LastName = childRets.InnerText;
                                    }
                                }
                                // i also advances after this block and after the shipping block.
                                // An item element that follows either one is therefore stored one
                                // slot further on. Each advance still corresponds to one child
                                // node, so i stays within the array length.
                                i++;
                            }
                            #endregion
                            #region ShippingInformationRet
                            // Only the Shipping child is read from the shipping information
                            // element.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.ShippingInformation.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Shipping.ToString()))
                                    {
                                        salesreceiptlist.Shipping = childRets.InnerText;
                                    }
                                }
                                i++;
                            }
                            #endregion
                            #region TenderAccountRet
                            // Each tender kind maps to its own scalar properties, so a receipt
                            // with two tenders of the same kind keeps only the values of the last
                            // one, while tenders of different kinds fill separate properties.
                            // Tender blocks do not move i.
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAccountRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        // The tender amount is parsed with Convert.ToDecimal and
                                        // the invariant culture. Invalid text throws.
                                        salesreceiptlist.TenderAccountAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TipAmount.ToString()))
                                    {
                                        // TipAmount is converted the same way as the tender
                                        // amount, so invalid tip text also throws.
                                        salesreceiptlist.TenderAccountTipAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderCashRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderCashRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderCashAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderCheckRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderCheckRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    // The check number is kept as text.
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.CheckNumber.ToString()))
                                    {
                                        salesreceiptlist.TenderCheckNumber = childRets.InnerText;
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderCheckAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderCreditCardRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderCreditCardRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    // The card name is kept as text; only amounts are converted.
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.CardName.ToString()))
                                    {
                                        salesreceiptlist.TenderCreditCardName = childRets.InnerText;
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderCreditCardAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TipAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderCreditCardTipAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderDebitCardRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderDebitCardRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    // Cashback and the tendered amount are stored separately; no
                                    // total is computed here.
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.Cashback.ToString()))
                                    {
                                        salesreceiptlist.TenderDebitCardCashback = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderDebitCardAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderDepositRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderDepositRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderDepositAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region GiftRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderGiftRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    // The gift certificate number is kept as text.
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.GiftCertificateNumber.ToString()))
                                    {
                                       salesreceiptlist.TenderGiftCertificateNumber = childRets.InnerText;
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderGiftAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                            #region TenderGiftCardRet
                            if (childNode.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderGiftCardRet.ToString()))
                            {
                                foreach (XmlNode childRets in childNode.ChildNodes)
                                {
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TenderAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderGiftCardAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                    if (childRets.Name.Equals(DataProcessingBlocks.QBPOSSalesReceiptList.TipAmount.ToString()))
                                    {
                                        salesreceiptlist.TenderGiftCardTipAmount = Convert.ToDecimal(childRets.InnerText, CultureInfo.InvariantCulture);
                                    }
                                }
                            }
                            #endregion
                        }
                        
                        // Added only after every child has been read, so a conversion error
                        // part-way through leaves this receipt out while earlier receipts remain
                        // in the collection.
                        this.Add(salesreceiptlist);
                    }
                    else
                    {
                        // QBPOSSalesReceiptCollection is null since the BGW Cancellation is pending
                        return null;
                    }
                }
                // RemoveAll clears the parsed tree once all receipts are built; on the
                // cancellation path the method returns before reaching it.
                xmldoc.RemoveAll();
            }
            // Returns the collection itself, including receipts from any earlier call on this
            // instance.
            return this;
        }
        /// <summary>
        /// Fetches with no filter beyond the file name and parses the reply into this collection.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName)
        {
            // The result can be null when the import is cancelled, so callers need to check it.
            string SalesReceiptList = Streams.QBCommonUtilities.GetListFromQBPOS("SalesReceiptQueryRq", QBFileName);
            return GetSalesReceiptList(SalesReceiptList);
            
        }

        /// <summary>
        /// ToDate is a string here while FromDate is a DateTime; both are forwarded to the helper
        /// unchanged.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, string ToDate)
        {
            string SalesReceiptList = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("SalesReceiptQueryRq", QBFileName, FromDate, ToDate);
            return GetSalesReceiptList(SalesReceiptList);
        }

        /// <summary>
        /// Uses GetSalesOrderListFromQuickBookPOSByDate with the sales receipt request name, a
        /// DateTime start, a text end and a list of customer names.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, string ToDate, List<string> customerName)
        {
            string SalesReceiptList = Streams.QBCommonUtilities.GetSalesOrderListFromQuickBookPOSByDate("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, customerName);
            return GetSalesReceiptList(SalesReceiptList);
        }

        /// <summary>
        /// Both dates are DateTime values here, passed to the GetListFromQuickBookPOSByDate
        /// overload that takes two dates.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate)
        {
            string SalesReceiptList = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("SalesReceiptQueryRq", QBFileName, FromDate, ToDate);
            return GetSalesReceiptList(SalesReceiptList);
        }

        /// <summary>
        /// Uses GetSalesOrderFromQuickBookPOSByDate with two DateTime values and the customer name
        /// list.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> customerName)
        {
            string SalesReceiptList = Streams.QBCommonUtilities.GetSalesOrderFromQuickBookPOSByDate("SalesReceiptQueryRq", QBFileName, FromDate, ToDate, customerName);
            return GetSalesReceiptList(SalesReceiptList);
        }
        /// <summary>
        /// Passes only the company name list to a GetListFromQuickBookPOSByDate overload that takes
        /// no dates.
        /// </summary>
        public Collection<POSSalesReceiptList> PopulateSalesReceiptList(string QBFileName, List<string> companyName)
        {
            string SalesReceiptList = Streams.QBCommonUtilities.GetListFromQuickBookPOSByDate("SalesReceiptQueryRq", QBFileName, companyName);
            return GetSalesReceiptList(SalesReceiptList);
        }

        /// <summary>
        /// Returns the raw XML of the last non-empty response parsed by this instance, or an empty
        /// string if none has been parsed.
        /// </summary>
        public string GetXmlFileData()
        {
            return this.XmlFileData;
        }
    }
}
