/*
 * Turns an invoice query response into InvoicesList objects and appends them to this collection.
 * The response text comes from a shared helper and is loaded into an XmlDocument. Each InvoiceRet
 * element is then walked child by child: header elements fill single properties, while each
 * InvoiceLineRet, InvoiceLineGroupRet and nested group line appends one entry to parallel lists on
 * the invoice. Dates are reformatted by the current region's name and decimals are parsed with the
 * invariant culture. A background worker on the open importer form is polled before each invoice,
 * and the method writes the instance fields XmlFileData and itemList as it runs.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data.Sql;
using System.Windows.Forms;
using System.Xml;
using DataProcessingBlocks;
using System.Globalization;
using System.Collections.ObjectModel;
#endregion
namespace Streams
{
    #region QBInvoicesListCollection Collections
    public partial class QBInvoicesListCollection : Collection<InvoicesList>
    {
        /// <summary>
        /// Builds this collection from the invoice query result and returns it. Returns null as
        /// soon as the loader's background worker reports a cancellation, so the caller has to
        /// treat null as "cancelled" and not as an empty result. Invoices added before the cancel
        /// stay in the collection.
        /// </summary>
        public Collection<InvoicesList> PopulateInvoicesList(string QBFileName, DateTime FromDate, DateTime ToDate, List<string> entityFilter,bool flag)
        {
            string XmlBuffer = string.Empty;
            // FromDate, ToDate and entityFilter are used only here, where they are handed on
            // together with the request name and the company file. Whatever text the helper
            // returns is the only input that the parsing below reads.
            XmlBuffer = QBCommonUtilities.GetListFromQuickBook("InvoiceQueryRq", QBFileName, FromDate, ToDate, entityFilter);
            // Declared once and set to a new object for every invoice, so each invoice added to
            // the collection is a separate instance.
            InvoicesList InvoicesListObj;
			// The open form named "TransactionImporter" is looked up and cast directly. If that
			// form is not open, or is of another type, this line throws before any data is read.
			System.ComponentModel.BackgroundWorker backgroundWorker = ((TransactionImporter.TransactionImporter)Application.OpenForms["TransactionImporter"]).backgroundWorkerQBItemLoader;
            // The document is created even when the buffer turns out to be empty. In that case it
            // is never loaded, and the method returns without touching it.
            XmlDocument InvoicesListDoc = new XmlDocument();
			// Read once before the loop, so every date in every invoice of one call uses the same
			// format, even if the system region changes during the run.
			string regionName = string.Empty;
            // The region's display name decides every date format below. Only the exact text
            // "United States" gives month-first output, and any other region gives day-first.
            // Because the display name is compared as text, a change to the display language can
            // change the result.
            regionName = RegionInfo.CurrentRegion.DisplayName;
            // An empty query result skips all parsing and returns the collection as it stands. In
            // that case XmlFileData is not updated either.
            if (XmlBuffer != string.Empty)
            {
                // LoadXml throws an XmlException on text that is not well-formed XML. That
                // exception leaves the method before XmlFileData is set or any invoice is added.
                InvoicesListDoc.LoadXml(XmlBuffer);
				// Keeps the raw response text on the instance next to the parsed rows, so both
				// describe the same query.
				XmlFileData = XmlBuffer;
                // Cancellation is checked once per invoice, so an invoice that has started parsing
                // is always finished before the next check.
                foreach (XmlNode InvoicesListNode in InvoicesListDoc.GetElementsByTagName(QBInvoicesList.InvoiceRet.ToString()))
                {
					// CancellationPending turns true only after CancelAsync has been called on the
					// worker. Until then, every InvoiceRet in the document is parsed.
					if (!backgroundWorker.CancellationPending)
					{
						// These counters restart for every invoice. lineCounter is the index of
						// the current InvoiceLineRet within this invoice, and it is used to look
						// up that line's TxnLineID when custom fields are tagged below.
						int lineCounter = 0;
						int GrouplineCounter = 0;
						int txnCounter = 0;
						// A fresh object per invoice, so a header property that an invoice lacks
						// keeps the default of the InvoicesList type and never a value from the
						// previous invoice.
						InvoicesListObj = new InvoicesList();
						// Children are visited in document order, and each one is tested against
						// every branch below with no else. The order of elements in the response
						// therefore decides the order of entries in each list.
						foreach (XmlNode eldInvoicesList in InvoicesListNode.ChildNodes)
						{
							// Header text is copied as is. A header element that appears more than
							// once is overwritten each time, so its last occurrence is the one
							// kept.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.TxnID.ToString()))
							{
								InvoicesListObj.TxnID = eldInvoicesList.InnerText;
							}
							// This uses EndsWith and not Equals, so any element whose name ends in
							// the TxnNumber text is also matched, and the last such element in
							// document order wins.
							if (eldInvoicesList.Name.EndsWith(QBInvoicesList.TxnNumber.ToString()))  //Query Table value in Txn Number, indvidual value aka Invoice Number in TxmNumber, so I am chaning this to ends with txnNumber for Custom Fields
							{
								InvoicesListObj.TxnNumber =  eldInvoicesList.InnerText; 				
							}
							// Reference elements are read from their own children. If CustomerRef
							// has no ListID or no FullName child, the matching property is simply
							// not set.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.CustomerRef.ToString()))
							{
								foreach (XmlNode eldCustomer in eldInvoicesList.ChildNodes)
								{
									if (eldCustomer.Name.Equals(QBInvoicesList.ListID.ToString()))
									{
										InvoicesListObj.CustomerListID = eldCustomer.InnerText;
									}
									if (eldCustomer.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.CustomerFullName = eldCustomer.InnerText;
									}
								}
							}
							// ClassRef, ARAccountRef, TemplateRef and the other header ...Ref
							// elements below keep only their FullName child and ignore any ListID.
							// A reference given only by ListID leaves its property unset.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ClassRef.ToString()))
							{
								foreach (XmlNode eldClass in eldInvoicesList.ChildNodes)
								{
									if (eldClass.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.ClassFullName = eldClass.InnerText;
									}
								}
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ARAccountRef.ToString()))
							{
								foreach (XmlNode eldARAccountRef in eldInvoicesList.ChildNodes)
								{
									if (eldARAccountRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.ARAccountFullName = eldARAccountRef.InnerText;
									}
								}
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.TemplateRef.ToString()))
							{
								foreach (XmlNode eldTemplate in eldInvoicesList.ChildNodes)
								{
									if (eldTemplate.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.TemplateFullName = eldTemplate.InnerText;
									}
								}
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.TxnDate.ToString()))
							{
								try
								{

									// Convert.ToDateTime parses with the current culture. A text
									// it cannot parse falls through to the catch, which keeps the
									// raw text. The exported date is therefore either reformatted
									// or passed through unchanged, and it is never empty because
									// of a parse failure. Example: 2023-03-07 becomes 03/07/2023
									// in the United States and 07/03/2023 elsewhere.
									DateTime dtr = Convert.ToDateTime(eldInvoicesList.InnerText);
									// The same region test is repeated for DueDate, ShipDate,
									// SuggestedDiscountDate and both kinds of ServiceDate. A
									// change to the format therefore has to be made in all six
									// places to keep the dates consistent.
									if (regionName == "United States")
									{
										InvoicesListObj.TxnDate = dtr.ToString("MM/dd/yyyy");
									}
									else
									{
										InvoicesListObj.TxnDate = dtr.ToString("dd/MM/yyyy");
									}
								}
								catch
								{
									// This catch takes every exception from the parse or the
									// format step, not only a format error, and stores the
									// original element text as is.
									InvoicesListObj.TxnDate = eldInvoicesList.InnerText;
								}

							}
							// Stored exactly as received. No trimming or length limit is applied
							// to header text, unlike the line-level IDs and names further down.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.RefNumber.ToString()))
							{
								InvoicesListObj.RefNumber = eldInvoicesList.InnerText;
							}
							// Each BillAddress child is copied only when it is present. Addr1 to
							// Addr5, City, State, PostalCode and Country map one to one onto
							// same-named properties, and any other child is ignored.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.BillAddress.ToString()))
							{
								foreach (XmlNode eldBillAddress in eldInvoicesList.ChildNodes)
								{
									if (eldBillAddress.Name.Equals(QBInvoicesList.Addr1.ToString()))
									{
										InvoicesListObj.Addr1 = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.Addr2.ToString()))
									{
										InvoicesListObj.Addr2 = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.Addr3.ToString()))
									{
										InvoicesListObj.Addr3 = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.Addr4.ToString()))
									{
										InvoicesListObj.Addr4 = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.Addr5.ToString()))
									{
										InvoicesListObj.Addr5 = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.City.ToString()))
									{
										InvoicesListObj.City = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.State.ToString()))
									{
										InvoicesListObj.State = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.PostalCode.ToString()))
									{
										InvoicesListObj.PostalCode = eldBillAddress.InnerText;
									}
									if (eldBillAddress.Name.Equals(QBInvoicesList.Country.ToString()))
									{
										InvoicesListObj.Country = eldBillAddress.InnerText;
									}

								}
							}
							// Ship address children use the same element names as the bill address
							// but fill the Ship properties. Addr1 goes to shipAddr1, which is
							// spelled with a lowercase s.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ShipAddress.ToString()))
							{
								foreach (XmlNode eldShipAddress in eldInvoicesList.ChildNodes)
								{
									if (eldShipAddress.Name.Equals(QBInvoicesList.Addr1.ToString()))
									{
										InvoicesListObj.shipAddr1 = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.Addr2.ToString()))
									{
										InvoicesListObj.ShipAddr2 = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.Addr3.ToString()))
									{
										InvoicesListObj.ShipAddr3 = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.Addr4.ToString()))
									{
										InvoicesListObj.ShipAddr4 = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.Addr5.ToString()))
									{
										InvoicesListObj.ShipAddr5 = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.City.ToString()))
									{
										InvoicesListObj.ShipCity = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.State.ToString()))
									{
										InvoicesListObj.ShipState = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.PostalCode.ToString()))
									{
										InvoicesListObj.ShipPostalCode = eldShipAddress.InnerText;
									}
									if (eldShipAddress.Name.Equals(QBInvoicesList.Country.ToString()))
									{
										InvoicesListObj.ShipCountry = eldShipAddress.InnerText;
									}

								}
							}
							// Flag values such as IsPending are kept as the response text, for
							// example "true", and are not converted to bool.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsPending.ToString()))
							{
								InvoicesListObj.ISPending = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsFinanceCharge.ToString()))
							{
								InvoicesListObj.IsFinanceCharge = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.PONumber.ToString()))
							{
								InvoicesListObj.PONumber = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.TermsRef.ToString()))
							{
								foreach (XmlNode eldTerms in eldInvoicesList.ChildNodes)
								{
									if (eldTerms.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.TermsFullName = eldTerms.InnerText;
									}

								}
							}
							// DueDate follows the TxnDate rule: a parsable value is rewritten in
							// the region's order, and anything else is kept verbatim.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.DueDate.ToString()))
							{
								try
								{
									DateTime DueDate = Convert.ToDateTime(eldInvoicesList.InnerText);
									if (regionName == "United States")
									{
										InvoicesListObj.DueDate = DueDate.ToString("MM/dd/yyyy");
									}
									else
									{
										InvoicesListObj.DueDate = DueDate.ToString("dd/MM/yyyy");
									}
								}
								catch
								{
									InvoicesListObj.DueDate = eldInvoicesList.InnerText;
								}

							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.SalesRepRef.ToString()))
							{
								foreach (XmlNode eldSalesRep in eldInvoicesList.ChildNodes)
								{
									if (eldSalesRep.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.SalesRepFullName = eldSalesRep.InnerText;
									}

								}
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.FOB.ToString()))
							{
								InvoicesListObj.FOB = eldInvoicesList.InnerText;
							}
							// ShipDate uses the same parse-then-format step, so a ship date that
							// does not parse is exported exactly as the response gave it.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ShipDate.ToString()))
							{
								try
								{
									DateTime ShipDate = Convert.ToDateTime(eldInvoicesList.InnerText);
									if (regionName == "United States")
									{
										InvoicesListObj.ShipDate = ShipDate.ToString("MM/dd/yyyy");
									}
									else
									{
										InvoicesListObj.ShipDate = ShipDate.ToString("dd/MM/yyyy");
									}
								}
								catch
								{
									InvoicesListObj.ShipDate = eldInvoicesList.InnerText;
								}

							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ShipMethodRef.ToString()))
							{
								foreach (XmlNode eldShipMethodRef in eldInvoicesList.ChildNodes)
								{
									if (eldShipMethodRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.ShipMethodFullName = eldShipMethodRef.InnerText;
									}

								}
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.Memo.ToString()))
							{
								InvoicesListObj.Memo = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ItemSalesTaxRef.ToString()))
							{
								foreach (XmlNode eldItemSalesTaxRef in eldInvoicesList.ChildNodes)
								{
									if (eldItemSalesTaxRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.ItemSalesTaxFullName = eldItemSalesTaxRef.InnerText;
									}
								}
							}
							// The tax percentage is kept as text, while the money fields that
							// follow are converted to decimal.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.SalesTaxPercentage.ToString()))
							{
								InvoicesListObj.SalesTaxPercentage = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.AppliedAmount.ToString()))
							{
								// Unlike the date fields, the decimal header fields have no
								// try/catch, so text that does not parse throws out of the whole
								// method.
								InvoicesListObj.AppliedAmount = Convert.ToDecimal(eldInvoicesList.InnerText, CultureInfo.InvariantCulture);
							}
							// The invariant culture always uses a period as the decimal separator,
							// so "1234.50" becomes 1234.50 on any machine. Empty element text
							// throws a FormatException here, which ends the whole call.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.BalanceRemaining.ToString()))
							{
								InvoicesListObj.BalanceRemaining = Convert.ToDecimal(eldInvoicesList.InnerText, CultureInfo.InvariantCulture);
							}
							// CurrencyRef gives only its FullName, so a currency that is sent
							// without a FullName child leaves CurrencyFullName unset.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.CurrencyRef.ToString()))
							{
								foreach (XmlNode eldCurrencyRef in eldInvoicesList.ChildNodes)
								{
									if (eldCurrencyRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.CurrencyFullName = eldCurrencyRef.InnerText;
									}

								}
							}
							// ExchangeRate uses the same unguarded invariant parse as the amounts
							// above, so non-numeric text aborts the call and is not stored as a
							// default.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.ExchangeRate.ToString()))
							{
								InvoicesListObj.ExchangeRate = Convert.ToDecimal(eldInvoicesList.InnerText, CultureInfo.InvariantCulture);
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.BalanceRemainingInHomeCurrency.ToString()))
							{
								InvoicesListObj.BalanceRemainingInHomeCurrency = Convert.ToDecimal(eldInvoicesList.InnerText, CultureInfo.InvariantCulture);
							}
							// IsPaid is kept as raw text, in the same way as the other flag
							// fields.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsPaid.ToString()))
							{
								InvoicesListObj.IsPaid = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.CustomerMsgRef.ToString()))
							{
								foreach (XmlNode eldCustomerMsgRef in eldInvoicesList.ChildNodes)
								{
									if (eldCustomerMsgRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.CustomerMsgFullName = eldCustomerMsgRef.InnerText;
									}
								}
							}
							// IsToBePrinted, IsToBeEmailed and IsTaxIncluded are copied as text
							// with no conversion or validation.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsToBePrinted.ToString()))
							{
								InvoicesListObj.IsToBePrinted = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsToBeEmailed.ToString()))
							{
								InvoicesListObj.IsToBeEmailed = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.IsTaxIncluded.ToString()))
							{
								InvoicesListObj.IsTaxIncluded = eldInvoicesList.InnerText;
							}
							if (eldInvoicesList.Name.Equals(QBInvoicesList.CustomerSalesTaxCodeRef.ToString()))
							{
								foreach (XmlNode eldCustomerSalesTaxCodeRef in eldInvoicesList.ChildNodes)
								{
									if (eldCustomerSalesTaxCodeRef.Name.Equals(QBInvoicesList.FullName.ToString()))
									{
										InvoicesListObj.CustomerSalesTaxCodeFullName = eldCustomerSalesTaxCodeRef.InnerText;
									}
								}
							}
							// SuggestedDiscountAmount is parsed in the same way. As with the other
							// header decimals, a bad value throws out of the method and is never
							// stored as null.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.SuggestedDiscountAmount.ToString()))
							{
								InvoicesListObj.SuggestedDiscountAmount = Convert.ToDecimal(eldInvoicesList.InnerText, CultureInfo.InvariantCulture);
							}
							// SuggestedDiscountDate uses the shared region-based date rule, and
							// the raw text is kept when parsing fails.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.SuggestedDiscountDate.ToString()))
							{
								try
								{
									DateTime SuggestedDiscountDate = Convert.ToDateTime(eldInvoicesList.InnerText);
									if (regionName == "United States")
									{
										InvoicesListObj.SuggestedDiscountDate = SuggestedDiscountDate.ToString("MM/dd/yyyy");
									}
									else
									{
										InvoicesListObj.SuggestedDiscountDate = SuggestedDiscountDate.ToString("dd/MM/yyyy");
									}
								}
								catch
								{
									InvoicesListObj.SuggestedDiscountDate = eldInvoicesList.InnerText;
								}

							}
							// Other is a single header text value. The per-line Other1 and Other2
							// lists are filled separately inside each line.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.Other.ToString()))
							{
								InvoicesListObj.Other = eldInvoicesList.InnerText;
							}
							// Only the TxnID child of a linked transaction is read. When several
							// LinkedTxn elements are present, each one overwrites LinkTxnID, so
							// only the last link is kept.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.LinkedTxn.ToString()))
							{
								foreach (XmlNode eldLinkedTxn in eldInvoicesList.ChildNodes)
								{
									if (eldLinkedTxn.Name.Equals(QBInvoicesList.TxnID.ToString()))
									{
										InvoicesListObj.LinkTxnID = eldLinkedTxn.InnerText;
									}
								}
							}
							// Each InvoiceLineRet adds exactly one entry to each parallel line
							// list, so index i in every list describes the same line. Fields
							// missing from the line get a placeholder first ("" for text, null for
							// numbers), and fields that are present are added by the loop below.
							// Each missing-field check must stay paired with its matching Add in
							// that loop, otherwise the lists drift out of step.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
							{
								// SelectSingleNode with "./" only looks at direct children of the
								// line, which matches the direct-child loop below.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
								{
									// The placeholder checks run before the fill loop, in this
									// fixed order. A line without ItemRef gets "" here, and a line
									// whose ItemRef carries a FullName gets its name from the
									// loop, so in both cases the list grows by one.
									InvoicesListObj.ItemFullName.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
								{
									InvoicesListObj.Desc.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
								{
									// Numeric lists get null and not 0, so a missing quantity
									// stays distinct from a quantity of zero.
									InvoicesListObj.Quantity.Add(null);
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
								{
									InvoicesListObj.UOM.Add("");
								}
								// The check tests only for the OverrideUOMSetRef element itself,
								// while the loop adds only its FullName child.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
								{
									InvoicesListObj.OverrideUOMFullName.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
								{
									InvoicesListObj.Rate.Add(null);
								}
								// ClassRef is looked up on the line element here, so this check
								// does not depend on the header ClassRef read earlier.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
								{
									InvoicesListObj.ClassRefFullName.Add("");
								}
								// With this null placeholder and the value added in the loop, a
								// line with one Amount element or none adds exactly one Amount
								// entry.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
								{
									InvoicesListObj.Amount.Add(null);
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
								{
									InvoicesListObj.InventorySiteRefFullName.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.SerialNumber.ToString()) == null)
								{
									InvoicesListObj.SerialNumber.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.LotNumber.ToString()) == null)
								{
									InvoicesListObj.LotNumber.Add("");
								}
								// A missing ServiceDate gets "", and a present one is added by the
								// loop in region format or as raw text. Either way the entry is a
								// string.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
								{
									InvoicesListObj.ServiceDate.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
								{
									InvoicesListObj.SalesTaxCodeFullName.Add("");
								}
								// Other1 and Other2 get null when missing and raw text when
								// present, so each of their entries is either null or the element
								// text.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
								{
									InvoicesListObj.Other1.Add(null);
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
								{
									InvoicesListObj.Other2.Add(null);
								}
								bool lineFlag = false;
								// Second pass over the line's direct children. Each recognised
								// element appends its value and so fills the slot that the
								// missing-field checks above left open for it.
								foreach (XmlNode eldInvoicesLineItem in eldInvoicesList.ChildNodes)
								{
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
									{
										// Line IDs are cut to their first 36 characters and
										// trimmed. Example: a 40-character ID keeps characters 0
										// to 35. IDs of 36 characters or fewer are kept as they
										// are, without trimming.
										if (eldInvoicesLineItem.InnerText.Length > 36)
											InvoicesListObj.TxnLineID.Add(eldInvoicesLineItem.InnerText.Remove(36, (eldInvoicesLineItem.InnerText.Length - 36)).Trim());
										else
											InvoicesListObj.TxnLineID.Add(eldInvoicesLineItem.InnerText);
									}
									// Only the FullName child of ItemRef is used. The placeholder
									// check above tested only for ItemRef itself, so this line's
									// entry comes from this branch.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.ItemRef.ToString()))
									{
										foreach (XmlNode eldItemRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldItemRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{
												// Item full names are limited to 159 characters in
												// the same way. Only longer names are cut and
												// trimmed.
												if (eldItemRef.InnerText.Length > 159)
													InvoicesListObj.ItemFullName.Add(eldItemRef.InnerText.Remove(159, (eldItemRef.InnerText.Length - 159)).Trim());
												else
													InvoicesListObj.ItemFullName.Add(eldItemRef.InnerText);
											}
										}

									}
									// Description text is stored with no length limit, unlike item
									// and class names.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Desc.ToString()))
									{
										InvoicesListObj.Desc.Add(eldInvoicesLineItem.InnerText);
									}
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Quantity.ToString()))
									{
										try
										{
											// A quantity that does not parse is stored as null, so
											// the line keeps its slot in the list.
											InvoicesListObj.Quantity.Add(Convert.ToDecimal(eldInvoicesLineItem.InnerText, CultureInfo.InvariantCulture));
										}
										catch
										{
											InvoicesListObj.Quantity.Add(null);
										}

									}
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
									{
										InvoicesListObj.UOM.Add(eldInvoicesLineItem.InnerText);
									}

									// OverrideUOMSetRef, like the other line references, adds only
									// its FullName child to the matching list.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
									{
										foreach (XmlNode eldOverideUOMSetRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldOverideUOMSetRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{
												InvoicesListObj.OverrideUOMFullName.Add(eldOverideUOMSetRef.InnerText);
											}
										}

									}

									// Rate parsing works like Quantity: the invariant culture is
									// used, and any failure stores null, so the index stays in
									// step with the other lists.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Rate.ToString()))
									{
										try
										{
											InvoicesListObj.Rate.Add(Convert.ToDecimal(eldInvoicesLineItem.InnerText, CultureInfo.InvariantCulture));
										}
										catch
										{
											InvoicesListObj.Rate.Add(null);
										}
									}
									// Line class names are cut to 159 characters like item names.
									// For example, a 170-character name keeps characters 0 to 158
									// and is then trimmed.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.ClassRef.ToString()))
									{
										foreach (XmlNode eldClassRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldClassRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{
												if (eldClassRef.InnerText.Length > 159)
													InvoicesListObj.ClassRefFullName.Add(eldClassRef.InnerText.Remove(159, (eldClassRef.InnerText.Length - 159)).Trim());
												else
													InvoicesListObj.ClassRefFullName.Add(eldClassRef.InnerText);
											}
										}

									}
									// Amount uses the same invariant parse and null fallback as
									// Quantity and Rate, so an amount of "abc" becomes null and is
									// not an error.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Amount.ToString()))
									{
										try
										{
											InvoicesListObj.Amount.Add(Convert.ToDecimal(eldInvoicesLineItem.InnerText, CultureInfo.InvariantCulture));

										}
										catch
										{
											InvoicesListObj.Amount.Add(null);
										}

									}
									// Inventory site names are stored without the 159-character
									// limit that applies to item and class names.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
									{
										foreach (XmlNode eldInventorySiteRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldInventorySiteRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{
												InvoicesListObj.InventorySiteRefFullName.Add(eldInventorySiteRef.InnerText);
											}
										}

									}
									// SerialNumber and LotNumber are plain text children and are
									// stored exactly as received.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.SerialNumber.ToString()))
									{
										InvoicesListObj.SerialNumber.Add(eldInvoicesLineItem.InnerText);
									}
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.LotNumber.ToString()))
									{
										InvoicesListObj.LotNumber.Add(eldInvoicesLineItem.InnerText);
									}
									// Line service dates use the same region format as the header
									// dates. A value that fails to parse is appended unchanged, so
									// the entry still exists.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
									{
										try
										{
											DateTime ServiceDate = Convert.ToDateTime(eldInvoicesLineItem.InnerText);
											if (regionName == "United States")
											{
												InvoicesListObj.ServiceDate.Add(ServiceDate.ToString("MM/dd/yyyy"));
											}
											else
											{
												InvoicesListObj.ServiceDate.Add(ServiceDate.ToString("dd/MM/yyyy"));
											}
										}
										catch
										{
											InvoicesListObj.ServiceDate.Add(eldInvoicesLineItem.InnerText);
										}
									}

									// The sales tax code on a line keeps only its FullName, to
									// match the SalesTaxCodeFullName placeholder above.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
									{
										foreach (XmlNode eldSalesTaxCodeRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldSalesTaxCodeRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{
												InvoicesListObj.SalesTaxCodeFullName.Add(eldSalesTaxCodeRef.InnerText);
											}
										}

									}
									// Other1 and Other2 texts are stored raw. These lists
									// therefore hold strings where the element exists and null
									// where it was missing.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Other1.ToString()))
									{
										InvoicesListObj.Other1.Add(eldInvoicesLineItem.InnerText);
									}
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Other2.ToString()))
									{
										InvoicesListObj.Other2.Add(eldInvoicesLineItem.InnerText);
									}

									// This is reset for every child element. Only the last child
									// decides whether the line counted as carrying a custom field,
									// and that controls the extra txnCounter increment after the
									// loop.
									lineFlag = false;

									// Custom fields on a line are tagged with "|" and that line's
									// TxnLineID, so the export can match them to their line.
									// Example: "Colour|<TxnLineID>". The lookup uses lineCounter,
									// so it only works if TxnLineID comes before DataExtRet in the
									// line and every earlier line added exactly one TxnLineID.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
									{
										// Both DataExtName and DataExtValue are read without a
										// null check, so a DataExtRet element that lacks either of
										// them throws. A value is only stored when its name is
										// non-empty, and an empty value stores a name with no
										// value, so DataExtName and DataExtValue can differ in
										// length.
										if (!string.IsNullOrEmpty(eldInvoicesLineItem.SelectSingleNode("./DataExtName").InnerText))
										{

											// For the second InvoiceLineRet of an invoice,
											// lineCounter is 1, so the tag is TxnLineID[1], the ID
											// that this same line added earlier. Nested group
											// lines never add to TxnLineID or advance lineCounter,
											// so they do not shift these indexes. A line without a
											// TxnLineID adds no entry, and an index past the end
											// throws ArgumentOutOfRangeException.
											InvoicesListObj.DataExtName.Add(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtName").InnerText + "|" + InvoicesListObj.TxnLineID[lineCounter]);

											if (!string.IsNullOrEmpty(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtValue").InnerText))
											{
												InvoicesListObj.DataExtValue.Add(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtValue").InnerText + "|" + InvoicesListObj.TxnLineID[lineCounter]);
											}
										}
										lineFlag = true;
										// Each line-level custom field counts once in txnCounter,
										// whether or not its name was empty.
										txnCounter = txnCounter + 1;
									}

								}
								if (!lineFlag)
								{
									txnCounter = txnCounter + 1;
								}
								// Advances only after the whole line is read, so the custom-field
								// tags inside the line above use this line's own index.
								lineCounter = lineCounter + 1;

							}

							// Group lines follow the same placeholder-then-fill pattern as
							// ordinary lines, with their own group lists.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.InvoiceLineGroupRet.ToString()))
							{
								// The group row's own lists get one entry per group. Only
								// ItemGroupRef, Desc, Quantity, UnitOfMeasure and
								// IsPrintItemsInGroup are tracked at this level.
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.ItemGroupRef.ToString()) == null)
								{
									InvoicesListObj.ItemGroupFullName.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
								{
									InvoicesListObj.GroupDesc.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
								{
									InvoicesListObj.GroupQuantity.Add(null);
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
								{
									InvoicesListObj.GroupUOM.Add("");
								}
								if (eldInvoicesList.SelectSingleNode("./" + QBInvoicesList.IsPrintItemsInGroup.ToString()) == null)
								{
									InvoicesListObj.IsPrintItemsInGroup.Add("");
								}

								// itemList is replaced with a new instance for each group and is
								// not filled here.
								itemList = new QBItemDetails();
								int GroupChildlinecount = 0;
								bool flag2 = false;

								// Counts the nested InvoiceLineRet elements seen so far in this
								// group, so the first nested line can be told apart from the later
								// ones.
								int GroupCountCheck = 0;

								// Group-level custom fields are added without a line tag, unlike
								// the ones on ordinary lines.
								foreach (XmlNode eldInvoicesLineItem in eldInvoicesList.ChildNodes)
								{
                                    
									// Group TxnLineID uses the same 36-character cut as ordinary
									// lines but fills GroupTxnLineID. No placeholder is added for
									// it when it is missing.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
									{
										if (eldInvoicesLineItem.InnerText.Length > 36)
											InvoicesListObj.GroupTxnLineID.Add(eldInvoicesLineItem.InnerText.Remove(36, (eldInvoicesLineItem.InnerText.Length - 36)).Trim());
										else
											InvoicesListObj.GroupTxnLineID.Add(eldInvoicesLineItem.InnerText);
									}
									// Group item names are stored without the 159-character cut
									// that ordinary line item names get.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.ItemGroupRef.ToString()))
									{
										foreach (XmlNode eldItemRef in eldInvoicesLineItem.ChildNodes)
										{
											if (eldItemRef.Name.Equals(QBInvoicesList.FullName.ToString()))
											{

												InvoicesListObj.ItemGroupFullName.Add(eldItemRef.InnerText);
											}

                                            
                                        }

									}
									// Only a Desc that is a direct child of the group goes to
									// GroupDesc. Descriptions of the nested lines sit one level
									// deeper and go to GroupLineDesc.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Desc.ToString()))
									{
                                       
                                        InvoicesListObj.GroupDesc.Add(eldInvoicesLineItem.InnerText);
										
									}
									// Group quantity follows the line rule: an invariant parse,
									// and null when the text does not parse.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.Quantity.ToString()))
									{
										try
										{
											InvoicesListObj.GroupQuantity.Add(Convert.ToDecimal(eldInvoicesLineItem.InnerText, CultureInfo.InvariantCulture));
										}
										catch
										{
                                            
											InvoicesListObj.GroupQuantity.Add(null);
										}

									}
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
									{
										InvoicesListObj.GroupUOM.Add(eldInvoicesLineItem.InnerText);
									}
									// IsPrintItemsInGroup is kept as text, with "" as its
									// placeholder when it is absent.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.IsPrintItemsInGroup.ToString()))
									{
                                        
										InvoicesListObj.IsPrintItemsInGroup.Add(eldInvoicesLineItem.InnerText);
									}
									// Unlike ordinary lines, group custom fields get no "|"
									// suffix, so their text alone does not link them to a group.
									if (eldInvoicesLineItem.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
									{
										if (!string.IsNullOrEmpty(eldInvoicesLineItem.SelectSingleNode("./DataExtName").InnerText))
										{
											InvoicesListObj.DataExtName.Add(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtName").InnerText);

											if (!string.IsNullOrEmpty(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtValue").InnerText))
											{
												InvoicesListObj.DataExtValue.Add(eldInvoicesLineItem.SelectSingleNode("./" + "DataExtValue").InnerText);
											}
										}
										// At group level, flag2 and txnCounter change for every
										// DataExtRet, whether or not its name is empty.
										flag2 = true;
										txnCounter = txnCounter + 1;
									}
                                    
                                    // Each InvoiceLineRet nested inside the group adds one entry
                                    // to every GroupLine list. For every nested line after the
                                    // first in the group, checkGroupNullEntries is called before
                                    // the placeholders are added.
                                    if(eldInvoicesLineItem.Name.Equals(QBInvoicesList.InvoiceLineRet.ToString()))
                                    {

                                        //S20220114-1 starts
                                        if(GroupCountCheck!=0)
                                        {
                                            // The invoice object is passed by ref, so the called
                                            // method can replace the InvoicesListObj reference
                                            // itself, not only change its lists.
                                            checkGroupNullEntries(eldInvoicesLineItem, ref InvoicesListObj);
                                        }

                                        // Counts the nested lines within the current group only.
                                        // It restarts at zero for each group.
                                        GroupCountCheck = GroupCountCheck + 1;
                                        //S20220114-1 ends

                                        #region Group Line Initialisation
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.ItemRef.ToString()) == null)
                                        {
                                            // Nested lines have their own GroupLine lists, which
                                            // are not reset per group. Index i across these lists
                                            // is the i-th nested line counted over all groups of
                                            // the invoice. For example, with two nested lines in
                                            // the first group, the first nested line of the second
                                            // group is at index 2.
                                            InvoicesListObj.GroupLineItemFullName.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Desc.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineDesc.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Quantity.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineQuantity.Add(null);
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.UnitOfMeasure.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineUOM.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.OverrideUOMSetRef.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineOverrideUOM.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Rate.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineRate.Add(null);
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.InventorySiteRef.ToString()) == null)
                                        {
                                            // Missing inventory site and site location get null
                                            // here, not "", which is different from the other text
                                            // lists.
                                            InvoicesListObj.ItemGroupInventorySite.Add(null);
                                        }
                                        // InventorySiteLocationRef is tracked only for nested
                                        // group lines. Ordinary lines do not read it at all.
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.InventorySiteLocationRef.ToString()) == null)
                                        {
                                            InvoicesListObj.ItemGroupInventorySiteLocation.Add(null);
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.ClassRef.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineClassRefFullName.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Amount.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineAmount.Add(null);
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.ServiceDate.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineServiceDate.Add("");
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.SalesTaxCodeRef.ToString()) == null)
                                        {
                                            InvoicesListObj.GroupLineSalesTaxCodeFullName.Add("");
                                        }
                                        // Nested Other1 and Other2 go to LineOther1 and
                                        // LineOther2, which are separate from the Other1 and
                                        // Other2 lists of ordinary lines.
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Other1.ToString()) == null)
                                        {
                                            InvoicesListObj.LineOther1.Add(null);
                                        }
                                        if (eldInvoicesLineItem.SelectSingleNode("./" + QBInvoicesList.Other2.ToString()) == null)
                                        {
                                            InvoicesListObj.LineOther2.Add(null);
                                        }

                                        #endregion


                                        // Reads the nested line's direct children and fills the
                                        // GroupLine lists in the same way that the ordinary-line
                                        // loop fills its own lists.
                                        foreach (XmlNode eldGroupLine in eldInvoicesLineItem.ChildNodes)
                                        {
                                            // Nested line IDs use the same 36-character cut and
                                            // are kept in GroupLineTxnLineID, apart from both the
                                            // ordinary-line IDs and the group-row IDs.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.TxnLineID.ToString()))
                                            {
                                                if (eldGroupLine.InnerText.Length > 36)
                                                    InvoicesListObj.GroupLineTxnLineID.Add(eldGroupLine.InnerText.Remove(36, (eldGroupLine.InnerText.Length - 36)).Trim());
                                                else
                                                    InvoicesListObj.GroupLineTxnLineID.Add(eldGroupLine.InnerText);
                                            }
                                            // Nested item names have no 159-character cut, unlike
                                            // ordinary line item names.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.ItemRef.ToString()))
                                            {
                                                foreach (XmlNode eldItemRef in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldItemRef.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {

                                                        InvoicesListObj.GroupLineItemFullName.Add(eldItemRef.InnerText);

                                                    }
                                                }

                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Desc.ToString()))
                                            {
                                                
                                                InvoicesListObj.GroupLineDesc.Add(eldGroupLine.InnerText);
                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Quantity.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesListObj.GroupLineQuantity.Add(Convert.ToDecimal(eldGroupLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesListObj.GroupLineQuantity.Add(null);
                                                }

                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.UnitOfMeasure.ToString()))
                                            {
                                                InvoicesListObj.GroupLineUOM.Add(eldGroupLine.InnerText);
                                            }

                                            if (eldGroupLine.Name.Equals(QBInvoicesList.OverrideUOMSetRef.ToString()))
                                            {
                                                foreach (XmlNode eldOveridUOMSetRef in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldOveridUOMSetRef.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {

                                                        InvoicesListObj.GroupLineOverrideUOM.Add(eldOveridUOMSetRef.InnerText);
                                                    }
                                                }

                                            }

                                            // Invariant parse with null on failure, as for every
                                            // line-level decimal in this method.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Rate.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesListObj.GroupLineRate.Add(Convert.ToDecimal(eldGroupLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesListObj.GroupLineRate.Add(null);
                                                }
                                            }
                                            // Site and site location names are stored only when a
                                            // FullName child exists. Their placeholders for a
                                            // missing element are null, not "".
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.InventorySiteRef.ToString()))
                                            {
                                                foreach (XmlNode eldInvSite in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldInvSite.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesListObj.ItemGroupInventorySite.Add(eldInvSite.InnerText);
                                                    }
                                                }
                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.InventorySiteLocationRef.ToString()))
                                            {
                                                foreach (XmlNode eldInvSiteLocation in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldInvSiteLocation.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesListObj.ItemGroupInventorySiteLocation.Add(eldInvSiteLocation.InnerText);
                                                    }
                                                }
                                            }
                                            // Nested class names, like nested item names, are not
                                            // cut to 159 characters.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.ClassRef.ToString()))
                                            {
                                                foreach (XmlNode eldClassRef in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldClassRef.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {
                                                        InvoicesListObj.GroupLineClassRefFullName.Add(eldClassRef.InnerText);
                                                    }
                                                }

                                            }
                                            // Nested amounts use the same invariant parse, so null
                                            // marks both a missing amount and one that does not
                                            // parse.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Amount.ToString()))
                                            {
                                                try
                                                {
                                                    InvoicesListObj.GroupLineAmount.Add(Convert.ToDecimal(eldGroupLine.InnerText, CultureInfo.InvariantCulture));
                                                }
                                                catch
                                                {
                                                    InvoicesListObj.GroupLineAmount.Add(null);
                                                }
                                            }
                                            // Nested service dates follow the region-based format,
                                            // and the raw text is kept when parsing fails.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.ServiceDate.ToString()))
                                            {
                                                try
                                                {
                                                    DateTime ServiceDate = Convert.ToDateTime(eldGroupLine.InnerText);
                                                    if (regionName == "United States")
                                                    {
                                                        InvoicesListObj.GroupLineServiceDate.Add(ServiceDate.ToString("MM/dd/yyyy"));
                                                    }
                                                    else
                                                    {
                                                        InvoicesListObj.GroupLineServiceDate.Add(ServiceDate.ToString("dd/MM/yyyy"));
                                                    }
                                                }
                                                catch
                                                {
                                                    InvoicesListObj.GroupLineServiceDate.Add(eldGroupLine.InnerText);
                                                }
                                            }

                                            if (eldGroupLine.Name.Equals(QBInvoicesList.SalesTaxCodeRef.ToString()))
                                            {
                                                foreach (XmlNode eldSalesTaxCode in eldGroupLine.ChildNodes)
                                                {
                                                    if (eldSalesTaxCode.Name.Equals(QBInvoicesList.FullName.ToString()))
                                                    {

                                                        InvoicesListObj.GroupLineSalesTaxCodeFullName.Add(eldSalesTaxCode.InnerText);
                                                    }
                                                }

                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Other1.ToString()))
                                            {
                                                InvoicesListObj.LineOther1.Add(eldGroupLine.InnerText);
                                            }
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.Other2.ToString()))
                                            {
                                                InvoicesListObj.LineOther2.Add(eldGroupLine.InnerText);
                                            }

                                            // In a nested line, flag2 is set only when the custom
                                            // field name is non-empty, while txnCounter is
                                            // increased for every DataExtRet.
                                            if (eldGroupLine.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
                                            {
                                                // Nested custom fields are untagged, like the
                                                // group-row ones, and they share the invoice-wide
                                                // DataExtName and DataExtValue lists with every
                                                // other level.
                                                if (!string.IsNullOrEmpty(eldGroupLine.SelectSingleNode("./DataExtName").InnerText))
                                                {
                                                    InvoicesListObj.DataExtName.Add(eldGroupLine.SelectSingleNode("./" + "DataExtName").InnerText);

                                                    if (!string.IsNullOrEmpty(eldGroupLine.SelectSingleNode("./" + "DataExtValue").InnerText))
                                                    {
                                                        InvoicesListObj.DataExtValue.Add(eldGroupLine.SelectSingleNode("./" + "DataExtValue").InnerText);
                                                    }
                                                    flag2 = true;
                                                }
                                                txnCounter = txnCounter + 1;
                                            }

                                        }
                                        GroupChildlinecount = GroupChildlinecount + 1;
                                    }

                                // This check runs once per child of the group, not once after the
                                // loop. txnCounter is increased for each child that comes before
                                // the first custom field in the group.
                                if(!flag2)
                                    {
                                        txnCounter = txnCounter + 1;
                                    }
                                }
								GrouplineCounter = GrouplineCounter + 1;
							}
							// Invoice-level custom fields are stored untagged, in the same
							// DataExtName and DataExtValue lists as the line-level ones, and they
							// use the same unchecked lookups.
							if (eldInvoicesList.Name.Equals(QBInvoicesList.DataExtRet.ToString()))
							{
								// An invoice-level DataExtRet without a DataExtName or
								// DataExtValue child makes SelectSingleNode return null. Reading
								// InnerText then throws a NullReferenceException, which ends the
								// call.
								if (!string.IsNullOrEmpty(eldInvoicesList.SelectSingleNode("./DataExtName").InnerText))
								{
									InvoicesListObj.DataExtName.Add(eldInvoicesList.SelectSingleNode("./" + "DataExtName").InnerText);

									if (!string.IsNullOrEmpty(eldInvoicesList.SelectSingleNode("./" + "DataExtValue").InnerText))
									{
										InvoicesListObj.DataExtValue.Add(eldInvoicesList.SelectSingleNode("./" + "DataExtValue").InnerText);
									}
								}
								txnCounter = txnCounter + 1;
							}


						}
						// The invoice is added only after all its children are read, so a
						// cancellation never leaves a half-filled invoice in the collection.
						Add(InvoicesListObj);
					}
					else
					{
						// A cancel returns before the RemoveAll below, so the loaded document is
						// left as it is, while XmlFileData already holds the full response text.
						return null;
					}
                   
                }

                // Clears the parsed document once every invoice is read. The raw text is still
                // available through XmlFileData.
                InvoicesListDoc.RemoveAll();
            }
            // Returns this collection itself, so results from any earlier call on the same
            // instance are still included.
            return this;
        }
      
        
        
    }
    #endregion
}
