/*
 * Turns an invoice query response into InvoicesList records held by this collection. The response
 * text comes from QBCommonUtilities.ModifiedGetListFromQuickBook, is loaded into one XmlDocument,
 * and each InvoiceRet element in it becomes one record. Each direct child of an invoice is matched
 * by element name against DataProcessingBlocks.QBInvoicesList members. Header elements set scalar
 * properties, InvoiceLineRet and InvoiceLineGroupRet append to parallel per-line, per-group and
 * per-sub-line lists, and DataExtRet appends to the custom-field name and value lists. Besides the
 * collection itself, the method writes the XmlFileData and itemList fields, calls
 * checkGroupNullEntries for grouped sub-lines, and polls a background worker between invoices.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Xml;
using System.ComponentModel;
using System.Globalization;


namespace Streams
{
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {

        /// <summary>
        /// Reads every invoice in the response into one InvoicesList record each. The records are
        /// appended to this collection, and the method returns this collection. It returns null if
        /// the user cancels part-way. Header fields are scalars; line, group and custom-field
        /// values go into parallel lists on the record.
        /// </summary>
        public  Collection<InvoicesList> ModifiedPopulateInvoicesList(string QBFileName, DateTime FromDate, string ToDate, List<string> entityFilter,bool flag)
        {
            // The variable starts empty and is overwritten at once by the fetch below. Whether the
            // fetched text is empty is the only test that decides if any parsing happens.
            string sQBXMLMsg=string.Empty;
            // The request name "InvoiceQueryRq", the file name, the date window and the entity
            // filter are passed straight to the shared helper. FromDate travels as a DateTime and
            // ToDate as the string the caller supplied. The whole response comes back as one
            // string, which is parsed as XML below.
            sQBXMLMsg = QBCommonUtilities.ModifiedGetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            // Declared once for the method, but a new InvoicesList is assigned for each invoice.
            // No scalar value or list entry is therefore carried from one invoice into the next.
            InvoicesList newInvoicesList;
            // Cancellation is read from the background worker on the open form named
            // "TransactionImporter". That form must be open whenever this runs, or the cast and
            // lookup fail before any parsing starts.
            BackgroundWorker _backgroundWorkerQBItemLoader = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // One document holds the whole response. Every InvoiceRet node visited below belongs
            // to it, so it stays loaded until the invoice loop has finished.
            XmlDocument outputXMLDoc = new XmlDocument();
            // The region name is read once per call. Every date in this call is therefore
            // formatted the same way, even if the region setting changes while the read is
            // running.
            string CurrentCountry = string.Empty;
            // Dates are written as MM/dd/yyyy only when this display name is exactly "United
            // States". Every other region gets dd/MM/yyyy.
            CurrentCountry = System.Globalization.RegionInfo.CurrentRegion.DisplayName;

            // An empty response adds nothing, and the collection comes back with whatever it
            // already held.
            if (sQBXMLMsg != String.Empty)
            {
                // LoadXml throws on text that is not well-formed XML. That exception leaves the
                // method before XmlFileData is set and before any invoice is added.
                outputXMLDoc.LoadXml(sQBXMLMsg);

                // The raw response text is kept, so it can still be used after the parsed document
                // is cleared below.
                XmlFileData = sQBXMLMsg;
                // GetElementsByTagName finds InvoiceRet elements at any depth and returns them in
                // document order, so records are appended in the order the response lists them.
                // The tag name comes from the enum member's ToString, so that member's name has to
                // match the element name exactly, including case.
                foreach (XmlNode InvoiceRetNodes in outputXMLDoc.GetElementsByTagName(DataProcessingBlocks.QBInvoicesList.InvoiceRet.ToString()))
                {
                    // Cancellation is checked once per invoice, before parsing starts. An invoice
                    // that is already being read is always finished and added.
                    if (!_backgroundWorkerQBItemLoader.CancellationPending)
                    {
                        // i counts the plain lines read so far on this invoice and indexes
                        // TxnLineID when tagging line custom fields. j counts line groups, and k
                        // counts custom-field slots. All three restart at zero for each invoice.
                        int i = 0,j=0, k = 0;
                        // The list properties of the new record are appended to directly below
                        // without any null check. InvoicesList must therefore create every one of
                        // those lists when it is constructed, or the first Add on a missing list
                        // throws.
                        newInvoicesList = new InvoicesList();


                        // Only the direct children of InvoiceRet are visited here. The checks
                        // below are separate ifs rather than an else-if chain, so each child is
                        // compared against every name in turn. The order of the checks does not
                        // change which field a child fills.
                        foreach (XmlNode Node in InvoiceRetNodes.ChildNodes)
                        {
                            #region Parent
                            //TxnID
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                            {
                                // Header scalars are plain assignments. If the same element
                                // appeared twice under one invoice, the later value would replace
                                // the earlier one.
                                newInvoicesList.TxnID = Node.InnerText;

                            }

                            //TxnNumber
                            if (Node.Name.EndsWith(DataProcessingBlocks.QBInvoicesList.TxnNumber.ToString()))
                            {
                                // This test uses EndsWith rather than Equals, so any direct child
                                // whose name ends with the TxnNumber text fills this field, not
                                // only an element with exactly that name.
                                newInvoicesList.TxnNumber = Node.InnerText;

                            }
                            //CustomerRef->ListID
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerRef.ToString()))
                            {
                                // Reference elements are read one level down. For the customer
                                // reference only the ListID and FullName children are used, and
                                // any other child of the reference is ignored.
                                foreach (XmlNode CustomerChildNode in Node.ChildNodes)
                                {

                                    if (CustomerChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ListID.ToString()))
                                    {
                                        // ListID and FullName are stored independently. A
                                        // reference that carries only one of them leaves the other
                                        // property at whatever value the new record started with.
                                        newInvoicesList.CustomerListID = CustomerChildNode.InnerText;

                                    }
                                    //CustomerFullName
                                    if (CustomerChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        newInvoicesList.CustomerFullName = CustomerChildNode.InnerText;
                                    }

                                }
                            }

                            //ClassRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                            {
                                // For ClassRef, as for the other header references below, only the
                                // FullName child is kept and any ListID in the reference is
                                // skipped.
                                foreach (XmlNode ClassRefChildNode in Node.ChildNodes)
                                {
                                    if (ClassRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // This is the invoice-level ClassRef, a direct child of
                                        // InvoiceRet. A ClassRef inside a line is handled in the
                                        // line section and goes to ClassRefFullName instead.
                                        newInvoicesList.ClassFullName = ClassRefChildNode.InnerText;

                                    }

                                }

                            }

                            //ARAccountRef

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ARAccountRef.ToString()))
                            {

                                foreach (XmlNode ARAccountRefNode in Node.ChildNodes)
                                {

                                    if (ARAccountRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // The account reference keeps only its FullName. Reference
                                        // children are matched with Equals, so a child must be
                                        // named exactly FullName to be read.
                                        newInvoicesList.ARAccountFullName = ARAccountRefNode.InnerText;

                                    }
                                }
                            }


                            //TemplateRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.TemplateRef.ToString()))
                            {
                               
                                foreach (XmlNode TemplateRefNode in Node.ChildNodes)
                                {
                                    if (TemplateRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // Template, terms, sales rep, ship method, tax item,
                                        // currency, message and tax code references all follow
                                        // this pattern: the FullName child text is stored as is,
                                        // with no length cap.
                                        newInvoicesList.TemplateFullName = TemplateRefNode.InnerText;

                                    }
                                }
                            }



                            //TxnDate

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnDate.ToString()))
                            {
                                // Convert.ToDateTime parses with the current culture. If the text
                                // cannot be parsed, it is kept unchanged rather than dropping the
                                // field. For example, 2015-03-07 becomes 03/07/2015 in the US
                                // format and 07/03/2015 otherwise.
                                try
                                {
                                    // Convert.ToDateTime on a string uses the current thread
                                    // culture. A text such as 03/07/2015 is therefore read
                                    // month-first or day-first depending on that culture before it
                                    // is reformatted.
                                    DateTime value = Convert.ToDateTime(Node.InnerText);
                                    // The test is an exact, case-sensitive string comparison
                                    // against the region's display name. Any other text, including
                                    // a differently spelled name for the same region, falls to the
                                    // day-first branch.
                                    if (CurrentCountry == "United States")
                                    {
                                        newInvoicesList.TxnDate = value.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        // In a custom format string, "/" is replaced by the
                                        // current culture's date separator. With a culture that
                                        // uses ".", for example, 7 March 2015 is written
                                        // 07.03.2015 rather than 07/03/2015.
                                        newInvoicesList.TxnDate = value.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    // The catch takes any exception, so unparseable or empty date
                                    // text is stored as it arrived and reading continues with the
                                    // next child of the invoice.
                                    newInvoicesList.TxnDate = Node.InnerText;
                                }


                            }

                            //RefNumber
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.RefNumber.ToString()))
                            {
                                // RefNumber is stored as text with no length limit or trimming.
                                newInvoicesList.RefNumber = Node.InnerText;

                            }

                            //BillAddress

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.BillAddress.ToString()))
                            {
                                // Each child of BillAddress is compared against all nine address
                                // names. A child that matches none of them is skipped without
                                // error.
                                foreach (XmlNode BillAddressNode in Node.ChildNodes)
                                {
                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        // Bill address parts go to the unprefixed properties such
                                        // as Addr1 and City, while the same child names under
                                        // ShipAddress go to the Ship-prefixed ones.
                                        newInvoicesList.Addr1 = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        newInvoicesList.Addr2 = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        newInvoicesList.Addr3 = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        newInvoicesList.Addr4 = BillAddressNode.InnerText;

                                    }
                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        newInvoicesList.Addr5 = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        newInvoicesList.City = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        newInvoicesList.State = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        newInvoicesList.PostalCode = BillAddressNode.InnerText;

                                    }

                                    if (BillAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        newInvoicesList.Country = BillAddressNode.InnerText;

                                    }

                                }
                            }
                            //ShipAddress
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipAddress.ToString()))
                            {
                               
                                foreach (XmlNode ShipAddressNode in Node.ChildNodes)
                                {
                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr1.ToString()))
                                    {
                                        // The first ship address line is stored in shipAddr1, with
                                        // a lowercase s, unlike the other ship properties. Code
                                        // that reads it back has to use that exact name.
                                        newInvoicesList.shipAddr1 = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr2.ToString()))
                                    {
                                        newInvoicesList.ShipAddr2 = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr3.ToString()))
                                    {
                                        newInvoicesList.ShipAddr3 = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr4.ToString()))
                                    {
                                        newInvoicesList.ShipAddr4 = ShipAddressNode.InnerText;

                                    }
                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Addr5.ToString()))
                                    {
                                        newInvoicesList.ShipAddr5 = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.City.ToString()))
                                    {
                                        newInvoicesList.ShipCity = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.State.ToString()))
                                    {
                                        newInvoicesList.ShipState = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.PostalCode.ToString()))
                                    {
                                        newInvoicesList.ShipPostalCode = ShipAddressNode.InnerText;

                                    }

                                    if (ShipAddressNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Country.ToString()))
                                    {
                                        // ShipCountry holds the raw element text, just as Country
                                        // does for the bill address; neither is checked or
                                        // normalised.
                                        newInvoicesList.ShipCountry = ShipAddressNode.InnerText;

                                    }
                                }

                            }

                            //IsPending

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPending.ToString()))
                            {
                                // Flag elements such as IsPending are stored as their raw text and
                                // are not converted to bool, so any text is accepted and nothing
                                // here can throw.
                                newInvoicesList.ISPending = Node.InnerText;

                            }
                            //IsFinanceCharge

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsFinanceCharge.ToString()))
                            {
                                newInvoicesList.IsFinanceCharge = Node.InnerText;

                            }

                            //PONumber

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.PONumber.ToString()))
                            {
                                // PONumber is kept as text as well.
                                newInvoicesList.PONumber = Node.InnerText;

                            }

                            //TermsRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.TermsRef.ToString()))
                            {
                              
                                foreach (XmlNode TermsChildNode in Node.ChildNodes)
                                {
                                    if (TermsChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        newInvoicesList.TermsFullName = TermsChildNode.InnerText;

                                    }

                                }
                            }

                            //DueDate
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.DueDate.ToString()))
                            {
                                // Same date handling as TxnDate: reformat by region, or keep the
                                // raw text if parsing fails.
                                try
                                {
                                    DateTime value = Convert.ToDateTime(Node.InnerText);
                                    if (CurrentCountry == "United States")
                                    {
                                        newInvoicesList.DueDate = value.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        newInvoicesList.DueDate = value.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    newInvoicesList.DueDate = Node.InnerText;
                                }
                                

                            }
                            // SalesRepRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesRepRef.ToString()))
                            {
                              
                                foreach (XmlNode SalesRepRefChildNode in Node.ChildNodes)
                                {
                                    if (SalesRepRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        newInvoicesList.SalesRepFullName = SalesRepRefChildNode.InnerText;

                                    }
                                }
                            }

                            //FOB
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.FOB.ToString()))
                            {
                                // FOB is stored as the raw element text.
                                newInvoicesList.FOB = Node.InnerText;

                            }

                            //ShipDate
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipDate.ToString()))
                            {
                                // Same date handling as TxnDate: reformat by region, or keep the
                                // raw text if parsing fails.
                                try
                                {
                                    DateTime value = Convert.ToDateTime(Node.InnerText);
                                    if (CurrentCountry == "United States")
                                    {
                                        newInvoicesList.ShipDate = value.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        newInvoicesList.ShipDate = value.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    newInvoicesList.ShipDate = Node.InnerText;
                                }
                                

                            }

                            //ShipMethodRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ShipMethodRef.ToString()))
                            {
                                

                                foreach (XmlNode ShipMethodRefChildNode in Node.ChildNodes)
                                {
                                    if (ShipMethodRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        newInvoicesList.ShipMethodFullName = ShipMethodRefChildNode.InnerText;

                                    }
                                }

                            }


                           //Memo
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.Memo.ToString()))
                            {
                                // InnerText includes any leading or trailing whitespace inside the
                                // element, and the memo is stored without trimming.
                                newInvoicesList.Memo = Node.InnerText;

                            }
                            

                            //ItemSalesTaxRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemSalesTaxRef.ToString()))
                            {
                                foreach (XmlNode ItemSalesTaxRefChildNode in Node.ChildNodes)
                                {
                                    if (ItemSalesTaxRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        newInvoicesList.ItemSalesTaxFullName = ItemSalesTaxRefChildNode.InnerText;

                                    }
                                }

                            }

                            //SalesTaxPercentage
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxPercentage.ToString()))
                            {
                                // SalesTaxPercentage is kept as text, unlike the decimal amounts
                                // that follow it, so an odd value here never throws.
                                newInvoicesList.SalesTaxPercentage = Node.InnerText;

                            }
                            //AppliedAmount
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.AppliedAmount.ToString()))
                            {
                                // Unlike line amounts, header amounts are converted without a try.
                                // Non-numeric text here throws out of the whole method.
                                newInvoicesList.AppliedAmount = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);

                            }
                            //BalanceRemaining
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemaining.ToString()))
                            {
                                // No try here either, so a bad value stops the whole read.
                                newInvoicesList.BalanceRemaining = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);

                            }

                            //CurrencyRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.CurrencyRef.ToString()))
                            {

                                foreach (XmlNode CurrencyRefChildNode in Node.ChildNodes)
                                {
                                    if (CurrencyRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // Only the currency name is kept; the exchange rate and
                                        // home-currency balance are read from their own elements
                                        // below.
                                        newInvoicesList.CurrencyFullName = CurrencyRefChildNode.InnerText;

                                    }
                                }
                            }

                            //ExchangeRate
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.ExchangeRate.ToString()))
                            {
                                // No try here either, so a bad value stops the whole read.
                                newInvoicesList.ExchangeRate = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);

                            }

                            //BalanceRemainingInHomeCurrency
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
                            {
                                // No try here either, so a bad value stops the whole read.
                                newInvoicesList.BalanceRemainingInHomeCurrency = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);

                            }

                            //IsPaid
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPaid.ToString()))
                            {
                                // IsPaid, IsToBePrinted, IsToBeEmailed and IsTaxIncluded are all
                                // stored as raw text with no conversion.
                                newInvoicesList.IsPaid = Node.InnerText;

                            }

                            //CustomerMsgRef
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerMsgRef.ToString()))
                            {

                                foreach (XmlNode CustomerMsgRefChildNode in Node.ChildNodes)
                                {
                                    
                                    if (CustomerMsgRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // A message reference without a FullName child leaves
                                        // CustomerMsgFullName unset.
                                        newInvoicesList.CustomerMsgFullName = CustomerMsgRefChildNode.InnerText;

                                    }

                                }
                            }

                            //IsToBePrinted
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBePrinted.ToString()))
                            {
                                newInvoicesList.IsToBePrinted = Node.InnerText;

                            }

                            //IsToBeEmailed
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsToBeEmailed.ToString()))
                            {
                                newInvoicesList.IsToBeEmailed = Node.InnerText;

                            }
                            //IsTaxIncluded
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsTaxIncluded.ToString()))
                            {
                                newInvoicesList.IsTaxIncluded = Node.InnerText;

                            }

                            //CustomerSalesTaxCodeRef

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
                            {
                                
                                foreach (XmlNode CustomerSalesTaxCodeRefChildNode in Node.ChildNodes)
                                {
                                    if (CustomerSalesTaxCodeRefChildNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                    {
                                        // This is the customer-level tax code. Per-line tax codes
                                        // go to SalesTaxCodeFullName in the line section.
                                        newInvoicesList.CustomerSalesTaxCodeFullName = CustomerSalesTaxCodeRefChildNode.InnerText;

                                    }

                                }
                            }

                            //SuggestedDiscountAmount
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountAmount.ToString()))
                            {
                                // No try here either, so a bad value stops the whole read.
                                newInvoicesList.SuggestedDiscountAmount = Convert.ToDecimal(Node.InnerText, CultureInfo.InvariantCulture);

                            }

                            //SuggestedDiscountDate

                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.SuggestedDiscountDate.ToString()))
                            {
                                // Same date handling as TxnDate: reformat by region, or keep the
                                // raw text if parsing fails.
                                try
                                {
                                    DateTime value = Convert.ToDateTime(Node.InnerText);
                                    if (CurrentCountry == "United States")
                                    {
                                        newInvoicesList.SuggestedDiscountDate = value.ToString("MM/dd/yyyy");
                                    }
                                    else
                                    {

                                        newInvoicesList.SuggestedDiscountDate = value.ToString("dd/MM/yyyy");
                                    }
                                }
                                catch
                                {
                                    newInvoicesList.SuggestedDiscountDate = Node.InnerText;
                                }

                            }


                            //Other
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other.ToString()))
                            {
                                // The header Other field is stored as text. The line-level Other1
                                // and Other2 are separate list properties.
                                newInvoicesList.Other = Node.InnerText;

                            }
                            //LinkedTxn
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.LinkedTxn.ToString()))
                            {
                                // Only the TxnID of a linked transaction is kept. With several
                                // LinkedTxn elements, the last one read overwrites the earlier
                                // ones.
                                foreach (XmlNode LinkedTxnNode in Node.ChildNodes)
                                {
                                    // Children of LinkedTxn other than TxnID are ignored.
                                    if (LinkedTxnNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnID.ToString()))
                                    {
                                        newInvoicesList.LinkTxnID = LinkedTxnNode.InnerText;

                                    }
                                }

                            }
                            #endregion
                            #region Invoice Lines
                            //InvoiceLine
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                            {
                                // Each plain line must add exactly one entry to every per-line
                                // list, so that index n in every list refers to line n. An element
                                // missing from the line gets an empty or null placeholder here.
                                // For example, a second line with no Rate adds null, so Rate[1]
                                // still belongs to that second line.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                    newInvoicesList.ItemFullName.Add("");
                                // SelectSingleNode with "./" looks only at direct children of this
                                // line. If the element is present, the loop below adds its value;
                                // if it is absent, a placeholder is added here. Either way the
                                // list gains exactly one entry for this line, provided the present
                                // element yields an entry in the loop.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                    newInvoicesList.Desc.Add("");
                                // Numeric lists take null as their placeholder rather than an
                                // empty string, so their element type has to accept both a decimal
                                // and null. A missing quantity and an unconvertible one look the
                                // same afterwards.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                    newInvoicesList.Quantity.Add(null);
                                // The placeholder is checked against UnitOfMeasure, and the value
                                // is stored in the UOM list.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                    newInvoicesList.UOM.Add("");
                                // The element is OverrideUOMSetRef, but its FullName is stored in
                                // OverrideUOMFullName.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                    newInvoicesList.OverrideUOMFullName.Add("");
                                // A line with no Rate gets null, the same entry a rate that fails
                                // conversion gets below.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                    newInvoicesList.Rate.Add(null);

                                // This is the line-level class, kept in ClassRefFullName. It is
                                // separate from the invoice-level ClassFullName set in the header
                                // section.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                    newInvoicesList.ClassRefFullName.Add("");
                                // Amount follows the same null-placeholder rule as Quantity and
                                // Rate.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                    newInvoicesList.Amount.Add(null);
                                // Plain lines get an empty-string placeholder for the inventory
                                // site, whereas group sub-lines use null for theirs.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                    newInvoicesList.InventorySiteRefFullName.Add("");
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()) == null)
                                    newInvoicesList.SerialNumber.Add("");
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()) == null)
                                    newInvoicesList.LotNumber.Add("");
                                // A missing service date becomes an empty string, not null, so
                                // ServiceDate holds only text.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                    newInvoicesList.ServiceDate.Add("");
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                    newInvoicesList.SalesTaxCodeFullName.Add("");
                                // Other1 and Other2 use null placeholders, while present values
                                // are added as text. These lists therefore mix null and strings.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                    newInvoicesList.Other1.Add(null);
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                    newInvoicesList.Other2.Add(null);
                                // Declared inside the line branch, so it starts false again for
                                // every line of the invoice.
                                bool Dataext = false;
                                // Children are read in document order. TxnLineID has no
                                // placeholder, so TxnLineID gains an entry only when this line
                                // carries one. The custom-field tagging below depends on that
                                // entry.
                                foreach (XmlNode linenode in Node.ChildNodes)
                                {
                                    //TxnLineID
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Line IDs longer than 36 characters are cut to their
                                        // first 36 and trimmed. For example, a 40-character ID
                                        // keeps characters 0 to 35.
                                        if (linenode.InnerText.Length > 36)
                                            newInvoicesList.TxnLineID.Add(linenode.InnerText.Remove(36, linenode.InnerText.Length - 36).Trim());
                                        else
                                            newInvoicesList.TxnLineID.Add(linenode.InnerText);
                                    }

                                    //ItemRef
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                    {

                                        // Only the FullName child of ItemRef is read; the item's
                                        // ListID is not kept.
                                        foreach (XmlNode ItemReflinenode in linenode.ChildNodes)
                                        {
                                            if (ItemReflinenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Item full names are capped at 159 characters, then
                                                // trimmed. Shorter names are stored unchanged.
                                                if (ItemReflinenode.InnerText.Length > 159)

                                                    newInvoicesList.ItemFullName.Add(ItemReflinenode.InnerText.Remove(159, ItemReflinenode.InnerText.Length - 159).Trim());
                                                else
                                                    newInvoicesList.ItemFullName.Add(ItemReflinenode.InnerText);
                                            }
                                        }

                                    }


                                    //Desc
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        // Descriptions are stored at full length, unlike item
                                        // names, which are capped.
                                        newInvoicesList.Desc.Add(linenode.InnerText);

                                    }

                                    //Quantity
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        // A quantity that cannot be converted becomes null, so the
                                        // list keeps its slot instead of losing the line.
                                        try
                                        {
                                            // InvariantCulture makes "." the decimal separator in
                                            // every region, so a quantity written as 2.50 is read
                                            // as 2.50 whatever the user's locale.
                                            newInvoicesList.Quantity.Add(Convert.ToDecimal(linenode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            newInvoicesList.Quantity.Add(null);
                                        }

                                    }

                                    //UnitOfMeasure
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        // The unit of measure text is stored unchanged.
                                        newInvoicesList.UOM.Add(linenode.InnerText);

                                    }



                                    //OverrideUOMSetRef
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                    {
                                        foreach (XmlNode OverrideUOMSetReflinenode in linenode.ChildNodes)
                                        {
                                            if (OverrideUOMSetReflinenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // One override name is added per FullName child
                                                // found in the reference.
                                                newInvoicesList.OverrideUOMFullName.Add(OverrideUOMSetReflinenode.InnerText);
                                            }

                                        }

                                    }
                                    //Rate
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                    {
                                        // A bad rate also becomes null, which keeps the Rate list
                                        // aligned with the lines.
                                        try
                                        {
                                            // Rate uses the same invariant parsing as Quantity, so
                                            // the result does not depend on the region either.
                                            newInvoicesList.Rate.Add(Convert.ToDecimal(linenode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            newInvoicesList.Rate.Add(null);
                                        }

                                    }

                                    //ClassRef
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                    {

                                        // Only FullName is read from the line's ClassRef, as with
                                        // the other references.
                                        foreach (XmlNode ClassReflinenode in linenode.ChildNodes)
                                        {
                                            if (ClassReflinenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Line class names use the same 159-character cap as
                                                // item names.
                                                if (ClassReflinenode.InnerText.Length > 159)
                                                    newInvoicesList.ClassRefFullName.Add(ClassReflinenode.InnerText.Remove(159, ClassReflinenode.InnerText.Length - 159).Trim());
                                                else
                                                    newInvoicesList.ClassRefFullName.Add(ClassReflinenode.InnerText);
                                            }
                                        }

                                    }

                                    //Amount
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                    {
                                        // A bad amount also becomes null, which keeps the Amount
                                        // list aligned with the lines.
                                        try
                                        {
                                            // Line amounts also use invariant parsing. The try
                                            // keeps a bad amount from ending the whole read,
                                            // unlike the header amounts.
                                            newInvoicesList.Amount.Add(Convert.ToDecimal(linenode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            newInvoicesList.Amount.Add(null);
                                        }

                                    }

                                    //InventorySiteRef
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                    {

                                        // Plain lines read only InventorySiteRef.
                                        // InventorySiteLocationRef is read only for sub-lines
                                        // inside a group.
                                        foreach (XmlNode InventorySiteLocationRefnode in linenode.ChildNodes)
                                        {
                                            if (InventorySiteLocationRefnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // The site name is stored at full length.
                                                newInvoicesList.InventorySiteRefFullName.Add(InventorySiteLocationRefnode.InnerText);
                                            }
                                        }
                                    }

                                    //SerialNumber
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SerialNumber.ToString()))
                                    {
                                        // Serial and lot numbers are stored as raw text and each
                                        // gets an empty-string placeholder when absent.
                                        newInvoicesList.SerialNumber.Add(linenode.InnerText);

                                    }

                                    //LotNumber
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.LotNumber.ToString()))
                                    {
                                        newInvoicesList.LotNumber.Add(linenode.InnerText);

                                    }

                                    //ServiceDate
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                    {
                                        // Service dates are formatted by region like the header
                                        // dates. If parsing fails, the raw text is added, so a
                                        // slot is never skipped.
                                        try
                                        {
                                            DateTime value = Convert.ToDateTime(linenode.InnerText);
                                            if (CurrentCountry == "United States")
                                            {
                                                newInvoicesList.ServiceDate.Add(value.ToString("MM/dd/yyyy"));
                                            }
                                            else
                                            {

                                                // The same date-separator rule applies here: "/" in
                                                // the format becomes the current culture's
                                                // separator.
                                                newInvoicesList.ServiceDate.Add(value.ToString("dd/MM/yyyy"));
                                            }
                                        }
                                        catch
                                        {
                                            // Raw text is added on failure, so an unparseable
                                            // service date is kept in the list as it arrived.
                                            newInvoicesList.ServiceDate.Add(linenode.InnerText);
                                        }
                                    }

                                    //SalesTaxCodeRef
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                    {

                                        foreach (XmlNode SalesTaxCodeReflinenode in linenode.ChildNodes)
                                        {
                                            if (SalesTaxCodeReflinenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // The per-line tax code name goes to
                                                // SalesTaxCodeFullName, which is distinct from the
                                                // header CustomerSalesTaxCodeFullName.
                                                newInvoicesList.SalesTaxCodeFullName.Add(SalesTaxCodeReflinenode.InnerText);
                                            }
                                        }

                                    }
                                    //Other1
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                    {
                                        // Present Other1 values are added as text, next to the
                                        // null placeholders added for lines without one.
                                        newInvoicesList.Other1.Add(linenode.InnerText);

                                    }

                                    //Other2
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                    {
                                        newInvoicesList.Other2.Add(linenode.InnerText);
                                    }
                                    // The flag is reset for every child. After the loop, it shows
                                    // only whether the last child read was a DataExtRet.
                                    Dataext = false;
                                    // This matches a custom field nested inside a plain line, not
                                    // an invoice-level one; those are handled after the group
                                    // section.
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // A custom field whose DataExtName text is empty adds
                                        // nothing to either list, but it still sets the flag and
                                        // advances k below.
                                        if (!string.IsNullOrEmpty(linenode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Line-level custom field names get a "|" plus the
                                            // current line's TxnLineID, so they can be matched
                                            // back to their line; for example "Color|" followed by
                                            // that ID. This only works if TxnLineID appears before
                                            // DataExtRet within the line, so that TxnLineID[i] is
                                            // this line's ID.
                                            newInvoicesList.DataExtName.Add(linenode.SelectSingleNode("./DataExtName").InnerText + "|" + newInvoicesList.TxnLineID[i]);

                                            // A value is added only when it is non-empty.
                                            // DataExtValue can therefore hold fewer entries than
                                            // DataExtName, and the two lists do not share indexes.
                                            if (!string.IsNullOrEmpty(linenode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // The value carries the same "|" and TxnLineID
                                                // suffix as its name, so the value can be matched to
                                                // its line even though the two lists are not
                                                // index-aligned.
                                                newInvoicesList.DataExtValue.Add(linenode.SelectSingleNode("./DataExtValue").InnerText + "|" + newInvoicesList.TxnLineID[i]);
                                            }



                                        }
                                        Dataext = true;
                                        // k advances once for each custom field on the line,
                                        // whether or not the field had a name.
                                        k++;
                                    }
                                    
                                }
                                // k moves one extra step for a line whose last child was not a
                                // custom field.
                                if (!Dataext)
                                {
                                    // For example, a line whose children are TxnLineID, Amount and
                                    // DataExtRet ends with the flag true, so k rises by 1. A line
                                    // with children TxnLineID, DataExtRet and Amount ends false,
                                    // so k rises by 2.
                                    k++;
                                }
                                // i moves on after each plain line, so the next line's custom
                                // fields are tagged with the next TxnLineID.
                                i++;
                            }

                            #endregion

                            #region Invoice Groups
                            //InvoiceLineGroup
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineGroupRet.ToString()))
                            {
                                // Group-level placeholders work like the line ones: one entry per
                                // group in each group list, even when the element is missing.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()) == null)
                                    newInvoicesList.ItemGroupFullName.Add("");

                                // "./Desc" matches only the group's own description. A Desc inside
                                // one of its InvoiceLineRet sub-lines does not count, and the
                                // sub-line's Desc goes to GroupLineDesc instead.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                    newInvoicesList.GroupDesc.Add("");

                                // Group quantities follow the same null placeholder used for
                                // plain-line quantities.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                    newInvoicesList.GroupQuantity.Add(null);

                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                    newInvoicesList.GroupUOM.Add("");

                                // IsPrintItemsInGroup is text, so its placeholder is an empty
                                // string.
                                if (Node.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
                                    newInvoicesList.IsPrintItemsInGroup.Add("");


                                // The itemList field is given a new QBItemDetails at the start of
                                // every group, so no state in it carries over from the previous
                                // group.
                                itemList = new QBItemDetails();
                                // y counts the sub-lines of this group and restarts at zero for
                                // each group.
                                int y = 0;
                                // Unlike the line flag, this one is never reset to false inside
                                // the group loop. Once it becomes true it stays true for the rest
                                // of the group.
                                bool Dataext = false;
                                // l counts the sub-lines seen so far in this group. It decides
                                // whether checkGroupNullEntries runs.
                                int l = 0;

                                // Direct children of the group are read in order. These are the
                                // group's own fields, its custom fields and its InvoiceLineRet
                                // sub-lines.
                                foreach (XmlNode linenode in Node.ChildNodes)
                                {
                                    //TxnLineID
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                    {
                                        // Group IDs use the same 36-character cap as line IDs.
                                        if (linenode.InnerText.Length > 36)
                                            newInvoicesList.GroupTxnLineID.Add(linenode.InnerText.Remove(36, linenode.InnerText.Length - 36).Trim());
                                        else
                                            newInvoicesList.GroupTxnLineID.Add(linenode.InnerText);
                                    }

                                    //ItemGroupRef

                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemGroupRef.ToString()))
                                    {

                                        foreach (XmlNode lineItem in linenode.ChildNodes)
                                        {
                                            if (lineItem.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                            {
                                                // Only the FullName of the group item is kept; it
                                                // fills the ItemGroupFullName entry that the
                                                // placeholder check above left open.
                                                newInvoicesList.ItemGroupFullName.Add(lineItem.InnerText);

                                            }

                                        }

                                    }


                                    //Desc
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                    {
                                        // The group's own description goes to GroupDesc, separate
                                        // from both Desc and GroupLineDesc.
                                        newInvoicesList.GroupDesc.Add(linenode.InnerText);

                                    }

                                    //Quantity
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                    {
                                        try
                                        {
                                            // Group quantity uses invariant parsing, and a failed
                                            // conversion adds null so the group lists stay
                                            // aligned.
                                            newInvoicesList.GroupQuantity.Add(Convert.ToDecimal(linenode.InnerText, CultureInfo.InvariantCulture));
                                        }
                                        catch
                                        {
                                            newInvoicesList.GroupQuantity.Add(null);
                                        }
                                    }

                                    //UnitOfMeasure
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                    {
                                        // The group's unit of measure is stored as raw text.
                                        newInvoicesList.GroupUOM.Add(linenode.InnerText);

                                    }


                                    //IsPrintItemsInGroup
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.IsPrintItemsInGroup.ToString()))
                                    {
                                        // The flag is stored as raw text, matching the
                                        // empty-string placeholder above.
                                        newInvoicesList.IsPrintItemsInGroup.Add(linenode.InnerText);
                                    }

                                    //DataExtRet
                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                    {
                                        // This is a custom field attached to the group itself, not
                                        // to a sub-line. An empty name adds nothing but still sets
                                        // the flag and advances k.
                                        if (!string.IsNullOrEmpty(linenode.SelectSingleNode("./DataExtName").InnerText))
                                        {
                                            // Group-level custom fields are stored without the "|"
                                            // TxnLineID suffix that line-level ones carry.
                                            newInvoicesList.DataExtName.Add(linenode.SelectSingleNode("./DataExtName").InnerText);

                                            if (!string.IsNullOrEmpty(linenode.SelectSingleNode("./DataExtValue").InnerText))
                                            {
                                                // Values are added only when non-empty, so for group
                                                // fields too DataExtValue can be shorter than
                                                // DataExtName.
                                                newInvoicesList.DataExtValue.Add(linenode.SelectSingleNode("./DataExtValue").InnerText);
                                            }
                                          
                                            


                                        }
                                        Dataext = true;
                                        // Once this runs, the group flag stays true, so no later
                                        // child of this group gives k its extra step.
                                        k++;
                                    }

                                   //InvoiceLineRet

                                    if (linenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InvoiceLineRet.ToString()))
                                    {

                                        // checkGroupNullEntries runs for every sub-line in the
                                        // group except the first. It runs before that sub-line's
                                        // own placeholders are added.
                                        if (l != 0)
                                        {
                                            // The sub-line node and the record are passed, the
                                            // record by ref, so the callee can replace
                                            // newInvoicesList itself and not only change its
                                            // contents. The first sub-line of a group never
                                            // reaches this call, so a group with one sub-line
                                            // never calls it.
                                            checkGroupNullEntries(linenode, ref newInvoicesList);

                                        }
                                        // After the first sub-line l is 1, so the call above runs
                                        // from the second sub-line of the group onwards.
                                        l++;



                                        // Each sub-line of a group adds one entry to every
                                        // GroupLine list; a missing element gets a placeholder.
                                        // Sub-lines from all groups of the invoice share these
                                        // lists, in document order.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()) == null)
                                            newInvoicesList.GroupLineItemFullName.Add("");
                                        // Sub-line placeholders go to the GroupLine lists, which
                                        // are separate from the plain-line lists, so grouped and
                                        // ungrouped lines never share indexes.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Desc.ToString()) == null)
                                            newInvoicesList.GroupLineDesc.Add("");
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Quantity.ToString()) == null)
                                            newInvoicesList.GroupLineQuantity.Add(null);
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                            newInvoicesList.GroupLineUOM.Add("");
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                            newInvoicesList.GroupLineOverrideUOM.Add("");
                                        // A missing sub-line rate gets null, the same entry a
                                        // failed conversion gets below.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Rate.ToString()) == null)
                                            newInvoicesList.GroupLineRate.Add(null);
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()) == null)
                                            newInvoicesList.GroupLineClassRefFullName.Add("");
                                        // Amount uses the null placeholder, matching the decimal
                                        // conversion below.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Amount.ToString()) == null)
                                            newInvoicesList.GroupLineAmount.Add(null);
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()) == null)
                                            newInvoicesList.GroupLineServiceDate.Add("");
                                        // The sub-line tax code placeholder is an empty string, in
                                        // GroupLineSalesTaxCodeFullName.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                            newInvoicesList.GroupLineSalesTaxCodeFullName.Add("");
                                        // Sub-line site placeholders are null, unlike the empty
                                        // string used for plain lines.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()) == null)
                                            newInvoicesList.ItemGroupInventorySite.Add(null);
                                        // Only grouped sub-lines track an inventory site location;
                                        // plain lines have no list for it.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                            newInvoicesList.ItemGroupInventorySiteLocation.Add(null);
                                        // Sub-line Other1 and Other2 go to LineOther1 and
                                        // LineOther2, not to the Other1 and Other2 lists used by
                                        // plain lines.
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other1.ToString()) == null)
                                            newInvoicesList.LineOther1.Add(null);
                                        if (linenode.SelectSingleNode("./" + DataProcessingBlocks.QBInvoicesList.Other2.ToString()) == null)
                                            newInvoicesList.LineOther2.Add(null);
                                        // Sub-line children are read in document order.
                                        // GroupLineTxnLineID has no placeholder, so it gains an
                                        // entry only for sub-lines that carry a TxnLineID.
                                        foreach (XmlNode groupNode in linenode.ChildNodes)
                                        {
                                            //TxnLineID

                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                // Sub-line IDs use the same 36-character cap as line
                                                // IDs.
                                                if (groupNode.InnerText.Length > 36)
                                                    newInvoicesList.GroupLineTxnLineID.Add(groupNode.InnerText.Remove(36, groupNode.InnerText.Length - 36).Trim());
                                                else
                                                    newInvoicesList.GroupLineTxnLineID.Add(groupNode.InnerText);
                                            }

                                            //ItemRef

                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode ItemReflinenode in groupNode.ChildNodes)
                                                {
                                                    if (ItemReflinenode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Unlike plain-line item names, sub-line item names
                                                        // are stored at full length.
                                                        newInvoicesList.GroupLineItemFullName.Add(ItemReflinenode.InnerText);
                                                    }

                                                }

                                            }
                                            //Desc
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Desc.ToString()))
                                            {
                                                // The sub-line description is stored uncapped, in
                                                // GroupLineDesc.
                                                newInvoicesList.GroupLineDesc.Add(groupNode.InnerText);


                                            }
                                            //Quantity
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    // Invariant parsing again, so the decimal separator
                                                    // is "." regardless of region.
                                                    newInvoicesList.GroupLineQuantity.Add(Convert.ToDecimal(groupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    newInvoicesList.GroupLineQuantity.Add(null);
                                                }

                                            }

                                            //UnitOfMeasure
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                // The sub-line unit of measure is stored as raw
                                                // text.
                                                newInvoicesList.GroupLineUOM.Add(groupNode.InnerText);

                                            }
                                            //OverrideUOMSetRef
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {

                                                foreach (XmlNode OverrideUOMSetRefNode in groupNode.ChildNodes)
                                                {
                                                    
                                                    if (OverrideUOMSetRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // The override name goes to GroupLineOverrideUOM,
                                                        // one entry per FullName child.
                                                        newInvoicesList.GroupLineOverrideUOM.Add(OverrideUOMSetRefNode.InnerText);

                                                    }

                                                }

                                            }
                                            //Rate
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                     // Sub-line rates use the same invariant parsing and
                                                     // null fallback as plain-line rates.
                                                     newInvoicesList.GroupLineRate.Add(Convert.ToDecimal(groupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    newInvoicesList.GroupLineRate.Add(null);
                                                }

                                            }

                                            //InventorySiteRef
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteRef.ToString()))
                                            {

                                                foreach (XmlNode InventorySiteRefNode in groupNode.ChildNodes)
                                                {
                                                    
                                                    if (InventorySiteRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Only the site FullName is kept, in
                                                        // ItemGroupInventorySite.
                                                        newInvoicesList.ItemGroupInventorySite.Add(InventorySiteRefNode.InnerText);

                                                    }

                                                }

                                            }

                                            //InventorySiteLocationRef
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {

                                                foreach (XmlNode InventorySiteLocationRefNode in groupNode.ChildNodes)
                                                {
                                                    
                                                    if (InventorySiteLocationRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // The location name goes to its own list,
                                                        // ItemGroupInventorySiteLocation, one entry per
                                                        // FullName child.
                                                        newInvoicesList.ItemGroupInventorySiteLocation.Add(InventorySiteLocationRefNode.InnerText);

                                                    }

                                                }

                                            }
                                            //ClassRef
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ClassRef.ToString()))
                                            {

                                                foreach (XmlNode ClassRefNode in groupNode.ChildNodes)
                                                {
                                                    
                                                    if (ClassRefNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // Sub-line class names are stored at full length,
                                                        // with no 159-character cap.
                                                        newInvoicesList.GroupLineClassRefFullName.Add(ClassRefNode.InnerText);

                                                    }

                                                }

                                            } 
                                            //Amount
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    // A bad sub-line amount becomes null rather than
                                                    // ending the read.
                                                    newInvoicesList.GroupLineAmount.Add(Convert.ToDecimal(groupNode.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    newInvoicesList.GroupLineAmount.Add(null);
                                                }

                                            }

                                            //ServiceDate
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    // Same region-based date formatting as the plain
                                                    // lines. If parsing fails, the raw text is added.
                                                    DateTime value = Convert.ToDateTime(groupNode.InnerText);
                                                    if (CurrentCountry == "United States")
                                                    {
                                                        // The region choice is the same as everywhere else
                                                        // in this method: the month comes first only for the
                                                        // "United States" display name.
                                                        newInvoicesList.GroupLineServiceDate.Add(value.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {

                                                        newInvoicesList.GroupLineServiceDate.Add(value.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    newInvoicesList.GroupLineServiceDate.Add(groupNode.InnerText);
                                                }
                                            }

                                            //SalesTaxCodeRef

                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode SalesTaxCodeRefnode in groupNode.ChildNodes)
                                                {
                                                    if (SalesTaxCodeRefnode.Name.Equals(DataProcessingBlocks.QBInvoicesList.FullName.ToString()))
                                                    {
                                                        // The sub-line tax code name is stored uncapped.
                                                        newInvoicesList.GroupLineSalesTaxCodeFullName.Add(SalesTaxCodeRefnode.InnerText);
                                                    }
                                                }

                                            }

                                            //Other1
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other1.ToString()))
                                            {
                                                // Present values are added as text beside the null
                                                // placeholders.
                                                newInvoicesList.LineOther1.Add(groupNode.InnerText);

                                            }
                                            //Other2
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.Other2.ToString()))
                                            {
                                                newInvoicesList.LineOther2.Add(groupNode.InnerText);

                                            }

                                            //DataExtRet
                                            if (groupNode.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                if (!string.IsNullOrEmpty(groupNode.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    // Sub-line custom fields are stored untagged, like
                                                    // group-level ones. In DataExtName they cannot be
                                                    // told apart from group-level entries.
                                                    newInvoicesList.DataExtName.Add(groupNode.SelectSingleNode("./DataExtName").InnerText);


                                                    if (!string.IsNullOrEmpty(groupNode.SelectSingleNode("./DataExtValue").InnerText))
                                                    {
                                                        // Values are added only when non-empty, so this list
                                                        // can end up shorter than the names list.
                                                        newInvoicesList.DataExtValue.Add(groupNode.SelectSingleNode("./DataExtValue").InnerText);
                                                    }

                                                    // Here the flag is set only when the custom field
                                                    // has a name. An empty-named field still advances k
                                                    // below.
                                                    Dataext = true;
                                                }
                                                // k advances for every sub-line custom field, named
                                                // or not.
                                                k++;
                                            }

                                        }
                                        // y is incremented once per sub-line, after all of that
                                        // sub-line's children have been read.
                                        y++;
                                    }
                                    // This check runs once for every child of the group, not once
                                    // per group. So k advances for each group child while the flag
                                    // is false.
                                    if (!Dataext)
                                    {
                                        // For example, group children TxnLineID, ItemGroupRef,
                                        // DataExtRet and InvoiceLineRet add 1 and then 2 here,
                                        // plus 1 from the custom field. After that the flag stays
                                        // true, so k ends 3 higher.
                                        k++;
                                    }

                                }
                                // j counts groups, whether or not any of their fields were
                                // present.
                                j++;
                            }
                            #endregion

                            //DataExtRet
                            if (Node.Name.Equals(DataProcessingBlocks.QBInvoicesList.DataExtRet.ToString()))
                            {
                                // Invoice-level custom fields are stored untagged. A value is
                                // added only when it is non-empty, as with the lines.
                                if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtName").InnerText))
                                {
                                    // Invoice-level names carry no "|" suffix, so they look the
                                    // same as group and sub-line names in DataExtName.
                                    newInvoicesList.DataExtName.Add(Node.SelectSingleNode("./DataExtName").InnerText);

                                    if (!string.IsNullOrEmpty(Node.SelectSingleNode("./DataExtValue").InnerText))
                                    {
                                        // Values are added only when non-empty, so DataExtValue
                                        // again does not share indexes with DataExtName.
                                        newInvoicesList.DataExtValue.Add(Node.SelectSingleNode("./DataExtValue").InnerText);
                                    }
                                    
                                }
                                // k advances once for each invoice-level custom field, whether or
                                // not it has a name.
                                k++;
                            }
                        }


                        // The record is added only after all of its children have been read. A
                        // conversion error above means this invoice is never added.
                        this.Add(newInvoicesList);
                    }
                    else
                    {
                        // Returning null on cancel gives the caller nothing back. Invoices read
                        // before the cancel stay in this collection.
                        return null;
                    }

                }
                // Clears the parsed document once all invoices are read. The raw text is still
                // kept in XmlFileData.
                outputXMLDoc.RemoveAll();
            }
            // Returns this instance. Repeated calls on the same instance add to the invoices
            // already held instead of replacing them.
            return this;


        }

    }
}
